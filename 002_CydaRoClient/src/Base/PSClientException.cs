using CydaRo.SDK;

namespace CydaRo.Base
{
	/// <summary>
	/// Raised by the client for a market whose schedule cannot be used on a day.
	/// </summary>
	public sealed class PSClientException : PSException
	{
		private readonly PSClientExceptionCode m_code;

		public PSClientException(PSClientExceptionCode code, string sDay, string sMarket)
			: base(sDay, sMarket)
		{
			m_code = code;
		}

		public static string GetMessageFormat(PSClientExceptionCode code)
		{
			switch (code)
			{
				case PSClientExceptionCode.MarketDayInvalid:
					return "The sessions of {1} on {0} do not make a valid schedule.";
				case PSClientExceptionCode.MarketNotOpen:
					return "{1} is not open on {0}.";
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public PSClientExceptionCode Code
		{
			get { return m_code; }
		}

		public override string Message
		{
			get { return GetMessage2(GetMessageFormat(m_code)); }
		}
	}
}
