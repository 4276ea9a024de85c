namespace A
{
    using CydaRo.SDK.Controls;

    public class GQ : GridColumn
    {
        public GQ()
        {
            Cell = new IQ();
        }

        public GQ(string caption)
            : base(caption)
        {
            Cell = new IQ();
        }

        public GQ(string caption, GridColumnStyle columnStyle)
            : base(caption, columnStyle)
        {
            Cell = new IQ();
        }

        public GQ(string caption, GridColumnStyle columnStyle, CellStyle cellStyle)
            : base(caption, columnStyle)
        {
            Cell = new IQ(cellStyle);
        }
    }
}
