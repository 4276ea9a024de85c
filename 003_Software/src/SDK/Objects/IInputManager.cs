using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IInputManager.
	/// </summary>
	public interface IInputManager	: IEvaluator, IObjectInstanceProvider, IObjectParent<IInput>
	{
		/// <summary>
		/// Looks inputs up by name; access by index comes from IObjectParent&lt;IInput&gt;.
		/// </summary>
		IInput			FindInput(string sName);
	}
}
