using CydaRo.SDK.Controls;

namespace CydaRo.Com.CydaroUI
{
    /// <summary>
    /// Checkbox cell turning an evaluation process of a row on or off.
    /// </summary>
    public class CheckboxEvalProcessCell : CheckboxCell
    {
        public CheckboxEvalProcessCell()
        {
        }

        public CheckboxEvalProcessCell(CellStyle style)
            : base(style)
        {
        }
    }
}
