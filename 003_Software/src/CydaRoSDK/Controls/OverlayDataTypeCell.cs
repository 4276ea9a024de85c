/*
 * An enum cell for overlay data types. Its value text comes from a caller-supplied name delegate
 * when one is set, and from fixed overlay manager strings otherwise. GetTypeString maps Data1 to
 * Data10, Default and DefaultPlus1 to DefaultPlus9 to those strings and throws for any other
 * value. MaxDisplayText and the drop-down list box do not depend on the delegate; the list box is
 * sized from the owning cell's drop rectangle.
 */
using System;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for OverlayDataTypeCell.
	/// </summary>
	public class OverlayDataTypeCell : EnumCell<OverlayDataType>
	{
		/// <summary>
		/// An optional renaming of values; when it is null, FormatValue falls back to
		/// GetTypeString.
		/// </summary>
		private OverlayNameDelegate m_nameDelegate;

		#region Constructors ...

		public OverlayDataTypeCell()
		{
		}

		/// <summary>
		/// Constructor used for Cell.CreateCell.
		/// </summary>
		public OverlayDataTypeCell(CellStyle style)
			: base(style)
		{
		}

		#endregion Constructors ...

		#region Properties ...

		#region Public Functions ...
		public override string FormatValue(OverlayDataType value)
		{
			// The delegate's result is returned as is, even for values that GetTypeString would
			// reject with an exception.
			if (m_nameDelegate != null)
				return m_nameDelegate(value);
			return GetTypeString(value);
		}

		/// <summary>
		/// Ignores any name delegate, so callers of this static method always get the fixed names
		/// from the overlay manager.
		/// </summary>
		public static String GetTypeString(OverlayDataType value)
		{
			switch (value)
			{
				case OverlayDataType.Data1:
					return OverlayManager.sData1;
				case OverlayDataType.Data2:
					return OverlayManager.sData2;
				case OverlayDataType.Data3:
					return OverlayManager.sData3;
				case OverlayDataType.Data4:
					return OverlayManager.sData4;
				case OverlayDataType.Data5:
					return OverlayManager.sData5;
				case OverlayDataType.Data6:
					return OverlayManager.sData6;
				case OverlayDataType.Data7:
					return OverlayManager.sData7;
				case OverlayDataType.Data8:
					return OverlayManager.sData8;
				case OverlayDataType.Data9:
					return OverlayManager.sData9;
				case OverlayDataType.Data10:
					return OverlayManager.sData10;
				case OverlayDataType.Default:
					return OverlayManager.sDefault;
				case OverlayDataType.DefaultPlus1:
					return OverlayManager.sDefaultPlus1;
				case OverlayDataType.DefaultPlus2:
					return OverlayManager.sDefaultPlus2;
				case OverlayDataType.DefaultPlus3:
					return OverlayManager.sDefaultPlus3;
				case OverlayDataType.DefaultPlus4:
					return OverlayManager.sDefaultPlus4;
				case OverlayDataType.DefaultPlus5:
					return OverlayManager.sDefaultPlus5;
				case OverlayDataType.DefaultPlus6:
					return OverlayManager.sDefaultPlus6;
				case OverlayDataType.DefaultPlus7:
					return OverlayManager.sDefaultPlus7;
				case OverlayDataType.DefaultPlus8:
					return OverlayManager.sDefaultPlus8;
				case OverlayDataType.DefaultPlus9:
					return OverlayManager.sDefaultPlus9;
				// Any value outside the twenty cases above raises InvalidType instead of returning
				// a blank name.
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}
		#endregion Public Functions ...

		#region Public Attributes ...
		#region Cell Attributes ...

		#endregion Cell Attributes ...
		#region Data Attributes ...
		public override string MaxDisplayText
		{
			// Always the fixed DefaultPlus9 string, even when NameDelegate supplies different
			// names for display.
			get { return GetTypeString(OverlayDataType.DefaultPlus9); }
		}

		public OverlayNameDelegate NameDelegate
		{
			get { return m_nameDelegate; }
			set { m_nameDelegate = value; }
		}
		#endregion Data Attributes ...
		#endregion Public Attributes ...

		#endregion Properties ...

		#region Functions ...
		#region Plugins ...
		/// <summary>
		/// Creates the drop down control
		/// </summary>
		/// <returns>DropDownControl the drop down control to display when the drop button is clicked</returns>
		public override IDropDownControl CreateDropDown()
		{
			// The list box takes its width and height from the cell's current drop rectangle.
			return new OverlayDataTypeListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
		}

		#endregion Plugins ...
		#endregion Functions ...
	}

}
