using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Each member is a separate bit and can be combined: Down|Page = 0x04|0x20 = 0x24.
	/// </summary>
	[Flags()]
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum ScrollType
	{
		None = 0x00,
		Left = 0x01,
		Right = 0x02,
		Down = 0x04,
		Up = 0x08,
		End = 0x10,
		Page = 0x20,
	}

	[Serializable()]
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum IntervalUnits
	{
		Default,
		Seconds,
		Minutes,
		Days,
		Weeks,
		Months,
		Quarters,
		Years,
		/// <summary>
		/// Equals 8, the number of units from Default through Years. New units must go before it.
		/// </summary>
		MaxType,
	}

	[Serializable()]
	[System.Reflection.Obfuscation(Exclude = true)]
	[Flags()]
	public enum RoundingStyle
	{
		None = 0x00,
		Down = 0x01,
		Nearest = 0x02,
		Up = 0x04,
		/// <summary>
		/// NearestOrDown = Down|Nearest (0x01|0x02 = 0x03). NearestOrUp = Nearest|Up (0x02|0x04 =
		/// 0x06).
		/// </summary>
		NearestOrDown = 0x03,
		NearestOrUp = 0x06,
	}

	/// <summary>
	/// Indicates the type of a field value.
	/// </summary>
	[Serializable()]
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum SortValueType
	{
		/// <summary>
		/// Matches value of 0.
		/// </summary>
		None = 0,

		/// <summary>
		/// Indicates that the value is numeric (decimal or integer).
		/// </summary>
		Numeric = 1,
		/// <summary>
		/// Indicates that the value is alphanumeric (text).
		/// </summary>
		Text = 2,
		/// <summary>
		/// Indicates that the value of the custom field is provided by the attribute.
		/// </summary>
		Custom = 3,
	}
}
