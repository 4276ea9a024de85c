using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client.Controls;
using CydaRo.Client.Objects;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;

using PC = CydaRo.SDK.PropertyCaption;
using CydaRo.Cells.Basic;

namespace A
{
	/// <summary>
	/// Market object editor control.
	/// </summary>
	internal class MarketEditor : CellParentControlBase
	{
		private static OO activeTab;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage sessionsPage;
		private MarketSessionsForm sessionsForm;
		private System.Windows.Forms.TabControl tabControl;
		/// <summary>
		/// Market object editor constructor.
		/// </summary>
		public MarketEditor() {
			SuspendLayout();
			InitializeComponent();
			sessionsPage.Text = Resources.sSessions;
			c_ = PH;
			base.UseSize = Size;
			InUpdate = true;
			ResumeLayout(false);
		}
		/// <summary>
		/// Active Tab index.
		/// </summary>
		internal OO c_ {
			get {
				return (OO)tabControl.SelectedIndex;
			}
			set {
				tabControl.SelectedIndex = (Int32)value;
			}
		}
		/// <summary>
		/// Remember tab index.
		/// </summary>
		protected static OO PH {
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
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool InUpdate {
			get {
				return base.InUpdate;
			}
			set {
				base.InUpdate = value;
				sessionsForm.Initialized = value;
			}
		}
		/// <summary>
		/// Object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		[Browsable(false)]
		public override NamedObject NamedObject {
			get {
				return sessionsForm.MarketObject;
			}
			set {
				MarketObject marketObject = value as MarketObject;
				sessionsForm.MarketObject = marketObject;
				SwitchCheckStates(false);
			}
		}
		/// <summary>
		/// Property edit parent.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override CydaRo.SDK.Objects.IObjectEditParent EditObject {
			get {
				return base.EditObject;
			}
			set {
				base.EditObject = value;
				sessionsForm.EditParent = value;
			}
		}
		/// <summary>
		/// Notification handler, unused here.
		/// </summary>
		/// <param name="o">Argument.</param>
		public override void AddObject(object o) {
		}
		/// <summary>
		/// Enable controls.
		/// </summary>
		public override void UpdateControl() {
			base.UpdateControl();
			sessionsForm.EnableControls();
		}
		/// <summary>
		/// Selected index changed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Param.</param>
		private void OnTabSelectedIndexChanged(object sender, System.EventArgs e) {
			PH = (OO)tabControl.SelectedIndex;
		}
		/// <summary>
		/// Init context.
		/// </summary>
		public override void RefreshItems() {
			sessionsForm.ClearSessionSelection();
		}
		/// <summary>
		/// Update data.
		/// </summary>
		/// <param name="flag">Flags.</param>
		public override void SwitchCheckStates(bool flag) {
			base.SwitchCheckStates(flag);
			sessionsForm.UpdateData(flag);
			UpdateControl();
		}
		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing">Dispose flag.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Init controls.
		/// </summary>
		private void InitializeComponent() {
			sessionsPage = new System.Windows.Forms.TabPage();
			sessionsForm = new MarketSessionsForm();
			tabControl = new System.Windows.Forms.TabControl();
			sessionsPage.SuspendLayout();
			tabControl.SuspendLayout();
			SuspendLayout();
			sessionsPage.BackColor = System.Drawing.Color.Transparent;
			sessionsPage.Controls.Add(sessionsForm);
			sessionsPage.Location = new System.Drawing.Point(4, 22);
			sessionsPage.Name = NQ.A(6262);
			sessionsPage.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
			sessionsPage.Size = new System.Drawing.Size(421, 245);
			sessionsPage.TabIndex = 0;
			sessionsPage.Text = NQ.A(6287);
			sessionsForm.BackColor = System.Drawing.SystemColors.Control;
			sessionsForm.Dock = System.Windows.Forms.DockStyle.Fill;
			sessionsForm.Location = new System.Drawing.Point(0, 2);
			sessionsForm.Name = NQ.A(6304);
			sessionsForm.Size = new System.Drawing.Size(419, 241);
			sessionsForm.TabIndex = 0;
			tabControl.Controls.Add(sessionsPage);
			tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControl.Location = new System.Drawing.Point(0, 0);
			tabControl.Name = NQ.A(6337);
			tabControl.Padding = new System.Drawing.Point(0, 0);
			tabControl.SelectedIndex = 0;
			tabControl.Size = new System.Drawing.Size(429, 271);
			tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			Controls.Add(tabControl);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(200, 50);
			Name = NQ.A(6360);
			Size = new System.Drawing.Size(429, 271);
			sessionsPage.ResumeLayout(false);
			tabControl.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
