using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A two-column grid of property items: the caption and the value cell of each property
	/// of a parent object. Changes are saved to the object with an undo step of the parent editor.
	/// </summary>
	[ToolboxItem(false)]
	public class PropertyList : CellGrid, IPropertyItemParent
	{
		private object m_parentObject;
		private FormPluginList m_pluginList;

		public PropertyList()
		{
			GridColumn caption = new GridColumn(string.Empty, GridColumnStyle.AlignLeft | GridColumnStyle.Enabled | GridColumnStyle.Sizable);
			caption.Cell = new TextCell(CellStyle.SingleLine | CellStyle.ReadOnly);
			caption.NoFocus = true;
			AddColumn(caption);
			VariantColumn value = new VariantColumn(string.Empty, GridColumnStyle.AlignLeft | GridColumnStyle.Enabled | GridColumnStyle.Sizable);
			value.PadWidth = true;
			AddColumn(value);
		}

		#region Items

		public void AddPropertyItems(PropertyItem[] items)
		{
			if (items == null)
				return;
			SuspendLayout();
			try
			{
				foreach (PropertyItem item in items)
				{
					if (item == null)
						continue;
					item.Columns = Columns;
					item.Parent = this;
					AddRow(item, false);
				}
				foreach (PropertyItem item in items)
				{
					if (item != null && m_parentObject != null)
						item.UpdateData(false);
				}
				if (ActiveRowIndex == BadIndex && RowCount > 0)
					ActiveRowIndex = 0;
				RefreshGrid();
			}
			finally
			{
				ResumeLayout(true);
			}
			Invalidate();
		}

		public PropertyItem GetItem(int nItem)
		{
			return GetRow(nItem) as PropertyItem;
		}

		public void SetItemEnabled(int nItem, bool bEnabled)
		{
			PropertyItem item = GetItem(nItem);
			if (item != null && item.Enabled != bEnabled)
			{
				item.Enabled = bEnabled;
				InvalidateRow(nItem, false);
			}
		}

		public void UpdateData(bool bSave)
		{
			GridRow active = ActiveRow;
			for (int n = 0; n < RowCount; n++)
			{
				PropertyItem item = GetItem(n);
				if (item != null)
				{
					item.Activate();
					item.UpdateData(bSave);
				}
			}
			ActiveRow = active;
			if (!bSave)
				NeedsUpdate = true;
			Invalidate();
		}

		private PropertyItem FindItem(Cell cell)
		{
			PropertyItem active = ActiveRow as PropertyItem;
			if (active != null && ReferenceEquals(active.Cell, cell))
				return active;
			for (int n = 0; n < RowCount; n++)
			{
				PropertyItem item = GetItem(n);
				if (item != null && ReferenceEquals(item.Cell, cell))
					return item;
			}
			return null;
		}

		private IPropertyEditParent EditParent
		{
			get
			{
				for (Control c = Parent; c != null; c = c.Parent)
				{
					IPropertyEditParent editParent = c as IPropertyEditParent;
					if (editParent != null)
						return editParent;
				}
				return null;
			}
		}

		private void ChangeItem(PropertyItem item, Func<bool> change)
		{
			IPropertyEditParent editParent = EditParent;
			IUndo undo = null;
			bool done = false;
			try
			{
				if (editParent != null)
					undo = editParent.StartPropertyUndo(m_parentObject, item.Caption);
				done = change();
			}
			finally
			{
				if (editParent != null)
				{
					editParent.FinishPropertyUndo(undo, done, false);
					if (done)
						editParent.EditPropertyUpdate();
				}
			}
			NeedsUpdate = true;
			InvalidateRow(item.Index, false);
		}

		#endregion

		#region IPropertyItemParent Members

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public object ParentObject
		{
			get { return m_parentObject; }
			set { m_parentObject = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public FormPluginList PluginList
		{
			get { return m_pluginList; }
			set { m_pluginList = value; }
		}

		public void InvalidateItem(PropertyItem item, bool bUpdate)
		{
			if (item != null)
				InvalidateRow(item.Index, bUpdate);
		}

		public string GetDescription(PropertyItem item)
		{
			return (item != null) ? item.Caption : string.Empty;
		}

		#endregion

		#region ICellParent overrides

		public override void CellChanged(Cell cell, CellChangeStyle change)
		{
			PropertyItem item = FindItem(cell);
			if (item == null)
			{
				base.CellChanged(cell, change);
				return;
			}
			ChangeItem(item, delegate
			{
				item.UpdateData(true);
				item.OnChanged(change);
				return true;
			});
		}

		public override IDataLink CellSelfLink(Cell cell)
		{
			PropertyListForm form = Parent as PropertyListForm;
			if (form != null)
				return form.CellSelfLink(cell);
			PluginUserControl control = Parent as PluginUserControl;
			return (control != null) ? control.CellSelfLink(cell) : base.CellSelfLink(cell);
		}

		public override void CopyCell(Cell cell)
		{
			PropertyItem item = FindItem(cell);
			if (item != null)
				item.OnCopy();
		}

		public override bool EditCell(Cell cell)
		{
			PropertyItem item = FindItem(cell);
			bool edited = false;
			if (item != null)
				ChangeItem(item, delegate { edited = item.OnEdit(); return edited; });
			return edited;
		}

		public override void ParseCell(Cell cell)
		{
			PropertyItem item = FindItem(cell);
			if (item == null)
			{
				base.ParseCell(cell);
				return;
			}
			ChangeItem(item, delegate
			{
				item.OnParse();
				return true;
			});
		}

		public override void PasteCell(Cell cell)
		{
			PropertyItem item = FindItem(cell);
			if (item != null)
				ChangeItem(item, delegate { item.OnPaste(); return true; });
		}

		public override void PickCell(Cell cell)
		{
			PropertyItem item = FindItem(cell);
			if (item != null)
				ChangeItem(item, delegate { return item.OnPick(); });
		}

		#endregion
	}
}
