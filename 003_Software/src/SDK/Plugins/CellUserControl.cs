using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Base class of the user controls that show a cell plugin in a cell table.
	/// </summary>
	public abstract class CellUserControl : UserControl, ICellUserControl
	{
		private CellUserControlStyle m_style = CellUserControlStyle.None;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public abstract CellPlugin Cell
		{
			get;
			set;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public virtual MenuStrip Menu
		{
			get { return null; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public bool InDraw
		{
			get { return (m_style & CellUserControlStyle.InDraw) != 0; }
			set { SetStyle(CellUserControlStyle.InDraw, value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public bool Editing
		{
			get { return (m_style & CellUserControlStyle.Editing) != 0; }
			set { SetStyle(CellUserControlStyle.Editing, value); }
		}

		private void SetStyle(CellUserControlStyle style, bool bOn)
		{
			if (bOn)
				m_style |= style;
			else
				m_style &= ~style;
		}

		public virtual void EndDraw()
		{
		}

		public void InvalidateCell(bool bUpdate)
		{
			Invalidate(true);
			if (bUpdate)
				Update();
		}

		public virtual void UpdateCell()
		{
			EndDraw();
			Invalidate(true);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			JoinContent(e.Control);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			OnContentMouseDown(this, e);
		}

		private void JoinContent(Control control)
		{
			control.MouseDown += OnContentMouseDown;
			control.ControlAdded += OnContentAdded;
			foreach (Control child in control.Controls)
				JoinContent(child);
		}

		private void OnContentAdded(object sender, ControlEventArgs e)
		{
			JoinContent(e.Control);
		}

		private void OnContentMouseDown(object sender, MouseEventArgs e)
		{
			if (Cell != null)
				Cell.ActivateCell();
		}

		#region IPluginEditParent Members

		public virtual IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex)
		{
			return PluginSelectionUndo.Start(parent, this, sMenuText, pluginType, nIndex);
		}

		public virtual IUndo StartPropertyUndo(object o, string sMenuText)
		{
			return ObjectUndo.Start(o as ISettableObject, this, sMenuText, false, false);
		}

		public virtual void FinishPropertyUndo(IUndo undo, bool bCommit, bool bRestore)
		{
			if (undo != null)
				undo.Finish(bCommit, bRestore);
			UpdateCell();
		}

		public virtual void EditPropertyUpdate()
		{
			UpdateCell();
		}

		public virtual void ChangeObject(object o)
		{
			UpdateCell();
		}

		public virtual void UpdateObject(object o)
		{
			UpdateCell();
		}

		#endregion
	}
}
