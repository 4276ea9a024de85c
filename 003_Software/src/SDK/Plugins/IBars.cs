/*
 * Declares a bar series from a provider. It has per-index accessors for open, high, low, close,
 * volume, open interest and time, and maps between times and indexes through BarIndexForTime and
 * BarReference. It also reports filled and total bar counts, the interval, the session range and
 * usage style, and links to the quotes and fundamentals for the series.
 */
using System;
using Microsoft.Win32;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IBars.
	/// </summary>
	public interface IBars : IProviderChild
	{
		int				BarIndexForTime(DateTime tim);
		IBarReference	BarReference(int nBar);
		int				BarsFilled
		{
			get;
		}
		double			Close(int nBar);
		DateTime		DateTime(int nBar);
		string			Description
		{
			get;
		}
		IFundamentals	Fundamentals
		{
			get;
		}
		double			High(int nBar);
		Interval		Interval
		{
			get;
		}
		bool			IsNewest
		{
			get;
		}
		double			Low(int nBar);
		double			Open(int nBar);
		int				OpenInterest(int nBar);
		IQuotes			Quotes
		{
			get;
		}
		MarketSessionRange	 SessionRange
		{
			get;
		}
		int					TotalBars
		{
			get;
			set;
		}
		UsageStyle		UsageStyle
		{
			get;
		}
		int				ValueSize(BarValue barValue);
		double			Volume(int nBar);
	}
}
