using System.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface describing custom forms.
	/// </summary>
	public interface IForm : IHelpContext, IPluginEditParent
	{
		/// <summary>
		/// Get desired size of form.
		/// </summary>
		Size DesiredSize { get; }

		/// <summary>
		/// Enable controls after a change or other general event.
		/// </summary>
		void EnableControls();

		/// <summary>
		/// Show form.
		/// </summary>
		/// <param name="bShow">true to show form</param>
		void Show(bool bShow);

		/// <summary>
		/// True if this form should be shown sized, false if it should be shown centered.
		/// </summary>
		bool Sizable { get; }

		/// <summary>
		/// Update control data in form.
		/// </summary>
		/// <param name="bSave">true to save data to its holder</param>
		void UpdateData(bool bSave);
	}
}
