namespace CydaRo.SDK {
    using A;

    /// <summary>
    ///  This class contains the names of CydaRo SDK properties.
    /// </summary>
    public static class PropertyName {
        /// <summary>
        /// Property name: CursorTracking
        /// </summary>
        public static readonly string CursorTracking = ResourceStringTable.GetString(1);

        /// <summary>
        /// Property name: DataSourceIndex
        /// </summary>
        public static readonly string DataSourceIndex = ResourceStringTable.GetString(30);

        /// <summary>
        /// Property name: DataSourceLink
        /// </summary>
        public static readonly string DataSourceLink = ResourceStringTable.GetString(61);

        /// <summary>
        /// Property name: DataLink
        /// </summary>
        public static readonly string DataLink = ResourceStringTable.GetString(90);

        /// <summary>
        /// Property name: Edit
        /// </summary>
        public static readonly string Edit = ResourceStringTable.GetString(107);

        /// <summary>
        /// Property name: Interval
        /// </summary>
        public static readonly string Interval = ResourceStringTable.GetString(116);

        /// <summary>
        /// Property name: IntervalLink
        /// </summary>
        public static readonly string IntervalLink = ResourceStringTable.GetString(133);

        /// <summary>
        /// Property name: MarginPercent
        /// </summary>
        public static readonly string MarginPercent = ResourceStringTable.GetString(158);

        /// <summary>
        /// Property name: Offset
        /// </summary>
        public static readonly string Offset = ResourceStringTable.GetString(185);

        /// <summary>
        /// Property name: PositionType
        /// </summary>
        public static readonly string PositionType = ResourceStringTable.GetString(198);

        /// <summary>
        /// Property name: PriceOffset
        /// </summary>
        public static readonly string PriceOffset = ResourceStringTable.GetString(223);

        /// <summary>
        /// Property name: PriceType
        /// </summary>
        public static readonly string PriceType = ResourceStringTable.GetString(246);

        /// <summary>
        /// Property name: SignalLevel
        /// </summary>
        public static readonly string SignalLevel = ResourceStringTable.GetString(265);

        /// <summary>
        /// Property name: RawPassword
        /// </summary>
        public static readonly string RawPassword = ResourceStringTable.GetString(288);

        /// <summary>
        /// Property name: SelfDataLink
        /// </summary>
        public static readonly string SelfDataLink = ResourceStringTable.GetString(311);

        /// <summary>
        /// Property name: ShortName
        /// </summary>
        public static readonly string ShortName = ResourceStringTable.GetString(336);

        /// <summary>
        /// Property name: ShowGridLines
        /// </summary>
        public static readonly string ShowGridLines = ResourceStringTable.GetString(355);

        /// <summary>
        /// Property name: ShowUpdates
        /// </summary>
        public static readonly string ShowUpdates = ResourceStringTable.GetString(382);

        /// <summary>
        /// Property name: Sort
        /// </summary>
        public static readonly string Sort = ResourceStringTable.GetString(405);

        /// <summary>
        /// Property name: Symbol
        /// </summary>
        public static readonly string Symbol = ResourceStringTable.GetString(414);

        /// <summary>
        /// Property name: SymbolLink
        /// </summary>
        public static readonly string SymbolLink = ResourceStringTable.GetString(427);

        /// <summary>
        /// Property name: SymbolText
        /// </summary>
        public static readonly string SymbolText = ResourceStringTable.GetString(448);

        /// <summary>
        /// Property name: TestingDataSourceIndex
        /// </summary>
        public static readonly string TestingDataSourceIndex = ResourceStringTable.GetString(469);

        /// <summary>
        /// Property name: TestingDataSourceLink
        /// </summary>
        public static readonly string TestingDataSourceLink = ResourceStringTable.GetString(514);

        /// <summary>
        /// Property name: TimeInForce
        /// </summary>
        public static readonly string TimeInForce = ResourceStringTable.GetString(557);

        /// <summary>
        /// Property name: TrackerLink
        /// </summary>
        public static readonly string TrackerLink = ResourceStringTable.GetString(580);

        /// <summary>
        /// Property name: TradingDataSourceIndex
        /// </summary>
        public static readonly string TradingDataSourceIndex = ResourceStringTable.GetString(603);

        /// <summary>
        /// Property name: TradingDataSourceLink
        /// </summary>
        public static readonly string TradingDataSourceLink = ResourceStringTable.GetString(648);

        /// <summary>
        /// Property name: UserName
        /// </summary>
        public static readonly string UserName = ResourceStringTable.GetString(691);
    } // PropertyName
} // CydaRo.SDK
