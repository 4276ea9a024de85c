using CydaRo.SDK;

namespace A
{
	/// <summary>The feed's time stamp: T,yyyyMMdd HH:mm:ss.</summary>
	internal class TimeMessage
	{
		public static readonly string ag = "T";

		public void A(MessageParser message)
		{
			if (message.FieldCount < 2)
				throw new PSSDKException(PSSDKExceptionCode.ParseError);
		}
	}
}
