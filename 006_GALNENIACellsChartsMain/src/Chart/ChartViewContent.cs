using System.Windows.Forms;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The chart canvas as the content of a chart cell view.
	/// </summary>
	internal class ChartViewContent : ChartCanvas
	{
		public ChartCellView CView { get; set; }

		public ChartCell CCell
		{
			get { return Owner; }
			set { Owner = value; }
		}

		public Tracker CellTracker
		{
			get { return Tracker; }
		}

		public void InvalidateContainedView()
		{
			DestroyDrawingObjects();
			InvalidateCanvas(false);
		}

		public void InvalidateCell(bool bUpdate)
		{
			InvalidateCanvas(bUpdate);
		}

		public void InnerCellParseReadFormat(bool bUpdate)
		{
			InvalidateContainedView();
			if (bUpdate)
				Update();
		}

		public void FullRefreshCCollections()
		{
			LinkChanged();
		}

		public void ActivateContent(bool bSelect)
		{
			if (bSelect)
				Select();
			else
				Focus();
		}
	}

	/// <summary>
	/// Redraws the content of a chart cell view.
	/// </summary>
	internal class ChartContentView
	{
		private readonly ChartCellView m_view;

		public ChartContentView(ChartCellView view)
		{
			m_view = view;
		}

		public void ForceRedraw()
		{
			m_view.InvalidateCell(true);
		}

		public void InvalidateContent(object content)
		{
			Control control = content as Control;
			if (control != null)
				control.Invalidate(true);
		}
	}
}
