namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A client of a provider child, counted once for each time it was added; stands for the client.
	/// </summary>
	public class RecentUsed : IProviderChildClient
	{
		private readonly IProviderChildClient m_client;
		private int m_nUseCount;

		public RecentUsed(IProviderChildClient client)
		{
			m_client = client;
			m_nUseCount = 1;
		}

		public IProviderChildClient Client
		{
			get { return m_client; }
		}

		public void MarkedUsed()
		{
			++m_nUseCount;
		}

		// returns true when the last use of the client has gone
		public bool MarkForExpiry()
		{
			if (m_nUseCount > 0)
				--m_nUseCount;
			return m_nUseCount == 0;
		}

		public object ClientObject
		{
			get { return m_client.ClientObject; }
			set { m_client.ClientObject = value; }
		}

		public IDataSourceSink DataSourceSink
		{
			get { return m_client.DataSourceSink; }
			set { m_client.DataSourceSink = value; }
		}
	}
}
