/*
 * Wraps intervals, data links or plain text as IntervalRefItem entries in a list box built on
 * DataLinkListBox. It also selects an entry from a cell value by matching display text.
 */
namespace A
{
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Internal;
    using CydaRo.SDK.Links;
    using System.Windows.Forms;

    internal class IntervalListBox : DataLinkListBox
    {
        public IntervalListBox()
        {
        }

        public IntervalListBox(IntervalCell cell, int nColumn, int nRow)
            : base(cell, nColumn, nRow)
        {
        }

        /// <summary>
        /// Each Add overload wraps its argument in a new IntervalRefItem, appends it through
        /// AppendItem, and returns it so the caller can keep a reference.
        /// </summary>
        public IntervalRefItem Add(IDataLink link)
        {
            IntervalRefItem o = new IntervalRefItem(link);
            base.AppendItem(o);
            return o;
        }

        public IntervalRefItem Add(CydaRo.SDK.Interval interval)
        {
            IntervalRefItem o = new IntervalRefItem(interval);
            base.AppendItem(o);
            return o;
        }

        public IntervalRefItem Add(string sText)
        {
            IntervalRefItem o = new IntervalRefItem(sText);
            base.AppendItem(o);
            return o;
        }

        public override object Value
        {
            set
            {
                // Only a setter is declared here. The selection follows the index that FindString
                // returns for the value's DisplayText.
                IntervalCellData data = value as IntervalCellData;
                base.SelectedIndex = base.FindString(data.DisplayText);
            }
        }
    }
}
