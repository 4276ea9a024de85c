namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Describes what a data link reference of a <see cref="DataLinkRefList"/> resolves.
	/// </summary>
	public sealed class DataLinkRefListItem
	{
		private LinkResolution m_linkResolution;
		private int m_nIndex;

		public DataLinkRefListItem(LinkResolution linkResolution) : this(linkResolution, DataLink.DefaultIndex)
		{
		}

		public DataLinkRefListItem(LinkResolution linkResolution, int nIndex)
		{
			m_linkResolution = linkResolution;
			m_nIndex = nIndex;
		}

		public int Index
		{
			get { return m_nIndex; }
		}

		public LinkResolution LinkResolution
		{
			get { return m_linkResolution; }
		}
	}
}
