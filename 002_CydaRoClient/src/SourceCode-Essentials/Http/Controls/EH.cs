using System;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.Client.Plugins;

namespace A
{
	/// <summary>
	/// Lists the sort overlays of a cell: each enabled or not, the overlay it sorts by and in which order.
	/// </summary>
	public class OverlaySortList : ObjectItemList
	{
		private static DataFormats.Format s_sortFormat = DataFormats.GetFormat(typeof(OverlaySort).FullName);

		public OverlaySortList()
		{
			AddColumn(new CheckboxColumn(PropertyCaption.Enabled));
			AddColumn(new TextColumn(IH.sOverlaySort, (GridColumnStyle)85, CellStyle.SingleLine | CellStyle.NotifyEdit));
			GridColumn order = new GridColumn(IH.sOrder);
			order.Cell = new SortOrderCell();
			AddColumn(order);
			RefreshGrid();
		}

		protected override ObjectItem NewItem()
		{
			return new OverlaySortItem();
		}

		public override object CreateObject(object nextObject)
		{
			OverlaySort sort = SortParent.CreateObject(nextObject as OverlaySort);
			OnAddObject(sort);
			return sort;
		}

		public override void ForEachObject(Action<object> action)
		{
			IObjectParent<OverlaySort> parent = SortParent;
			for (int n = 0; n < parent.ObjectCount; ++n)
				action(parent.GetObject(n));
		}

		public override object GetObject(int nObject)
		{
			return SortParent.GetObject(nObject);
		}

		public override int GetObjectIndex(object o)
		{
			return SortParent.GetObjectIndex(o as OverlaySort);
		}

		public override void InsertObject(object o, object nextObject)
		{
			SortParent.InsertObject(o as OverlaySort, nextObject as OverlaySort);
		}

		public override void MoveObject(object o, object nextObject)
		{
			SortParent.MoveObject(o as OverlaySort, nextObject as OverlaySort);
		}

		public override int ObjectCount
		{
			get
			{
				IObjectParent<OverlaySort> parent = SortParent;
				return (parent != null) ? parent.ObjectCount : 0;
			}
		}

		public override void RemoveObject(object o)
		{
			SortParent.RemoveObject(o as OverlaySort);
		}

		public override void ReplaceObject(object oNew, object oOld)
		{
			SortParent.ReplaceObject(oNew as OverlaySort, oOld as OverlaySort);
		}

		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			SortParent.SetObjectEnabled(o as OverlaySort, bEnabled);
		}

		protected override DataFormats.Format ClipboardFormat
		{
			get { return s_sortFormat; }
		}

		public override string ObjectName
		{
			get { return IH.sOverlaySort; }
		}

		public IObjectParent<OverlaySort> SortParent
		{
			get { return Object as IObjectParent<OverlaySort>; }
		}
	}

	/// <summary>
	/// A sort overlay in its list: the overlay is stepped through the sortable overlays of the cell.
	/// </summary>
	public sealed class OverlaySortItem : ObjectItem
	{
		public override int DefaultColumnIndex
		{
			get { return 1; }
		}

		public override bool EditCell(Cell cell)
		{
			OverlaySort sort = Object as OverlaySort;
			IObjectParent<Overlay> overlays = sort.Parent as IObjectParent<Overlay>;
			for (int n = 1; n <= overlays.ObjectCount; n++)
			{
				int nIndex = (sort.Index + n) % overlays.ObjectCount;
				if (overlays.GetObject(nIndex).Sortable)
				{
					sort.Index = nIndex;
					break;
				}
			}
			UpdateData(false);
			return true;
		}

		public override void UpdateData(bool bSave)
		{
			OverlaySort sort = Object as OverlaySort;
			CheckboxCellData check = GetCellData(0) as CheckboxCellData;
			EnumCellData<SortOrder> order = GetCellData(2) as EnumCellData<SortOrder>;
			if (bSave)
			{
				sort.Enabled = check.Checked;
				sort.SortOrder = order.Value;
			}
			else
			{
				check.Checked = sort.Enabled;
				Overlay overlay = sort.Overlay;
				SetText(1, (overlay != null) ? overlay.Caption : string.Empty);
				order.Value = sort.SortOrder;
				order.Text = SortOrderCell.GetTypeString(sort.SortOrder);
			}
			Enabled = sort.Enabled;
		}
	}

	/// <summary>
	/// A cell for picking a sort order.
	/// </summary>
	public class SortOrderCell : EnumCell<SortOrder>
	{
		public override string FormatValue(SortOrder value)
		{
			return GetTypeString(value);
		}

		public override bool AllowItem(SortOrder value)
		{
			return value != SortOrder.None;
		}

		public static string GetTypeString(SortOrder value)
		{
			return (value == SortOrder.Descending) ? IH.sDescending : IH.sAscending;
		}
	}
}
