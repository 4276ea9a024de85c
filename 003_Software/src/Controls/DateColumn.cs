/*
 * Grid column whose cell is a DateCell; each constructor sets the caption and style through the
 * base and then installs a new date cell.
 */
namespace CydaRo.SDK.Controls
{
    public class DateColumn : GridColumn
    {
        public DateColumn()
        {
            base.Cell = new DateCell();
        }

        public DateColumn(string sCaption) : base(sCaption)
        {
            base.Cell = new DateCell();
        }

        public DateColumn(string sCaption, GridColumnStyle style) : base(sCaption, style)
        {
            base.Cell = new DateCell();
        }

        public DateColumn(string sCaption, GridColumnStyle style, CellStyle cellStyle) : base(sCaption, style)
        {
            // Only this overload passes a cell style on, to the DateCell.
            base.Cell = new DateCell(cellStyle);
        }
    }
}
