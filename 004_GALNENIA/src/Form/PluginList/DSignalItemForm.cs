using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Undo;
using CydaRo.Client.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;
using A;
using CydaRo.Cells.Basic;

namespace GALNENIA.Cells.Basic.SignalItems
{
	internal class DSignalItemForm : CellParentControlBase, IObjectItemUndoParent
	{
		private System.ComponentModel.IContainer components = null;
		private HP m_inputs;
		private System.Windows.Forms.TabPage m_pageInputs;
		private CydaRo.SDK.Controls.ItemTools m_inputItemTools;
		private ScreenItemList m_itemPage;
		private System.Windows.Forms.TabPage m_pageItems;
		private CydaRo.SDK.Controls.ItemTools m_itemToolsControl;
		private System.Windows.Forms.TabControl m_tabControl;

		private static ItemDisplayType s_lastItemDisplayType = ItemDisplayType.Items;

		/*************************************************************************************
		 * Constructors
		 */
		public DSignalItemForm()
		{
			SuspendLayout();

			InitializeComponent();
			m_pageInputs.Text = Resources.sInputs;
			m_inputs.ItemTools = m_inputItemTools;
			m_inputItemTools.ToolsParent = m_inputs;

			m_pageItems.Text = Resources.sItems;
			m_itemPage.ItemTools = m_itemToolsControl;
			m_itemToolsControl.ToolsParent = m_itemPage;

			_ItemDisplayTypes = LastItemDisplayType;
			UseSize = Size;
			__Minimum = true;
			ResumeLayout(false);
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
			this.m_pageInputs = new System.Windows.Forms.TabPage();
			this.m_inputs = new HP();
			this.m_inputItemTools = new CydaRo.SDK.Controls.ItemTools();
			this.m_pageItems = new System.Windows.Forms.TabPage();
			this.m_itemPage = new ScreenItemList();
			this.m_itemToolsControl = new CydaRo.SDK.Controls.ItemTools();
			this.m_tabControl = new System.Windows.Forms.TabControl();
			this.m_pageInputs.SuspendLayout();
			this.m_pageItems.SuspendLayout();
			this.m_tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pageInputs
			// 
			this.m_pageInputs.BackColor = System.Drawing.Color.Transparent;
			this.m_pageInputs.Controls.Add(this.m_inputs);
			this.m_pageInputs.Controls.Add(this.m_inputItemTools);
			this.m_pageInputs.Location = new System.Drawing.Point(4, 22);
			this.m_pageInputs.Name = NQ.A(5080);
			this.m_pageInputs.Size = new System.Drawing.Size(421, 92);
			this.m_pageInputs.TabIndex = 0;
			this.m_pageInputs.Text = NQ.A(5101);
			// 
			// m_inputs
			// 
			this.m_inputs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_inputs.AutoScrollMinSize = new System.Drawing.Size(0, 19);
			this.m_inputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_inputs.Font = new System.Drawing.Font(NQ.A(5114), 8.25F);
			this.m_inputs.Location = new System.Drawing.Point(0, 26);
			this.m_inputs.Name = NQ.A(5155);
			this.m_inputs.ShowSelection = true;
			this.m_inputs.Size = new System.Drawing.Size(420, 64);
			this.m_inputs.TabIndex = 1;
			// 
			// m_inputItemTools
			// 
			this.m_inputItemTools.Dock = System.Windows.Forms.DockStyle.None;
			this.m_inputItemTools.GripMargin = new System.Windows.Forms.Padding(0);
			this.m_inputItemTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_inputItemTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.m_inputItemTools.Location = new System.Drawing.Point(0, 2);
			this.m_inputItemTools.Name = NQ.A(5176);
			this.m_inputItemTools.TabIndex = 0;
			this.m_inputItemTools.TabStop = true;
			// 
			// m_pageItems
			// 
			this.m_pageItems.BackColor = System.Drawing.Color.Transparent;
			this.m_pageItems.Controls.Add(this.m_itemPage);
			this.m_pageItems.Controls.Add(this.m_itemToolsControl);
			this.m_pageItems.Location = new System.Drawing.Point(4, 22);
			this.m_pageItems.Name = NQ.A(5855);
			this.m_pageItems.Size = new System.Drawing.Size(421, 245);
			this.m_pageItems.TabIndex = 1;
			this.m_pageItems.Text = NQ.A(5216);
			// 
			// m_itemPage
			// 
			this.m_itemPage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_itemPage.AutoScrollMinSize = new System.Drawing.Size(0, 19);
			this.m_itemPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_itemPage.Font = new System.Drawing.Font(NQ.A(5114), 8.25F);
			this.m_itemPage.Location = new System.Drawing.Point(0, 26);
			this.m_itemPage.Name = NQ.A(5874);
			this.m_itemPage.ShowSelection = true;
			this.m_itemPage.Size = new System.Drawing.Size(420, 217);
			this.m_itemPage.TabIndex = 1;
			// 
			// m_itemToolsControl
			// 
			this.m_itemToolsControl.Dock = System.Windows.Forms.DockStyle.None;
			this.m_itemToolsControl.GripMargin = new System.Windows.Forms.Padding(0);
			this.m_itemToolsControl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_itemToolsControl.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.m_itemToolsControl.Location = new System.Drawing.Point(0, 2);
			this.m_itemToolsControl.Name = NQ.A(5893);
			this.m_itemToolsControl.TabIndex = 0;
			this.m_itemToolsControl.TabStop = true;
			// 
			// m_tabControl
			// 
			this.m_tabControl.Controls.Add(this.m_pageInputs);
			this.m_tabControl.Controls.Add(this.m_pageItems);
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = NQ.A(7202);
			this.m_tabControl.Padding = new System.Drawing.Point(0, 0);
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(429, 118);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);
			// 
			// DSignalItemForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tabControl);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(200, 50);
			this.Name = NQ.A(7225);
			this.Size = new System.Drawing.Size(429, 118);
			this.m_pageInputs.ResumeLayout(false);
			this.m_pageInputs.PerformLayout();
			this.m_pageItems.ResumeLayout(false);
			this.m_pageItems.PerformLayout();
			this.m_tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/*************************************************************************************
		 * Form Properties
		 */
		internal ItemDisplayType _ItemDisplayTypes
		{
			get
			{
				return ( ItemDisplayType) m_tabControl.SelectedIndex;
			}
			set
			{
				int nValue = (int) value;
				if (m_tabControl.SelectedIndex != nValue)
				{
					m_tabControl.SelectedIndex = nValue;
				}
			}
		}

		protected static ItemDisplayType LastItemDisplayType
		{
			get
			{
				return s_lastItemDisplayType;
			}
			set
			{
				s_lastItemDisplayType = value;
			}
		}

		public bool CanDeleteInput
		{
			get { return m_inputItemTools != null && m_inputItemTools.CanDelete; }
		}

		public bool CanDeleteItem
		{
			get { return m_itemToolsControl != null && m_itemToolsControl.CanDelete; }
		}

		public bool CanMoveInputDown
		{
			get { return m_inputItemTools != null && m_inputItemTools.CanMoveDown; }
		}

		public bool CanMoveItemDown
		{
			get { return m_itemToolsControl != null && m_itemToolsControl.CanMoveDown; }
		}

		public bool CanMoveInputUp
		{
			get { return m_inputItemTools != null && m_inputItemTools.CanMoveUp; }
		}

		public bool CanMoveItemUp
		{
			get { return m_itemToolsControl != null && m_itemToolsControl.CanMoveUp; }
		}

		public bool CanNewInput
		{
			get { return m_inputItemTools != null && m_inputItemTools.CanNew; }
		}

		public bool CanNewItem
		{
			get { return m_itemToolsControl != null && m_itemToolsControl.CanNew; }
		}

		public override void RefreshItems()
		{
			m_inputs.RefreshItems();
			m_itemPage.RefreshItems();
		}

		public override void UpdateClipState()
		{
			m_inputs.UpdateClipState();
			m_itemPage.UpdateClipState();
		}

		[XmlIgnore, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden), Browsable( false)]
		public override IObjectEditParent EditObject
		{
			get
			{
				return base.EditObject;
			}
			set
			{
				base.EditObject = value;
				m_inputs.UndoParent = value;
				m_itemPage.UndoParent = value;
			}
		}
		[XmlIgnore, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden), Browsable( false)]
		public override NamedObject NamedObject
		{
			get
			{
				return m_itemPage.Object as NamedObject;
			}
			set
			{
				m_inputs.SetObject( value);
				m_itemPage.SetObject( value);
			}
		}

		public override void AddObject( object o)
		{
			if (o is IScreenItem)
			{
				_ItemDisplayTypes = ItemDisplayType.Items;
				m_itemPage.OnAddObject(o);
			}
			else if (o is IInput)
			{
				_ItemDisplayTypes = ItemDisplayType.Inputs;
				m_inputs.OnAddObject( o);
			}
			else
			{
				throw new PSSDKException( PSSDKExceptionCode.InternalError);
			}
		}

		/*************************************************************************************
		 * Item Tools Methods
		 */
		public void EnableItem()
		{
			_ItemDisplayTypes = ItemDisplayType.Items;
			m_itemPage.OnEnableItem();
		}

		public void InsertInput()
		{
			_ItemDisplayTypes = ItemDisplayType.Inputs;
			m_inputs.OnInsertItem(this);
		}

		public void InsertItem()
		{
			_ItemDisplayTypes = ItemDisplayType.Items;
			m_itemPage.OnInsertItem(this);
		}

		public void MoveInputDown()
		{
			_ItemDisplayTypes = ItemDisplayType.Inputs;
			m_inputs.OnMoveItemDown(this);
		}

		public void MoveInputUp()
		{
			_ItemDisplayTypes = ItemDisplayType.Inputs;
			m_inputs.OnMoveItemUp(this);
		}

		public void MoveItemDown()
		{
			_ItemDisplayTypes = ItemDisplayType.Items;
			m_itemPage.OnMoveItemDown(this);
		}

		public void MoveItemUp()
		{
			_ItemDisplayTypes = ItemDisplayType.Items;
			m_itemPage.OnMoveItemUp(this);
		}

		private void OnTabSelectedIndexChanged(object sender, EventArgs e)
		{
			LastItemDisplayType = (ItemDisplayType) m_tabControl.SelectedIndex;
		}

		/*************************************************************************************
		 * Undo Methods
		 */
		//************************************************************************************
		// IObjectItemUndoParent implementation
		#region IObjectItemUndoParent Members

		public void UndoItemClip(bool bInsert, ObjectItemClipUndo undo)
		{
			object o = undo.GetObject( 0);
			if (o is IScreenItem)
			{
				m_itemPage.UndoItemClip( bInsert, undo);
			}
			else if (o is IInput)
			{
				m_inputs.UndoItemClip( bInsert, undo);
			}
			else
			{
				throw new PSSDKException( PSSDKExceptionCode.InternalError);
			}
		}

		public void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo)
		{
			object o = undo.GetObject( 0);
			if (o is IScreenItem)
			{
				m_itemPage.UndoItemMove(bRedo, undo);
			}
			else if (o is IInput)
			{
				m_inputs.UndoItemMove(bRedo, undo);
			}
			else
			{
				throw new PSSDKException( PSSDKExceptionCode.InternalError);
			}
		}
		#endregion
	}
}
