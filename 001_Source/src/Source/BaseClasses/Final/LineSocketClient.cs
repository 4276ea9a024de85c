/*
 * Keeps one TCP connection to a host and port, splits the incoming bytes into lines that callers
 * take with DequeueLine, and writes out queued strings. Poll drives it all. Under the connection
 * lock it connects, or disconnects after a remote close, a lost connection or an idle timeout, and
 * it raises OnConnected or OnDisconnected with the lock released. Afterwards it starts an
 * asynchronous read or write if readReady or writeReady is set. At most one read and one write are
 * outstanding, guarded by the reading and writing flags, and their callbacks set the events again
 * for the next Poll.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using CydaRo.SDK;

namespace App.Interop
{
	public class LineSocketClient : DisposableObject
	{
		public const int NoTimeout = -1;
		public const int DefaultBufferSize = 8192;
		public const int SmallBufferSize = 2048;
		/// <summary>
		/// This is how many milliseconds may pass after the last connect or completed read or write
		/// before Poll disconnects; zero or less turns the check off.
		/// </summary>
		int idleTimeout;
		/// <summary>
		/// Holds the Environment.TickCount of the last connect, completed read or completed write.
		/// </summary>
		int lastActivity;
		string host = string.Empty;
		int port;
		bool connected;
		/// <summary>
		/// A read that returns zero bytes sets this flag, and the next Poll then disconnects.
		/// </summary>
		bool remoteClosed;
		string lockName = string.Empty;
		int connectStart;
		NetworkStream stream;
		NamedLock connectionLock;
		TcpClient client;
		/// <summary>
		/// This flag is true while an asynchronous read is outstanding. It stops BeginReceive from
		/// issuing a second read and makes OnReadCompleted ignore a callback that arrives after
		/// Disconnect has cleared it.
		/// </summary>
		bool reading;
		byte[] receiveBuffer;
		/// <summary>
		/// readPosition is the first byte not yet consumed and receiveLength is the end of the
		/// received data; any bytes between them form an unfinished line.
		/// </summary>
		int readPosition;
		int receiveLength;
		bool receiveEnabled = true;
		int receiveBufferSize;
		NamedLock receiveLock;
		bool writing;
		int sendBufferSize;
		byte[] sendBuffer;
		NamedLock sendLock;
		Encoding receiveEncoding = Encoding.ASCII;
		/// <summary>
		/// readReady and writeReady mean a new read or write may start. lineReady is set when
		/// receivedLines goes from empty to non-empty. sendPending is set when Send adds to an
		/// empty queue and is reset when BeginSend finds the queue empty.
		/// </summary>
		EventWaitHandle readReady = new ManualResetEvent(false);
		EventWaitHandle lineReady = new ManualResetEvent(false);
		NamedQueue<string> receivedLines = new NamedQueue<string>(StringPool.ReadString(3143));
		Encoding sendEncoding = Encoding.ASCII;
		EventWaitHandle writeReady = new ManualResetEvent(false);
		EventWaitHandle sendPending = new ManualResetEvent(false);
		NamedQueue<string> sendQueue = new NamedQueue<string>(StringPool.ReadString(3186));
		public bool Poll()
		{
			bool flag = false;
			try
			{
				this.connectionLock.EnterLock();
				flag = this.connected;
				if (flag)
				{
					int tickCount = Environment.TickCount;
					// The tick count has wrapped below lastActivity (it wraps after about 24.9
					// days), so the idle clock restarts instead of measuring a negative gap.
					if (tickCount < this.lastActivity)
					{
						this.lastActivity = tickCount;
					}
					else
					{
						bool flag2 = false;
						if (!this.client.Connected || this.remoteClosed)
						{
							flag2 = true;
						}
						else if (this.idleTimeout > 0 && tickCount > this.lastActivity + this.idleTimeout)
						{
							flag2 = true;
						}
						if (flag2)
						{
							this.Disconnect();
							// The handler runs with the connection lock released so it can call
							// back into the client; the lock is taken again so the outer finally
							// still releases it exactly once.
							try
							{
								this.connectionLock.ExitLock();
								this.OnDisconnected();
							}
							finally
							{
								this.connectionLock.EnterLock();
							}
							return false;
						}
					}
				}
				else
				{
					// With no client yet, this connects synchronously. If the stream was not
					// obtained, Disconnect clears the partial client and the exception leaves
					// Poll.
					if (this.client == null)
					{
						try
						{
							this.connectStart = Environment.TickCount;
							this.client = new TcpClient(this.host, this.port);
							this.stream = this.client.GetStream();
						}
						finally
						{
							if (this.stream == null)
							{
								this.Disconnect();
							}
						}
					}
					if (this.client.Connected)
					{
						// Both ready events are set so that this same Poll attempts the first read
						// and write, and the idle clock starts now.
						this.connected = true;
						flag = true;
						this.readReady.Set();
						this.writeReady.Set();
						this.lastActivity = Environment.TickCount;
						try
						{
							this.connectionLock.ExitLock();
							this.OnConnected();
						}
						finally
						{
							this.connectionLock.EnterLock();
						}
					}
					else
					{
						// The client exists but is not connected. After 30,000 ms from
						// connectStart, Disconnect drops it so a later Poll creates a new one; a
						// wrapped tick count restarts the wait instead.
						int tickCount2 = Environment.TickCount;
						if (tickCount2 < this.connectStart)
						{
							this.connectStart = tickCount2;
						}
						else if (tickCount2 > this.connectStart + 30000)
						{
							this.Disconnect();
						}
					}
				}
			}
			finally
			{
				this.connectionLock.ExitLock();
			}
			if (flag)
			{
				// Zero-timeout waits only test the events, and the I/O starts outside the
				// connection lock.
				if (this.readReady.WaitOne(0, false))
				{
					this.BeginReceive();
				}
				if (this.writeReady.WaitOne(0, false))
				{
					this.BeginSend();
				}
			}
			return flag;
		}
		protected virtual void OnConnected()
		{
		}
		protected virtual void OnDisconnected()
		{
		}
		public override bool AllowLockTrace
		{
			get
			{
				return false;
			}
		}
		public override string LockName
		{
			get
			{
				return this.LockIdentifier;
			}
		}
		/// <summary>
		/// The buffer sizes cap the bytes per read and per write, and the three locks get names
		/// built from the host and port.
		/// </summary>
		public LineSocketClient(string host, int port, int receiveBufferSize, int sendBufferSize)
		{
			this.host = host;
			this.port = port;
			this.receiveBufferSize = receiveBufferSize;
			this.sendBufferSize = sendBufferSize;
			this.lockName = StringPool.ReadString(3231) + this.host + PSString.Space + this.port.ToString();
			this.connectionLock = new NamedLock(this.lockName + StringPool.ReadString(3240));
			this.receiveLock = new NamedLock(this.lockName + StringPool.ReadString(3243));
			this.sendLock = new NamedLock(this.lockName + StringPool.ReadString(3246));
			this.receiveBuffer = new byte[this.receiveBufferSize];
			this.sendBuffer = new byte[this.sendBufferSize];
		}
		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if (result)
			{
				try
				{
					// Disconnecting and clearing the queues happen under the connection lock,
					// which Poll also needs.
					this.connectionLock.EnterLock();
					this.Disconnect();
					this.receivedLines.EnterLock();
					this.receivedLines.Clear();
					this.receivedLines.ExitLock();
					this.sendQueue.EnterLock();
					this.sendQueue.Clear();
					this.sendQueue.ExitLock();
					this.ClearBuffers();
				}
				finally
				{
					this.connectionLock.ExitLock();
				}
			}
			return result;
		}
		void ClearBuffers()
		{
			if (this.receiveBuffer != null)
			{
				this.receiveBuffer = null;
			}
			if (this.sendBuffer != null)
			{
				this.sendBuffer = null;
			}
			this.readPosition = 0;
			this.receiveLength = 0;
		}
		/// <summary>
		/// Clears every flag and event before closing the stream and client, so late read or write
		/// callbacks find reading or writing false and return early. Every caller in this class
		/// holds the connection lock.
		/// </summary>
		void Disconnect()
		{
			this.connected = false;
			this.remoteClosed = false;
			this.reading = false;
			this.writing = false;
			this.lineReady.Reset();
			this.sendPending.Reset();
			this.readReady.Reset();
			this.writeReady.Reset();
			if (this.client != null)
			{
				if (this.stream != null)
				{
					this.stream.Close();
					this.stream = null;
				}
				this.client.Close();
				this.client = null;
			}
		}
		public static readonly string defaultTag = StringPool.ReadString(3249);
		/// <summary>
		/// Writes three handles starting at offset: lineReady, readReady and writeReady while
		/// connected, and otherwise ThreadOwner.FillerEvent in all three, so a multi-handle wait
		/// keeps a fixed layout. The array must have room up to offset+2.
		/// </summary>
		public static void FillWaitHandles(LineSocketClient client, ref EventWaitHandle[] handles, int offset)
		{
			if (client != null && client.IsConnected)
			{
				handles[offset] = client.lineReady;
				handles[offset + 1] = client.readReady;
				handles[offset + 2] = client.writeReady;
				return;
			}
			handles[offset] = ThreadOwner.FillerEvent;
			handles[offset + 1] = ThreadOwner.FillerEvent;
			handles[offset + 2] = ThreadOwner.FillerEvent;
		}
		public int IdleTimeout
		{
			get
			{
				return this.idleTimeout;
			}
			set
			{
				this.idleTimeout = value;
			}
		}
		public string Host
		{
			get
			{
				return this.host;
			}
		}
		public int ReceiveBufferSize
		{
			get
			{
				return this.receiveBufferSize;
			}
		}
		public bool IsConnected
		{
			get
			{
				return this.connected;
			}
		}
		public bool LineAvailable
		{
			get
			{
				return this.lineReady.WaitOne(0, false);
			}
		}
		public bool SendPending
		{
			get
			{
				return this.sendPending.WaitOne(0, false);
			}
		}
		public virtual string LockIdentifier
		{
			get
			{
				return this.lockName;
			}
		}
		public int Port
		{
			get
			{
				return this.port;
			}
		}
		public bool ReceiveEnabled
		{
			get
			{
				return this.receiveEnabled;
			}
			set
			{
				try
				{
					// The value is set under the receive lock, which OnReadCompleted holds while
					// it extracts lines.
					this.receiveLock.EnterLock();
					this.receiveEnabled = value;
				}
				finally
				{
					this.receiveLock.ExitLock();
				}
			}
		}
		/// <summary>
		/// Makes room for the next read and returns how many bytes it can take. With a size of 8:
		/// position 5 and length 5 reset both to 0 and give 8; length 6 gives 2; position 3 and
		/// length 8 move the 5 unread bytes to the front and give 3; position 0 and length 8 give
		/// 0, so no read starts.
		/// </summary>
		int FreeReceiveSpace
		{
			get
			{
				if (this.readPosition == this.receiveLength)
				{
					this.readPosition = 0;
					this.receiveLength = 0;
					return this.receiveBufferSize;
				}
				if (this.receiveLength < this.receiveBufferSize)
				{
					return this.receiveBufferSize - this.receiveLength;
				}
				if (this.readPosition > 0)
				{
					int num = this.receiveLength - this.readPosition;
					Array.ConstrainedCopy(this.receiveBuffer, this.readPosition, this.receiveBuffer, 0, num);
					this.readPosition = 0;
					this.receiveLength = num;
					return this.receiveBufferSize - this.receiveLength;
				}
				return 0;
			}
		}
		/// <summary>
		/// Takes both locks without waiting and returns if either is busy, leaving the next Poll to
		/// retry. The read appends at receiveLength. If BeginRead fails or completes synchronously,
		/// reading is cleared and readReady is set again.
		/// </summary>
		void BeginReceive()
		{
			if (!Monitor.TryEnter(this.receiveLock))
			{
				return;
			}
			try
			{
				if (!this.reading)
				{
					int free = this.FreeReceiveSpace;
					if (free > 0)
					{
						IAsyncResult asyncResult = null;
						if (Monitor.TryEnter(this.connectionLock))
						{
							try
							{
								if (this.connected && this.stream != null && this.stream.CanRead)
								{
									this.reading = true;
									this.readReady.Reset();
									asyncResult = this.stream.BeginRead(this.receiveBuffer, this.receiveLength, free, new AsyncCallback(this.OnReadCompleted), this.stream);
								}
							}
							catch
							{
							}
							finally
							{
								this.connectionLock.ExitLock();
								if (asyncResult == null || asyncResult.CompletedSynchronously)
								{
									this.reading = false;
									this.readReady.Set();
								}
							}
						}
					}
				}
			}
			finally
			{
				this.receiveLock.ExitLock();
			}
		}
		/// <summary>
		/// Runs as the read callback. It ignores a callback once reading has been cleared. New
		/// bytes extend receiveLength; if receiving is enabled, complete lines move into
		/// receivedLines, and lineReady is set only when the queue was empty before, matching
		/// DequeueLine's reset. Failures are swallowed, and the finally always sets readReady
		/// again.
		/// </summary>
		public void OnReadCompleted(IAsyncResult result)
		{
			try
			{
				try
				{
					this.receiveLock.EnterLock();
					if (!this.reading)
					{
						return;
					}
					NetworkStream networkStream = result.AsyncState as NetworkStream;
					int num = 0;
					try
					{
						this.connectionLock.EnterLock();
						num = networkStream.EndRead(result);
						if (num == 0)
						{
							this.remoteClosed = true;
						}
					}
					finally
					{
						this.lastActivity = Environment.TickCount;
						this.connectionLock.ExitLock();
					}
					this.receiveLength += num;
					if (this.readPosition < this.receiveLength && this.receiveEnabled)
					{
						int num2 = 0;
						try
						{
							this.receivedLines.EnterLock();
							num2 = this.receivedLines.Count;
							while (true)
							{
								string text = this.ExtractLine();
								if (text == null)
								{
									break;
								}
								this.receivedLines.Enqueue(text);
							}
						}
						finally
						{
							if (num2 == 0 && this.receivedLines.Count > 0)
							{
								this.lineReady.Set();
							}
							this.receivedLines.ExitLock();
						}
					}
				}
				catch
				{
				}
			}
			finally
			{
				this.reading = false;
				this.readReady.Set();
				this.receiveLock.ExitLock();
			}
		}
		/// <summary>
		/// Returns the oldest line. It returns an empty string when the queue is empty or its lock
		/// is busy, and a received blank line also comes out as empty.
		/// </summary>
		public string DequeueLine()
		{
			string result = string.Empty;
			object lockObject = this.receivedLines.LockObject;
			if (Monitor.TryEnter(lockObject))
			{
				try
				{
					int count = this.receivedLines.Count;
					if (count > 0)
					{
						result = this.receivedLines.Dequeue();
						if (count == 1)
						{
							this.lineReady.Reset();
						}
					}
				}
				finally
				{
					this.receivedLines.ExitLock();
				}
			}
			return result;
		}
		/// <summary>
		/// Finds the first CR or LF and treats the whole run of CR and LF bytes after it as one
		/// terminator, so 'ab\r\n\r\ncd' gives 'ab' and leaves readPosition at 'c'. With no
		/// terminator it returns null and consumes nothing.
		/// </summary>
		string ExtractLine()
		{
			bool flag = false;
			int num = 0;
			int i;
			for (i = this.readPosition; i != this.receiveLength; i++)
			{
				if (this.receiveBuffer[i] == 13 || this.receiveBuffer[i] == 10)
				{
					if (!flag)
					{
						flag = true;
					}
				}
				else
				{
					if (flag)
					{
						break;
					}
					num++;
				}
			}
			if (flag)
			{
				string @string = this.receiveEncoding.GetString(this.receiveBuffer, this.readPosition, num);
				this.readPosition = i;
				return @string;
			}
			return null;
		}
		/// <summary>
		/// Neither locks nor signals; call it between AcquireSendQueue and EndSend, as Send does.
		/// </summary>
		protected void EnqueueSend(string line)
		{
			this.sendQueue.Enqueue(line);
		}
		/// <summary>
		/// Holds the queue lock while adding the line. Only a change from an empty queue to a
		/// non-empty one sets sendPending and writeReady.
		/// </summary>
		protected void Send(string line)
		{
			bool idle = false;
			try
			{
				idle = this.AcquireSendQueue();
				this.EnqueueSend(line);
			}
			finally
			{
				this.EndSend(idle);
			}
		}
		/// <summary>
		/// Returns with the send queue still locked and reports whether it was empty; EndSend must
		/// follow to release the lock.
		/// </summary>
		protected bool AcquireSendQueue()
		{
			this.sendQueue.EnterLock();
			return this.sendQueue.Count == 0;
		}
		/// <summary>
		/// Encodes at most one queued line per call, because the loop always breaks, and only if
		/// the line's maximum encoded size fits in sendBuffer (in ASCII, 100 characters need 101
		/// bytes). writeReady stays set while num, the count before dequeuing, is positive. After
		/// the last line is sent the next Poll finds the queue empty and resets both events.
		/// </summary>
		void BeginSend()
		{
			if (!Monitor.TryEnter(this.sendLock))
			{
				return;
			}
			try
			{
				if (!this.writing)
				{
					int num = 0;
					IAsyncResult asyncResult = null;
					if (Monitor.TryEnter(this.connectionLock))
					{
						try
						{
							if (this.connected && this.stream != null && this.stream.CanWrite)
							{
								this.writing = true;
								this.writeReady.Reset();
								int num2 = 0;
								try
								{
									this.sendQueue.EnterLock();
									num = this.sendQueue.Count;
									while (num > 0)
									{
										string text = this.sendQueue.Peek();
										int length = text.Length;
										int maxByteCount = this.sendEncoding.GetMaxByteCount(length);
										if (num2 + maxByteCount > this.sendBufferSize)
										{
											break;
										}
										int bytes = this.sendEncoding.GetBytes(text, 0, length, this.sendBuffer, num2);
										this.sendQueue.Dequeue();
										num2 += bytes;
										break;
									}
								}
								finally
								{
									if (num == 0)
									{
										this.sendPending.Reset();
									}
									this.sendQueue.ExitLock();
								}
								if (num2 > 0)
								{
									asyncResult = this.stream.BeginWrite(this.sendBuffer, 0, num2, new AsyncCallback(this.OnWriteCompleted), this.stream);
								}
							}
						}
						finally
						{
							this.connectionLock.ExitLock();
							if (asyncResult == null || asyncResult.CompletedSynchronously)
							{
								this.writing = false;
								if (num > 0)
								{
									this.writeReady.Set();
								}
								else
								{
									this.writeReady.Reset();
								}
							}
						}
					}
				}
			}
			finally
			{
				this.sendLock.ExitLock();
			}
		}
		/// <summary>
		/// Releases the lock taken by AcquireSendQueue, signalling first when asked to.
		/// </summary>
		protected void EndSend(bool signal)
		{
			if (signal)
			{
				this.SignalSend();
			}
			this.sendQueue.ExitLock();
		}
		void SignalSend()
		{
			this.sendPending.Set();
			this.writeReady.Set();
		}
		/// <summary>
		/// Completes the write and records activity. writeReady is set again only while sendPending
		/// is set, so an idle client stops waking for writes. An early return or a failure leaves
		/// flag true, which sets writeReady.
		/// </summary>
		public void OnWriteCompleted(IAsyncResult result)
		{
			bool flag = true;
			try
			{
				try
				{
					this.sendLock.EnterLock();
					if (!this.writing)
					{
						return;
					}
					NetworkStream networkStream = result.AsyncState as NetworkStream;
					try
					{
						this.connectionLock.EnterLock();
						networkStream.EndWrite(result);
					}
					finally
					{
						this.lastActivity = Environment.TickCount;
						this.connectionLock.ExitLock();
					}
					if (!this.SendPending)
					{
						flag = false;
					}
				}
				catch
				{
				}
			}
			finally
			{
				this.writing = false;
				if (flag)
				{
					this.writeReady.Set();
				}
				else
				{
					this.writeReady.Reset();
				}
				this.sendLock.ExitLock();
			}
		}
	}
}
