using CydaRo.SDK;
using CydaRo.Client.RenderEngine;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;

namespace CydaRo.Com.CydaroUI
{
    /// <summary>
    /// Grid column of CheckboxEvalProcessCell cells. Only the four-argument constructor takes a
    /// cell style, and it passes that style to the cell, not to the base.
    /// </summary>
    public class EvalProcessColumn : GridColumn
    {
        public EvalProcessColumn()
        {
            Cell = new CheckboxEvalProcessCell();
        }
        public EvalProcessColumn(string sCaption)
            : base(sCaption)
        {
            Cell = new CheckboxEvalProcessCell();
        }
        public EvalProcessColumn(string sCaption, GridColumnStyle wColumn)
            : base(sCaption, wColumn)
        {
            Cell = new CheckboxEvalProcessCell();
        }
        public EvalProcessColumn(string sCaption, GridColumnStyle wColumn, CellStyle wStyle)
            : base(sCaption, wColumn)
        {
            Cell = new CheckboxEvalProcessCell(wStyle);
        }
    }
}
