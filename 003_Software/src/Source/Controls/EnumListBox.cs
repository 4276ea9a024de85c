/*
 * Fills a cell's drop-down list with the values of the enum T and binds the list to them.
 * Initialize rebuilds the items each time: it clears them, collects the values the owning EnumCell
 * allows through GetNames, sorts them if Sortable, sizes the box, and binds with Text as the
 * display member and Value as the value member. Each row is owner-drawn through ComboBoxItem.
 * Derived lists can override GetNames to supply their own values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace CydaRo.SDK.Controls
{
	public class EnumListBox<T>: CellListBox
	{
		private List<EnumItem<T>> items = new List<EnumItem<T>>();
		public EnumListBox(EnumCell<T> cell, int nItemWidth, int nItemHeight): base(cell, nItemWidth, nItemHeight)
		{
		}
		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int index = e.Index;
			if (index < 0 || index > this.items.Count)
			{
				return;
			}
			EnumItem<T> item = this.items[index];
			Graphics graphics = e.Graphics;
			ComboBoxItem.DrawItem(graphics, item.Text, e.Bounds, e.Font, e.ForeColor, e.BackColor, !(e.State == DrawItemState.Disabled), e.State == DrawItemState.Focus);
		}
		protected void Add(T value, string name)
		{
			this.items.Add(new EnumItem<T>(value, name));
		}
		public virtual void GetNames()
		{
			Array values = Enum.GetValues(typeof(T));
			int length = values.Length;
			T[] item = new T[length];
			// Enum.GetValues returns an untyped Array, so it is copied into a T[] to read typed
			// values.
			Array.Copy(values, item, length);
			EnumCell<T> cell = this.Cell as EnumCell<T>;
			int num = 0;
			while (num < length)
			{
				T value = item[num];
				// Values the cell rejects are left out, and each kept value is labelled with the
				// cell's own formatting.
				if (cell.AllowItem(value))
				{
					this.Add(value, cell.FormatValue(value));
				}
				num++;
			}
		}
		public override void Initialize()
		{
			this.BeginUpdate();
			// Clearing first keeps repeated Initialize calls from adding the same values twice.
			this.items.Clear();
			this.GetNames();
			if (base.Sortable)
			{
				this.items.Sort();
			}
			this.CalcBoxHeight();
			// The data source is bound only after the list is complete and sorted, so the binding
			// sees the final order.
			this.DataSource = this.items;
			this.DisplayMember = "Text";
			this.ValueMember = "Value";
			this.EndUpdate();
		}
		protected override int ItemCount
		{
			get
			{
				return this.items.Count;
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
				EnumCellData<T> data = value as EnumCellData<T>;
				this.SelectedValue = data.Value;
			}
		}
	}
}
