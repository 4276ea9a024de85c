using CydaRo.SDK.Analytics; // LinearRegressionType

namespace A
{
	/// <summary>
	/// Popup cell for selecting a Linear Regression type
	/// </summary>
	public class LinearRegressionTypeCell : CydaRo.SDK.Controls.EnumCell<LinearRegressionType>
	{
		#region Constructors

		/// <summary>
		/// Create an uninitialized popup list cell
		/// </summary>
		public LinearRegressionTypeCell()
		{
		}

		/// <summary>
		/// Create and initialize a Popup list cell
		/// </summary>
		/// <param name="valueStyle">Value style used for drawing Popup list cell items</param>
		public LinearRegressionTypeCell(CydaRo.SDK.Controls.CellStyle valueStyle) : base(valueStyle) { }

		#endregion

		#region EnumCell overrides

		/// <summary> Format a value for display. </summary>
		/// <param name="value">Value to be formatted.</param>
		/// <return>Return String to display.</return>
		public override string FormatValue(LinearRegressionType value)
		{ 
		  return ToDisplayString(value);
		}

		/// <summary>
		/// Maximum string to be displayed when FormatValue is called.
		/// This is used by the EnumCell class to determine a correct
		/// cell width.
		/// </summary>
		public override string MaxDisplayText
		{
			get
			{
			   // Cell width is measured from the Intercept text; if another display string becomes
			   // longer, the cell may be too narrow.
			   return ToDisplayString(LinearRegressionType.Intercept);
			} // get
		}

		/// <summary>Convert an enumerator to a string.</summary>
		/// <param name="value">The regression type.</param>
		/// <returns>The string.</returns>
		public static string ToDisplayString(LinearRegressionType value)
		{
			switch (value)
			{
				case LinearRegressionType.Intercept:
					return GALNENIA.Values.Math.Properties.Resources.sIntercept;
				case LinearRegressionType.Slope:
					return GALNENIA.Values.Math.Properties.Resources.sSlope;
				case LinearRegressionType.Value:
					return GALNENIA.Values.Math.Properties.Resources.sValue;
				default:
					// Any other value throws BadEnum, so every new enum member needs a case here
					// or FormatValue and MaxDisplayText will throw.
					throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.BadEnum);
			}
		}
		#endregion EnumCell.
	}
}
