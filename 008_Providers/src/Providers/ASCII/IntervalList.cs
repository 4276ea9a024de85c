namespace A {
    using CydaRo.SDK.Undo;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CydaRo.SDK;
    using GALNENIA.Providers.ASCII;
    using System;
    using CydaRo.SDK.Controls;
    using System.Xml.Serialization;

    public sealed class IntervalList : ObjectItemList {
        public IntervalList() {
            base.AddColumn(new TextColumn(Resources.sInterval, (GridColumnStyle)69, (CellStyle)136));
            base.AddColumn(new TextColumn(Resources.sRootPath, (GridColumnStyle)69, (CellStyle)136));
            base.AddColumn(new TextColumn(Resources.sFileMask, (GridColumnStyle)69, (CellStyle)136));
            base.AddColumn(new TextColumn(Resources.sFormat, (GridColumnStyle)85, (CellStyle)8));
            this.RefreshGrid();
        }
        private static DataFormats.Format intervalFormat = DataFormats.GetFormat(typeof(ASCIIInterval).FullName);
        protected override ObjectItem NewItem() {
            return new IntervalItem(this);
        }
        public override object CreateObject(object nextObject) {
            ASCIIInterval next = nextObject as ASCIIInterval;
            object created = DataSource.CreateObject(next);
            base.OnAddObject(created);
            return created;
        }
        public override void ForEachObject(Action<object> action) {
            ASCIIDataSource dataSource = DataSource;
            {
                ASCIIInterval interval;
                int count = dataSource.ObjectCount;
                int index = 0;
                for (; index < count; index++) {
                    interval = dataSource.GetObject(index);
                    action.Invoke(interval);
                }
            }
        }
        public override object GetObject(int nObject) {
            return DataSource.GetObject(nObject);
        }
        public override int GetObjectIndex(object o) {
            ASCIIInterval interval = o as ASCIIInterval;
            return DataSource.GetObjectIndex(interval);
        }
        public override void InsertObject(object o, object nextObject) {
            ASCIIInterval interval = o as ASCIIInterval;
            ASCIIInterval next = nextObject as ASCIIInterval;
            DataSource.InsertObject(interval, next);
        }
        public override void MoveObject(object o, object nextObject) {
            ASCIIInterval interval = o as ASCIIInterval;
            ASCIIInterval next = nextObject as ASCIIInterval;
            DataSource.MoveObject(interval, next);
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ObjectCount {
            get {
                ASCIIDataSource dataSource = DataSource;
                if ((object)dataSource != null) {
                    return dataSource.ObjectCount;
                }
                return 0;
            }
        }
        public override void RemoveObject(object o) {
            ASCIIInterval interval = o as ASCIIInterval;
            DataSource.RemoveObject(interval);
        }
        public override void ReplaceObject(object oNew, object oOld) {
            ASCIIInterval newInterval = oNew as ASCIIInterval;
            ASCIIInterval oldInterval = oOld as ASCIIInterval;
            DataSource.ReplaceObject(newInterval, oldInterval);
        }
        public override void SetObjectEnabled(object o, bool bEnabled) {
        }
        protected override string ClipEditStatus {
            get {
                return ObjectName;
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ASCIIDataSource DataSource {
            get {
                return base.Object as ASCIIDataSource;
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextCell FileMaskCell {
            get {
                return (object)base.GetCell(2) as TextCell;
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextCell FormatCell {
            get {
                return (object)base.GetCell(3) as TextCell;
            }
        }
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextCell IntervalCell {
            get {
                return (object)base.GetCell(0) as TextCell;
            }
        }
        protected override DataFormats.Format ClipboardFormat {
            get {
                return intervalFormat;
            }
        }
        [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string ObjectName {
            get {
                return Resources.sASCIIInterval;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public TextCell RootPathCell {
            get {
                return (object)base.GetCell(1) as TextCell;
            }
        }
    }
}
