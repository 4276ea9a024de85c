using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Reflection;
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
            CellLinkDropDown popup = new CellLinkDropDown(this, Cell.DropDownSize.Width, Cell.DropDownSize.Height);

            //i.e. do not allow custom
            popup.EnableCustom(false);

            popup.Add(CellLink.Default);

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
                    if (plugin != null && allowTypes.IsStyleAllowed((long)plugin.Style))
                        popup.Add(link);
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
                if (bCommit && m_bCustom)
                {
                    //treat this is the same as a logical NULL
                    data.CellLink = null;
                }
            }

            base.EndEdit (bCommit);
        }
        /// <summary>
        /// Drop down the control
        /// </summary>
        /// <returns>true if an item was selected or the value changed, false otherwise</returns>
        protected override bool DropDown()
        {
            CellLinkCellData data = CellLinkData;

            ComboBoxEditor editor = new ComboBoxEditor(this);
            CellLinkSelection selection = editor.EditValue(Parent as IServiceProvider, data) as CellLinkSelection;

            if (selection != null && data.CellLink != selection.Link)
            {
                data.CellLink = selection.Link;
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
            CellLinkSelection.DrawItemText(graphics, data.LinkColor, data.DisplayText, cellBounds, Font, StringFormat, cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, cellDraw.Enabled && Enabled, cellDraw.Focused, SingleLine);
        }
        #endregion
    }
}
