/*
 * Fundamentals series that does no work: ProcessRequest reports every request as handled.
 */
using A;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.IQFeed
{
	public class IQFeedFundamentals : Fundamentals
	{
		public override string LockName => DBB.A(2573);

		public IQFeedFundamentals()
		{
		}

		public override bool ProcessRequest(FundamentalRequest request)
		{
			return true;
		}
	}
}
