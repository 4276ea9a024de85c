using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
    class ColorPropertyForm : PluginPropertyListForm
    {
        private const string c_sLabelBackColor = "LabelBackColor";
        private const string c_sLabelTextColor = "LabelTextColor";
        private const string c_sShowRemoveButton = "ShowRemoveButton";
        private const string c_sShowToggleButton = "ShowToggleButton";
        private const string c_sValueBackColor = "ValueBackColor";
        private const string c_sValueTextColor = "ValueTextColor";

        private System.ComponentModel.IContainer components;

        public ColorPropertyForm()
        {
            this.SuspendLayout();
            InitializeComponent();

            PropertyItem[] items = new PropertyItem[] 
			{
                new ColorPropertyItem(NQ.A(5488), Resources.sLabelBackColor, Resources.sLabelBack),
                new ColorPropertyItem(NQ.A(5517), Resources.sLabelTextColor, Resources.sLabelText),
                new ColorPropertyItem(NQ.A(5546),   Resources.sValueBackColor,    Resources.sValueBack),
                new ColorPropertyItem(NQ.A(5575), Resources.sValueTextColor, Resources.sValueText),
			};

            PropertyList pl = PropertyList;
            pl.AddPropertyItems(items);

            this.ResumeLayout(true);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
