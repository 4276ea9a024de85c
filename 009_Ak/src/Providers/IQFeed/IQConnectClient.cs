using App.Interop;

namespace A
{
	/// <summary>A line client of one of the ports IQConnect listens on, on this machine.</summary>
	internal class IQConnectClient : LineSocketClient
	{
		private const string Host = "127.0.0.1";

		public IQConnectClient(int port, int receiveBufferSize, int sendBufferSize)
			: base(Host, port, receiveBufferSize, sendBufferSize)
		{
		}

		public virtual bool HH => IsConnected;

		public bool OH(string line)
		{
			if (!IsConnected)
				return false;
			Send(line);
			return true;
		}
	}
}
