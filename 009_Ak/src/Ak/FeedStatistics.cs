/*
 * Holds five text and number pairs taken from the latest feed statistics message. Until Parse
 * succeeds, each number is -1 and each text is LineSocketClient.defaultTag.
 */
using A;
using App.Interop;
using CydaRo.SDK;

namespace GALNENIA.Providers.IQFeed
{
	internal class FeedStatistics
	{
		public static readonly string MessageId = DBB.A(2610);

		private int firstValue = -1;

		private int secondValue = -1;

		private int thirdValue = -1;

		private int fourthValue = -1;

		private int fifthValue = -1;

		private string firstText = LineSocketClient.defaultTag;

		private string secondText = LineSocketClient.defaultTag;

		private string thirdText = LineSocketClient.defaultTag;

		private string fourthText = LineSocketClient.defaultTag;

		private string fifthText = LineSocketClient.defaultTag;

		public void Parse(MessageParser message)
		{
			int fieldCount = message.FieldCount;
			// At least 14 fields are needed because field 13 is the highest one read. A shorter
			// message throws before any pair changes.
			if (fieldCount < 14)
			{
				throw new PSSDKException((PSSDKExceptionCode)38);
			}
			// GetAddress returns the text and writes the number through its out parameter. The
			// pairs are read from fields 10, 5, 13, 4 and 6, in that order.
			firstText = message.GetAddress(10, out firstValue);
			secondText = message.GetAddress(5, out secondValue);
			thirdText = message.GetAddress(13, out thirdValue);
			fourthText = message.GetAddress(4, out fourthValue);
			fifthText = message.GetAddress(6, out fifthValue);
		}

		public string FirstText => firstText;

		public int FirstValue => firstValue;

		public string SecondText => secondText;

		public int SecondValue => secondValue;

		public string ThirdText => thirdText;

		public int ThirdValue => thirdValue;

		public string FourthText => fourthText;

		public int FourthValue => fourthValue;

		public string FifthText => fifthText;

		public int FifthValue => fifthValue;
	}
}
