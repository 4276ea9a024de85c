/*
 * A modal dialog for editing a ChartCellPane, with an overlay-list tab and a settings tab. Edit
 * makes a deep clone of the pane and builds the form around that clone. It copies the clone back
 * into the original only when the dialog closes with OK. The main constructor links the overlay
 * list to its toolstrip, adds the property items, attaches the pane to both tabs and loads its
 * values. It then selects the remembered tab and restores the last accepted size. The static
 * StartPage and Restorator carry the chosen tab and the dialog size from one instance to the next.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Runtime;
using System.Xml.Serialization;
using System.Runtime.ConstrainedExecution;
using Action = System.Action;
using Activator = System.Activator;
using Array = System.Array;
using Assembly = System.Reflection.Assembly;
using BinaryFormatter = System.Runtime.Serialization.Formatters.Binary.BinaryFormatter;
using BitConverter = System.BitConverter;
using Boolean = System.Boolean;
using Byte = System.Byte;
using Char = System.Char;
using CLSCompliantAttribute = System.CLSCompliantAttribute;
using CompressionMode = System.IO.Compression.CompressionMode;
using Console = System.Console;
using CriticalFinalizerObject = System.Runtime.ConstrainedExecution.CriticalFinalizerObject;
using CultureInfo = System.Globalization.CultureInfo;
using DateTime = System.DateTime;
using DebuggerHiddenAttribute = System.Diagnostics.DebuggerHiddenAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DESCryptoServiceProvider = System.Security.Cryptography.DESCryptoServiceProvider;
using Double = System.Double;
using EventArgs = System.EventArgs;
using Exception = System.Exception;
using Font = System.Drawing.Font;
using FormStartPosition = System.Windows.Forms.FormStartPosition;
using Int32 = System.Int32;
using Int64 = System.Int64;
using Monitor = System.Threading.Monitor;
using Nullable = System.Nullable;
using NumberStyles = System.Globalization.NumberStyles;
using OnDeserializingAttribute = System.Runtime.Serialization.OnDeserializingAttribute;
using Path = System.IO.Path;
using Regex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;
using SecurityPermission = System.Security.Permissions.SecurityPermission;
using SecurityPermissionAttribute = System.Security.Permissions.SecurityPermissionAttribute;
using Single = System.Single;
using Size = System.Drawing.Size;
using Stream = System.IO.Stream;
using String = System.String;
using StringBuilder = System.Text.StringBuilder;
using Thread = System.Threading.Thread;
using UInt16 = System.UInt16;
using Version = System.Version;
using XmlIgnoreAttribute = System.Xml.Serialization.XmlIgnoreAttribute;
using CydaRo.SDK;
using CydaRo.SDK.Links;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

using GALNENIA.Cells.Charts.Chart;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// Summary description for ChartDialog.	
	/// </summary>
	public class ChartDialogForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button helpButton;
		private ItemTools emitterTools;
		private OverlayList chartItemList;
		private ChartSettingsControl tabSettings;
		private TabControl pageTabControl;
		/// <summary>
		/// Shared by every instance: OnTabPageIndexChanged writes it on each tab switch, and a new
		/// form reads it through CurrentStartPage to pick its opening tab.
		/// </summary>
		private static PageControls StartPage = PageControls.ColorsPage;
		private TabPage itemsTabPage;
		private TabPage chartsTabPage;
		/// <summary>
		/// Only builds the controls; no settings object is attached and no data is loaded.
		/// </summary>
		public ChartDialogForm()
		{
			this.SuspendLayout();
			InitializeComponent();
			this.ResumeLayout(true);
		}

		/// <summary>
		/// The size of the last dialog accepted with OK; while it is still Empty, the designer size
		/// is kept.
		/// </summary>
		static Size Restorator = Size.Empty;
		public ChartDialogForm(ChartCellPane fcc)
		{
			this.SuspendLayout();

			InitializeComponent();

			itemsTabPage.Text = PropertyCaption.Overlays;
			// The list and the toolstrip reference each other, so both assignments are needed
			// before items are edited.
			chartItemList.ItemTools = emitterTools;
			emitterTools.ToolsParent = chartItemList;

			// Must run before UpdateData, because EnableControls, which UpdateData calls, enables
			// property item 0, and that item is created here.
			tabSettings.AddControlItems();

			chartsTabPage.Text = PropertyCaption.Settings;

			// Throws InvalidParameter on null before anything is loaded, and hands the pane to the
			// overlay list and to the settings control.
			SettingsObject = fcc;

			// false loads values from the pane into the controls; okButton_Click passes true to
			// save them back.
			UpdateData(false);

			CurrentPage = CurrentStartPage;
			
			this.ResumeLayout(false);
			PerformLayout();

			// Applied after layout resumes so the anchored controls follow the restored size.
			if (!Restorator.IsEmpty && Size != Restorator)
				Size = Restorator;
		}


		#region Cell control members

		/// <summary>
		/// Both branches throw NotSupported, and the catch shows it as an error, so the call
		/// changes nothing and never propagates.
		/// </summary>
		public void SetCell(Cell cell, CellChangeStyle changes)
		{
			try
			{
				if (changes != CellChangeStyle.None)
				{
					throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
				}
				throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
		}

		public System.Windows.Forms.Control GetControl(Cell cell)
		{
			return this;
		}
		
		public CellDropStyle GetDropStyle(Cell cell)
		{
			return CellDropStyle.None;			
		}
		
		/// <summary>
		/// Printing uses the Normal font; on screen the Label font is used.
		/// </summary>
		public Font GetFont(Cell cell, bool printing)
		{
			FontType fontType = (printing) ? FontType.Normal : FontType.Label;
			return PSSDK.GetFont(fontType);	
		}
		
		/// <summary>
		/// Returns null while no pane is attached.
		/// </summary>
		public IDataLink GetLink(Cell cell)
		{
			if (SettingsObject != null)
				return SettingsObject.SelfDataLink;
			else
				return null;
		}


		public void HideControl(Cell cell)
		{
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
		}
		
		public bool IsControlModified(Cell cell)
		{
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
		}
			
		public bool IsEnabled(Cell cell)
		{
			return Enabled;
		}
		
		public void PerformDelete(Cell cell)
		{
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
		}
		
		public void PerformCopy(Cell cell)
		{
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
		}

		public void PerformPaste(Cell cell)
		{
			throw new CydaRo.SDK.PSSDKException(CydaRo.SDK.PSSDKExceptionCode.NotSupported);
		}
		
		#endregion

		/// <summary>
		/// Converts between the enum and the tab index, so PageControls values must match the tab
		/// order (0 items, 1 settings).
		/// </summary>
		internal PageControls CurrentPage
		{
			get { return (PageControls)pageTabControl.SelectedIndex; }
			set { pageTabControl.SelectedIndex = (int)value; }
		}
		
		internal static PageControls CurrentStartPage
		{
			get { return StartPage;	}
			set	{ StartPage = value; }
		}
		
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ChartCellPane SettingsObject
		{
			get 
			{
				return tabSettings.OH;
			}
			// Rejects null, then gives the same pane to the overlay list and to the settings
			// control so both edit one object.
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				}
				chartItemList.SetObject(value);
				tabSettings.OH = value;
			}
		}
		

		/// <summary>
		/// Because only the clone is edited, Cancel or an exception leaves the original settings
		/// untouched; the method returns true only when OK copies the clone back. EnterForm and
		/// LeaveForm always come in pairs, and owner must be non-null because the finally block
		/// calls owner.Update.
		/// </summary>
		public static bool Edit(Control owner, ChartCellPane settings)
		{
			bool retValue = false;
			PSSDK.EnterForm();
			try
			{
				ChartCellPane editsettings = settings.Clone(true, true) as ChartCellPane;
				ChartDialogForm form = new ChartDialogForm(editsettings);

				DialogResult result = PSSDK.ShowDialog(form, owner);
				if (result == DialogResult.OK)
				{
					settings.Copy(editsettings, true, true);
					retValue = true;
				}
			}
			catch(Exception ex)
			{
				PSSDK.ShowError(ex);
			}
			finally
			{
				PSSDK.LeaveForm();
				owner.Update();
			}
			return retValue;
		}

		public void EnableControls()
		{
			tabSettings.EnableControls();
		}

		void helpButton_Click(object sender, System.EventArgs e)
		{
			PSSDK.ShowHelp(null, 1882);
		}

		/// <summary>
		/// okButton carries DialogResult.OK, so the form closes after this handler unless a failed
		/// save resets the result to None, which keeps the dialog open with the error shown; the
		/// size is remembered only when the save succeeds.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				UpdateData(true);
				okButton.Focus();
				Restorator = Size;
			}
			catch(Exception ex)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				PSSDK.ShowError(ex);
			}
		}

		private void OnTabPageIndexChanged(object sender, EventArgs e)
		{
			StartPage = (PageControls)pageTabControl.SelectedIndex;
		}

		#region UpdateData


		/// <summary>
		/// true saves the controls into the pane and validates, throwing on bad input; false loads
		/// the controls from the pane. Either way, the enabled state is refreshed afterwards.
		/// </summary>
		public void UpdateData(bool SaveAndValidate)
		{
			tabSettings.UpdateData(SaveAndValidate);
	
			EnableControls();
		}


		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		#endregion

		#region component designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pageTabControl = new System.Windows.Forms.TabControl();
			this.itemsTabPage = new System.Windows.Forms.TabPage();
			this.chartItemList = new CydaRo.SDK.Plugins.OverlayList();
			this.emitterTools = new CydaRo.SDK.Controls.ItemTools();
			this.chartsTabPage = new System.Windows.Forms.TabPage();
			this.tabSettings = new ChartSettingsControl();
			this.helpButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.pageTabControl.SuspendLayout();
			this.itemsTabPage.SuspendLayout();
			this.chartsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// pageTabControl
			// 
			this.pageTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pageTabControl.Controls.Add(this.itemsTabPage);
			this.pageTabControl.Controls.Add(this.chartsTabPage);
			this.pageTabControl.Location = new System.Drawing.Point(10, 13);
			this.pageTabControl.Margin = new Padding(0);
			this.pageTabControl.MinimumSize = new System.Drawing.Size(278, 101);
			this.pageTabControl.Name = "pageTabControl";
			this.pageTabControl.Padding = new System.Drawing.Point(0, 0);
			this.pageTabControl.SelectedIndex = 0;
			this.pageTabControl.Size = new System.Drawing.Size(378, 291);
			this.pageTabControl.TabIndex = 0;
			this.pageTabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabPageIndexChanged);
			// 
			// itemsTabPage
			// 
			this.itemsTabPage.BackColor = System.Drawing.Color.Transparent;
			this.itemsTabPage.Controls.Add(this.chartItemList);
			this.itemsTabPage.Controls.Add(this.emitterTools);
			this.itemsTabPage.Location = new System.Drawing.Point(4, 22);
			this.itemsTabPage.Name = "itemsTabPage";
			this.itemsTabPage.Size = new System.Drawing.Size(370, 265);
			this.itemsTabPage.Padding = new Padding(0, 2, 1, 2);
			this.itemsTabPage.TabIndex = 1;
			this.itemsTabPage.Text = "Items";
			// 
			// chartItemList
			// 
			this.chartItemList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.chartItemList.AutoScrollMinSize = new System.Drawing.Size(0, 19);
			this.chartItemList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.chartItemList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.chartItemList.Location = new System.Drawing.Point(0, 26);
			this.chartItemList.Name = "chartItemList";
			this.chartItemList.ShowSelection = true;
			this.chartItemList.Size = new System.Drawing.Size(371, 239);
			this.chartItemList.TabIndex = 1;
			// 
			// emitterTools
			// 
			this.emitterTools.Dock = System.Windows.Forms.DockStyle.None;
			this.emitterTools.GripMargin = new Padding(0);
			this.emitterTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.emitterTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.emitterTools.Location = new System.Drawing.Point(0, 2);
			this.emitterTools.Name = "emitterTools";
			this.emitterTools.TabIndex = 0;
			this.emitterTools.TabStop = true;
			// 
			// chartsTabPage
			// 
			this.chartsTabPage.BackColor = System.Drawing.Color.Transparent;
			this.chartsTabPage.Controls.Add(this.tabSettings);
			this.chartsTabPage.Location = new System.Drawing.Point(4, 22);
			this.chartsTabPage.Name = "ChartSettings";
			this.chartsTabPage.Padding = new Padding(0, 2, 1, 2);
			this.chartsTabPage.Size = new System.Drawing.Size(270, 79);
			this.chartsTabPage.TabIndex = 4;
			this.chartsTabPage.Text = "Settings";
			// 
			// tabSettings
			// 
			this.tabSettings.BackColor = SystemColors.Control;
			this.tabSettings.Dock = DockStyle.Fill;
			this.tabSettings.Location = new System.Drawing.Point(0, 2);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Size = new System.Drawing.Size(269, 75);
			this.tabSettings.TabIndex = 0;
			// 
			// helpButton
			// 
			this.helpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.helpButton.Location = new System.Drawing.Point(405, 80);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(75, 23);
			this.helpButton.TabIndex = 8;
			this.helpButton.Text = "&Help";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(405, 41);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(405, 12);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// ChartDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(492, 316);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.pageTabControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 160);
			this.Name = "ChartDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Chart Definition";
			this.pageTabControl.ResumeLayout(false);
			this.itemsTabPage.ResumeLayout(false);
			this.itemsTabPage.PerformLayout();
			this.chartsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion



	}
}
