/*
 * Shows a modal dialog that edits an ASCII interval's root path, file mask, header line count,
 * field list and format settings. The constructor copies the interval's values into the controls.
 * After that, each change handler writes the new value back to the interval and calls
 * UpdateFormData to refresh the preview grid. The load flag stops those write-backs and refreshes
 * while the constructor is still filling the controls. Edit wraps the dialog in
 * PSSDK.EnterForm/LeaveForm and reports whether OK was chosen, and the form forwards field-list
 * tool commands to the field list as their parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Links;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;
using Resources = GALNENIA.Providers.ASCII.Properties.Resources;

namespace GALNENIA.Providers.ASCII {
	internal class ASCIIIntervalEditor : Form, ICellParent, IItemToolsParent, IObjectItemUndoParent, IUndoParent {
		#region Variables
		private ASCIIInterval m_Interval;
		/// <summary>
		/// Gate for the TextChanged and ValueChanged handlers and for UpdateFormData. The interval
		/// constructor sets it false until every control is filled, so filling the controls from
		/// code neither writes back to the interval nor refreshes the preview.
		/// </summary>
		private bool m_bLoaded = true;
		/// <summary>
		/// Static, so it is shared by every editor instance. It holds the size recorded when OK was
		/// last clicked and stays Empty until then, and later editors open at that size.
		/// </summary>
		private static Size g_Size = Size.Empty;
		#endregion Variables

		#region Constructor
		public ASCIIIntervalEditor() {
			InitializeComponent();
		}

		public ASCIIIntervalEditor(ASCIIInterval interval) {
			m_bLoaded = false;
			// Save
			m_Interval = interval;
			// Suspend
			this.SuspendLayout();

			// Initialize standard layout
			InitializeComponent();

			// The cell is bound to the interval and to its Interval property before UpdateData is
			// called, so the update works on this interval.
			m_Cell.ParentObject = m_Interval;
			m_Cell.IntervalProperty = PropertyName.Interval;
			m_Cell.UpdateData(false, null);

			// The tool strip and the field list are linked, and the form is made the tools'
			// parent, before the field list receives the interval.
			m_instructions.ItemTools = m_instructionsTools;

			m_instructionsTools.ToolsParent = this;
			m_instructions.SetObject(m_Interval);

			m_Root.Text = m_Interval.FullRootPath;
			m_FileMask.Text = m_Interval.FileMask;
			m_nHeaderLines.Value = m_Interval.HeaderLines;

			ASCIIIntervalFormat format = m_Interval.Format;

			// Initialize control contents
			m_cboDateType.Fill();
			// This runs while m_bLoaded is false. The SelectionChangeCommitted handlers run only
			// on user action, so setting values here does not write back to the interval either.
			m_cboDateType.Value(format.DateType, format.DateSeparator);

			// Initialize control contents
			m_cboDateTimeType.Fill ();
			m_cboDateTimeType.Value = format.DateTimeType;

			// Initialize control contents
			m_cboTimeType.Fill();
			m_cboTimeType.Value (format.TimeType, format.TimeSeparator);

			// Initialize control contents
			m_cboHeaderSeparator.Fill ();
			m_cboHeaderSeparator.Value = format.FieldSeparator;

			m_cboDecimals.Fill ();
			m_cboDecimals.Value = format.DecimalType;

			// Add scale items
			m_cboVScale.Items.Add (Resources.s_Label_0001);
			m_cboVScale.Items.Add (Resources.s_Label_1000);
			m_cboVScale.Items.Add (Resources.s_Label_1000000);
			m_cboVScale.Items.Add (Resources.s_Label_1000000000);
			m_cboVScale.Items.Add (Resources.s_Label_Custom);

			// Truncates the scale to an integer and selects the first item whose text starts with
			// that string. For example, 1000.0 gives "1000". A fractional scale such as 0.5 gives
			// "0", and if no item matches, FindString returns -1 and the selection is cleared.
			string sVScale = ((int) format.VolumeScale).ToString();
			m_cboVScale.SelectedIndex = m_cboVScale.FindString(sVScale);

			m_Reference.Interval = m_Interval;

			// Resume
			this.ResumeLayout (false);
			this.PerformLayout();
			// Finished loading
			m_bLoaded = true;
			// Do resize
			if (!g_Size.IsEmpty && Size != g_Size) {
				Size = g_Size;
			}
		}
		#endregion Constructor

		#region Show
		/// <summary>
		/// Show the editor for an interval as a dialog.
		/// </summary>
		public static bool Edit(Control parent, ASCIIInterval interval, IPluginForm form) {
			// Returns true only when the dialog closes with OK. In that case the plugin form, if
			// one is given, is also told to refresh its data.
			bool bResult = false;
			DialogResult dr = DialogResult.Abort;
			PSSDK.EnterForm();
			try {
				ASCIIIntervalEditor editor = new ASCIIIntervalEditor(interval);
				dr = PSSDK.ShowDialog(editor, parent);
				if (dr == DialogResult.OK) {
					if (form != null) {
						form.UpdateData(true);
					}
					bResult = true;
				}
			}
			finally {
				// Runs even if building or showing the editor throws, so every EnterForm is
				// matched by a LeaveForm and the parent is repainted.
				PSSDK.LeaveForm();
				parent.Update();
			}
			return bResult;
		}
		#endregion Show

		#region Form events

		private void m_Cancel_Click (object sender, EventArgs e) {
			// Use this as a page exchange
			m_Cancel.Focus();
		}

		private void m_OK_Click (object sender, EventArgs e) {
			// The size is recorded only on OK, so a resize made before Cancel is not remembered.
			g_Size = Size;
			// Use this as a page exchange
			m_OK.Focus();
		}

		private void m_Root_TextChanged (object sender, EventArgs e) {
			if (m_bLoaded) {
				this.m_Interval.RootPath = m_Root.Text;
				UpdateFormData ();
			}
		}

		private void m_Root_Browse (object sender, EventArgs e) {
			try {
				FolderBrowserDialog dlg = new FolderBrowserDialog();

				// The browser starts at the full root path. Setting m_Root.Text afterwards fires
				// m_Root_TextChanged, which assigns the displayed full path back to RootPath and
				// refreshes the preview.
				dlg.SelectedPath = this.m_Interval.FullRootPath;
				dlg.Description = Resources.sSelectRootPath;

				DialogResult dr = dlg.ShowDialog();

				if (dr == DialogResult.OK) {
					this.m_Interval.RootPath = dlg.SelectedPath;
					m_Root.Text = m_Interval.FullRootPath;
				}
			}
			catch (Exception ex) {
				// Any failure in the browse dialog is shown to the user instead of propagating out
				// of the click handler.
				PSSDK.ShowError(ex);
			}
		}

		private void m_FileMask_TextChanged (object sender, EventArgs e) {
			if (m_bLoaded) {
				this.m_Interval.FileMask = m_FileMask.Text;
				UpdateFormData ();
			}
		}

		private void m_nHeaderLines_ValueChanged (object sender, EventArgs e) {
			if (m_bLoaded) {
				// The control's Maximum is 20 and its minimum is left at the default, so the value
				// always fits in a UInt32.
				this.m_Interval.HeaderLines = decimal.ToUInt32 (m_nHeaderLines.Value);
				UpdateFormData ();
			}
		}

		private void m_cboDateType_SelectionChangeCommitted (object sender, EventArgs e) {
			var format = m_Interval.Format;

			ASCIIDateType dateType = m_cboDateType.DateType;
			ASCIIDateSeparator dateSeperator = m_cboDateType.DateSeparator;

			// Only the day-month and month-day four-digit-year types need a separator. If one of
			// them is chosen with None, Slash is forced and the combo box is updated to show it.
			// Every other date type keeps the separator the user picked.
			switch (dateType) {
				case ASCIIDateType.DMYYYY:
				case ASCIIDateType.MDYYYY: {
						if (dateSeperator == ASCIIDateSeparator.None) {
							dateSeperator = ASCIIDateSeparator.Slash;
							m_cboDateType.Value(dateType, dateSeperator);
						}
						break;
					}
			}
			format.DateType = dateType;
			format.DateSeparator = dateSeperator;

			UpdateFormData();
		}

		private void m_cboDateTimeType_SelectionChangeCommitted (object sender, EventArgs e) {
			m_Interval.Format.DateTimeType = m_cboDateTimeType.Value;
			UpdateFormData ();
		}

		private void m_cboDecimals_SelectionChangeCommitted (object sender, EventArgs e) {
			m_Interval.Format.DecimalType = m_cboDecimals.Value;
			UpdateFormData ();
		}

		private void m_cboHeaderSeparator_SelectionChangeCommitted (object sender, EventArgs e) {
			m_Interval.Format.FieldSeparator = m_cboHeaderSeparator.Value;
			UpdateFormData ();
		}

		private void m_cboTimeType_SelectionChangeCommitted (object sender, EventArgs e) {
			m_Interval.Format.TimeType = m_cboTimeType.TimeType;
			m_Interval.Format.TimeSeparator = m_cboTimeType.TimeSeparator;
			UpdateFormData ();
		}

		/// <summary>
		/// Refreshes the preview only after loading has finished. The handlers and the item-tool
		/// commands call it after each change to the interval.
		/// </summary>
		public void UpdateFormData () {
			if (m_bLoaded) {
				this.m_Reference.Update ();
			}
		}

		private void m_cboVScale_SelectionChangeCommitted (object sender, EventArgs e) {
			double dScale = Double.NaN;
			// Parses the item text as a double using the current culture. An item whose text does
			// not parse, such as the custom label, leaves the scale unchanged. The reselection
			// that follows then moves the box back to the item matching the current scale.
			if (Double.TryParse (m_cboVScale.GetItemText (m_cboVScale.SelectedItem), out dScale)) {
				m_Interval.Format.VolumeScale = dScale;
			}
			string sVScale = ((int) m_Interval.Format.VolumeScale).ToString ();
			m_cboVScale.SelectedIndex = m_cboVScale.FindString (sVScale);

			UpdateFormData();
		}

		private void m_Help_Click(object sender, EventArgs e)
		{
            PSSDK.ShowHelp(null, 2206);
		}

		/// <summary>
		/// Occurs when the cell value has changed.
		/// </summary>
		public void CellChanged(Cell cell, CellChangeStyle change) {
			try {
				// Only a change style of zero is handled, and any other style is reported as an
				// error. The preview is refreshed whenever the style is zero, even if the cell did
				// not match and an error was shown.
				if (change != 0) {
					throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
				}
				if (cell == m_Cell.IntervalCell) {
					m_Cell.UpdateData (true, null);
				}
				else {
					throw new PSSDKException (PSSDKExceptionCode.InvalidCellLink);
				}
			}
			catch (Exception ex) {
				PSSDK.ShowError(ex);
			}
			if (change == 0) {
				UpdateFormData();
			}
		}


		/// <summary>
		/// Get the parent window for the cell.
		/// </summary>
		public Control CellParentControl (Cell cell) {
			return this;
		}

		/// <summary>
		/// Get the drop style for the cell.
		/// </summary>
		public CellDropStyle CellDropDownStyle (Cell cell) {
			return CellDropStyle.None;
		}

		/// <summary>
		/// Get the font for the cell.
		/// </summary>
		public Font CellFont (Cell cell, bool bBold) {
			FontType  type = (bBold ? FontType.Bold : FontType.Normal);
			return 	PSSDK.GetFont (type);
		}

		/// <summary>
		/// Return if a cell has an associated link (otherwise the cell is created with only a default link).
		/// </summary>
		public IDataLink CellSelfLink (Cell cell) {
			// Null means the cell has no link of its own.
			return null;
		}

		/// <summary>
		/// Copy content of the cell to a link.
		/// </summary>
		public void CopyCell (Cell cell) {
			throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
		}

		/// <summary>
		/// Edit content of the cell in a separate window.
		/// </summary>
		public bool EditCell (Cell cell) {
			throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
		}

		/// <summary>
		/// Get the enable setting for the cell.
		/// </summary>
		public bool IsCellEnabled (Cell cell) {
			return Enabled;
		}

		/// <summary>
		/// Convert cell content from string to value.
		/// </summary>
		public void ParseCell (Cell cell) {
			throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
		}

		/// <summary>
		/// Paste cell content from a link.
		/// </summary>
		public void PasteCell (Cell cell) {
			throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
		}

		/// <summary>
		/// Pick content of the cell from a link.
		/// </summary>
		public void PickCell (Cell cell) {
			throw new PSSDKException (PSSDKExceptionCode.NotImplemented);
		}
		#endregion Form events

		#region ItemToolsParent members
		public bool CanCopyItem(object sender)
		{
			// Each item-tool request is forwarded to the field list with the form, not the
			// original sender, passed as the sender.
			return m_instructions.CanCopyItem(this);
		}

		public bool CanPasteItem(object sender)
		{
			return m_instructions.CanPasteItem(this);
		}

		public void OnCopyItem(object sender)
		{
			m_instructions.OnCopyItem(this);
		}

		public void OnPasteItem(object sender)
		{
			m_instructions.OnPasteItem(this);
			// Paste, delete, insert and move all change the interval's fields, so the preview is
			// refreshed after each one.
			UpdateFormData();
		}
		/// <summary>
		/// This is the object handed to the field list by SetObject in the constructor, which is
		/// the edited interval.
		/// </summary>
		public object ItemParent { get { return m_instructions.Object; } }

		public void OnDeleteItem(object sender)
		{
			m_instructions.OnDeleteItem(this);
			UpdateFormData();
		}

		public void OnInsertItem(object sender)
		{
			m_instructions.OnInsertItem(this);
			UpdateFormData();
		}

		public void OnMoveItemDown(object sender)
		{
			m_instructions.OnMoveItemDown(this);
			UpdateFormData();
		}

		public void OnMoveItemUp(object sender)
		{
			m_instructions.OnMoveItemUp(this);
			UpdateFormData();
		}

		public virtual void ChangeObject(object o)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
		}

		public virtual void UpdateObject(object o)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
		}

		public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
		}

		public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
		}
		#endregion ItemToolsParent members

		#region Windows Form Designer generated code
		private IContainer components = null;
		private IntervalCellControl m_Cell;
		private Label m_lblInterval;
		private Label m_lblRoot;
		private TextBox m_Root;
		private Button m_RootBrowse;
		private Button m_Help;
		private Button m_Cancel;
		private Button m_OK;
		private Label m_lblFileMask;
		private TextBox m_FileMask;
		private Label m_lblHeaderLines;
		private NumericUpDown m_nHeaderLines;
		private Label m_lblInstructions;
		private ItemTools m_instructionsTools;
		private A.FieldList m_instructions;
		private Label m_lblReference;
		private ASCIIReferenceGrid m_Reference;
		private Label m_lblDateTimeType;
		private A.DateTimeTypeComboBox m_cboDateTimeType;
		private Label m_lblDateType;
		private ASCIIDateTypeComboBox m_cboDateType;
		private Label m_lblTimeType;
		private ASCIITimeTypeComboBox m_cboTimeType;
		private Label m_lblHeaderSeparator;
		private A.FieldSeparatorComboBox m_cboHeaderSeparator;
		private Label m_lblDecimals;
		private A.DecimalTypeComboBox m_cboDecimals;
		private Label m_lblVScale;
		private ComboBox m_cboVScale;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires their events. The header-line box is capped at 20. The
		/// volume-scale combo box is sorted and, unlike the other combo boxes, is not a
		/// DropDownList. OK and Cancel are the accept and cancel buttons, so the DialogResult each
		/// sets closes the dialog.
		/// </summary>
		private void InitializeComponent() {
			this.m_Cell = new IntervalCellControl();
			this.m_lblInterval = new Label();
			this.m_lblRoot = new Label();
			this.m_Root = new TextBox();
			this.m_RootBrowse = new Button();
			this.m_Help = new Button();
			this.m_Cancel = new Button();
			this.m_OK = new Button();
			this.m_lblFileMask = new Label();
			this.m_FileMask = new TextBox();
			this.m_lblHeaderLines = new Label();
			this.m_nHeaderLines = new NumericUpDown();
			this.m_lblInstructions = new Label();
			this.m_instructionsTools = new ItemTools();
			this.m_instructions = new A.FieldList();
			this.m_lblReference = new Label();
			this.m_Reference = new ASCIIReferenceGrid();
			this.m_lblDateTimeType = new Label();
			this.m_cboDateTimeType = new A.DateTimeTypeComboBox();
			this.m_lblDateType = new Label();
			this.m_cboDateType = new ASCIIDateTypeComboBox();
			this.m_lblTimeType = new Label();
			this.m_cboTimeType = new ASCIITimeTypeComboBox();
			this.m_lblHeaderSeparator = new Label();
			this.m_cboHeaderSeparator = new A.FieldSeparatorComboBox();
			this.m_lblDecimals = new Label();
			this.m_cboDecimals = new A.DecimalTypeComboBox();
			this.m_lblVScale = new Label();
			this.m_cboVScale = new ComboBox();
			((ISupportInitialize)(this.m_nHeaderLines)).BeginInit();
			this.SuspendLayout();
			//
			// m_Cell
			//
			this.m_Cell.BackColor = SystemColors.Window;
			this.m_Cell.DefaultLinkOnly = false;
			this.m_Cell.ForeColor = SystemColors.WindowText;
			this.m_Cell.Location = new Point(76, 12);
			this.m_Cell.Name = "m_Cell";
			this.m_Cell.NoLinks = true;
			this.m_Cell.Size = new Size(155, 23);
			this.m_Cell.TabIndex = 1;
			//
			// m_lblInterval
			//
			this.m_lblInterval.AutoSize = true;
			this.m_lblInterval.Location = new Point(9, 16);
			this.m_lblInterval.Name = "m_lblInterval";
			this.m_lblInterval.Size = new Size(45, 13);
			this.m_lblInterval.TabIndex = 0;
			this.m_lblInterval.Text = "Interval:";
			//
			// m_lblRoot
			//
			this.m_lblRoot.AutoSize = true;
			this.m_lblRoot.Location = new Point(9, 44);
			this.m_lblRoot.Name = "m_lblRoot";
			this.m_lblRoot.Size = new Size(58, 13);
			this.m_lblRoot.TabIndex = 2;
			this.m_lblRoot.Text = "Root path:";
			//
			// m_Root
			//
			this.m_Root.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_Root.Location = new Point(76, 41);
			this.m_Root.Name = "m_Root";
			this.m_Root.Size = new Size(227, 20);
			this.m_Root.TabIndex = 3;
			this.m_Root.TextChanged += new EventHandler(this.m_Root_TextChanged);
			//
			// m_RootBrowse
			//
			this.m_RootBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_RootBrowse.Location = new Point(305, 40);
			this.m_RootBrowse.Margin = new Padding(0);
			this.m_RootBrowse.Name = "m_RootBrowse";
			this.m_RootBrowse.Size = new Size(26, 22);
			this.m_RootBrowse.TabIndex = 4;
			this.m_RootBrowse.Text = "...";
			this.m_RootBrowse.UseVisualStyleBackColor = true;
			this.m_RootBrowse.Click += new EventHandler(this.m_Root_Browse);
			//
			// m_Help
			//
			this.m_Help.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_Help.Location = new Point(352, 69);
			this.m_Help.Name = "m_Help";
			this.m_Help.Size = new Size(75, 23);
			this.m_Help.TabIndex = 28;
			this.m_Help.Text = "Help";
			this.m_Help.UseVisualStyleBackColor = true;
			this.m_Help.Click += new EventHandler(this.m_Help_Click);
			//
			// m_Cancel
			//
			this.m_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_Cancel.DialogResult = DialogResult.Cancel;
			this.m_Cancel.Location = new Point(352, 40);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new Size(75, 23);
			this.m_Cancel.TabIndex = 27;
			this.m_Cancel.Text = "Cancel";
			this.m_Cancel.UseVisualStyleBackColor = true;
			this.m_Cancel.Click += new EventHandler(this.m_Cancel_Click);
			//
			// m_OK
			//
			this.m_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_OK.DialogResult = DialogResult.OK;
			this.m_OK.Location = new Point(352, 11);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new Size(75, 23);
			this.m_OK.TabIndex = 26;
			this.m_OK.Text = "OK";
			this.m_OK.UseVisualStyleBackColor = true;
			this.m_OK.Click += new EventHandler(this.m_OK_Click);
			//
			// m_lblFileMask
			//
			this.m_lblFileMask.AutoSize = true;
			this.m_lblFileMask.Location = new Point(9, 70);
			this.m_lblFileMask.Name = "m_lblFileMask";
			this.m_lblFileMask.Size = new Size(55, 13);
			this.m_lblFileMask.TabIndex = 5;
			this.m_lblFileMask.Text = "File mask:";
			//
			// m_FileMask
			//
			this.m_FileMask.Location = new Point(76, 67);
			this.m_FileMask.Name = "m_FileMask";
			this.m_FileMask.Size = new Size(100, 20);
			this.m_FileMask.TabIndex = 6;
			this.m_FileMask.TextChanged += new EventHandler(this.m_FileMask_TextChanged);
			//
			// m_lblHeaderLines
			//
			this.m_lblHeaderLines.AutoSize = true;
			this.m_lblHeaderLines.Location = new Point(188, 70);
			this.m_lblHeaderLines.Name = "m_lblHeaderLines";
			this.m_lblHeaderLines.Size = new Size(92, 13);
			this.m_lblHeaderLines.TabIndex = 7;
			this.m_lblHeaderLines.Text = "Header lines:";
			//
			// m_nHeaderLines
			//
			this.m_nHeaderLines.Location = new Point(286, 67);
			this.m_nHeaderLines.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.m_nHeaderLines.Name = "m_nHeaderLines";
			this.m_nHeaderLines.Size = new Size(45, 20);
			this.m_nHeaderLines.TabIndex = 8;
			this.m_nHeaderLines.ValueChanged += new EventHandler(this.m_nHeaderLines_ValueChanged);
			//
			// m_lblInstructions
			//
			this.m_lblInstructions.AutoSize = true;
			this.m_lblInstructions.Location = new Point(9, 106);
			this.m_lblInstructions.Name = "m_lblInstructions";
			this.m_lblInstructions.Size = new Size(37, 13);
			this.m_lblInstructions.TabIndex = 9;
			this.m_lblInstructions.Text = "Fields:";
			//
			// m_instructionsTools
			//
			this.m_instructionsTools.BackColor = SystemColors.Control;
			this.m_instructionsTools.Dock = DockStyle.None;
			this.m_instructionsTools.GripMargin = new Padding(0);
			this.m_instructionsTools.GripStyle = ToolStripGripStyle.Hidden;
			this.m_instructionsTools.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.m_instructionsTools.Location = new Point(51, 98);
			this.m_instructionsTools.Name = "m_instructionsTools";
			this.m_instructionsTools.TabIndex = 10;
			//
			// m_instructions
			//
			this.m_instructions.AutoScrollMinSize = new Size(0, 19);
			this.m_instructions.BorderStyle = BorderStyle.Fixed3D;
			this.m_instructions.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
			this.m_instructions.Location = new Point(11, 122);
			this.m_instructions.Name = "m_instructions";
			this.m_instructions.ShowSelection = true;
			this.m_instructions.Size = new Size(200, 187);
			this.m_instructions.TabIndex = 11;
			//
			// m_lblReference
			//
			this.m_lblReference.AutoSize = true;
			this.m_lblReference.Location = new Point(9, 321);
			this.m_lblReference.Name = "m_lblReference";
			this.m_lblReference.Size = new Size(48, 13);
			this.m_lblReference.TabIndex = 24;
			this.m_lblReference.Text = "Preview:";
			//
			// m_Reference
			//
			this.m_Reference.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_Reference.AutoScrollMinSize = new Size(0, 19);
			this.m_Reference.BorderStyle = BorderStyle.Fixed3D;
			this.m_Reference.Font = new Font(FontFamily.GenericSansSerif, 8.25F);
			this.m_Reference.Location = new Point(11, 337);
			this.m_Reference.Name = "m_Reference";
			this.m_Reference.NoAdjust = true;
			this.m_Reference.Size = new Size(415, 115);
			this.m_Reference.TabIndex = 25;
			//
			// m_lblDateTimeType
			//
			this.m_lblDateTimeType.AutoSize = true;
			this.m_lblDateTimeType.Location = new Point(225, 125);
			this.m_lblDateTimeType.Name = "m_lblDateTimeType";
			this.m_lblDateTimeType.Size = new Size(96, 13);
			this.m_lblDateTimeType.TabIndex = 12;
			this.m_lblDateTimeType.Text = "Date/time format:";
			//
			// m_cboDateTimeType
			//
			this.m_cboDateTimeType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboDateTimeType.FormattingEnabled = true;
			this.m_cboDateTimeType.Location = new Point(326, 122);
			this.m_cboDateTimeType.Name = "m_cboDateTimeType";
			this.m_cboDateTimeType.Size = new Size(100, 21);
			this.m_cboDateTimeType.TabIndex = 13;
			this.m_cboDateTimeType.SelectionChangeCommitted += new EventHandler(this.m_cboDateTimeType_SelectionChangeCommitted);
			//
			// m_lblDateType
			//
			this.m_lblDateType.AutoSize = true;
			this.m_lblDateType.Location = new Point(225, 152);
			this.m_lblDateType.Name = "m_lblDateType";
			this.m_lblDateType.Size = new Size(68, 13);
			this.m_lblDateType.TabIndex = 14;
			this.m_lblDateType.Text = "Date format:";
			//
			// m_cboDateType
			//
			this.m_cboDateType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboDateType.FormattingEnabled = true;
			this.m_cboDateType.Location = new Point(326, 149);
			this.m_cboDateType.Name = "m_cboDateType";
			this.m_cboDateType.Size = new Size(100, 21);
			this.m_cboDateType.TabIndex = 15;
			this.m_cboDateType.SelectionChangeCommitted += new EventHandler(this.m_cboDateType_SelectionChangeCommitted);
			//
			// m_lblTimeType
			//
			this.m_lblTimeType.AutoSize = true;
			this.m_lblTimeType.Location = new Point(225, 179);
			this.m_lblTimeType.Name = "m_lblTimeType";
			this.m_lblTimeType.Size = new Size(68, 13);
			this.m_lblTimeType.TabIndex = 16;
			this.m_lblTimeType.Text = "Time format:";
			//
			// m_cboTimeType
			//
			this.m_cboTimeType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboTimeType.FormattingEnabled = true;
			this.m_cboTimeType.Location = new Point(326, 176);
			this.m_cboTimeType.Name = "m_cboTimeType";
			this.m_cboTimeType.Size = new Size(100, 21);
			this.m_cboTimeType.TabIndex = 17;
			this.m_cboTimeType.SelectionChangeCommitted += new EventHandler(this.m_cboTimeType_SelectionChangeCommitted);
			//
			// m_lblHeaderSeparator
			//
			this.m_lblHeaderSeparator.AutoSize = true;
			this.m_lblHeaderSeparator.Location = new Point(225, 206);
			this.m_lblHeaderSeparator.Name = "m_lblHeaderSeparator";
			this.m_lblHeaderSeparator.Size = new Size(81, 13);
			this.m_lblHeaderSeparator.TabIndex = 18;
			this.m_lblHeaderSeparator.Text = "Field separator:";
			//
			// m_cboHeaderSeparator
			//
			this.m_cboHeaderSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboHeaderSeparator.FormattingEnabled = true;
			this.m_cboHeaderSeparator.Location = new Point(326, 203);
			this.m_cboHeaderSeparator.Name = "m_cboHeaderSeparator";
			this.m_cboHeaderSeparator.Size = new Size(100, 21);
			this.m_cboHeaderSeparator.TabIndex = 19;
			this.m_cboHeaderSeparator.SelectionChangeCommitted += new EventHandler(this.m_cboHeaderSeparator_SelectionChangeCommitted);
			//
			// m_lblDecimals
			//
			this.m_lblDecimals.AutoSize = true;
			this.m_lblDecimals.Location = new Point(225, 233);
			this.m_lblDecimals.Name = "m_lblDecimals";
			this.m_lblDecimals.Size = new Size(75, 13);
			this.m_lblDecimals.TabIndex = 20;
			this.m_lblDecimals.Text = "Decimal point:";
			//
			// m_cboDecimals
			//
			this.m_cboDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboDecimals.FormattingEnabled = true;
			this.m_cboDecimals.Location = new Point(326, 230);
			this.m_cboDecimals.Name = "m_cboDecimals";
			this.m_cboDecimals.Size = new Size(100, 21);
			this.m_cboDecimals.TabIndex = 21;
			this.m_cboDecimals.SelectionChangeCommitted += new EventHandler(this.m_cboDecimals_SelectionChangeCommitted);
			//
			// m_lblVScale
			//
			this.m_lblVScale.AutoSize = true;
			this.m_lblVScale.Location = new Point(225, 260);
			this.m_lblVScale.Name = "m_lblVScale";
			this.m_lblVScale.Size = new Size(75, 13);
			this.m_lblVScale.TabIndex = 22;
			this.m_lblVScale.Text = "Volume scale:";
			//
			// m_cboVScale
			//
			this.m_cboVScale.FormattingEnabled = true;
			this.m_cboVScale.Location = new Point(326, 257);
			this.m_cboVScale.Name = "m_cboVScale";
			this.m_cboVScale.Size = new Size(100, 21);
			this.m_cboVScale.Sorted = true;
			this.m_cboVScale.TabIndex = 23;
			this.m_cboVScale.SelectionChangeCommitted += new EventHandler(this.m_cboVScale_SelectionChangeCommitted);
			//
			// ASCIIIntervalEditor
			//
			this.AcceptButton = this.m_OK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.m_Cancel;
			this.ClientSize = new Size(437, 466);
			this.Controls.Add(this.m_cboVScale);
			this.Controls.Add(this.m_lblVScale);
			this.Controls.Add(this.m_cboDecimals);
			this.Controls.Add(this.m_lblDecimals);
			this.Controls.Add(this.m_cboHeaderSeparator);
			this.Controls.Add(this.m_lblHeaderSeparator);
			this.Controls.Add(this.m_cboTimeType);
			this.Controls.Add(this.m_lblTimeType);
			this.Controls.Add(this.m_cboDateType);
			this.Controls.Add(this.m_lblDateType);
			this.Controls.Add(this.m_cboDateTimeType);
			this.Controls.Add(this.m_lblDateTimeType);
			this.Controls.Add(this.m_Reference);
			this.Controls.Add(this.m_lblReference);
			this.Controls.Add(this.m_instructions);
			this.Controls.Add(this.m_instructionsTools);
			this.Controls.Add(this.m_lblInstructions);
			this.Controls.Add(this.m_nHeaderLines);
			this.Controls.Add(this.m_lblHeaderLines);
			this.Controls.Add(this.m_FileMask);
			this.Controls.Add(this.m_lblFileMask);
			this.Controls.Add(this.m_Help);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_RootBrowse);
			this.Controls.Add(this.m_Root);
			this.Controls.Add(this.m_lblRoot);
			this.Controls.Add(this.m_lblInterval);
			this.Controls.Add(this.m_Cell);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(445, 500);
			this.Name = "ASCIIIntervalEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "ASCII Interval";
			((ISupportInitialize)(this.m_nHeaderLines)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
}
