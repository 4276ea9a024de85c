using A;
using CydaRo.SDK;
using System;

namespace GALNENIA.Providers.IQFeed
{
	internal sealed class IQFeedException : PSException
	{
		private MAB errorCode;

		public IQFeedException(MAB code)
		{
			errorCode = code;
		}

		public IQFeedException(MAB code, string message)
			: base(message)
		{
			errorCode = code;
		}

		public IQFeedException(MAB code, Exception innerException)
			: base(innerException)
		{
			errorCode = code;
		}

		public IQFeedException(MAB code, string message, Exception innerException)
			: base(message, innerException)
		{
			errorCode = code;
		}

		public static string GetErrorText(MAB code)
		{
			return code switch
			{
				MAB.A => NZ.sNoError, 
				MAB.B => NZ.sBadAdminConnection, 
				MAB.C => NZ.sBadAdminPort, 
				MAB.D => NZ.sBadLevel1Connection, 
				MAB.E => NZ.sBadLevel1Port, 
				MAB.F => NZ.sBadLevel2Connection, 
				MAB.G => NZ.sBadLevel2Port, 
				MAB.H => NZ.sBadLookupConnection, 
				MAB.I => NZ.sBadLookupPort, 
				MAB.J => NZ.sFeedTerminating, 
				MAB.K => NZ.sInvalidVersion, 
				MAB.L => NZ.sLoginFailed, 
				MAB.M => NZ.sOfflineNotification, 
				MAB.N => NZ.sRegisterTimeOut, 
				MAB.O => NZ.sServerMessage, 
				MAB.P => NZ.sUnknownError, 
				_ => throw new PSSDKException(PSSDKExceptionCode.UnknownEnumType), 
			};
		}

		public MAB ErrorCode => errorCode;

		public override string Message => IQFeedRequestManager.FormatStatus(ErrorText);

		internal string ErrorText
		{
			get
			{
				string text = GetErrorText(errorCode);
				MAB code = errorCode;
				if (code == MAB.O)
				{
					return base.A(text);
				}
				return text;
			}
		}
	}
}
