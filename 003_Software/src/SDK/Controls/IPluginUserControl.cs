/*
 * Combines the plugin-form and cell-parent contracts into one control type, and adds a settable
 * EditParent alongside the edit-parent role the form already inherits.
 */
using System.Windows.Forms;
using CydaRo.SDK.Undo;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IPluginUserControl.
	/// </summary>
	public interface IPluginUserControl : ICellParent, IPluginForm
	{
		IPluginEditParent	EditParent
		{
			get;
			set;
		}
	}
}
