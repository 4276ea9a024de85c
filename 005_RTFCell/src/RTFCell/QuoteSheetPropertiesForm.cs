namespace A
{
    using CydaRo.SDK.Controls;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GALNENIA.Cells.Boxes;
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
            PropertyItem[] propertyItems = new PropertyItem[] { new ColorPropertyItem(StringTable.Get(3668), Resources.sAlternateBackColor, Resources.sAlternateBack), new ColorPropertyItem(StringTable.Get(3705), Resources.sAlternateTextColor, Resources.sAlternateText), new ColorPropertyItem(StringKeys.Key01, Resources.sBackColor, Resources.sBackground), new ColorPropertyItem(StringKeys.Key06, Resources.sLabelBackColor, Resources.sLabelBack), new ColorPropertyItem(StringKeys.Key07, Resources.sLabelTextColor, Resources.sLabelText), new ColorPropertyItem(StringKeys.Key02, Resources.sEmptyColor, Resources.sEmpty), new ColorPropertyItem(StringKeys.Key03, Resources.sErrorBackColor, Resources.sErrorBack), new ColorPropertyItem(StringKeys.Key04, Resources.sErrorTextColor, Resources.sErrorText), new ColorPropertyItem(StringKeys.Key05, Resources.sGridLinesColor, Resources.sGridLines), new ColorPropertyItem(StringKeys.Key08, Resources.sSelectedBackColor, Resources.sSelectedBack), new ColorPropertyItem(StringKeys.Key09, Resources.sSelectedTextColor, Resources.sSelectedText), new ColorPropertyItem(StringKeys.Key11, Resources.sTextColor, Resources.sText), new ColorPropertyItem(StringKeys.Key12, Resources.sUpdateBackColor, Resources.sUpdateBack), new ColorPropertyItem(StringKeys.Key13, Resources.sUpdateTextColor, Resources.sUpdateText) };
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
            propertyList.SetItemEnabled(8, plugin.ShowGridLines);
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
