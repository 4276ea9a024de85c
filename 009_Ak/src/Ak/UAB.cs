using A;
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

		private string firstText = KD.A;

		private string secondText = KD.A;

		private string thirdText = KD.A;

		private string fourthText = KD.A;

		private string fifthText = KD.A;

		public void Parse(HAB message)
		{
			int fieldCount = message.B;
			if (fieldCount < 14)
			{
				throw new PSSDKException((PSSDKExceptionCode)38);
			}
			firstText = message.A(10, out firstValue);
			secondText = message.A(5, out secondValue);
			thirdText = message.A(13, out thirdValue);
			fourthText = message.A(4, out fourthValue);
			fifthText = message.A(6, out fifthValue);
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
