/*
 * Declares an input: an evaluator and plugin parent that handles messages. It reports its name,
 * type, styles, checked and has-value states, its ValuePlugin, and its IInputManager.
 */
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IInput.
	/// </summary>
	public interface IInput	: IEvaluator, IPluginParent, IMessageHandler, ISettableObject, ILockObject
	{
		bool			Checked
		{
			get;
		}
		bool			HasValue
		{
			get;
		}
		IInputManager	InputManager
		{
			get;
		}
		string			InputName
		{
			get;
		}
		TypeStyles		InputStyles
		{
			get;
		}
		InputType		InputType
		{
			get;
		}
		ValuePlugin		Value
		{
			get;
		}
	}
}
