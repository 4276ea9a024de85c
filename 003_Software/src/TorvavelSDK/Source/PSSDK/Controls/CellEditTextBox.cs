using System;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Represents a cell-bound text box for editing a string cell.
	/// </summary>
	internal class CellEditTextBox : CydaRo.SDK.Controls.PSTextBox
	{
		const char xmlDefaultPasswordChar = '●';	// 25CF
		const char xpDefaultPasswordChar = '*';

		/// <summary>
		/// Creates a new textbox bound to the cell's input
		/// </summary>
		/// <param name="cell">Cell instance to hold this text box</param>
		public CellEditTextBox(CydaRo.SDK.Controls.Cell cell)
		{
			m_cell = cell;
			tm = EditTickCount;
		}

		#region Properties

		/// <summary>
		/// Returns the default password character used by the text box
		/// </summary>
		public static char DefaultPasswordChar
		{
			get
			{
				if (Application.RenderWithVisualStyles)
				{
                    return xmlDefaultPasswordChar;
				}
                return xpDefaultPasswordChar;
			}
		}

		/// <summary>
		/// Gets a TickCount number indicating the time the text
		/// box was created
		/// </summary>
		int EditTickCount
		{
			get
			{
				return (Environment.TickCount & 0x7fffffff);
			}
		}
		#endregion

		#region Start Editing Utility
		/// <summary>
		/// Create a new instance of the text box and append it to the
		/// appropriate grid or form
		/// </summary>
		public static CellEditTextBox Show(CydaRo.SDK.Controls.Cell cell, Rectangle rc, string strValue, 
			int nMaxLength, StringFormat sf, bool bSingleLine, bool bPassword)
		{
			Control pc = cell.ParentControl;
			CellEditTextBox tb = null;
			Graphics g = null;
			try
			{
				Font f = pc.Font;
				tb = new CellEditTextBox(cell);
				tb.BorderStyle = BorderStyle.None;
				tb.Font = f;

				g = pc.CreateGraphics();

				int nWidth = rc.Width;
				if (bSingleLine || string.IsNullOrEmpty(strValue))
					nWidth = int.MaxValue;
				
				Size sizBase = Canvas.MeasureText(g, string.Empty, f, nWidth, sf);
				Size sizText = Canvas.MeasureText(g, strValue, f, nWidth, sf);

				if (!bSingleLine)
					tb.Multiline = true;
				else if (sizText.Height < sizBase.Height)
					sizText.Height = sizBase.Height;
				int nh = Math.Max(rc.Height - sizText.Height, 0);
				rc.Y += nh/2;
				rc.Height = sizText.Height+1;

				tb.Bounds = rc;
				tb.MaxLength = nMaxLength;
				if (bPassword)
					tb.PasswordChar = DefaultPasswordChar;
				tb.Text = strValue;

				pc.Controls.Add(tb);
				tb.SetEditProperties();
			}
			catch (Exception e)
			{
				if (tb != null)
				{
					if (pc.Controls.Contains(tb))
						pc.Controls.Remove(tb);
					tb.Dispose();
					tb = null;
				}
				throw e;
			}
			finally
			{
				if (g != null)
					g.Dispose();
			}
			return (tb);
		}

		public void SetEditProperties()
		{
			Font = m_cell.Font;
			SelectAll();
			Show();
			Focus();
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Ensures that arrow keys and other similar events are
		/// passed back to the text box if pressed by the untrained
		/// user.
		/// </summary>
		/// <returns>True indicating that any keypress is handled</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		/// <summary>
		/// Exits edit mode on navigational keys or escapes removing changes
		/// </summary>
		/// <param name="e">Keyboard event arguments</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				switch (e.KeyCode)
				{
				    case Keys.Tab:
				    case Keys.Return:
					    m_cell.EndEdit(true);
					    e.Handled = true;
					    break;
				    case Keys.Escape:
					    m_cell.EndEdit(false);
					    e.Handled = true;
					    break;
				}
				if (!e.Handled)
					base.OnKeyDown(e);
			}
			catch (Exception ex)
			{
				CydaRo.SDK.PSSDK.ShowError(ex); // All events should catch exceptions
			}
		}

		/// <summary>
		/// Custom handling code for the text box lost focus message handler.
		/// </summary>
		/// <param name="e">Focus event arguments</param>
		protected override void OnLostFocus(EventArgs e)
		{
			try
			{
				base.OnLostFocus(e);
				m_cell.EndEdit(true);
			}
			catch
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Custom handling code for the text box double-click handler
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			try
			{
				base.OnMouseDoubleClick(e);
				if (m_cell != null && e.Button == MouseButtons.Left)
				{
					Point pt = new Point(Bounds.Location.X + e.Location.X, 
						Bounds.Location.Y + e.Location.Y);
					MouseEventArgs me = new MouseEventArgs(
						e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
					m_cell.OnMouseDoubleClick(m_cell.Bounds, me);
				}
			}
			catch (Exception ex)
			{
				CydaRo.SDK.PSSDK.ShowError(ex); // All events should catch exceptions
			}
		}

		/// <summary>
		/// Custom handling code for the text box mouse-down event - relays
		/// extra mouse-click as double-click on tree views
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
                if (e.Button == MouseButtons.Left && Capture)
				{
					int nTick = tm + SystemInformation.DoubleClickTime;
					if (EditTickCount <= nTick)
					{
						Point pt = new Point(Bounds.Location.X + e.Location.X, 
							Bounds.Location.Y + e.Location.Y);
						MouseEventArgs me = new MouseEventArgs(
							e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
						m_cell.OnMouseDoubleClick(m_cell.Bounds, me);
					}
					else 
						base.OnMouseDown(e);
				}
				else
					base.OnMouseDown(e);
			}
			catch (Exception ex)
			{
				CydaRo.SDK.PSSDK.ShowError(ex); // All events should catch exceptions
			}
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Reference to the parent cell object
		/// </summary>
		CydaRo.SDK.Controls.Cell m_cell;

		/// <summary>
		/// Tick timer indicating when the text box was created
		/// </summary>
		int tm;

		#endregion
	}
}
