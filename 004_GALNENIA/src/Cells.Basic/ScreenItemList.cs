using System;
using System.Windows.Forms;

using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

using GALNENIA.Cells.Basic.Forms;

using PC = CydaRo.SDK.PropertyCaption;

namespace A
{
	/// <summary>
	/// Screen item collection item list.
	/// </summary>
	public sealed class ScreenItemList : ObjectItemList
	{
		/// <summary>
		/// Screen item item list constructor.
		/// </summary>
		public ScreenItemList()
		{
			AddColumn(new CheckboxColumn(PC.Enabled));
			AddColumn(new PluginColumn(Resources.sItem, GridColumn.DefaultStyle | GridColumnStyle.PadWidth));
			this.RefreshGrid();
		}
		private static DataFormats.Format clipboardFormat = DataFormats.GetFormat(typeof(ScreenItem).FullName);
		/// <summary>
		/// Create object.
		/// </summary>
		/// <param name="nextObject">Object.</param>
		/// <returns>Result object.</returns>
		public override object CreateObject(object nextObject)
		{
			IScreenItem next = nextObject as IScreenItem;
			IScreenItem nso = ParentScreen.CreateObject(next);
			OnAddObject(nso);
			return nso;
		}
		/// <summary>
		/// Iterator.
		/// </summary>
		/// <param name="action">Action.</param>
		public override void ForEachObject(Action<object> action)
		{
			ScreenObject so = ParentScreen;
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
			return ParentScreen.GetObject(nObject);
		}
		/// <summary>
		/// Get child index.
		/// </summary>
		/// <param name="o">Child object.</param>
		/// <returns>Child index.</returns>
		public override int GetObjectIndex(object o)
		{
			IScreenItem item = o as IScreenItem;
			return ParentScreen.GetObjectIndex(item);
		}
		/// <summary>
		/// Insert child object.
		/// </summary>
		/// <param name="o">Child object.</param>
		/// <param name="nextObject">Next child object.</param>
		public override void InsertObject(object o, object nextObject)
		{
			IScreenItem item = o as IScreenItem;
			IScreenItem nextItem = nextObject as IScreenItem;
			ParentScreen.InsertObject(item, nextItem);
		}
		/// <summary>
		/// Move child object.
		/// </summary>
		/// <param name="o">Child object.</param>
		/// <param name="nextObject">Next child object.</param>
		public override void MoveObject(object o, object nextObject)
		{
			IScreenItem item = o as IScreenItem;
			IScreenItem nextItem = nextObject as IScreenItem;
			ParentScreen.MoveObject(item, nextItem);
		}
		/// <summary>
		/// Override child object count.
		/// </summary>
		public override int ObjectCount
		{
			get
			{
				return ParentScreen == null ? 0 : ParentScreen.ObjectCount;
			}
		}
		/// <summary>
		/// Remove child object.
		/// </summary>
		/// <param name="o">Child object.</param>
		public override void RemoveObject(object o)
		{
			IScreenItem item = o as IScreenItem;
			ParentScreen.RemoveObject(item);
		}
		/// <summary>
		/// Replace child object.
		/// </summary>
		/// <param name="oNew">New child object.</param>
		/// <param name="oOld">Old child object.</param>
		public override void ReplaceObject(object oNew, object oOld)
		{
			IScreenItem itemNew = oNew as IScreenItem;
			IScreenItem itemOld = oOld as IScreenItem;
			ParentScreen.ReplaceObject(itemNew, itemOld);
		}
		/// <summary>
		/// Set child object enabled.
		/// </summary>
		/// <param name="o">Child object.</param>
		/// <param name="bEnabled">Enabled flag.</param>
		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			IScreenItem item = o as IScreenItem;
			ParentScreen.SetObjectEnabled(item, bEnabled);
		}
		/// <summary>
		/// Get item enabled cell.
		/// </summary>
		public CheckboxCell EnabledCell
		{
			get
			{
				return GetCell(0) as CheckboxCell;
			}
		}
		/// <summary>
		/// Get item plugin cell.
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
		/// Get screen object.
		/// </summary>
		public ScreenObject ParentScreen
		{
			get
			{
				return Object as ScreenObject;
			}
		}
		/// <summary>
		/// Override object name.
		/// </summary>
		public override string ObjectName
		{
			get
			{
				return ScreenItem.ObjectTypeName;
			}
		}
		/// <summary>
		/// Create item.
		/// </summary>
		/// <returns>Item.</returns>
		protected override ObjectItem NewItem()
		{
			return new ScreenItemRow(this);
		}
	}
}
