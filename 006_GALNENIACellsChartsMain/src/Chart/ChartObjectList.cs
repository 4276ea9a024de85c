using System;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A list of the children of one kind of a chart (its pages or its panes), in its settings form.
	/// </summary>
	internal abstract class ChartObjectList<T> : ObjectItemList where T : class
	{
		private static DataFormats.Format s_clipboardFormat = DataFormats.GetFormat(typeof(T).FullName);

		protected ChartObjectList(string sCaption)
		{
			AddColumn(new CheckboxColumn(PropertyCaption.Enabled));
			AddColumn(new TextColumn(sCaption, GridColumnStyle.Enabled | GridColumnStyle.Sizable | GridColumnStyle.PadWidth | GridColumnStyle.AlignLeft, CellStyle.SingleLine | CellStyle.NotifyEdit));
			RefreshGrid();
		}

		private IObjectParent<T> Children
		{
			get { return Object as IObjectParent<T>; }
		}

		public override object CreateObject(object nextObject)
		{
			T child = Children.CreateObject(nextObject as T);
			OnAddObject(child);
			return child;
		}

		public override void ForEachObject(Action<object> action)
		{
			IObjectParent<T> children = Children;
			for (int n = 0; n < children.ObjectCount; n++)
				action(children.GetObject(n));
		}

		public override object GetObject(int nObject)
		{
			return Children.GetObject(nObject);
		}

		public override int GetObjectIndex(object o)
		{
			return Children.GetObjectIndex(o as T);
		}

		public override void InsertObject(object o, object nextObject)
		{
			Children.InsertObject(o as T, nextObject as T);
		}

		public override void MoveObject(object o, object nextObject)
		{
			Children.MoveObject(o as T, nextObject as T);
		}

		public override int ObjectCount
		{
			get { return (Children != null) ? Children.ObjectCount : 0; }
		}

		public override void RemoveObject(object o)
		{
			Children.RemoveObject(o as T);
		}

		public override void ReplaceObject(object oNew, object oOld)
		{
			Children.ReplaceObject(oNew as T, oOld as T);
		}

		public override void SetObjectEnabled(object o, bool bEnabled)
		{
			Children.SetObjectEnabled(o as T, bEnabled);
		}

		protected override DataFormats.Format ClipboardFormat
		{
			get { return s_clipboardFormat; }
		}
	}
}
