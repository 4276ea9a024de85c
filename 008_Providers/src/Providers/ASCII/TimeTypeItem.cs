namespace A {
    using GALNENIA.Providers.ASCII;
    using CydaRo.SDK.Controls;
    using System;

    /// <summary>
    /// An enum item for a time type that also carries the time separator used with it.
    /// </summary>
    public class TimeTypeItem : EnumItem<ASCIITimeType>, IComparable<TimeTypeItem> {
        private ASCIITimeSeparator timeSeparator;
        public TimeTypeItem(ASCIITimeType timeType, ASCIITimeSeparator separator, string text) : base(timeType, text) {
            timeSeparator = separator;
        }
        public ASCIITimeSeparator TimeSeparator {
            get {
                return timeSeparator;
            }
            set {
                timeSeparator = value;
            }
        }
        /// <summary>
        /// Ordering uses only the display text, compared case-sensitively in the current culture.
        /// The separator is ignored, and other must not be null.
        /// </summary>
        public int CompareTo(TimeTypeItem other) {
            return string.Compare(base.Text, other.Text, false);
        }
    }
}
