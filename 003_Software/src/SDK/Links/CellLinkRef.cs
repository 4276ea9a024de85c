using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// One cell link reference of a <see cref="CellLinkRefList"/>.
	/// </summary>
	[Serializable]
	public sealed class CellLinkRef : ChildObject
	{
		private static readonly CellLinkManager s_reservedLinks = new CellLinkManager();
		private ICellLink m_link;
		private string m_sLinkName;

		public CellLinkRef()
		{
		}

		public CellLinkRef(CellLinkRefList parent) : base(parent)
		{
		}

		public override void Clear()
		{
			base.Clear();
			Link = CellLink.Default;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			Link = (o as CellLinkRef).Link;
		}

		public void Copy(CellLinkRef linkRef)
		{
			Copy(linkRef, true, true);
		}

		public void Remove()
		{
			Link = null;
		}

		[XmlIgnore]
		public ICellLink Link
		{
			get
			{
				if (m_link == null && !string.IsNullOrEmpty(m_sLinkName))
				{
					CellLinkRefList list = Parent as CellLinkRefList;
					ICellLinkRefListParent parent = (list != null) ? list.Parent as ICellLinkRefListParent : null;
					CellLinkManager manager = (parent != null && parent.CellLinkManager != null) ? parent.CellLinkManager : s_reservedLinks;
					m_link = manager.Find(m_sLinkName);
				}
				return m_link;
			}
			set
			{
				m_link = value;
				m_sLinkName = null;
			}
		}

		/// <summary>
		/// Gets or sets the name the link is saved under; the link is found by it in the workspace's links.
		/// </summary>
		[DefaultValue("")]
		public string LinkName
		{
			get { return (Link != null) ? Link.Name : (m_sLinkName ?? string.Empty); }
			set
			{
				m_link = null;
				m_sLinkName = value;
			}
		}
	}
}
