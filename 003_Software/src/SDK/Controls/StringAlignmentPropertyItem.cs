using System.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Represents a PropertyItem for setting an alignment.
	/// </summary>
	public class StringAlignmentPropertyItem : EnumPropertyItem<StringAlignment>
	{
		#region Construction

		/// <summary>
		/// Initializes an instance of the StringAlignmentPropertyItem class.
		/// </summary>
		public StringAlignmentPropertyItem(string sProperty) : this(sProperty, string.Empty, string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes an instance of the StringAlignmentPropertyItem class.
		/// </summary>
		public StringAlignmentPropertyItem(string sProperty, string sName) : this(sProperty, sName, string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes an instance of the StringAlignmentPropertyItem class.
		/// </summary>
		public StringAlignmentPropertyItem(string sProperty, string sName, string sCaption) : base(sProperty, sName, sCaption)
		{
			Cell = new StringAlignmentCell();
		}
		
		#endregion
		#region Methods

		/// <summary>
		/// Gets the value. 
		/// </summary>
		protected override StringAlignment default_value
		{
			get
			{
				return StringAlignment.Near;
			}
		}

		#endregion
	}
}
