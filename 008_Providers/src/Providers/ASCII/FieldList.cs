namespace A {
    using CydaRo.SDK.Undo;
    using System.Windows.Forms;
    using CydaRo.SDK;
    using GALNENIA.Providers.ASCII;
    using System;
    using CydaRo.SDK.Controls;
    using System.Xml.Serialization;

    public sealed class FieldList : ObjectItemList {
        public FieldList() {
            base.AddColumn(new FieldColumn(Resources.sField, (GridColumnStyle)85));
            this.RefreshGrid();
        }
        private static DataFormats.Format fieldFormat = DataFormats.GetFormat(typeof(ASCIIField).FullName);
        public ASCIIInterval Interval {
            get {
                return base.Object as ASCIIInterval;
            }
        }
        public FieldTypeCell FieldCell {
            get {
                return (object)base.GetCell(0) as FieldTypeCell;
            }
        }
        protected override DataFormats.Format ClipboardFormat {
            get {
                return fieldFormat;
            }
        }
        public override string ObjectName {
            get {
                return Resources.sASCIIField;
            }
        }
        public override object CreateObject(object nextObject) {
            ASCIIField next = nextObject as ASCIIField;
            object created = Interval.CreateObject(next);
            base.OnAddObject(created);
            return created;
        }
        public override void ForEachObject(Action<object> action) {
            ASCIIInterval interval = Interval;
            {
                ASCIIField field;
                int count = interval.ObjectCount;
                int index = 0;
                for (; index < count; index++) {
                    field = interval.GetObject(index);
                    action.Invoke(field);
                }
            }
        }
        public override object GetObject(int nObject) {
            return Interval.GetObject(nObject);
        }
        public override int GetObjectIndex(object o) {
            ASCIIField field = o as ASCIIField;
            return Interval.GetObjectIndex(field);
        }
        public override void InsertObject(object o, object nextObject) {
            ASCIIField field = o as ASCIIField;
            ASCIIField next = nextObject as ASCIIField;
            Interval.InsertObject(field, next);
        }
        public override void MoveObject(object o, object nextObject) {
            ASCIIField field = o as ASCIIField;
            ASCIIField next = nextObject as ASCIIField;
            Interval.MoveObject(field, next);
        }
        public override int ObjectCount {
            get {
                ASCIIInterval interval = Interval;
                if ((object)interval != null) {
                    return interval.ObjectCount;
                }
                return 0;
            }
        }
        public override void RemoveObject(object o) {
            ASCIIField field = o as ASCIIField;
            Interval.RemoveObject(field);
        }
        public override void ReplaceObject(object oNew, object oOld) {
            ASCIIField newField = oNew as ASCIIField;
            ASCIIField oldField = oOld as ASCIIField;
            Interval.ReplaceObject(newField, oldField);
        }
        public override void SetObjectEnabled(object o, bool bEnabled) {
        }
        protected override ObjectItem NewItem() {
            return new FieldItem(this);
        }
    }
}
