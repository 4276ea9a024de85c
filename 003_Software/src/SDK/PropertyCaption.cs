namespace CydaRo.SDK {
    using A;

    /// <summary>
    ///  This class contains the captions of CydaRo SDK properties.
    /// </summary>
    public static class PropertyCaption {
        /// <summary>
        /// Property caption: Caption
        /// </summary>
        public static readonly string Caption = ResourceStringTable.GetString(1500);

        /// <summary>
        /// Property caption: Close
        /// </summary>
        public static readonly string Close = ResourceStringTable.GetString(1515);

        /// <summary>
        /// Property caption: Color
        /// </summary>
        public static readonly string Color = ResourceStringTable.GetString(1526);

        /// <summary>
        /// Property caption: Color 2
        /// </summary>
        public static readonly string Color2 = ResourceStringTable.GetString(33000);

        /// <summary>
        /// Property caption: Colors
        /// </summary>
        public static readonly string Colors = ResourceStringTable.GetString(1537);

        /// <summary>
        /// Property caption: Condition
        /// </summary>
        public static readonly string Condition = ResourceStringTable.GetString(1550);

        /// <summary>
        /// Property caption: Condition 2
        /// </summary>
        public static readonly string Condition2 = ResourceStringTable.GetString(30080);

        /// <summary>
        /// Property caption: Data
        /// </summary>
        public static readonly string Data = ResourceStringTable.GetString(1569);

        /// <summary>
        /// Property caption: Data Source
        /// </summary>
        public static readonly string DataSource = ResourceStringTable.GetString(1578);

        /// <summary>
        /// Property caption: Date
        /// </summary>
        public static readonly string Date = ResourceStringTable.GetString(1601);

        /// <summary>
        /// Property caption: Display
        /// </summary>
        public static readonly string Display = ResourceStringTable.GetString(1610);

        /// <summary>
        /// Property caption: Enabled
        /// </summary>
        public static readonly string Enabled = ResourceStringTable.GetString(1625);

        /// <summary>
        /// Property caption: General
        /// </summary>
        public static readonly string General = ResourceStringTable.GetString(1640);

        /// <summary>
        /// Property caption: High
        /// </summary>
        public static readonly string High = ResourceStringTable.GetString(1655);

        /// <summary>
        /// Property caption: Interval
        /// </summary>
        public static readonly string Interval = ResourceStringTable.GetString(1664);

        /// <summary>
        /// Property caption: Left
        /// </summary>
        public static readonly string Left = ResourceStringTable.GetString(1681);

        /// <summary>
        /// Property caption: Length
        /// </summary>
        public static readonly string Length = ResourceStringTable.GetString(1690);

        /// <summary>
        /// Property caption: Link Data As
        /// </summary>
        public static readonly string LinkDataAs = ResourceStringTable.GetString(1703);

        /// <summary>
        /// Property caption: Low
        /// </summary>
        public static readonly string Low = ResourceStringTable.GetString(1728);

        /// <summary>
        /// Property caption: Maximum
        /// </summary>
        public static readonly string Maximum = ResourceStringTable.GetString(1735);

        /// <summary>
        /// Property caption: Minimum
        /// </summary>
        public static readonly string Minimum = ResourceStringTable.GetString(1750);

        /// <summary>
        /// Property caption: Net %
        /// </summary>
        public static readonly string NetPercent = ResourceStringTable.GetString(1765);

        /// <summary>
        /// Property caption: Offset
        /// </summary>
        public static readonly string Offset = ResourceStringTable.GetString(1776);

        /// <summary>
        /// Property caption: Open
        /// </summary>
        public static readonly string Open = ResourceStringTable.GetString(1789);

        /// <summary>
        /// Property caption: Overlay
        /// </summary>
        public static readonly string Overlay = ResourceStringTable.GetString(1798);

        /// <summary>
        /// Property caption: Overlays
        /// </summary>
        public static readonly string Overlays = ResourceStringTable.GetString(1813);

        /// <summary>
        /// Property caption: Pages
        /// </summary>
        public static readonly string Pages = ResourceStringTable.GetString(1830);

        /// <summary>
        /// Property caption: Panes
        /// </summary>
        public static readonly string Panes = ResourceStringTable.GetString(1841);

        /// <summary>
        /// Property caption: Right
        /// </summary>
        public static readonly string Right = ResourceStringTable.GetString(1852);

        /// <summary>
        /// Property caption: Scaling
        /// </summary>
        public static readonly string Scaling = ResourceStringTable.GetString(1863);

        /// <summary>
        /// Property caption: Settings
        /// </summary>
        public static readonly string Settings = ResourceStringTable.GetString(1878);

        /// <summary>
        /// Property caption: Short Name
        /// </summary>
        public static readonly string ShortName = ResourceStringTable.GetString(1895);

        /// <summary>
        /// Property caption: Source
        /// </summary>
        public static readonly string Source = ResourceStringTable.GetString(1916);

        /// <summary>
        /// Property caption: Source 2
        /// </summary>
        public static readonly string Source2 = ResourceStringTable.GetString(30000);

        /// <summary>
        /// Property caption: Symbol
        /// </summary>
        public static readonly string Symbol = ResourceStringTable.GetString(1929);

        /// <summary>
        /// Property caption: Symbol List
        /// </summary>
        public static readonly string SymbolList = ResourceStringTable.GetString(1942);

        /// <summary>
        /// Property caption: Time
        /// </summary>
        public static readonly string Time = ResourceStringTable.GetString(1965);

        /// <summary>
        /// Property caption: Type
        /// </summary>
        public static readonly string Type = ResourceStringTable.GetString(1974);

        /// <summary>
        /// Property caption: Volume
        /// </summary>
        public static readonly string Volume = ResourceStringTable.GetString(1983);
    }
}
