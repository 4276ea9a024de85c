/*
 * Property item that shows a chart point type in a PointTypeCell. It keeps the value in
 * MarkerCellData and copies it to or from the named property of the parent object through
 * PSReflection.
 */
namespace GALNENIA.Overlays.Basic.Fill
{
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;

    public class ColorHatchStyleCellProperty : PropertyItem
    {
        public ColorHatchStyleCellProperty(string propertyName) : this(propertyName, string.Empty, string.Empty)
        {
        }

        public ColorHatchStyleCellProperty(string propertyName, string description) : this(propertyName, description, string.Empty)
        {
        }

        public ColorHatchStyleCellProperty(string propertyName, string description, string nonLocalizedName) : base(propertyName, description, nonLocalizedName)
        {
            base.Cell = new PointTypeCell();
        }

        /// <summary>
        /// Returns Dot when the cell holds no MarkerCellData; setting the value then does nothing
        /// and triggers no redraw.
        /// </summary>
        public CydaRo.SDK.Charting.PointType PointType
        {
            get
            {
                MarkerCellData data = MarkerData;
                if (data != null)
                {
                    return data.PointType;
                }
                return CydaRo.SDK.Charting.PointType.Dot;
            }
            set
            {
                MarkerCellData data = MarkerData;
                if (data != null)
                {
                    // The redraw runs only after the stored value changes.
                    data.PointType = value;
                    base.Invalidate(true);
                }
            }
        }

        internal MarkerCellData MarkerData
        {
            get
            {
                return base.CellData as MarkerCellData;
            }
        }

        /// <summary>
        /// With bSave true, it writes the cell's point type to the parent's property; otherwise it
        /// loads the property into the cell.
        /// </summary>
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                PSReflection.SetProperty<CydaRo.SDK.Charting.PointType>(base.ParentObject, base.Property, this.PointType);
            }
            else
            {
                this.PointType = PSReflection.GetProperty<CydaRo.SDK.Charting.PointType>(base.ParentObject, base.Property);
            }
        }
    }
}
