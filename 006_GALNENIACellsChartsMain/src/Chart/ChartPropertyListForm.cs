using CydaRo.SDK.Controls;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The list of the panes of a chart in its settings form.
	/// </summary>
	internal class ChartPropertyListForm : ChartObjectList<ChartCellPane>
	{
		public ChartPropertyListForm() : base(Resources.sChartCellPane)
		{
		}

		protected override ObjectItem NewItem()
		{
			return new ChartCellPaneItem(this);
		}

		public override string ObjectName
		{
			get { return Resources.sChartCellPane; }
		}
	}
}
