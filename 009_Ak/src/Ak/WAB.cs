using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GALNENIA.Providers.IQFeed
{
	internal class IQFeedRequestManager : ProviderRequestManager
	{
		public static readonly string ProcessName = DBB.A(2684);

		public static readonly string ProcessFileName = DBB.A(2703);

		public static readonly string ClientName = DBB.A(2730);

		public static readonly string ProductId = DBB.A(2751);

		private static bool canLaunchFeed = true;

		private static bool initErrorReported = false;

		private static bool reportConnectErrors = true;

		private static IQFeedRequestManager instance = null;

		private static CydaRo.SDK.NamedLock instanceLock = new CydaRo.SDK.NamedLock(DBB.A(2794));

		private static int connectAttempts = 0;

		private static EventWaitHandle[] waitHandles = new EventWaitHandle[14];

		private static AdminClient adminClient = null;

		private static Level1Client level1Client = null;

		private static AAB lookupClient = null;

		private static Process feedProcess = null;

		private IQFeedRequestManager()
		{
			base.Initialized = true;
			initErrorReported = false;
			base.OH(ref waitHandles);
			FillWaitHandles();
			Start();
		}

		protected override bool LF(ConnectionInfo info)
		{
			bool connected = false;
			try
			{
				base.SH();
				connected = adminClient != null && adminClient.IsConnected;
				if (!connected)
				{
					connectAttempts++;
					try
					{
						base.OH = null;
						if (CydaRo.SDK.PSSDK.AllowProviderRequests)
						{
							if (connectAttempts > 30)
							{
								connectAttempts = 0;
								try
								{
									base.TH();
									MF(info);
								}
								finally
								{
									base.SH();
								}
							}
							if (feedProcess == null && canLaunchFeed)
							{
								LaunchFeed();
							}
							if (feedProcess != null)
							{
								ConnectAdmin();
							}
							if (adminClient != null && ((KD)adminClient).PH && adminClient.IsConnected)
							{
								connected = true;
								connectAttempts = 0;
								reportConnectErrors = true;
								base.TH();
								base.NotifyConnected(info);
								base.SH();
							}
						}
					}
					catch (Exception ex)
					{
						base.OH = ex;
						connected = false;
						ReportConnectError(ex);
					}
					if (!connected)
					{
						Thread.Sleep(2000);
					}
				}
			}
			catch (Exception ex)
			{
				ShowErrorStatus(ex);
			}
			finally
			{
				base.TH();
			}
			return connected;
		}

		protected override bool MF(ConnectionInfo info)
		{
			try
			{
				base.SH();
				bool disconnected = adminClient == null;
				if (!disconnected)
				{
					try
					{
						base.OH = null;
						if (adminClient.IsActive)
						{
							adminClient.SendDisconnect();
						}
						CloseClients();
						try
						{
							base.TH();
							base.NotifyDisconnected(info);
						}
						finally
						{
							base.SH();
						}
						disconnected = true;
						reportConnectErrors = true;
					}
					catch (Exception ex)
					{
						base.OH = ex;
						disconnected = false;
						ReportConnectError(ex);
					}
				}
				return disconnected;
			}
			finally
			{
				base.TH();
			}
		}

		private void OnFeedProcessExited(object sender, EventArgs e)
		{
			if (feedProcess != null)
			{
				CloseClients();
			}
		}

		private void LaunchFeed()
		{
			try
			{
				string arguments = DBB.A(2615) + ProductId + DBB.A(2634) + ClientVersion;
				Process process = Process.Start(ProcessFileName, arguments);
				if (process == null)
				{
					Process[] processesByName = Process.GetProcessesByName(ProcessName);
					if (processesByName != null && processesByName.Length > 0)
					{
						process = processesByName[0];
					}
				}
				if (process != null && !process.HasExited)
				{
					feedProcess = process;
					feedProcess.EnableRaisingEvents = true;
					feedProcess.Exited += OnFeedProcessExited;
					feedProcess.WaitForInputIdle(10000);
				}
			}
			catch (Exception ex)
			{
				if (ex is InvalidOperationException || ex is Win32Exception || ex is FileNotFoundException)
				{
					canLaunchFeed = false;
				}
				throw ex;
			}
		}

		protected override CydaRo.SDK.Plugins.Bars NF(bool historical)
		{
			return new IQFeedBars(historical);
		}

		protected override CydaRo.SDK.Plugins.Fundamentals OF()
		{
			return new IQFeedFundamentals();
		}

		protected override CydaRo.SDK.Plugins.Quotes PF()
		{
			return new IQFeedQuotes();
		}

		protected override bool F()
		{
			base.SH();
			bool flag = base.F();
			if (flag)
			{
				instanceLock.EnterLock();
				instance = null;
				instanceLock.ExitLock();
				base.Initialized = false;
				CloseClients();
			}
			base.TH();
			return flag;
		}

		private void FillWaitHandles()
		{
			for (int i = 2; i < 14; i++)
			{
				waitHandles[i] = ThreadOwner.FillerEvent;
			}
		}

		private void CloseClients()
		{
			FillWaitHandles();
			CloseLookup();
			CloseLevel1();
			CloseAdmin();
			feedProcess = null;
		}

		public static IQFeedRequestManager GetInstance(bool create)
		{
			IQFeedRequestManager result;
			try
			{
				instanceLock.EnterLock();
				if (instance == null && create)
				{
					instance = new IQFeedRequestManager();
				}
			}
			catch (Exception ex)
			{
				if (!initErrorReported)
				{
					initErrorReported = true;
					ShowError(ex);
				}
			}
			finally
			{
				result = instance;
				instanceLock.ExitLock();
			}
			return result;
		}

		public static void ShowMessage(string message)
		{
			CydaRo.SDK.PSSDK.AddMessage(message, NZ.sIQFeed, (MessageLog.MessageStyle)32772);
		}

		public static void ShowError(Exception exception)
		{
			IQFeedException feedException = exception as IQFeedException;
			if (feedException != null)
			{
				ShowMessage(feedException.ErrorText);
			}
			else if (!PSSDKException.IsAborted(exception))
			{
				ShowMessage(exception.Message);
			}
		}

		public static void ShowMessage(string message, MessageLog.MessageStyle style)
		{
			CydaRo.SDK.PSSDK.AddMessage(message, NZ.sIQFeed, style);
		}

		public static string FormatStatus(string text)
		{
			return CydaRo.SDK.PSString.JoinSpaceMinus(NZ.sIQFeed, text);
		}

		public void ReportConnectError(Exception exception)
		{
			if (reportConnectErrors)
			{
				ShowError(exception);
				reportConnectErrors = false;
			}
			ShowErrorStatus(exception);
		}

		public static void ShowErrorStatus(Exception exception)
		{
			IQFeedException feedException = exception as IQFeedException;
			if (feedException != null)
			{
				CydaRo.SDK.PSSDK.ShowStatus(exception.Message);
			}
			else if (!PSSDKException.IsAborted(exception))
			{
				ShowStatus(exception.Message);
			}
		}

		public static void ShowStatus(string text)
		{
			try
			{
				CydaRo.SDK.PSSDK.ShowStatus(FormatStatus(text));
			}
			catch
			{
			}
		}

		public bool IsAdminReady
		{
			get
			{
				base.SH();
				bool result = adminClient != null && adminClient.HH;
				base.TH();
				return result;
			}
		}

		public bool IsLevel1Ready
		{
			get
			{
				base.SH();
				bool result = level1Client != null && level1Client.HH;
				base.TH();
				return result;
			}
		}

		public bool IsLookupReady
		{
			get
			{
				base.SH();
				bool result = lookupClient != null && lookupClient.HH;
				base.TH();
				return result;
			}
		}

		public override CydaRo.SDK.Plugins.ConnectionStatus ConnectionStatus
		{
			get
			{
				base.SH();
				CydaRo.SDK.Plugins.ConnectionStatus result = ((adminClient != null) ? adminClient.Status : CydaRo.SDK.Plugins.ConnectionStatus.Disconnected);
				base.TH();
				return result;
			}
		}

		protected override string KF => DBB.A(2655);

		public static string ClientVersion => VersionInfo.Current.ToString();

		protected override EventWaitHandle[] QF => waitHandles;

		public override bool RemoveChild(CydaRo.SDK.Plugins.IProviderChildClient client, ProviderChild providerChild)
		{
			bool removed = base.RemoveChild(client, providerChild);
			if (removed)
			{
				try
				{
					base.SH();
					Bars bars = providerChild as Bars;
					if (bars != null && lookupClient != null)
					{
						lookupClient.OH(bars);
					}
					Quotes quotes = providerChild as Quotes;
					if (quotes != null && level1Client != null)
					{
						quotes.EnterLock();
						CydaRo.SDK.ISymbol symbol = ((ProviderChild)quotes).Symbol;
						quotes.ExitLock();
						level1Client.UnwatchSymbol(symbol);
					}
				}
				finally
				{
					base.TH();
				}
			}
			return removed;
		}

		public bool RequestBars(BarRequest request)
		{
			bool flag = false;
			try
			{
				base.SH();
				if (lookupClient != null)
				{
					lookupClient.TH(request);
					flag = true;
				}
			}
			finally
			{
				base.TH();
			}
			if (flag)
			{
				base.PH();
			}
			return flag;
		}

		public bool RequestQuote(CydaRo.SDK.Plugins.QuoteRequest request)
		{
			bool flag = false;
			try
			{
				base.SH();
				if (level1Client != null)
				{
					CydaRo.SDK.ISymbol symbol;
					ProviderChild providerChild = ((CydaRo.SDK.Plugins.ProviderRequest)request).ProviderChild;
					symbol = ((providerChild != null) ? providerChild.Symbol : null);
					level1Client.WatchSymbol(symbol);
					flag = true;
				}
			}
			finally
			{
				base.TH();
			}
			if (flag)
			{
				base.PH();
			}
			return flag;
		}

		private bool ConnectAdmin()
		{
			if (feedProcess == null)
			{
				return false;
			}
			bool result = false;
			bool wasConnected = false;
			try
			{
				if (adminClient == null)
				{
					int port = YZ.A;
					if (port == -1)
					{
						throw new IQFeedException(MAB.C);
					}
					adminClient = new AdminClient(port);
				}
				else
				{
					wasConnected = ((KD)adminClient).PH;
				}
				if (((KD)adminClient).OH())
				{
					result = true;
				}
			}
			finally
			{
				if (wasConnected != result)
				{
					KD.OH(adminClient, ref waitHandles, 2);
				}
			}
			return result;
		}

		private void CloseAdmin()
		{
			if (adminClient != null)
			{
				adminClient.Dispose();
				adminClient = null;
			}
		}

		private bool ConnectLookup()
		{
			bool result = false;
			bool wasConnected = false;
			try
			{
				if (lookupClient == null)
				{
					int port = YZ.E;
					if (port == -1)
					{
						throw new IQFeedException(MAB.I);
					}
					lookupClient = new AAB(port);
				}
				else
				{
					wasConnected = ((KD)lookupClient).PH;
				}
				if (((KD)lookupClient).OH())
				{
					result = true;
				}
			}
			finally
			{
				if (wasConnected != result)
				{
					AAB.OH(lookupClient, ref waitHandles, 8);
				}
			}
			return result;
		}

		private void CloseLookup()
		{
			if (lookupClient != null)
			{
				lookupClient.Dispose();
				lookupClient = null;
			}
		}

		private bool ConnectLevel1()
		{
			bool result = false;
			bool wasConnected = false;
			try
			{
				if (level1Client == null)
				{
					int port = YZ.B;
					if (port == -1)
					{
						throw new IQFeedException(MAB.E);
					}
					level1Client = new Level1Client(port);
				}
				else
				{
					wasConnected = ((KD)level1Client).PH;
				}
				if (level1Client != null && ((KD)level1Client).OH())
				{
					result = true;
				}
			}
			finally
			{
				if (wasConnected != result)
				{
					KD.OH(level1Client, ref waitHandles, 5);
				}
			}
			return result;
		}

		private void CloseLevel1()
		{
			if (level1Client != null)
			{
				level1Client.Dispose();
				level1Client = null;
			}
		}

		protected override bool RF()
		{
			bool num = base.RF();
			bool adminProcessed = false;
			bool lookupProcessed = false;
			bool level1Processed = false;
			try
			{
				base.SH();
				if (ConnectAdmin())
				{
					AdminClient admin = adminClient;
					if (((KD)admin).QH)
					{
						try
						{
							base.TH();
							adminProcessed = admin.ProcessMessages();
						}
						finally
						{
							base.SH();
						}
					}
					if (admin.HH && ConnectLevel1())
					{
						Level1Client level1 = level1Client;
						if (((KD)level1).QH)
						{
							try
							{
								base.TH();
								level1Processed = level1.ProcessMessages();
							}
							finally
							{
								base.SH();
							}
						}
						if (ConnectLookup())
						{
							AAB lookup = lookupClient;
							if (lookup.QH || lookup.PH)
							{
								try
								{
									base.TH();
									lookupProcessed = lookup.OH();
								}
								finally
								{
									base.SH();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ShowErrorStatus(ex);
			}
			finally
			{
				base.TH();
			}
			if (!num && !adminProcessed && !lookupProcessed)
			{
				return level1Processed;
			}
			return true;
		}
	}
}
