/*
 * Client for the level 1 port. ProcessMessages drains queued lines, parses each one and dispatches
 * it by message type to QuoteFieldMap or to the status, time, debug, system, fundamental, quote
 * update or error handlers. The other methods send one-line commands built from a fixed prefix,
 * often a ticker, and CRLF. HH adds the system handler's Connected flag to the base check, and the
 * manager uses this client to watch and unwatch symbols.
 */
using A;
using CydaRo.SDK;
using System;

namespace GALNENIA.Providers.IQFeed
{
	internal class Level1Client : IQConnectClient
	{
		private static readonly string PortName = DBB.A(3315);

		private ErrorMessage errorMessage = new ErrorMessage();

		private MessageParser message = new MessageParser();

		private IQFeedDebug dataMessage = new IQFeedDebug();

		private IQFeedStatusMessage updateMessage = new IQFeedStatusMessage();

		private Level1SystemMessage systemMessage = new Level1SystemMessage();

		private TimeMessage timeMessage = new TimeMessage();

		/// <summary>
		/// Same layout as AdminClient, but with a first size of 16384 instead of 8192.
		/// </summary>
		public Level1Client(int port)
			: base(port, 16384, 2048)
		{
		}

		public bool ProcessMessages()
		{
			bool result = false;
			string line = string.Empty;
			try
			{
				// Counts dispatched lines. After 100, the loop stops and leaves any remaining
				// lines queued for the next provider cycle, so one busy burst cannot hold the
				// thread.
				int count = 0;
				while (true)
				{
					line = base.DequeueLine();
					if (string.IsNullOrEmpty(line))
					{
						break;
					}
					if (message.Parse(line))
					{
						// Checks run in this order and the first matching type wins. A line that
						// parses but matches none is still shown as unknown and counts toward the
						// 100.
						if (message.IsMessage(QuoteFieldMap.ey))
						{
							QuoteFieldMap.A(message);
						}
						else if (message.IsMessage(IQFeedStatusMessage.MessageId))
						{
							updateMessage.Parse(message);
						}
						else if (message.IsMessage(TimeMessage.ag))
						{
							timeMessage.A(message);
						}
						else if (message.IsMessage(IQFeedDebug.MessageId))
						{
							dataMessage.Parse(message);
						}
						else if (message.IsMessage(Level1SystemMessage.ak))
						{
							systemMessage.A(message, this);
						}
						else if (message.IsMessage(FundamentalMessage.MessageType))
						{
							FundamentalMessage.Parse(message);
						}
						else if (message.IsMessage(IQFeedQuoteUpdate.MessageId))
						{
							IQFeedQuoteUpdate.Parse(message);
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
						count++;
						if (count == 100)
						{
							break;
						}
					}
				}
				// Poll runs after draining unless a handler threw. In that case the error is shown
				// and the result so far is returned.
				base.Poll();
			}
			catch (Exception ex)
			{
				IQFeedRequestManager.ShowError(ex);
			}
			return result;
		}

		public override bool HH => base.HH && systemMessage.Connected;

		public override string LockIdentifier => PortName;

		public string[] UpdateFields
		{
			// The value lives statically on QuoteFieldMap, so every Level1Client instance shares
			// it.
			get
			{
				return QuoteFieldMap.B;
			}
			set
			{
				QuoteFieldMap.B = value;
			}
		}

		public void RequestAllFieldNames()
		{
			base.Send(DBB.A(2858));
		}

		public void SendConnect()
		{
			base.Send(DBB.A(2229));
		}

		public void RequestCurrentFieldNames()
		{
			base.Send(DBB.A(2925));
		}

		public void SendDisconnect()
		{
			base.Send(DBB.A(2252));
		}

		public void RequestFundamentalFieldNames()
		{
			base.Send(DBB.A(3000));
		}

		public void SendLine(string text)
		{
			base.Send(text + CydaRo.SDK.PSString.CRLF);
		}

		/// <summary>
		/// The methods that take a symbol read its Ticker without a check, so the symbol must not
		/// be null. They return the result of the base OH call, while the Send-based methods return
		/// nothing.
		/// </summary>
		public bool RefreshSymbol(CydaRo.SDK.ISymbol symbol)
		{
			string command = DBB.A(3069) + symbol.Ticker + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		/// <summary>
		/// Stores the names on QuoteFieldMap, then sends the list read back from QuoteFieldMap.C.
		/// Each entry is preceded by a comma, so fields Bid and Ask give the prefix, then
		/// ",Bid,Ask", then CRLF. Nothing is sent when that list is null or empty, and any
		/// exception is swallowed and reported as false.
		/// </summary>
		public bool SelectUpdateFields(string[] fields)
		{
			bool result = false;
			try
			{
				QuoteFieldMap.ServerFieldNames = fields;
				fields = QuoteFieldMap.C;
				if (fields != null && fields.Length > 0)
				{
					System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
					stringBuilder.Append(DBB.A(3072));
					string separator = CydaRo.SDK.PSString.Comma;
					foreach (string value in fields)
					{
						stringBuilder.Append(separator);
						stringBuilder.Append(value);
					}
					stringBuilder.Append(CydaRo.SDK.PSString.CRLF);
					base.Send(stringBuilder.ToString());
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}

		public bool TurnNewsOn()
		{
			return base.OH(DBB.A(3117));
		}

		public bool SendSymbolRequest(CydaRo.SDK.ISymbol symbol)
		{
			string command = DBB.A(3138) + symbol.Ticker + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool WatchSymbol(CydaRo.SDK.ISymbol symbol)
		{
			string command = DBB.A(3155) + symbol.Ticker + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool RequestStats()
		{
			return base.OH(DBB.A(3158));
		}

		public bool TurnNewsOff()
		{
			return base.OH(DBB.A(3193));
		}

		public bool SendSymbolQuery(CydaRo.SDK.ISymbol symbol)
		{
			string command = DBB.A(3216) + symbol.Ticker + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool UnwatchSymbol(CydaRo.SDK.ISymbol symbol)
		{
			string command = DBB.A(3235) + symbol.Ticker + CydaRo.SDK.PSString.CRLF;
			return base.OH(command);
		}

		public bool RequestTimestamp()
		{
			return base.OH(DBB.A(3238));
		}

		public bool UnwatchAll()
		{
			return base.OH(DBB.A(3245));
		}

		public bool RequestWatches()
		{
			return base.OH(DBB.A(3276));
		}
	}
}
