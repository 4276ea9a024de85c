using System;
using System.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Data of a combo box cell: the text shown and the bounds it was last drawn in.
	/// </summary>
	public class ComboBoxCellData : CellInstanceData
	{
		private string m_text = string.Empty;
		private Rectangle m_bounds = Rectangle.Empty;

		public ComboBoxCellData()
		{
		}

		public ComboBoxCellData(object parent)
			: base(parent)
		{
		}

		public override int CompareTo(CellInstanceData other)
		{
			return string.Compare(DisplayText, (other != null) ? other.DisplayText : null, false);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
			ComboBoxCellData data = o as ComboBoxCellData;
			if (data != null)
				m_text = data.m_text;
		}

		public override Rectangle Bounds
		{
			get { return m_bounds; }
			set { m_bounds = value; }
		}

		public override string Text
		{
			get { return m_text; }
			set { m_text = (value != null) ? value : string.Empty; }
		}
	}
}
