/*
 * Declares a named window object with a settable integer Monitor.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Win32;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IWindowObject.
	/// </summary>
	public interface IWindowObject			: INamedObject
	{
		int					Monitor
		{
			get;
			set;
		}
	}
}
