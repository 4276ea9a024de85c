/*
 * List boxes for choosing data links in a cell popup. DataLinkListBox keeps its own list of
 * DataLinkItem objects and draws each one itself. A caller calls InitializeUpdate, which begins an
 * update and can clear the list, then appends items, then calls Initialize. Initialize sorts when
 * allowed, sizes the box, binds the list as DataSource and ends the update. ObjectRefListBox adds
 * helpers that wrap a link or plain text in a new item.
 */
namespace CydaRo.SDK.Internal
{
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Links;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	internal class DataLinkListBox : CellListBox
	{
		public DataLinkListBox()
		{
			this.m_items = new List<DataLinkItem>();
			// Rows are made at least DataLinkItem.ThumbHeight tall; only the parameterless
			// constructor does this.
			this.ItemHeight = Math.Max(DataLinkItem.ThumbHeight, this.ItemHeight);
		}

		private List<DataLinkItem> m_items = new List<DataLinkItem>();
		private bool m_sortable = true;

		public DataLinkListBox(Cell cell, int width, int height) : base(cell, width, height)
		{
		}

		public void AppendItem(DataLinkItem item)
		{
			this.m_items.Add(item);
		}

		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int index = e.Index;
			if ((index >= 0) && (index <= this.m_items.Count))
			{
				Cell cell = this.Cell;
				DataLinkItem item = this.m_items[index];
				Graphics graphics = e.Graphics;
				DataLinkItem.DrawItem(
					graphics,
					item.Color,
					item.Name,
					e.Bounds,
					e.Font,
					cell.StringFormat,
					e.ForeColor,
					e.BackColor,
					e.State != DrawItemState.Disabled,
					e.State == DrawItemState.Focus,
					cell.SingleLine);
			}
		}

		public DataLinkItem FindItem(IDataLink dataLink)
		{
			int count = this.m_items.Count;
			for (int i = 0; i < count; i++)
			{
				DataLinkItem item = this.m_items[i];
				// Compares references, since == on an interface type is reference equality; the
				// first match wins.
				if (item.DataLink == dataLink)
				{
					return item;
				}
			}
			return null;
		}

		public DataLinkItem FindItem(string displayText)
		{
			int count = this.m_items.Count;
			for (int i = 0; i < count; i++)
			{
				DataLinkItem item = this.m_items[i];
				// Case-sensitive, culture-aware name comparison; returns the first match, or null.
				if (string.Compare(item.Name, displayText, false) == 0)
				{
					return item;
				}
			}
			return null;
		}

		public override void Initialize()
		{
			// Sorts the backing list with DataLinkItem's default comparison before binding, so the
			// display order follows it.
			if (this.Sortable)
				this.m_items.Sort();
			this.Sort();
			this.CalcBoxHeight();
			this.DataSource = this.m_items;
			// Pairs with BeginUpdate in InitializeUpdate.
			this.EndUpdate();
		}

		public void SetSortable(bool sortable)
		{
			this.m_sortable = sortable;
		}

		public void InitializeUpdate(bool bClear)
		{
			this.BeginUpdate();
			if (bClear)
			{
				this.m_items.Clear();
			}
		}

		// Properties
		public override bool Sortable
		{
			get
			{
				// Sorting needs m_sortable and, when a cell is attached, the base class's Sortable
				// as well.
				return this.m_sortable && (this.Cell == null || base.Sortable);
			}
		}

		protected override int ItemCount
		{
			get
			{
				return this.m_items.Count;
			}
		}

		public override object Value
		{
			get
			{
				return this.SelectedItem;
			}
			set
			{
				DataLinkCellData data = value as DataLinkCellData;
				// ListBox.FindString matches the first item starting with the text, ignoring case;
				// no match gives -1, which clears the selection.
				this.SelectedIndex = base.FindString(data.DisplayText);
			}
		}
	}

	internal class ObjectRefListBox : DataLinkListBox
	{
		public ObjectRefListBox()
		{
		}

		public ObjectRefListBox(ObjectRefCell cell, int width, int height) : base(cell, width, height)
		{
		}

		public DataLinkItem AppendItem(IDataLink dataLink)
		{
			// Returns the new item so the caller can adjust it after it joins the list.
			DataLinkItem item = new DataLinkItem(dataLink);
			base.AppendItem(item);
			return item;
		}

		public DataLinkItem AppendItem(string displayText)
		{
			DataLinkItem item = new DataLinkItem(displayText);
			base.AppendItem(item);
			return item;
		}

		// Properties
		public override object Value
		{
			set
			{
				ObjectRefCellData data = value as ObjectRefCellData;
				this.SelectedIndex = base.FindString(data.DisplayText);
			}
		}
	}
}
