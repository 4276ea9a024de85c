namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IInputManagerParent.
	/// </summary>
	public interface IInputManagerParent
	{
		IInputManager	InputManager
		{
			get;
		}
	}
}
