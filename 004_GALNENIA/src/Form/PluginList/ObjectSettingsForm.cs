using System;
using System.Drawing;
using CydaRo.SDK;
using System.Windows.Forms;
using CydaRo.Client.Objects;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using System.ComponentModel;
using CydaRo.SDK.Controls;
using System.Xml.Serialization;
using GALNENIA.Cells.Basic.SignalItems;
using CydaRo.Cells.Basic;
using A;

namespace GALNENIA.Cells.Basic.ObjectManager
{
	public class ObjectSettingsForm : Form, IObjectEditParent, IObjectUndoParent, IPluginEditParent
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button m_buttonHelp;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOK;
		private CommonCellEditor m_differences;
		private MP m_propertyPage;
		private bool m_bModified;

		private static Size s_lastSize = Size.Empty;

		/*************************************************************************************
		 * Constructors
		 */
		public ObjectSettingsForm() : this(null)
		{
		}

		public ObjectSettingsForm(NamedObject namedObject)
		{
			SuspendLayout();
			InitializeComponent();

			m_propertyPage = new MP(this);
			m_propertyPage.PageStyle = 1;
			m_propertyPage.PageBounds = new Rectangle(9, 193, 434, 108);
			m_differences.ObjectEditorHandler = new ObjectEditorHandler(m_propertyPage);
			m_differences.EditObjectParent = this;
			m_differences.UpdateCommon(namedObject);

			IObjectLibrary library = PSSDK.ObjectLibrary;
			string sTypeName = library.GetObjectTypeName(namedObject.ObjectType);
			Text = string.Format(Resources.sObjectSettingsCaption, sTypeName);

			bool bResize = false;
			Size pageSize = m_propertyPage.PageSize;
			CellParentControlBase itemPage = m_propertyPage.CurrentEditor;
			Size requiredSize = itemPage.UseSize;
			Size newPageSize = pageSize;
			Size formSize = Size;
			Size minSize = MinimumSize;

			if (requiredSize.Height != 0 && requiredSize.Width != 0)
			{
				if (newPageSize.Width < requiredSize.Width)
				{
					newPageSize.Width = requiredSize.Width;
					bResize = true;
				}
				if (newPageSize.Height < requiredSize.Height)
				{
					newPageSize.Height = requiredSize.Height;
					bResize = true;
				}
			}
			else if (newPageSize.Height != 0)
			{
				newPageSize.Height = 0;
				formSize = minSize;
				bResize = true;
			}

			if (bResize)
			{
				formSize += newPageSize - pageSize;
				pageSize = newPageSize;
			}

			// the form must at least hold the page's width and the item page's minimum size
			Size pageMinSize = itemPage.MinimumSize;
			int nMinWidth = Math.Max(pageSize.Width, pageMinSize.Width);
			int nMinHeight = Math.Max(0, pageMinSize.Height);
			minSize.Width = Math.Max(minSize.Width, nMinWidth);
			minSize.Height = Math.Max(minSize.Height, nMinHeight);

			MinimumSize = minSize;
			Size = formSize;
			ResumeLayout(false);
			PerformLayout();

			if (!s_lastSize.IsEmpty)
			{
				bResize = false;
				formSize = Size;
				if (formSize.Width < s_lastSize.Width)
				{
					formSize.Width = s_lastSize.Width;
					bResize = true;
				}
				if (pageSize.Height > 0 && formSize.Height < s_lastSize.Height)
				{
					formSize.Height = s_lastSize.Height;
					bResize = true;
				}
				if (bResize)
				{
					Size = formSize;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_differences = new CommonCellEditor();
			this.SuspendLayout();
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonHelp.Location = new System.Drawing.Point(368, 80);
			this.m_buttonHelp.Name = NQ.A(7042);
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.m_buttonHelp.TabIndex = 4;
			this.m_buttonHelp.Text = NQ.A(7063);
			this.m_buttonHelp.UseVisualStyleBackColor = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.OnHelpClick);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(368, 41);
			this.m_buttonCancel.Name = NQ.A(7078);
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = NQ.A(7103);
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(368, 12);
			this.m_buttonOK.Name = NQ.A(7116);
			this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = NQ.A(7133);
			this.m_buttonOK.UseVisualStyleBackColor = true;
			this.m_buttonOK.Click += new System.EventHandler(this.OnOKClick);
			// 
			// m_differences
			// 
			this.m_differences.Location = new System.Drawing.Point(2, 4);
			this.m_differences.Margin = new System.Windows.Forms.Padding(0);
			this.m_differences.MinimumSize = new System.Drawing.Size(350, 188);
			this.m_differences.Name = NQ.A(6701);
			this.m_differences.Size = new System.Drawing.Size(356, 188);
			this.m_differences.TabIndex = 0;
			// 
			// ObjectSettingsForm
			// 
			this.AcceptButton = this.m_buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(452, 366);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_differences);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(460, 300);
			this.Name = NQ.A(7138);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = NQ.A(7171);
			this.ResumeLayout(false);
		}

		/*************************************************************************************
		 * Methods
		 */
		public static bool EditObject(Control parent, NamedObject namedObject)
		{
			PSSDK.EnterForm();
			try
			{
				ObjectSettingsForm form = new ObjectSettingsForm(namedObject);
				DialogResult result = PSSDK.ShowDialog(form, parent);
				if (result == DialogResult.OK && form.m_bModified)
				{
					return true;
				}
			}
			finally
			{
				PSSDK.LeaveForm();
				parent.Update();
			}
			return false;
		}

		/*************************************************************************************
		 * IObjectEditParent Implementation
		 */
		#region IObjectEditParent Members
		public void FinishObjectUndo(IUndo undo, bool bCommit, bool bRestore, bool bApplyChildren, bool bForceUpdate)
		{
			if (bCommit)
			{
				m_bModified = true;
			}
		}

		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InObjectCreate
		{
			get
			{
				return false;
			}
			set
			{
				// nop
			}
		}

		public void ModifyObjectItem(bool bApplyChildren, bool bForceUpdate)
		{
			m_bModified = true;
		}

		public void SortObjects()
		{
			// nop
		}

		public IUndo StartObjectUndo(string sMenuText, bool bTotal, bool bAllowLast)
		{
			return null;
		}
		#endregion
		#region IObjectUndoParent Members

		public void ObjectTypeChange()
		{
			//nop
		}

		public void UndoClip(bool bInsert, ObjectClipUndo undo)
		{
			//nop
		}
		#endregion
		#region IPluginUndoParent Members
		public IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex)
		{
			return null;
		}
		#endregion
		#region IEditParent Members

		public void EditPropertyUpdate()
		{
			m_bModified = true;
		}

		public void FinishPropertyUndo(CydaRo.SDK.Undo.IUndo undo, bool bCommit, bool bRestore)
		{
			CellParentControlBase e = m_propertyPage.CurrentEditor;
			e.UpdateControl();
		}

		public CydaRo.SDK.Undo.IUndo StartPropertyUndo(object o, string sMenuText)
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
		/*************************************************************************************
		 * Form Overrides
		 */
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (m_differences != null)
			{
				Rectangle rClient = ClientRectangle;
				Rectangle rcItems = m_propertyPage.PageBounds;
				int nLeft = rcItems.Left - rClient.Left;
				int nBottom = CydaRo.SDK.Drawing.Canvas.ScaleXToY(nLeft);

				int nButtonLeft = rClient.Right - (nLeft + m_buttonOK.Width);
				m_buttonOK.Left = nButtonLeft;
				m_buttonCancel.Left = nButtonLeft;
				m_buttonHelp.Left = nButtonLeft;
				m_differences.Width = Math.Max(0, m_buttonOK.Left - nLeft - m_differences.Left);

				rcItems.Y = m_differences.Bottom;
				rcItems.Width = Math.Max(0, rClient.Right + 1 - nLeft - rcItems.Left);
				rcItems.Height = Math.Max(0, rClient.Bottom - nBottom - rcItems.Top);
				m_propertyPage.PageBounds = rcItems;
			}
		}

		/*************************************************************************************
		 * Event Handlers
		 */
		private void OnHelpClick(object sender, EventArgs e)
		{
			PSSDK.ShowHelp(null, 51);
		}

		private void OnOKClick(object sender, EventArgs e)
		{
			m_buttonOK.Focus();
			s_lastSize = Size;
		}
	}
}
