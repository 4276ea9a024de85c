using System;
using System.Collections;

namespace App.Interop
{
	/// <summary>
	/// A value shown as text and sorted by the value itself.
	/// </summary>
	public class SortableValue : IComparable<SortableValue>
	{
		private readonly IComparable value;
		private readonly string text;

		public SortableValue(IComparable value, string text)
		{
			this.value = value;
			this.text = text;
		}

		public string Text
		{
			get { return this.text ?? ((this.value != null) ? this.value.ToString() : string.Empty); }
		}

		public int CompareTo(SortableValue other)
		{
			if (other == null)
			{
				return 1;
			}
			return Comparer.Default.Compare(this.value, other.value);
		}
	}
}
