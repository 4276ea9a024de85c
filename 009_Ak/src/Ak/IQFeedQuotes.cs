/*
 * Quote series whose only real request is Initialize, which asks the level 1 client to watch the
 * symbol once that client is ready. Other request types return true.
 */
using A;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Providers.IQFeed
{
	public class IQFeedQuotes : Quotes
	{
		public override string LockName => DBB.A(2204);

		public IQFeedQuotes()
		{
		}

		public override bool ProcessRequest(QuoteRequest request)
		{
			switch (request.RequestType)
			{
			case QuoteRequestType.Initialize:
				IQFeedRequestManager manager = IQFeedRequestManager.GetInstance(false);
				return manager.IsLevel1Ready && manager.RequestQuote(request);
			}
			return true;
		}
	}
}
