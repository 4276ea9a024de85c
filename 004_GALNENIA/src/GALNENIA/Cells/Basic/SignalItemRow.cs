namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using System;

    internal sealed class SignalItemRow : ObjectItem
    {
        private SignalItemList owner;

        public SignalItemRow()
        {
        }

        public SignalItemRow(SignalItemList owner)
        {
            this.owner = owner;
        }

        public override int DefaultColumnIndex
        {
            get
            {
                return 1;
            }
        }

        public CheckboxCellData CheckboxData
        {
            get
            {
                return GetCellData(0) as CheckboxCellData;
            }
        }

        public PluginCellData PluginData
        {
            get
            {
                return GetCellData(1) as PluginCellData;
            }
        }

        private TypeStyles PluginStyle
        {
            get
            {
                return TypeStyles.Full;
            }
        }

        public override void CopyCell(Cell cell)
        {
            SignalItem signalItem = Object as SignalItem;
            CydaRo.SDK.Plugins.Plugin plugin = signalItem.GetPlugin(0);
            CydaRo.SDK.PSSDK.PluginManager.CopyPlugin(plugin);
        }

        public override bool EditCell(Cell cell)
        {
            SignalItem signalItem = Object as SignalItem;
            return CydaRo.SDK.PSSDK.PluginManager.EditPlugin(owner, signalItem, 0, true, SignalItem.ObjectTypeName);
        }

        public override void ParseCell(Cell cell)
        {
            SignalItem signalItem = Object as SignalItem;
            PluginCellData pluginCellData = PluginData;
            CydaRo.SDK.PSSDK.PluginManager.ParsePlugin(signalItem, 0, pluginCellData.Text);
        }

        public override void PasteCell(Cell cell)
        {
            SignalItem signalItem = Object as SignalItem;
            CydaRo.SDK.PSSDK.PluginManager.PastePlugin(signalItem, 0);
        }

        public override void UpdateClipState()
        {
            PluginCell pluginCell = owner.ItemCell;
            if (pluginCell != null)
            {
                SignalItem signalItem = Object as SignalItem;
                pluginCell.UpdateClipState(signalItem, 0);
            }
        }

        public override void UpdateData(bool bSave)
        {
            SignalItem signalItem = Object as SignalItem;
            CheckboxCellData checkboxCellData = CheckboxData;
            if (bSave)
            {
                Enabled = checkboxCellData.Checked;
                signalItem.Enabled = Enabled;
            }
            else
            {
                Enabled = signalItem.Enabled;
                checkboxCellData.Checked = Enabled;
                PluginCellData pluginCellData = PluginData;
                PluginCell pluginCell = owner.ItemCell;
                pluginCellData.Update(pluginCell, signalItem, CydaRo.SDK.Plugins.PluginType.SignalItem, PluginStyle);
            }
        }
    }
}
