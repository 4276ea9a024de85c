namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A column whose cell is given by each row as the row becomes active (the value column of a property list).
	/// </summary>
	public class VariantColumn : GridColumn
	{
		public VariantColumn()
		{
		}

		public VariantColumn(string sCaption)
			: base(sCaption)
		{
		}

		public VariantColumn(string sCaption, GridColumnStyle style)
			: base(sCaption, style)
		{
		}
	}
}
