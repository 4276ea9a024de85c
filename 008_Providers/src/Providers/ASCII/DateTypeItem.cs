namespace A {
    using GALNENIA.Providers.ASCII;
    using CydaRo.SDK.Controls;

    public class DateTypeItem : EnumItem<ASCIIDateType> {
        private ASCIIDateSeparator dateSeparator;
        public DateTypeItem(ASCIIDateType dateType, ASCIIDateSeparator separator, string text) : base(dateType, text) {
            dateSeparator = separator;
        }
        public ASCIIDateSeparator DateSeparator {
            get {
                return dateSeparator;
            }
        }
    }
}
