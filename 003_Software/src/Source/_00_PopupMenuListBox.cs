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
			this.m_items = new List<LinkListItem>();
			this.ItemHeight = Math.Max(LinkListItem.RowHeight, this.ItemHeight);
		}

		private List<LinkListItem> m_items = new List<LinkListItem>();

		public DataLinkListBox(Cell cell, int width, int height) : base(cell, width, height)
		{
		}

		public void AppendItem(LinkListItem item)
		{
			this.m_items.Add(item);
		}

		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int index = e.Index;
			if ((index >= 0) && (index <= this.m_items.Count))
			{
				Cell cell = this.Cell;
				LinkListItem item = this.m_items[index];
				Graphics graphics = e.Graphics;
				LinkListItem.DrawIntervalLink(
					graphics,
					item.Text,
					item.Text,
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

		public LinkListItem FindItem(IDataLink dataLink)
		{
			int count = this.m_items.Count;
			for (int i = 0; i < count; i++)
			{
				LinkListItem item = this.m_items[i];
				if (item.DataLink == dataLink)
				{
					return item;
				}
			}
			return null;
		}

		public LinkListItem FindItem(string displayText)
		{
			int count = this.m_items.Count;
			for (int i = 0; i < count; i++)
			{
				LinkListItem item = this.m_items[i];
				if (string.Compare(item.Text, displayText, false) == 0)
				{
					return item;
				}
			}
			return null;
		}

		public override void Initialize()
		{
			this.m_items.Sort();
			this.SortItems();
			this.DataSource = this.m_items;
			this.EndUpdate();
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
		protected override int Count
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

		public LinkListItem AppendItem(IDataLink dataLink)
		{
			LinkListItem item = new LinkListItem(dataLink);
			base.AppendItem(item);
			return item;
		}

		public LinkListItem AppendItem(string displayText)
		{
			LinkListItem item = new LinkListItem(displayText);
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
