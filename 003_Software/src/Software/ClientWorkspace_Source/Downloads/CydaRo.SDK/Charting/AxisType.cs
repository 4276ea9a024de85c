/*
 * Axis types where MaxType comes last, so its implicit value (13) equals the count of the types
 * before it.
 */
using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis types.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	public enum AxisType
	{
		Default, Bars, DaysOfMonth, DaysOfWeek, DaysOfYear, FMLDaysOfMonth, HoursOfDay, MinutesOfDay,
		MinutesOfHour, MonthsOfYear, TimeRange, ValueRange, WeeksOfYear, MaxType
	}
}
