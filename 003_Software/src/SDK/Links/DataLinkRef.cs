using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// One data link reference of a <see cref="DataLinkRefList"/>.
	/// </summary>
	[Serializable]
	public sealed class DataLinkRef : ChildObject
	{
		private static readonly DataLinkManager s_reservedLinks = new DataLinkManager();
		private IDataLink m_link;
		private string m_sLinkName;

		public DataLinkRef()
		{
		}

		public DataLinkRef(DataLinkRefList parent) : base(parent)
		{
		}

		public override void Clear()
		{
			base.Clear();
			Link = DataLink.Default;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			Link = (o as DataLinkRef).Link;
		}

		public void Copy(DataLinkRef linkRef)
		{
			Copy(linkRef, true, true);
		}

		public void Remove()
		{
			Link = null;
		}

		[XmlIgnore]
		public IDataLink Link
		{
			get
			{
				if (m_link == null && !string.IsNullOrEmpty(m_sLinkName))
				{
					DataLinkRefList list = Parent as DataLinkRefList;
					DataLinkManager manager = (list != null && list.LinkManager != null) ? list.LinkManager : s_reservedLinks;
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
