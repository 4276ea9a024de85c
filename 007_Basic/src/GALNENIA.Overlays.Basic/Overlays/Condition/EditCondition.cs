namespace A
{
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;

    internal class PointFillPropertyItem : EnumPropertyItem<PointFill>
    {
        public PointFillPropertyItem(string name) : this(name, string.Empty, string.Empty)
        {
        }

        public PointFillPropertyItem(string name, string caption) : this(name, caption, string.Empty)
        {
        }

        public PointFillPropertyItem(string name, string caption, string description) : base(name, caption, description)
        {
            this.Cell = new GALNENIA.Overlays.Basic.PointFillCell();
        }

        protected override PointFill default_value
        {
            get
            {
                return PointFill.Filled;
            }
        }
    }
}
