/*
 * Attaches a dedicated cell to a property item and to a grid column. Every constructor here ends
 * in one that runs the base constructor and then assigns Cell, so each instance carries a
 * MarketSessionCell or a ConditionCell.
 */
namespace CydaRo.SDK.Controls
{
    #region Cell Classes

    public class MarketSessionPropertyItem : EnumPropertyItem<CydaRo.SDK.Objects.MarketSession>
    {
        public MarketSessionPropertyItem(string sProperty)
            : this(sProperty, string.Empty, string.Empty) { }

        public MarketSessionPropertyItem(string sProperty, string sName)
            : this(sProperty, sName, string.Empty) { }

        public MarketSessionPropertyItem(string sProperty, string sName, string sCaption)
            : base(sProperty, sName, sCaption)
        {
            Cell = new MarketSessionCell();
        }

        /// <summary>
        /// Regular is the default market session this item supplies.
        /// </summary>
        protected override CydaRo.SDK.Objects.MarketSession default_value
        {
            get { return CydaRo.SDK.Objects.MarketSession.Regular; }
        }
    }

    #endregion

    #region GridColumn Classes

    public class ConditionColumn : GridColumn
    {
        private int _nExtra;

        public ConditionColumn()
        {
            Cell = new ConditionCell();
        }

        public ConditionColumn(string sCaption)
            : base(sCaption)
        {
            Cell = new ConditionCell();
        }

        public ConditionColumn(string sCaption, GridColumnStyle style)
            : base(sCaption, style)
        {
            Cell = new ConditionCell();
        }

        /// <summary>
        /// Only this overload passes a CellStyle, and it goes to the new cell; the base receives
        /// just the caption and the column style.
        /// </summary>
        public ConditionColumn(string sCaption, GridColumnStyle style, CellStyle cellStyle)
            : base(sCaption, style)
        {
            Cell = new ConditionCell(cellStyle);
        }

        /// <summary>
        /// Extra is only stored here; nothing in this class reads it.
        /// </summary>
        public int Extra
        {
            get { return _nExtra; }
            set { _nExtra = value; }
        }
    }
    #endregion
}
