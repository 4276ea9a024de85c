namespace A {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class Strings {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager(ResourceStrings.Get(412), typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string sAlignment {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(421), resourceCulture);
            }
        }
        
        internal static string sAreaFillSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(442), resourceCulture);
            }
        }
        
        internal static string sBackgroundColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(473), resourceCulture);
            }
        }
        
        internal static string sBarColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(506), resourceCulture);
            }
        }
        
        internal static string sBarSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(525), resourceCulture);
            }
        }
        
        internal static string sBodyColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(546), resourceCulture);
            }
        }
        
        internal static string sCandlestickSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(567), resourceCulture);
            }
        }
        
        internal static string sCloseColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(604), resourceCulture);
            }
        }
        
        internal static string sConditionFillSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(627), resourceCulture);
            }
        }
        
        internal static string sConditionSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(668), resourceCulture);
            }
        }
        
        internal static string sDecimalPlaces {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(701), resourceCulture);
            }
        }
        
        internal static string sDownBarColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(730), resourceCulture);
            }
        }
        
        internal static string sDownBodyColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(757), resourceCulture);
            }
        }
        
        internal static string sEdgeLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(786), resourceCulture);
            }
        }
        
        internal static string sFill {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(805), resourceCulture);
            }
        }
        
        internal static string sFillColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(816), resourceCulture);
            }
        }
        
        internal static string sFillType {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(837), resourceCulture);
            }
        }
        
        internal static string sFillTypeGradient {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(856), resourceCulture);
            }
        }
        
        internal static string sFillTypeHatched {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(891), resourceCulture);
            }
        }
        
        internal static string sFillTypeSolid {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(924), resourceCulture);
            }
        }
        
        internal static string sFrameColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(953), resourceCulture);
            }
        }
        
        internal static string sHatchStyle {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(976), resourceCulture);
            }
        }
        
        internal static string sHighEdgeLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(999), resourceCulture);
            }
        }
        
        internal static string sHistogramSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1026), resourceCulture);
            }
        }
        
        internal static string sLevel {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1059), resourceCulture);
            }
        }
        
        internal static string sLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1072), resourceCulture);
            }
        }
        
        internal static string sLineSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1083), resourceCulture);
            }
        }
        
        internal static string sLowEdgeLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1106), resourceCulture);
            }
        }
        
        internal static string sLower {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1131), resourceCulture);
            }
        }
        
        internal static string sLowerFill {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1144), resourceCulture);
            }
        }
        
        internal static string sLowerLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1165), resourceCulture);
            }
        }
        
        internal static string sOpenColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1186), resourceCulture);
            }
        }
        
        internal static string sPoint {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1207), resourceCulture);
            }
        }
        
        internal static string sPointFill {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1220), resourceCulture);
            }
        }
        
        internal static string sPointFillFilled {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1241), resourceCulture);
            }
        }
        
        internal static string sPointFillFramed {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1274), resourceCulture);
            }
        }
        
        internal static string sPointFillSolid {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1307), resourceCulture);
            }
        }
        
        internal static string sPointLineSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1338), resourceCulture);
            }
        }
        
        internal static string sPointType {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1371), resourceCulture);
            }
        }
        
        internal static string sRangeFillSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1392), resourceCulture);
            }
        }
        
        internal static string sShowClose {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1425), resourceCulture);
            }
        }
        
        internal static string sShowEdge {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1446), resourceCulture);
            }
        }
        
        internal static string sShowFrame {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1465), resourceCulture);
            }
        }
        
        internal static string sShowHighEdge {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1486), resourceCulture);
            }
        }
        
        internal static string sShowLevel {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1513), resourceCulture);
            }
        }
        
        internal static string sShowLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1534), resourceCulture);
            }
        }
        
        internal static string sShowLowEdge {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1553), resourceCulture);
            }
        }
        
        internal static string sShowLowerLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1578), resourceCulture);
            }
        }
        
        internal static string sShowOpen {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1607), resourceCulture);
            }
        }
        
        internal static string sShowUpdates {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1626), resourceCulture);
            }
        }
        
        internal static string sShowUpperLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1651), resourceCulture);
            }
        }
        
        internal static string sSizeToFit {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1680), resourceCulture);
            }
        }
        
        internal static string sStyle {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1701), resourceCulture);
            }
        }
        
        internal static string sTextBoxSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1714), resourceCulture);
            }
        }
        
        internal static string sTextColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1743), resourceCulture);
            }
        }
        
        internal static string sThickness {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1764), resourceCulture);
            }
        }
        
        internal static string sThresholdFillSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1785), resourceCulture);
            }
        }
        
        internal static string sUpper {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1826), resourceCulture);
            }
        }
        
        internal static string sUpperFill {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1839), resourceCulture);
            }
        }
        
        internal static string sUpperLine {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1860), resourceCulture);
            }
        }
        
        internal static string sUseDownBarColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1881), resourceCulture);
            }
        }
        
        internal static string sUseDownBodyColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1914), resourceCulture);
            }
        }
        
        internal static string sUseOpenCloseColors {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1949), resourceCulture);
            }
        }
        
        internal static string sUseStep {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(1988), resourceCulture);
            }
        }
        
        internal static string sUseTickerColors {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(2005), resourceCulture);
            }
        }
        
        internal static string sValueGaugeSuffix {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(2038), resourceCulture);
            }
        }
        
        internal static string sWickColor {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(2073), resourceCulture);
            }
        }
        
        internal static string sZeroBased {
            get {
                return ResourceManager.GetString(ResourceStrings.Get(2094), resourceCulture);
            }
        }
    }
}
