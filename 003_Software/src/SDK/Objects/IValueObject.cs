/*
 * Declares an evaluation object that also owns an input manager and exposes its IValuePlugin.
 */
using System.Drawing.Design;
using Microsoft.Win32;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IValueObject.
	/// </summary>
	public interface IValueObject	: IEvaluationObject, IInputManagerParent
	{
		IValuePlugin		Value
		{
			get;
		}
	}
}
