/*
 * Keeps a static, lazily filled cache of frequently used plugin items, each fetched from
 * PSSDK.PluginManager.FindPluginItem by a plugin type and a PluginNames key. Every property checks
 * its own backing field, performs the lookup only while that field is null and then returns the
 * stored item, so the manager is queried once per item after a successful lookup. A null result is
 * not remembered, so a missing item is looked up again on every read. The properties share no
 * state with one another, and nothing resets a field once it is filled.
 */
namespace CydaRo.SDK.Plugins
{
    using CydaRo.SDK;
    using System;
    using System.Drawing;
    using System.Drawing.Design;

    public static class PluginItems
    {
        /// <summary>
        /// One backing field per property, each null until its property is first read and finds an
        /// item.
        /// </summary>
        private static PluginItem m_ChartCell;
        private static PluginItem m_ObjectManagerCell;
        private static PluginItem m_DateConstant;
        private static PluginItem m_DateTimeConstant;
        private static PluginItem m_DayOfWeekConstant;
        private static PluginItem m_MarketSessionConstant;
        private static PluginItem m_MonthConstant;
        private static PluginItem m_NotDefined;
        private static PluginItem m_TimeConstant;
        private static PluginItem m_TimeSpanConstant;
        private static PluginItem m_TrueFalseConstant;
        private static PluginItem m_GreaterThanOperator;
        private static PluginItem m_IfThenElseOperator;
        private static PluginItem m_LessThanOperator;
        private static PluginItem m_ASCIIProvider;
        private static PluginItem m_ChartFill;
        private static PluginItem m_ChartLine;
        private static PluginItem m_ChartPoint;
        private static PluginItem m_ConditionScreenItem;
        private static PluginItem m_ConditionSignalItem;
        private static PluginItem m_ObjectEditor;
        private static PluginItem m_BarOverlay;
        private static PluginItem m_CandlestickOverlay;
        private static PluginItem m_ChartPanelOverlay;
        private static PluginItem m_ConditionOverlay;
        private static PluginItem m_HistogramOverlay;
        private static PluginItem m_LineOverlay;
        private static PluginItem m_TextOverlay;
        private static PluginItem m_ValueGaugeOverlay;
        private static PluginItem m_CloseValue;
        private static PluginItem m_ColorValue;
        private static PluginItem m_DateTimeValue;
        private static PluginItem m_DefaultColorValue;
        private static PluginItem m_DirectionValue;
        private static PluginItem m_DoubleBins;
        private static PluginItem m_EvaluationValue;
        private static PluginItem m_HighValue;
        private static PluginItem m_LocalTimeValue;
        private static PluginItem m_LowValue;
        private static PluginItem m_MarketSessionTimeValue;
        private static PluginItem m_MidpointGradientValue;
        private static PluginItem m_NumberValue;
        private static PluginItem m_OpenValue;
        private static PluginItem m_PercentChangeValue;
        private static PluginItem m_PositionSizeValue;
        private static PluginItem m_QuoteAskValue;
        private static PluginItem m_QuoteBidValue;
        private static PluginItem m_QuoteNetPercentValue;
        private static PluginItem m_QuoteTradeValue;
        private static PluginItem m_StochasticValue;
        private static PluginItem m_SymbolValue;
        private static PluginItem m_VolumeValue;

        /// <summary>
        /// Does no setup; all caching happens in the property getters.
        /// </summary>
        static PluginItems()
        {
        }

        /// <summary>
        /// Looked up under PluginType.Cell; ObjectManagerCell is the only other item in this cache
        /// fetched with that type.
        /// </summary>
        public static PluginItem ChartCell
        {
            get
            {
                if (m_ChartCell == null)
                {
                    m_ChartCell = PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ChartCell);
                }
                return m_ChartCell;
            }
        }

        /// <summary>
        /// Same Cell lookup as ChartCell, but keyed by PluginNames.ObjectManagerCell and cached in
        /// its own field.
        /// </summary>
        public static PluginItem ObjectManagerCell
        {
            get
            {
                if (m_ObjectManagerCell == null)
                {
                    m_ObjectManagerCell = PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ObjectManagerCell);
                }
                return m_ObjectManagerCell;
            }
        }

        /// <summary>
        /// First of the constant items; these and the operators below all use PluginType.Value, as
        /// the value items further down do.
        /// </summary>
        public static PluginItem TrueFalseConstant
        {
            get
            {
                if (m_TrueFalseConstant == null)
                {
                    m_TrueFalseConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.TrueFalseConstant);
                }
                return m_TrueFalseConstant;
            }
        }

        /// <summary>
        /// Cached separately from DateTimeConstant and TimeConstant, so each of the three is
        /// resolved on its own first read.
        /// </summary>
        public static PluginItem DateConstant
        {
            get
            {
                if (m_DateConstant == null)
                {
                    m_DateConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DateConstant);
                }
                return m_DateConstant;
            }
        }

        /// <summary>
        /// Distinct from the DateTimeValue item, which is found under PluginNames.DateTime instead.
        /// </summary>
        public static PluginItem DateTimeConstant
        {
            get
            {
                if (m_DateTimeConstant == null)
                {
                    m_DateTimeConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DateTimeConstant);
                }
                return m_DateTimeConstant;
            }
        }

        /// <summary>
        /// A null result leaves m_DayOfWeekConstant null, so the next read queries the manager
        /// again.
        /// </summary>
        public static PluginItem DayOfWeekConstant
        {
            get
            {
                if (m_DayOfWeekConstant == null)
                {
                    m_DayOfWeekConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DayOfWeekConstant);
                }
                return m_DayOfWeekConstant;
            }
        }

        /// <summary>
        /// The similarly named MarketSessionTimeValue is a separate entry with its own key and
        /// field.
        /// </summary>
        public static PluginItem MarketSessionConstant
        {
            get
            {
                if (m_MarketSessionConstant == null)
                {
                    m_MarketSessionConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.MarketSessionConstant);
                }
                return m_MarketSessionConstant;
            }
        }

        /// <summary>
        /// Stored in m_MonthConstant after the first non-null result and returned from there
        /// afterwards.
        /// </summary>
        public static PluginItem MonthConstant
        {
            get
            {
                if (m_MonthConstant == null)
                {
                    m_MonthConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.MonthConstant);
                }
                return m_MonthConstant;
            }
        }

        /// <summary>
        /// Also fetched as PluginType.Value and cached like the constants around it.
        /// </summary>
        public static PluginItem NotDefined
        {
            get
            {
                if (m_NotDefined == null)
                {
                    m_NotDefined = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.NotDefined);
                }
                return m_NotDefined;
            }
        }

        /// <summary>
        /// Independent of TimeSpanConstant; each has its own key and backing field.
        /// </summary>
        public static PluginItem TimeConstant
        {
            get
            {
                if (m_TimeConstant == null)
                {
                    m_TimeConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.TimeConstant);
                }
                return m_TimeConstant;
            }
        }

        /// <summary>
        /// Value-type lookup under PluginNames.TimeSpanConstant, repeated on every read until it
        /// finds an item.
        /// </summary>
        public static PluginItem TimeSpanConstant
        {
            get
            {
                if (m_TimeSpanConstant == null)
                {
                    m_TimeSpanConstant = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.TimeSpanConstant);
                }
                return m_TimeSpanConstant;
            }
        }

        /// <summary>
        /// Operators get no plugin type of their own here: this one is looked up as
        /// PluginType.Value.
        /// </summary>
        public static PluginItem GreaterThanOperator
        {
            get
            {
                if (m_GreaterThanOperator == null)
                {
                    m_GreaterThanOperator = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.GreaterThanOperator);
                }
                return m_GreaterThanOperator;
            }
        }

        /// <summary>
        /// Also a PluginType.Value lookup, cached in m_IfThenElseOperator once found.
        /// </summary>
        public static PluginItem IfThenElseOperator
        {
            get
            {
                if (m_IfThenElseOperator == null)
                {
                    m_IfThenElseOperator = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.IfThenElseOperator);
                }
                return m_IfThenElseOperator;
            }
        }

        /// <summary>
        /// Cached separately from GreaterThanOperator even though both are fetched the same way.
        /// </summary>
        public static PluginItem LessThanOperator
        {
            get
            {
                if (m_LessThanOperator == null)
                {
                    m_LessThanOperator = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.LessThanOperator);
                }
                return m_LessThanOperator;
            }
        }

        /// <summary>
        /// The only item in this cache fetched with PluginType.Provider.
        /// </summary>
        public static PluginItem ASCIIProvider
        {
            get
            {
                if (m_ASCIIProvider == null)
                {
                    m_ASCIIProvider = PSSDK.PluginManager.FindPluginItem(PluginType.Provider, PluginNames.ASCIIProvider);
                }
                return m_ASCIIProvider;
            }
        }

        /// <summary>
        /// ChartFill, ChartLine and ChartPoint each use a plugin type that shares their key's name,
        /// one item per type.
        /// </summary>
        public static PluginItem ChartFill
        {
            get
            {
                if (m_ChartFill == null)
                {
                    m_ChartFill = PSSDK.PluginManager.FindPluginItem(PluginType.ChartFill, PluginNames.ChartFill);
                }
                return m_ChartFill;
            }
        }

        /// <summary>
        /// Fetched as PluginType.ChartLine, not as an overlay, so it stays apart from LineOverlay.
        /// </summary>
        public static PluginItem ChartLine
        {
            get
            {
                if (m_ChartLine == null)
                {
                    m_ChartLine = PSSDK.PluginManager.FindPluginItem(PluginType.ChartLine, PluginNames.ChartLine);
                }
                return m_ChartLine;
            }
        }

        /// <summary>
        /// Fetched as PluginType.ChartPoint and cached in m_ChartPoint once found.
        /// </summary>
        public static PluginItem ChartPoint
        {
            get
            {
                if (m_ChartPoint == null)
                {
                    m_ChartPoint = PSSDK.PluginManager.FindPluginItem(PluginType.ChartPoint, PluginNames.ChartPoint);
                }
                return m_ChartPoint;
            }
        }

        /// <summary>
        /// The only PluginType.ScreenItem lookup in this cache.
        /// </summary>
        public static PluginItem ConditionScreenItem
        {
            get
            {
                if (m_ConditionScreenItem == null)
                {
                    m_ConditionScreenItem = PSSDK.PluginManager.FindPluginItem(PluginType.ScreenItem, PluginNames.ConditionScreenItem);
                }
                return m_ConditionScreenItem;
            }
        }

        /// <summary>
        /// The only PluginType.SignalItem lookup in this cache.
        /// </summary>
        public static PluginItem ConditionSignalItem
        {
            get
            {
                if (m_ConditionSignalItem == null)
                {
                    m_ConditionSignalItem = PSSDK.PluginManager.FindPluginItem(PluginType.SignalItem, PluginNames.ConditionSignalItem);
                }
                return m_ConditionSignalItem;
            }
        }

        /// <summary>
        /// Fetched with PluginType.ObjectEdit; here the type name and the PluginNames key differ.
        /// </summary>
        public static PluginItem ObjectEditor
        {
            get
            {
                if (m_ObjectEditor == null)
                {
                    m_ObjectEditor = PSSDK.PluginManager.FindPluginItem(PluginType.ObjectEdit, PluginNames.ObjectEditor);
                }
                return m_ObjectEditor;
            }
        }

        /// <summary>
        /// First of the overlay items; each of the eight uses PluginType.Overlay and differs only
        /// in its PluginNames key and cache field.
        /// </summary>
        public static PluginItem BarOverlay
        {
            get
            {
                if (m_BarOverlay == null)
                {
                    m_BarOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.BarOverlay);
                }
                return m_BarOverlay;
            }
        }

        /// <summary>
        /// Overlay lookup cached in m_CandlestickOverlay once found.
        /// </summary>
        public static PluginItem CandlestickOverlay
        {
            get
            {
                if (m_CandlestickOverlay == null)
                {
                    m_CandlestickOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.CandlestickOverlay);
                }
                return m_CandlestickOverlay;
            }
        }

        /// <summary>
        /// A separate lookup from ChartCell, which is fetched as PluginType.Cell rather than as an
        /// overlay.
        /// </summary>
        public static PluginItem ChartPanelOverlay
        {
            get
            {
                if (m_ChartPanelOverlay == null)
                {
                    m_ChartPanelOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.ChartPanelOverlay);
                }
                return m_ChartPanelOverlay;
            }
        }

        /// <summary>
        /// ConditionScreenItem and ConditionSignalItem are fetched under other plugin types and
        /// cached apart from this overlay.
        /// </summary>
        public static PluginItem ConditionOverlay
        {
            get
            {
                if (m_ConditionOverlay == null)
                {
                    m_ConditionOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.ConditionOverlay);
                }
                return m_ConditionOverlay;
            }
        }

        /// <summary>
        /// Overlay lookup cached in m_HistogramOverlay once found.
        /// </summary>
        public static PluginItem HistogramOverlay
        {
            get
            {
                if (m_HistogramOverlay == null)
                {
                    m_HistogramOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.HistogramOverlay);
                }
                return m_HistogramOverlay;
            }
        }

        /// <summary>
        /// Distinct from ChartLine, which is fetched as PluginType.ChartLine.
        /// </summary>
        public static PluginItem LineOverlay
        {
            get
            {
                if (m_LineOverlay == null)
                {
                    m_LineOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.LineOverlay);
                }
                return m_LineOverlay;
            }
        }

        /// <summary>
        /// Overlay lookup cached in m_TextOverlay once found.
        /// </summary>
        public static PluginItem TextOverlay
        {
            get
            {
                if (m_TextOverlay == null)
                {
                    m_TextOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.TextOverlay);
                }
                return m_TextOverlay;
            }
        }

        /// <summary>
        /// Last of the eight overlays, cached in m_ValueGaugeOverlay.
        /// </summary>
        public static PluginItem ValueGaugeOverlay
        {
            get
            {
                if (m_ValueGaugeOverlay == null)
                {
                    m_ValueGaugeOverlay = PSSDK.PluginManager.FindPluginItem(PluginType.Overlay, PluginNames.ValueGaugeOverlay);
                }
                return m_ValueGaugeOverlay;
            }
        }

        /// <summary>
        /// Most value items below are keyed without the Value suffix, so this one is found under
        /// PluginNames.Close.
        /// </summary>
        public static PluginItem CloseValue
        {
            get
            {
                if (m_CloseValue == null)
                {
                    m_CloseValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Close);
                }
                return m_CloseValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Color and cached apart from DefaultColorValue.
        /// </summary>
        public static PluginItem ColorValue
        {
            get
            {
                if (m_ColorValue == null)
                {
                    m_ColorValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Color);
                }
                return m_ColorValue;
            }
        }

        /// <summary>
        /// Uses the DateTime key rather than the DateTimeConstant key, so the two items never share
        /// a cache entry.
        /// </summary>
        public static PluginItem DateTimeValue
        {
            get
            {
                if (m_DateTimeValue == null)
                {
                    m_DateTimeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DateTime);
                }
                return m_DateTimeValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.DefaultColor, separate from ColorValue.
        /// </summary>
        public static PluginItem DefaultColorValue
        {
            get
            {
                if (m_DefaultColorValue == null)
                {
                    m_DefaultColorValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DefaultColor);
                }
                return m_DefaultColorValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Direction and cached in m_DirectionValue.
        /// </summary>
        public static PluginItem DirectionValue
        {
            get
            {
                if (m_DirectionValue == null)
                {
                    m_DirectionValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Direction);
                }
                return m_DirectionValue;
            }
        }

        /// <summary>
        /// Property and key share the name DoubleBins, and it is still a PluginType.Value lookup.
        /// </summary>
        public static PluginItem DoubleBins
        {
            get
            {
                if (m_DoubleBins == null)
                {
                    m_DoubleBins = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.DoubleBins);
                }
                return m_DoubleBins;
            }
        }

        /// <summary>
        /// Unlike most of its neighbours, the key keeps the suffix: PluginNames.EvaluationValue.
        /// </summary>
        public static PluginItem EvaluationValue
        {
            get
            {
                if (m_EvaluationValue == null)
                {
                    m_EvaluationValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.EvaluationValue);
                }
                return m_EvaluationValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.High; OpenValue, LowValue and CloseValue follow the same pattern
        /// with their own fields.
        /// </summary>
        public static PluginItem HighValue
        {
            get
            {
                if (m_HighValue == null)
                {
                    m_HighValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.High);
                }
                return m_HighValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.LocalTime and cached in m_LocalTimeValue.
        /// </summary>
        public static PluginItem LocalTimeValue
        {
            get
            {
                if (m_LocalTimeValue == null)
                {
                    m_LocalTimeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.LocalTime);
                }
                return m_LocalTimeValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Low and cached in m_LowValue.
        /// </summary>
        public static PluginItem LowValue
        {
            get
            {
                if (m_LowValue == null)
                {
                    m_LowValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Low);
                }
                return m_LowValue;
            }
        }

        /// <summary>
        /// Uses the MarketSessionTime key, not the MarketSessionConstant key.
        /// </summary>
        public static PluginItem MarketSessionTimeValue
        {
            get
            {
                if (m_MarketSessionTimeValue == null)
                {
                    m_MarketSessionTimeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.MarketSessionTime);
                }
                return m_MarketSessionTimeValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.MidpointGradient and cached in m_MidpointGradientValue.
        /// </summary>
        public static PluginItem MidpointGradientValue
        {
            get
            {
                if (m_MidpointGradientValue == null)
                {
                    m_MidpointGradientValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.MidpointGradient);
                }
                return m_MidpointGradientValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Number and cached in m_NumberValue.
        /// </summary>
        public static PluginItem NumberValue
        {
            get
            {
                if (m_NumberValue == null)
                {
                    m_NumberValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Number);
                }
                return m_NumberValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Open and cached in m_OpenValue.
        /// </summary>
        public static PluginItem OpenValue
        {
            get
            {
                if (m_OpenValue == null)
                {
                    m_OpenValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Open);
                }
                return m_OpenValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.PercentChange and cached in m_PercentChangeValue.
        /// </summary>
        public static PluginItem PercentChangeValue
        {
            get
            {
                if (m_PercentChangeValue == null)
                {
                    m_PercentChangeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.PercentChange);
                }
                return m_PercentChangeValue;
            }
        }

        /// <summary>
        /// Another key that keeps the suffix: PluginNames.PositionSizeValue.
        /// </summary>
        public static PluginItem PositionSizeValue
        {
            get
            {
                if (m_PositionSizeValue == null)
                {
                    m_PositionSizeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.PositionSizeValue);
                }
                return m_PositionSizeValue;
            }
        }

        /// <summary>
        /// First of four quote items, keyed QuoteAsk, QuoteBid, QuoteNetPercent and QuoteTrade,
        /// each cached in its own field.
        /// </summary>
        public static PluginItem QuoteAskValue
        {
            get
            {
                if (m_QuoteAskValue == null)
                {
                    m_QuoteAskValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.QuoteAsk);
                }
                return m_QuoteAskValue;
            }
        }

        /// <summary>
        /// Quote item cached in m_QuoteBidValue once found.
        /// </summary>
        public static PluginItem QuoteBidValue
        {
            get
            {
                if (m_QuoteBidValue == null)
                {
                    m_QuoteBidValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.QuoteBid);
                }
                return m_QuoteBidValue;
            }
        }

        /// <summary>
        /// Quote item cached in m_QuoteNetPercentValue once found.
        /// </summary>
        public static PluginItem QuoteNetPercentValue
        {
            get
            {
                if (m_QuoteNetPercentValue == null)
                {
                    m_QuoteNetPercentValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.QuoteNetPercent);
                }
                return m_QuoteNetPercentValue;
            }
        }

        /// <summary>
        /// Last quote item, cached in m_QuoteTradeValue once found.
        /// </summary>
        public static PluginItem QuoteTradeValue
        {
            get
            {
                if (m_QuoteTradeValue == null)
                {
                    m_QuoteTradeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.QuoteTrade);
                }
                return m_QuoteTradeValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Stochastic and cached in m_StochasticValue.
        /// </summary>
        public static PluginItem StochasticValue
        {
            get
            {
                if (m_StochasticValue == null)
                {
                    m_StochasticValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Stochastic);
                }
                return m_StochasticValue;
            }
        }

        /// <summary>
        /// Keyed by PluginNames.Symbol and cached in m_SymbolValue.
        /// </summary>
        public static PluginItem SymbolValue
        {
            get
            {
                if (m_SymbolValue == null)
                {
                    m_SymbolValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Symbol);
                }
                return m_SymbolValue;
            }
        }

        /// <summary>
        /// Last cached item, keyed by PluginNames.Volume and fetched as PluginType.Value like the
        /// rest of this group.
        /// </summary>
        public static PluginItem VolumeValue
        {
            get
            {
                if (m_VolumeValue == null)
                {
                    m_VolumeValue = PSSDK.PluginManager.FindPluginItem(PluginType.Value, PluginNames.Volume);
                }
                return m_VolumeValue;
            }
        }
    }
}
