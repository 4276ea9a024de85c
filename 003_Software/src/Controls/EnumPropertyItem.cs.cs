/*
 * Edits a value held in a grid property item and copies it to and from a named property on the
 * parent object through PSReflection. EnumPropertyItem<T> keeps an enum value and its display text
 * in the cell's EnumCellData<T>. The month and show-level items only supply their cell and a
 * fallback value. ColorPropertyItem keeps a color and alpha level in a ColorCell and can also copy
 * the alpha to a second property. Each constructor must assign Cell before Value, Color or GetName
 * is used, because those members read the cell's data.
 */
using System.Drawing;
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Controls
{
	#region EnumPropertyItem class
	/// <summary>
	/// Subclasses must set Cell to an EnumCell&lt;T&gt;, which GetName casts to, and must supply
	/// default_value.
	/// </summary>
	public abstract class EnumPropertyItem<T> : PropertyItem
	{
		protected EnumPropertyItem(string sProperty,string sName,string sCaption) : base(sProperty,sName,sCaption) {}

		public EnumCellData<T> EnumData
		{
			// Null when no cell is set or its data is not EnumCellData<T>.
			get { return this.CellData as EnumCellData<T>; }
		}

		public T Value
		{
			set
			{
				// The setter writes both Value and Text so the shown name tracks the value; with
				// no EnumCellData the assignment is silently dropped.
				EnumCellData<T> data = EnumData;
				if (data != null)
				{
					data.Value = value;
					data.Text = GetName(value);

					// In case it is in a grid's item parent, we need to invalidate it.
					Invalidate(true);
				}
			}

			get
			{
				EnumCellData<T> data = EnumData;
				if (data != null)
				{
					return data.Value;
				}

				return default_value;
			}
		}

		/// <summary>
		/// Takes object but casts to T, so a value of another type throws InvalidCastException; the
		/// text comes from the cell's FormatValue.
		/// </summary>
		public string GetName(object value)
		{
			EnumCell<T> cell = this.Cell as EnumCell<T>;
			return cell.FormatValue((T)value);
		}

		/// <summary>
		/// On save the current Value is written to the property named Property on ParentObject; on
		/// load the read value goes through the Value setter so Text and invalidation update too.
		/// </summary>
		public override void UpdateData(bool bSave)
		{
			if (bSave)
			{
				PSReflection.SetProperty<T>(ParentObject, Property, Value);
			}
			else
			{
				Value = PSReflection.GetProperty<T>(ParentObject, Property);
			}
		}
		/// <summary>
		/// Returned by Value when the cell has no EnumCellData&lt;T&gt;.
		/// </summary>
		protected abstract T default_value
		{
			get;
		}
	}
	#endregion //EnumPropertyItem Class

	#region MonthPropertyItem class
	// PropertyItem that implements a MonthCell
	public class MonthPropertyItem : EnumPropertyItem<Month>
	{
		#region Constructors
		public MonthPropertyItem(string sProperty) : this(sProperty,string.Empty,string.Empty) {}
		public MonthPropertyItem(string sProperty,string sName) : this(sProperty,sName,string.Empty){}

		public MonthPropertyItem(string sProperty,string sName,string sCaption) : base(sProperty,sName,sCaption)
		{ 
			Cell = new MonthCell();
		}
		#endregion

		#region Instance Members
		protected override Month default_value
		{
			get { return Month.January; }
		}
		#endregion //Instance Members
	}
	#endregion //MonthPropertyItem Class

	#region ColorPropertyItem Class
	public class ColorPropertyItem : PropertyItem
	{
		#region Constructors
		public ColorPropertyItem(string sProperty) : this(sProperty,string.Empty,string.Empty) {}
		public ColorPropertyItem(string sProperty,string sName) : this(sProperty,sName,string.Empty) {}
		/// <summary>
		/// Left empty when no alpha property is synced; UpdateData checks this before touching
		/// alpha.
		/// </summary>
		private string m_sAlphaProperty = string.Empty;

		public ColorPropertyItem(string sProperty,string sName,string sCaption) : base(sProperty,sName,sCaption)
		{
			this.Cell = new ColorCell();
		}

		public ColorPropertyItem(string sProperty,string sName,string sCaption, bool bAllowTransparent)
			: base(sProperty, sName, sCaption)
		{
			ColorCell cell = new ColorCell();
			cell.AllowTransparent = bAllowTransparent;
			this.Cell = cell;
		}

		/// <summary>
		/// Note the alpha property name comes second here; a non-empty name is stored and also
		/// turns on transparency.
		/// </summary>
		public ColorPropertyItem(string sProperty, string sAlphaProperty, string sName, string sCaption)
			: base(sProperty, sName, sCaption)
		{
			ColorCell cell = new ColorCell();
			if (!string.IsNullOrEmpty(sAlphaProperty))
			{
				m_sAlphaProperty = sAlphaProperty;
				cell.AllowTransparent = true;
			}
			this.Cell = cell;
		}
		#endregion

		#region Instance Members
		public bool AllowTransparent
		{
			set
			{
				ColorCell cell = this.Cell as ColorCell;
				if (cell != null)
				{
					cell.AllowTransparent = value;
					Invalidate(true);
				}
			}

			get
			{
				ColorCell cell = this.Cell as ColorCell;
				if (cell != null)
				{
					return cell.AllowTransparent;
				}

				return false;
			}
		}

		/// <summary>
		/// Unlike AllowTransparent, the setter throws ObjectInit when Cell is not a ColorCell, and
		/// the getter then reports fully opaque 0xFF.
		/// </summary>
		public int AlphaLevel
		{
			set
			{
				ColorCell cell = this.Cell as ColorCell;
				if (cell != null)
				{
					cell.AlphaLevel = value;
					Invalidate(true);
				}
				else
				{
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
				}
			}

			get
			{
				ColorCell cell = Cell as ColorCell;
				if (cell != null)
				{
					return cell.AlphaLevel;
				}

				return 0xFF;
			}
		}

		public Color Color
		{
			set
			{
				ColorCell cell = this.Cell as ColorCell;
				if(cell != null)
				{
					cell.Color = value;
					Invalidate(true);
				}
				else
				{
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
				}
			}
			
			get
			{	
				ColorCell cell = Cell as ColorCell;
				if(cell != null)
				{
					return cell.Color;
				}

				return Color.Empty;
			}
		}

		/// <summary>
		/// Only a Color change is accepted; every other style, None included, throws NotSupported.
		/// </summary>
		public override void OnChanged(CellChangeStyle change)
		{
			if(change != CellChangeStyle.Color)
			{
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
			}
		}


		/// <summary>
		/// Loading sets Color before AlphaLevel, and each setter invalidates the item on its own.
		/// </summary>
		public override void UpdateData(bool bSave)
		{
			if(bSave)
			{
				PSReflection.SetProperty<Color>(ParentObject,Property,Color);
				if (string.IsNullOrEmpty(m_sAlphaProperty) == false)
					PSReflection.SetProperty<int>(ParentObject, m_sAlphaProperty, AlphaLevel);
			}
			else
			{
				Color = PSReflection.GetProperty<Color>(ParentObject, Property);
				if (string.IsNullOrEmpty(m_sAlphaProperty) == false)
					AlphaLevel = PSReflection.GetProperty<int>(ParentObject, m_sAlphaProperty);
			}
		}
		#endregion
	}
	#endregion //ColorPropertyItem Class

	#region ShowLevelTypePropertyItem Class
	// PropertyItem that implements a ShowLevelTypeCell
	public class ShowLevelTypePropertyItem : EnumPropertyItem<ShowLevelType>
	{
		#region Constructors
		public ShowLevelTypePropertyItem(string sProperty) : this(sProperty,string.Empty,string.Empty) {}
		public ShowLevelTypePropertyItem(string sProperty,string sName) : this(sProperty,sName,string.Empty) {}
		public ShowLevelTypePropertyItem(string sProperty, string sName, string sCaption) : base(sProperty,sName,sCaption)
		{	Cell = new ShowLevelTypeCell();	}
		#endregion

		#region Instance Members
		protected override ShowLevelType default_value
		{
			get { return ShowLevelType.InValueStack; }
		}
		#endregion //Instance Members
	}
	#endregion //ShowLevelTypePropertyItem Class
}
