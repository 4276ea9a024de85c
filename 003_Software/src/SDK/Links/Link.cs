using System;
using System.Drawing;
using System.Threading;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Base of the named, colored links shared between cells (data links and cell links).
	/// </summary>
	[Serializable]
	public abstract class Link : ISettableObject
	{
		#region Member Variables

		private static int s_nLastID;

		private int m_nID;
		private string m_sName = string.Empty;
		private Color m_clr = Color.Black;
		private bool m_bInUse;
		private bool m_bLinked;

		#endregion

		#region Construction

		protected Link()
		{
			m_nID = Interlocked.Increment(ref s_nLastID);
		}

		#endregion

		#region Related Link Notifications

		// the link was put in or out of use: register it with or remove it from its manager
		protected abstract bool UnlinkRelated();

		// the link was renamed from sOldName
		protected abstract bool ReplaceRelated(string sOldName);

		// the link was linked or unlinked from the links of the same name
		protected abstract bool SwapRelated();

		#endregion

		#region ISettableObject Members

		public virtual void Clear()
		{
			m_sName = string.Empty;
			m_clr = Color.Black;
			m_bInUse = false;
			m_bLinked = false;
		}

		public object Clone(bool bSet, bool bTotal)
		{
			Link link = PSReflection.CreateInstance(GetType()) as Link;
			link.Copy(this, bSet, bTotal);
			return link;
		}

		public virtual void Copy(object o, bool bSet, bool bTotal)
		{
			Link link = o as Link;
			m_sName = link.m_sName;
			m_clr = link.m_clr;
			m_bInUse = link.m_bInUse;
			m_bLinked = link.m_bLinked;
		}

		#endregion

		#region Properties

		public virtual Color Color
		{
			get { return m_clr; }
			set { m_clr = value; }
		}

		public int ID
		{
			get { return m_nID; }
		}

		public virtual bool InUse
		{
			get { return m_bInUse; }
			set
			{
				m_bInUse = value;
				UnlinkRelated();
			}
		}

		public virtual bool Linked
		{
			get { return m_bLinked; }
			set
			{
				if (m_bLinked != value)
				{
					m_bLinked = value;
					SwapRelated();
				}
			}
		}

		public virtual string Name
		{
			get { return m_sName; }
			set
			{
				string sName = (value != null) ? value : string.Empty;
				if (string.Compare(m_sName, sName, false) != 0)
				{
					string sOldName = m_sName;
					m_sName = sName;
					try
					{
						ReplaceRelated(sOldName);
					}
					catch
					{
						m_sName = sOldName;
						throw;
					}
				}
			}
		}

		#endregion
	}
}
