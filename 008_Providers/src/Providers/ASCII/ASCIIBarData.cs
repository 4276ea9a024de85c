namespace A {
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Undo;

    /// <summary>
    /// Bar data for the ASCII provider, which also carries a file position alongside the base bar
    /// fields.
    /// </summary>
    public class ASCIIBarData : BarData {
        private long filePosition;
        public ASCIIBarData() {
        }
        /// <summary>
        /// barData must be an ASCIIBarData. The base fields are merged first, and then the file
        /// position is taken from the incoming bar.
        /// </summary>
        public override void MergeBar(BarData barData) {
            ASCIIBarData bar = barData as ASCIIBarData;
            base.MergeBar(barData);
            filePosition = bar.FilePosition;
        }
        public long FilePosition {
            get {
                return filePosition;
            }
            set {
                filePosition = value;
            }
        }
    }
}
