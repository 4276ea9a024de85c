namespace CydaRo.SDK.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A numeric text box placed over a numeric cell while it is edited.
	/// </summary>
	internal class NumericEditBox : NumericTextBox
	{
		private Cell m_cell;

		public NumericEditBox(Cell cell)
		{
			m_cell = cell;
		}

		public static NumericEditBox Create(Cell cell, Rectangle rc, NumericCellData data, StringFormat format)
		{
			Control parent = cell.ParentControl;
			NumericEditBox box = new NumericEditBox(cell);
			try
			{
				box.BorderStyle = BorderStyle.None;
				box.Font = cell.Font;
				box.AllowNegative = data.AllowNegative;
				box.AllowReal = data.AllowReal;
				box.Minimum = data.Minimum;
				box.Maximum = data.Maximum;
				box.Value = data.Value;
				switch (format.Alignment)
				{
					case StringAlignment.Center:
						box.TextAlign = HorizontalAlignment.Center;
						break;
					case StringAlignment.Far:
						box.TextAlign = HorizontalAlignment.Right;
						break;
				}
				box.Bounds = rc;
				parent.Controls.Add(box);
				box.SelectAll();
				box.Show();
				box.Focus();
			}
			catch
			{
				if (parent.Controls.Contains(box))
					parent.Controls.Remove(box);
				box.Dispose();
				throw;
			}
			return box;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Tab:
				case Keys.Return:
					m_cell.EndEdit(true);
					e.Handled = true;
					return;
				case Keys.Escape:
					m_cell.EndEdit(false);
					e.Handled = true;
					return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			m_cell.EndEdit(true);
		}
	}
}
