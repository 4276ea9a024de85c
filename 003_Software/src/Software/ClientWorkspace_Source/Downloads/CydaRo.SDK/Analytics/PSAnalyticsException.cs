using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// String id for exception.
	/// </summary>
	public enum PSAnalyticsExceptionCode
	{
		/// <summary>
		/// None is 0, the value of an unset code.
		/// </summary>
		None,
		BarDataOutOfOrder,
		CantEvaluate,
		DataNotAvailable,
		InvalidBarDate,
		SymbolDataNotAvailable,
		/// <summary>
		/// Unknown is last, value 6.
		/// </summary>
		Unknown
	}
}
