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

        public static string GetTypeString(MarketSession type)
        {
            switch (type)
            {
                default:
                    throw new PSSDKException(PSSDKExceptionCode.InvalidType);

                case MarketSession.After:
                    return Strings.sSessionAfter;

                case MarketSession.Before:
                    return Strings.sSessionBefore;

                case MarketSession.Closed:
                    return Strings.sSessionClosed;

                case MarketSession.Regular:
                    return Strings.sSessionRegular;
            }
        }

        public override string MaxDisplayText
        {
            get
            {
                return GetTypeString(MarketSession.Regular);
            }
        }
    }
}
