/*
 * Declares a plugin editing form that also acts as help context and edit parent. It holds the
 * edited plugin, its plugin list and its container, offers show, enable and data-update calls, and
 * reports read-only sizing hints.
 */
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IPluginForm.
	/// </summary>
	public interface IPluginForm : IHelpContext, IPluginEditParent
	{
		void			EnableControls();
		FormPluginList	PluginList
		{
			get;
			set;
		}
		Plugin			Plugin
		{
			get;
			set;
		}
		IPluginContainer	PluginContainer
		{
			get;
			set;
		}
		void			Show(bool bShow);
		void			UpdateData(bool bSave);
		bool			Sizable
		{
			get;
		}
		Size			DesiredSize
		{
			get;
		}
	}
}
