using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Globalization;
namespace A
{
    [DebuggerNonUserCodeAttribute()]
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {

        static ResourceManager resourceMan;

        static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager(NQ.A(1875), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string sAction
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1884), resourceCulture);
            }
        }

        internal static string sActiveLink
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1899), resourceCulture);
            }
        }

        internal static string sActiveLinkColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1922), resourceCulture);
            }
        }

        internal static string sAM
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1955), resourceCulture);
            }
        }

        internal static string sCellSelection
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1962), resourceCulture);
            }
        }

        internal static string sCellSelectionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(1991), resourceCulture);
            }
        }

        internal static string sCellSpacing
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2030), resourceCulture);
            }
        }

        internal static string sCondition
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2055), resourceCulture);
            }
        }

        internal static string sConditionFormat
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2076), resourceCulture);
            }
        }

        internal static string sDefault
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2109), resourceCulture);
            }
        }

        internal static string sDefaultLink
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2126), resourceCulture);
            }
        }

        internal static string sDefaultLinkColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2151), resourceCulture);
            }
        }

        internal static string sEmptyBuffer
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2186), resourceCulture);
            }
        }

        internal static string sExprLevels
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2211), resourceCulture);
            }
        }

        internal static string sFillColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2234), resourceCulture);
            }
        }

        internal static string sHighlightColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2255), resourceCulture);
            }
        }

        internal static string sIndicatorMenu
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2286), resourceCulture);
            }
        }

        internal static string sInputCheckbox
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2315), resourceCulture);
            }
        }

        internal static string sInputColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2344), resourceCulture);
            }
        }

        internal static string sInputCondition
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2367), resourceCulture);
            }
        }

        internal static string sInputDate
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2398), resourceCulture);
            }
        }

        internal static string sInputDateTime
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2419), resourceCulture);
            }
        }

        internal static string sInputDayOfWeek
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2448), resourceCulture);
            }
        }

        internal static string sInputInteger
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2479), resourceCulture);
            }
        }

        internal static string sInputLength
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2506), resourceCulture);
            }
        }

        internal static string sInputMarketSession
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2531), resourceCulture);
            }
        }

        internal static string sInputMonth
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2570), resourceCulture);
            }
        }

        internal static string sInputNumeric
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2593), resourceCulture);
            }
        }

        internal static string sInputPrice
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2620), resourceCulture);
            }
        }

        internal static string sInputReal
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2643), resourceCulture);
            }
        }

        internal static string sInputs
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2664), resourceCulture);
            }
        }

        internal static string sInputString
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2679), resourceCulture);
            }
        }

        internal static string sInputTime
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2704), resourceCulture);
            }
        }

        internal static string sInputTimeSpan
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2725), resourceCulture);
            }
        }

        internal static string sInputType
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2754), resourceCulture);
            }
        }

        internal static string sInputVolume
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2775), resourceCulture);
            }
        }

        internal static string sInsertObject
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2800), resourceCulture);
            }
        }

        internal static string sInsertObjectTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2827), resourceCulture);
            }
        }

        internal static string sInterval
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2860), resourceCulture);
            }
        }

        internal static string sItem
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2879), resourceCulture);
            }
        }

        internal static string sItems
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2890), resourceCulture);
            }
        }

        internal static string sLabelBack
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2903), resourceCulture);
            }
        }

        internal static string sLabelBackColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2924), resourceCulture);
            }
        }

        internal static string sLabelText
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2955), resourceCulture);
            }
        }

        internal static string sLabelTextColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(2976), resourceCulture);
            }
        }

        internal static string sLimitExpr
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3007), resourceCulture);
            }
        }

        internal static string sLimitUndo
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3028), resourceCulture);
            }
        }

        internal static string sMarket
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3049), resourceCulture);
            }
        }

        internal static string sMarketAfterSession
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3064), resourceCulture);
            }
        }

        internal static string sMarketAfterSessionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3103), resourceCulture);
            }
        }

        internal static string sMarketBeforeSession
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3152), resourceCulture);
            }
        }

        internal static string sMarketBeforeSessionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3193), resourceCulture);
            }
        }

        internal static string sMarketClosedSession
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3244), resourceCulture);
            }
        }

        internal static string sMarketClosedSessionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3285), resourceCulture);
            }
        }

        internal static string sMarketRegularSession
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3336), resourceCulture);
            }
        }

        internal static string sMarketRegularSessionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3379), resourceCulture);
            }
        }

        internal static string sMessageLogCell
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3432), resourceCulture);
            }
        }

        internal static string sMessageLogClearTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3463), resourceCulture);
            }
        }

        internal static string sName
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3502), resourceCulture);
            }
        }

        internal static string sObjectDescription
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3513), resourceCulture);
            }
        }

        internal static string sObjectName
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3550), resourceCulture);
            }
        }

        internal static string sObjectSettingsCaption
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3573), resourceCulture);
            }
        }

        internal static string sObjectShortName
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3618), resourceCulture);
            }
        }

        internal static string sPM
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3651), resourceCulture);
            }
        }

        internal static string sRequired
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3658), resourceCulture);
            }
        }

        internal static string sRequiredPrefix
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3677), resourceCulture);
            }
        }

        internal static string sScreenEnableItemTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3708), resourceCulture);
            }
        }

        internal static string sScreenInsertInputTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3749), resourceCulture);
            }
        }

        internal static string sScreenInsertItemTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3792), resourceCulture);
            }
        }

        internal static string sScreenMoveInputDownTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3833), resourceCulture);
            }
        }

        internal static string sScreenMoveInputUpTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3880), resourceCulture);
            }
        }

        internal static string sScreenMoveItemDownTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3923), resourceCulture);
            }
        }

        internal static string sScreenMoveItemUpTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(3968), resourceCulture);
            }
        }

        internal static string sSelectionColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4009), resourceCulture);
            }
        }

        internal static string sSentiment
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4040), resourceCulture);
            }
        }

        internal static string sSentimentFormat
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4061), resourceCulture);
            }
        }

        internal static string sSessions
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4094), resourceCulture);
            }
        }

        internal static string sShadowColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4113), resourceCulture);
            }
        }

        internal static string sShortName
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4138), resourceCulture);
            }
        }

        internal static string sShowLabels
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4159), resourceCulture);
            }
        }

        internal static string sShowLinks
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4182), resourceCulture);
            }
        }

        internal static string sShowSelection
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4203), resourceCulture);
            }
        }

        internal static string sSignalEnableItemTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4232), resourceCulture);
            }
        }

        internal static string sSignalInsertInputTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4273), resourceCulture);
            }
        }

        internal static string sSignalInsertItemTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4316), resourceCulture);
            }
        }

        internal static string sSignalMoveInputDownTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4357), resourceCulture);
            }
        }

        internal static string sSignalMoveInputUpTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4404), resourceCulture);
            }
        }

        internal static string sSignalMoveItemDownTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4447), resourceCulture);
            }
        }

        internal static string sSignalMoveItemUpTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4492), resourceCulture);
            }
        }

        internal static string sSizeToFit
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4533), resourceCulture);
            }
        }

        internal static string sSymbolList
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4554), resourceCulture);
            }
        }

        internal static string sSymbolListSymbols
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4577), resourceCulture);
            }
        }

        internal static string sTimeZone
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4614), resourceCulture);
            }
        }

        internal static string sTrackerCell
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4633), resourceCulture);
            }
        }

        internal static string sUndoSteps
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4658), resourceCulture);
            }
        }

        internal static string sUse3D
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4679), resourceCulture);
            }
        }

        internal static string sValue
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4692), resourceCulture);
            }
        }

        internal static string sValueBack
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4705), resourceCulture);
            }
        }

        internal static string sValueBackColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4726), resourceCulture);
            }
        }

        internal static string sValueInsertInputTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4757), resourceCulture);
            }
        }

        internal static string sValueMoveInputDownTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4798), resourceCulture);
            }
        }

        internal static string sValueMoveInputUpTip
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4843), resourceCulture);
            }
        }

        internal static string sValues
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4884), resourceCulture);
            }
        }

        internal static string sValueScreenItem
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4899), resourceCulture);
            }
        }

        internal static string sValueSignalItem
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4932), resourceCulture);
            }
        }

        internal static string sValueText
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4965), resourceCulture);
            }
        }

        internal static string sValueTextColor
        {
            get
            {
                return ResourceManager.GetString(NQ.A(4986), resourceCulture);
            }
        }

        internal static string sWeight
        {
            get
            {
                return ResourceManager.GetString(NQ.A(5017), resourceCulture);
            }
        }

        internal static string sWeightFormat
        {
            get
            {
                return ResourceManager.GetString(NQ.A(5032), resourceCulture);
            }
        }
    }
}
