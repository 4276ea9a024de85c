using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for GridRow.
	/// </summary>
	public abstract class GridRow : DisposableObject
	{
		#region Constants
		/// <summary>
		/// Negative sentinels so they can never be mistaken for a real index or pixel height.
		/// </summary>
		public const int BadIndex = -1;
		public const int DefaultHeight = -2;
		public const int VariableHeight = -1;
		public const int BadTop = Int32.MinValue;
		#endregion

		#region Private Members

		private object m_Data = null;
		private int	mn_Index = BadIndex;
		/// <summary>
		/// Top starts at BadTop, which marks a row that has not been positioned yet.
		/// </summary>
		private Rectangle	m_Bounds = new Rectangle(0,BadTop,0,0);	// Rectangle used to store row position
		private int mn_MinHieght = 0;
		private GridRowStyle meStyle = GridRowStyle.Enabled;

		#endregion

		#region Instance Members

		public override string LockName
		{ 
			get{return "GridRow";}
		}

		protected override bool PerformDisposeOperation()
		{
			return base.PerformDisposeOperation();
		}

		#endregion

		#region Instance Properties

		public Rectangle		Bounds	{get{return m_Bounds;}	set{m_Bounds=value;}}			// Rectangle position
		public object Data 	{ set {m_Data = value;} get {return m_Data;} }

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public	int		Index	{get{return mn_Index;}	set{mn_Index=value;}}			// Index of grid row
		/// <summary>
		/// Height and Top write straight into m_Bounds. Top moves Y only, so the height is kept.
		/// </summary>
		public	int		Height	{get{return m_Bounds.Height;}	set{m_Bounds.Height=value;}}	// Height of row
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public int MinHeight {set{mn_MinHieght = value;} get{return mn_MinHieght;}}
		public int Top							{get{return m_Bounds.Top;}	set{m_Bounds.Y=value;}}	// Starting point

		// Style accessors
		public bool Disposed					{ get{return ((meStyle & GridRowStyle.Disposed)		!= 0);} protected set{SetStyle(GridRowStyle.Disposed,value);}  }
		public virtual bool Enabled				{ get{return ((meStyle & GridRowStyle.Enabled)		!= 0);} set{SetStyle(GridRowStyle.Enabled,value);}  }
		public bool Expanded					{ get{return ((meStyle & GridRowStyle.Expanded)		!= 0);} set{SetStyle(GridRowStyle.Expanded,value);}  }
		public bool Selected					{ get{return ((meStyle & GridRowStyle.Selected)		!= 0);} set{SetStyle(GridRowStyle.Selected,value);}  }
		public bool UpdateParent				{ get{return ((meStyle & GridRowStyle.UpdateParent)	!= 0);} set{SetStyle(GridRowStyle.UpdateParent,value);}  }

		#endregion

		#region Private Methods

		// Set or clear a style flag
		private void SetStyle(GridRowStyle style, bool bSet)
		{
			if(bSet)
			{
				// Style is a bit set. SetStyle changes only the bits passed in and leaves the
				// other flags untouched.
				meStyle |= style;
			}
			else
			{
				meStyle &= ~style;
			}
		}

		#endregion

		#region Instance Methods

		/// <summary>
		/// Draws the row into the area described by the passed in CellDraw.
		/// Implemented by the overriding classes.
		/// </summary>
		/// <param name="cellDraw"></param>
		public abstract void Draw(CellDraw cellDraw);

		// Advance the alternating row state of the cell drawing
		public virtual void BumpAlternating(CellDraw cellDraw)
		{
			cellDraw.BumpAlternatingRow();
		}

		// Create and destroy cells in a row
		public virtual void CreateCellData(int nColumn)
		{
		}

		public virtual void DestroyCellData(int nColumn)
		{
		}

		public virtual void DrawHeader(CellDraw cellDraw)
		{
			int ix = Index;
			string tHeading;
			if(ix != BadIndex)
			{
				// Headers are one-based, so Index 0 shows "1". A row still at BadIndex gets an
				// empty heading.
				ix++;
				tHeading = ix.ToString();
			}
			else
			{
				tHeading = string.Empty;
			}

			// The header is greyed if either the row or the drawing context is disabled. It is
			// highlighted only when both are selected.
			bool bEnabled = this.Enabled && cellDraw.Enabled;
			bool bSelected = cellDraw.Selected && this.Selected;

			Canvas.DrawHeader(cellDraw.Graphics,tHeading,cellDraw.Font,StringAlignment.Center,cellDraw.CellBounds,!bEnabled,false,bSelected);
		}

		// Get Cell at specified column
		public virtual Cell GetCell(int nColumn)				{return null;}

		// Get column of cell
		public virtual int GetCellColumn(Cell cell)				{ return BadIndex; }

		// Returns the Cell data for the Cell at the specified column.
		public virtual CellInstanceData	GetCellData(int nColumn)	{return null;}

		public virtual void AddCellData(int nColumn)			{}

		// Remove Cell data that is to be removed
		public virtual void RemoveCellData(int nColumn)			{}

		// Move Cell Data from one column to another
		public virtual void MoveCellData(int nSourceColumn,int nDestColumn){}

		// Set a cells data
		public virtual void SetCellData(int nColumn,CellInstanceData data){}

		#endregion

		#region Virtual Instance Properties

		// Return the column that initial focus is given to
		public virtual int DefaultColumnIndex {get{return 0;}}

		// returns a IDisplayInfo interface that the editor can use to test how the
		// row is displayed.
		public virtual IDisplayInfo DisplayInfo		{get{return null;}}

		// Check to see if this row can be expanded into a hierarchy
		public virtual bool Expandable				{get{return false;}}

		// Return true if row has a fixed height - used by editor
		public virtual bool FixedHeight				{get{return false;}}

		// Grid columns that this row supports
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public abstract GridColumnCollection Columns {get;set;}

		#endregion

		#region Virtual Instance Methods

		// This method is called when the grid row is activated.
		// The implementation of this is defined in the concrete implementation
		// of your GridRow object.
		public virtual void Activate()
		{
		}

		// Get minimum height
		public virtual int GetMinHeight(Graphics g,Font font,int nWidth){return 1;}	// Return mininum height of row

		// Called when OS the colors changed
		public virtual void OnSystemColorsChanged(EventArgs e)
		{
		}

		// Update the clip state of Cells
		public virtual void UpdateClipState()
		{
		}

		// Synchronize data between row and grid's parent
		public virtual void UpdateData(bool bSave)
		{
		}

		#endregion
	}
}
