/*
 * Declares a market's trading schedule. It converts between local time and session time, finds the
 * MarketSession for a time, and measures session start times, lengths and elapsed or remaining
 * seconds per weekday. Most queries take a MarketSessionRange, which selects Regular alone,
 * Regular with the before or after part, or All.
 */
using System;
using System.Drawing.Design;
using Microsoft.Win32;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IMarketObject.
	/// </summary>
	public interface IMarketObject	: INamedObject, IMessageHandler, ISettableObject, ILockObject
	{
		/// <summary>
		/// BarStartTime works from a BarData and a range. DaysForBarInterval takes an interval, a
		/// total bar count and a range, and returns an int count of days.
		/// </summary>
		DateTime		BarStartTime(BarData bar, MarketSessionRange sessionRange);
		int				DaysForBarInterval(Interval interval, int nTotalBars, MarketSessionRange sessionRange);
		DayOfWeek		FirstDayOfWeek
		{
			get;
		}
		bool			FixedSchedule
		{
			get;
		}
		DateTime		LocalTimeFromSessionTime(DateTime timSession);
		/// <summary>
		/// SecondsFromStart and SecondsToEnd each come in two forms, one without a range and one
		/// that takes a MarketSessionRange.
		/// </summary>
		double			SecondsFromStart(DateTime timSession);
		double			SecondsFromStart(DateTime timSession, MarketSessionRange sessionRange);
		double			SecondsToEnd(DateTime timSession);
		double			SecondsToEnd(DateTime timSession, MarketSessionRange sessionRange);
		MarketSession	Session(DateTime timSession);
		Interval		SessionRangeBaseInterval(MarketSessionRange sessionRange);
		TimeSpan		SessionRangeStartTime(DayOfWeek dayOfWeek, MarketSessionRange sessionRange);
		TimeSpan		SessionRangeTimeSpan(DayOfWeek dayOfWeek, MarketSessionRange sessionRange);
		TimeSpan		SessionStartTime(DayOfWeek dayOfWeek, MarketSession session);
		/// <summary>
		/// SessionState takes nActiveMinutes together with the time and range, and returns one of
		/// Inactive, Entering, InMarket or Leaving.
		/// </summary>
		MarketSessionState		SessionState(DateTime timSession, MarketSessionRange sessionRange, int nActiveMinutes);
		DateTime		SessionTime(bool bRealTime);
		DateTime		SessionTimeFromLocalTime(DateTime timLocal);
		TimeSpan		SessionTimeSpan(DayOfWeek dayOfWeek, MarketSession session);
	}
}
