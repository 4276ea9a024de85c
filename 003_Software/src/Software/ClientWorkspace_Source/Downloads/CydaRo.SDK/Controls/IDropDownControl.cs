using System.Windows.Forms;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface for drop down.
	/// </summary>
	public interface IDropDownControl
	{
		/// <summary>
		/// Get the drop down control as a control for layout.
		/// </summary>
		Control Control { get; }

		/// <summary>
		/// Get or set default value.
		/// </summary>
		object DefaultValue { get; set; }

		/// <summary>
		/// Initialize control.
		/// </summary>
		void Initialize ();

		/// <summary>
		/// Get or set value.
		/// </summary>
		object Value { get; set; }
	}
}
