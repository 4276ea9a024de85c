/*
 * Shows a modal dialog for editing a symbol sections page, with a sections grid and a settings
 * panel on separate tabs. Edit clones the page, binds the clone through the SectionsPage setter
 * and copies it back only when the dialog returns OK. The OK handler saves the settings panel into
 * the clone and keeps the dialog open if saving throws. The static last tab and last size are
 * shared by every instance, so the next dialog reopens on the same tab and at the same size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;
using CydaRo.Com.CydaroUI.ObjectViews;
using CydaRo.Client.Plugins;

namespace A
{
    public class SymbolSectionsForm : Form, IObjectItemUndoParent
    {
        /// <summary>
        /// Shared across instances; it is written on each tab switch and read by the constructor to
        /// choose the starting tab.
        /// </summary>
        private static SymbolSectionsDialogPage lastPage = SymbolSectionsDialogPage.Sections;
        /// <summary>
        /// Stays empty until an OK save succeeds; the constructor applies it only when it is set
        /// and differs from the designed size.
        /// </summary>
        private static Size lastSize = Size.Empty;

        private SymbolSectionsPage page;
        private IContainer components;
        private Button helpButton;
        private Button cancelButton;
        private Button okButton;
        private TabControl tabControl;
        private TabPage sectionsTab;
        private TabPage settingsTab;
        private SymbolSectionObjectItemList sectionsGrid;
        private ItemTools itemTools;
        private SymbolSectionsPageSettings settingsPanel;

        public SymbolSectionsForm()
        {
            SuspendLayout();
            InitializeComponent();
            ResumeLayout(true);
        }

        public SymbolSectionsForm(SymbolSectionsPage sectionsPage)
        {
            SuspendLayout();
            InitializeComponent();

            this.settingsPanel.AddItems();

            this.sectionsTab.Text = IH.sSymbolSections;
            this.sectionsGrid.ItemTools = itemTools;
            // The item tool strip is wired to the grid both ways, and its MaximumItems is set to
            // 20.
            this.itemTools.MaximumItems = 20;
            this.itemTools.ToolsParent = sectionsGrid;
            this.settingsTab.Text = PropertyCaption.Settings;
            this.SectionsPage = sectionsPage;
            this.SelectedPage = LastPage;
            ResumeLayout(false);
            this.PerformLayout(); 
            // The saved size is applied after layout has run, so anchored controls stretch with
            // the form.
            if (!lastSize.IsEmpty && this.Size != lastSize)
                this.Size = lastSize;
        }

        #region IObjectItemUndoParent Members

        public virtual void ChangeObject(Object o)
        {
            throw new PSSDKException(PSSDKExceptionCode.InvalidType);
        }

        public virtual void UpdateObject(object o)
        {
            throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidType);
        }

        public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
        {
            throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidType);
        }

        public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
        {
            throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.InvalidType);
        }

        #endregion

        #region Properties

        internal static SymbolSectionsDialogPage LastPage
        {
            get { return lastPage; }
            set { lastPage = value; }
        }

        internal SymbolSectionsDialogPage SelectedPage
        {
            // The cast relies on the enum's numeric values following the order in which the tabs
            // were added: sections first, then settings.
            get { return (SymbolSectionsDialogPage)tabControl.SelectedIndex; }
            set { tabControl.SelectedIndex = (int)value; }
        }

        [System.ComponentModel.Browsable(false),
        System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
        System.Xml.Serialization.XmlIgnore]
        public SymbolSectionsPage SectionsPage
        {
            get { return page; }
            set
            {
                // Null is rejected before any field changes, so the grid and the panel keep their
                // previous page.
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                this.page = value;
                this.sectionsGrid.SetObject(value);
                this.settingsPanel.Page = value;
                // Passes false, the opposite of the OK handler's save call, so the panel is filled
                // from the newly bound page.
                UpdateData(false);
            }
        }
        #endregion

        static public bool Edit(Control owner,
            SymbolSectionsPage sectionsPage)
        {
            bool bModified = false;
            PSSDK.EnterForm();

            try
            {
                // Editing a deep clone means that cancelling or failing leaves sectionsPage
                // untouched until the OK branch copies the clone back.
                SymbolSectionsPage copy = sectionsPage.Clone(true, true) as SymbolSectionsPage;
                SymbolSectionsForm form = new SymbolSectionsForm(copy);

                DialogResult result = PSSDK.ShowDialog(form, owner);
                if (result == DialogResult.OK)
                {
                    sectionsPage.Copy(copy, true, true);
                    bModified = true;
                };
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, and bModified stays false unless the
                // copy-back finished.
                PSSDK.ShowError(ex);
            }
            finally
            {
                // Runs on every path, so LeaveForm always pairs with EnterForm and the owner
                // repaints.
                PSSDK.LeaveForm();
                owner.Update();
            };
            return bModified;
        }

        public void KG()
        {
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            PSSDK.ShowHelp(null, 1890);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateData(true);
                okButton.Focus();
                lastSize = Size;
            }
            catch (Exception ex)
            {
                // okButton carries DialogResult.OK, so without this reset the form would close
                // after a failed save; lastSize is also left unrecorded.
                this.DialogResult = DialogResult.None;
                PSSDK.ShowError(ex);
            };
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            LastPage = (SymbolSectionsDialogPage)tabControl.SelectedIndex;
        }

        public void UpdateData(bool bSave) 
        {
            this.settingsPanel.UpdateData(bSave);
            this.KG();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control names and captions come from DK.A lookups, and the constructor later overwrites
        /// both tab captions.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.sectionsTab = new TabPage();
            this.sectionsGrid = new SymbolSectionObjectItemList();
            this.itemTools = new ItemTools();
            this.settingsTab = new TabPage();
            this.settingsPanel = new SymbolSectionsPageSettings();
            this.helpButton = new Button();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.tabControl.SuspendLayout();
            this.sectionsTab.SuspendLayout();
            this.settingsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.Add(this.sectionsTab);
            this.tabControl.Controls.Add(this.settingsTab);
            this.tabControl.Location = new Point(10, 13);
            this.tabControl.Margin = new Padding(0);
            this.tabControl.Name = DK.A(8248);
            this.tabControl.Padding = new Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(378, 291);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // sectionsTab
            // 
            this.sectionsTab.BackColor = Color.Transparent;
            this.sectionsTab.Controls.Add(this.sectionsGrid);
            this.sectionsTab.Controls.Add(this.itemTools);
            this.sectionsTab.Location = new Point(4, 22);
            this.sectionsTab.Name = DK.A(8267);
            this.sectionsTab.Size = new Size(370, 265);
            this.sectionsTab.TabIndex = 1;
            this.sectionsTab.Text = DK.A(8292);
            // 
            // sectionsGrid
            // 
            this.sectionsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sectionsGrid.AutoScrollMinSize = new Size(0, 19);
            this.sectionsGrid.BorderStyle = BorderStyle.Fixed3D;
            this.sectionsGrid.Font = new Font(DK.A(8323), 8.25f);
            this.sectionsGrid.Location = new Point(0, 26);
            this.sectionsGrid.Name = DK.A(8364);
            this.sectionsGrid.ShowSelection = true;
            this.sectionsGrid.Size = new Size(369, 237);
            this.sectionsGrid.TabIndex = 3;
            // 
            // itemTools
            // 
            this.itemTools.Dock = DockStyle.None;
            this.itemTools.GripMargin = new Padding(0);
            this.itemTools.GripStyle = ToolStripGripStyle.Hidden;
            this.itemTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.itemTools.Location = new Point(0, 2);
            this.itemTools.Name = DK.A(8389);
            this.itemTools.TabIndex = 2;
            this.itemTools.TabStop = true;
            // 
            // settingsTab
            // 
            this.settingsTab.BackColor = Color.Transparent;
            this.settingsTab.Controls.Add(this.settingsPanel);
            this.settingsTab.Location = new Point(4, 22);
            this.settingsTab.Name = DK.A(441);
            this.settingsTab.Padding = new Padding(0, 2, 1, 2);
            this.settingsTab.Size = new Size(370, 265);
            this.settingsTab.TabIndex = 4;
            this.settingsTab.Text = DK.A(466);
            // 
            // settingsPanel
            // 
            this.settingsPanel.BackColor = SystemColors.Control;
            this.settingsPanel.Dock = DockStyle.Fill;
            this.settingsPanel.Location = new Point(0, 2);
            this.settingsPanel.Name = DK.A(8414);
            this.settingsPanel.Size = new Size(369, 261);
            this.settingsPanel.TabIndex = 0;
            // 
            // helpButton
            // 
            this.helpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.helpButton.Location = new Point(406, 80);
            this.helpButton.Name = DK.A(576);
            this.helpButton.Size = new Size(75, 23);
            this.helpButton.TabIndex = 8;
            this.helpButton.Text = DK.A(597);
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.HelpButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(406, 41);
            this.cancelButton.Name = DK.A(612);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = DK.A(637);
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(406, 12);
            this.okButton.Name = DK.A(650);
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = DK.A(667);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // SymbolSectionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(492, 316);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 250);
            this.Name = DK.A(8431);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = DK.A(8476);
            this.tabControl.ResumeLayout(false);
            this.sectionsTab.ResumeLayout(false);
            this.sectionsTab.PerformLayout();
            this.settingsTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
