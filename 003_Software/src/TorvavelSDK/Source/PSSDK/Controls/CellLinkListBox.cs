using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// CellLinkListBox provides a list box for displaying a list of CellLinkCellData
	/// objects installed on the current system.
	/// </summary>
	/// <remarks>
	/// Since cell-link cell-data objects are more complicated, and must be
	/// resolved through external listing services, the original cell-link
	/// objects are copied into this list box to speed up the drawing uniformity
	/// and make it more possible to sort the items.</remarks>
	internal class CellLinkListBox : CydaRo.SDK.Controls.CellListBox
	{
		#region Constructors
		/// <summary>
		/// Default constructor for the CellLinkListBox class
		/// </summary>
		public CellLinkListBox()
		{
			items = new List<LegendCellData>();
			ItemHeight = Math.Max(LegendCellData.Height, ItemHeight);
		}

		/// <summary>
		/// Non-default constructor for the CellLinkListBox to use with
		/// a link cell.
		/// </summary>
		/// <param name="cellbase">Cell object holding formatting information</param>
		/// <param name="nMinimumWidth">Minimum width of the box</param>
		/// <param name="nMinimumHeight">Minimum height of the box</param>
		public CellLinkListBox(CydaRo.SDK.Controls.CellLinkCell cellbase, int nMinimumWidth, int nMinimumHeight)
			: base(cellbase, nMinimumWidth, nMinimumHeight)
		{
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Adds an item from the link list to this list
		/// </summary>
		/// <param name="link">Link object from the link service</param>
		public void AddLink(ICellLink link)
		{
			items.Add(new LegendCellData(link, null));
		}

		/// <summary>
		/// Adds a plain string item to this list
		/// </summary>
		/// <param name="value">String value to add</param>
		public void AddString(string value)
		{
			items.Add(new LegendCellData(null, value));
		}

		/// <summary>
		/// Sorts the list box items and updates the maximum client
		/// size such that the list box will expand when displayed.
		/// </summary>
		public override void Initialize()
		{
			// All standard items get sorted...
			items.Sort();
			CalcBoxHeight();

			// Set list box items...
			DataSource = items;

			// Unlock the display
			EndUpdate();
		}

		/// <summary>
		/// Prepares the control for adding list items
		/// </summary>
		public void Prepare(bool bClear)
		{
			BeginUpdate();
			if (bClear)
				items.Clear();
		}
		#endregion

		#region Data-driven UI

		#region Drawing Code
		/// <summary>
		/// Draws the specified drop-list item to the graphics
		/// context.
		/// </summary>
		/// <param name="sender">List box that is drawing</param>
		/// <param name="e">Draw item event arguments</param>
		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int nItem = e.Index;
			if (nItem < 0 || nItem >= items.Count)
				return;

			// assume the argb parameters are all set correctly for any case.
			Cell cell = Cell;
			LegendCellData data = items[nItem];
			System.Drawing.Graphics g = e.Graphics;
			LegendCellData.Draw(g, data.Color, data.Value, e.Bounds, e.Font, cell.StringFormat,
					e.ForeColor, e.BackColor,
					(e.State != DrawItemState.Disabled),
					(e.State == DrawItemState.Focus), cell.SingleLine);
		}

		/// <summary>
		/// Gets the number of items in the cell link list.
		/// </summary>
		protected override int ItemCount
		{
			get { return items.Count; }
		}
		#endregion

		#region Integration with CellData
		/// <summary>
		/// Gets or sets the selection of the list box
		/// </summary>
		public override object Value
		{
			get { return SelectedItem; }
			set
			{
				CydaRo.SDK.Controls.CellLinkCellData cellvalue = value as CydaRo.SDK.Controls.CellLinkCellData;
				SelectedIndex = FindString(cellvalue.DisplayText);
			}
		}
		#endregion

		#endregion

		#region Implementation
		/// <summary>
		/// Backing list for fast lookups
		/// </summary>
		List<LegendCellData> items = new List<LegendCellData>();
		#endregion
	}
}
