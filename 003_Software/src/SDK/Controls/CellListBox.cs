namespace CydaRo.SDK.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Provides a generic cell ListBox control.
	/// </summary>
	[ToolboxItem(false)]
	public class CellListBox : ListBox, IDropDownControl
	{
		// The cell.
		private Cell m_cell;

		// The default value.
		private object m_oDefault;

		/// <summary>
		/// The constructor.
		/// </summary>
		public CellListBox()
		{
			// This virtual call runs before any subclass constructor body, so overrides must not
			// rely on subclass fields.
			InitializeControl();
			// Every item shares ItemHeight, and OnDrawItem throws unless a subclass overrides it.
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler(OnDrawItem);
		}

		/// <summary>
		/// An overload constructor.
		/// </summary>
		public CellListBox(Cell cell, int nItemWidth, int nItemHeight): this()
		{
			m_cell = cell;
			// InitializeControl sets Width to 1, so this widens to the item width and never
			// narrows.
			if (Width < nItemWidth)
			{
				Width = nItemWidth;
			}
			// Goes through the setter below, which calls CalcBoxHeight and so ItemCount, which
			// subclasses must override.
			ItemHeight = nItemHeight;
		}

		/// <summary>
		/// Called to draw a ListBox item.
		/// </summary>
		protected virtual void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Initializes the listbox.
		/// </summary>
		public virtual void Initialize()
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		/// <summary>
		/// Initializes the control.
		/// </summary>
		virtual protected void InitializeControl()
		{
			SuspendLayout();
			BorderStyle = BorderStyle.None;
			Width = 1;
			ResumeLayout(false);
		}

		/// <summary>
		/// Calculates teh listbox height.
		/// </summary>
		virtual protected void CalcBoxHeight()
		{
			// Shows 1 to 7 rows; e.g. 10 items at 16 pixels give 112 pixels, and an empty list
			// still shows one row.
			int nCount = ItemCount;
			if (nCount > 7)
			{
				nCount = 7;
			}
			else if (nCount < 1)
			{
				nCount = 1;
			}
			Height = (ItemHeight * nCount);
		}

		/// <summary>
		/// The text cell for this cell.
		/// </summary>
		public Cell Cell => m_cell;

		/// <summary>
		/// Gets the CellControl for the CellRow.
		/// </summary>
		public Control Control => this;

		/// <summary>
		/// Gets or sets the default cell value
		/// </summary>
		public object DefaultValue
		{
			get
			{
				return m_oDefault;
			}
			set
			{
				m_oDefault = value;
			}
		}

		/// <summary>
		/// Gets the number of items in the listbox.
		/// </summary>
		virtual protected int ItemCount
		{
			get
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// The item height.
		/// </summary>
		override public int ItemHeight
		{
			set
			{
				// Only a larger height is applied; smaller values are ignored.
				if (base.ItemHeight < value)
				{
					base.ItemHeight = value;
					CalcBoxHeight();
				}
			}
		}

		/// <summary>
		/// Does the cell support sorting?
		/// </summary>
		virtual public bool Sortable => m_cell.Sortable;

		/// <summary>
		/// Gets or sets the cell value.
		/// </summary>
		virtual public object Value
		{
			set
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
			get
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// The LostFocus handler.
		/// </summary>
		override protected void OnLostFocus(EventArgs e)
		{
			// Losing focus closes the hosting drop-down with OK, so clicking elsewhere commits the
			// choice.
			if (Parent is DropDownForm form)
			{
				if (form.Visible)
				{
					form.DoClose(DialogResult.OK);
				}
			}
			base.OnLostFocus(e);
		}

		/// <summary>
		/// The MouseClick handler.
		/// </summary>
		override protected void OnMouseClick(MouseEventArgs e)
		{
			// Base runs first, so MouseClick subscribers see the click before the drop-down
			// closes.
			base.OnMouseClick(e);
			DropDownForm form = Parent as DropDownForm;
			if (e.Button == MouseButtons.Left && Enabled
				&& form != null && form.Visible)
			{
				// Only left clicks inside the client area close the drop-down.
				if (ClientRectangle.Contains(e.Location))
				{
					form.DoClose(DialogResult.OK);
				}
			}
		}
	}
}
