namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using System;
    using GALNENIA.Cells.Basic;

    internal sealed class InputListRow : ObjectItem
    {
        private InputList owner;

        public InputListRow()
        {
        }

        public InputListRow(InputList owner)
        {
            this.owner = owner;
        }

        public override void CellChanged(Cell cell, CellChangeStyle change)
        {
            if (change == CellChangeStyle.Validate)
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
            PluginCellData pluginCellData = PluginData;
            ValueObject valueObject = this.owner.Object as ValueObject;
            CydaRo.SDK.PSSDK.PluginManager.SetColorValuePlugin(valueObject, 0, pluginCellData.Color);
        }

        public override void CopyCell(Cell cell)
        {
            CydaRo.SDK.PSSDK.PluginManager.CopyPlugin(Object as CydaRo.SDK.Plugins.Plugin);
        }

        public override bool EditCell(Cell cell)
        {
            ValueObject valueObject = this.owner.Object as ValueObject;
            return CydaRo.SDK.PSSDK.PluginManager.EditPlugin(this.owner, valueObject, 0, true, ((NamedObject)valueObject).ObjectTypeName);
        }

        public override void ParseCell(Cell cell)
        {
            ValueObject valueObject = this.owner.Object as ValueObject;
            PluginCellData pluginCellData = PluginData;
            CydaRo.SDK.PSSDK.PluginManager.ParsePlugin(valueObject, 0, pluginCellData.Text);
        }

        public override void PasteCell(Cell cell)
        {
            ValueObject valueObject = this.owner.Object as ValueObject;
            CydaRo.SDK.PSSDK.PluginManager.PastePlugin(valueObject, 0);
        }

        public override object Object
        {
            get
            {
                ValueObject valueObject = this.owner.Object as ValueObject;
                return valueObject.Value;
            }
            set
            {
                ValueObject valueObject = this.owner.Object as ValueObject;
                valueObject.Value = value as CydaRo.SDK.Plugins.ValuePlugin;
            }
        }

        private TypeStyles PluginStyle
        {
            get
            {
                return new TypeStyles(4286578703L);
            }
        }

        public PluginCellData PluginData
        {
            get
            {
                return GetCellData(0) as PluginCellData;
            }
        }

        public override void UpdateClipState()
        {
            PluginCell pluginCell = this.owner.InputCell;
            if (pluginCell != null)
            {
                ValueObject valueObject = this.owner.Object as ValueObject;
                pluginCell.UpdateClipState(valueObject, 0);
            }
        }

        public override void UpdateData(bool bSave)
        {
            if (!bSave)
            {
                ValueObject valueObject = this.owner.Object as ValueObject;
                PluginCellData pluginCellData = PluginData;
                PluginCell pluginCell = this.owner.InputCell;
                pluginCellData.Update(pluginCell, valueObject, CydaRo.SDK.Plugins.PluginType.Value, PluginStyle);
            }
        }
    }
}
