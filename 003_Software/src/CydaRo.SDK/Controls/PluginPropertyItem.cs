/*
 * Provides a property-grid item bound by index to one entry of a plugin list, with the index held
 * in the cell's PluginCellData. Loading, which is UpdateData with bSave false, pulls the plugin
 * type and allowed type styles from the FormPluginList that the parent IPropertyItemParent
 * exposes. Copy, paste, edit and parse are handed to that list together with this item. Parent
 * must implement IPropertyItemParent and the cell data must be PluginCellData, because those cast
 * results are used directly.
 */
using System;
using CydaRo.SDK.Plugins;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    public class PluginPropertyItem : PropertyItem
    {
        /// <summary>
        /// Takes the item name from the plugin list entry at nIndex. The caption is left empty.
        /// </summary>
        public PluginPropertyItem(PluginList pluginList, int nIndex)
            : this(nIndex, pluginList.GetName(nIndex))
        { }
        public PluginPropertyItem(PluginList pluginList, int nIndex, string sCaption)
            : this(nIndex, pluginList.GetName(nIndex), sCaption)
        { }

        public PluginPropertyItem(int nIndex, string sName)
            : this(nIndex, sName, String.Empty)
        { }

        /// <summary>
        /// The cell is assigned before the index is written, because the index goes into
        /// _PluginData, which is read through CellData.
        /// </summary>
        public PluginPropertyItem(int nIndex, string sName, string sCaption)
            : base(String.Empty, sName, sCaption)
        {
            Cell = CreateCell();

            PluginCellData data = _PluginData;
            data.Index = nIndex;
        }

        /// <summary>
        /// This method is called from the constructor. An override therefore runs before the body
        /// of any derived constructor, and cannot rely on fields that constructor sets.
        /// </summary>
        protected virtual Cell CreateCell()
        {
            return new PluginCell();
        }

        internal PluginCellData _PluginData
        {
            get { return CellData as PluginCellData; }
        }

        internal int _PluginIndex
        {
            get
            {
                PluginCellData data = _PluginData;
                // Falls back to index 0 when the cell data is not PluginCellData.
                return data != null ? data.Index : 0;
            }
        }

        internal string _PluginText
        {
            get
            {
                PluginCellData data = _PluginData;
                return data != null ? data.DisplayText : String.Empty;
            }
        }

        public override void UpdateClipState()
        {
            PluginCell cell = Cell as PluginCell;

            if (cell != null)
            {
                IPropertyItemParent parent = Parent as IPropertyItemParent;
                FormPluginList pluginList = parent.PluginList;
                PluginCellData data = _PluginData;

                // The clip state is refreshed only for a PluginCell. The plugin list's owner is
                // passed as the IPluginParent, together with this item's index.
                cell.UpdateClipState(pluginList.Parent as IPluginParent, data.Index);
            }
        }

        public override void UpdateData(bool bSave)
        {
            // Only loading does work here: the cell data is refreshed with the plugin type and
            // allowed styles for this index. Saving goes straight to the base class.
            if (bSave == false)
            {
                IPropertyItemParent parent = Parent as IPropertyItemParent;
                FormPluginList pluginList = parent.PluginList;
                PluginCellData data = _PluginData;
                int nIndex = data.Index;
                PluginType pluginType = pluginList.GetPluginType(nIndex);
                TypeStyles pluginStyles = pluginList.GetAllowedTypeStyles(nIndex);

                data.Update(Cell as PluginCell, 
                            pluginList.Parent as IPluginParent,
                            pluginType,
                            pluginStyles);
            }

            base.UpdateData(bSave);
        }

        public override void OnChanged(CellChangeStyle change)
        {
            // Any change that includes the Font flag is rejected with NotSupported, unless the
            // change is exactly Color.
            if ((change & CellChangeStyle.Font) != 0 &&
                 change != CellChangeStyle.Color)
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);

            IPropertyItemParent parent = Parent as IPropertyItemParent;
            FormPluginList pluginList = parent.PluginList;

            // Only a change of exactly Color is pushed into the plugin list, using this item's
            // index and the data's color.
            if (change == CellChangeStyle.Color)
            {
                PluginCellData data = _PluginData;
                pluginList.SetColorPlugin(_PluginIndex, data.Color);
            }

            // The default-plugin check runs after every change that was not rejected, whether or
            // not it was a color change.
            pluginList.CheckDefaultPlugins();
        }
        
        public override void OnCopy()
        {
            IPropertyItemParent parent = Parent as IPropertyItemParent;
            FormPluginList pluginList = parent.PluginList;

            pluginList.CopyPlugin(this);
        }

        public override bool OnEdit()
        {
            IPropertyItemParent parent = Parent as IPropertyItemParent;
            FormPluginList pluginList = parent.PluginList;

            pluginList.EditPlugin(this);

            // Always reports true once the edit has been handed to the plugin list.
            return true;
        }

        public override void OnParse()
        {
            IPropertyItemParent parent = Parent as IPropertyItemParent;
            FormPluginList pluginList = parent.PluginList;

            pluginList.ParsePlugin(this);
        }

        public override void OnPaste()
        {
            IPropertyItemParent parent = Parent as IPropertyItemParent;
            FormPluginList pluginList = parent.PluginList;

            pluginList.PastePlugin(this);
        }
    }
}    
