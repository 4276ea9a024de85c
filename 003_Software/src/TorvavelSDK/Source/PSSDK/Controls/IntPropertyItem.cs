using Drawing = System.Drawing;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Defines a grid item for editing and browsing an integer property
    /// in an object.
    /// </summary>
    public class IntPropertyItem : PropertyItem
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PropertyItem class with a
        /// specified property name.
        /// </summary>
        /// <param name="sProperty">Name of the property</param>
        public IntPropertyItem(string sProperty)
            : this(sProperty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PropertyItem class with a
        /// specified property name and property display name.
        /// </summary>
        /// <param name="sProperty">Name of the property</param>
        /// <param name="sName">Property display name</param>
        public IntPropertyItem(string sProperty, string sName)
            : this(sProperty, sName, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PropertyItem class with a
        /// specified property name, display name, caption, and type.
        /// </summary>
        /// <param name="sProperty">Name of the property</param>
        /// <param name="sName">Property display name</param>
        /// <param name="sCaption">Caption that appears in the items name cell</param>
        public IntPropertyItem(string sProperty, string sName, string sCaption)
            : this(sProperty, sName, sCaption, int.MinValue, int.MaxValue)
        {
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This is the full constructor. The shorter overloads pass int.MinValue and int.MaxValue,
        /// so by default the whole int range is accepted.
        /// </summary>
        public IntPropertyItem(string sProperty, string sName, string sCaption, int nMin, int nMax)
            : base(sProperty, sName, sCaption)
        {
            // Cell is set before NumericData is read. The lines below use data without a null
            // check.
            Cell = new NumericCell();
            NumericCellData data = NumericData;
            data.Maximum = nMax;
            data.Minimum = nMin;
            // A minus sign is allowed only when the minimum is below zero; for example, nMin 0
            // disallows it. With AllowReal false, only whole numbers are accepted.
            data.AllowNegative = (nMin < 0);
            data.AllowReal = false;
        }

        #endregion

        #region Properties

        // data helpers
        internal NumericCellData NumericData
        {
            get { return CellData as NumericCellData; }
        }

        /// <summary>
        /// Gets or sets the value of the node.
        /// </summary>
        public int Value
        {
            get
            {
                NumericCellData data = NumericData;
                // Returns 0 when the cell data is not numeric data.
                if (data != null)
                    return (int)data.Value;
                return 0;
            }
            set
            {
                NumericCellData data = NumericData;
                // The set is ignored without numeric data. Otherwise Invalidate(true) repaints
                // after the value is stored.
                if (data != null)
                {
                    data.Value = value;
                    Invalidate(true);
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Serializes and deserializes attributes in the object from the
        /// target container with a specified function.
        /// </summary>
        /// <param name="bSave">Value indicating whether to save data</param>
        public override void UpdateData(bool bSave)
        {
            // With bSave true, the cell value is written to the property named by Property on
            // ParentObject. With false, it is read back and repainted through the Value setter.
            if (bSave)
            {
                // Set value in object
                PSReflection.SetProperty<int>(ParentObject, Property, Value);
            }
            else
            {
                // Update value from object
                Value = PSReflection.GetProperty<int>(ParentObject, Property);
            }
        }
        #endregion
    }
}
