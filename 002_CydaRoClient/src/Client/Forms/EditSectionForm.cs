/*
 * Provides a modal dialog that edits a SymbolSection: its label, whether its symbols are embedded
 * as text or linked to a symbol list object, the market and symbol list references, and whether
 * the symbol list name is used. ShowDialog hands the form a clone and copies it back into the
 * original only when the user confirms with OK. UpdateData is the hub: with false it pushes the
 * section into the controls, and with true it pulls control state into the section. Both
 * directions end by refreshing the symbol text box when needed and resetting control states
 * through ApplyControlProperties. The form is also the ICellParent of its two
 * ObjectRefCellControls, so their edits, picks and parses come back here and lead into UpdateData.
 */
using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.Client.Plugins;

namespace CydaRo.Client
{
    /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm"]/*' />
    public class EditSectionForm : Form, ICellParent
    {
        private System.ComponentModel.IContainer components;
        private Button m_buttonHelp;
        private Button m_buttonCancel;
        private Button m_buttonOk;
        private Label m_labelLabel;
        private TextBox m_textLabel;
        private RadioButton m_radioEmbedded;
        private RadioButton m_radioLinked;
        private Label m_labelSymbolList;
        private ObjectRefCellControl m_objectRefCellControl;
        private CheckBox m_checkObjectListName;
        private Label m_labelSymbolListName;
        private TextBox m_textSymbols;
        private ObjectRefCellControl m_objectRefCellControlName;
        private Label m_labelName;
        private bool m_bInitialized;
        private SymbolSection m_section;

        //
        // EditSectionForm
        //
        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.EditSectionForm"]/*' />
        public EditSectionForm()
        {
            // This constructor only builds the controls. No section is attached, so m_section
            // stays null.
            InitializeComponent();
        }
        //
        // EditSectionForm
        //
        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.EditSectionForm(SymbolSection)"]/*' />
        public EditSectionForm(SymbolSection section)
        {
            SuspendLayout();

            InitializeComponent();

            m_textLabel.MaxLength = 256;
            m_section = section;
            // sets readonly + value of textSymbol
            UpdateData(false);

            ResumeLayout(false);
            PerformLayout();

            // m_bInitialized is raised only after the first UpdateData(false). Control events
            // fired while the fields are being populated therefore cannot pull half-filled control
            // state back into the section.
            m_bInitialized = true;
            
            // m_lastSize is static, so each new dialog reopens at the size of the last one closed
            // with OK. Size.Empty means no dialog has been confirmed yet.
            if (!m_lastSize.IsEmpty)
            {
                if (Size != m_lastSize)
                {
                    Size = m_lastSize;
                }
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.Dispose"]/*' />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Re-entrancy guard for UpdateData. It is static, so every instance of the form shares it.
        /// It stops the CheckedChanged and TextChanged handlers from re-entering UpdateData while
        /// it is setting controls.
        /// </summary>
        private static bool s_bUpdatingData = false;
        private static System.Drawing.Size m_lastSize = System.Drawing.Size.Empty;

        private void InitializeComponent()
        {
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.m_labelLabel = new System.Windows.Forms.Label();
            this.m_textLabel = new System.Windows.Forms.TextBox();
            this.m_radioEmbedded = new System.Windows.Forms.RadioButton();
            this.m_radioLinked = new System.Windows.Forms.RadioButton();
            this.m_labelSymbolList = new System.Windows.Forms.Label();
            this.m_objectRefCellControl = new CydaRo.SDK.Controls.ObjectRefCellControl();
            this.m_checkObjectListName = new System.Windows.Forms.CheckBox();
            this.m_labelSymbolListName = new System.Windows.Forms.Label();
            this.m_textSymbols = new System.Windows.Forms.TextBox();
            this.m_objectRefCellControlName = new CydaRo.SDK.Controls.ObjectRefCellControl();
            this.m_labelName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(300, 80);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.m_buttonHelp.TabIndex = 13;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.OnButtonHelpClick);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(300, 41);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 12;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.Location = new System.Drawing.Point(300, 12);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOk.TabIndex = 11;
            this.m_buttonOk.Text = "Ok";
            this.m_buttonOk.UseVisualStyleBackColor = true;
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // m_labelLabel
            // 
            this.m_labelLabel.AutoSize = true;
            this.m_labelLabel.Location = new System.Drawing.Point(9, 9);
            this.m_labelLabel.Name = "m_labelLabel";
            this.m_labelLabel.Size = new System.Drawing.Size(36, 13);
            this.m_labelLabel.TabIndex = 0;
            this.m_labelLabel.Text = "Label";
            // 
            // m_textLabel
            // 
            this.m_textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textLabel.Location = new System.Drawing.Point(12, 25);
            this.m_textLabel.Multiline = true;
            this.m_textLabel.Name = "m_textLabel";
            this.m_textLabel.Size = new System.Drawing.Size(269, 78);
            this.m_textLabel.TabIndex = 1;
            this.m_textLabel.TextChanged += new System.EventHandler(this.OnTextLabelTextChanged);
            // 
            // m_radioEmbedded
            // 
            this.m_radioEmbedded.AutoSize = true;
            this.m_radioEmbedded.Location = new System.Drawing.Point(12, 116);
            this.m_radioEmbedded.Name = "m_radioEmbedded";
            this.m_radioEmbedded.Size = new System.Drawing.Size(100, 17);
            this.m_radioEmbedded.TabIndex = 2;
            this.m_radioEmbedded.TabStop = true;
            this.m_radioEmbedded.Text = "Embedded";
            this.m_radioEmbedded.UseVisualStyleBackColor = true;
            this.m_radioEmbedded.CheckedChanged += new System.EventHandler(this.OnRadioEmbeddedChanged);
            // 
            // m_radioLinked
            // 
            this.m_radioLinked.AutoSize = true;
            this.m_radioLinked.Location = new System.Drawing.Point(12, 169);
            this.m_radioLinked.Name = "m_radioLinked";
            this.m_radioLinked.Size = new System.Drawing.Size(117, 17);
            this.m_radioLinked.TabIndex = 5;
            this.m_radioLinked.TabStop = true;
            this.m_radioLinked.Text = "Linked";
            this.m_radioLinked.UseVisualStyleBackColor = true;
            // 
            // m_labelSymbolList
            // 
            this.m_labelSymbolList.AutoSize = true;
            this.m_labelSymbolList.Location = new System.Drawing.Point(31, 197);
            this.m_labelSymbolList.Name = "m_labelSymbolList";
            this.m_labelSymbolList.Size = new System.Drawing.Size(63, 13);
            this.m_labelSymbolList.TabIndex = 6;
            this.m_labelSymbolList.Text = "Symbol:";
            // 
            // m_objectRefCellControl
            // 
            this.m_objectRefCellControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_objectRefCellControl.BackColor = System.Drawing.SystemColors.Window;
            this.m_objectRefCellControl.DefaultLinkOnly = false;
            this.m_objectRefCellControl.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_objectRefCellControl.Location = new System.Drawing.Point(100, 192);
            this.m_objectRefCellControl.Name = "m_objectRefCellControl";
            this.m_objectRefCellControl.NoLinks = true;
            this.m_objectRefCellControl.Size = new System.Drawing.Size(275, 23);
            this.m_objectRefCellControl.TabIndex = 7;
            // 
            // m_checkObjectListName
            // 
            this.m_checkObjectListName.AutoSize = true;
            this.m_checkObjectListName.Location = new System.Drawing.Point(34, 221);
            this.m_checkObjectListName.Name = "m_checkObjectListName";
            this.m_checkObjectListName.Size = new System.Drawing.Size(120, 17);
            this.m_checkObjectListName.TabIndex = 8;
            this.m_checkObjectListName.Text = "Use Symbol Name";
            this.m_checkObjectListName.UseVisualStyleBackColor = true;
            this.m_checkObjectListName.CheckedChanged += new System.EventHandler(this.OnCheckObjectListNameChanged);
            // 
            // m_labelSymbolListName
            // 
            this.m_labelSymbolListName.AutoSize = true;
            this.m_labelSymbolListName.Location = new System.Drawing.Point(9, 250);
            this.m_labelSymbolListName.Name = "m_labelSymbolListName";
            this.m_labelSymbolListName.Size = new System.Drawing.Size(49, 13);
            this.m_labelSymbolListName.TabIndex = 9;
            this.m_labelSymbolListName.Text = "Symbols:";
            // 
            // m_textSymbols
            // 
            this.m_textSymbols.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textSymbols.Location = new System.Drawing.Point(12, 266);
            this.m_textSymbols.Multiline = true;
            this.m_textSymbols.Name = "m_textSymbols";
            this.m_textSymbols.Size = new System.Drawing.Size(361, 84);
            this.m_textSymbols.TabIndex = 10;
            this.m_textSymbols.TextChanged += new System.EventHandler(this.OnTextSymbolsTextChanged);
            // 
            // m_objectRefCellControlName
            // 
            this.m_objectRefCellControlName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_objectRefCellControlName.BackColor = System.Drawing.SystemColors.Window;
            this.m_objectRefCellControlName.DefaultLinkOnly = false;
            this.m_objectRefCellControlName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_objectRefCellControlName.Location = new System.Drawing.Point(100, 139);
            this.m_objectRefCellControlName.Name = "m_objectRefCellControlName";
            this.m_objectRefCellControlName.NoLinks = true;
            this.m_objectRefCellControlName.Size = new System.Drawing.Size(275, 23);
            this.m_objectRefCellControlName.TabIndex = 4;
            // 
            // m_labelName
            // 
            this.m_labelName.AutoSize = true;
            this.m_labelName.Location = new System.Drawing.Point(31, 144);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(43, 13);
            this.m_labelName.TabIndex = 3;
            this.m_labelName.Text = "Name:";
            // 
            // EditSectionForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 362);
            this.Controls.Add(this.m_objectRefCellControlName);
            this.Controls.Add(this.m_labelName);
            this.Controls.Add(this.m_textSymbols);
            this.Controls.Add(this.m_labelSymbolListName);
            this.Controls.Add(this.m_checkObjectListName);
            this.Controls.Add(this.m_objectRefCellControl);
            this.Controls.Add(this.m_labelSymbolList);
            this.Controls.Add(this.m_radioLinked);
            this.Controls.Add(this.m_radioEmbedded);
            this.Controls.Add(this.m_textLabel);
            this.Controls.Add(this.m_labelLabel);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 350);
            this.Name = "EditSectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Section";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region ICellParent Members

        public void CellChanged(Cell cell, CellChangeStyle change)
        {
            try
            {
                // NOTE: cant happen
                if (change != default(CellChangeStyle))
                {
                    throw new PSSDKException(PSSDKExceptionCode.NotSupported);
                }

                // Only the two reference cells of this form are accepted; any other cell is
                // reported as an invalid parameter. Exceptions are shown through PSSDK.ShowError
                // instead of being passed back to the cell.
                if (cell == m_objectRefCellControlName.ObjectRefCell ||
                    cell == m_objectRefCellControl.ObjectRefCell)
                {
                    UpdateData(true);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }
            }
            catch (Exception e) { PSSDK.ShowError(e); }
        }

        public Control CellParentControl(Cell cell)
        {
            return this;
        }

        public CellDropStyle CellDropDownStyle(Cell cell)
        {
            return CellDropStyle.Cell;
        }

        public System.Drawing.Font CellFont(Cell cell, bool bBold)
        {
            // use kernel so users can change
            FontType fontType = bBold ? FontType.DefaultBold : FontType.Default;
            return PSSDK.GetFont(fontType);
        }

        public IDataLink CellSelfLink(Cell cell)
        {
            // Resolves the link through the section's page and that page's plugin. Returns null
            // when any step of that chain is missing.
            CydaRo.SDK.Plugins.CellPlugin plugin = m_cellPlugin;
            if (plugin != null)
            {
                return plugin.SelfDataLink;
            }

            return null;
        }

        public void CopyCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public bool EditCell(Cell cell)
        {
            bool bEdited = false;
            // The active form is captured before the object editor opens, so the finally block can
            // reactivate it even when editing throws.
            Form formActive = Form.ActiveForm;
            try
            {
                INamedObject obj;
                string symbolListName;

                // The cell decides which object and name go to the object library: the name cell
                // edits the section's market, and the other cell edits its symbol list.
                if (cell == m_objectRefCellControlName.ObjectRefCell)
                {
                    obj = m_section.GetMarket(false);
                    symbolListName = m_section.MarketName;
                }
                else if (cell == m_objectRefCellControl.ObjectRefCell)
                {
                    obj = m_section.GetSymbolList(false);
                    symbolListName = m_section.SymbolListName;
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }

                IObjectLibrary ol = PSSDK.ObjectLibrary;
                bEdited = ol.EditObject(this, obj, symbolListName, true);
                // Refreshes the form from the section after editing. An exception raised before
                // EditObject returns leaves bEdited false.
                UpdateData(false);
            }
            catch (Exception e) { PSSDK.ShowError(e); }
            finally
            {
                //
                // bring back the form from the editform
                //
                if (formActive != null)
                {
                    formActive.Activate();
                }
            }
            
            return bEdited;
        }

        public bool IsCellEnabled(Cell cell)
        {
            return Enabled;
        }

        public void ParseCell(Cell cell)
        {
            try
            {
                if (cell == m_objectRefCellControlName.ObjectRefCell ||
                    cell == m_objectRefCellControl.ObjectRefCell)
                {
                    UpdateData(true);
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }
            }
            catch (Exception e) { PSSDK.ShowError(e); }
        }

        public void PasteCell(Cell cell)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public void PickCell(Cell cell)
        {
            try
            {
                ObjectRefCell @ref;
                if (cell == m_objectRefCellControlName.ObjectRefCell)
                {
                    @ref = m_objectRefCellControlName.ObjectRefCell;
                }
                else if (cell == m_objectRefCellControl.ObjectRefCell)
                {
                    @ref = m_objectRefCellControl.ObjectRefCell;
                }
                else
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }

                // The picker works on the cell's own ObjectRef. UpdateText then refreshes the
                // cell's displayed text, and UpdateData(false) refreshes the rest of the form from
                // the section.
                ObjectRefCellData dt = @ref.ObjectRefData;
                ObjectRef objectRef = dt.ObjectRef;
                IObjectLibrary ol = PSSDK.ObjectLibrary;
                ol.PickObject(this, objectRef, PickObjectType.Choose);
                dt.UpdateText();
                UpdateData(false);
            }
            catch (Exception e) { PSSDK.ShowError(e); }
        }
        #endregion

        #region Client API

        /// <summary>
        /// Returns true only when the dialog ends with OK and the clone has been copied back. On
        /// Cancel or an error the original section is not copied into, because the form's controls
        /// write only to the clone.
        /// </summary>
        public static bool ShowDialog(Control parent, SymbolSection section)
        {
            bool b = false;

            // EnterForm and LeaveForm bracket the dialog. LeaveForm and parent.Update sit in
            // finally, so they run on every exit path.
            PSSDK.EnterForm();
            try
            {
                // copy testing..
                SymbolSection secClone = section.Clone(true, true) as SymbolSection;
                EditSectionForm form = new EditSectionForm(secClone);
                DialogResult result = PSSDK.ShowDialog(form, parent);
                if (result == DialogResult.OK)
                {
                    section.Copy(secClone, true, true);
                    b = true;
                }
            }
            catch (Exception e) { PSSDK.ShowError(e); }
            finally
            {
                PSSDK.LeaveForm();
                parent.Update();
            }
            return b;
        }
        #endregion

        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.m_cellPlugin"]/*' />
        protected CydaRo.SDK.Plugins.CellPlugin m_cellPlugin
        {
            get
            {
                // Walks from section to page to plugin. The section's parent must be a
                // SymbolSectionsPage whose own parent is a CellPlugin; otherwise the result is
                // null.
                if (m_section != null)
                {
                    SymbolSectionsPage page = m_section.Parent as SymbolSectionsPage;
                    if (page != null)
                    {
                        return page.Parent as CydaRo.SDK.Plugins.CellPlugin;
                    }
                }

                return null;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.ApplyControlProperties"]/*' />
        public void ApplyControlProperties()
        {
            // Example: a linked section with UseSymbolListName set gives bEnable false, so the
            // label cannot be edited. The name checkbox is enabled only for a linked section whose
            // symbol list resolves, and the symbol text is read-only whenever the section is
            // linked.
            bool bLinked = m_section.Type == SymbolSectionType.Linked;
            bool bEnable = !bLinked || !m_section.UseSymbolListName;
            bool bEnable2 = bLinked && (m_section.GetSymbolList(false) != null);

            m_labelLabel.Enabled = bEnable;
            m_textLabel.Enabled = bEnable;
            m_labelName.Enabled = !bLinked;
            m_objectRefCellControlName.Enabled = !bLinked;
            m_labelSymbolList.Enabled = bLinked;
            m_objectRefCellControl.Enabled = bLinked;
            m_checkObjectListName.Enabled = bEnable2;
            m_textSymbols.ReadOnly = bLinked;
        }

        #region Events

        private void OnButtonHelpClick(object sender, EventArgs e)
        {
            PSSDK.ShowHelp(null, 1891);
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            // The control state is committed before the dialog closes with the button's OK result.
            // If UpdateData throws, the catch sets DialogResult to None, which keeps the dialog
            // open, and the size is not stored.
            try
            {
                UpdateData(true);
                m_buttonOk.Focus();
                m_lastSize = Size;
            }
            catch (Exception ex) { DialogResult = DialogResult.None; PSSDK.ShowError(ex); }
        }

        private void OnTextLabelTextChanged(object sender, EventArgs e)
        {
            // Writes through on every change. It also fires when UpdateData(false) fills the box,
            // which writes the section's own label back into it.
            m_section.Label = m_textLabel.Text;
        }

        private void OnTextSymbolsTextChanged(object sender, EventArgs e)
        {
            // Only an embedded section owns its symbol text. For a linked section the box shows
            // ActiveSymbols read-only and nothing is written back. For an embedded section, the
            // text set by UpdateSymbolTextBox comes back through here into Symbols.
            if (m_section.Type == SymbolSectionType.Embedded)
            {
                m_section.Symbols = m_textSymbols.Text;
            }
        }

        private void OnRadioEmbeddedChanged(object sender, EventArgs e)
        {
            // Only the embedded radio button is wired. Checking either radio button changes its
            // Checked state, so this one handler sees both transitions.
            try
            {
                this.UpdateData(true);
            }
            catch (Exception ex) { PSSDK.ShowError(ex); }
        }
        private void OnCheckObjectListNameChanged(object sender, EventArgs e)
        {
            try
            {
                // The name checkbox matters only for linked sections. For an embedded section the
                // change stays in the control until the next UpdateData(true) reads it.
                if (m_section.Type == SymbolSectionType.Linked)
                {
                    this.UpdateData(true);
                }
            }
            catch (Exception ex) { PSSDK.ShowError(ex); }
        }

        #endregion

        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.UpdateData"]/*' />
        public void UpdateData(bool bGet)
        {
            // Returns at once while any instance is already updating. The finally block clears the
            // flag on every path, including the early return below for a form that is not yet
            // initialized.
            if (s_bUpdatingData)
            {
                return;
            }

            try
            {
                s_bUpdatingData = true;

                // The type is recorded before the get branch can change it, so the symbol box can
                // be reloaded when the type flips.
                SymbolSectionType oldType = m_section.Type;

                if (bGet)
                {
                    if (!m_bInitialized)
                    {
                        return;
                    }

                    if (m_radioEmbedded.Checked)
                    {
                        m_section.Type = SymbolSectionType.Embedded;
                    }
                    else
                    {
                        m_section.Type = SymbolSectionType.Linked;
                    }
                    m_section.UseSymbolListName = m_checkObjectListName.Checked;
                }
                else
                {
                    // Both radio buttons are set explicitly from Linked. The CheckedChanged event
                    // this raises reaches UpdateData and returns because of the guard.
                    bool bLinked = m_section.Linked;
                    m_radioEmbedded.Checked = !bLinked;
                    m_radioLinked.Checked = bLinked;

                    m_checkObjectListName.Checked = m_section.UseSymbolListName;
                    m_textLabel.Text = m_section.Label;

                    IObjectRefListParent iSection = m_section;
                    // Both reference controls are bound to the same ObjectRefList of the section.
                    m_objectRefCellControlName.ObjectRefList = iSection.ObjectRefList;
                    m_objectRefCellControlName.LinkResolution = LinkResolution.None;
                    m_objectRefCellControl.ObjectRefList = iSection.ObjectRefList;
                    m_objectRefCellControl.LinkResolution = LinkResolution.None;
                }

                // Each reference control is updated between two calls to the section's getter, the
                // first with false and the second with true. For the symbol list both results are
                // kept so that a changed object can be detected.
                m_section.GetMarket(false);
                m_objectRefCellControlName.UpdateData(bGet, m_section, String.Empty, null);
                m_section.GetMarket(true);

                ISymbolListObject symbolList = m_section.GetSymbolList(false);
                m_objectRefCellControl.UpdateData(bGet, m_section, String.Empty, null);
                ISymbolListObject symbolList2 = m_section.GetSymbolList(true);

                // Example: in get mode with the same symbol list and type, the box is left alone,
                // so text typed into an embedded section is not overwritten. Switching from
                // Embedded to Linked changes the type and reloads the box from ActiveSymbols.
                if (!bGet || symbolList2 != symbolList || oldType != m_section.Type)
                {
                    UpdateSymbolTextBox();
                }

                ApplyControlProperties();
            }
            finally
            {
                s_bUpdatingData = false;
            }
        }

        /// <include file='Docs.xml' path='docs/Client/DC[@name="EditSectionForm.UpdateSymbolTextBox"]/*' />
        protected void UpdateSymbolTextBox()
        {
            m_textSymbols.Text = m_section.ActiveSymbols;
        }
    }
}
