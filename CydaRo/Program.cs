using System;
using System.Reflection;
using System.Windows.Forms;
using A;
using CydaRo.Client;
using CydaRo.SDK;

[assembly: AssemblyProduct("CydaRo")]
[assembly: AssemblyVersion("2.3.5065")]

namespace CydaRo
{
	/// <summary>
	/// The program: starts the client engine under its main window.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException+=(s,e)=>PSSDK.ShowError(e.Exception);
			MainForm mainWindow=new MainForm(AppDomain.CurrentDomain.BaseDirectory);
			Start(mainWindow);
			Timer timer=new Timer();
			timer.Interval=1000;
			timer.Tick+=(s,e)=>
			{
				ClientEnvironment.UpdateRealTime();
				PSSDK.BroadcastMessage(CydaRo.SDK.Messages.MessageCode.UpdateUI,null);
			};
			timer.Start();
			try
			{
				Application.Run(mainWindow);
			}
			finally
			{
				timer.Dispose();
				Stop();
			}
		}
		public static void Start(MainForm mainWindow)
		{
			PSSDK.PluginHost=mainWindow;
			ClientEnvironment.Initialize(ClientType.FullSupport);
			PSSDK.SetActive(true);
			PSSDK.AllowProviderRequests=true;
			mainWindow.ShowWorkspace();
		}
		public static void Stop()
		{
			PSSDK.AllowProviderRequests=false;
			PSSDK.SetActive(false);
			ClientEnvironment.Shutdown();
			PSSDK.Cleanup();
		}
	}
}
