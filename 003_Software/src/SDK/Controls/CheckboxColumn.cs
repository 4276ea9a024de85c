/*
 * Grid column that uses a CheckboxCell as its cell; each constructor passes caption and column
 * style to GridColumn, and the last one also hands a cell style to the new cell.
 */
namespace CydaRo.SDK.Controls
{
  public class CheckboxColumn : GridColumn
  {
    public CheckboxColumn()
    {
      Cell = new CheckboxCell();
    }

    public CheckboxColumn(string sCaption)
      : base(sCaption)
    {
      Cell = new CheckboxCell();
    }

    public CheckboxColumn(string sCaption, GridColumnStyle style)
      : base(sCaption, style)
    {
      Cell = new CheckboxCell();
    }

    public CheckboxColumn(string sCaption, GridColumnStyle style,
                          CellStyle cellStyle)
      : base(sCaption, style)
    {
      Cell = new CheckboxCell(cellStyle);
    }
  }
}
