/*
 * Singleton that runs the provider thread. It starts the external feed process, opens the admin,
 * level 1 and lookup socket clients in that order, pumps their messages each cycle and routes bar
 * and quote requests to them. The clients, the process and the wait-handle array are static and
 * guarded by the base LockThread lock, which is released around message processing and
 * notifications. The singleton itself is guarded by instanceLock.
 */
using A;
using App.Interop;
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

		/// <summary>
		/// Set to false once launching fails with a missing file, a Win32 error or an invalid
		/// operation. After that, IsConnecting stops trying to start the process.
		/// </summary>
		private static bool canLaunchFeed = true;

		private static bool initErrorReported = false;

		/// <summary>
		/// Lets only the first error of a failing connect streak reach the message log. A success
		/// or a disconnect turns it back on.
		/// </summary>
		private static bool reportConnectErrors = true;

		private static IQFeedRequestManager instance = null;

		private static CydaRo.SDK.NamedLock instanceLock = new CydaRo.SDK.NamedLock(DBB.A(2794));

		/// <summary>
		/// Counts failed IsConnecting calls. Past 30, the manager forces a disconnect and starts
		/// counting again.
		/// </summary>
		private static int connectAttempts = 0;

		/// <summary>
		/// The admin, level 1 and lookup client handles are written starting at slots 2, 5 and 8.
		/// Every slot from 2 to 13 that no client fills holds the filler event.
		/// </summary>
		private static EventWaitHandle[] waitHandles = new EventWaitHandle[14];

		private static AdminClient adminClient = null;

		private static Level1Client level1Client = null;

		private static PriceClient lookupClient = null;

		private static Process feedProcess = null;

		private IQFeedRequestManager()
		{
			base.Initialized = true;
			initErrorReported = false;
			// The base fills its request events first. FillWaitHandles then overwrites slots 2 to
			// 13 with the filler, and the thread starts only after the array is complete.
			base.FillRequestEvents(ref waitHandles);
			FillWaitHandles();
			Start();
		}

		protected override bool IsConnecting(ConnectionInfo info)
		{
			bool connected = false;
			try
			{
				base.LockThread();
				connected = adminClient != null && adminClient.IsConnected;
				if (!connected)
				{
					connectAttempts++;
					try
					{
						base.Exception = null;
						if (CydaRo.SDK.PSSDK.AllowProviderRequests)
						{
							// The 31st failed call in a row resets the counter and disconnects
							// everything. Because that also clears feedProcess, the next attempts
							// launch or find the process again.
							if (connectAttempts > 30)
							{
								connectAttempts = 0;
								try
								{
									base.UnlockThread();
									IsDisconnecting(info);
								}
								finally
								{
									base.LockThread();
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
							// The cast reads the socket's own IsConnected, while the plain call
							// reads AdminClient.IsConnected, which is true only once Status is
							// Connected. Both must hold.
							if (adminClient != null && ((LineSocketClient)adminClient).IsConnected && adminClient.IsConnected)
							{
								connected = true;
								connectAttempts = 0;
								reportConnectErrors = true;
								// The lock is released while NotifyConnected runs, so listeners do
								// not execute under it.
								base.UnlockThread();
								base.NotifyConnected(info);
								base.LockThread();
							}
						}
					}
					catch (Exception ex)
					{
						base.Exception = ex;
						connected = false;
						ReportConnectError(ex);
					}
					if (!connected)
					{
						// Each failed call pauses two seconds, so about a minute of failures
						// passes before the forced disconnect.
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
				base.UnlockThread();
			}
			return connected;
		}

		protected override bool IsDisconnecting(ConnectionInfo info)
		{
			try
			{
				base.LockThread();
				// With no admin client there is nothing to close, and the call reports success.
				bool disconnected = adminClient == null;
				if (!disconnected)
				{
					try
					{
						base.Exception = null;
						// The disconnect command is sent only when Status is not Disconnected.
						if (adminClient.IsActive)
						{
							adminClient.SendDisconnect();
						}
						CloseClients();
						try
						{
							base.UnlockThread();
							base.NotifyDisconnected(info);
						}
						finally
						{
							base.LockThread();
						}
						disconnected = true;
						reportConnectErrors = true;
					}
					catch (Exception ex)
					{
						base.Exception = ex;
						disconnected = false;
						ReportConnectError(ex);
					}
				}
				return disconnected;
			}
			finally
			{
				base.UnlockThread();
			}
		}

		private void OnFeedProcessExited(object sender, EventArgs e)
		{
			// Raised from Process.Exited. Closing the clients also clears feedProcess, so the next
			// IsConnecting launches or finds the process again.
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
				// Process.Start returns null when no new process was started, so the first running
				// process named ProcessName is adopted instead.
				if (process == null)
				{
					Process[] processesByName = Process.GetProcessesByName(ProcessName);
					if (processesByName != null && processesByName.Length > 0)
					{
						process = processesByName[0];
					}
				}
				// A process that has already exited is not kept. WaitForInputIdle gives a live
				// process up to ten seconds before the admin port is tried.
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
				// These three exception types stop further launches. Every exception is still
				// rethrown to IsConnecting, which reports it.
				if (ex is InvalidOperationException || ex is Win32Exception || ex is FileNotFoundException)
				{
					canLaunchFeed = false;
				}
				throw ex;
			}
		}

		protected override CydaRo.SDK.Plugins.Bars CreateBars(bool historical)
		{
			return new IQFeedBars(historical);
		}

		protected override CydaRo.SDK.Plugins.Fundamentals CreateFundamentals()
		{
			return new IQFeedFundamentals();
		}

		protected override CydaRo.SDK.Plugins.Quotes CreateQuotes()
		{
			return new IQFeedQuotes();
		}

		protected override bool PerformDisposeOperation()
		{
			base.LockThread();
			bool flag = base.PerformDisposeOperation();
			// Only a successful base dispose clears the singleton, so a later GetInstance(true)
			// builds a new manager with new clients.
			if (flag)
			{
				instanceLock.EnterLock();
				instance = null;
				instanceLock.ExitLock();
				base.Initialized = false;
				CloseClients();
			}
			base.UnlockThread();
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
			// The filler goes in first, so the wait array holds no handles from clients that are
			// being disposed. The feed process is left running and only its reference is dropped.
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
				// With create false, this only returns the current instance, which may be null.
				if (instance == null && create)
				{
					instance = new IQFeedRequestManager();
				}
			}
			catch (Exception ex)
			{
				// Construction errors are shown once, and the constructor resets the flag. The
				// finally block still returns instance, which stays null after a failed
				// construction.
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
			CydaRo.SDK.PSSDK.AddMessage(message, IQFeedResources.sIQFeed, (CydaRo.SDK.MessageLog.MessageStyle)32772);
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

		public static void ShowMessage(string message, CydaRo.SDK.MessageLog.MessageStyle style)
		{
			CydaRo.SDK.PSSDK.AddMessage(message, IQFeedResources.sIQFeed, style);
		}

		public static string FormatStatus(string text)
		{
			return CydaRo.SDK.PSString.JoinSpaceMinus(IQFeedResources.sIQFeed, text);
		}

		public void ReportConnectError(Exception exception)
		{
			// Logs only the first error of a streak, but always updates the status line.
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
				// An IQFeedException's Message already carries the label from FormatStatus, so it
				// bypasses ShowStatus to avoid formatting twice. Aborted operations show nothing.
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
				// Errors while showing status are swallowed, so reporting never throws into the
				// provider thread.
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
				base.LockThread();
				bool result = adminClient != null && adminClient.HH;
				base.UnlockThread();
				return result;
			}
		}

		public bool IsLevel1Ready
		{
			get
			{
				base.LockThread();
				bool result = level1Client != null && level1Client.HH;
				base.UnlockThread();
				return result;
			}
		}

		public bool IsLookupReady
		{
			get
			{
				base.LockThread();
				bool result = lookupClient != null && lookupClient.HH;
				base.UnlockThread();
				return result;
			}
		}

		public override CydaRo.SDK.Plugins.ConnectionStatus ConnectionStatus
		{
			get
			{
				base.LockThread();
				CydaRo.SDK.Plugins.ConnectionStatus result = ((adminClient != null) ? adminClient.Status : CydaRo.SDK.Plugins.ConnectionStatus.Disconnected);
				base.UnlockThread();
				return result;
			}
		}

		protected override string ThreadName => DBB.A(2655);

		public static string ClientVersion => VersionInfo.Current.ToString();

		protected override EventWaitHandle[] ProviderRequestEvents => waitHandles;

		public override bool RemoveChild(CydaRo.SDK.Plugins.IProviderChildClient client, ProviderChild providerChild)
		{
			bool removed = base.RemoveChild(client, providerChild);
			if (removed)
			{
				try
				{
					base.LockThread();
					// A removed bar series has its pending lookup request cancelled. A removed
					// quote series has its symbol unwatched, with the symbol read under the
					// quote's own lock.
					Bars bars = providerChild as Bars;
					if (bars != null && lookupClient != null)
					{
						lookupClient.CancelRequest(bars);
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
					base.UnlockThread();
				}
			}
			return removed;
		}

		public bool RequestBars(BarRequest request)
		{
			bool flag = false;
			try
			{
				base.LockThread();
				if (lookupClient != null)
				{
					lookupClient.AddRequest(request);
					flag = true;
				}
			}
			finally
			{
				base.UnlockThread();
			}
			if (flag)
			{
				// CheckPostRequest runs after the lock is released, and only when the request was
				// queued. With no lookup client, the call returns false.
				base.CheckPostRequest();
			}
			return flag;
		}

		public bool RequestQuote(CydaRo.SDK.Plugins.QuoteRequest request)
		{
			bool flag = false;
			try
			{
				base.LockThread();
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
				base.UnlockThread();
			}
			if (flag)
			{
				base.CheckPostRequest();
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
					// A port of -1 throws an IQFeedException with code C, which GetErrorText maps
					// to the bad admin port text.
					int port = IQConnectPorts.A;
					if (port == -1)
					{
						throw new IQFeedException(IQFeedErrorCode.C);
					}
					adminClient = new AdminClient(port);
				}
				else
				{
					wasConnected = ((LineSocketClient)adminClient).IsConnected;
				}
				// The Poll result is taken as the connected state for this cycle.
				if (((LineSocketClient)adminClient).Poll())
				{
					result = true;
				}
			}
			finally
			{
				// Wait handles are refilled from slot 2 only when the state changed: a new client
				// that connects, or a connected one that fails to poll. A steady connection leaves
				// them alone.
				if (wasConnected != result)
				{
					LineSocketClient.FillWaitHandles(adminClient, ref waitHandles, 2);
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
					int port = IQConnectPorts.E;
					if (port == -1)
					{
						throw new IQFeedException(IQFeedErrorCode.I);
					}
					lookupClient = new PriceClient(port);
				}
				else
				{
					wasConnected = ((LineSocketClient)lookupClient).IsConnected;
				}
				if (((LineSocketClient)lookupClient).Poll())
				{
					result = true;
				}
			}
			finally
			{
				if (wasConnected != result)
				{
					// Same pattern as ConnectAdmin, but the lookup handles are written from slot 8
					// and a port of -1 throws code I.
					PriceClient.UpdateWaitHandles(lookupClient, ref waitHandles, 8);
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
					int port = IQConnectPorts.B;
					if (port == -1)
					{
						throw new IQFeedException(IQFeedErrorCode.E);
					}
					level1Client = new Level1Client(port);
				}
				else
				{
					wasConnected = ((LineSocketClient)level1Client).IsConnected;
				}
				if (level1Client != null && ((LineSocketClient)level1Client).Poll())
				{
					result = true;
				}
			}
			finally
			{
				if (wasConnected != result)
				{
					LineSocketClient.FillWaitHandles(level1Client, ref waitHandles, 5);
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

		protected override bool ProcessProviderRequest()
		{
			bool num = base.ProcessProviderRequest();
			bool adminProcessed = false;
			bool lookupProcessed = false;
			bool level1Processed = false;
			try
			{
				base.LockThread();
				// Each cycle connects in a fixed order: admin first, level 1 only once the admin
				// client passes HH, and lookup only after level 1 polls successfully.
				if (ConnectAdmin())
				{
					// Clients are copied to locals before the lock is released, so processing
					// keeps its reference even if another path clears the static field meanwhile.
					AdminClient admin = adminClient;
					if (((LineSocketClient)admin).LineAvailable)
					{
						try
						{
							base.UnlockThread();
							adminProcessed = admin.ProcessMessages();
						}
						finally
						{
							base.LockThread();
						}
					}
					if (admin.HH && ConnectLevel1())
					{
						Level1Client level1 = level1Client;
						if (((LineSocketClient)level1).LineAvailable)
						{
							try
							{
								base.UnlockThread();
								level1Processed = level1.ProcessMessages();
							}
							finally
							{
								base.LockThread();
							}
						}
						if (ConnectLookup())
						{
							PriceClient lookup = lookupClient;
							// The lookup client is also processed whenever it is connected, even
							// with no line waiting.
							if (lookup.LineAvailable || lookup.IsConnected)
							{
								try
								{
									base.UnlockThread();
									lookupProcessed = lookup.ProcessMessage();
								}
								finally
								{
									base.LockThread();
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
				base.UnlockThread();
			}
			// The cycle reports work if the base or any client processed something.
			if (!num && !adminProcessed && !lookupProcessed)
			{
				return level1Processed;
			}
			return true;
		}
	}
}
