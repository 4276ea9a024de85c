using CydaRo.SDK;
using GALNENIA.Providers.IQFeed;

namespace A
{
	/// <summary>The system messages of the Level 1 port: whether IQConnect is connected to the feed's server.</summary>
	internal class Level1SystemMessage
	{
		public static readonly string ak = "S";
		private bool connected;

		public void A(MessageParser message, Level1Client client)
		{
			if (message.FieldCount < 2)
				throw new PSSDKException(PSSDKExceptionCode.ParseError);
			string name = message.GetField(1);
			if (string.Compare(name, "SERVER CONNECTED", true) == 0)
				connected = true;
			else if (string.Compare(name, "SERVER DISCONNECTED", true) == 0)
				connected = false;
		}

		public bool Connected => connected;
	}
}
