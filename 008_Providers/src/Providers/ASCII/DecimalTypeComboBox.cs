namespace A {
    using CydaRo.SDK;
    using GALNENIA.Providers.ASCII;
    using CydaRo.SDK.Controls;

    /// <summary>
    /// A combo box that lists the decimal-separator choices by their localized names.
    /// </summary>
    public class DecimalTypeComboBox : EnumComboBox<ASCIIDecimalType> {
        public DecimalTypeComboBox() {
        }
        /// <summary>
        /// Only Comma and Period have names. Any other value, including an undefined cast, throws
        /// with code 40.
        /// </summary>
        public override string GetName(object value) {
            switch ((ASCIIDecimalType)value) {
            case ASCIIDecimalType.Comma:
                return  Resources.sDecimalComma;
            case ASCIIDecimalType.Period:
                return  Resources.sDecimalPeriod;
            default:
                throw new PSSDKException((PSSDKExceptionCode)40);
            }
        }
    }
}
