namespace A
{
    using CydaRo.SDK.Controls;

    public class InputTypeColumn : GridColumn
    {
        public InputTypeColumn()
        {
            Cell = new InputTypeCell();
        }

        public InputTypeColumn(string caption)
            : base(caption)
        {
            Cell = new InputTypeCell();
        }

        public InputTypeColumn(string caption, GridColumnStyle columnStyle)
            : base(caption, columnStyle)
        {
            Cell = new InputTypeCell();
        }

        public InputTypeColumn(string caption, GridColumnStyle columnStyle, CellStyle cellStyle)
            : base(caption, columnStyle)
        {
            Cell = new InputTypeCell(cellStyle);
        }
    }
}
