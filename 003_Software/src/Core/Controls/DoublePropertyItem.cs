/*
 * Edits a double-valued property of ParentObject through a NumericCell limited to a minimum and a
 * maximum. Value reads or writes the cell's numeric data and repaints on write. UpdateData moves
 * the value between the cell and the property named by Property, in either direction, through
 * PSReflection.
 */
namespace CydaRo.SDK.Controls
{
    public class DoublePropertyItem : PropertyItem
    {
        public DoublePropertyItem(string sProperty)
            : this(sProperty, string.Empty, string.Empty)
        {
        }

        public DoublePropertyItem(string sProperty, string sName)
            : this(sProperty, sName, string.Empty)
        {
        }

        /// <summary>
        /// With no limits given, the range is double.MinValue to double.MaxValue, so negative
        /// values are allowed.
        /// </summary>
        public DoublePropertyItem(string sProperty, string sName, string sCaption)
            : this(sProperty, sName, sCaption, double.MinValue, double.MaxValue)
        {
        }

        public DoublePropertyItem(
            string sProperty, string sName, string sCaption, double dMin, double dMax)
            : base(sProperty, sName, sCaption)
        {
            // The cell must be assigned before _NumericCellData is read, because that property
            // casts the cell's data. AllowNegative follows the lower bound: dMin 0.0 disallows
            // negatives, while dMin -1.0 allows them.
            Cell = new NumericCell();
            NumericCellData d = _NumericCellData;
            d.Maximum = dMax;
            d.Minimum = dMin;
            d.AllowNegative = (dMin < 0.0);
            d.AllowReal = true;
        }

        internal NumericCellData _NumericCellData
        {
            get { return CellData as NumericCellData; }
        }

        public double Value
        {
            get
            {
                NumericCellData d = _NumericCellData;
                // Returns NaN when the cell data is not a NumericCellData, and the setter then
                // does nothing.
                return (d != null ? d.Value : double.NaN);
            }
            set
            {
                NumericCellData d = _NumericCellData;
                if (d != null)
                {
                    d.Value = value;
                    Invalidate(true);
                }
            }
        }

        public override void UpdateData(bool bSave)
        {
            // true copies the cell value into the property; false loads the property value into
            // the cell through the Value setter, which also repaints.
            if (bSave)
            {
                PSReflection.SetProperty<double>(
                    ParentObject, Property, Value);
            }
            else
            {
                Value = PSReflection.GetProperty<double>(ParentObject, Property);
            }
        }
    }
}
