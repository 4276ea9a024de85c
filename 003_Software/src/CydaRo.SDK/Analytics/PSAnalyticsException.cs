/*
 * Carries an analytics error code next to the message parameters handed to the PSException base;
 * every constructor stores the code and passes its strings and inner exception through unchanged.
 * The Message property looks up a format string for the code. Only InvalidBarDate and
 * SymbolDataNotAvailable hand that format to the base GetMessage; every other code returns the
 * format string as looked up.
 */
using System;

namespace CydaRo.SDK.Analytics
{
	[Serializable]
	public sealed class PSAnalyticsException : PSException
	{
		/// <summary>
		/// Set once by every constructor and never changed afterward; Code and Message are its only
		/// readers.
		/// </summary>
		private PSAnalyticsExceptionCode m_oCode;

		/// <summary>
		/// Used for codes that take no parameter; the base receives an empty string as its only
		/// message parameter.
		/// </summary>
		public PSAnalyticsException (PSAnalyticsExceptionCode code)
			: base (string.Empty)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, Exception inner)
			: base (string.Empty, inner)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam)
			: base (sParam)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam, Exception inner)
			: base (sParam, inner)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam, string sParam2)
			: base (sParam, sParam2)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam, string sParam2, Exception inner)
			: base (sParam, sParam2, inner)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam, string sParam2, string sParam3)
			: base (sParam, sParam2, sParam3)
		{
			m_oCode = code;
		}

		public PSAnalyticsException (PSAnalyticsExceptionCode code, string sParam, string sParam2, string sParam3, Exception inner)
			: base (sParam, sParam2, sParam3, inner)
		{
			m_oCode = code;
		}

		/// <summary>
		/// Maps each listed code to its resource format string. Any value outside the listed cases,
		/// such as an integer cast to the enum, throws PSSDKException with InvalidType rather than
		/// returning a string.
		/// </summary>
		public static string GetMessageFormat (PSAnalyticsExceptionCode code)
		{
            switch (code)
            {
                case PSAnalyticsExceptionCode.None:
                    return global::A.OM.sErrorNone;
                case PSAnalyticsExceptionCode.BarDataOutOfOrder:
                    return global::A.OM.sErrorBarDataOutOfOrder;
                case PSAnalyticsExceptionCode.CantEvaluate:
                    return global::A.OM.sErrorCantEvaluate;
                case PSAnalyticsExceptionCode.DataNotAvailable:
                    return global::A.OM.sErrorDataNotAvailable;
                case PSAnalyticsExceptionCode.InvalidBarDate:
                    return global::A.OM.sErrorInvalidBarDate;
                case PSAnalyticsExceptionCode.SymbolDataNotAvailable:
                    return global::A.OM.sErrorSymbolDataNotAvailable;
                case PSAnalyticsExceptionCode.Unknown:
                    return global::A.OM.sErrorUnknown;
                default:
                    throw (new PSSDKException(PSSDKExceptionCode.InvalidType));
            }
		}

		#region Message Generation

		public PSAnalyticsExceptionCode Code
		{
			get { return m_oCode; }
		}

		public override string Message
		{
			get
			{
				string sMsg = GetMessageFormat(m_oCode);
				// Only these two codes go through the base GetMessage with the looked-up format;
				// every other code, None and Unknown included, returns the format text as is.
				switch (m_oCode)
				{
					case PSAnalyticsExceptionCode.InvalidBarDate:
						return GetMessage(sMsg);
					case PSAnalyticsExceptionCode.SymbolDataNotAvailable:
						return GetMessage(sMsg);
					default:
						return sMsg;
				}
			}
		}
		
		#endregion Message Generation
	}
}
