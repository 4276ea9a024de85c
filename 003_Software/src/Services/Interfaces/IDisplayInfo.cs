using System;
using System.Drawing;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK
{
	/// <summary>
	/// Requests and provides bar and value data.
	/// </summary>
	public interface IDisplayInfo : IProviderChildClient, IDisposable
	{
		/// <summary>
		/// Aborts the current request immediately.
		/// </summary>
		void AbortRequest();

		/// <summary>
		/// Calculates the bars index time zero based upon the time specified.
		/// Returns index 0 if tim is less than or equal to //Bars(nBarsIndex).BarsStart.
		/// Tips: This function MUST be called from the main thread.
		/// </summary>
		/// <param name="tim">The tim.</param>
		/// <returns></returns>
		int BarIndexForTime(DateTime tim);

		/// <summary>
		/// Calculates the bars index time zero based upon the time specified.
		/// Returns index 0 if tim is less than or equal to //Bars(nBarsIndex).BarsStart.
		/// Tips: This function MUST be called from the main thread.
		/// </summary>
		/// <param name="nBarsIndex">The n bars index.</param>
		/// <param name="tim">The tim.</param>
		/// <returns></returns>
		int BarIndexForTime(int nBarsIndex, DateTime tim);

		/// <summary>
		/// Gets the bars at the specified index.
		/// </summary>
		/// <param name="nBarsIndex">Index of the n bars.</param>
		/// <returns>The bars at the specified index.</returns>
		IBars Bars(int nBarsIndex);

		/// <summary>
		/// Gets the number of bars available to the data source.
		/// </summary>
		/// <value>The count of bars available.</value>
		int BarsCount { get; }

		/// <summary>
		/// Gets the name of the bars at the specified index.
		/// </summary>
		/// <param name="nBarsIndex">The bars index.</param>
		/// <param name="bResolveLink">if set to <c>true</c> resolve link.</param>
		/// <param name="bTickerOnly">if set to <c>true</c> ticker only.</param>
		/// <param name="sStatus">The status.</param>
		/// <returns></returns>
		string BarsName(int nBarsIndex, bool bResolveLink, bool bTickerOnly, out string sStatus);

		/// <summary>
		/// Returns the time for the specified bars and bar index. 
		/// </summary>
		/// <param name="nBarsIndex">Index of the n bars.</param>
		/// <param name="nBar">The n bar.</param>
		/// <returns></returns>
		DateTime BarsTime(int nBarsIndex, int nBar);

		/// <summary>
		/// Gets the colors at the specified values index.
		/// </summary>
		/// <param name="nValuesIndex">Index of the n colors.</param>
		/// <param name="nBar">The n bar.</param>
		/// <returns></returns>
		Color ColorValue(int nValuesIndex, int nBar);

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		/// <value>The data source.</value>
		IDataLink DataLink { get; set; }

		/// <summary>
		/// Gets or sets the evaluation type.
		/// </summary>
		/// <value>The evaluation.</value>
		Evaluation Evaluation { get; set; }

		/// <summary>
		/// Gets or sets the number of additional bars to provide beyond the visible bars.
		/// When a negative number, indicates the number of bars to request after the last bar in the series.
		/// </summary>
		/// <value>The extra bars.</value>
		int ExtraBars { get; set; }

		/// <summary>
		/// Gets the index for the specified symbol and interval.
		/// </summary>
		/// <param name="symbol">The symbol.</param>
		/// <param name="interval">The interval.</param>
		/// <returns></returns>
		int FindBarsIndex(ISymbol symbol, Interval interval);

		/// <summary>
		/// Gets the fundamentals for the specified index.
		/// </summary>
		/// <param name="nFundamentalsIndex">Index of the fundamentals.</param>
		/// <returns></returns>
		IFundamentals Fundamentals(int nFundamentalsIndex);

		/// <summary>
		/// Gets a value indicating whether this instance is data available.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is data available; otherwise, <c>false</c>.
		/// </value>
		bool IsDataAvailable(Usage usage);

		/// <summary>
		/// Gets a value indicating whether this instance is request pending.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is request pending; otherwise, <c>false</c>.
		/// </value>
		bool IsRequestPending { get; }

		/// <summary>
		/// Maps the bar to time bar.
		/// </summary>
		/// <param name="bars">The bars.</param>
		/// <param name="nBar">The n bar.</param>
		/// <param name="nLastTimeBar">The n last time bar.</param>
		/// <returns></returns>
		int MapBarToTimeBar(IBars bars, int nBar, int nLastTimeBar);

		/// <summary>
		/// Returns the time of the specified bar index for the last bars index.
		/// </summary>
		/// <param name="nBar">The n bar.</param>
		/// <returns></returns>
		DateTime MappedTime(int nBar);

		/// <summary>
		/// Returns the time of the specified bars and bar index as mapped to the last bars index.
		/// </summary>
		/// <param name="nBarsIndex">Index of the n bars.</param>
		/// <param name="nBar">The n bar.</param>
		/// <returns></returns>
		DateTime MappedTime(int nBarsIndex, int nBar);

		/// <summary>
		/// Maps the time bar range to bars.
		/// </summary>
		/// <param name="nBarsIndex">Index of the n bars.</param>
		/// <param name="nTimeBar">The n time bar.</param>
		/// <param name="nMaxTimeBar">The n max time bar.</param>
		/// <param name="nBar">The n bar.</param>
		/// <param name="nMaxBar">The n max bar.</param>
		/// <returns></returns>
		bool MapTimeBarRangeToBars(int nBarsIndex, ref int nTimeBar, ref int nMaxTimeBar,
			out int nBar, out int nMaxBar);

		/// <summary>
		/// Gets the quotes at the specified index.
		/// </summary>
		/// <param name="nQuotesIndex">Index of the n quotes.</param>
		/// <returns></returns>
		IQuotes Quotes(int nQuotesIndex);

		/// <summary>
		/// Refreshes the current values that DisplayInfo contains.
		/// </summary>
		void RefreshValues();

		/// <summary>
		/// Returns the interval that to be used.
		/// </summary>
		/// <param name="interval">The interval.</param>
		/// <param name="intervalLink">The interval link.</param>
		/// <returns></returns>
		Interval ResolveInterval(Interval interval, IDataLink intervalLink);

		/// <summary>
		/// Restores the references.
		/// </summary>
		void RestoreBarReferences();

		/// <summary>
		/// Saves references to the bars that are to be retrieved.
		/// </summary>
		/// <param name="nBar">The n bar.</param>
		void SaveBarReferences(int nBar);

		/// <summary>
		/// Scrolls the plugin.
		/// </summary>
		/// <param name="barScroll">The bar scroll.</param>
		void Scroll(BarScroll barScroll);

		/// <summary>
		/// Gets or sets the number of bars to determine how far to scroll.
		/// </summary>
		/// <value>The scroll bars.</value>
		int ScrollBars { get; set; }

		/// <summary>
		/// Scrolls the values.
		/// </summary>
		/// <param name="nDataIndex">Index of the n data.</param>
		/// <param name="nValuesIndex">Index of the n values.</param>
		/// <param name="resultType">Type of the result.</param>
		/// <param name="values">The values.</param>
		/// <param name="nTotalBars">The n total bars.</param>
		/// <param name="barScroll">The bar scroll.</param>
		/// <param name="nNewBars">The n new bars.</param>
		void ScrollValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values,
			int nTotalBars, BarScroll barScroll, int nNewBars);

		/// <summary>
		/// Fills Bars based upon the specified parameters.
		/// </summary>
		/// <param name="usage">The usage.</param>
		/// <param name="barScroll">The bar scroll.</param>
		/// <returns></returns>
		bool SetBars(Usage usage, BarScroll barScroll);

		/// <summary>
		/// Gets the total number of bars.
		/// </summary>
		/// <value>The total number of bars.</value>
		int TotalBars { get; }

		/// <summary>
		/// Updates the time map.
		/// </summary>
		/// <param name="timStart">The time start.</param>
		/// <returns></returns>
		bool UpdateTimeMap(DateTime timStart);

		/// <summary>
		/// Updates the values of the specified index.
		/// </summary>
		/// <param name="nDataIndex">Index of the n data.</param>
		/// <param name="nValuesIndex">Index of the n values.</param>
		/// <param name="resultType">Type of the result.</param>
		/// <param name="values">The values.</param>
		/// <param name="nTotalBars">The n total bars.</param>
		/// <param name="nChangedBars">The n changed bars.</param>
		void UpdateValues(int nDataIndex, int nValuesIndex, Type resultType, IValuePlugin values,
			int nTotalBars, int nChangedBars);

		/// <summary>
		/// Gets the values at the specified index.
		/// </summary>
		/// <param name="nValuesIndex">Index of the n value.</param>
		/// <returns></returns>
		ISeries Values(int nValuesIndex);

		/// <summary>
		/// Gets the number of values available.
		/// </summary>
		/// <value>The count of values.</value>
		int ValuesCount { get; set; }
	}
}
