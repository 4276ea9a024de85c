namespace A {
    using CydaRo.SDK;
    using GALNENIA.Providers.ASCII;
    using CydaRo.SDK.Controls;

    /// <summary>
    /// A combo box that lists the field-separator choices by their localized names.
    /// </summary>
    public class FieldSeparatorComboBox : EnumComboBox<ASCIIFieldSeparator> {
        public FieldSeparatorComboBox() {
        }
        /// <summary>
        /// Only Comma, Space and Tab are mapped. Any other enum value throws with code 40, so a new
        /// separator needs a case here.
        /// </summary>
        public override string GetName(object value) {
            switch ((ASCIIFieldSeparator)value) {
            case ASCIIFieldSeparator.Comma:
                return  Resources.sFieldSeparatorComma;
            case ASCIIFieldSeparator.Space:
                return  Resources.sFieldSeparatorSpace;
            case ASCIIFieldSeparator.Tab:
                return  Resources.sFieldSeparatorTab;
            default:
                throw new PSSDKException((PSSDKExceptionCode)40);
            }
        }
    }
}
