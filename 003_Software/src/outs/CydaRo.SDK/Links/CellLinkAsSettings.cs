/*
 * Base settings panel for letting a cell plugin be linked under a name and a color, with a linking
 * checkbox, a name box and a color cell. User edits do not write plugin data here. Each edit is
 * reported through PluginPropertyChanged under a property name that a subclass supplies. The
 * subclass also moves data between the controls and the link. Exceptions raised while reporting a
 * change are caught and shown with PSSDK.ShowError, so they do not propagate to the WinForms event
 * loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

using A;

namespace CydaRo.SDK.Plugins
{
    public abstract class CellLinkAsSettings : PluginUserControl
    {
        private System.ComponentModel.IContainer components;
        protected CheckBox allowLinkingCheckBox;
        protected Label nameLabel;
        protected PSTextBox nameTextBox;
        protected Label colorLabel;
        protected ColorCellControl colorCell;

        public CellLinkAsSettings()
        {
            InitializeComponent();
        }

        #region PluginEditorControl Override

        /// <summary>
        /// Only a color change on this panel's own color cell is accepted. Any other change style
        /// throws NotSupported, and any other cell throws InvalidObject. Both exceptions are caught
        /// below and shown as an error.
        /// </summary>
        public override void CellChanged(CydaRo.SDK.Controls.Cell cell, CydaRo.SDK.Controls.CellChangeStyle change) 
        {
            try
            {
                if (change != CellChangeStyle.Color)
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);

                if (cell == colorCell.ColorCell)
                    PluginPropertyChanged(LinkColorAsPropertyName);
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
            catch (Exception e)
            {
                PSSDK.ShowError(e);
            }
        }

        /// <summary>
        /// The cell argument is ignored: the plugin's own SelfDataLink is returned when the edited
        /// plugin is a CellPlugin, and null otherwise.
        /// </summary>
        public override CydaRo.SDK.Links.IDataLink CellSelfLink(CydaRo.SDK.Controls.Cell cell)
        {
            CellPlugin plugin = Plugin as CellPlugin;
            if (plugin != null)
                return plugin.SelfDataLink;
            return null;
        }

        /// <summary>
        /// Only the checkbox follows Initialized; the name box and color cell keep whatever enabled
        /// state they already have.
        /// </summary>
        public override void EnableControls()
        {
            bool bEnable = Initialized;
            allowLinkingCheckBox.Enabled = bEnable;
        }
        #endregion
        #region Event Functions

        private void AllowLinkingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(AllowCellLinkingAsPropertyName);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }

        }
        /// <summary>
        /// The name is reported on Leave rather than on each keystroke, so typing a name produces
        /// one property change when focus moves away.
        /// </summary>
        private void Name_Leave(object sender, EventArgs e)
        {
            try
            {
                PluginPropertyChanged(LinkCellAsNameAsPropertyName);
            }
            catch (Exception ex)
            {
                PSSDK.ShowError(ex);
            }
        }

        #endregion

        #region Protected Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Abstract Properties

        /// <summary>
        /// Subclasses return the property names passed to PluginPropertyChanged by the handlers
        /// above.
        /// </summary>
        protected abstract string AllowCellLinkingAsPropertyName { get; }
        protected abstract string LinkColorAsPropertyName { get; }
        protected abstract bool NamesEditable { get; }
        protected abstract string LinkCellAsNameAsPropertyName { get; }

        #endregion

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.allowLinkingCheckBox = new System.Windows.Forms.CheckBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new CydaRo.SDK.Controls.PSTextBox();
            this.colorLabel = new System.Windows.Forms.Label();
            this.colorCell = new CydaRo.SDK.Controls.ColorCellControl();
            this.SuspendLayout();
            // 
            // allowLinkingCheckBox
            // 
            this.allowLinkingCheckBox.AutoSize = true;
            this.allowLinkingCheckBox.Location = new System.Drawing.Point(9, 9);
            this.allowLinkingCheckBox.Name = "allowLinkingCheckBox";
            this.allowLinkingCheckBox.Size = new System.Drawing.Size(88, 17);
            this.allowLinkingCheckBox.TabIndex = 0;
            this.allowLinkingCheckBox.Text = "Allong&Linking";
            this.allowLinkingCheckBox.UseVisualStyleBackColor = true;
            this.allowLinkingCheckBox.CheckedChanged += new System.EventHandler(this.AllowLinkingCheckBox_CheckedChanged);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(7, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(38, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Nam&e:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(51, 32);
            this.nameTextBox.MaxLength = 32;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(155, 20);
            this.nameTextBox.TabIndex = 2;
            this.nameTextBox.Leave += new System.EventHandler(this.Name_Leave);
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.Location = new System.Drawing.Point(7, 63);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(34, 13);
            this.colorLabel.TabIndex = 3;
            this.colorLabel.Text = "&Color:";
            // 
            // colorCell
            // 
            this.colorCell.BackColor = System.Drawing.SystemColors.Window;
            this.colorCell.Color = System.Drawing.Color.Black;
            this.colorCell.ForeColor = System.Drawing.SystemColors.WindowText;
            this.colorCell.Location = new System.Drawing.Point(51, 58);
            this.colorCell.Name = "colorCell";
            this.colorCell.Size = new System.Drawing.Size(155, 23);
            this.colorCell.TabIndex = 4;
            // 
            // CellLinkAsSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.colorCell);
            this.Controls.Add(this.colorLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.allowLinkingCheckBox);
            this.Name = "CellLinkAsSettings";
            this.Size = new System.Drawing.Size(218, 93);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
