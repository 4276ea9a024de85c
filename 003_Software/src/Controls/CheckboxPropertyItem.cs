/*
 * A property-grid item that shows a boolean as a checkbox cell. UpdateData copies that boolean to
 * or from a named property of the parent object by reflection.
 */
namespace CydaRo.SDK.Controls
{
    public class CheckboxPropertyItem : PropertyItem
    {
        public CheckboxPropertyItem(string sProperty)
            : this(sProperty, string.Empty, string.Empty)
        {
        }

        public CheckboxPropertyItem(string sProperty, string sName)
            : this(sProperty, sName, string.Empty)
        {
        }

        public CheckboxPropertyItem(string sProperty, string sName, string sCaption)
            : base(sProperty, sName, sCaption)
        {
            // The cell has to be a CheckboxCell. CheckCell casts CellData to CheckboxCellData, and
            // if that cast gives null, Check reads false and ignores writes.
            this.Cell = new CheckboxCell();
        }

        public bool Check
        {
            get
            {
                CheckboxCellData cell = CheckCell;

                return (cell != null && cell.Checked);
            }
            set
            {
                CheckboxCellData cell = CheckCell;
                if (cell != null)
                {
                    cell.Checked = value;
                    // The item is redrawn only when a cell exists to hold the new value.
                    Invalidate(true);
                }
            }
        }

        internal CheckboxCellData CheckCell
        {
            get
            {
                return CellData as CheckboxCellData;
            }
        }

        public override void UpdateData(bool bSave)
        {
            // When bSave is true, the checkbox state is written to the parent's property.
            // Otherwise the property is read back into the checkbox, which also redraws it through
            // the Check setter.
            if (bSave)
            {
                PSReflection.SetProperty<bool>(ParentObject, Property, Check);
            }
            else
            {
                Check = PSReflection.GetProperty<bool>(ParentObject, Property);
            }
        }
    }
}
