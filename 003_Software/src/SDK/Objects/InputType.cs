/*
 * Kinds of input value, from Boolean = 0 to Volume = 16. Every member after Boolean takes an
 * implicit value, so inserting one renumbers all the members after it.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for InputType.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true)]
	public enum					InputType
	{
		Boolean = 0,
		Color,
		Condition,
		Date,
		DateTime,
		DayOfWeek,
		Integer,
		Length,
		MarketSession,
		Month,
		Numeric,
		Price,
		Real,
		String,
		Time,
		TimeSpan,
		Volume,
	}
}
