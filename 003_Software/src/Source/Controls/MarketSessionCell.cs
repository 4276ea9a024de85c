/*
 * Displays a MarketSession enum value in a cell as a resource string. FormatValue and
 * MaxDisplayText both use GetTypeString for that mapping.
 */
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Controls
{
    public class MarketSessionCell : EnumCell<MarketSession>
    {
        public MarketSessionCell()
        {
        }

        public MarketSessionCell(CellStyle style) : base(style)
        {
        }
        

        public override string FormatValue(MarketSession value)
        {
            return GetTypeString(value);
        }

        /// <summary>
        /// Maps each of the four known sessions to its resource text; any other value throws
        /// PSSDKException with InvalidType.
        /// </summary>
        public static string GetTypeString(MarketSession type)
        {
            switch (type)
            {
                default:
                    throw new PSSDKException(PSSDKExceptionCode.InvalidType);

                case MarketSession.After:
                    return global::A.OM.sSessionAfter;

                case MarketSession.Before:
                    return global::A.OM.sSessionBefore;

                case MarketSession.Closed:
                    return global::A.OM.sSessionClosed;

                case MarketSession.Regular:
                    return global::A.OM.sSessionRegular;
            }
        }

        public override string MaxDisplayText
        {
            get
            {
                // Reports the Regular session text as the maximum display text, without comparing
                // it with the other three.
                return GetTypeString(MarketSession.Regular);
            }
        }
    }
}
