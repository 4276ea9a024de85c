/*
 * Draws a number as plain text and edits it in a floating NumericEditBox, which is held statically
 * so only one exists at a time. A mouse-down in the parse area or an input key calls StartEdit,
 * which sets Editing and creates the box; the key that started the edit is forwarded to the box.
 * EndEdit runs the base first, then on commit stores a differing value and raises Changed, and
 * finally disposes the box and returns focus to the parent control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
namespace CydaRo.SDK.Controls
{
	public class NumericCell : Cell
	{
		/// <summary>
		/// Matches the style the parameterless constructor passes.
		/// </summary>
		public const CellStyle DefaultStyle = CellStyle.SingleLine | CellStyle.AllowParse;
		private static NumericEditBox editBox;
		public NumericCell(): base(CellStyle.SingleLine | CellStyle.AllowParse)
		{
		}
		public NumericCell(CellStyle style): base(style)
		{
		}
		static NumericCell()
		{
		}
		public override void Draw(CellDraw cellDraw)
		{
			NumericCellData numericCellDatum = this.NumericData;
			Rectangle rectangle = cellDraw.CellBounds;
			if (!rectangle.IntersectsWith(cellDraw.ClipBounds))
			{
				return;
			}
			Graphics graphics = cellDraw.Graphics;
			Font font = this.Font;
			bool flag = cellDraw.Focused;
			bool flag2 = cellDraw.Selected;
			bool editing = base.Editing;
			// Selected is cleared while editing and restored after the text is drawn, so the
			// change lasts only for this paint.
			if (flag2 && editing)
			{
				cellDraw.Selected = false;
			}
			Rectangle stringBounds = this.GetStringBounds(graphics, font, rectangle);
			string displayText = numericCellDatum.DisplayText;
			graphics.FillRectangle(cellDraw.ActiveBackBrush, rectangle);
			if (!string.IsNullOrEmpty(displayText))
			{
				Canvas.DrawText(graphics, displayText, font, stringBounds, this.StringFormat, cellDraw.ActiveTextBrush);
			}
			cellDraw.Selected = flag2;
			// The focus rectangle is omitted during editing.
			if (flag && !editing)
			{
				Canvas.DrawFocus(graphics, rectangle);
			}
		}
		/// <summary>
		/// Text is inset 2 pixels on each side and centred vertically; single-line text is measured
		/// with unlimited width.
		/// </summary>
		protected Rectangle GetStringBounds(Graphics graphics, Font font, Rectangle rcItem)
		{
			NumericCellData numericCellDatum = this.NumericData;
			int width = rcItem.Width - 4;
			Size size = Canvas.MeasureText(graphics, numericCellDatum.DisplayText, font, (this.SingleLine ? 0x7fffffff : width), this.StringFormat);
			return new Rectangle(rcItem.Left + 2, rcItem.Top + (rcItem.Height - size.Height) / 2, width, size.Height);
		}
		public override void EndEdit(bool bCommit)
		{
			if (!base.Editing)
			{
				return;
			}
			base.EndEdit(bCommit);
			NumericCellData numericCellDatum = this.NumericData;
			if (NumericCell.editBox != null)
			{
				try
				{
					if (bCommit)
					{
						double value = NumericCell.editBox.Value;
						// Calls Changed only when the edited value actually differs from the
						// stored value.
						if (value.CompareTo(numericCellDatum.Value) != 0)
						{
							numericCellDatum.Value = value;
							this.Changed();
						}
					}
				}
				catch (Exception exception)
				{
					PSSDK.ShowError(exception);
				}
				finally
				{
					// The box is always hidden, removed, disposed and cleared, even if the commit
					// throws, so the next StartEdit creates a new one.
					NumericCell.editBox.Hide();
					Control parentControl = base.ParentControl;
					if (parentControl.Controls.Contains(NumericCell.editBox))
					{
						parentControl.Controls.Remove(NumericCell.editBox);
					}
					NumericCell.editBox.Dispose();
					NumericCell.editBox = null;
					parentControl.Focus();
				}
			}
		}
		private void StartEdit(Rectangle Rect)
		{
			Control parentControl = base.ParentControl;
			if (parentControl == null || !this.AllowParse || base.Editing || !this.Enabled || this.ReadOnly)
			{
				return;
			}
			parentControl.Capture = false;
			try
			{
				NumericCellData numericCellDatum = this.NumericData;
				// Insets the editor inside the cell. For example, a 100×20 rectangle at (10,5)
				// becomes 92×16 at (14,7).
				Rect.X += 4;
				Rect.Y += 2;
				Rect.Width -= 8;
				Rect.Height -= 4;
				// Editing is set before the box is created and reset if creation throws, so a
				// failed start leaves the cell out of editing.
				base.Editing = true;
				NumericCell.editBox = NumericEditBox.Create(this, Rect, numericCellDatum, this.StringFormat);
			}
			catch (Exception exception)
			{
				base.Editing = false;
				PSSDK.ShowError(exception);
			}
		}
		public override ObjectInstanceData CreateData()
		{
			return new NumericCellData();
		}
		public override Font Font
		{
			get
			{
				ICellParent parent = base.Parent;
				if (parent != null)
				{
					return parent.CellFont(this, false);
				}
				// Without a parent, the default font is used.
				return PSSDK.GetFont(FontType.Default);
			}
		}
		public NumericCellData NumericData
		{
			get
			{
				return base.Data as NumericCellData;
			}
		}
		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
			NumericCellData numericCellDatum = this.NumericData;
			nWidth -= 4;
			Size size = Canvas.MeasureText(graphics, numericCellDatum.DisplayText, this.Font, (this.SingleLine ? 0x7fffffff : nWidth), this.StringFormat);
			// The height is the text height plus 4, but never less than a scroll-bar arrow.
			int height = Math.Max(size.Height + 4, SystemInformation.VerticalScrollBarArrowHeight);
			return height;
		}
		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			NumericCellData numericCellDatum = this.NumericData;
			// Single-line cells fit their measured text plus 4; multi-line cells use a fixed 40.
			int width = (!this.SingleLine ? 40 : Canvas.MeasureText(graphics, numericCellDatum.DisplayText, this.Font, this.StringFormat).Width + 4);
			return width;
		}
		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			if (this.IsInputKey(e.KeyCode))
			{
				Rectangle rectangle = this.GetParseRect(rcCell);
				this.StartEdit(rectangle);
				if (NumericCell.editBox != null)
				{
					// The starting key is forwarded to the new box, so the first keystroke becomes
					// input.
					PSSDK.DoKeyPress(NumericCell.editBox, e.KeyData);
					return;
				}
			}
		}
		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			Rectangle rectangle = this.GetParseRect(rcCell);
			// Only clicks inside the parse area start an edit.
			if (rectangle.Contains(e.Location))
			{
				this.StartEdit(rectangle);
			}
		}
	}
}
