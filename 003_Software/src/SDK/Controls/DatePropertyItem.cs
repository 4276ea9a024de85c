using System;
using System.Reflection;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Represents a PropertyItem for entering or changing a date.
	/// </summary>
	public class DatePropertyItem : PropertyItem
	{
		#region Construction

		/// <summary>
		/// Initializes an instance of the DatePropertyItem class.
		/// </summary>
		public DatePropertyItem(string sProperty) : this(sProperty, string.Empty, string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes an instance of the DatePropertyItem class.
		/// </summary>
		public DatePropertyItem(string sProperty, string sName) : this(sProperty, sName, string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes an instance of the DatePropertyItem class.
		/// </summary>
		public DatePropertyItem(string sProperty, string sName, string sCaption) : base(sProperty, sName, sCaption)
		{
			// CellData is expected to be DateCellData; if it is another type, DateTime reads
			// DateTime.MinValue and ignores writes.
			Cell = new DateCell();
		}
		
		#endregion
		#region Properties

		/// <summary>
		/// Gets/sets the value.
		/// </summary>
		public DateTime DateTime
		{
			get
			{
				DateCellData data = DateCellData;
				if(data != null)
					return data.Date;
				// DateTime.MinValue also stands for "no date cell", so it cannot be told apart
				// from a stored minimum date.
				return DateTime.MinValue;
			}
			set
			{
				DateCellData data = DateCellData;
				// Without date cell data the value is dropped and the item is not invalidated.
				if(data != null)
				{
					data.Date = value;
					Invalidate(true);
				}
			}
		}
		
		internal DateCellData DateCellData
		{
			get
			{
				return CellData as DateCellData;
			}
		}
		
		#endregion
		#region Methods

		/// <summary>
		/// Updates the underlying data properties.
		/// </summary>
		public override void UpdateData(bool bSave)
		{
			// bSave true copies the shown date into the parent's property; false loads it back
			// through the setter, which also invalidates.
			if(bSave)
				PSReflection.SetProperty(ParentObject, Property, DateTime);
			else
				DateTime = PSReflection.GetProperty<DateTime>(ParentObject, Property);
		}

		#endregion
	}
}
