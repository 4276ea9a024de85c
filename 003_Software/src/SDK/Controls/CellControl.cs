using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A control that hosts a single cell: it draws the cell and passes it the user's input.
	/// Cell notifications go on to the first parent control that is an ICellParent.
	/// </summary>
	[ToolboxItem(false)]
	public class CellControl : Control, ICellParent, IServiceProvider, IWindowsFormsEditorService
	{
		protected Cell m_cell;
		private Font m_boldFont;

		public CellControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
		}

		protected void Init()
		{
			if (m_cell != null)
			{
				m_cell.Parent = this;
				m_cell.Data = m_cell.CreateData();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_boldFont != null)
			{
				m_boldFont.Dispose();
				m_boldFont = null;
			}
			base.Dispose(disposing);
		}

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public Cell Cell
		{
			get { return m_cell; }
			set { m_cell = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public CellInstanceData CellData
		{
			get { return (m_cell != null) ? m_cell.Data as CellInstanceData : null; }
		}

		private ICellParent OwnerParent
		{
			get
			{
				for (Control c = Parent; c != null; c = c.Parent)
				{
					ICellParent owner = c as ICellParent;
					if (owner != null)
						return owner;
				}
				return null;
			}
		}

		#endregion

		#region Drawing and input

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_cell == null || m_cell.Data == null)
				return;

			using (CellDraw cellDraw = new CellDraw())
			{
				bool focused = Focused;
				cellDraw.Graphics = e.Graphics;
				cellDraw.Font = Font;
				cellDraw.BackColor = BackColor;
				cellDraw.TextColor = ForeColor;
				cellDraw.SelectedBackColor = BackColor;
				cellDraw.SelectedTextColor = ForeColor;
				cellDraw.CellBounds = ClientRectangle;
				cellDraw.ClipBounds = e.ClipRectangle;
				cellDraw.Enabled = Enabled;
				cellDraw.Focused = focused;
				cellDraw.Selected = focused;
				m_cell.Focus = focused;
				m_cell.Draw(cellDraw);
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			if (m_cell != null && m_cell.IsInputKey(keyData))
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (m_cell != null)
				m_cell.OnKeyDown(ClientRectangle, e);
			if (!e.Handled)
				base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (m_cell != null)
				m_cell.OnKeyUp(ClientRectangle, e);
			base.OnKeyUp(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (CanFocus && !Focused)
				Focus();
			if (m_cell != null)
				m_cell.OnMouseDown(ClientRectangle, e);
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_cell != null)
				m_cell.OnMouseMove(ClientRectangle, e);
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_cell != null)
				m_cell.OnMouseUp(ClientRectangle, e);
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (m_cell != null)
				m_cell.OnMouseDoubleClick(ClientRectangle, e);
			base.OnMouseDoubleClick(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (m_cell != null && m_cell.Editing && !ContainsFocus)
				m_cell.EndEdit(true);
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			if (m_boldFont != null)
			{
				m_boldFont.Dispose();
				m_boldFont = null;
			}
			base.OnFontChanged(e);
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			if (m_cell != null)
				m_cell.OnSystemColorsChanged(e);
			base.OnSystemColorsChanged(e);
		}

		#endregion

		#region ICellParent Members

		public virtual void CellChanged(Cell cell, CellChangeStyle change)
		{
			Invalidate();
			ICellParent owner = OwnerParent;
			if (owner != null)
				owner.CellChanged(cell, change);
		}

		public virtual CellDropStyle CellDropDownStyle(Cell cell)
		{
			ICellParent owner = OwnerParent;
			return (owner != null) ? owner.CellDropDownStyle(cell) : CellDropStyle.Cell;
		}

		public virtual Font CellFont(Cell cell, bool bBold)
		{
			if (!bBold)
				return Font;
			if (m_boldFont == null)
				m_boldFont = new Font(Font, FontStyle.Bold);
			return m_boldFont;
		}

		public virtual Control CellParentControl(Cell cell)
		{
			return this;
		}

		public virtual IDataLink CellSelfLink(Cell cell)
		{
			ICellParent owner = OwnerParent;
			return (owner != null) ? owner.CellSelfLink(cell) : null;
		}

		public virtual void CopyCell(Cell cell)
		{
			ICellParent owner = OwnerParent;
			if (owner != null)
				owner.CopyCell(cell);
		}

		public virtual bool EditCell(Cell cell)
		{
			ICellParent owner = OwnerParent;
			bool edited = (owner != null) && owner.EditCell(cell);
			if (edited)
				Invalidate();
			return edited;
		}

		public virtual bool IsCellEnabled(Cell cell)
		{
			return Enabled;
		}

		public virtual void ParseCell(Cell cell)
		{
			Invalidate();
			ICellParent owner = OwnerParent;
			if (owner != null)
				owner.ParseCell(cell);
		}

		public virtual void PasteCell(Cell cell)
		{
			ICellParent owner = OwnerParent;
			if (owner != null)
				owner.PasteCell(cell);
			Invalidate();
		}

		public virtual void PickCell(Cell cell)
		{
			ICellParent owner = OwnerParent;
			if (owner != null)
				owner.PickCell(cell);
			Invalidate();
		}

		#endregion

		object IServiceProvider.GetService(Type serviceType)
		{
			return (serviceType == typeof(IWindowsFormsEditorService)) ? this : null;
		}

		void IWindowsFormsEditorService.CloseDropDown()
		{
			DropDownForm.CloseDropDown(this);
		}

		void IWindowsFormsEditorService.DropDownControl(Control control)
		{
			DropDownForm.DropDownControl(this, control);
		}

		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			return DropDownForm.ShowDropDown(this, dialog);
		}
	}
}
