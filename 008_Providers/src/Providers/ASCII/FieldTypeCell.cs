namespace A {
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using GALNENIA.Providers.ASCII;

    /// <summary>
    /// The cell choosing the type of a field.
    /// </summary>
    public class FieldTypeCell : EnumCell<ASCIIFieldType> {
        public FieldTypeCell() {
        }
        public FieldTypeCell(CellStyle style) : base(style) {
        }
        public override string FormatValue(ASCIIFieldType value) {
            return OH(value);
        }
        public static string OH(ASCIIFieldType type) {
            switch (type) {
            case ASCIIFieldType.Close:
                return Resources.sFieldClose;
            case ASCIIFieldType.Date:
                return Resources.sFieldDate;
            case ASCIIFieldType.DateTime:
                return Resources.sFieldDateTime;
            case ASCIIFieldType.High:
                return Resources.sFieldHigh;
            case ASCIIFieldType.Low:
                return Resources.sFieldLow;
            case ASCIIFieldType.Open:
                return Resources.sFieldOpen;
            case ASCIIFieldType.OpenInterest:
                return Resources.sFieldOpenInterest;
            case ASCIIFieldType.Time:
                return Resources.sFieldTime;
            case ASCIIFieldType.Unused:
                return Resources.sFieldUnused;
            case ASCIIFieldType.Volume:
                return Resources.sFieldVolume;
            default:
                throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }
        }
    }
}
