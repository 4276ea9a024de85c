using System.Collections.Generic;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// Steps a cell view through its symbol pages.
	/// </summary>
	public class SymbolPageHost
	{
		private readonly CellView m_view;

		public SymbolPageHost(CellView view)
		{
			m_view = view;
		}

		public bool CanAdvanceSymbolPage(bool bWrap)
		{
			return GetPage(1, bWrap) != null;
		}

		public bool CanAdvanceToPreviousSymbolPage(bool bWrap)
		{
			return GetPage(-1, bWrap) != null;
		}

		public void Advance(int nStep)
		{
			ISymbolPage page = GetPage(nStep, false);
			if (page != null)
				m_view.SelectedSymbolPage = page;
		}

		private ISymbolPage GetPage(int nStep, bool bWrap)
		{
			List<ISymbolPage> pages = new List<ISymbolPage>();
			m_view.ForEachSymbolPage(pages.Add);
			int nCount = pages.Count;
			int nPage = pages.IndexOf(m_view.SelectedSymbolPage) + nStep;
			if (bWrap && nCount > 1)
				nPage = (nPage + nCount) % nCount;
			return (nPage >= 0 && nPage < nCount) ? pages[nPage] : null;
		}
	}
}
