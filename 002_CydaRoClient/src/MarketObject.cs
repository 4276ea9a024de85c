/*
 * Holds one market's weekly trading calendar and answers time questions against it. The calendar
 * is a packed table with one two-bit session code per five-minute slot of the week, held in
 * m_sessions. Update lazily rebuilds derived per-day and per-range start times, spans and base
 * intervals from that table whenever m_bUpdate is set. Every setter that changes the table only
 * raises the flag. The query methods call Update first, then map a DateTime to its weekday and
 * slot index and look up the matching session. Two static locks guard the real-time and historical
 * session clocks, which are shared by callers through SessionTime and SetLocalTime.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.Base;
using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A component of CydaRo that is used to loosely couple objects that
	/// need to access information about the market in which a particular security
	/// trades.
	/// </summary>
	[Serializable]
	public sealed class MarketObject : NamedObject, IMarketObject
	{
		//
		// Constants
		public const int InvalidIndex			= -1;
		/// <summary>
		/// The constants fit together: 1440 minutes / 5 = 288 slots a day, 12 an hour, and 288 * 7
		/// = 2016 slots a week. CountBits codes fit in each byte, so 2016 / 4 = 504 bytes.
		/// </summary>
		public const int CountIntervalsDay		= 288;
		public const int CountIntervalsHour		= 12;
		public const int CountDaysWeek			= 7;
		public const int CountMinuteIntervals	= 5;
		public const int CountMinutesHour		= 60;
		public const int CountMinutesDay		= 1440;
		public const int CountSessions			= 4;
		public const int CountBits				= 4;
		public const int CountBytesWeek			= 504;
		public const int CountIntervalsWeek		= 2016;

		//
		// Constructors
		public MarketObject()
		{
		}

		//
		// Members
		private bool m_bUpdate = true;
		/// <summary>
		/// Packed weekly table: slot index = day * 288 + slot of day, and each byte holds four
		/// consecutive slots as two-bit codes, lowest bits first.
		/// </summary>
		private byte[] m_sessions = new byte[CountBytesWeek];
		/// <summary>
		/// Zone in which the table's times of day are read; LocalTimeFromSessionTime and
		/// SessionTimeFromLocalTime convert through it.
		/// </summary>
		private TimeZoneCode m_timeZone;
		/// <summary>
		/// Static, so one lock guards each clock across every MarketObject instance, although the
		/// clock fields themselves are per instance.
		/// </summary>
		private static NamedLock m_lckTimeHistory = new NamedLock("MarketTimeHistory");
		private static NamedLock m_lckTimeRealTime = new NamedLock("MarketTimeRealTime");
		/// <summary>
		/// DateTime.MinValue means the clock has not been set yet; SetLocalTime relies on this to
		/// report a first assignment as a change.
		/// </summary>
		private DateTime m_timHistorySession = DateTime.MinValue;
		private DateTime m_timRealSession = DateTime.MinValue;
		/// <summary>
		/// Set by SecondarySchedule when every non-closed session has the same start and span on
		/// each day it occurs.
		/// </summary>
		private bool m_bFixedSchedule;
		private DayOfWeek m_firstDay;
		/// <summary>
		/// Count of days having a Regular session, found by Update; DaysForBarInterval uses it to
		/// scale bars per week into days.
		/// </summary>
		private int m_nOpenDays;
		/// <summary>
		/// Indexed [day, session range]; each entry is the combined start or span of the sessions
		/// that range covers, as computed in Update.
		/// </summary>
		private TimeSpan[,] m_barSpans = new TimeSpan[CountDaysWeek, CountSessions];
		private TimeSpan[,] m_barStarts = new TimeSpan[CountDaysWeek, CountSessions];
		/// <summary>
		/// Per session range, the largest 5-to-60-minute bar size that divides every relevant
		/// session boundary, as found by DetermineMinInterval.
		/// </summary>
		private Interval[] m_baseIntervals = new Interval[CountSessions];
		/// <summary>
		/// Indexed by session code only; filled by SecondarySchedule with the common start and span
		/// when the schedule is fixed, and reset to MinValue otherwise.
		/// </summary>
		private TimeSpan[] m_sessionSpan = new TimeSpan[CountSessions];
		/// <summary>
		/// Indexed [day, session code]; Update writes start and span for each non-closed session
		/// found that day and leaves MinValue for absent ones.
		/// </summary>
		private TimeSpan[,] m_sessionSpans = new TimeSpan[CountDaysWeek, CountSessions];
		private TimeSpan[] m_sessionStart = new TimeSpan[CountSessions];
		private TimeSpan[,] m_sessionStarts = new TimeSpan[CountDaysWeek, CountSessions];

		//
		// Methods
		public DateTime BarStartTime(BarData bar, MarketSessionRange sessionRange)
		{
			DateTime cur = bar.DateTime;
			DayOfWeek myDay = cur.DayOfWeek;
			// Looks up the range's start on the bar's weekday; MinValue means no Regular session
			// exists that day.
			TimeSpan span = SessionRangeStartTime(myDay, sessionRange);
			if (span == TimeSpan.MinValue)
			{
				// Logging is best effort: any exception while building or posting the message is
				// swallowed so the caller still gets MinValue.
				try
				{
					global::A.MarketException exception = new global::A.MarketException(global::A.MarketExceptionCode.B, myDay.ToString(),
						base.GetDisplayName(false));
					PSSDK.AddMessage(exception.Message, global::A.IH.sClient, CydaRo.SDK.MessageLog.MessageStyle.Information);
				}
				catch
				{
				}
				return DateTime.MinValue;
			}
			// Keeps the bar's date and replaces its time with the range start; for example a bar
			// on a Tuesday with range start 09:30 yields that Tuesday at 09:30:00.
			return new DateTime(cur.Year, cur.Month, cur.Day, span.Hours, span.Minutes, span.Seconds);
		}

		/// <summary>
		/// Estimates how many calendar days hold nTotalBars bars of the interval. Returns 0 for
		/// non-positive totals, an out-of-range session range, no open days or zero bars per day.
		/// </summary>
		public int DaysForBarInterval(Interval interval, int nTotalBars, MarketSessionRange sessionRange)
		{
			int nDays = 0;
			int nSession = (int)sessionRange;
			if (m_bUpdate)
			{
				Update();
			}
			if ((nTotalBars > 0) && (nSession >= 0) && (nSession < MarketObject.CountSessions) && 
				(m_barSpans != null) && (m_nOpenDays > 0))
			{
				TimeSpan span;
				if (FixedSchedule)
				{
					// With a fixed schedule every open day has the same span, so the first open
					// day stands for all. If BarsPerDay gave 78, then 200 bars need ceil(200 / 78)
					// = 3 days.
					span = m_barSpans[(int)m_firstDay, nSession];
					if (span > TimeSpan.Zero)
					{
						int barsPerDay = interval.BarsPerDay(span);
						if (barsPerDay > 0)
						{
							nDays = (int)Math.Ceiling(nTotalBars / (double)barsPerDay);
						}
					}
				}
				else
				{
					// Without a fixed schedule the bars of the whole week are summed, then the
					// total is scaled by open days: 5 open days, 390 weekly bars and 200 bars give
					// ceil(1000 / 390) = 3.
					int barsPerDay = 0;
					for (int i = 0; i < MarketObject.CountDaysWeek; i++)
					{
						span = m_barSpans[i, nSession];
						if (span > TimeSpan.Zero)
						{
							barsPerDay += interval.BarsPerDay(span);
						}
					}
					if (barsPerDay > 0)
					{
						nDays = (int)Math.Ceiling((nTotalBars * m_nOpenDays) / (double)barsPerDay);
					}
				}
			}
			return nDays;
		}

		/// <summary>
		/// Reads the value without calling Update, so it reflects the last rebuild.
		/// </summary>
		public DayOfWeek FirstDayOfWeek
		{
			get { return m_firstDay; }
		}

		public bool FixedSchedule
		{
			get
			{
				if (m_bUpdate)
				{
					Update();
				}
				return m_bFixedSchedule;
			}
		}

		/// <summary>
		/// Throws MissingMarket when either zone is missing, rather than returning the input
		/// unchanged.
		/// </summary>
		public DateTime LocalTimeFromSessionTime(DateTime timSession)
		{
			TimeZoneCode timeZone = TimeZoneCode.Local;
			if ((m_timeZone == null) || (timeZone == null))
			{
				throw new PSSDKException(PSSDKExceptionCode.MissingMarket);
			}
			return TimeZoneCode.Translate(m_timeZone, timeZone, timSession);
		}

		/// <summary>
		/// Returns seconds elapsed since the start of the session containing timSession, or NaN
		/// when the time is unset or outside any open session.
		/// </summary>
		public double SecondsFromStart(DateTime timSession)
		{
			if (timSession == DateTime.MinValue)
			{
				return double.NaN;
			}

			if (m_bUpdate)
			{
				Update();
			}

			TimeSpan tim = timSession.TimeOfDay;
			double nSeconds = tim.TotalSeconds;
			int day = (int)timSession.DayOfWeek;
			// Converts the time of day to its five-minute slot: 10:00 is 600 minutes, which is
			// slot 120.
			int iInterval = ToIntervalMinutes(nSeconds / 60.0);
			int session = MapDayMinuteToSession(day, iInterval);
			MarketSession fsession = ToMarketSession(session);

			TimeSpan tsTime, tsSpan;
			TimeSpan tsStart = SessionStartTime(day, (int)fsession);
			// A closed slot never has a stored start, because Update writes only non-closed
			// sessions, so closed times fall through to NaN. Example: Regular starting 09:30 for
			// 6:30, tim 10:00, returns 1800.
			if ((tsStart != TimeSpan.MinValue) && (tsStart <= tim))
			{ // it's this session - make sure bounded time
				tsSpan = SessionTimeSpan(day, (int)fsession);
				tsTime = tsSpan + tsStart;
				if (tsTime >= tim)
				{ // in the session
					TimeSpan tsResult = tim - tsStart;
					return tsResult.TotalSeconds;
				}
			}
			// Retries the same session code on the previous weekday, wrapping Sunday back to
			// Saturday, for a session whose end runs past midnight.
			day--;						// didn't work - try previous day
			if (day < (int)DayOfWeek.Sunday)
			{
				day = (int)DayOfWeek.Saturday;
			}
			tsStart = SessionStartTime(day, (int)fsession);
			if ((tsStart != TimeSpan.MinValue) && (tsStart >= tim))
			{ // it's the previous session (must be last session of day) - make sure bounded time
				tsSpan = SessionTimeSpan(day, (int)fsession);
				tsTime = tsSpan + tsStart;
				// Only a start plus span reaching a whole day or more has a Days component, so
				// this branch covers just that case.
				if (tsTime.Days > 0)
				{ // previous day
					TimeSpan tsEnd = new TimeSpan(tsTime.Hours, tsTime.Minutes, tsTime.Seconds);
					if (tsEnd >= tim)
					{ // is in this session

						TimeSpan tsResult = tsTime - tsEnd;
						return tim.TotalSeconds + tsResult.TotalSeconds;
					}
				}
			}
			return double.NaN;
		}
		/// <summary>
		/// Same search as above, but measured against the session range: start and span come from
		/// the range's combined sessions rather than from one session.
		/// </summary>
		public double SecondsFromStart(DateTime timSession, MarketSessionRange sessionRange)
		{
			if (timSession == DateTime.MinValue)
			{
				return double.NaN;
			}

			if (m_bUpdate)
			{
				Update();
			}

			TimeSpan tim = timSession.TimeOfDay;
			double nSeconds = tim.TotalSeconds;
			int day = (int)timSession.DayOfWeek;
			int iInterval = ToIntervalMinutes(nSeconds / 60.0);
			int session = MapDayMinuteToSession(day, iInterval);
			MarketSession fsession = ToMarketSession(session);
			// The slot's own session must belong to the range; a Before slot under
			// MarketSessionRange.Regular yields NaN.
			if (!IsMarketSession(fsession, sessionRange))
			{ // outside (pre/post market session)
				return double.NaN;
			}
			int nSessionRange = (int)sessionRange;
			TimeSpan tsTime, tsSpan;
			// Example for All with Before at 08:00 for 1:30 and Regular at 09:30 for 6:30: start
			// 08:00, span 8:00, so tim 10:00 gives 7200.
			TimeSpan tsStart = DetermineSessionRangeStartTime(day, nSessionRange);
			if ((tsStart != TimeSpan.MinValue) && (tsStart <= tim))
			{ // it's this session
				tsSpan = DetermineSessionRangeTimeSpan(day, nSessionRange);
				tsTime = tsSpan + tsStart;
				if (tsTime >= tim)
				{ // in the session
					TimeSpan tsResult = tim - tsStart;
					return tsResult.TotalSeconds;
				}
			}
			day--;						// didn't work - try previous day
			if (day < (int)DayOfWeek.Sunday)
			{
				day = (int)DayOfWeek.Saturday;
			}
			tsStart = DetermineSessionRangeStartTime(day, nSessionRange);
			if ((tsStart != TimeSpan.MinValue) && (tsStart >= tim))
			{ // it's the previous session
				tsSpan = DetermineSessionRangeTimeSpan(day, nSessionRange);
				tsTime = tsSpan + tsStart;
				if (tsTime.Days > 0)
				{ // previous day
					TimeSpan tsEnd = new TimeSpan(tsTime.Hours, tsTime.Minutes, tsTime.Seconds);
					if (tsEnd >= tim)
					{ // is in this session
						TimeSpan tsResult = tsTime - tsEnd;
						return tim.TotalSeconds + tsResult.TotalSeconds;
					}
				}
			}
			return double.NaN;
		}

		/// <summary>
		/// Mirror of SecondsFromStart that measures the time left until the session's end instead
		/// of the time since its start.
		/// </summary>
		public double SecondsToEnd(DateTime timSession)
		{
			if (timSession == DateTime.MinValue)
			{
				return double.NaN;
			}

			if (m_bUpdate)
			{
				Update();
			}

			TimeSpan tim = timSession.TimeOfDay;
			double nSeconds = tim.TotalSeconds;
			int day = (int)timSession.DayOfWeek;
			int iInterval = ToIntervalMinutes(nSeconds / 60.0);
			int session = MapDayMinuteToSession(day, iInterval);
			MarketSession fsession = ToMarketSession(session);

			TimeSpan tsTime, tsSpan;
			TimeSpan tsStart = SessionStartTime(day, (int)fsession);
			if ((tsStart != TimeSpan.MinValue) && (tsStart <= tim))
			{ // it's this session - make sure bounded time
				tsSpan = SessionTimeSpan(day, (int)fsession);
				tsTime = tsSpan + tsStart;
				if (tsTime >= tim)
				{ // in the session
					// Example: start 09:30, span 6:30, end 16:00; tim 15:00 gives 3600 seconds.
					TimeSpan tsResult = tsTime - tim;
					return tsResult.TotalSeconds;
				}
			}
			day--;						// didn't work - try previous day
			if (day < (int)DayOfWeek.Sunday)
			{
				day = (int)DayOfWeek.Saturday;
			}
			tsStart = SessionStartTime(day, (int)fsession);
			if ((tsStart != TimeSpan.MinValue) && (tsStart >= tim))
			{ // it's the previous session (must be last session of day) - make sure bounded time
				tsSpan = SessionTimeSpan(day, (int)fsession);
				tsTime = tsSpan + tsStart;
				if (tsTime.Days > 0)
				{ // previous day
					tsTime = new TimeSpan(tsTime.Hours, tsTime.Minutes, tsTime.Seconds);
					if (tsTime >= tim)
					{ // is in this session
						return (tsTime - tim).TotalSeconds;
					}
				}
			}
			return double.NaN;
		}
		/// <summary>
		/// Range form of SecondsToEnd; the end is the range's start plus the combined span of its
		/// sessions.
		/// </summary>
		public double SecondsToEnd(DateTime timSession, MarketSessionRange sessionRange)
		{
			if (timSession == DateTime.MinValue)
			{
				return double.NaN;
			}

			if (m_bUpdate)
			{
				Update();
			}

			TimeSpan tim = timSession.TimeOfDay;
			double nSeconds = tim.TotalSeconds;
			int day = (int)timSession.DayOfWeek;
			int iInterval = ToIntervalMinutes(nSeconds / 60.0);
			int session = MapDayMinuteToSession(day, iInterval);
			MarketSession fsession = ToMarketSession(session);
			if (!IsMarketSession(fsession, sessionRange))
			{ // outside (pre/post market session)
				return double.NaN;
			}
			int nSessionRange = (int)sessionRange;
			TimeSpan tsTime, tsSpan;
			TimeSpan tsStart = DetermineSessionRangeStartTime(day, nSessionRange);
			if ((tsStart != TimeSpan.MinValue) && (tsStart <= tim))
			{ // it's this session
				tsSpan = DetermineSessionRangeTimeSpan(day, nSessionRange);
				tsTime = tsSpan + tsStart;
				if (tsTime >= tim)
				{ // in the session
					return (tsTime - tim).TotalSeconds;
				}
			}
			day--;						// didn't work - try previous day
			if (day < (int)DayOfWeek.Sunday)
			{
				day = (int)DayOfWeek.Saturday;
			}
			tsStart = DetermineSessionRangeStartTime(day, nSessionRange);
			if ((tsStart != TimeSpan.MinValue) && (tsStart >= tim))
			{ // it's the previous session
				tsSpan = DetermineSessionRangeTimeSpan(day, nSessionRange);
				tsTime = tsSpan + tsStart;
				if (tsTime.Days > 0)
				{ // previous day
					tsTime = new TimeSpan(tsTime.Hours, tsTime.Minutes, tsTime.Seconds);
					if (tsTime >= tim)
					{ // is in this session
						return (tsTime - tim).TotalSeconds;
					}
				}
			}
			return double.NaN;
		}

		/// <summary>
		/// Does not call Update because it reads the packed table directly; an unset time is
		/// reported as Closed.
		/// </summary>
		public MarketSession Session(DateTime timSession)
		{
			int day = (int)timSession.DayOfWeek;
			if (timSession != DateTime.MinValue)
			{
				int minofday = (int)ToIntervalMinutes(timSession.TimeOfDay.TotalMinutes);
				int index = (day * MarketObject.CountIntervalsDay) + minofday;
				return ToMarketSession(index);
			}
			return MarketSession.Closed;
		}
		/// <summary>
		/// Range values outside 0..CountSessions-1 return Interval.Empty instead of throwing.
		/// </summary>
		public Interval SessionRangeBaseInterval(MarketSessionRange sessionRange)
		{
			if (m_bUpdate)
			{
				Update();
			}
			int nSessionRange = (int)sessionRange;
			if ((nSessionRange >= 0) && (nSessionRange < MarketObject.CountSessions))
			{
				return m_baseIntervals[nSessionRange];
			}
			return Interval.Empty;
		}
		/// <summary>
		/// Returns the cached per-range start; MinValue for an invalid range or a day without a
		/// Regular session.
		/// </summary>
		public TimeSpan SessionRangeStartTime(DayOfWeek dayOfWeek, MarketSessionRange sessionRange)
		{
			if (m_bUpdate)
			{
				Update();
			}
			int nSessionRange = (int)sessionRange;
			if ((nSessionRange >= 0) && (nSessionRange < MarketObject.CountSessions))
			{
				int day = (int)dayOfWeek;
				return m_barStarts[day, nSessionRange];
			}
			return TimeSpan.MinValue;
		}
		public TimeSpan SessionRangeTimeSpan(DayOfWeek dayOfWeek, MarketSessionRange sessionRange)
		{
			if (m_bUpdate)
			{
				Update();
			}
			int nSessionRange = (int)sessionRange;
			if ((nSessionRange >= 0) && (nSessionRange < MarketObject.CountSessions))
			{
				int day = (int)dayOfWeek;
				return m_barSpans[day, nSessionRange];
			}
			return TimeSpan.MinValue;
		}
		public TimeSpan SessionStartTime(DayOfWeek dayOfWeek, MarketSession session)
		{
			if (m_bUpdate)
			{
				Update();
			}
			return SessionStartTime((int)dayOfWeek, (int)session);
		}
		/// <summary>
		/// Classifies nearness to a session within nActiveMinutes. The loop checks the farthest
		/// offsets first, in 5-minute steps.
		/// </summary>
		public MarketSessionState SessionState(DateTime timSession, MarketSessionRange sessionRange, int nActiveMinutes)
		{
			if (timSession == DateTime.MinValue)
			{
				return MarketSessionState.Inactive;
			}

			if (m_bUpdate)
			{
				Update();
			}
			if (IsMarketSession(timSession, sessionRange))
			{ // open now
				return MarketSessionState.InMarket;
			}
			int minadd = nActiveMinutes;
			// With nActiveMinutes 15 the offsets are 15, 10 and 5 minutes, later before earlier at
			// each step, so at an equal distance Entering wins over Leaving. Zero or negative
			// minutes skip straight to Inactive.
			for (; minadd > 0; minadd -= MarketObject.CountMinuteIntervals)
			{
				TimeSpan span = new TimeSpan(0, minadd, 0);
				if (IsMarketSession(timSession+span, sessionRange))
				{ // open soon
					return MarketSessionState.Entering;
				}
				if (IsMarketSession(timSession-span, sessionRange))
				{ // just closed
					return MarketSessionState.Leaving;
				}
			}
			return MarketSessionState.Inactive;
		}

		/// <summary>
		/// Reads one of the two clocks under its static lock so a concurrent SetLocalTime is not
		/// seen half written.
		/// </summary>
		public DateTime SessionTime(bool bRealTime)
		{
			DateTime timSession;
			if (bRealTime)
			{
				m_lckTimeRealTime.EnterLock();
				timSession = m_timRealSession;
				m_lckTimeRealTime.ExitLock();
			}
			else
			{
				m_lckTimeHistory.EnterLock();
				timSession = m_timHistorySession;
				m_lckTimeHistory.ExitLock();
			}
			return timSession;
		}

		public DateTime SessionTimeFromLocalTime(DateTime timLocal)
		{
			TimeZoneCode timeZone = TimeZoneCode.Local;
			if ((m_timeZone == null) || (timeZone == null))
			{
				throw new PSSDKException(PSSDKExceptionCode.MissingMarket);
			}
			return TimeZoneCode.Translate(timeZone, m_timeZone, timLocal);
		}
		public TimeSpan SessionTimeSpan(DayOfWeek dayOfWeek, MarketSession session)
		{
			if (m_bUpdate)
			{
				Update();
			}
			return SessionTimeSpan((int)dayOfWeek, (int)session);
		}

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			return null;
		}

		/// <summary>
		/// A deserialized market must carry a time zone; otherwise it is rejected as InvalidObject.
		/// </summary>
		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_timeZone == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
			}
		}

		/// <summary>
		/// Zeroes every two-bit code in the week, resets the zone to local and marks the derived
		/// tables for rebuild.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			Array.Clear(m_sessions, 0, m_sessions.Length);
			m_timeZone = TimeZoneCode.Local;
			m_bUpdate = true;
		}
		/// <summary>
		/// Takes a full copy of the session bytes so later edits to either object stay separate;
		/// the zone reference is shared. Derived tables are rebuilt on the next query.
		/// </summary>
		public override void Copy(Object o, bool bSet, bool bTotal)
		{
			MarketObject market = (o as MarketObject);
			base.Copy(o, bSet, bTotal);
			Array.Copy(market.m_sessions, m_sessions, m_sessions.Length);
			m_timeZone = market.m_timeZone;
			m_bUpdate = true;
		}
		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
            return false;
        }

		public override string DefaultName
		{
			get { return global::A.IH.sMarket; }
		}
		/// <summary>
		/// Exposed so callers can hold the same lock that SessionTime and SetLocalTime take for the
		/// historical clock.
		/// </summary>
		public static ILockObject HistoricalLock
		{
			get { return m_lckTimeHistory; }
		}
		public override ObjectType ObjectType
		{
			get { return ObjectType.Market; }
		}
		public override string ObjectTypeName
		{
			get { return global::A.IH.sMarket; }
		}
		public static ILockObject RealTimeLock
		{
			get { return m_lckTimeRealTime; }
		}

		/// <summary>
		/// Serializes the table as seven strings, one per weekday, of run-length pairs "code,count"
		/// over the 288 slots. For example "0,114,2,78,0,96" is code 0 for 114 slots, code 2 from
		/// 09:30 to 16:00, then code 0 to midnight.
		/// </summary>
		[XmlArrayItem("Day")]
		[XmlArray("Schedule")]
		public string[] Schedule
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				bool bNothing = true;
				string[] list = new string[MarketObject.CountDaysWeek];
				string csv = PSString.Comma;

				int counter;
				int nCurrent;
				int nNext;
				// Despite its name this is a running slot index across the whole week, advancing
				// from 0 to 2015 over the seven days.
				int day = 0;
				for (int i = 0; i < MarketObject.CountDaysWeek; i++)
				{
					counter = 1;
					nCurrent = (int)ToMarketSession(day++);
					for (int j = 1; j < MarketObject.CountIntervalsDay; j++)
					{
						nNext = (int)ToMarketSession(day++);
						if (nNext != nCurrent)
						{ // next session
							if (!bNothing)
							{
								builder.Append(csv);
							}
							else
							{
								bNothing = false;
							}
							builder.Append(nCurrent);
							builder.Append(csv);
							builder.Append(counter);
							counter = 1;
							nCurrent = nNext;
						}
						else
						{
							counter++;
						}
					}
					// The last run of each day is still open when the inner loop ends, so it is
					// written here.
					if (!bNothing)
					{
						builder.Append(csv);
					}
					builder.Append(nCurrent);
					builder.Append(csv);
					builder.Append(counter);

					list[i] = builder.ToString();
					bNothing = true;
					builder.Length = 0;
				}
				return list;
			}
			set
			{
				// Parses the same seven-string form. Each string needs an even number of tokens,
				// codes 0..3 and counts 1..288, and a day's counts may not sum past 288. int.Parse
				// throws on non-numeric tokens.
				if ((value == null) || (value.Length != MarketObject.CountDaysWeek))
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
				}

				// nIndex runs on across all seven strings, so each day's runs are written directly
				// after the previous day's last slot; counts summing to 288 keep the days aligned.
				int nIndex = 0;
				int nValue, nCounter;
				int nTotal, nRepeatsDay;
				MarketSession session;
				foreach (string s in value)
				{
					char[] c = new char[] { ',' };
					string[] sTokens = s.Split(c);
					nTotal = sTokens.Length;
					if ((nTotal < 2) || (PSMath.IsOdd(nTotal)))
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
					}
					nTotal = 0;
					for (int i = 0; i < sTokens.Length;)
					{
						nValue = int.Parse(sTokens[i++]);
						if ((nValue < 0) || (nValue >= MarketObject.CountSessions))
						{
							throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
						}
						nRepeatsDay = (int)int.Parse(sTokens[i++]);
						if ((nRepeatsDay < 1) || (nRepeatsDay > MarketObject.CountIntervalsDay))
						{
							throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
						}
						// Cumulative slot count for the day; exceeding 288 would spill into the
						// next day, so it is rejected.
						nCounter = nTotal + nRepeatsDay;
						if (nCounter > MarketObject.CountIntervalsDay)
						{
							throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
						}
						session = (MarketSession)nValue;
						for (; nTotal < nCounter; nTotal++, nIndex++)
						{
							ModifySession(nIndex, session);
						}
					}
				}
				// Earlier strings are already written when a later one fails, so a throw can leave
				// the table partly replaced.
				m_bUpdate = true;
			}
		}
		[XmlIgnore()]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte[] Sessions
		{
			get { return m_sessions; }
			// Requires exactly 504 bytes and copies them rather than keeping the caller's array.
			set
			{
				if ((value == null) || (value.Length != m_sessions.Length))
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
				}
				Array.Copy(value, m_sessions, m_sessions.Length);
				m_bUpdate = true;
			}
		}
        [XmlIgnore()]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeZoneCode TimeZone
		{
			get { return m_timeZone; }
			// Replaces the zone without shifting the table, unlike ModifyTimeZone, so slot times
			// are reinterpreted in the new zone.
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
				}
				m_timeZone = value;
			}
		}
		public string TimeZoneName
		{
			get { return m_timeZone.Name; }
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
				}
				// Unknown names fail with InvalidValue rather than falling back to a default zone.
				TimeZoneCode timeZone = TimeZoneCode.Find(value);
				if (timeZone == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
				}
				m_timeZone = timeZone;
			}
		}

		/// <summary>
		/// Decides whether the week is a fixed schedule: for each non-closed session, every day on
		/// which it occurs must share one start and one span. The first occurrence sets the
		/// reference in m_sessionStart and m_sessionSpan; any later differing day clears the fixed
		/// flag.
		/// </summary>
		private void SecondarySchedule()
		{
			int i, j;
			try
			{
				//
				// Secondary
				m_bFixedSchedule = true;
				for (j = 0; j < MarketObject.CountSessions; j++)
				{
					SessionStartTime(j, TimeSpan.MinValue);
					SessionTimeSpan(j, TimeSpan.MinValue);
				}
				int firstDay = MarketObject.CountDaysWeek;
				for (j = 0; j < MarketObject.CountSessions; j++)
				{
					if (j == (int)MarketSession.Closed)
						{ continue; }
					// Here span holds the reference start and start holds the reference duration;
					// the names are swapped relative to their contents.
					TimeSpan span = SessionStartTime(j);
					TimeSpan start = SessionTimeSpan(j);
					for (i = 0; i < MarketObject.CountDaysWeek; i++)
					{
						TimeSpan span1 = SessionStartTime(i, j);
						// Days where the session is absent (MinValue) are skipped, so closed days
						// do not break a fixed schedule.
						if ((span1 != span) && (span1 != TimeSpan.MinValue))
						{ // map 
							if (span == TimeSpan.MinValue)
							{
								// Records the earliest day on which any non-closed session first
								// appears, replacing the first open day found by Update.
								if (firstDay > i) { firstDay = i; m_firstDay = (DayOfWeek)firstDay; }
								span = span1;
								SessionStartTime(j, span1);
							}
							else
							{
								m_bFixedSchedule = false;
								break;
							}
						}
						TimeSpan span2 = SessionTimeSpan(i, j);
						if ((span2 != start) && (span2 != TimeSpan.MinValue))
						{
							if (start == TimeSpan.MinValue)
							{
								start = span2;
								SessionTimeSpan(j, span2);
							}
							else
							{
								m_bFixedSchedule = false;
								break;
							}
						}
					}
					if (!m_bFixedSchedule)
					{
						break;
					}
				}
			}
			catch (Exception e)
			{
				m_bFixedSchedule = false;
				throw e;
			}
			finally
			{
				// Runs on success, failure and break alike, so a non-fixed result never leaves
				// partial reference values behind.
				if (!m_bFixedSchedule)
				{
					for (j = 0; j < MarketObject.CountSessions; j++)
					{
						SessionStartTime(j, TimeSpan.MinValue);
						SessionTimeSpan(j, TimeSpan.MinValue);
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds every derived table from the packed slots. It clears the old values, scans each
		/// day's runs, checks the order of sessions, then runs SecondarySchedule and computes the
		/// per-range tables. The flag is cleared only at the end, so a throw leaves it set and the
		/// next query retries.
		/// </summary>
		private void Update()
		{
			if ((m_sessions == null) || (m_sessionSpan == null) || (m_sessionSpans == null) || 
				(m_sessionStart == null) || (m_sessionStarts == null) || (m_barSpans == null) ||
				(m_barStarts == null) || (m_baseIntervals == null))
			{
				throw new PSSDKException(PSSDKExceptionCode.MissingMarket);
			}

			int i;
			int j;
			//
			// Reset 
			for (j = 0; j < MarketObject.CountSessions; j++)
			{
				// Clearing to MinValue first matters because only sessions present on a day are
				// written below; absent ones must read as MinValue.
				SessionStartTime(j, TimeSpan.MinValue);
				SessionTimeSpan(j, TimeSpan.MinValue);
				for (i = 0; i < MarketObject.CountDaysWeek; i++)
				{
					SessionStartTime(i, j, TimeSpan.MinValue);
					SessionTimeSpan(i, j, TimeSpan.MinValue);
				}
			}
			m_bFixedSchedule = false;

			int nSession = 0;
			m_firstDay = DayOfWeek.Sunday;
			m_nOpenDays = 0;
			bool bValid = true;
			// Scans each day's 288 slots as runs, using minstart and minsend in minutes to track
			// the open session's start and length.
			for (i = 0; i < MarketObject.CountDaysWeek; i++)
			{
				bool bCurrent = false;
				bool bOpen = false;
				int minstart = 0;
				int minsend = 0;

				int iStart, iDayEnd;
				iStart = i * MarketObject.CountIntervalsDay;
				iDayEnd = iStart + MarketObject.CountIntervalsDay;

				int iCurrent = iStart;
				
				MarketSession next;				
				// A day opening in a non-closed slot starts that session at 00:00 with one slot of
				// length.
				MarketSession current = ToMarketSession(iCurrent++);
				if (current != MarketSession.Closed)
				{
					minstart = 0;
					minsend = MarketObject.CountMinuteIntervals;
				}

				// Index where a closed gap began after an open run; -1 means no gap is pending.
				int iPending = -1;
				for (; iCurrent < iDayEnd; iCurrent++)
				{
					next = ToMarketSession(iCurrent);
					if (next == current)
					{ 
						// Same session - increment span
						if (current != MarketSession.Closed)
						{
							// A closed gap followed by the same session is folded into its span.
							// Example: Regular 114..150, closed 151..155, Regular again at 156
							// adds (156-151) * 5 = 25 minutes plus the current slot.
							if (iPending >= 0)
							{
								minsend += (iCurrent - iPending) * MarketObject.CountMinuteIntervals;
								iPending = -1;
							}
							minsend += MarketObject.CountMinuteIntervals;
						}
						continue;
					}
					// A closed slot does not end the current session yet; only a later different
					// non-closed session does, and then the gap is not counted.
					if (next == MarketSession.Closed)
					{ 
						// The potential next session is closed - mark time, but don't process
						if (iPending < 0)
						{ // mark start of pending closed period
							iPending = iCurrent;
						}
						continue;
					}
					// Order rules: After must follow Regular, Before only when nothing has been
					// open earlier that day, and Regular may not follow After. A violation throws
					// a MarketException for that weekday.
					switch (next)
					{
						case MarketSession.After:
							if (current != MarketSession.Regular)
							{
								bValid = false;
							}
							break;

						case MarketSession.Before:
							if (current != MarketSession.Closed)
							{
								bValid = false;
							}
							break;
						case MarketSession.Regular:
							if (current == MarketSession.After)
							{
								bValid = false;
							}
							break;
						default:
							throw new PSSDKException(PSSDKExceptionCode.ParameterRange);
					}
					if (!bValid) // can't create a schedule (no need to continue)
					{
						DayOfWeek dow = (DayOfWeek)i;
						throw new global::A.MarketException(global::A.MarketExceptionCode.D, dow.ToString(),
							GetDisplayName(false));
					}
					// The finished run is written when a different session begins; reaching
					// Regular marks the day as open.
					if (current != MarketSession.Closed)
					{ // set previous session
						nSession = (int)current;
						SessionStartTime(i, nSession, new TimeSpan(0, minstart, 0));
						SessionTimeSpan(i, nSession, new TimeSpan(0, minsend, 0));
						bCurrent = true;
						if (current == MarketSession.Regular)
						{ // We're considered open on RegularSession or later (PostSession completes day)
							bOpen = true;
						}
					}

					//
					// Reset current and continue
					iPending = -1;
					current = next;
					// The new run starts at the current slot: switching at slot 114 gives minstart
					// 570 minutes, or 09:30, with minsend one slot of 5.
					minstart = (iCurrent - iStart) * MarketObject.CountMinuteIntervals;
					minsend = MarketObject.CountMinuteIntervals;
				}
				// Now write last session
				if (current != MarketSession.Closed)
				{
					// The day's final open run has no following transition, so it is written here;
					// a trailing closed gap is never added.
					nSession = (int)current;
					SessionStartTime(i, nSession, new TimeSpan(0, minstart, 0));
					SessionTimeSpan(i, nSession, new TimeSpan(0, minsend, 0));
					bCurrent = true;
					if (current == MarketSession.Regular)
					{ // We're considered open on RegularSession or later (PostSession completes day)
						bOpen = true;
					}
				}
				if (bCurrent)
				{ // write something for the day - set base day start time if not currently set
					// A day with sessions but no Regular session cannot form a schedule and
					// throws.
					if (!bOpen)
					{
						DayOfWeek dow = (DayOfWeek)i;
						throw new global::A.MarketException(global::A.MarketExceptionCode.B, dow.ToString(),
							GetDisplayName(false));
					}
					else
					{
						// The first open day found becomes m_firstDay and every open day
						// increments m_nOpenDays.
						if (m_nOpenDays == 0)
						{
							m_firstDay = (DayOfWeek)i;
						}
						m_nOpenDays++;
					}
				}
			}
			//
			// Secondary
			SecondarySchedule();

			//
			// Determine Ranges
			int k;
			int minsinterval;
			// For each session range and weekday this caches start and span, and narrows the base
			// interval from 60 minutes to the largest size dividing all boundaries involved.
			for (k = 0; k < MarketObject.CountSessions; k++)
			{
				minsinterval = MarketObject.CountMinutesHour;
				for (j = 0; j < MarketObject.CountDaysWeek; j++)
				{
					m_barStarts[j, k] = DetermineSessionRangeStartTime(j, k);
					m_barSpans[j, k] = DetermineSessionRangeTimeSpan(j, k);
					DetermineMinInterval(ref minsinterval, j, k);
				}
				m_baseIntervals[k] = new Interval(IntervalUnits.Minutes, (uint)minsinterval);
			}
			m_bUpdate = false;
		}

        /// <summary>
        /// Truncates toward zero: 14.9 minutes is slot 2.
        /// </summary>
        private int ToIntervalMinutes(double dMinutes)
        {
            int nint = (int)(dMinutes / MarketObject.CountMinuteIntervals);
            return nint;
        }

		/// <summary>
		/// Closed is never part of any range; RegularAfter admits Regular and After, BeforeRegular
		/// admits Before and Regular.
		/// </summary>
		private bool IsMarketSession(MarketSession session, MarketSessionRange sessionRange)
		{
			if (session == MarketSession.Closed)
			{
				return false;
			}
			switch (sessionRange)
			{
				case MarketSessionRange.All:
					return true;

				case MarketSessionRange.Regular:
					return (session == MarketSession.Regular);

				case MarketSessionRange.RegularAfter:
					return (session != MarketSession.Before);

				case MarketSessionRange.BeforeRegular:
					return (session != MarketSession.After);

				default:
					throw new PSSDKException(PSSDKExceptionCode.ParameterRange);
			}
		}

		/// <summary>
		/// The local named nSeconds holds minutes here, which is what ToIntervalMinutes expects.
		/// </summary>
		private bool IsMarketSession(DateTime timSession, MarketSessionRange sessionRange)
		{
			TimeSpan tim = timSession.TimeOfDay;
			double nSeconds = tim.TotalMinutes;
			int day = (int)timSession.DayOfWeek;
			int iInterval = ToIntervalMinutes(nSeconds);
			int session = MapDayMinuteToSession(day, iInterval);
			MarketSession fsession = ToMarketSession(session);
			return IsMarketSession(fsession, sessionRange);
		}

		/// <summary>
		/// Moves the whole weekly table by the offset between the old and new zones, in whole
		/// five-minute slots, then adopts the new zone. Returns false when the zones compare equal
		/// with ==.
		/// </summary>
		public bool ModifyTimeZone(TimeZoneCode beTimeZone)
		{
			TimeZoneCode timeZone = beTimeZone;
			if (timeZone == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidValue);
			}

			if (m_timeZone == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.MissingMarket);
			}

			if (m_timeZone == timeZone)
			{ // no change
				return false;
			}

			// Integer division truncates, so an offset difference of 7 shifts 1 slot and one of 3
			// shifts none. A difference of 60 shifts 12 slots: old slot i is written to slot i +
			// 12.
			int nOffset = m_timeZone.FieldOffset - timeZone.FieldOffset;
			int nIncrement = nOffset / MarketObject.CountMinuteIntervals;
			if (nIncrement != 0)
			{ // copy sessions starting at new time - wrap if needed
				int nMax = MarketObject.CountIntervalsWeek;
				// Negative shifts are made positive by adding the week length: -12 becomes 2004,
				// the same as moving back 12 slots.
				while (nIncrement < 0)
				{
					nIncrement += nMax;
				}
				byte[] newSessions = new byte[MarketObject.CountBytesWeek];
				for (int i = 0; i < nMax; i++)
				{
					// Writing into a fresh array keeps reads of the old table unaffected while
					// slots are moved, with wrap at the end of the week.
					ModifySession(ref newSessions, nIncrement, ToMarketSession(i));
					nIncrement++;
					if (nIncrement >= nMax)
					{
						nIncrement = 0;
					}
				}
				m_sessions = newSessions;
				m_bUpdate = true;
			}
			m_timeZone = timeZone;
			return true;
		}

		/// <summary>
		/// Returns the largest bar size in minutes, from 60 down to 5, that divides the time of
		/// day. Example: 09:30 is 114 slots; 12 through 7 fail, 6 divides, giving 30 minutes.
		/// MinValue gives 0, and midnight gives 60.
		/// </summary>
		private int ToIntervalMinutes(TimeSpan span)
		{
			if (span != TimeSpan.MinValue)
			{
				int iMin = MarketObject.CountIntervalsHour;
				int nMins = ToIntervalMinutes(span.TotalMinutes);
				for (; iMin > 1; iMin--)
				{
					if ((nMins % iMin) == 0)
					{ // whole multiple - we'll use these
						break;
					}
				}
				return (iMin * MarketObject.CountMinuteIntervals);
			}
			return 0;
		}

		/// <summary>
		/// Example: slot 690 sits in byte 172 at position 2, so it is read with mask 48 and a shift
		/// of 4.
		/// </summary>
		private MarketSession ToMarketSession(int index)
		{
			int value = m_sessions[index / MarketObject.CountBits];
			int large = index % MarketObject.CountBits;
			switch (large)
			{
				case 0:
					value &= 3; // first pair
					break;
				case 1:
					value = (value & 12) >> 2; // second pair
					break;
				case 2:
					value = (value & 48) >> 4; // third pair
					break;
				case 3:
					value = (value & 192) >> 6; // fourth pair
					break;
			}
			return (MarketSession)value;
		}
		/// <summary>
		/// Writes a two-bit code in place: slot 690 with code 2 clears bits 4-5 with 207 and ORs in
		/// 2 &lt;&lt; 4 = 32. Codes above 3 would spill into neighbouring slots.
		/// </summary>
		private void ModifySession(int index, MarketSession session)
		{
			int ISession = (int)session;
			int indB = index / MarketObject.CountBits;
			int value = m_sessions[indB];
			int bindex = index % MarketObject.CountBits;
			switch (bindex)
			{
				case 0:
					value = (value & 252) | ISession ; // replace the first pair
					break;
				case 1:
					value = (value & 243) | (ISession << 2); // replace the second pair
					break;
				case 2:
					value = (value & 207) | (ISession << 4); // replace the third pair
					break;
				case 3:
					value = (value & 63) | (ISession << 6); // replace the fourth pair
					break;
			}
			m_sessions[indB] = (byte)value;
		}
		/// <summary>
		/// Same bit packing as above, but writes to the given array, which ModifyTimeZone uses to
		/// build its shifted table.
		/// </summary>
		private void ModifySession(ref byte[] newSessions, int index, MarketSession session)
		{
			int ISession = (int)session;
			int indB = index / 4;
			int value = newSessions[indB];
			int bindex = index % 4;
			switch (bindex)
			{
				case 0:
					value = (value & 252) | ISession;			// replace the first pair
					break;
				case 1:
					value = (value & 243) | (ISession << 2);	// replace the second pair
					break;
				case 2:
					value = (value & 207) | (ISession << 4);	// replace the third pair
					break;
				case 3:
					value = (value & 63) | (ISession << 6);		// replace the fourth pair
					break;
			}
			newSessions[indB] = (byte)value;
		}

		/// <summary>
		/// Ranges starting with Before use its start if present, otherwise the Regular start;
		/// Regular and RegularAfter always use the Regular start.
		/// </summary>
		private TimeSpan DetermineSessionRangeStartTime(int day, int nSessionRange)
		{
			TimeSpan span = TimeSpan.MinValue;
			MarketSessionRange sessionRange = (MarketSessionRange)nSessionRange;
			switch (sessionRange)
			{
				case MarketSessionRange.Regular:
				case MarketSessionRange.RegularAfter:
					span = SessionStartTime(day, (int)MarketSession.Regular);
					break;

				case MarketSessionRange.BeforeRegular:
				case MarketSessionRange.All:
					span = SessionStartTime(day, (int)MarketSession.Before);
					if (span == TimeSpan.MinValue)
					{
						span = SessionStartTime(day, (int)MarketSession.Regular);
					}
					break;

				default:
					throw new PSSDKException(PSSDKExceptionCode.ParameterRange);
			}
			return span;
		}
		/// <summary>
		/// Adds the durations of the range's sessions to the Regular span, so closed slots between
		/// sessions are not counted. A day with no Regular session returns MinValue for every
		/// range.
		/// </summary>
		public TimeSpan DetermineSessionRangeTimeSpan(int day, int nSessionRange)
		{
			MarketSessionRange sessionRange = (MarketSessionRange)nSessionRange;
			TimeSpan span = SessionTimeSpan(day, (int)MarketSession.Regular);
			TimeSpan timtemp;

			// Regular needs no addition, and a missing Regular span makes the whole range absent
			// for that day.
			if ((sessionRange == MarketSessionRange.Regular) || (span == TimeSpan.MinValue))
			{
				return span;
			}

			switch (sessionRange)
			{
				case MarketSessionRange.BeforeRegular:
					timtemp = SessionTimeSpan(day, (int)MarketSession.Before);
					if (timtemp != TimeSpan.MinValue)
					{
						span += timtemp;
					}
					break;

				case MarketSessionRange.RegularAfter:
					timtemp = SessionTimeSpan(day, (int)MarketSession.After);
					if (timtemp != TimeSpan.MinValue)
					{
						span += timtemp;
					}
					break;

				case MarketSessionRange.All:
					timtemp = SessionTimeSpan(day, (int)MarketSession.After);
					if (timtemp != TimeSpan.MinValue)
					{
						span += timtemp;
					}
					timtemp = SessionTimeSpan(day, (int)MarketSession.Before);
					if (timtemp != TimeSpan.MinValue)
					{
						span += timtemp;
					}
					break;

				default:
					throw new PSSDKException(PSSDKExceptionCode.ParameterRange);
			}
			return span;
		}

		private MarketSession ToMarketSession(int day, int iMinute)
		{
			return ToMarketSession(MapDayMinuteToSession(day, iMinute));
		}

		// Utilities
		private TimeSpan SessionTimeSpan(int day)
		{
			return m_sessionSpan[day];
		}
		private TimeSpan SessionTimeSpan(int day, int session)
		{
			return m_sessionSpans[day, session];
		}
		private TimeSpan SessionStartTime(int day)
		{
			return m_sessionStart[day];
		}
		private TimeSpan SessionStartTime(int day, int session)
		{
			return m_sessionStarts[day, session];
		}
		private void ModifySession(int day, int nSession, MarketSession session)
		{
			ModifySession(MapDayMinuteToSession(day, nSession), session);
		}

		private void SessionTimeSpan(int day, TimeSpan span)
		{
			m_sessionSpan[day] = span;
		}
		private void SessionTimeSpan(int day, int session, TimeSpan span)
		{
			m_sessionSpans[day, session] = span;
		}
		private void SessionStartTime(int day, TimeSpan span)
		{
			m_sessionStart[day] = span;
		}
		private void SessionStartTime(int day, int session, TimeSpan span)
		{
			m_sessionStarts[day, session] = span;
		}

		/// <summary>
		/// Example: Tuesday (2) at slot 114 is 2 * 288 + 114 = 690.
		/// </summary>
		private int MapDayMinuteToSession(int day, int iMinute)
		{
			return ((day * MarketObject.CountIntervalsDay) + iMinute);
		}

		/// <summary>
		/// The Regular session is always included; other sessions are added only for ranges that
		/// contain them.
		/// </summary>
		private void DetermineMinInterval(ref int iInterval, int day, int nSessionRange)
		{
			SessionTimeSpan(ref iInterval, day, (int)MarketSession.Regular);
			switch ((MarketSessionRange)nSessionRange )
			{
				case MarketSessionRange.Regular:
					return;
				case MarketSessionRange.RegularAfter:
					SessionTimeSpan(ref iInterval, day, (int)MarketSession.After);
					break;
				case MarketSessionRange.BeforeRegular:
					SessionTimeSpan(ref iInterval, day, (int)MarketSession.Before);
					break;
				case MarketSessionRange.All:
					SessionTimeSpan(ref iInterval, day, (int)MarketSession.After);
					SessionTimeSpan(ref iInterval, day, (int)MarketSession.Before);
					break;
				default:
					throw new PSSDKException(PSSDKExceptionCode.ParameterRange);
			}
		}
		/// <summary>
		/// Lowers span to the bar size fitting both the session's start and end. Example: Regular
		/// 09:30 to 16:00 gives 30 and 60, so span 60 drops to 30.
		/// </summary>
		private void SessionTimeSpan(ref int span, int day, int nSessionRange)
		{
			TimeSpan tstart = SessionStartTime(day, nSessionRange);
			if (tstart != TimeSpan.MinValue)
			{
				TimeSpan tsession = SessionTimeSpan(day, nSessionRange);
				if (tsession != TimeSpan.MinValue)
				{
					TimeSpan tend = tstart + tsession;
					int min = Math.Min(ToIntervalMinutes(tstart), ToIntervalMinutes(tend));
					if ((min > 0) && (span > min))
					{
						span = min;
					}
				}
			}
		}
		//
		// End Utilities

		public bool SetLocalTime(bool bRealTime, DateTime timLocal)
		{
			// Stores timLocal as-is into the chosen clock under its lock and returns whether the
			// minute changed. 09:30:10 then 09:30:50 returns false, then 09:31:00 returns true;
			// the first call after MinValue always returns true.
			DateTime timSession;
			if (bRealTime)
			{
				m_lckTimeRealTime.EnterLock();
				timSession = m_timRealSession;
				m_timRealSession = timLocal;
				m_lckTimeRealTime.ExitLock();
			}
			else
			{
				m_lckTimeHistory.EnterLock();
				timSession = m_timHistorySession;
				m_timHistorySession = timLocal;
				m_lckTimeHistory.ExitLock();
			}
			return ((timSession == DateTime.MinValue) || (timSession.Minute != timLocal.Minute));
		}
	}
}
