using System;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// One cell link reference of a <see cref="CellLinkRefList"/>.
	/// </summary>
	[Serializable]
	public sealed class CellLinkRef : ChildObject
	{
		private ICellLink m_link;

		public CellLinkRef()
		{
		}

		public CellLinkRef(CellLinkRefList parent) : base(parent)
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
			m_link = (o as CellLinkRef).m_link;
		}

		public void Copy(CellLinkRef linkRef)
		{
			Copy(linkRef, true, true);
		}

		public void Remove()
		{
			m_link = null;
		}

		public ICellLink Link
		{
			get { return m_link; }
			set { m_link = value; }
		}
	}
}
