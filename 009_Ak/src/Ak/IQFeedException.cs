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
				MAB.A => IQFeedResources.sNoError, 
				MAB.B => IQFeedResources.sBadAdminConnection, 
				MAB.C => IQFeedResources.sBadAdminPort, 
				MAB.D => IQFeedResources.sBadLevel1Connection, 
				MAB.E => IQFeedResources.sBadLevel1Port, 
				MAB.F => IQFeedResources.sBadLevel2Connection, 
				MAB.G => IQFeedResources.sBadLevel2Port, 
				MAB.H => IQFeedResources.sBadLookupConnection, 
				MAB.I => IQFeedResources.sBadLookupPort, 
				MAB.J => IQFeedResources.sFeedTerminating, 
				MAB.K => IQFeedResources.sInvalidVersion, 
				MAB.L => IQFeedResources.sLoginFailed, 
				MAB.M => IQFeedResources.sOfflineNotification, 
				MAB.N => IQFeedResources.sRegisterTimeOut, 
				MAB.O => IQFeedResources.sServerMessage, 
				MAB.P => IQFeedResources.sUnknownError, 
				_ => throw new PSSDKException(PSSDKExceptionCode.BadEnum), 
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
					return base.GetMessage(text);
				}
				return text;
			}
		}
	}
}
