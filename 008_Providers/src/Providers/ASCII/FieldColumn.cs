namespace A {
    using CydaRo.SDK.Controls;

    public class FieldColumn : GridColumn {
        public FieldColumn() {
            base.Cell = new FieldTypeCell();
        }
        public FieldColumn(string headerText) : base(headerText) {
            base.Cell = new FieldTypeCell();
        }
        public FieldColumn(string headerText, GridColumnStyle style) : base(headerText, style) {
            base.Cell = new FieldTypeCell();
        }
        public FieldColumn(string headerText, GridColumnStyle style, CellStyle cellStyle) : base(headerText, style) {
            base.Cell = new FieldTypeCell(cellStyle);
        }
    }
}
