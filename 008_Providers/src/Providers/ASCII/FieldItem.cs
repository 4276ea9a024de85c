namespace A {
    using CydaRo.SDK.Controls;
    using GALNENIA.Providers.ASCII;

    /// <summary>
    /// A row of the field list: the type of a field.
    /// </summary>
    public sealed class FieldItem : ObjectItem {
        public FieldItem() {
        }
        public FieldItem(FieldList owner) {
        }
        public override void UpdateData(bool bSave) {
            ASCIIField field = base.Object as ASCIIField;
            EnumCellData<ASCIIFieldType> data = GetCellData(0) as EnumCellData<ASCIIFieldType>;
            if (bSave) {
                field.Type = data.Value;
                field.Format = ASCIIField.GetFieldFormat(data.Value);
            }
            else {
                data.Value = field.Type;
            }
        }
    }
}
