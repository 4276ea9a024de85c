namespace CydaRo.SDK
{
	using System;
	using System.Globalization;

	/// <summary>
	/// Provides an easier, more robust DateTime manager.
	/// </summary>
	public static class PSDateTime
	{
		/// <summary>
		/// The DateTime minimum (null) value as a string.
		/// </summary>
		public const string MinValueString = "1/1/0001 12:00:00 AM";

		/// <summary>
		/// A TimeSpan composed of one day (no hours, minutes, seconds).
		/// </summary>
		public static readonly TimeSpan OneDaySpan;

		/// <summary>
		/// A TimeSpan composed of one second.
		/// </summary>
		public static readonly TimeSpan OneSecondSpan;

		// A safe DateTimeFormatInfo object used for formatting.
		private static DateTimeFormatInfo m_dtInfo = null;

		/// <summary>
		/// The static constructor.
		/// </summary>
		static PSDateTime()
		{
			OneDaySpan = new TimeSpan(1, 0, 0, 0);
			OneSecondSpan = new TimeSpan(0, 0, 1);
			// Cloned once when the type is first used, so every Format method here uses the
			// culture current at that moment, even if the thread culture changes later.
			m_dtInfo = DateTimeFormatInfo.CurrentInfo.Clone() as DateTimeFormatInfo;
		}

		/// <summary>
		/// Calculates the week for a given day and day-of-the-week.
		/// </summary>
		public static int CalcWeek(int nDay, int nDayOfWeek)
		{
			// nDayOfWeek is 1-based (Sunday = 1); e.g. nDay 10 with nDayOfWeek 3 gives (7 / 7) + 1
			// = 2, and a day before its weekday number gives 0.
			if (nDay > nDayOfWeek)
			{
				return ((nDay - nDayOfWeek) / 7) + 1;
			}
			else if (nDay < nDayOfWeek)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>
		/// Returns the localized format day-of-week name for the indicated enum.
		/// </summary>
		public static string GetDayOfWeekName(DayOfWeek dayOfWeek)
		{
			switch (dayOfWeek)
			{
				case DayOfWeek.Friday: return (global::A.OM.sFriday);
				case DayOfWeek.Monday: return (global::A.OM.sMonday);
				case DayOfWeek.Saturday: return (global::A.OM.sSaturday);
				case DayOfWeek.Sunday: return (global::A.OM.sSunday);
				case DayOfWeek.Thursday: return (global::A.OM.sThursday);
				case DayOfWeek.Tuesday: return (global::A.OM.sTuesday);
				case DayOfWeek.Wednesday: return (global::A.OM.sWednesday);
				default: throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// Returns the month date for the given number of months.
		/// </summary>
		public static DateTime GetMonthlySpanDate(DateTime tim, int nMonths)
		{
			// Integer division truncates toward zero, so nMod stays within -11..11 and the month
			// needs at most one year of correction below; e.g. January with -1 gives month 0,
			// which becomes December of the prior year.
			int nYears = (nMonths / 12);
			int nMod = (nMonths - (nYears * 12));
			int nDay = tim.Day;
			int nMonth = (tim.Month + nMod);
			int nYear = tim.Year + nYears;
			if (nMonth > 12)
			{
				nMonth -= 12;
				nYear++;
			}
			else if (nMonth < 1)
			{
				nMonth += 12;
				nYear--;
			}
			int nDaysInMonth = DateTime.DaysInMonth(nYear, nMonth);
			// A day past the end of the target month rolls to the 1st of the next month rather
			// than clamping; e.g. Jan 31 plus one month gives Mar 1.
			if (nDay > nDaysInMonth)
			{
				nDay = 1;
				nMonth++;
				if (nMonth > 12)
				{
					nMonth = 1;
					nYear++;
				}
			}
			// Milliseconds and Kind are not carried over from tim.
			return new DateTime(nYear, nMonth, nDay, tim.Hour, tim.Minute, tim.Second);
		}

		/// <summary>
		/// Returns the localized format month name for the indicated enum.
		/// </summary>
		public static string GetMonthName(int nMonth)
		{
			switch (nMonth)
			{
				case 1: return (global::A.OM.sJanuary);
				case 2: return (global::A.OM.sFebruary);
				case 3: return (global::A.OM.sMarch);
				case 4: return (global::A.OM.sApril);
				case 5: return (global::A.OM.sMay);
				case 6: return (global::A.OM.sJune);
				case 7: return (global::A.OM.sJuly);
				case 8: return (global::A.OM.sAugust);
				case 9: return (global::A.OM.sSeptember);
				case 10: return (global::A.OM.sOctober);
				case 11: return (global::A.OM.sNovember);
				case 12: return (global::A.OM.sDecember);
				default: throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// Returns the localized format short day-of-week name for the indicated enum.
		/// </summary>
		public static string GetShortDayOfWeekName(DayOfWeek dayOfWeek)
		{
			switch (dayOfWeek)
			{
				case DayOfWeek.Friday: return (global::A.OM.sFri);
				case DayOfWeek.Monday: return (global::A.OM.sMon);
				case DayOfWeek.Saturday: return (global::A.OM.sSat);
				case DayOfWeek.Sunday: return (global::A.OM.sSun);
				case DayOfWeek.Thursday: return (global::A.OM.sThu);
				case DayOfWeek.Tuesday: return (global::A.OM.sTue);
				case DayOfWeek.Wednesday: return (global::A.OM.sWed);
				default: throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		/// <summary>
		/// Returns a time as a weekday-of-month.
		/// </summary>
		public static int GetWeekdayOfMonth(DayOfWeek dayOfWeek, DateTime tim)
		{
			// Returns 0 when tim is not on dayOfWeek; otherwise the ordinal occurrence, e.g. day
			// 15 steps 15, 8, 1 and gives 3.
			if (tim.DayOfWeek == dayOfWeek)
			{
				int nWeekday = 0;
				int nDay = tim.Day;
				for (; (nDay > 0); nDay -= 7)
				{
					nWeekday++;
				}
				return nWeekday;
			}
			return 0;
		}

		/// <summary>
		/// Returns a time as a week-of-month.
		/// </summary>
		public static int GetWeekOfMonth(DateTime tim)
		{
			int nDay = tim.Day;
			// Shifts DayOfWeek to 1..7 (Sunday = 1), as CalcWeek expects.
			int nDayOfWeek = ((int)tim.DayOfWeek + 1);
			return CalcWeek(nDay, nDayOfWeek);
		}

		/// <summary>
		/// Returns a time as a week-of-year.
		/// </summary>
		public static int GetWeekOfYear(DateTime tim)
		{
			int nDay = tim.DayOfYear;
			int nDayOfWeek = ((int)tim.DayOfWeek + 1);
			return CalcWeek(nDay, nDayOfWeek);
		}

		/// <summary>
		/// Format a date using a custom format string.
		/// </summary>
		public static string FormatCustom(string sFormat, DateTime tim)
		{
			// DateTime.MinValue stands for no date and formats as not available.
			if (tim != DateTime.MinValue)
			{
				return tim.ToString(sFormat, m_dtInfo);
			}
			return PSString.NotAvailable;
		}

		/// <summary>
		/// Formats a date as a short string.
		/// </summary>
		public static string FormatShortDate(DateTime tim)
		{
			if (tim != DateTime.MinValue)
			{
				return tim.ToString(global::A.ResourceStringTable.GetString(1396), m_dtInfo);
			}
			return PSString.NotAvailable;
		}

		/// <summary>
		/// Formats a date as a short date/time string.
		/// </summary>
		public static string FormatShortDateTime(DateTime tim)
		{
			if (tim != DateTime.MinValue)
			{
				return tim.ToString(global::A.ResourceStringTable.GetString(1399), m_dtInfo);
			}
			return PSString.NotAvailable;
		}

		/// <summary>
		/// Formats a date as a short time string.
		/// </summary>
		public static string FormatShortTime(DateTime tim)
		{
			if (tim != DateTime.MinValue)
			{
				return tim.ToString(global::A.ResourceStringTable.GetString(1402), m_dtInfo);
			}
			return PSString.NotAvailable;
		}

		/// <summary>
		/// Formats a time as a short string.
		/// </summary>
		public static string FormatTime(TimeSpan tim)
		{
			// TimeSpan.MinValue stands for an unset span throughout this class.
			if (tim != TimeSpan.MinValue)
			{
				string sSuffix, sTime;
				// The largest nonzero component picks the unit, but the total keeps the remainder;
				// e.g. 1 day 12 hours gives TotalDays 1.5.
				if (tim.Days != 0)
				{
					sSuffix = global::A.OM.sDaysSuffix;
					sTime = PSString.FormatDecimal(tim.TotalDays, 2);
				}
				else if (tim.Hours != 0)
				{
					sSuffix = global::A.OM.sHoursSuffix;
					sTime = PSString.FormatDecimal(tim.TotalHours, 2);
				}
				else if (tim.Minutes != 0)
				{
					sSuffix = global::A.OM.sMinutesSuffix;
					sTime = PSString.FormatDecimal(tim.TotalMinutes, 2);
				}
				else
				{
					sSuffix = global::A.OM.sSecondsSuffix;
					sTime = PSString.FormatDecimal(tim.TotalSeconds, 2);
				}
				return sTime + sSuffix;
			}
			return PSString.NotAvailable;
		}

		/// <summary>
		/// Returns a DateTime for the string and specified format.
		/// </summary>
		public static DateTime ParseExact(string sValue, string sFormat)
		{
			if (!string.IsNullOrEmpty(sValue))
			{
				try
				{
					// A null provider uses the current culture; any parse failure yields
					// DateTime.MinValue.
					return DateTime.ParseExact(sValue, sFormat, null);
				}
				catch
				{
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Adds one TimeSpan to another.
		/// </summary>
		public static void AddTime(ref TimeSpan tim, TimeSpan timOther)
		{
			// An unset operand is ignored, and an unset target takes the other value as is.
			if (timOther != TimeSpan.MinValue)
			{
				if (tim != TimeSpan.MinValue)
				{
					tim += timOther;
				}
				else
				{
					tim = timOther;
				}
			}
		}

		/// <summary>
		/// Computes the average time for n times.
		/// </summary>
		public static TimeSpan AverageTime(TimeSpan tim, double dTimes)
		{
			// A NaN or zero count gives the unset value instead of dividing.
			if ((tim != TimeSpan.MinValue) && (!Double.IsNaN(dTimes)))
			{
				if (dTimes != 0)
				{
					long lAverage = (long)(tim.Ticks / dTimes);
					return TimeSpan.FromTicks(lAverage);
				}
			}
			return TimeSpan.MinValue;
		}

		/// <summary>
		/// Returns the two wall clock times subtracted.
		/// </summary>
		public static TimeSpan SafeTimeSpan(DateTime timStart, DateTime timEnd)
		{
			// If either end is unset the result is unset rather than a huge span.
			if ((timStart != DateTime.MinValue) && (timEnd != DateTime.MinValue))
			{
				return timEnd - timStart;
			}
			return TimeSpan.MinValue;
		}

		/// <summary>
		/// Subtracts one TimeSpan from another.
		/// </summary>
		public static void SubtractTime(ref TimeSpan tim, TimeSpan timOther)
		{
			if (timOther != TimeSpan.MinValue)
			{
				if (tim != TimeSpan.MinValue)
				{
					tim -= timOther;
				}
				else
				{
					// An unset target counts as zero, so the result is the negated other span.
					TimeSpan timZero = TimeSpan.Zero;
					tim = timZero - timOther;
				}
			}
		}
	}
}
