/*
 * Declares enums in two namespaces: small ordinal and flags enums in A, and public enums in
 * CydaRo.SDK for decimal scaling, font kinds and help topic numbers. Each member has a fixed
 * number, set explicitly or by declaration order, so code that stores or compares these numbers
 * depends on them not shifting. The flags enums combine single-bit members with bitwise OR, and
 * some add preset masks built from those bits. ChartLinePlugin keeps a ChartLineFlags value in a
 * private field and sets or clears its AllowThickness bit through SetFlag.
 */
using System;
using System.Xml.Serialization;

namespace A
{
	#region Named Enums
	#region A

	/// <summary>
	/// Bits B=1, C=8, D=16 and E=32; F=56 is C|D|E (8+16+32), so F leaves out B, and the bits for 2
	/// and 4 are not members.
	/// </summary>
	[Flags()]
	internal enum AM
	{
		A = 0,
		B = 1,
		C = 8,
		D = 16,
		E = 32,
		F = 56,
	}

	/// <summary>
	/// In this and the other enums here without [Flags], member A is 0, so it is the value
	/// default(...) and an unassigned field hold.
	/// </summary>
	internal enum FL
	{
		A = 0,
		B = 1,
		C = 2,
	}

	#endregion
	#region G

	/// <summary>
	/// Two members, 0 and 1.
	/// </summary>
	internal enum GM
	{
		A = 0,
		B = 1,
	}

	#endregion
	#region H

	/// <summary>
	/// Five members numbered explicitly 0 to 4, so moving lines does not change any value.
	/// </summary>
	internal enum HM
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
	}

	#endregion
	#region J

	/// <summary>
	/// Five members, 0 to 4.
	/// </summary>
	internal enum JL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
	}

	internal enum JM
	{
		A = 0,
		B = 1,
	}

	#endregion
	#region L

	/// <summary>
	/// Six members numbered 0 to 5 in declared order.
	/// </summary>
	internal enum LL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
	}

	#endregion
	#region N

	/// <summary>
	/// Public, unlike most enums in this namespace, so code outside the assembly can use its two
	/// values, 0 and 1.
	/// </summary>
	public enum NL
	{
		A = 0,
		B = 1,
	}

	/// <summary>
	/// Four members, 0 to 3.
	/// </summary>
	internal enum NM
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
	}
	#endregion
	#region O

	/// <summary>
	/// Public flags with one bit each from B=1 to G=32; H=63 is the OR of all six (1+2+4+8+16+32),
	/// so x &amp; H keeps every member bit of any combination.
	/// </summary>
	[Flags()]
	public enum OL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 4,
		E = 8,
		F = 16,
		G = 32,
		H = 63,
	}
	#endregion
	#region P

	/// <summary>
	/// Bits B=1 through F=16. G=31 sets all five; H=30 sets C through F and leaves out B, so G
	/// &amp; ~H equals B.
	/// </summary>
	[Flags()]
	public enum PL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 4,
		E = 8,
		F = 16,
		G = 31,
		H = 30,
	}
	#endregion
	#region Q

	/// <summary>
	/// Bits B=8, C=16 and D=32, with E=56 as their union; AM.F also equals 56, but the two types
	/// are distinct and need a cast to compare.
	/// </summary>
	[Flags()]
	internal enum QM
	{
		A = 0,
		B = 8,
		C = 16,
		D = 32,
		E = 56,
	}
	#endregion
	#region R

	/// <summary>
	/// Two members, 0 and 1.
	/// </summary>
	internal enum RM
	{
		A = 0,
		B = 1,
	}

	#endregion
	#region S

	/// <summary>
	/// Seven ordinal members, 0 to 6.
	/// </summary>
	internal enum SL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
		G = 6,
	}

	/// <summary>
	/// Five members, 0 to 4.
	/// </summary>
	internal enum SM
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
	}

	#endregion
	#region T

	/// <summary>
	/// Disallow is 0, so no mask can test it: x &amp; Disallow is always 0 and HasFlag(Disallow) is
	/// always true, leaving x == Disallow as the check for no bits set. The other four take bits 1,
	/// 2, 4 and 8.
	/// </summary>
	[Flags()]
	internal enum TL
	{
		/// <summary>
		/// Disallow.
		/// </summary>
		Disallow = 0,
		/// <summary>
		/// Default.
		/// </summary>
		Default = 1,
		/// <summary>
		/// Create.
		/// </summary>
		Create = 2,
		/// <summary>
		/// Link.
		/// </summary>
		Link = 4,
		/// <summary>
		/// LinkOnly.
		/// </summary>
		LinkOnly = 8,
	}

	/// <summary>
	/// Bits B=1, C=2, D=4 and E=8; F=10 is C|E (2+8), not a single bit, so a value with F set also
	/// tests true for C and for E.
	/// </summary>
	[Flags()]
	internal enum TM
	{
		A = 0,
		B = 1,
		C = 2,
		D = 4,
		E = 8,
		F = 10,
	}

	#endregion
	#region U

	/// <summary>
	/// Two members, 0 and 1.
	/// </summary>
	internal enum UL
	{
		A = 0,
		B = 1,
	}

	#endregion
	#region V

	/// <summary>
	/// Three members, 0 to 2.
	/// </summary>
	internal enum VL
	{
		A = 0,
		B = 1,
		C = 2,
	}

	/// <summary>
	/// Six members, 0 to 5.
	/// </summary>
	internal enum VM
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
	}

	#endregion
	#region W

	/// <summary>
	/// Thirteen ordinal members, A=0 through M=12, each numbered explicitly.
	/// </summary>
	internal enum WL
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
		F = 5,
		G = 6,
		H = 7,
		I = 8,
		J = 9,
		K = 10,
		L = 11,
		M = 12,
	}

	#endregion
	#region X

	/// <summary>
	/// Two members, 0 and 1.
	/// </summary>
	internal enum XM
	{
		A = 0,
		B = 1,
	}

	#endregion
	#region Y

	/// <summary>
	/// Five members, 0 to 4.
	/// </summary>
	internal enum YK
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3,
		E = 4,
	}

	/// <summary>
	/// Flags start at 2, so bit 1 is never a member; E=14 is B|C|D (2+4+8).
	/// </summary>
	[Flags()]
	internal enum YL
	{
		A = 0,
		B = 2,
		C = 4,
		D = 8,
		E = 14,
	}

	/// <summary>
	/// Three members, 0 to 2.
	/// </summary>
	internal enum YM
	{
		A = 0,
		B = 1,
		C = 2,
	}


	#endregion
	#region C

	#region ChartLineFlags Enum
	/// <summary>
	/// Flags of a chart line.
	/// </summary>
	[Flags()]
	internal enum ChartLineFlags
	{
		/// <summary>
		/// No flags.
		/// </summary>
		None = 0,
		/// <summary>
		/// Allows the thickness.
		/// </summary>
		AllowThickness = 1,
	}
	#endregion

	#endregion
	#endregion
}

namespace CydaRo.SDK
{
	#region Named Enums
	#region D

	/// <summary>
	/// Values come from declaration order, Default=0 through Trillions=4; inserting a member shifts
	/// every value after it.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum DecimalFormatType
	{
		Default,
		Thousands,
		Millions,
		Billions,
		Trillions,
	}

	#endregion
	#region F

	/// <summary>
	/// Default through Small get 0 to 3 by position and MaxType gets 4, the count of those four, so
	/// it can size a table indexed by font type; the names after it add no new values.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum FontType
	{
		/// <summary>
		/// Default.
		/// </summary>
		Default,
		/// <summary>
		/// Default bold.
		/// </summary>
		DefaultBold,
		/// <summary>
		/// Large bold.
		/// </summary>
		LargeBold,
		/// <summary>
		/// Small.
		/// </summary>
		Small,
		/// <summary>
		/// Number of font types.
		/// </summary>
		MaxType,
		/// <summary>
		/// Each alias reuses an earlier value, so Normal and Label both equal Default (0); a switch
		/// cannot list both as cases, and Enum.ToString on 0 may return any of the names that share
		/// it.
		/// </summary>
		Normal = Default,
		Bold = DefaultBold,
		Title = LargeBold,
		MessageLog = Small,
		Label = Default,
		BoldLabel = DefaultBold,
	}

	#endregion
	#region H

	/// <summary>
	/// Every member has an explicit topic number; groups start at round numbers with unused numbers
	/// between them, so a member can join a group without renumbering the rest.
	/// </summary>
	[System.Reflection.Obfuscation(Exclude = true)]
	public enum HelpContext
	{
		/// <summary>
		/// WelcomeToCydaRo is 0, the value default(HelpContext) yields.
		/// </summary>
		WelcomeToCydaRo = 0,
		GettingStarted = 1,
		Evaluating = 2,
		ManagingLicenseKeys = 3,
		AccessingHelp = 4,
		ContactingTechnicalSupport = 5,

		CydaRoBasics = 9,
		MainWindow = 11,
		MenuBar = 12,
		CellTable = 13,
		WindowBar = 14,
		MultipleMonitors = 15,
		SavingImages = 16,

		Objects = 49,
		NamedObjectLibrary = 50,
		NamedObjectSettings = 51,
		ChoosingNamedObject = 55,
		CreatingNamedObject = 56,
		SavingToNamedObject = 57,
		BuiltInObjects = 60,
		BuiltInObjectSettings = 61,
		ProviderLoginSettings = 75,

		EndUserLicenseAgreement = 485,
		SystemRequirements = 490,

		AlphabeticalListOfIndicators = 500,
		CustomIndicator = 510,

		AlphabeticalListOfOverlays = 1000,
		OverlayCommonSettings = 1001,
		AreaFillOverlay = 1005,
		BarOverlay = 1010,
		CandlestickOverlay = 1020,
		ChartPanelOverlay = 1025,
		ConditionFillOverlay = 1029,
		ConditionOverlay = 1030,
		HistogramOverlay = 1040,
		IndicatorOverlay = 1045,
		LineOverlay = 1050,
		PointLineOverlay = 1055,
		RangeFillOverlay = 1060,
		TextOverlay = 1070,
		ThresholdFillOverlay = 1075,
		ValueGaugeOverlay = 1080,

		ChartFill = 1601,
		ChartLine = 1603,
		ChartPoint = 1605,

		AlphabeticalListOfCells = 1700,
		BlockChartCell = 1730,
		BlockChartSettings = 1731,
		BlockChartMenus = 1732,
		ChartCell = 1740,
		ChartSettings = 1741,
		ChartMenus = 1742,
		ChartDividerBar = 1743,
		MessageLogCell = 1747,
		MessageLogMenus = 1749,
		ObjectManagerCell = 1750,
		ObjectManagerSettings = 1751,
		ObjectManagerMenus = 1752,
		ObjectManagerObjectTree = 1753,
		ObjectManagerInsertDelete = 1754,
		ObjectManagerDividerBar = 1755,
		ObjectManagerInputs = 1756,
		ObjectManagerCells = 1760,
		ObjectManagerMarkets = 1765,
		ObjectManagerProviders = 1770,
		ObjectManagerScreens = 1775,
		ObjectManagerScreenMenus = 1776,
		ObjectManagerSignals = 1780,
		ObjectManagerSignalMenus = 1781,
		ObjectManagerSymbolLists = 1785,
		ObjectManagerValues = 1790,
		ObjectManagerValueMenus = 1791,
		ObjectManagerWindows = 1795,
		ObjectManagerWorkspaces = 1800,
		QuoteSheetCell = 1850,
		QuoteSheetSettings = 1851,
		QuoteSheetMenus = 1852,
		SymbolPageChartCell = 1855,
		SymbolPageChartSettings = 1856,
		SymbolPageChartMenus = 1857,
		SymbolPageChartDividerBar = 1858,
		TrackerCell = 1860,
		TrackerSettings = 1861,

		PageBar = 1880,
		ChartCellPaneSettings = 1882,
		ChartSymbolPageSettings = 1885,
		SymbolSectionPageSettings = 1890,
		SymbolSectionSettings = 1891,

		AlphabeticalListOfProviders = 2200,
		ASCIIProvider = 2205,
		ASCIIIntervalSettings = 2206,
		IQFeedProvider = 2225,

		AlphabeticalListOfScreenItems = 2300,
		ConditionScreenItem = 2310,
		ValueScreenItem = 2320,

		AlphabeticalListOfSignalItems = 2500,
		ConditionSignalItem = 2510,
		ValueSignalItem = 2520,

		AlphabeticalListOfValues = 4000,
		AveragePriceValue = 4105,
		CloseValue = 4115,
		EvaluationValue = 4120,
		HighValue = 4125,
		LowValue = 4130,
		MedianPriceValue = 4135,
		NumberValue = 4140,
		OpenInterestValue = 4145,
		OpenValue = 4150,
		PriceRangeValue = 4155,
		SymbolValue = 4160,
		TrueFalseConstantValue = 4177,
		TypicalPriceValue = 4180,
		VolumeValue = 4185,
		WeightedCloseValue = 4190,

		ColorValue = 4210,
		DefaultColorValue = 4220,
		GradientValue = 4230,
		MidpointGradientValue = 4240,
		TrendColorValue = 4250,

		DateConstantValue = 4305,
		DateTimeConstantValue = 4310,
		DateTimeValue = 4315,
		DateValue = 4320,
		DayOfWeekConstantValue = 4325,
		DayOfWeekValue = 4330,
		DayOfYearValue = 4335,
		DaysInMonthValue = 4340,
		DayValue = 4345,
		HourValue = 4350,
		LocalTimeValue = 4355,
		MinuteValue = 4360,
		MonthConstantValue = 4365,
		MonthValue = 4370,
		SecondValue = 4375,
		TimeConstantValue = 4380,
		TimeSpanConstantValue = 4385,
		TimeValue = 4390,
		WeekdayOfMonthValue = 4395,
		WeekOfMonthValue = 4400,
		WeekOfYearValue = 4405,
		YearValue = 4410,

		CompanyNameValue = 4460,

		MarketLocalTimeFromSessionTimeValue = 4710,
		MarketSecondsFromStartValue = 4720,
		MarketSecondsToEndValue = 4730,
		MarketSessionConstantValue = 4740,
		MarketSessionTimeFromLocalTimeValue = 4750,
		MarketSessionTimeValue = 4760,
		MarketSessionValue = 4770,

		InputValue = 4825,
		ScreenObjectValue = 4850,
		SignalObjectValue = 4860,
		ValueObjectValue = 4890,

		/// <summary>
		/// Related quote members differ only in the last digit: Ask is 4910, AskSize 4911 and
		/// AskTime 4912, and bid and trade follow the same pattern.
		/// </summary>
		QuoteAskValue = 4910,
		QuoteAskSizeValue = 4911,
		QuoteAskTimeValue = 4912,
		QuoteBidValue = 4920,
		QuoteBidSizeValue = 4921,
		QuoteBidTimeValue = 4922,
		QuoteDailyCloseValue = 4970,
		QuoteDailyHighValue = 4980,
		QuoteDailyLowValue = 4990,
		QuoteDailyOpenValue = 5000,
		QuoteDailyVolumeValue = 5010,
		QuoteNetPercentValue = 5020,
		QuoteOpenInterestValue = 5030,
		QuoteTradeValue = 5060,
		QuoteTradeSizeValue = 5061,
		QuoteTradeTimeValue = 5062,

		MovingSumValue = 6010,
		OffsetSeriesValue = 6020,
		TrueBarsValue = 6030,
		WilderSumValue = 6040,

		BollingerBandValue = 6110,

		DEMAValue = 6420,
		EMAValue = 6430,
		KAMAValue = 6440,
		MACDValue = 6450,
		MAValue = 6460,
		SWMAValue = 6470,
		TEMAValue = 6480,
		WilderMAValue = 6490,

		DirectionalMovementValue = 6510,
		EaseOfMovementValue = 6520,

		AverageTrueRangeValue = 6610,
		HighestValue = 6620,
		LowestValue = 6630,
		OscillatorValue = 6640,
		RelativeStrengthValue = 6650,
		RSIValue = 6660,
		StochasticValue = 6670,
		TrueHighValue = 6680,
		TrueLowValue = 6690,
		TrueRangeValue = 6700,
		WilliamsRValue = 6710,

		AccelerationValue = 6810,
		ChandeMomentumValue = 6820,
		MomentumValue = 6830,
		PercentROCValue = 6840,
		RateOfChangeValue = 6850,
		VelocityValue = 6860,

		BarsSinceSwingHighLowValue = 6910,
		BarsSinceSwingValue = 6920,
		SwingHighLowValue = 6930,
		SwingValue = 6940,

		// Custom functions
		BarsSinceHighValue = 7810,
		BarsSinceLowValue = 7820,
		BarsSinceTrueValue = 7830,
		BarsWhileTrueValue = 7840,
		ValueChangeValue = 7850,
		ValueDailyFirstValue = 7860,
		ValueDailyHighValue = 7870,
		ValueDailyLastValue = 7880,
		ValueDailyLowValue = 7890,
		ValueDifferenceValue = 7900,
		ValueUpDownValue = 7910,
		ValueWhenTrueValue = 7920,

		// Constant functions
		NotDefinedConstantValue = 8110,
		PiConstantValue = 8120,

		// Arithmetic functions
		AbsoluteValue = 8210,
		AddValue = 8220,
		AverageValue = 8230,
		DivideValue = 8240,
		ExponentValue = 8250,
		FactorialValue = 8260,
		FractionValue = 8270,
		HypotenuseValue = 8280,
		IntegerValue = 8290,
		InverseValue = 8300,
		Log10Value = 8310,
		LogNValue = 8320,
		ModValue = 8330,
		MultiplyValue = 8340,
		NegateValue = 8350,
		PercentChangeValue = 8360,
		PowerValue = 8370,
		RoundValue = 8380,
		SignValue = 8390,
		SquareValue = 8400,
		SquareRootValue = 8401,
		SubtractValue = 8420,

		// Arithmetic operator functions
		AndOperatorValue = 8510,
		/// <summary>
		/// Paired comparison members sit one apart, as GreaterThan 8530 and GreaterEqual 8531, and
		/// LessThan 8570 and LessEqual 8571.
		/// </summary>
		EqualOperatorValue = 8520,
		GreaterThanOperatorValue = 8530,
		GreaterEqualOperatorValue = 8531,
		IfThenElseOperatorValue = 8550,
		InRangeOperatorValue = 8560,
		LessThanOperatorValue = 8570,
		LessEqualOperatorValue = 8571,
		NotOperatorValue = 8600,
		NotEqualOperatorValue = 8601,
		OrOperatorValue = 8610,
		OutOfRangeOperatorValue = 8620,
		XorOperatorValue = 8630,

		// Comparison functions.
		AbsoluteRangeValue = 8710,
		CeilingValue = 8720,
		ClampValue = 8730,
		FloorValue = 8740,
		MaximumValue = 8750,
		MinimumValue = 8760,

		// Statistical functions.
		CorrelationValue = 8810,
		CovarianceValue = 8820,
		DispersionValue = 8830,
		KurtosisValue = 8840,
		LinearRegressionValue = 8870,
		MeanDeviationValue = 8880,
		MedianValue = 8890,
		MidrangeValue = 8900,
		RSquaredValue = 8910,
		SkewnessValue = 8920,
		StandardDeviationValue = 8930,
		StandardErrorValue = 8940,
		VarianceValue = 8950,

		// Trigonometry functions.
		ArcCosValue = 8960,
		ArcCosHValue = 8961,
		ArcSinValue = 8962,
		ArcSinHValue = 8963,
		ArcTanValue = 8964,
		ArcTanHValue = 8965,
		ArcTanYXValue = 8966,
		CosValue = 8970,
		CosHValue = 8971,
		DegreesToRadiansValue = 8980,
		RadiansToDegreesValue = 8985,
		SinValue = 8990,
		SinHValue = 8991,
		TanValue = 8994,
		TanHValue = 8995,

		// Miscellaneous functions.
		DirectionValue = 9020,

		// Threshold functions.
		ThresholdValue = 9040,

		// Cross functions.
		CrossesDownValue = 9110,
		CrossesOverValue = 9120,
		CrossesUpValue = 9130,

		// Candlestick functions.
		GapValue = 9210,
		GapDownValue = 9211,
		GapUpValue = 9212,
		HHHLValue = 9240,
		HHHELValue = 9241,
		InsideBarValue = 9260,
		LHLLValue = 9280,
		LEHLLValue = 9281,
		OutsideBarValue = 9290,

		// Reversal functions.
		ClosingReversalValue = 9310,
		HookReversalValue = 9320,
		IslandReversalValue = 9330,
		KeyReversalValue = 9340,
		OpenCloseReversalValue = 9350,
		PivotReversalValue = 9360,

		/// <summary>
		/// At 11000, this is above every other member, the next highest being PivotReversalValue at
		/// 9360.
		/// </summary>
		NextValuesBase = 11000,
	}

	#endregion
	#endregion
}
