/*
 * Talks to the feed's admin port. ProcessMessages drains every queued line, parses it and hands it
 * to the system, time or error handler. The other methods build one-line commands ending in CRLF
 * and send them. Connection state lives in statsMessage: registration writes Status there and the
 * system handler's parsing updates it, so Status, IsActive, IsConnected and HH all read that one
 * shared object. OnConnected registers the client as soon as the socket connects, and
 * IQFeedRequestManager drives ProcessMessages from its provider thread.
 */
using A;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using System;

namespace GALNENIA.Providers.IQFeed
{
	internal class AdminClient : IQConnectClient
	{
		private static readonly string PortName = DBB.A(2509);

		private static readonly string ClientStatsCommand = DBB.A(2520);

		private static readonly string OffValue = DBB.A(2549);

		private static readonly string StatsOffValue = DBB.A(2556);

		private static readonly string OnValue = DBB.A(2563);

		private static readonly string StatsOnValue = DBB.A(2568);

		private ErrorMessage errorMessage = new ErrorMessage();

		/// <summary>
		/// One parser instance is reused for every dequeued line.
		/// </summary>
		private MessageParser message = new MessageParser();

		private SystemMessage statsMessage = new SystemMessage();

		private TimeMessage timeMessage = new TimeMessage();

		public AdminClient(int port)
			: base(port, 8192, 2048)
		{
		}

		protected override void OnConnected()
		{
			base.OnConnected();
			// Every new socket connection sends registration at once, which moves Status to
			// Connecting.
			RegisterClientApp();
		}

		/// <summary>
		/// Returns true when at least one line parsed and was dispatched, including lines reported
		/// as unknown. Lines that fail to parse are skipped and do not count, so a queue holding
		/// only unparsable lines returns false.
		/// </summary>
		public bool ProcessMessages()
		{
			bool result = false;
			string line = string.Empty;
			try
			{
				while (true)
				{
					line = base.DequeueLine();
					if (string.IsNullOrEmpty(line))
					{
						break;
					}
					if (!message.Parse(line))
					{
						continue;
					}
					if (message.IsMessage(SystemMessage.MessageType))
					{
						statsMessage.Parse(message, this);
					}
					else if (message.IsMessage(TimeMessage.ag))
					{
						timeMessage.A(message);
					}
					else if (message.IsMessage(ErrorMessage.MessageType))
					{
						errorMessage.Parse(message);
					}
					else
					{
						IQFeedRequestManager.ShowStatus(string.Format(IQFeedResources.sUnknownMessage, message.Line));
					}
					result = true;
				}
				// Poll runs only after the queue is empty and only if no handler threw. An
				// exception is shown instead, and the result gathered so far is returned.
				base.Poll();
			}
			catch (Exception ex)
			{
				IQFeedRequestManager.ShowError(ex);
			}
			return result;
		}

		/// <summary>
		/// Ready only when the base check passes and the system handler reports connected. The
		/// manager waits on this before it opens the level 1 client.
		/// </summary>
		public override bool HH => base.HH && statsMessage.IsConnected;

		public CydaRo.SDK.Plugins.ConnectionStatus Status
		{
			get
			{
				return statsMessage.Status;
			}
			set
			{
				statsMessage.Status = value;
			}
		}

		public bool IsActive => Status != CydaRo.SDK.Plugins.ConnectionStatus.Disconnected;

		public bool IsConnected => Status == CydaRo.SDK.Plugins.ConnectionStatus.Connected;

		public override string LockIdentifier => PortName;

		public void SendConnect()
		{
			base.Send(DBB.A(2229));
		}

		public void SendDisconnect()
		{
			base.Send(DBB.A(2252));
		}

		public bool RegisterClientApp()
		{
			// Skips sending and returns false while a registration is already in progress.
			if (Status != CydaRo.SDK.Plugins.ConnectionStatus.Connecting)
			{
				Status = CydaRo.SDK.Plugins.ConnectionStatus.Connecting;
				// The command is a fixed prefix, the product id, a comma, the client version and
				// CRLF.
				string command = DBB.A(2281) + IQFeedRequestManager.ProductId + CydaRo.SDK.PSString.Comma + IQFeedRequestManager.ClientVersion + CydaRo.SDK.PSString.CRLF;
				return base.OH(command);
			}
			return false;
		}

		public bool ReregisterClientApp()
		{
			if (Status != CydaRo.SDK.Plugins.ConnectionStatus.Connecting)
			{
				Status = CydaRo.SDK.Plugins.ConnectionStatus.Connecting;
				string command = DBB.A(2326) + IQFeedRequestManager.ProductId + CydaRo.SDK.PSString.Comma + IQFeedRequestManager.ClientVersion + CydaRo.SDK.PSString.CRLF;
				return base.OH(command);
			}
			return false;
		}

		public bool SetAutoConnect(bool enabled)
		{
			string command = DBB.A(2367) + (enabled ? OnValue : OffValue) + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool SetLoginId(string loginId)
		{
			string command = DBB.A(2404) + loginId + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool SetPassword(string password)
		{
			string command = DBB.A(2433) + password + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool SetSaveLoginInfo(bool enabled)
		{
			string command = DBB.A(2464) + (enabled ? OnValue : OffValue) + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool EnableClientStats()
		{
			string command = ClientStatsCommand + StatsOnValue + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool DisableClientStats()
		{
			string command = ClientStatsCommand + StatsOffValue + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}
	}
}
