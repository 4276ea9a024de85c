/*
 * Exception that carries an IQFeedErrorCode and takes its text from resources rather than from the
 * message passed in. Message wraps ErrorText with FormatStatus, and ErrorText looks the code up
 * through GetErrorText.
 */
using A;
using CydaRo.SDK;
using System;

namespace GALNENIA.Providers.IQFeed
{
	internal sealed class IQFeedException : PSException
	{
		private IQFeedErrorCode errorCode;

		public IQFeedException(IQFeedErrorCode code)
		{
			errorCode = code;
		}

		public IQFeedException(IQFeedErrorCode code, string message)
			: base(message)
		{
			errorCode = code;
		}

		public IQFeedException(IQFeedErrorCode code, Exception innerException)
			: base(innerException)
		{
			errorCode = code;
		}

		public IQFeedException(IQFeedErrorCode code, string message, Exception innerException)
			: base(message, innerException)
		{
			errorCode = code;
		}

		/// <summary>
		/// Maps each code from A to P to one resource string. Any other value throws PSSDKException
		/// with BadEnum.
		/// </summary>
		public static string GetErrorText(IQFeedErrorCode code)
		{
			return code switch
			{
				IQFeedErrorCode.A => IQFeedResources.sNoError, 
				IQFeedErrorCode.B => IQFeedResources.sBadAdminConnection, 
				IQFeedErrorCode.C => IQFeedResources.sBadAdminPort, 
				IQFeedErrorCode.D => IQFeedResources.sBadLevel1Connection, 
				IQFeedErrorCode.E => IQFeedResources.sBadLevel1Port, 
				IQFeedErrorCode.F => IQFeedResources.sBadLevel2Connection, 
				IQFeedErrorCode.G => IQFeedResources.sBadLevel2Port, 
				IQFeedErrorCode.H => IQFeedResources.sBadLookupConnection, 
				IQFeedErrorCode.I => IQFeedResources.sBadLookupPort, 
				IQFeedErrorCode.J => IQFeedResources.sFeedTerminating, 
				IQFeedErrorCode.K => IQFeedResources.sInvalidVersion, 
				IQFeedErrorCode.L => IQFeedResources.sLoginFailed, 
				IQFeedErrorCode.M => IQFeedResources.sOfflineNotification, 
				IQFeedErrorCode.N => IQFeedResources.sRegisterTimeOut, 
				IQFeedErrorCode.O => IQFeedResources.sServerMessage, 
				IQFeedErrorCode.P => IQFeedResources.sUnknownError, 
				_ => throw new PSSDKException(PSSDKExceptionCode.BadEnum), 
			};
		}

		public IQFeedErrorCode ErrorCode => errorCode;

		/// <summary>
		/// ShowErrorStatus relies on this text already carrying the provider label, so it does not
		/// format it again.
		/// </summary>
		public override string Message => IQFeedRequestManager.FormatStatus(ErrorText);

		internal string ErrorText
		{
			get
			{
				string text = GetErrorText(errorCode);
				IQFeedErrorCode code = errorCode;
				// Only code O also uses the base exception's message, by passing the resource text
				// to GetMessage. Every other code returns the resource text alone.
				if (code == IQFeedErrorCode.O)
				{
					return base.GetMessage(text);
				}
				return text;
			}
		}
	}
}
