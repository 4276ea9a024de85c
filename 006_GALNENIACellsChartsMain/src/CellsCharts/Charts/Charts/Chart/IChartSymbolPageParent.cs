using CydaRo.SDK.Links;
using CydaRo.SDK;
using GALNENIA.Cells.Charts.Chart;

namespace A
{
	public interface IChartSymbolPageParent
	{
		CydaRo.SDK.PSList<ChartSymbolPage> ChartSymbolPages { get;}

		DataLinkManager DataLinkManager { get;}

		void UpdateDataLink();

		void EndDraw();
		
		IDataLink SelfDataLink { get;}
	}
}
