using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client.Objects;
using System.Drawing;

namespace CydaRo.Com.CydaroUI
{
    /// <summary>
    /// Dialog box to force an object to be rebound to its object type.
    /// </summary>
    public class ObjectRebindView : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button Button_Cancel;
        private System.Windows.Forms.Label Description_Label;
        private System.Windows.Forms.TextBox TextBox_Description;
        private System.Windows.Forms.Button Button_Help;
        private CydaRo.Client.View.ReferenceSourceView ReferenceSourceView;
        private System.Windows.Forms.Label ObjectName_Label;
        private System.Windows.Forms.Button Button_OK;

        #region Constructor
        /// <summary>
        /// Creates the rebind dialog box when no object reference is given.
        /// </summary>
        public ObjectRebindView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Creates the rebind dialog box when an object reference is given. 
        /// </summary>
        public ObjectRebindView(ObjectRef op)
        {
            // Layout is suspended while the reference source is set and the caption is built, then
            // applied once at the end.
            this.SuspendLayout();
            InitializeComponent();
            ReferenceSourceView.SetReferenceSource(op, false);
            this.Text = ReferenceSourceView.GetText(global::A.IH.sChooseCaption);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region External Interface
        /// <summary>
        /// Opens the ObjectRebindView dialog box.
        /// </summary>
        /// <param name="parent">The parent (Owner) of this dialog.</param>
        /// <param name="op">A reference to the object to rebind.</param>
        public static bool Edit(System.Windows.Forms.Control parent, ObjectRef op)
        {
            // Returns true only when the dialog closed with OK. op is edited in place. The
            // snapshot taken first is copied back on any other result, including an exception.
            ObjectRef snapshot = null;
            DialogResult lResult = DialogResult.Abort;

            // Every EnterForm is matched by the LeaveForm in finally.
            PSSDK.EnterForm();

            try
            {
                snapshot = new ObjectRef(op);
                ObjectRebindView dlg = new ObjectRebindView(op);

                lResult = PSSDK.ShowDialog(dlg, parent);
            }
            finally
            {
                // A null snapshot means copying op failed before the dialog opened, so op is left
                // as it is.
                if (lResult != DialogResult.OK)
                    if (snapshot != null)
                        op.Copy(snapshot);

                PSSDK.LeaveForm();
                // The parent is updated after the dialog closes, so parent must not be null.
                parent.Update();
            }

            return lResult == DialogResult.OK;
        }
        #endregion

        #region Implementation
        private void Button_Cancel_Click(Object sender, EventArgs e)
        {
            // The button's DialogResult is what closes the form. This handler only moves the
            // focus.
            Button_Cancel.Focus();
        }
        void UpdateControls()
        {
            Button_OK.Enabled = ReferenceSourceView.CanApply;
        }
        private void ObjectRebindView_HelpRequested(Object sender, EventArgs e)
        {
            PSSDK.ShowHelp(null, 55);
        }
        private void Button_OK_Click(object sender, EventArgs e)
        {
            // Apply runs only while OK is enabled and the view can still apply, so an invalid
            // choice never closes the dialog with OK.
            if (Button_OK.Enabled)
            {
                Button_OK.Focus();

                if (ReferenceSourceView.CanApply)
                {
                    ReferenceSourceView.Apply();
                    DialogResult = DialogResult.OK;
                }
            }
        }
        /// <summary>
        /// Choosing an object in the view confirms it in the same way as pressing OK.
        /// </summary>
        private void ObjectRebind_OK(object sender, EventArgs args)
        {
            Button_OK_Click(sender, args);
        }
        /// <summary>
        /// This handler is wired to ValidationChanged. It refreshes the description and the OK
        /// state whenever validity changes.
        /// </summary>
        private void ObjectRebind_ObjectChosen(object sender, EventArgs args)
        {
            NamedObject lItemObject = ReferenceSourceView.ReferenceViewItemObject;

            if (lItemObject != null)
            {
                // An object was chosen.  Display the comment for the object.
                TextBox_Description.Text = lItemObject.Description;
            }
            else
            {
                // A list or an item was chosen.  Nothing more to do.
                TextBox_Description.Text = String.Empty;
            }

            UpdateControls();
        }
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// The standard Windows.Forms call to add controls to the form.  
        /// Never use the code editor to change this function.
        /// </summary>
        private void InitializeComponent()
        {
            this.Button_OK = new System.Windows.Forms.Button();
            this.Button_Help = new System.Windows.Forms.Button();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.ReferenceSourceView = new CydaRo.Client.View.ReferenceSourceView();
            this.ObjectName_Label = new System.Windows.Forms.Label();
            this.TextBox_Description = new System.Windows.Forms.TextBox();
            this.Description_Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Button_OK
            // 
            this.Button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button_OK.Location = new System.Drawing.Point(309, 12);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new System.Drawing.Size(75, 23);
            this.Button_OK.TabIndex = 8;
            this.Button_OK.Text = "OK";
            this.Button_OK.UseVisualStyleBackColor = true;
            this.Button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // Button_Help
            // 
            this.Button_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Help.Location = new System.Drawing.Point(309, 80);
            this.Button_Help.Name = "Button_Help";
            this.Button_Help.Size = new System.Drawing.Size(75, 23);
            this.Button_Help.TabIndex = 11;
            this.Button_Help.Text = "Help";
            this.Button_Help.UseVisualStyleBackColor = true;
            this.Button_Help.Click += new System.EventHandler(this.ObjectRebindView_HelpRequested);
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Location = new System.Drawing.Point(309, 41);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Button_Cancel.TabIndex = 9;
            this.Button_Cancel.Text = "Cancel";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // ReferenceSourceView
            // 
            this.ReferenceSourceView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ReferenceSourceView.Location = new System.Drawing.Point(10, 27);
            this.ReferenceSourceView.Margin = new System.Windows.Forms.Padding(0);
            this.ReferenceSourceView.Name = "ReferenceSourceView";
            this.ReferenceSourceView.Size = new System.Drawing.Size(283, 230);
            this.ReferenceSourceView.TabIndex = 4;
            this.ReferenceSourceView.ObjectChosen += new System.EventHandler(this.ObjectRebind_OK);
            this.ReferenceSourceView.ValidationChanged += new System.EventHandler(this.ObjectRebind_ObjectChosen);
            // 
            // ObjectName_Label
            // 
            this.ObjectName_Label.AutoSize = true;
            this.ObjectName_Label.Location = new System.Drawing.Point(9, 9);
            this.ObjectName_Label.Name = "ObjectName_Label";
            this.ObjectName_Label.Size = new System.Drawing.Size(46, 13);
            this.ObjectName_Label.TabIndex = 3;
            this.ObjectName_Label.Text = "Selected Object";
            // 
            // TextBox_Description
            // 
            this.TextBox_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBox_Description.Location = new System.Drawing.Point(10, 280);
            this.TextBox_Description.Multiline = true;
            this.TextBox_Description.Name = "TextBox_Description";
            this.TextBox_Description.ReadOnly = true;
            this.TextBox_Description.Size = new System.Drawing.Size(373, 72);
            this.TextBox_Description.TabIndex = 7;
            this.TextBox_Description.TabStop = false;
            // 
            // Description_Label
            // 
            this.Description_Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Description_Label.AutoSize = true;
            this.Description_Label.Location = new System.Drawing.Point(9, 262);
            this.Description_Label.Name = "Description_Label";
            this.Description_Label.Size = new System.Drawing.Size(63, 13);
            this.Description_Label.TabIndex = 6;
            this.Description_Label.Text = "Description";
            // 
            // ObjectRebindView
            // 
            this.AcceptButton = this.Button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.ClientSize = new System.Drawing.Size(394, 368);
            this.Controls.Add(this.ObjectName_Label);
            this.Controls.Add(this.ReferenceSourceView);
            this.Controls.Add(this.TextBox_Description);
            this.Controls.Add(this.Description_Label);
            this.Controls.Add(this.Button_Help);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.Button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectRebindView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Object";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The stored form placement is restored once the form has been shown.
            EdgesFormStorage.Restore(this);
        }
    }
}
