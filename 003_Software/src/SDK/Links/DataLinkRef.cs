using System;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// One data link reference of a <see cref="DataLinkRefList"/>.
	/// </summary>
	[Serializable]
	public sealed class DataLinkRef : ChildObject
	{
		private IDataLink m_link;

		public DataLinkRef()
		{
		}

		public DataLinkRef(DataLinkRefList parent) : base(parent)
		{
		}

		public override void Clear()
		{
			base.Clear();
			m_link = null;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			m_link = (o as DataLinkRef).m_link;
		}

		public void Copy(DataLinkRef linkRef)
		{
			Copy(linkRef, true, true);
		}

		public void Remove()
		{
			m_link = null;
		}

		public IDataLink Link
		{
			get { return m_link; }
			set { m_link = value; }
		}
	}
}
