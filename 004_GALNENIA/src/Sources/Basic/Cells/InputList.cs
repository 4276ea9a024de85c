using System;

using CydaRo.Client.Objects;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
using A;


namespace GALNENIA.Cells.Basic
{
	public sealed class InputList : ObjectItemList
	{
		public InputList()
		{
			AddColumn(new PluginColumn(Resources.sItem, GridColumn.DefaultStyle | GridColumnStyle.PadWidth));

			RefreshGrid();

			ShowSelection = false;
		}

		protected override ObjectItem NewItem()
		{
			return new InputListRow(this);
		}

		public override void ForEachObject(Action<object> action)
		{
			action(Input.Value);
		}

		public override object GetObject(int nObject)
		{
			return Input.Value;
		}

		public override int GetObjectIndex(object o)
		{
			return 0; // Can only ever be zero!
		}

		public override int ObjectCount
		{
			get {
				return 1;
			}
		}


		public override bool CanNew
		{
			get
			{
				return false;
			}
		}


		protected override System.Windows.Forms.DataFormats.Format ClipboardFormat
		{
			get
			{
				return mObjectFormat;
			}
		}

		static System.Windows.Forms.DataFormats.Format mObjectFormat = System.Windows.Forms.DataFormats.GetFormat(typeof(ValueObject).FullName);


		public override string ObjectName
		{
			get
			{
				return Input.ObjectTypeName;
			}
		}


		public PluginCell InputCell
		{
			get {
				return GetCell(0) as PluginCell;
			}
		}

		public ValueObject Input
		{
			get {
				return Object as ValueObject;
			}
		}
	}
}
