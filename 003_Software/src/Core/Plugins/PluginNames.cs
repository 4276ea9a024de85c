/*
 * Exposes the names used for built-in cells, constants, operators, overlays, trading parts and
 * value ids as static read-only string properties grouped by kind. Each getter reads the member of
 * global::A.OM whose name is the property name prefixed with s. That member is read again on every
 * access, so nothing is cached in this class. PositionSizeValue is the one property that breaks
 * the pattern: it reads sPositionSize.
 */
using System;

namespace CydaRo.SDK.Plugins
{
    public static class PluginNames
    {
        /// <summary>
        /// The class has no fields, so this empty static constructor has nothing to set up.
        /// </summary>
        static PluginNames()
        {
        }

        // Cells
        public static string ChartCell
        {
            // Like every property in this class it has only a getter, so callers cannot replace a
            // name at run time.
            get { return global::A.OM.sChartCell; }
        }

        public static string ObjectManagerCell
        {
            // The cells group holds three names. Adding a cell type means adding a property here
            // together with the s-prefixed member it reads.
            get { return global::A.OM.sObjectManagerCell; }
        }

        public static string TradeManagerCell
        {
            get { return global::A.OM.sTradeManagerCell; }
        }

        // Constants
        public static string DateConstant
        {
            // Each constant kind has its own name, and none is taken from the .NET type name. For
            // example, DateConstant and DateTimeConstant are separate members.
            get { return global::A.OM.sDateConstant; }
        }

        public static string DateTimeConstant
        {
            get { return global::A.OM.sDateTimeConstant; }
        }

        public static string DayOfWeekConstant
        {
            get { return global::A.OM.sDayOfWeekConstant; }
        }

        public static string MarketSessionConstant
        {
            get { return global::A.OM.sMarketSessionConstant; }
        }

        public static string MonthConstant
        {
            get { return global::A.OM.sMonthConstant; }
        }

        public static string NotDefined
        {
            // NotDefined sits among the constants and is read the same way as they are.
            get { return global::A.OM.sNotDefined; }
        }

        public static string TimeConstant
        {
            get { return global::A.OM.sTimeConstant; }
        }

        public static string TimeSpanConstant
        {
            get { return global::A.OM.sTimeSpanConstant; }
        }

        public static string TrueFalseConstant
        {
            get { return global::A.OM.sTrueFalseConstant; }
        }

        // Operators
        public static string GreaterThanOperator
        {
            // GreaterThan, IfThenElse and LessThan are the only operator names in this class.
            get { return global::A.OM.sGreaterThanOperator; }
        }

        public static string IfThenElseOperator
        {
            // IfThenElseOperator reads a different member from IfThenElseTradingAction further
            // down, so the two names are independent.
            get { return global::A.OM.sIfThenElseOperator; }
        }

        public static string LessThanOperator
        {
            get { return global::A.OM.sLessThanOperator; }
        }

        // Settings
        public static string ASCIIProvider
        {
            get { return global::A.OM.sASCIIProvider; }
        }

        // Chart Type
        public static string ChartFill
        {
            get { return global::A.OM.sChartFill; }
        }

        public static string ChartLine
        {
            get { return global::A.OM.sChartLine; }
        }
        public static string ChartPoint
        {
            get { return global::A.OM.sChartPoint; }
        }


        // EasyLanguage Objects
        public static string ConditionScreenItem
        {
            get { return global::A.OM.sConditionScreenItem; }
        }

        public static string ConditionSignalItem
        {
            get { return global::A.OM.sConditionSignalItem; }
        }

        // Object Editors
        public static string ObjectEditor
        {
            // This group holds ObjectEditor and AreaFillOverlay; AreaFillOverlay is placed here
            // although its name ends in Overlay like the names in the next group.
            get { return global::A.OM.sObjectEditor; }
        }

        public static string AreaFillOverlay
        {
            get { return global::A.OM.sAreaFillOverlay; }
        }

        // Overlays
        public static string BarOverlay
        {
            get { return global::A.OM.sBarOverlay; }
        }

        public static string CandlestickOverlay
        {
            get { return global::A.OM.sCandlestickOverlay; }
        }

        public static string ChartPanelOverlay
        {
            get { return global::A.OM.sChartPanelOverlay; }
        }

        public static string ConditionFillOverlay
        {
            get { return global::A.OM.sConditionFillOverlay; }
        }

        public static string ConditionOverlay
        {
            get { return global::A.OM.sConditionOverlay; }
        }

        public static string HistogramOverlay
        {
            get { return global::A.OM.sHistogramOverlay; }
        }

        public static string LineOverlay
        {
            get { return global::A.OM.sLineOverlay; }
        }

        public static string PointLineOverlay
        {
            get { return global::A.OM.sPointLineOverlay; }
        }

        public static string RangeFillOverlay
        {
            get { return global::A.OM.sRangeFillOverlay; }
        }

        public static string TextOverlay
        {
            get { return global::A.OM.sTextOverlay; }
        }

        public static string ThresholdFillOverlay
        {
            get { return global::A.OM.sThresholdFillOverlay; }
        }

        public static string ValueGaugeOverlay
        {
            get { return global::A.OM.sValueGaugeOverlay; }
        }

        // Trading Actions
        public static string AddTradingAction
        {
            // Trading action names are split across groups: Add and Close are here, while
            // IfThenElse, No, Open and Reduce trading actions are listed below under Trading
            // Strategies.
            get { return global::A.OM.sAddTradingAction; }
        }

        public static string CloseTradingAction
        {
            get { return global::A.OM.sCloseTradingAction; }
        }

        // Trading Strategies
        public static string EventBasedStrategy
        {
            // This group mixes strategies, a trade signal manager and trading actions; the group
            // comment does not limit what the names are used for.
            get { return global::A.OM.sEventBasedStrategy; }
        }

        public static string FIFOTradeSignalManager
        {
            get { return global::A.OM.sFIFOTradeSignalManager; }
        }

        public static string IfThenElseTradingAction
        {
            get { return global::A.OM.sIfThenElseTradingAction; }
        }

        public static string ManualStrategy
        {
            get { return global::A.OM.sManualStrategy; }
        }

        public static string NoTradingAction
        {
            get { return global::A.OM.sNoTradingAction; }
        }

        public static string OpenTradingAction
        {
            get { return global::A.OM.sOpenTradingAction; }
        }

        public static string ReduceTradingAction
        {
            get { return global::A.OM.sReduceTradingAction; }
        }

        // Trading Account
        public static string SimulatedAccount
        {
            // The account, portfolio and order plan groups each hold a single name.
            get { return global::A.OM.sSimulatedAccount; }
        }

        // Trading Portfolio
        public static string SingleAccountStrategyPortfolio
        {
            get { return global::A.OM.sSingleAccountStrategyPortfolio; }
        }

        // Trading Order Plan
        public static string SingleOrderExecutionPlan
        {
            get { return global::A.OM.sSingleOrderExecutionPlan; }
        }

        // Value Ids
        public static string Close
        {
            // Value ids are in alphabetical order from Close to Volume, except PositionSizeValue,
            // which sits between Open and PercentChange.
            get { return global::A.OM.sClose; }
        }

        public static string Color
        {
            get { return global::A.OM.sColor; }
        }

        public static string DateTime
        {
            // Within PluginNames, the simple name DateTime binds to this property, so code added
            // to this class that means System.DateTime must qualify it. Outside the class,
            // PluginNames.DateTime is unambiguous.
            get { return global::A.OM.sDateTime; }
        }

        public static string DefaultColor
        {
            get { return global::A.OM.sDefaultColor; }
        }

        public static string Direction
        {
            get { return global::A.OM.sDirection; }
        }

        public static string DoubleBins
        {
            get { return global::A.OM.sDoubleBins; }
        }

        public static string EvaluationValue
        {
            get { return global::A.OM.sEvaluationValue; }
        }

        public static string High
        {
            get { return global::A.OM.sHigh; }
        }

        public static string LocalTime
        {
            get { return global::A.OM.sLocalTime; }
        }

        public static string Low
        {
            get { return global::A.OM.sLow; }
        }

        public static string MarketSessionTime
        {
            get { return global::A.OM.sMarketSessionTime; }
        }

        public static string MidpointGradient
        {
            get { return global::A.OM.sMidpointGradient; }
        }

        public static string Number
        {
            get { return global::A.OM.sNumber; }
        }

        public static string Open
        {
            get { return global::A.OM.sOpen; }
        }

        public static string PositionSizeValue
        {
            // The property name and the member it reads differ here, so renames and searches must
            // use sPositionSize, not sPositionSizeValue.
            get { return global::A.OM.sPositionSize; }
        }

        public static string PercentChange
        {
            get { return global::A.OM.sPercentChange; }
        }

        public static string QuoteAsk
        {
            get { return global::A.OM.sQuoteAsk; }
        }

        public static string QuoteBid
        {
            get { return global::A.OM.sQuoteBid; }
        }

        public static string QuoteNetPercent
        {
            get { return global::A.OM.sQuoteNetPercent; }
        }

        public static string QuoteTrade
        {
            get { return global::A.OM.sQuoteTrade; }
        }

        public static string Stochastic
        {
            get { return global::A.OM.sStochastic; }
        }

        public static string Symbol
        {
            get { return global::A.OM.sSymbol; }
        }

        public static string Volume
        {
            get { return global::A.OM.sVolume; }
        }
    }
}
