using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using A;

namespace GALNENIA.Overlays.Basic
{
    class PointFillCell : EnumCell<PointFill>
    {
        public PointFillCell()
        {
        }

        public PointFillCell(CellStyle style) : base(style)
        {
        }

        public static string GetEnumString(PointFill value)
        {
            switch (value)
            {
                case PointFill.Solid:
                    return Strings.sPointFillSolid;
                case PointFill.Framed:
                    return Strings.sPointFillFramed;
                case PointFill.Filled:
                    return Strings.sPointFillFilled;
                default:
                    throw new PSSDKException(PSSDKExceptionCode.BadEnum);
            }
        }

        public override string FormatValue(PointFill value)
        {
            return GetEnumString(value);
        }

        public override string MaxDisplayText
        {
            get { return GetEnumString(PointFill.Framed); }
        }
    }
}
