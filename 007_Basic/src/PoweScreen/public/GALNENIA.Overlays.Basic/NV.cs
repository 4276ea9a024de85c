using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using GALNENIA.Overlays.Basic.Resource;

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
                    return NW.sPointFillSolid;
                case PointFill.Framed:
                    return NW.sPointFillFramed;
                case PointFill.Filled:
                    return NW.sPointFillFilled;
                default:
                    throw new PSSDKException(PSSDKExceptionCode.InvalidEnumValue);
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
