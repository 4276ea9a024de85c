using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client.Objects;
using CydaRo.SDK.Controls;
using PC = CydaRo.SDK.PropertyCaption;
using CydaRo.Cells.Basic;
using GALNENIA.Cells.Basic.Forms;

namespace A {
  /// <summary>
  /// Plugin size-to-fit property form.
  /// </summary>
  internal class IO : PluginPropertyListForm {
    /// <summary>
    /// Size to fit property name.
    /// </summary>
    private const string SizeToFitName = "SizeToFit";
    private System.ComponentModel.IContainer components;
    public IO() {
      this.SuspendLayout();
      InitializeComponent();
      PropertyItem[] items = { new CheckboxPropertyItem(NQ.A(6128), Resources.sSizeToFit) };
      this.PropertyList.AddPropertyItems(items);
      ResumeLayout(true);
    }
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
    }
  }

  /// <summary>
  /// Workspace object editor control.
  /// </summary>
  internal class WorkspaceEditor : CellParentControlBase {
    private static AP activeTab = AP.B;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage colorsPage;
    private ON colorsForm;
    private System.Windows.Forms.TabPage dataPage;
    private GO dataForm;
    private System.Windows.Forms.TabPage settingsPage;
    private WorkspacePropertyForm settingsForm;

    /// <summary>
    /// Workspace object editor constructor.
    /// </summary>
    public WorkspaceEditor() {
      SuspendLayout();
      InitializeComponent();
      colorsPage.Text = PC.Colors;
      dataPage.Text = PC.Data;
      settingsPage.Text = PC.Settings;
      b_ = PH;
      base.UseSize = Size;
      InUpdate = true;
      ResumeLayout(false);
    }
    /// <summary>
    /// Dispose.
    /// </summary>
    /// <param name="disposing">Dispose flag.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// Init controls.
    /// </summary>
    private void InitializeComponent() {
      tabControl = new System.Windows.Forms.TabControl();
      colorsPage = new System.Windows.Forms.TabPage();
      colorsForm = new ON();
      dataPage = new System.Windows.Forms.TabPage();
      dataForm = new GO();
      settingsPage = new System.Windows.Forms.TabPage();
      settingsForm = new WorkspacePropertyForm();
      tabControl.SuspendLayout();
      colorsPage.SuspendLayout();
      dataPage.SuspendLayout();
      settingsPage.SuspendLayout();
      SuspendLayout();
      tabControl.Controls.Add(colorsPage);
      tabControl.Controls.Add(dataPage);
      tabControl.Controls.Add(settingsPage);
      tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      tabControl.Location = new System.Drawing.Point(0, 0);
      tabControl.Margin = new System.Windows.Forms.Padding(0);
      tabControl.MinimumSize = new System.Drawing.Size(200, 50);
      tabControl.Name = NQ.A(6147);
      tabControl.Padding = new System.Drawing.Point(0, 0);
      tabControl.SelectedIndex = 0;
      tabControl.Size = new System.Drawing.Size(341, 253);
      tabControl.TabIndex = 0;
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
      colorsPage.BackColor = System.Drawing.Color.Transparent;
      colorsPage.Controls.Add(colorsForm);
      colorsPage.Location = new System.Drawing.Point(4, 22);
      colorsPage.Name = NQ.A(5629);
      colorsPage.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
      colorsPage.Size = new System.Drawing.Size(333, 227);
      colorsPage.TabIndex = 1;
      colorsPage.Text = NQ.A(5650);
      colorsForm.Dock = System.Windows.Forms.DockStyle.Fill;
      colorsForm.Location = new System.Drawing.Point(0, 2);
      colorsForm.Name = NQ.A(5663);
      colorsForm.Size = new System.Drawing.Size(332, 223);
      colorsForm.TabIndex = 0;
      dataPage.Controls.Add(dataForm);
      dataPage.Location = new System.Drawing.Point(4, 22);
      dataPage.Name = NQ.A(6176);
      dataPage.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
      dataPage.Size = new System.Drawing.Size(333, 227);
      dataPage.TabIndex = 1;
      dataPage.Text = NQ.A(6193);
      dataForm.BackColor = System.Drawing.SystemColors.Control;
      dataForm.Dock = System.Windows.Forms.DockStyle.Fill;
      dataForm.Location = new System.Drawing.Point(0, 2);
      dataForm.Name = NQ.A(6202);
      dataForm.Size = new System.Drawing.Size(332, 223);
      dataForm.TabIndex = 0;
      settingsPage.BackColor = System.Drawing.Color.Transparent;
      settingsPage.Controls.Add(settingsForm);
      settingsPage.Location = new System.Drawing.Point(4, 22);
      settingsPage.Name = NQ.A(5765);
      settingsPage.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
      settingsPage.Size = new System.Drawing.Size(333, 227);
      settingsPage.TabIndex = 2;
      settingsPage.Text = NQ.A(5790);
      settingsForm.BackColor = System.Drawing.SystemColors.Control;
      settingsForm.Dock = System.Windows.Forms.DockStyle.Fill;
      settingsForm.Location = new System.Drawing.Point(0, 2);
      settingsForm.Name = NQ.A(5807);
      settingsForm.Size = new System.Drawing.Size(332, 223);
      settingsForm.TabIndex = 0;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(tabControl);
      this.Margin = new System.Windows.Forms.Padding(0);
      Name = NQ.A(6227);
      Size = new System.Drawing.Size(341, 253);
      tabControl.ResumeLayout(false);
      colorsPage.ResumeLayout(false);
      dataPage.ResumeLayout(false);
      settingsPage.ResumeLayout(false);
      ResumeLayout(false);
    }

    /// <summary>
    /// Active Tab index.
    /// </summary>
    internal AP b_ {
      get {
        return (AP)tabControl.SelectedIndex;
      }
      set {
        tabControl.SelectedIndex = (Int32)value;
      }
    }
    /// <summary>
    /// Remember tab index.
    /// </summary>
    protected static AP PH {
      get {
        return activeTab;
      }
      set {
        activeTab = value;
      }
    }
    /// <summary>
    /// Enable edit controls.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool InUpdate {
      get {
        return base.InUpdate;
      }
      set {
        base.InUpdate = value;
        colorsForm.Initialized = value;
        dataForm.Initialized = value;
        settingsForm.Initialized = value;
      }
    }
    /// <summary>
    /// Object.
    /// </summary>
    [XmlIgnore]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override CydaRo.Client.Objects.NamedObject NamedObject {
      get {
        return dataForm.OH;
      }
      set {
        WorkspaceObject workspaceObject = value as WorkspaceObject;
        colorsForm.OH = workspaceObject;
        dataForm.OH = workspaceObject;
        settingsForm.Workspace = workspaceObject;
        SwitchCheckStates(false);
      }
    }
    /// <summary>
    /// Property edit parent.
    /// </summary>
    [Browsable(false)]
    [XmlIgnore]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override CydaRo.SDK.Objects.IObjectEditParent EditObject {
      get {
        return base.EditObject;
      }
      set {
        base.EditObject = value;
        colorsForm.EditParent = (IPropertyEditParent)value;
        dataForm.EditParent = (IPropertyEditParent)value;
        settingsForm.EditParent = (IPropertyEditParent)value;
      }
    }
    /// <summary>
    /// Enable controls.
    /// </summary>
    public override void UpdateControl() {
      base.UpdateControl();
      colorsForm.EnableControls();
      dataForm.EnableControls();
      settingsForm.EnableControls();
    }
    /// <summary>
    /// Notification handler, unused here.
    /// </summary>
    /// <param name="o">Argument.</param>
    public override void AddObject(object o) {
    }
    /// <summary>
    /// Selected index changed.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Param.</param>
    private void OnTabSelectedIndexChanged(object sender, System.EventArgs e) {
      PH = (AP)tabControl.SelectedIndex;
    }
    /// <summary>
    /// Init context.
    /// </summary>
    public override void RefreshItems() {
    }
    /// <summary>
    /// Update data.
    /// </summary>
    /// <param name="flag">Flags.</param>
    public override void SwitchCheckStates(bool flag) {
      WorkspaceObject workspaceObject = NamedObject as WorkspaceObject;
      if (workspaceObject != null) {
        base.SwitchCheckStates(flag);
        colorsForm.UpdateData(flag);
        dataForm.UpdateData(flag);
        settingsForm.UpdateData(flag);
      }
      UpdateControl();
    }
  }
}
