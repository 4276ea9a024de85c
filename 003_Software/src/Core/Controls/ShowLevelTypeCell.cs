/*
 * An enum cell for ShowLevelType that shows each of the four handled values as its display string
 * and reports the BelowLevel string as its maximum display text.
 */
using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Controls
{
    public class ShowLevelTypeCell : EnumCell<ShowLevelType>
    {
        public ShowLevelTypeCell()
        {
        }

        public ShowLevelTypeCell(CellStyle style)
            : base(style)
        {
        }

        public override string FormatValue(ShowLevelType value)
        {
            return GetTypeString(value);
        }

        public static string GetTypeString(ShowLevelType value)
        {
            switch (value)
            {
                case ShowLevelType.AboveLevel: return global::A.OM.sShowAboveLevel;
                case ShowLevelType.AtLevel: return global::A.OM.sShowAtLevel;
                case ShowLevelType.BelowLevel: return global::A.OM.sShowBelowLevel;
                case ShowLevelType.InValueStack: return global::A.OM.sShowInValueStack;
                // Any value outside the four handled ones, such as an integer cast to the enum,
                // throws a PSSDKException with InvalidType instead of returning text.
                default: throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }
        }

        public override string MaxDisplayText
        {
            // BelowLevel's string is used as the maximum display text without measuring the other
            // three strings.
            get { return GetTypeString(ShowLevelType.BelowLevel); }
        }
    }
}
