namespace A {
    using CydaRo.SDK.Controls;
    using GALNENIA.Providers.ASCII;

    /// <summary>
    /// A row of the interval list; editing it opens the interval editor.
    /// </summary>
    public sealed class IntervalItem : ObjectItem {
        private IntervalList owner;
        public IntervalItem() {
        }
        public IntervalItem(IntervalList owner) {
            this.owner = owner;
        }
        public override bool EditCell(Cell cell) {
            bool edited = ASCIIIntervalEditor.Edit(owner, base.Object as ASCIIInterval, null);
            if (edited) {
                UpdateData(false);
                owner.UpdateParent();
            }
            return edited;
        }
        public override void UpdateData(bool bSave) {
            if (!bSave) {
                ASCIIInterval interval = base.Object as ASCIIInterval;
                SetText(0, interval.Interval.ToString());
                SetText(1, interval.FullRootPath);
                SetText(2, interval.FileMask);
                SetText(3, interval.Format.DateTimeTypeString);
            }
        }
    }
}
