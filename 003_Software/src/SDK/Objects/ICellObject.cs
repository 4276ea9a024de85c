/*
 * Declares a library cell object: a named, message-handling, settable and lockable object that
 * exposes its ICellPlugin and its ICellUserControl.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using Microsoft.Win32;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for ICellObject.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public interface				ICellObject	: INamedObject, IMessageHandler, ISettableObject, ILockObject
	{
		ICellPlugin		Cell
		{
			get;
		}
		ICellUserControl		Control
		{
			get;
		}
	}
}
