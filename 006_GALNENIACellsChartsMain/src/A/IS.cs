using CydaRo.SDK.Controls;
using GALNENIA.Cells.Charts.Chart;

namespace A
{
	/// <summary>
	/// The list of the symbol pages of a chart in its settings form.
	/// </summary>
	internal class IS : ChartObjectList<ChartSymbolPage>
	{
		public IS() : base(GALNENIA.Cells.Charts.Resources.sChartSymbolPage)
		{
		}

		protected override ObjectItem NewItem()
		{
			return new ChartSymbolPageItem(this);
		}

		public override string ObjectName
		{
			get { return GALNENIA.Cells.Charts.Resources.sChartSymbolPage; }
		}
	}
}
