using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for PropertyItem.
	/// </summary>
	public class PropertyItem : GridRow
	{
		#region Private Members

		/// <summary>
		/// A property row has exactly two columns. Column 0 shows the caption from m_CellData, and
		/// column 1 shows m_Cell.
		/// </summary>
		private Cell m_Cell = null;
		private GridColumnCollection m_Columns;
		private TextCellData m_CellData;
		private string m_Name = string.Empty;
		private string m_Property = string.Empty;

		#endregion

		#region Constructor

		public PropertyItem(String sProperty, String sName, String sCaption)
		{ 
			m_Property	= sProperty;
			m_Name = sName;

			// Create text data
			m_CellData = new TextCellData(TextCellStyle.UseTextColor|TextCellStyle.UseBackColor);
			// Caption falls back to the name, then to the property name, when the earlier values
			// are null or empty.
			if(!string.IsNullOrEmpty(sCaption))
			{
				m_CellData.Text = sCaption;
			}
			else if(!string.IsNullOrEmpty(sName))
			{
				m_CellData.Text = sName;
			}
			else
			{
				m_CellData.Text = sProperty;
			}

			// Sets the caption colors for the initial Enabled state. Later changes go through the
			// Enabled setter.
			SetColors();
		}

		#endregion

		#region Instance Properties

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public	Cell		Cell
		{
			set
			{
				// Clearing the cell detaches its data. Assigning a cell always gives it fresh data
				// from CreateData, replacing whatever that cell held before.
				if(value == null && m_Cell != null)
				{
					m_Cell.Data = null;
				}
				m_Cell = value;
				if(m_Cell != null)
				{
					m_Cell.Data = m_Cell.CreateData();
				}
			}
			get{return m_Cell;}
		}

		public CellInstanceData CellData
		{
			get
			{
				if(m_Cell != null)
				{
					return m_Cell.Data as CellInstanceData;
				}
				return null;
			}
		}

		public string	Caption
		{
			get{return m_CellData.DisplayText;}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public override GridColumnCollection Columns
		{
			get{return m_Columns;}
			set{m_Columns = value;}
		}

		// Tell editor which column we want to default to
		public override int DefaultColumnIndex {get{return 1;}}

		public override bool Enabled
		{
			get{return base.Enabled;}
			set
			{
				if(base.Enabled!=value)
				{
					base.Enabled = value;
					SetColors();
				}
			}
		}

		// Return name of this property
		public String		Name
		{
			get{return m_Name;}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		public ICellParent	Parent{set{m_Cell.Parent=value;} get{return m_Cell.Parent;}}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		XmlIgnore
		]
		// This property returns the parent that this PropertyItem, not the parent of the Cell
		public object ParentObject
		{
			get
			{
				// Null when the cell's parent is not an IPropertyItemParent. UpdateData in
				// subclasses then passes null to PSReflection.
				IPropertyItemParent pipParent = Parent as IPropertyItemParent;
				if(pipParent != null)
				{
					return pipParent.ParentObject;
				}

				return null;
			}
		}

		// Return the property
		public String		Property{get{return m_Property;}}

		#endregion

		#region Instance Methods

		// Draws each visible column of the row and the grid lines between them.
		override public void Draw(CellDraw cellDraw)
		{
			Graphics g = cellDraw.Graphics;
			Rectangle r = cellDraw.CellBounds;
			Rectangle hitRect = cellDraw.ClipBounds;
			bool bEnabled = cellDraw.Enabled;
			bool bFocused = cellDraw.Focused;
			bool bSelected = cellDraw.Selected;
			int nGap = cellDraw.GridGap;

			bool Selected;
			bool	bGridEnabled = (Enabled)?bEnabled:false;

			int			n;

			int cols = m_Columns.ColumnCount;
			int right = r.Right;
			GridColumn gc;
			// r walks rightwards one column at a time from StartColumn. Its width is rebuilt for
			// each column.
			r.Width = 0;
			for(n = cellDraw.StartColumn;n < cols;n++)
			{
				gc = m_Columns.GetColumn(n);
				// The gap is included first so a column whose grid line reaches the clip still
				// draws. Columns wholly left of the clip are skipped but still advance X.
				r.Width = gc.Width + nGap;

				if(r.Right >= hitRect.Left)
				{
					// Cell content excludes the gap, and the grid line is drawn at r.Right. The
					// gap is added back so the next column starts after the line. For example,
					// with X=0, width 100 and gap 1, the cell spans 0..100, the line is at 100 and
					// the next X is 101.
					r.Width -= nGap;

					cellDraw.CellBounds = r;
					// A cell counts as selected if its row or its column is selected. Focus also
					// needs grid focus and column focus.
					Selected = this.Selected || gc.Selected;
					cellDraw.Enabled = bGridEnabled && gc.Enabled;
					cellDraw.Selected = bSelected && Selected;
					cellDraw.Focused = bFocused && Selected && gc.Focused;

					gc.Draw(cellDraw);
				
					if(nGap > 0)
					{
						Canvas.DrawLine(g,cellDraw.GridLinesPen,r.Right,r.Top,r.Right,r.Bottom);
						r.Width += nGap;
					}
				}

				r.X = r.Right;
				if(r.X > right)
				{
					break;
				}
			}

			// Reset members
			cellDraw.Enabled = bEnabled;
			cellDraw.Focused = bFocused;
			cellDraw.Selected = bSelected;
		}

		// The lock name is the name of this property
		public override string LockName
		{ 
			get{return Name;}
		}

		#endregion

		#region Private Methods

		private void SetColors()
		{
			if(Enabled)
			{
				m_CellData.BackColor	= Color.Empty;
				m_CellData.TextColor	= SystemColors.ControlText;
			}
			else
			{
				m_CellData.BackColor	= SystemColors.Control;
				m_CellData.TextColor	= SystemColors.GrayText;
			}
		}

		#endregion

		#region Instance Methods

		// Activate row
		public override void Activate()
		{
			// Set the column cell data for the propertyitem
			GridColumn gc = m_Columns.GetColumn(0);
			// Requires column 1 to be a VariantColumn. Otherwise vgc is null and the assignment
			// throws.
			gc.CellData = m_CellData;

			// Set the utilized column's cell data for the propertyitem
			VariantColumn vgc = m_Columns.GetColumn(1) as VariantColumn;
			vgc.Cell = m_Cell;
		}

		// Set the PropertyItem as invalid and force the editor to update it
		public void Invalidate(bool bUpdate)
		{
			// Prefers letting the owning parent invalidate the item. Without one, only the value
			// cell in column 1 is invalidated.
			IPropertyItemParent pipParent = Parent as IPropertyItemParent;
			if(pipParent != null)
			{
				pipParent.InvalidateItem(this,bUpdate);
			}
			else
			{
				Cell c = GetCell(1);
				if(c != null)
				{
					c.Invalidate(bUpdate);
				}
			}
		}

		#endregion

		#region Virtual Member Implementation

		#region Instance Methods

		// Create and destroy cells in a row
		public override void AddCellData(int nColumn)
		{
			// At this point, the user should already have associated a cell with this propertyitem.
			// We can assume alot of things here since if it null, then there is no need to forward
			// the add cell data. If the Cell's data is null then we know we can't add a cell's instance
			// data since this cell has not been initialized to have instance data
			// Also we are making the limit of 2 columns.
			if(m_Columns == null || m_Cell == null || m_Cell.Data == null || m_CellData == null || m_Columns.ColumnCount != 2)
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		// Get Cell at specified column
		public override Cell GetCell(int nColumn)
		{
			return m_Columns.GetCell(nColumn);
		}

		// Get column of cell
		public override int GetCellColumn(Cell cell)
		{
			return m_Columns.GetCellColumn(cell);
		}

		// Get cell data at the particular column
		public override CellInstanceData GetCellData(int nColumn)
		{
			// Only columns 0 (caption) and 1 (value) exist. Any other index throws.
			if(nColumn == 0)
			{
				return m_CellData;
			}
			else if(nColumn == 1)
			{
				return m_Cell.Data as CellInstanceData;
			}
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		#endregion

		#region Virtual Instance Methods

		public virtual void OnChanged(CellChangeStyle change)
		{
			// Any change is unhandled by the base property item
			if(change!= CellChangeStyle.None)
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}

		/// <summary>
		/// The base item supports none of these actions. Subclasses override the ones their cell
		/// handles.
		/// </summary>
		public virtual void OnCopy(){throw new PSSDKException(PSSDKExceptionCode.NotSupported);}
		public virtual bool OnEdit(){throw new PSSDKException(PSSDKExceptionCode.NotSupported);}
		public virtual void OnParse(){throw new PSSDKException(PSSDKExceptionCode.NotSupported);}
		public virtual void OnPaste(){throw new PSSDKException(PSSDKExceptionCode.NotSupported);}
		public virtual bool OnPick(){throw new PSSDKException(PSSDKExceptionCode.NotSupported);}

		#endregion

		#endregion
	}
}
