namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Represents a symbol column, which displays a row marker on all
    /// cells and allows drag to reorder the row.
    /// </summary>
    public class SymbolColumn : GridColumn
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SymbolColumn class with
        /// defaults.
        /// </summary>
        public SymbolColumn()
        {
            // Every constructor replaces the column's cell with a SymbolCell after the base
            // constructor has run.
            Cell = new SymbolCell();
        }

        /// <summary>
        /// Initializes a new instance of the SymbolColumn class with a
        /// specified caption
        /// </summary>
        /// <param name="sCaption">Caption to display in column header</param>
        public SymbolColumn(string sCaption)
            : base(sCaption)
        {
            Cell = new SymbolCell();
        }

        /// <summary>
        /// Initializes a new instance of the SymbolColumn class with a
        /// specified caption and column style.
        /// </summary>
        /// <param name="sCaption">Caption to display in column header</param>
        /// <param name="style">Column style</param>
        public SymbolColumn(string sCaption, GridColumnStyle style)
            : base(sCaption, style)
        {
            Cell = new SymbolCell();
        }


		/// <summary>
		/// Initializes a new instance of the SymbolColumn class with a
		/// specified caption and column style.
		/// </summary>
		/// <param name="sCaption">Caption to display in column header</param>
		/// <param name="style">Column style</param>
		/// <param name="cellStyle">Cell style</param>
		public SymbolColumn(string sCaption, GridColumnStyle style, CellStyle cellStyle)
			: base(sCaption, style)
		{
			// Only this overload passes a cell style. The others use the SymbolCell default.
			Cell = new SymbolCell(cellStyle);
		}
        #endregion
    }
}
