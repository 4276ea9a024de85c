namespace A {
    using CydaRo.SDK;
    using System;
    using CydaRo.SDK.Plugins;

    /// <summary>
    /// A bar reference that can also record a position in the source file.
    /// </summary>
    public class ASCIIBarReference : BarReference {
        /// <summary>
        /// This marks a reference with no known file position. New references start with this value
        /// unless the position constructor is used.
        /// </summary>
        public const long NoFilePosition = -1L;
        private long filePosition = -1L;
        public ASCIIBarReference() {
        }
        public ASCIIBarReference(int barIndex, DateTime barTime, long position) : base(barIndex, barTime) {
            this.filePosition = position;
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
