/*
 * Implements a modal dialog that edits one plugin slot of a plugin parent, hosting the plugin's
 * own editor control inside a placeholder panel. EditPlugin snapshots the plugin, shows the dialog
 * and copies the snapshot back unless OK was pressed with changes. Choosing, pasting or property
 * edits go through UpdatePlugin and ReloadPluginControl, which rebuild the hosted editor and
 * resize the dialog through EditBounds. Static sizes computed on first construction are shared by
 * all instances, and the edit width chosen on OK is reused the next time the dialog opens. Undo,
 * change and update notifications are forwarded to the explicit edit parent or else the owner
 * form.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using CydaRo.SDK;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A {
public class HG : Form,
    IClipTarget, IPluginEditParent, IPropertyEditParent, IUndoParent
{
	#region Control Classes

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Button okButton;

	private System.Windows.Forms.Button cancelButton;

	private System.Windows.Forms.Button helpButton;

	private System.Windows.Forms.Label pluginLabel;

    private PluginComboBox pluginComboBox;

	private System.Windows.Forms.Button copyButton;

	private System.Windows.Forms.Button pasteButton;

	private System.Windows.Forms.PictureBox separatorPictureBox;

	private System.Windows.Forms.Label descriptionLabel;

	private System.Windows.Forms.TextBox descriptionTextBox;

	private System.Windows.Forms.Panel placeHolderPanel;
        
	#endregion

	public HG()
	{
		this.InitializeComponent();
	}

    /// <summary>
    /// Shared by every instance. The three minimum sizes are measured once from the first dialog
    /// built. savedEditSize holds the edit size of the last dialog closed with OK.
    /// </summary>
    private static Size savedEditSize = Size.Empty;
    private static Size minimumSizeWithDescription = Size.Empty;
    private static Size minimumSizeWithoutDescription = Size.Empty;
    private static Size minimumEditSize = Size.Empty;

#region Constructor

	public HG(IPluginEditParent parent, PluginType pluginType, TypeStyles styles,
              IPluginParent pluginParent, int nIndex,
              bool bFirst,
              string sName)
	{
		this.SuspendLayout();

		this.InitializeComponent();

		this.ResumeLayout(false);

		this.PerformLayout();

        // The panel's width becomes the minimum edit width. The height is 0, so only width limits
        // the hosted editor.
        if (minimumEditSize.IsEmpty)
        {
            Size szClientSize = placeHolderPanel.ClientSize;
            minimumEditSize = new Size(szClientSize.Width, 0);
        }

        // At the designed sizes (minimum 690x278, client height 233, label top 142, panel top 64),
        // the size without description is 278 - 91 = 187 high. The size with description becomes
        // 278 - 78 = 200 high.
        if (minimumSizeWithoutDescription.IsEmpty)
        {
            minimumSizeWithDescription = this.MinimumSize;
            minimumSizeWithoutDescription = new Size(minimumSizeWithDescription.Width,
                          minimumSizeWithDescription.Height - (this.ClientSize.Height - descriptionLabel.Top));

            minimumSizeWithDescription.Height -= descriptionLabel.Top - placeHolderPanel.Top;
        }

		this.SuspendLayout();

		this.editParent = parent;
		this.centerOnScreen = bFirst;
        this.TitleName = sName;
		// The description area height (233 - 142 = 91 at designed size) is what
		// UpdateDescriptionVisibility later adds or removes.
		this.descriptionHeight = ( this.ClientSize.Height - descriptionLabel.Top);

        this.pluginComboBox.SetPlugin(pluginParent, nIndex);
		this.UpdateTitle();
		this.UpdateDescriptionVisibility();

		// False here means loading the initial editor does not count as a user change. isLoaded is
		// still false, so combo events do not re-enter.
		this.UpdatePlugin(false);

        // Focus goes to the hosted editor when there is one, otherwise to the combo box.
        if (this.placeHolderPanel.Controls.Count > 0)
        {
            this.placeHolderPanel.Controls[0].Select();
        }
        else
        {
            this.pluginComboBox.Select();
        }

        if (centerOnScreen)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
        }

		// From here on, combo selection changes are treated as user edits.
		this.isLoaded = true;

		this.modified =  false;

		this.ResumeLayout(false);
		this.PerformLayout();

        // Only width is restored from the last OK: at least the separator width, and only if
        // larger than the current edit width. Height is left as laid out.
        if (!savedEditSize.IsEmpty)
        {
            Rectangle rc = this.EditBounds;
            bool bUpdate = false;

            int nWidth = savedEditSize.Width;
            if (nWidth < separatorPictureBox.Width)
            {
                nWidth = separatorPictureBox.Width;
            }

            if (rc.Width < nWidth)
            {
                rc.Width = nWidth;
                bUpdate = true;
            }

            if (bUpdate)
            {
                this.SuspendLayout();
                this.EditBounds = rc;
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
	}
#endregion

#region IDisposable Members
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HG));
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.pluginLabel = new System.Windows.Forms.Label();
        this.copyButton = new System.Windows.Forms.Button();
        this.pasteButton = new System.Windows.Forms.Button();
        this.separatorPictureBox = new System.Windows.Forms.PictureBox();
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.descriptionTextBox = new System.Windows.Forms.TextBox();
        this.placeHolderPanel = new System.Windows.Forms.Panel();
        this.pluginComboBox = new PluginComboBox();
        ((System.ComponentModel.ISupportInitialize)(this.separatorPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // OK button
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(560, 15);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.Name = DK.A(650);
        this.okButton.Size = new System.Drawing.Size(100, 28);
        this.okButton.TabIndex = 0;
        this.okButton.Text = DK.A(667);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // Cancel button
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(560, 50);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = DK.A(612);
        this.cancelButton.Size = new System.Drawing.Size(100, 28);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = DK.A(637);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // Help button
        // 
        this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.helpButton.Location = new System.Drawing.Point(560, 98);
        this.helpButton.Margin = new System.Windows.Forms.Padding(4);
        this.helpButton.Name = DK.A(576);
        this.helpButton.Size = new System.Drawing.Size(100, 28);
        this.helpButton.TabIndex = 2;
        this.helpButton.Text = DK.A(597);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
        // 
        // Plugin label
        // 
        this.pluginLabel.AutoSize = true;
        this.pluginLabel.CausesValidation = false;
        this.pluginLabel.Location = new System.Drawing.Point(9, 18);
        this.pluginLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.pluginLabel.Name = DK.A(1129);
        this.pluginLabel.Size = new System.Drawing.Size(44, 17);
        this.pluginLabel.TabIndex = 3;
        this.pluginLabel.Text = DK.A(1148);
        // 
        // Copy button
        // 
        this.copyButton.Image = ((System.Drawing.Image)(resources.GetObject(DK.A(1161))));
        this.copyButton.Location = new System.Drawing.Point(468, 14);
        this.copyButton.Margin = new System.Windows.Forms.Padding(4);
        this.copyButton.Name = DK.A(1194);
        this.copyButton.Size = new System.Drawing.Size(35, 28);
        this.copyButton.TabIndex = 5;
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
        // 
        // Paste button
        // 
        this.pasteButton.Image = ((System.Drawing.Image)(resources.GetObject(DK.A(1215))));
        this.pasteButton.Location = new System.Drawing.Point(503, 14);
        this.pasteButton.Margin = new System.Windows.Forms.Padding(4);
        this.pasteButton.Name = DK.A(1250);
        this.pasteButton.Size = new System.Drawing.Size(35, 28);
        this.pasteButton.TabIndex = 6;
        this.pasteButton.UseVisualStyleBackColor = true;
        this.pasteButton.Click += new System.EventHandler(this.pasteButton_Click);
        // 
        // Separator
        // 
        this.separatorPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.separatorPictureBox.Location = new System.Drawing.Point(12, 46);
        this.separatorPictureBox.Margin = new System.Windows.Forms.Padding(0);
        this.separatorPictureBox.Name = DK.A(1273);
        this.separatorPictureBox.Size = new System.Drawing.Size(524, 4);
        this.separatorPictureBox.TabIndex = 7;
        this.separatorPictureBox.TabStop = false;
        // 
        // Description label
        // 
        this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.CausesValidation = false;
        this.descriptionLabel.Location = new System.Drawing.Point(9, 142);
        this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = DK.A(1296);
        this.descriptionLabel.Size = new System.Drawing.Size(82, 17);
        this.descriptionLabel.TabIndex = 9;
        this.descriptionLabel.Text = DK.A(1327);
        // 
        // Description text box
        // 
        this.descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.descriptionTextBox.Location = new System.Drawing.Point(12, 161);
        this.descriptionTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = DK.A(1350);
        this.descriptionTextBox.ReadOnly = true;
        this.descriptionTextBox.Size = new System.Drawing.Size(524, 56);
        this.descriptionTextBox.TabIndex = 10;
        // 
        // Place holder panel
        // 
        this.placeHolderPanel.BackColor = System.Drawing.SystemColors.Control;
        this.placeHolderPanel.Location = new System.Drawing.Point(12, 64);
        this.placeHolderPanel.Margin = new System.Windows.Forms.Padding(0);
        this.placeHolderPanel.Name = DK.A(1379);
        this.placeHolderPanel.Size = new System.Drawing.Size(525, 63);
        this.placeHolderPanel.TabIndex = 8;
        // 
        // Plugin combo box
        // 
        this.pluginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.pluginComboBox.Enabled = false;
        this.pluginComboBox.FormattingEnabled = true;
        this.pluginComboBox.Index = 0;
        this.pluginComboBox.Location = new System.Drawing.Point(61, 15);
        this.pluginComboBox.Margin = new System.Windows.Forms.Padding(4);
        this.pluginComboBox.Name = DK.A(1398);
        this.pluginComboBox.Size = new System.Drawing.Size(404, 24);
        this.pluginComboBox.TabIndex = 4;
        this.pluginComboBox.SelectedValueChanged += new System.EventHandler(this.pluginComboBox_SelectedValueChanged);
        // 
        // HG
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(672, 233);
        this.Controls.Add(this.placeHolderPanel);
        this.Controls.Add(this.descriptionTextBox);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.separatorPictureBox);
        this.Controls.Add(this.pasteButton);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.pluginComboBox);
        this.Controls.Add(this.pluginLabel);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(690, 278);
        this.Name = DK.A(1417);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = DK.A(1450);
        ((System.ComponentModel.ISupportInitialize)(this.separatorPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
	#endregion

#region Properties
	#region IClipTarget Members

	/// <summary>
	/// The dialog itself offers no clipboard actions. These report false or empty text, and the
	/// actions throw NotSupported.
	/// </summary>
	public bool CanClipCopy
	{
		get { return false; }
	}

	public bool CanClipDelete
	{
		get { return false; }
	}

	public bool CanClipPaste
	{
		get { return false; }
	}

	public void ClipCopy()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotSupported);
	}

	public string ClipCopyMenuText
	{
		get { return string.Empty; }
	}

	public void ClipCut()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotSupported);
	}

	public void ClipDelete()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotSupported);
	}

	public void ClipPaste()
	{
		throw new PSSDKException(PSSDKExceptionCode.NotSupported);
	}

	public string ClipPasteMenuText
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// The hosted editor refreshes its own clip state first. Copy and paste stay disabled when no
	/// plugin is selected, otherwise the plugin manager decides. The description text is refreshed
	/// here too, so every UpdateControls call updates it.
	/// </summary>
	public void UpdateClipState()
	{
		IClipTarget clipTarget = (this.pluginForm as IClipTarget);
		if (clipTarget != null) {
			clipTarget.UpdateClipState();
		}

		bool bCopyEnabled = false;
		bool bPasteEnabled = false;

		Plugin plugin = this.pluginComboBox.Plugin;
		if ( plugin != null) {
			IPluginManager pluginManager = PSSDK.PluginManager;

			bCopyEnabled = pluginManager.CanCopyPlugin(plugin);
			bPasteEnabled = pluginManager.CanPastePlugin(this.pluginComboBox.PluginParent, this.pluginComboBox.Index);
		}

		this.copyButton.Enabled = bCopyEnabled;
		this.pasteButton.Enabled = bPasteEnabled;

		this.UpdateDescriptionText();
	}
	#endregion

	/// <summary>
	/// Builds or refreshes the hosted editor for the selected plugin. With no plugin, the current
	/// editor is unloaded instead.
	/// </summary>
	protected void LoadPluginControl(bool bEditProperty)
	{
		IPluginManager pluginManager = PSSDK.PluginManager;

		Plugin plugin = this.pluginComboBox.Plugin;

		if ( plugin != null) {
			Rectangle rc = this.EditBounds;

            // The requested area is first raised to at least the shared minimum edit size.
            Size szMin = minimumEditSize;

			int nValue = szMin.Height;
			if (rc.Height < nValue)
            {
				rc.Height = nValue;
			}

			nValue = szMin.Width;
			if (rc.Width < nValue)
            {
				rc.Width = nValue;
			}

			CydaRo.Client.PluginManager pluginManager2 = pluginManager as CydaRo.Client.PluginManager;

			// The plugin manager must be the client's concrete PluginManager. It fills in
			// pluginForm, pluginControl and the area by reference.
			pluginManager2.InitializeEditor(ref this.pluginForm, this, plugin, ref rc, ref this.pluginControl, bEditProperty, true, false, szMin);

			Control control = null;

			// A parameter button takes precedence over a plugin form as the control to host.
			if (this.pluginControl != null) {
				control = this.pluginControl;
			} else if (this.pluginForm != null) {
				control = this.pluginForm as Control;
			}

			// The panel keeps the hosted editor at index 0. A different control there is removed
			// before the new one is added.
			if ( (this.placeHolderPanel.Controls.Count > 0) &&
				 (this.placeHolderPanel.Controls[0] != control) )
            {
				this.placeHolderPanel.Controls.RemoveAt(0);
			}

			if (control != null) {
				if (!this.placeHolderPanel.Controls.Contains(control))
                {
					this.placeHolderPanel.Controls.Add(control);
				}

                IPluginUserControl pluginUserControl = this.pluginForm as IPluginUserControl;
                if (pluginUserControl != null)
                {
                    pluginUserControl.EditParent = this;
                }

                // The area grows to fit the control but never shrinks below the earlier minimum.
                // Setting EditBounds then resizes the whole dialog.
                if (rc.Height < control.Height)
                {
                    rc.Height = control.Height;
                }

                if (rc.Width < control.Width)
                {
                    rc.Width = control.Width;
                }
			}

			this.EditBounds = rc;
        }
        else
        {
            this.UnloadPluginControl();
        }
	}

	/// <summary>
	/// Returns true only when OK was pressed and the dialog recorded a change. Cancel, a
	/// non-editable plugin, or a plugin missing or of the wrong type ends in an exception.
	/// </summary>
	public static bool EditPlugin(Control owner, IPluginParent parent, int index,
                          bool bEditProperty,
                          string sName)
	{
        PluginType pluginType = parent.GetChildType(index);
        TypeStyles styles = parent.GetChildStyles(index);

        bool bUpdated = false;
        Plugin plugin = null;
        Plugin oldPlugin = null;

        DialogResult dlgRet = DialogResult.Abort;

        PSSDK.EnterForm();
        try
        {
            plugin = parent.GetPlugin(index);

            if ((plugin == null) || (plugin.PluginType != pluginType))
                throw new PSSDKException(PSSDKExceptionCode.InvalidPlugin);

            if (plugin.AllowEdit)
            {
                // The snapshot is taken before the dialog opens. The finally block copies it back
                // and resets the slot whenever no update was confirmed, including when an
                // exception occurs.
                oldPlugin = (plugin as ChildObject).Clone(false, true) as Plugin;

                // bEditProperty is passed in the constructor's bFirst position, so it decides
                // whether the dialog is centred on screen.
                HG form = new HG(
                    owner as IPluginEditParent, 
                    pluginType, styles, parent, index,
                    bEditProperty,
                    sName);

                dlgRet = PSSDK.ShowDialog(form, owner);
                    if (dlgRet == DialogResult.OK) {
                        // The edit size is kept for the next dialog even when nothing changed.
                        savedEditSize = form.EditSize;

                        if (form.modified)
                        {
                            bUpdated = true;
                        }
                    } else {
                        throw new PSSDKException(PSSDKExceptionCode.Aborted);
                    }
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.Aborted);
            }
        }
        finally
        {
            if (bUpdated == false && oldPlugin != null)
            {
                (plugin as ChildObject).Copy(oldPlugin, true, true);

                parent.SetPlugin(index, plugin);
            }

            PSSDK.LeaveForm();

            owner.Update();
        }
        return bUpdated;
	}

	/// <summary>
	/// Removes the hosted control only if it is the one at index 0, then drops both references so
	/// later calls see no editor.
	/// </summary>
	protected void UnloadPluginControl()
	{
		Control control = null;

		if (this.pluginControl != null) {
			control = this.pluginControl;
		} else if (this.pluginForm != null) {
			control = this.pluginForm as Control;
		}

		if ( (control != null) &&
			 (this.placeHolderPanel.Controls.Count > 0) &&
			 (this.placeHolderPanel.Controls[0] == control) )
        {
			this.placeHolderPanel.Controls.RemoveAt(0);
		}

        this.pluginControl = null;
        this.pluginForm = null;
	}

    #region IPluginEditParent Members

    /// <summary>
    /// Returns null when there is neither an explicit edit parent nor an owner implementing the
    /// interface.
    /// </summary>
    public IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex)
    {
        IPluginEditParent editParent = this.EditParent;
        if (editParent != null)
        {
            return editParent.StartPluginUndo(parent, sMenuText, pluginType, nIndex);
        }

        return null;
    }
    #endregion

	#region IPropertyEditParent Members

	/// <summary>
	/// A property change from the hosted editor rebuilds it and marks the dialog modified.
	/// </summary>
	public void EditPropertyUpdate()
	{
		this.ReloadPluginControl(true);

		this.modified = true;

        // A cell plugin updates its own cell. Any other plugin is reported to the edit parent
        // instead.
        CellPlugin cellPlugin = this.pluginComboBox.Plugin as CellPlugin;

        if (cellPlugin != null)
        {
                cellPlugin.UpdateCell();
        }
        else
        {
            IPluginEditParent editParent = this.EditParent;
            if (editParent != null)
            {
                editParent.EditPropertyUpdate();
            }
        }
	}

	public void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
	{
        if (undo != null)
        {
			undo.Finish(bCommit, bRestore);
		}

        if (this.pluginForm != null)
        {
            this.pluginForm.EnableControls();
        }
	}

	/// <summary>
	/// Property undo is not recorded by this dialog. Callers receive null, which FinishPropertyUndo
	/// accepts.
	/// </summary>
	public IUndo StartPropertyUndo(object o, string sMenuText)
	{
        return null;
    }
	#endregion

	#region IUndoParent Members

	public void ChangeObject(object o)
	{
        IPluginEditParent iPluginEditParent = this.EditParent;

        if (iPluginEditParent != null)
        {
			iPluginEditParent.ChangeObject(o);
		}
	}

	public void UpdateObject(object o)
    {
		IPluginEditParent iPluginEditParent = this.EditParent;
		if (iPluginEditParent != null) {
			iPluginEditParent.UpdateObject(o);
		}
	}
	#endregion

	public bool CenterOnScreen
	{
		get { return this.centerOnScreen; }
		set { this.centerOnScreen = value; }
	}

    /// <summary>
    /// The parent given to the constructor wins. Otherwise the owner form is used if it implements
    /// the interface, else null.
    /// </summary>
    private IPluginEditParent EditParent
	{
		get
        {
            if (this.editParent != null)
            {
                return this.editParent;
            }

            return this.Owner as IPluginEditParent;
		}
	}

	/// <summary>
	/// Spans from the panel's top-left to the separator's right edge and the panel's bottom. At
	/// designed size this is (12, 64)-(536, 127), 524x63.
	/// </summary>
	protected Rectangle EditBounds
	{
		get
        {
			return Rectangle.FromLTRB(placeHolderPanel.Left, 
                                      placeHolderPanel.Top, 
                                      separatorPictureBox.Right, 
                                      placeHolderPanel.Bottom);
		}
		// The width and height differences are applied to the client size. Right-side buttons
		// shift by the width difference, and the description controls move down by the height
		// difference. Nothing happens when the bounds are unchanged.
		set
        {
			Rectangle rcLocal = this.EditBounds;
			Rectangle bounds = value;

			if (rcLocal != bounds) {
				int nHeight = bounds.Height-(rcLocal.Height);
				int nWidth = bounds.Width-(rcLocal.Width);

				Size szClientSize = this.ClientSize;
				Size szNew = new Size(szClientSize.Width+(nWidth), szClientSize.Height+(nHeight));

				if (nWidth != 0) {
					separatorPictureBox.Width += nWidth;
					descriptionTextBox.Width += nWidth;

					Point ptLocation = this.okButton.Location;
					ptLocation.X += nWidth;
					this.okButton.Location = ptLocation;

					ptLocation = this.cancelButton.Location;
					ptLocation.X += nWidth;
					this.cancelButton.Location = ptLocation;

					ptLocation = this.helpButton.Location;
					ptLocation.X += nWidth;
					this.helpButton.Location = ptLocation;
				}

				if (nHeight != 0) {
					Point ptLocation = this.descriptionLabel.Location;
					ptLocation.Y += nHeight;
					this.descriptionLabel.Location = ptLocation;

					ptLocation = this.descriptionTextBox.Location;
					ptLocation.Y += nHeight;
					this.descriptionTextBox.Location = ptLocation;
				}

				this.placeHolderPanel.Bounds = bounds;

                Size szMin;

				if (this.showDescription) {
					szMin = minimumSizeWithDescription;
				} else {
					szMin = minimumSizeWithoutDescription;
				}

                // The dialog minimum grows by however much the hosted form's own minimum exceeds
                // the shared minimum edit size in each direction.
                Control control = pluginForm as Control;
                if (control != null)
                {
                    Size szControlMin = control.MinimumSize;
                    if (!szControlMin.IsEmpty)
                    {
                        int nMinHeight = minimumEditSize.Height;
                        int nMinWidth = minimumEditSize.Width;

                        if (szControlMin.Height > nMinHeight)
                        {
                            szMin.Height = szMin.Height + (szControlMin.Height - nMinHeight);
                        }

                        if (szControlMin.Width > nMinWidth)
                        {
                            szMin.Width = szMin.Width + (szControlMin.Width - nMinWidth);
                        }
                    }
                }

				this.MinimumSize = szMin;

                this.ClientSize = szNew;
			}
		}
	}

	/// <summary>
	/// Only these four plugin types show a description area.
	/// </summary>
	private bool HasDescription
	{
		get {
			switch (this.pluginComboBox.PluginType) {
                case PluginType.Overlay:
                case PluginType.Value:
                case PluginType.ScreenItem:
                case PluginType.SignalItem:
				    return true;
			}

			return false;
		}
	}
	public int Index
	{
		get {
			return this.pluginComboBox.Index;
		}
        set
        {
            // isLoaded is cleared while the combo changes, so its SelectedValueChanged handler
            // does not mark the dialog modified. The editor is then reloaded without a
            // modification.
            bool bChanging = isLoaded;
            isLoaded = false;
            this.pluginComboBox.Index = value;
            isLoaded = bChanging;


            UpdatePlugin(false);
        }
	}
	public string TitleName
	{
		get { return this.titleName; }
		set { this.titleName = value; }
	}

    /// <summary>
    /// The current edit area, raised to the hosted form's DesiredSize. This is the size saved when
    /// OK closes the dialog.
    /// </summary>
    private Size EditSize
    {
        get
        {
            Size szRet = this.EditBounds.Size;

            if (this.pluginForm != null)
            {
                Size szMin = this.pluginForm.DesiredSize;

                if  (szRet.Height < szMin.Height)
                {
                    szRet.Height = szMin.Height;
                }

                if (szRet.Width < szMin.Width)
                {
                    szRet.Width = szMin.Width;
                }
            }

            return szRet;
        }
    }
	public IPluginParent PluginParent
	{
		get
        {
			return this.pluginComboBox.PluginParent;
		}
		set
        {
            bool bChanging = isLoaded;
            isLoaded = false;
            pluginComboBox.PluginParent = value;
            isLoaded = bChanging;

			UpdatePlugin(false);
		}
	}
	public PluginType CurrentPluginType
	{
		get { return this.pluginComboBox.PluginType; }
	}
	public TypeStyles CurrentTypeStyles
	{
		get { return this.pluginComboBox.TypeStyles; }
	}
	#endregion

	public void UpdateControls()
	{
        UpdateClipState();

		if (this.pluginForm != null) {
			this.pluginForm.EnableControls();
		}
	}

    /// <summary>
    /// Re-anchors controls to the client area on every layout. At width 672, with left edge 12 and
    /// help width 100, the buttons sit at 672 - 112 = 560. The content's right edge is then 560 -
    /// 24 = 536.
    /// </summary>
    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);

        if (this.pluginComboBox != null)
        {
            Rectangle rcClient = this.ClientRectangle;

            int nLeftEdge = this.separatorPictureBox.Left;
            int nTopEdge = this.okButton.Top;

            int nRight = rcClient.Right - (nLeftEdge+(this.helpButton.Width));
            this.helpButton.Left = (nRight);
            this.cancelButton.Left = (nRight);
            this.okButton.Left = (nRight);

            nRight = this.helpButton.Left - (nLeftEdge*2);
            this.separatorPictureBox.Width = Math.Max(0, nRight - ( this.separatorPictureBox.Left));

            int nBottom;

            // With the description shown, the panel ends above the label (142 - 15 - 64 = 63 high
            // at designed size). Otherwise it takes the remaining client height.
            if (this.showDescription) {
                nBottom = this.descriptionLabel.Top - nTopEdge;
            } else {
                nBottom = rcClient.Bottom - nTopEdge;
            }

            this.placeHolderPanel.Width = Math.Max(0, nRight - ( this.placeHolderPanel.Left));
            this.placeHolderPanel.Height = Math.Max(0, nBottom - ( this.placeHolderPanel.Top));

            this.descriptionTextBox.Width = Math.Max(0, nRight - ( this.descriptionTextBox.Left));
        }

        // Sizable hosted forms are stretched to fill the panel, but only after construction has
        // finished.
        if ( isLoaded && pluginForm != null && pluginForm.Sizable) {
            Control control = pluginForm as Control;

            if (control != null)
            {
                control.ClientSize = this.placeHolderPanel.ClientSize;
            }
        }
    }

	/// <summary>
	/// A null titleName falls back to the plugin type's name; the default empty string does not. An
	/// empty result leaves the designer title unchanged.
	/// </summary>
	protected void UpdateTitle()
	{
        string s = string.Empty;
        if (this.titleName != null)
        {
            s = this.titleName;
        }
        else
        {
            IPluginManager pluginManager = PSSDK.PluginManager;
            s = pluginManager.GetPluginTypeName(this.pluginComboBox.PluginType);
        }

        if (!string.IsNullOrEmpty(s))
        {
            this.Text = PSString.JoinSpace(s, PropertyCaption.Settings);
        }
	}

	/// <summary>
	/// showDescription starts true, so a dialog whose plugin type has no description hides the area
	/// on construction. Its height shrinks by descriptionHeight, and the matching minimum size is
	/// applied.
	/// </summary>
	protected void UpdateDescriptionVisibility()
	{
		if (this.showDescription == this.HasDescription) {
			return;
		}

		this.showDescription = !this.showDescription;

		if (this.showDescription) {
			this.descriptionLabel.Show();
			this.descriptionTextBox.Show();

			this.MinimumSize = minimumSizeWithDescription;
			this.Height += (descriptionHeight);
		} else {
			this.MinimumSize = minimumSizeWithoutDescription;
			this.Height -= (descriptionHeight);

			this.descriptionLabel.Hide();
			this.descriptionTextBox.Hide();
		}
	}

    /// <summary>
    /// isUpdating blocks re-entry from combo events raised during the update. The finally block
    /// resets it even on the early return.
    /// </summary>
    protected void UpdatePlugin(bool bEditProperty)
    {
        if (this.isUpdating) {
            return;
        }

        try {
            this.isUpdating = true;

            // When the combo reports no plugin change during a user edit, the editor is not
            // reloaded. Otherwise a user-driven change marks the dialog modified.
            if (this.pluginComboBox.UpdatePlugin()) {
                if (bEditProperty) {
                    this.modified = true;
                }
            } else if (bEditProperty) {
                return;
            }

            this.ReloadPluginControl(false);
        } finally {
            this.isUpdating = false;
        }
    }

	/// <summary>
	/// Layout is suspended while the editor is rebuilt.
	/// </summary>
	internal void ReloadPluginControl(bool bEditProperty)
    {
        try
        {
			this.SuspendLayout();

			this.LoadPluginControl(bEditProperty);

			this.ResumeLayout(false);
			this.PerformLayout();
        }
        catch (Exception ex)
        {
            // A failure leaves no editor loaded and resumes layout before showing the error.
            // Controls are still refreshed afterwards.
            UnloadPluginControl();

            this.ResumeLayout(false);
            this.PerformLayout();

			PSSDK.ShowError(ex);
		}

		this.UpdateControls();

		this.Update();
	}

	/// <summary>
	/// GetText is asked for the full text range. The box is emptied when the description is hidden.
	/// </summary>
	protected void UpdateDescriptionText()
	{
		if (this.showDescription) {
			Plugin plugin = this.pluginComboBox.Plugin;

			string text = (plugin != null) ? plugin.GetText(0, int.MaxValue, false) : string.Empty;
			this.descriptionTextBox.Text = text;
		} else {
			    this.descriptionTextBox.Text = string.Empty;
		}
	}

	#region Event Handlers
	private void cancelButton_Click(object sender, System.EventArgs e)
	{
		this.cancelButton.Focus();
	}

	private void copyButton_Click(object sender, System.EventArgs e)
	{
		try {
			Plugin plugin = this.pluginComboBox.Plugin;

			IPluginManager pluginManager = PSSDK.PluginManager;
			pluginManager.CopyPlugin(plugin);
        } catch (Exception ex) {
			PSSDK.ShowError(ex);
		}

		this.UpdateControls();
	}

    private void helpButton_Click(object sender, System.EventArgs e)
    {
        try {
            Plugin plugin = this.pluginComboBox.Plugin;
            PSSDK.ShowHelp(plugin.HelpFile, plugin.TopicId);
        } catch (Exception ex) {
            PSSDK.ShowError(ex);
        }
	}

    /// <summary>
    /// The hosted form commits its data before the button's OK result closes the dialog.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e)
    {
        if (pluginForm != null)
        {
            this.pluginForm.UpdateData(true);
        }

        this.okButton.Focus();
    }

	/// <summary>
	/// Only a successful paste marks the dialog modified. The editor is reloaded either way, as a
	/// non-user update.
	/// </summary>
	private void pasteButton_Click(object sender, System.EventArgs e)
	{
		try {
            Plugin plugin = this.pluginComboBox.Plugin;

			IPluginManager pluginManager = PSSDK.PluginManager;
			if (pluginManager.PastePlugin(this.pluginComboBox.PluginParent, this.pluginComboBox.Index)) {
				this.modified = true;
			}

            this.UpdatePlugin(false);
		} catch (Exception ex) {
			PSSDK.ShowError(ex);
		}
	}

	private void pluginComboBox_SelectedValueChanged(object sender, System.EventArgs e)
	{
		// Ignores selection changes made during construction, from the Index and PluginParent
		// setters, or while an update is running.
		if (this.isLoaded && !this.isUpdating) {
            this.UpdatePlugin(true);
		}
	}
	#endregion

	#region Fields
	/// <summary>
	/// modified decides whether EditPlugin reports an update. isLoaded gates user-driven combo
	/// handling. isUpdating guards UpdatePlugin against re-entry.
	/// </summary>
	private bool modified;
	private bool isLoaded;
	private bool isUpdating;
	private IPluginEditParent editParent;
	/// <summary>
	/// At most one of these is expected to supply the hosted control, with pluginControl taking
	/// precedence.
	/// </summary>
	private ParameterButton pluginControl;
	private IPluginForm pluginForm;
	/// <summary>
	/// Height of the description area, added or removed when its visibility changes.
	/// </summary>
	private int descriptionHeight;
	private bool centerOnScreen = true;
	private bool showDescription = true;
	private string titleName = string.Empty;
	#endregion
}
}
