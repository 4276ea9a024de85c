/*
 * Declares a data-source provider. It creates bars, history bars, quotes and fundamentals for a
 * client and symbol, and reports whether it is real-time or historical-only. It repositions an
 * existing IBars by scroll direction, to a time, or to a bar reference, which lines up with the
 * Scroll, ScrollToTime and MoveToReference request types.
 */
using System;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IDataSourcePlugin.
	/// </summary>
	public interface			IDataSourcePlugin	: IProviderPlugin
	{
		IBars			CreateBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars);
		IFundamentals	CreateFundamentals(IProviderChildClient client, ISymbol symbol);
		IBars			CreateHistoryBars(IProviderChildClient client, ISymbol symbol, Interval interval, int nTotalBars, BarScroll barScroll);
		IQuotes			CreateQuotes(IProviderChildClient client, ISymbol symbol);
		bool			HistoricalOnly
		{
			get;
		}
		void			MoveBarsToReference(IBars bars, IBarReference barReference);
		bool			RealTime
		{
			get;
		}
		void			ScrollBars(IBars bars, BarScroll barScroll, int nDefaultBars);
		void			ScrollBarsToTime(IBars bars, DateTime tim);
	}
}
