/*
 * Declares a client manager that handles messages and gives access to the message log, object
 * library, workspace and plugins folder. It also creates box charts for overlay instances and
 * display-info objects from three session flags, and saves all.
 */
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IClientManager.
	/// </summary>
	public interface IClientManager			: IMessageHandler
	{
		IBoxChart				CreateBoxChart(OverlayInstance instance);
		IDisplayInfo			CreateDisplayInfo(bool bRealTimeSession, bool bHistoricalBars, bool bAnalyzing);
		IMessageLog				MessageLog
		{
			get;
		}
		IObjectLibrary			ObjectLibrary
		{
			get;
		}
		string					PluginsFolder
		{
			get;
		}
		void					SaveAll();
		IWorkspaceObject		Workspace
		{
			get;
		}
	}
}
