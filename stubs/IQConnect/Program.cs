// Stand-in for IQConnect, DTN's IQFeed gateway program, which can't be had here. As IQConnect does, it listens on
// 127.0.0.1 on the admin, Level 1 and lookup ports of HKEY_CURRENT_USER\Software\DTN\IQFeed\Startup (AdminPort,
// Level1Port, LookupPort; IQFeed's defaults 9300, 5009 and 9100 are written there when unset) and answers the IQFeed
// protocol: client registration and stats on the admin port, watched symbols' fundamental, summary and update messages
// on Level 1, history requests on lookup. Its answers are computed from the data files of the folder IQCONNECT_DATA
// names (else IQFeed beside this program), see Data.cs. It exits when its last client disconnects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace IQConnect
{
	enum PortKind { Admin, Level1, Lookup }

	static class Program
	{
		static int Main()
		{
			string folder = Environment.GetEnvironmentVariable("IQCONNECT_DATA");
			Feed feed = new Feed(new Data(string.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IQFeed") : folder));
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DTN\IQFeed\Startup"))
				{
					feed.Listen(Port(key, "AdminPort", 9300), PortKind.Admin);
					feed.Level1Port = Port(key, "Level1Port", 5009);
					feed.Listen(feed.Level1Port, PortKind.Level1);
					feed.Listen(Port(key, "LookupPort", 9100), PortKind.Lookup);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("IQConnect: " + e.Message);
				return 1;
			}
			feed.Run();
			return 0;
		}

		static int Port(RegistryKey key, string name, int defaultPort)
		{
			int port;
			if (int.TryParse(key.GetValue(name) as string, out port))
				return port;
			key.SetValue(name, defaultPort.ToString(CultureInfo.InvariantCulture));
			return defaultPort;
		}
	}

	/// <summary>One client connection: reads its command lines, writes the feed's lines.</summary>
	sealed class Client
	{
		public readonly PortKind Kind;
		public readonly Dictionary<string, QuoteStream> Watches = new Dictionary<string, QuoteStream>();
		readonly TcpClient tcp;
		readonly Feed feed;

		public Client(Feed feed, TcpClient tcp, PortKind kind)
		{
			this.feed = feed;
			this.tcp = tcp;
			Kind = kind;
		}

		public void Read()
		{
			try
			{
				StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.ASCII);
				string line;
				while ((line = reader.ReadLine()) != null)
					feed.Handle(this, line);
			}
			catch (IOException)
			{
			}
			finally
			{
				tcp.Close();
				feed.Remove(this);
			}
		}

		public void Send(string line)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
			lock (this)
			{
				try
				{
					tcp.GetStream().Write(bytes, 0, bytes.Length);
					feed.Sent(bytes.Length);
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>The feed: its clients, the server connection it reports, the watched symbols' streams and the statistics.</summary>
	sealed class Feed
	{
		const string TimeFormat = "MMM d h:mmtt";
		public int Level1Port;
		readonly Data data;
		readonly List<Client> clients = new List<Client>();
		readonly DateTime started = DateTime.Now;
		DateTime lastUpdate = DateTime.Now;
		bool serverConnected;
		long received, sent, receivedBefore, sentBefore;

		public Feed(Data data)
		{
			this.data = data;
		}

		public void Listen(int port, PortKind kind)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread thread = new Thread(() =>
			{
				while (true)
				{
					Client client = new Client(this, listener.AcceptTcpClient(), kind);
					lock (clients)
						clients.Add(client);
					if (kind == PortKind.Level1)
						client.Send(ServerLine());
					new Thread(client.Read) { IsBackground = true }.Start();
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Sends the next quote row of each watched symbol every half second, and the stats every second.</summary>
		public void Run()
		{
			for (int tick = 1; ; tick++)
			{
				Thread.Sleep(500);
				foreach (Client client in Clients(PortKind.Level1))
				{
					lock (client.Watches)
					{
						foreach (QuoteStream stream in client.Watches.Values)
						{
							if (stream.HasNext)
							{
								client.Send(stream.Next("Q"));
								lastUpdate = DateTime.Now;
							}
						}
					}
				}
				if (tick % 2 == 0)
				{
					string stats = Stats();
					foreach (Client client in Clients(PortKind.Admin))
						client.Send(stats);
				}
			}
		}

		public void Handle(Client client, string line)
		{
			Interlocked.Add(ref received, line.Length + 2);
			if (line == "S,CONNECT" || line == "S,DISCONNECT")
			{
				serverConnected = line == "S,CONNECT";
				foreach (Client level1 in Clients(PortKind.Level1))
					level1.Send(ServerLine());
			}
			else if (client.Kind == PortKind.Admin)
			{
				if (line.StartsWith("S,REGISTER CLIENT APP,"))
					client.Send("S,REGISTER CLIENT APP COMPLETED");
				else if (line.StartsWith("S,REMOVE CLIENT APP,"))
					client.Send("S,REMOVE CLIENT APP COMPLETED");
			}
			else if (client.Kind == PortKind.Level1 && line.Length > 1)
			{
				string symbol = line.Substring(1);
				lock (client.Watches)
				{
					if (line[0] == 'r')
						client.Watches.Remove(symbol);
					else if (line[0] == 'w' && !data.Known(symbol))
						client.Send("n," + symbol);
					else if (line[0] == 'w')
					{
						QuoteStream stream = new QuoteStream(symbol, data);
						client.Watches[symbol] = stream;
						client.Send(data.FundamentalLine(symbol));
						client.Send(stream.Next("P"));
					}
				}
			}
			else if (client.Kind == PortKind.Lookup)
			{
				foreach (string answer in data.History(line.Split(',')))
					client.Send(answer);
			}
		}

		public void Remove(Client client)
		{
			lock (clients)
			{
				clients.Remove(client);
				if (clients.Count == 0)
					Environment.Exit(0);
			}
		}

		public void Sent(int bytes)
		{
			Interlocked.Add(ref sent, bytes);
		}

		List<Client> Clients(PortKind kind)
		{
			lock (clients)
				return clients.FindAll(c => c.Kind == kind);
		}

		string ServerLine()
		{
			return serverConnected ? "S,SERVER CONNECTED" : "S,SERVER DISCONNECTED";
		}

		/// <summary>S,STATS,server ip,port,max symbols,symbols,clients,seconds since update,reconnections,attempted,
		/// start time,market time,status,version,login id,KB received,KB/s received,average,KB sent,KB/s sent,average</summary>
		string Stats()
		{
			int watched = 0;
			foreach (Client client in Clients(PortKind.Level1))
				watched += client.Watches.Count;
			double seconds = Math.Max((DateTime.Now - started).TotalSeconds, 1);
			long inNow = Interlocked.Read(ref received), outNow = Interlocked.Read(ref sent);
			string line = string.Join(",", new string[] { "S", "STATS", "127.0.0.1", Text(Level1Port), Text(data.SymbolCount), Text(watched),
				Text(clients.Count), Text((int)(DateTime.Now - lastUpdate).TotalSeconds), "0", "0",
				started.ToString(TimeFormat, CultureInfo.InvariantCulture), DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture),
				serverConnected ? "Connected" : "Not Connected", typeof(Feed).Assembly.GetName().Version.ToString(), "",
				Kb(inNow), Kb(inNow - receivedBefore), Kb(inNow / seconds), Kb(outNow), Kb(outNow - sentBefore), Kb(outNow / seconds) });
			receivedBefore = inNow;
			sentBefore = outNow;
			return line;
		}

		static string Text(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		static string Kb(double bytes)
		{
			return (bytes / 1024).ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
