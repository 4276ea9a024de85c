namespace CydaRo.SDK.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Provides a ColorCell ListBox control.
	/// </summary>
	public class ColorListBox : CellListBox
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public ColorListBox()
		{
			m_list = new List<ColorListItem>();
			ItemHeight = Math.Max(ColorListItem.BarHeight, ItemHeight);
		}

		// The color items.
		private List<ColorListItem> m_list = new List<ColorListItem>();

		/// <summary>
		/// An overload constructor.
		/// </summary>
		public ColorListBox(ColorCell cell, int nItemWidth, int nItemHeight)
			: base(cell, nItemWidth, nItemHeight)
		{
		}

		/// <summary>
		/// Draws a ListBox item.
		/// </summary>
		override protected void OnDrawItem(object f, DrawItemEventArgs e)
		{
			int nIndex = e.Index;
			if ((nIndex < 0) || (nIndex > m_list.Count))
			{
				return;
			}
			ColorCell cell = Cell as ColorCell;
			ColorListItem item = m_list[nIndex];
			Graphics g = e.Graphics;
			ColorListItem.Draw
			(
				g,
				item.Color,
				item.Name,
				e.Bounds,
				e.Font,
				e.ForeColor,
				e.BackColor,
				(e.State != DrawItemState.Disabled),
				(e.State == DrawItemState.Focus)
			);
		}

		/// <summary>
		/// Initializes the listbox.
		/// </summary>
		override public void Initialize()
		{
			ColorCell cell = Cell as ColorCell;
			ColorCellData oData = cell.ColorData;
			bool bTransparent = cell.AllowTransparent;
			BeginUpdate();
			m_list.Clear();
			Color[] aColors = ColorCell.Colors;
			if (aColors == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
			}
			int nLength = aColors.Length - 1;
			for (int i = 0; (i < nLength); i++)
			{
				Color color = aColors[i];
				if (bTransparent || (color.A == 255))
				{
					m_list.Add(new ColorListItem(color));
				}
			}
			m_list.Sort();
			CalcBoxHeight();
			DataSource = m_list;
			DisplayMember = global::A.ResourceStringTable.GetString(1436);
			ValueMember = global::A.ResourceStringTable.GetString(1453);
			EndUpdate();
		}

		/// <summary>
		/// Gets the number of items in the listbox.
		/// </summary>
		override protected int ItemCount => m_list.Count;

		/// <summary>
		/// Gets or sets the cell value.
		/// </summary>
		override public object Value
		{
			set
			{
				ColorCell cell = Cell as ColorCell;
				SelectedValue = cell.Color;
			}
			get
			{
				return SelectedItem;
			}
		}

		/// <summary>
		/// Is the indicated key acceptable.
		/// </summary>
		override protected bool IsInputKey(Keys keyData)
		{
			return (true);
		}

		/// <summary>
		/// A KeyDown handler.
		/// </summary>
		override protected void OnKeyDown(KeyEventArgs e)
		{
			string sKey = ((char)e.KeyValue).ToString();
			int nCount = m_list.Count;
			for (int i = 0; (i < nCount); i++)
			{
				ColorListItem item = m_list[i];
				if (item.Name.StartsWith(sKey))
				{
					SelectedIndex = i;
					e.Handled = true;
					break;
				}
			}
			base.OnKeyDown(e);
		}
	}
}
