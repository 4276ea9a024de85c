using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for ButtonCell.
	/// </summary>
	public class ButtonCell : Cell
	{
		#region Construction
        /// <summary>
        /// Construct the cell
        /// </summary>
        public ButtonCell()
        {}
        /// <summary>
        /// Construct the cell with the given style
        /// </summary>
        /// <param name="style">The style</param>
        public ButtonCell(CellStyle style):base(style)
        {}
		#endregion

		#region Methods

		#region Behavior

		///<summary>Draw the cell</summary>
		public override void Draw(CellDraw cellDraw)
		{
			ButtonCellData buttonData = ButtonData;
			Rectangle rcCellBounds = cellDraw.CellBounds;
			if (rcCellBounds.IntersectsWith(cellDraw.ClipBounds))
			{
				Graphics g = cellDraw.Graphics;
				bool bFocused = cellDraw.Focused;
                bool bDisabled = !cellDraw.Enabled;
                // The pressed state is shared by all cells, so it applies to this cell only when
                // the pressed data is this cell's data.
                bool bPressed = Cell.Pressed && (Cell._dropData == Data);
				// Drawn disabled when either the draw context or the button data is disabled.
				Canvas.DrawButton(g, buttonData.Caption, Font, StringAlignment, rcCellBounds, bDisabled || !buttonData.Enabled, bFocused, bPressed);
			}
        }
		///<summary>Return the cell data container</summary>
		public override ObjectInstanceData CreateData()
		{
			return new ButtonCellData();
		}

        /// <summary>
        /// The button cell data
        /// </summary>
        public ButtonCellData ButtonData { get {return Data as ButtonCellData;} }

		#region ICell Members
		///<summary>Calculate the minimum height required for this cell</summary>
		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
            return PSSDK.DefaultButtonSize.Height;
		}

		///<summary>Calculate the miniumum width required for this cell</summary>
		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
            int nButtonWidth = PSSDK.DefaultButtonSize.Width;

            ButtonCellData data = ButtonData;
            Size sizeText = Canvas.MeasureText(graphics, data.Caption, Font, StringFormat);
            // Adds a 4 px margin to the text but never goes below the default button width. For
            // example, text 30 wide with a default of 75 gives 75.
            return Math.Max(sizeText.Width + 4, nButtonWidth);
		}
		#endregion

		#region Input
        ///<summary>Handle the message</summary>
        public override bool IsInputKey(Keys keyData)
        {
            // These navigation keys are claimed as input keys; everything else is decided by the
            // base class.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.End:
                case Keys.Home:
                    return true;
            }
            return base.IsInputKey (keyData);
        }

        ///<summary>Handle the key down message</summary>
        public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
            Control control = ParentControl;
            //make sure the control exists and the cell is focused and enabled
            if (control != null && Enabled && Focus)
            {
                ButtonCellData buttonData = ButtonData;
                //make sure the button is enabled
                if (buttonData.Enabled)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Space:
                        case Keys.Enter:
                            //fire a pick event
                            DrawEditButton(true, rcCell);
                            Pick();
                            e.Handled = true;
                            break;
                    }
                }
            }

            //pass along to the base class if not handled here     
            if (!e.Handled)
                base.OnKeyDown(rcCell, e);
		}

        ///<summary>Handle the mouse double click message</summary>
        public override void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
        {
        }
        ///<summary>Handle the mouse down message</summary>
        public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
        {
            bool bPassAlong = false;
		    Control control = ParentControl;
            //make sure the control exists and the cell is clicked and enabled
            if (control != null && e.Button == MouseButtons.Left && Enabled && rcCell.Contains(e.Location))
            {
                // Releases any existing capture before taking it again for this press.
                control.Capture = false;
                ButtonCellData buttonData = ButtonData;
                //make sure the button is enabled
                if (buttonData.Enabled)
                {
                    IsPressed(true, rcCell);
                    control.Capture = true;
                    // When set, the press was handled here and the base class is skipped.
                    bPassAlong = true;
                }
            }
            //pass along to the base class if not handled here     
            if (!bPassAlong)
                base.OnMouseDown(rcCell, e);
        }
        ///<summary>Handle the mouse move message</summary>
        public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            //make sure the control exists
            if (control != null && control.Capture)
            {
                // While captured, leaving the cell shows the button released and returning shows
                // it pressed.
                bool bDown = rcCell.Contains(e.Location);
                IsPressed(bDown, rcCell);
            }
            else
            {
                //pass along to the base class if not handled here      
                base.OnMouseMove(rcCell, e);
            }
        }
        ///<summary>Handle the mouse up message</summary>
        public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            //make sure the control exists and the left button is up
            if (control != null && control.Capture && e.Button == MouseButtons.Left)
            {
                // Updates the pressed state from the release point first, so Pick fires only when
                // the mouse is released inside the cell.
                OnMouseMove(rcCell, e);
                control.Capture = false;
                if (Cell.Pressed)
                {
                    IsPressed(false, rcCell);
                    Pick();
                }
            }
            else
            {
                //pass along to the base class if not handled here      
                base.OnMouseUp(rcCell, e);
            }
        }
		#endregion
		#endregion
		#endregion
	}
}
