/*
 * Declares a library provider object: a named, message-handling, settable and lockable object that
 * exposes its IProviderPlugin.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using Microsoft.Win32;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IProviderObject.
	/// </summary>
	public interface IProviderObject		: INamedObject, IMessageHandler, ISettableObject, ILockObject
	{
		IProviderPlugin		Provider
		{
			get;
		}
	}
}
