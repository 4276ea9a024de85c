using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App.Interop;
using CydaRo.Data;
using Xunit;

namespace CydaRo.Tests
{
	public enum Shade { Light, Dark }

	[Serializable]
	public class Node
	{
		public string Name { get; set; }
		public int Count { get; set; }
		public Shade Shade { get; set; }
		public DateTime Stamp { get; set; }
		public Color Tint { get; set; }
		public double Weight { get; set; }
		public Node Parent { get; set; }
		public Node Buddy { get; set; }
		public List<Node> Children { get; set; } = new List<Node>();
	}

	public sealed class Note : DBRow
	{
		public DateTime Stamp;
		public string Text = string.Empty;
		public Color Tint;
	}

	// A small table written and read as the client's message log does.
	public sealed class NoteTable : RecordTable
	{
		static readonly DataDescriptor[] Fields =
		{
			new DataDescriptor(DataKind.Int32, "Index"),
			new DataDescriptor(DataKind.DateTime, "Stamp"),
			new DataDescriptor(DataKind.String, "Text"),
			new DataDescriptor(DataKind.Color, "Tint"),
		};

		public NoteTable(string folder, string name) : base(folder, name) { }

		protected override DataDescriptor[] Columns { get { return Fields; } }
		protected override DBRow DefaultRow { get { return new Note(); } }

		protected override DBRow CreateRow()
		{
			Note note = (Note)DefaultRow;
			note.Index = Reader.ReadInt32();
			note.Stamp = Reader.ReadDateTime();
			note.Text = Reader.ReadString();
			note.Tint = Reader.ReadColor();
			return note;
		}

		protected override void WriteRow(DBRow row)
		{
			Note note = (Note)row;
			Writer.Write(note.Index);
			Writer.WriteDateTime(note.Stamp);
			Writer.Write(note.Text);
			Writer.WriteColor(note.Tint);
		}
	}

	public sealed class LineClient : LineSocketClient
	{
		public LineClient(int port) : base("127.0.0.1", port, SmallBufferSize, SmallBufferSize) { }
		public void SendLine(string line) { Send(line); }
	}

	public class BaseTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "CydaRoBaseTests_" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		static Note NewNote(int i, string text)
		{
			return new Note { Stamp = new DateTime(2020, 1, 2, 3, 4, 5).AddMinutes(i), Text = text, Tint = (i % 2 == 0) ? Color.Red : Color.FromArgb(i, 2, 3) };
		}

		static void AssertNote(Note expected, DBRow row)
		{
			Note note = Assert.IsType<Note>(row);
			Assert.Equal(expected.Index, note.Index);
			Assert.Equal(expected.Stamp, note.Stamp);
			Assert.Equal(expected.Text, note.Text);
			Assert.Equal(expected.Tint, note.Tint);
		}

		static object RoundTrip(XmlGraphSerializer serializer, object graph)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.WriteObject(new StreamWriter(stream), graph);
				stream.Position = 0;
				return serializer.ReadObject(new StreamReader(stream), null);
			}
		}

		[Fact]
		public void ObjectGraphIsWrittenAndReadBackWithItsReferences()
		{
			Node root = new Node { Name = "root", Count = 7, Shade = Shade.Dark, Stamp = new DateTime(2021, 5, 6, 7, 8, 9), Tint = Color.FromArgb(10, 20, 30) };
			Node first = new Node { Name = "first", Parent = root, Tint = Color.Blue };
			Node second = new Node { Name = "second", Parent = root, Buddy = first };
			root.Children.Add(first);
			root.Children.Add(second);
			root.Children.Add(first);

			Node copy = Assert.IsType<Node>(RoundTrip(new XmlGraphSerializer(typeof(Node)), root));

			Assert.Equal("root", copy.Name);
			Assert.Equal(7, copy.Count);
			Assert.Equal(Shade.Dark, copy.Shade);
			Assert.Equal(root.Stamp, copy.Stamp);
			Assert.Equal(root.Tint, copy.Tint);
			Assert.Equal(new[] { "first", "second", "first" }, copy.Children.ConvertAll(n => n.Name));
			Assert.Same(copy.Children[0], copy.Children[2]);
			Assert.Same(copy.Children[0], copy.Children[1].Buddy);
			Assert.Same(copy, copy.Children[1].Parent);
			Assert.Equal(Color.Blue, copy.Children[0].Tint);
		}

		[Fact]
		public void NullStringIsReadBackAsNull()
		{
			Node copy = Assert.IsType<Node>(RoundTrip(new XmlGraphSerializer(typeof(Node)), new Node { Count = 3 }));

			Assert.Null(copy.Name);
			Assert.Equal(3, copy.Count);
		}

		[Fact]
		public void NumberWrittenUnderOneCultureIsReadBackWholeUnderAnother()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			XmlGraphSerializer serializer = new XmlGraphSerializer(typeof(Node));
			using (MemoryStream stream = new MemoryStream())
			{
				try
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
					serializer.WriteObject(new StreamWriter(stream), new Node { Weight = 0.1 + 0.2 });
					Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
					stream.Position = 0;
					Assert.Equal(0.1 + 0.2, Assert.IsType<Node>(serializer.ReadObject(new StreamReader(stream), null)).Weight);
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = culture;
				}
			}
		}

		[Fact]
		public void RecordsAreWrittenAndReadBackThroughTheIndex()
		{
			using (NoteTable table = new NoteTable(folder, "notes"))
			{
				// rows of varying size, read while appending and past the 100 offsets the index caches
				List<Note> notes = new List<Note>();
				for (int i = 0; i < 150; i++)
				{
					notes.Add(NewNote(i, new string('x', i % 7 * 20) + i));
					table.Append(notes[i]);
					AssertNote(notes[i], table.GetRow(i));
				}
				Assert.Equal(150, table.RowCount);
				AssertNote(notes[42], table.GetRow(42));
				Assert.Null(table.GetRow(150));
			}
		}

		static bool PollUntil(LineSocketClient client, Func<bool> done)
		{
			DateTime deadline = DateTime.UtcNow.AddSeconds(5);
			while (!done())
			{
				if (DateTime.UtcNow > deadline)
					return false;
				client.Poll();
				Thread.Sleep(10);
			}
			return true;
		}

		[Fact]
		public void LinesAreExchangedWithATcpServer()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				using (LineClient client = new LineClient(((IPEndPoint)listener.LocalEndpoint).Port))
				{
					Assert.True(client.Poll());
					Assert.True(listener.Server.Poll(5000000, SelectMode.SelectRead));
					using (TcpClient server = listener.AcceptTcpClient())
					{
						NetworkStream stream = server.GetStream();
						byte[] hello = Encoding.ASCII.GetBytes("hello\r\nworld\n");
						stream.Write(hello, 0, hello.Length);

						List<string> lines = new List<string>();
						Assert.True(PollUntil(client, () =>
						{
							if (client.LineAvailable)
								lines.Add(client.DequeueLine());
							return lines.Count == 2;
						}));
						Assert.Equal(new[] { "hello", "world" }, lines);

						client.SendLine("ping\n");
						Assert.True(PollUntil(client, () => server.Available >= 5));
						Assert.Equal("ping", new StreamReader(stream).ReadLine());
					}
					Assert.True(PollUntil(client, () => !client.IsConnected));
				}
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void DocumentOfANewerVersionRaisesTheResourceMessage()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new XmlGraphSerializer(typeof(Node), "PSFile", new Version(2, 0)).WriteObject(new StreamWriter(stream), new Node { Name = "n" });
				stream.Position = 0;
				XmlGraphSerializer older = new XmlGraphSerializer(typeof(Node), "PSFile", new Version(1, 0));
				FormatterException e = Assert.Throws<FormatterException>(() => older.ReadObject(new StreamReader(stream), null));
				Assert.Equal(FormatterErrorCode.VersionNotSupported, e.ErrorCode);
				Assert.Equal(FormatterException.GetErrorMessage(FormatterErrorCode.VersionNotSupported), e.Message);
				Assert.False(string.IsNullOrEmpty(e.Message));
			}
		}

		[Fact]
		public void ReopenedLogStartsEmptyAndIndexesNewRowsAfresh()
		{
			using (NoteTable table = new NoteTable(folder, "log"))
			{
				table.Append(NewNote(0, "old and long " + new string('x', 100)));
				table.Append(NewNote(1, "old"));
			}
			using (NoteTable table = new NoteTable(folder, "log"))
			{
				Assert.Equal(0, table.RowCount);
				Note note = NewNote(2, "new");
				table.Append(note);
				Assert.Equal(1, table.RowCount);
				AssertNote(note, table.GetRow(0));
			}
		}
	}
}
