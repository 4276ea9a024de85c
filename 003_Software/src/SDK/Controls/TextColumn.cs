namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A column of text cells.
	/// </summary>
	public class TextColumn : GridColumn
	{
		public TextColumn()
		{
			Cell = new TextCell();
		}

		public TextColumn(string sCaption)
			: base(sCaption)
		{
			Cell = new TextCell();
		}

		public TextColumn(string sCaption, GridColumnStyle style)
			: base(sCaption, style)
		{
			Cell = new TextCell();
		}

		public TextColumn(string sCaption, GridColumnStyle style, CellStyle cellStyle)
			: base(sCaption, style)
		{
			Cell = new TextCell(cellStyle);
		}

		public TextColumn(string sCaption, CellStyle cellStyle, int nMaxLength)
			: base(sCaption)
		{
			Cell = new TextCell(cellStyle, nMaxLength);
		}
	}
}
