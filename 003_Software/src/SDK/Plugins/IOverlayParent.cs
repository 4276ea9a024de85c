/*
 * Declares the owner of chart overlays. It creates overlays and their data, destroys that data,
 * and holds the OverlayCollection. It also supplies shared context: the cell and data link
 * managers, display info, pane type, default plugin item and overlay style, an object name, and
 * its own data link.
 */
using System.Reflection;
using Microsoft.Win32;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for IOverlayParent.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public interface IOverlayParent
	{
		bool					AllowHidden
		{
			get;
		}
		CellLinkManager			CellLinkManager
		{
			get;
		}
		void					CreateData(Overlay overlay);
		Overlay					CreateOverlay();
		DataLinkManager			DataLinkManager
		{
			get;
		}
		PluginItem				DefaultPluginItem
		{
			get;
		}
		OverlayPluginStyle		DefaultOverlayStyle
		{
			get;
		}
		void					DestroyData(Overlay overlay);
		IDisplayInfo			DisplayInfo
		{
			get;
		}
		bool					HasInstance
		{
			get;
		}
		string					OverlayObjectName
		{
			get;
		}
		OverlayCollection		Overlays
		{
			get;
		}
		ChartPaneType			PaneType
		{
			get;
		}
		IDataLink				SelfDataLink
		{
			get;
		}
	}
}
