/*
 * Shows a plugin's settings control in a modal dialog with OK, Cancel and Help buttons, or shows
 * the plugin's own form directly when that form is itself a Form. DoInstance clones the plugin
 * before editing and copies the clone back unless the dialog ends with OK. The editing constructor
 * calls SetPlugin before Initialize, because Initialize reparents the stored control and then
 * calls _OnFormModified to size the dialog around it. OnLayout keeps the buttons at the right edge
 * and stretches the control over the remaining client area. FinishPropertyUndo reloads the form's
 * data and resizes the dialog when an edit commits.
 */
namespace CydaRo.SDK.Controls
{
    using System;
    using System.Windows.Forms;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Undo;

    public class PluginSettingsForm : Form, IPluginEditParent, IPropertyEditParent, IUndoParent
    {
        private System.ComponentModel.IContainer components = null;
        private Button help;
        private Button cancel;
        private Button accept;
        /// <summary>
        /// The hosted plugin form. Initialize treats it as a Control, while _OnFormModified and
        /// OnLayout return early when it is not one.
        /// </summary>
        private IPluginForm m_form;

        public PluginSettingsForm()
        {
            InitializeComponent();
        }

        public PluginSettingsForm(IPluginForm form, string sTypeName)
        {
            // Layout stays suspended until the control has been placed and sized;
            // ResumeLayout(false) then resumes it without forcing an immediate layout pass.
            SuspendLayout();
            InitializeComponent();
            SetPlugin(form, sTypeName);
            Initialize();
            ResumeLayout(false);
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
            this.help = new Button();
            this.cancel = new Button();
            this.accept = new Button();
            this.SuspendLayout();
            // 
            // help
            // 
            this.help.Location = new System.Drawing.Point(27, 80);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(75, 23);
            this.help.TabIndex = 5;
            this.help.Text = "Help";
            this.help.UseVisualStyleBackColor = true;
            this.help.Click += new EventHandler(this.help_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(27, 41);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 4;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // accept
            // 
            this.accept.DialogResult = DialogResult.OK;
            this.accept.Location = new System.Drawing.Point(27, 12);
            this.accept.Name = "accept";
            this.accept.Size = new System.Drawing.Size(75, 23);
            this.accept.TabIndex = 3;
            this.accept.Text = "OK";
            this.accept.UseVisualStyleBackColor = true;
            // 
            // PluginSettingsForm
            // 
            this.AcceptButton = this.accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(112, 116);
            this.Controls.Add(this.help);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.accept);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PluginSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Plugin Settings";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opens a modal dialog
        /// </summary>
        /// <param name="parent">the parent window that owns this dialog</param>
        /// <param name="plugin">the object to watch</param>
        /// <returns>true if PSPlugin was modified, false if not</returns>
        public static bool DoInstance(Control parent, Plugin plugin)
        {
            // bReturn stays false on a non-OK result or on any exception, and that is what makes
            // the finally block restore the plugin.
            bool bReturn = false;
            Plugin clone = null;
            DialogResult rtn = DialogResult.Abort;

            // Paired with LeaveForm in the finally block, so it is balanced even when editing
            // aborts.
            PSSDK.EnterForm();

            try
            {
                if (!plugin.AllowEdit)
                {
                    // At this point clone is still null, so the finally block does not copy
                    // anything back.
                    throw new PSSDKException(PSSDKExceptionCode.Aborted);
                }

                // keep a copy to restore if editing is cancelled
                clone = plugin.Clone(false, true) as Plugin;

                IPluginForm form = null;
                // UpdateForm supplies the form by ref. When it is a Form it is shown as is;
                // otherwise it is wrapped in this dialog and captioned with the plugin item's
                // name.
                plugin.UpdateForm(ref form);

                Control cntrl = form as Control;
                Form frm = cntrl as Form;

                if (frm != null)
                {
                    rtn = PSSDK.ShowDialog(frm, parent);
                }
                else
                {
                    PluginItem item = plugin.Item;
                    PluginSettingsForm dlg = new PluginSettingsForm(form, item.Name);
                    rtn = PSSDK.ShowDialog(dlg, parent);
                }

                if (rtn == DialogResult.OK)
                {
                    bReturn = true;
                }
            }
            finally
            {
                if ((!bReturn) && (null != clone))
                {
                    // Copies every setting back from the snapshot taken before editing, undoing
                    // changes from a cancelled or failed edit.
                    plugin.Copy(clone, true, true);
                }
                PSSDK.LeaveForm();
                parent.Update();
            }
            return bReturn;
        }

        #region Instance Methods
        /// <summary>
        /// Initializes any dependent interface information
        /// </summary>
        protected void Initialize()
        {
            Control cntrl = m_form as Control;

            // accept.Top, which is 12 from the designer, doubles as the margin, so the control is
            // placed at (12,12).
            int nSpan = accept.Top;
            cntrl.Visible = false;
            cntrl.Parent = this;
            cntrl.Location = new System.Drawing.Point(nSpan, nSpan);
            // help has TabIndex 5, so the control gets 6 and is tabbed to after the buttons.
            cntrl.TabIndex = help.TabIndex + 1;
            cntrl.Visible = true;
            _OnFormModified();
        }

        /// <summary>
        /// Set the plugin for editing
        /// </summary>
        /// <param name="form">the plugin form that we are displaying</param>
        /// <param name="sTypeName">the name of the plugin type</param>
        public void SetPlugin(IPluginForm form, string sTypeName)
        {
            m_form = form;
            this.Text = PSString.JoinSpace(sTypeName, PropertyCaption.Settings);
        }
        #endregion

        //implements IPluginEditParent
        #region IPluginEditParent Members

        public IUndo StartPluginUndo(CydaRo.SDK.Plugins.IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex)
        {
            return null;
        }

        #endregion

        // implements IPropertyEditParent
        #region IPropertyEditParent Members

        public void EditPropertyUpdate()
        {
        }

        public void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
        {
            if (bCommit)
            {
                // On commit, data is read back from the form and the dialog is resized, because
                // the desired size may have changed. Otherwise the form's controls are re-enabled.
                m_form.UpdateData(false);
                _OnFormModified();
            }
            else
            {
                m_form.EnableControls();
            }
        }

        public IUndo StartPropertyUndo(object o, string sMenuText)
        {
            return null;
        }

        public void ChangeObject(object o)
        {
        }

        public void UpdateObject(object o)
        {
        }

        #endregion

        #region Private Methods
        private void _OnFormModified()
        {
            Control cntrl = m_form as Control;
            if (cntrl == null)
            {
                return;
            }

            System.Drawing.Size size = cntrl.ClientSize;
            // A non-empty DesiredSize overrides the control's current client size.
            System.Drawing.Size desired = m_form.DesiredSize;
            if (!desired.IsEmpty)
            {
                size = desired;
            }

            int nSpan = accept.Top;
            // With the designer layout this is 103 - 12 = 91, so the control is never shorter than
            // the button column.
            int nBottom = (help.Bottom - nSpan);

            if (size.Height < nBottom)
            {
                size.Height = nBottom;
            }

            int nMargin = help.Width;
            int nHorizSpan = nSpan;
            // The vertical margin is derived from the horizontal one through ScaleXToY.
            int nVertSpan = Canvas.ScaleXToY(nHorizSpan);

            // Four horizontal spans cover the left margin, a two-span gap and the right margin.
            // For example, span 12, button width 75 and a 200-wide control give 48 + 75 + 200 =
            // 323.
            int nWidth = (nHorizSpan * 4) + nMargin + size.Width;
            int nHeight = (nVertSpan * 2) + size.Height;

            System.Drawing.Rectangle clientBounds = ClientRectangle;
            int nOldHeight = clientBounds.Height;
            int nOldWidth = clientBounds.Width;

            // set our new size
            System.Drawing.Size formSize = this.Size;
            // Size includes borders and caption, so it is changed only by the difference in client
            // size.
            if (nOldHeight != nHeight)
            {
                formSize.Height += nHeight - nOldHeight;
            }

            if (nOldWidth != nWidth)
            {
                formSize.Width += nWidth - nOldWidth;
            }

            if (cntrl.ClientSize != size)
            {
                cntrl.ClientSize = size;
            }

            if (this.Size != formSize)
            {
                this.Size = formSize;
            }

            // determine minimum size
            System.Drawing.Size minSize = cntrl.MinimumSize;
            if (minSize.Height < nBottom)
            {
                minSize.Height = nBottom;
            }

            // The minimum size uses the same formula, applied to the control's MinimumSize with
            // the same height floor.
            nWidth = (nHorizSpan * 4) + nMargin + minSize.Width;
            nHeight = (nVertSpan * 2) + minSize.Height;

            this.MinimumSize = new System.Drawing.Size(nWidth, nHeight);
        }
        #endregion

        #region Overrides
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Control cntrl = m_form as Control;
            if (cntrl == null)
            {
                return;
            }

            System.Drawing.Rectangle bounds = ClientRectangle;

            int nHorizSpan = accept.Top;
            int nVertSpan = Canvas.ScaleXToY(nHorizSpan);

            // move the buttons to the right
            int nLeft = bounds.Right - (nHorizSpan + help.Width);
            // With a client width of 323, nLeft = 323 - (12 + 75) = 236. The control then spans
            // from 12 to 236 - 24 = 212, which is 200 wide and matches the width _OnFormModified
            // computed.
            this.help.Left = nLeft;
            this.cancel.Left = nLeft;
            this.accept.Left = nLeft;

            // make space in between
            nLeft -= (nHorizSpan * 2);

            // move the child control to fill client area
            System.Drawing.Rectangle controlBounds = System.Drawing.Rectangle.FromLTRB(bounds.Left + nHorizSpan, bounds.Top + nVertSpan, nLeft, bounds.Bottom - nVertSpan);
            cntrl.Bounds = controlBounds;
        }
        #endregion

        #region Event Handlers
        private void help_Click(object sender, EventArgs e)
        {
            try
            {
                PSSDK.ShowHelp(m_form.HelpFile, m_form.TopicId);
            }
            catch (Exception exc)
            {
                // Help failures are reported to the user instead of escaping the click handler.
                PSSDK.ShowError(exc);
            }
        }
        #endregion
    }
}
