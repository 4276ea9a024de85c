using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Summary description for CellLinkCell.
    /// </summary>
    public class CellLinkCell : ComboBoxCell
    {
        #region Construction
        /// <summary>
        /// Construct the cell
        /// </summary>
        public CellLinkCell()
        {}
        /// <summary>
        /// Construct the cell with the given style
        /// </summary>
        /// <param name="style">The style</param>
        public CellLinkCell(CellStyle style):base(style)
        {}
        #endregion

        #region Methods

        /// <summary>
        /// Create a drop down control
        /// </summary>
        /// <returns>The drop down control</returns>
        public override IDropDownControl CreateDropDown()
        {
            CellLinkCellData data = CellLinkData;
            // The popup takes its size from the shared drop cell rectangle.
            CellLinkListBox popup = new CellLinkListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);

            //i.e. do not allow custom
            popup.Prepare(false);

            // The default link is always the first entry, even when there is no manager.
            popup.AddLink(CellLink.Default);

            //load the combobox with all the cell link names
            CellLinkManager manager = data.LinkManager;
            if (manager != null)
            {
                ICellLink link = null;
                CellPlugin plugin;
                TypeStyles allowTypes = data.TypeStyles;
                int nSize = manager.Count;
                for (int n = 0; n < nSize; n++)
                {
                    link = manager[n];
                    plugin = link.Cell;
                    // Links without a cell plugin are skipped. The rest are listed only if
                    // data.TypeStyles allows their style.
                    if (plugin != null && allowTypes.IsStyleAllowed((long)plugin.Style))
                        popup.AddLink(link);
                }
            }

            //give it back to the caller
            return popup;
        }
        /// <summary>
        /// Complete the editing phase for this cell
        /// </summary>
        /// <param name="bCommit">True to commit the operation, False to discard</param>
        public override void EndEdit(bool bCommit)
        {
            //if editing in progress
            if (Editing)
            {
                CellLinkCellData data = CellLinkData;

                //if committing a custom value
                if (bCommit && IsModified)
                {
                    //treat this is the same as a logical NULL
                    data.CellLink = null;
                }
            }

            // The base class is called even when no edit is in progress.
            base.EndEdit (bCommit);
        }
        /// <summary>
        /// Drop down the control
        /// </summary>
        /// <returns>true if an item was selected or the value changed, false otherwise</returns>
        protected override bool OnLaunchDropDown()
        {
            CellLinkCellData data = CellLinkData;

            ComboBoxEditor editor = new ComboBoxEditor(this);
            // The result is used only when the editor returns LegendCellData; any other result
            // counts as no selection.
            LegendCellData selection = editor.EditValue(Parent as IServiceProvider, data) as LegendCellData;

            // The link changes and Changed fires only for a different selection. A cancel returns
            // false.
            if (selection != null && data.CellLink != selection.CellLink)
            {
                data.CellLink = selection.CellLink;
                Changed();
                return true;
            }

            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The cell link cell data
        /// </summary>
        public CellLinkCellData CellLinkData
        {
            get
            {
                return Data as CellLinkCellData;
            }
        }
        #endregion

        #region ICell Members
        ///<summary>Instantiate a data container for this cell type</summary>
        public override ObjectInstanceData CreateData()
        {
            return new CellLinkCellData();
        }

        /// <summary>
        /// Draw the cell item
        /// </summary>
        /// <param name="cellDraw">The cell drawing parameters</param>
        public override void DrawItem(CellDraw cellDraw)
        {
            Graphics graphics = cellDraw.Graphics;
            CellLinkCellData data = CellLinkData;
            Rectangle cellBounds = cellDraw.CellBounds;

            //render the cell link
            LegendCellData.Draw(graphics, data.LinkColor, data.DisplayText, cellBounds, Font, StringFormat, cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, cellDraw.Enabled && Enabled, cellDraw.Focused, SingleLine);
        }
        #endregion
    }
}
