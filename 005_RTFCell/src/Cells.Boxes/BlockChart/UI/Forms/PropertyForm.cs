using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CydaRo.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.Client.Plugins;

namespace GALNENIA.Cells.Boxes.BlockChart
{
  internal class PropertyForm : PluginPropertyListForm
  {
    public PropertyForm()
    {
      base.SuspendLayout();
      InitializeComponent();
      PropertyItem[] items = {
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key01, Resources.sBackColor, Resources.sBackground),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key06, Resources.sLabelBackColor, Resources.sLabelBack),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key07, Resources.sLabelTextColor, Resources.sLabelText),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key02, Resources.sEmptyColor, Resources.sEmpty),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key03, Resources.sErrorBackColor, Resources.sErrorBack),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key04, Resources.sErrorTextColor, Resources.sErrorText),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key05, Resources.sGridLinesColor, Resources.sGridLines),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key08, Resources.sSelectedBackColor, Resources.sSelectedBack),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key09, Resources.sSelectedTextColor, Resources.sSelectedText),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key11, Resources.sTextColor, Resources.sText),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key12, Resources.sUpdateBackColor, Resources.sUpdateBack),
        new CydaRo.SDK.Controls.ColorPropertyItem(StringKeys.Key13, Resources.sUpdateTextColor, Resources.sUpdateText)
      };
      this.PropertyList.AddPropertyItems(items);
      base.ResumeLayout(true);
    }
    private IContainer components = null;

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
      this.components = new System.ComponentModel.Container();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }
    public override void EnableControls()
    {
      BlockChartCell cell = this.Plugin as BlockChartCell;
      PropertyList list = this.PropertyList;
      bool show = cell.ShowGridLines;
      list.SetItemEnabled(6, show);

      bool show_2 = cell.ShowUpdates;
      list.SetItemEnabled(10, show_2);
      list.SetItemEnabled(11, show_2);
    }
  }
}
