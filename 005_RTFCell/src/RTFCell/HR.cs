namespace A
{
    using CydaRo.SDK.Controls;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GALNENIA.Cells.Boxes.QuoteSheet;

    internal class QuoteSheetPropertiesForm : PluginPropertyListForm
    {
        // Fields
        private IContainer components;

        // Methods
        public QuoteSheetPropertiesForm()
        {
            base.SuspendLayout();
            this.InitializeComponent();
            PropertyItem[] propertyItems = new PropertyItem[] { new ColorPropertyItem(StringTable.Get(3668), YQ.sAlternateBackColor, YQ.sAlternateBack), new ColorPropertyItem(StringTable.Get(3705), YQ.sAlternateTextColor, YQ.sAlternateText), new ColorPropertyItem(ZQ.A, YQ.sBackColor, YQ.sBackground), new ColorPropertyItem(ZQ.F, YQ.sLabelBackColor, YQ.sLabelBack), new ColorPropertyItem(ZQ.G, YQ.sLabelTextColor, YQ.sLabelText), new ColorPropertyItem(ZQ.B, YQ.sEmptyColor, YQ.sEmpty), new ColorPropertyItem(ZQ.C, YQ.sErrorBackColor, YQ.sErrorBack), new ColorPropertyItem(ZQ.D, YQ.sErrorTextColor, YQ.sErrorText), new ColorPropertyItem(ZQ.E, YQ.sGridLinesColor, YQ.sGridLines), new ColorPropertyItem(ZQ.H, YQ.sSelectedBackColor, YQ.sSelectedBack), new ColorPropertyItem(ZQ.I, YQ.sSelectedTextColor, YQ.sSelectedText), new ColorPropertyItem(ZQ.K, YQ.sTextColor, YQ.sText), new ColorPropertyItem(ZQ.L, YQ.sUpdateBackColor, YQ.sUpdateBack), new ColorPropertyItem(ZQ.M, YQ.sUpdateTextColor, YQ.sUpdateText) };
            PropertyItem[] itemArray = propertyItems;
            PropertyItem[] propertyItemArray2 = itemArray;
            base.PropertyList.AddPropertyItems(propertyItemArray2);
            base.ResumeLayout(true);
        }

        public override void EnableControls()
        {
            QuoteSheetCell plugin = this.Plugin as QuoteSheetCell;
            PropertyList propertyList = base.PropertyList;
            bool arg = plugin.AlternateRowColors;
            propertyList.SetItemEnabled(0, arg);
            propertyList.SetItemEnabled(1, arg);
            propertyList.SetItemEnabled(6, plugin.ShowGridLines);
            bool showUpdates = plugin.ShowUpdates;
            propertyList.SetItemEnabled(12, showUpdates);
            propertyList.SetItemEnabled(13, showUpdates);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
