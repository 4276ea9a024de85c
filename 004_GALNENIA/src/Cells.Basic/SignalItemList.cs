using System;
using System.Windows.Forms;

using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

using PC = CydaRo.SDK.PropertyCaption;

namespace A
{
	/// <summary>
	/// Signal item collection item list.
	/// </summary>
	public sealed class SignalItemList : ObjectItemList
	{
		/// <summary>
		/// Signal item list constructor.
		/// </summary>
		public SignalItemList()
		{
			AddColumn(new CheckboxColumn(PC.Enabled));
			AddColumn(new PluginColumn(Resources.sItem, GridColumn.DefaultStyle | GridColumnStyle.PadWidth));
			this.RefreshGrid();
		}
		private static DataFormats.Format clipboardFormat = DataFormats.GetFormat(typeof(SignalItem).FullName);
		/// <summary>
		/// Get check cell.
		/// </summary>
		public CheckboxCell EnabledCell
		{
			get
			{
				return GetCell(0) as CheckboxCell;
			}
		}
		/// <summary>
		/// Get plugin cell.
		/// </summary>
		public PluginCell ItemCell
		{
			get
			{
				return GetCell(1) as PluginCell;
			}
		}
		/// <summary>
		/// Override clipboard format.
		/// </summary>
		protected override DataFormats.Format ClipboardFormat
		{
			get
			{
				return clipboardFormat;
			}
		}
		/// <summary>
		/// Get signal object.
		/// </summary>
		public SignalObject ParentSignal
		{
			get
			{
				return Object as SignalObject;
			}
		}
		/// <summary>
		/// Override object name.
		/// </summary>
		public override string ObjectName
		{
			get
			{
				return SignalItem.ObjectTypeName;
			}
		}
		/// <summary>
		/// Create object.
		/// </summary>
		/// <param name="nextObject">Next object.</param>
		/// <returns>Object.</returns>
		public override object CreateObject(object nextObject)
		{
			ISignalItem next = nextObject as ISignalItem;
			ISignalItem item = ParentSignal.CreateObject(next);
			OnAddObject(item);
			return item;
		}
		/// <summary>
		/// Iterator.
		/// </summary>
		/// <param name="action">Action.</param>
		public override void ForEachObject(Action<object> action)
		{
			SignalObject so = ParentSignal;
			for (int i = 0, count = so.ObjectCount; i < count; ++i)
				action(so.GetObject(i));
		}
		/// <summary>
		/// Get child object.
		/// </summary>
		/// <param name="nObject">Index.</param>
		/// <returns>Child object.</returns>
		public override object GetObject(int nObject)
		{
			return ParentSignal.GetObject(nObject);
		}
		/// <summary>
		/// Get child index.
		/// </summary>
		/// <param name="o">Child object.</param>
		/// <returns>Child index.</returns>
		public override int GetObjectIndex(object o)
		{
			ISignalItem item = o as ISignalItem;
			return ParentSignal.GetObjectIndex(item);
		}
		/// <summary>
		/// Insert child object.
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="nextObject">Next object.</param>
		public override void InsertObject(object o, object nextObject)
		{
			ISignalItem item = o as ISignalItem;
			ISignalItem nextItem = nextObject as ISignalItem;
			ParentSignal.InsertObject(item, nextItem);
		}
		/// <summary>
		/// Move object.
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="nextObject">Next object.</param>
		public override void MoveObject(object o, object nextObject)
		{
			ISignalItem item = o as ISignalItem;
			ISignalItem nextItem = nextObject as ISignalItem;
			ParentSignal.MoveObject(item, nextItem);
		}
		/// <summary>
		/// Override object count.
		/// </summary>
		public override int ObjectCount
		{
			get
			{
				return ParentSignal == null ? 0 : ParentSignal.ObjectCount;
			}
		}
		/// <summary>
		/// Remove object.
		/// </summary>
		/// <param name="o">Object.</param>
		public override void RemoveObject(object o)
		{
			ISignalItem item = o as ISignalItem;
			ParentSignal.RemoveObject(item);
		}
		/// <summary>
		/// Replace object.
		/// </summary>
		/// <param name="oNew">New object.</param>
		/// <param name="oOld">Old object.</param>
		public override void ReplaceObject(object oNew, object oOld)
		{
			ISignalItem itemNew = oNew as ISignalItem;
			ISignalItem itemOld = oOld as ISignalItem;
			ParentSignal.ReplaceObject(itemNew, itemOld);
		}
		/// <summary>
		/// Set object enabled.
		/// </summary>
		/// <param name="o">Object.</param>
		/// <param name="bEnabled">Enabled flag.</param>
		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			ISignalItem item = o as ISignalItem;
			ParentSignal.SetObjectEnabled(item, bEnabled);
		}
		/// <summary>
		/// Create item.
		/// </summary>
		/// <returns>Item.</returns>
		protected override ObjectItem NewItem()
		{
			return new SignalItemRow(this);
		}
	}
}
