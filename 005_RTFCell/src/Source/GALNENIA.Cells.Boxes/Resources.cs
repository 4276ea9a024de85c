namespace GALNENIA.Cells.Boxes {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using A;
    
    
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.Get(1102), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string sActiveOverlay {
            get {
                return ResourceManager.GetString(StringTable.Get(1111), resourceCulture);
            }
        }

        internal static string sAlternateBack {
            get {
                return ResourceManager.GetString(StringTable.Get(1140), resourceCulture);
            }
        }

        internal static string sAlternateBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1169), resourceCulture);
            }
        }

        internal static string sAlternateRowColors {
            get {
                return ResourceManager.GetString(StringTable.Get(1208), resourceCulture);
            }
        }

        internal static string sAlternateRows {
            get {
                return ResourceManager.GetString(StringTable.Get(1247), resourceCulture);
            }
        }

        internal static string sAlternateText {
            get {
                return ResourceManager.GetString(StringTable.Get(1276), resourceCulture);
            }
        }

        internal static string sAlternateTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1305), resourceCulture);
            }
        }

        internal static string sBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1344), resourceCulture);
            }
        }

        internal static string sBackground {
            get {
                return ResourceManager.GetString(StringTable.Get(1365), resourceCulture);
            }
        }

        internal static string sBlockChart {
            get {
                return ResourceManager.GetString(StringTable.Get(1388), resourceCulture);
            }
        }

        internal static string sBlockChartActiveOverlayTip {
            get {
                return ResourceManager.GetString(StringTable.Get(1411), resourceCulture);
            }
        }

        internal static string sBlockChartCell {
            get {
                return ResourceManager.GetString(StringTable.Get(1466), resourceCulture);
            }
        }

        internal static string sBlockChartSortOrderTip {
            get {
                return ResourceManager.GetString(StringTable.Get(1497), resourceCulture);
            }
        }

        internal static string sBlockOverlayTools {
            get {
                return ResourceManager.GetString(StringTable.Get(1544), resourceCulture);
            }
        }

        internal static string sCursorTracking {
            get {
                return ResourceManager.GetString(StringTable.Get(1581), resourceCulture);
            }
        }

        internal static string sCursorTrackingCell {
            get {
                return ResourceManager.GetString(StringTable.Get(1612), resourceCulture);
            }
        }

        internal static string sEmpty {
            get {
                return ResourceManager.GetString(StringTable.Get(1651), resourceCulture);
            }
        }

        internal static string sEmptyColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1664), resourceCulture);
            }
        }

        internal static string sErrorBack {
            get {
                return ResourceManager.GetString(StringTable.Get(1687), resourceCulture);
            }
        }

        internal static string sErrorBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1708), resourceCulture);
            }
        }

        internal static string sErrorText {
            get {
                return ResourceManager.GetString(StringTable.Get(1739), resourceCulture);
            }
        }

        internal static string sErrorTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1760), resourceCulture);
            }
        }

        internal static string sGridLines {
            get {
                return ResourceManager.GetString(StringTable.Get(1791), resourceCulture);
            }
        }

        internal static string sGridLinesColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1812), resourceCulture);
            }
        }

        internal static string sLabelBack {
            get {
                return ResourceManager.GetString(StringTable.Get(1843), resourceCulture);
            }
        }

        internal static string sLabelBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1864), resourceCulture);
            }
        }

        internal static string sLabelText {
            get {
                return ResourceManager.GetString(StringTable.Get(1895), resourceCulture);
            }
        }

        internal static string sLabelTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(1916), resourceCulture);
            }
        }

        internal static string sLockColumns {
            get {
                return ResourceManager.GetString(StringTable.Get(1947), resourceCulture);
            }
        }

        internal static string sLockedColumns {
            get {
                return ResourceManager.GetString(StringTable.Get(1972), resourceCulture);
            }
        }

        internal static string sNextPageTip {
            get {
                return ResourceManager.GetString(StringTable.Get(2001), resourceCulture);
            }
        }

        internal static string sPreviousPageTip {
            get {
                return ResourceManager.GetString(StringTable.Get(2026), resourceCulture);
            }
        }

        internal static string sQuoteSheet {
            get {
                return ResourceManager.GetString(StringTable.Get(2059), resourceCulture);
            }
        }

        internal static string sQuoteSheetCell {
            get {
                return ResourceManager.GetString(StringTable.Get(2082), resourceCulture);
            }
        }

        internal static string sSelectedBack {
            get {
                return ResourceManager.GetString(StringTable.Get(2113), resourceCulture);
            }
        }

        internal static string sSelectedBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(2140), resourceCulture);
            }
        }

        internal static string sSelectedText {
            get {
                return ResourceManager.GetString(StringTable.Get(2177), resourceCulture);
            }
        }

        internal static string sSelectedTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(2204), resourceCulture);
            }
        }

        internal static string sShowCaptions {
            get {
                return ResourceManager.GetString(StringTable.Get(2241), resourceCulture);
            }
        }

        internal static string sShowGridLines {
            get {
                return ResourceManager.GetString(StringTable.Get(2268), resourceCulture);
            }
        }

        internal static string sShowRowNumbers {
            get {
                return ResourceManager.GetString(StringTable.Get(2297), resourceCulture);
            }
        }

        internal static string sShowUpdates {
            get {
                return ResourceManager.GetString(StringTable.Get(2328), resourceCulture);
            }
        }

        internal static string sSort {
            get {
                return ResourceManager.GetString(StringTable.Get(2353), resourceCulture);
            }
        }

        internal static string sSortOrder {
            get {
                return ResourceManager.GetString(StringTable.Get(2364), resourceCulture);
            }
        }

        internal static string sSortSeconds {
            get {
                return ResourceManager.GetString(StringTable.Get(2385), resourceCulture);
            }
        }

        internal static string sText {
            get {
                return ResourceManager.GetString(StringTable.Get(2410), resourceCulture);
            }
        }

        internal static string sTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(2421), resourceCulture);
            }
        }

        internal static string sUpdateBack {
            get {
                return ResourceManager.GetString(StringTable.Get(2442), resourceCulture);
            }
        }

        internal static string sUpdateBackColor {
            get {
                return ResourceManager.GetString(StringTable.Get(2465), resourceCulture);
            }
        }

        internal static string sUpdateSeconds {
            get {
                return ResourceManager.GetString(StringTable.Get(2498), resourceCulture);
            }
        }

        internal static string sUpdateText {
            get {
                return ResourceManager.GetString(StringTable.Get(2527), resourceCulture);
            }
        }

        internal static string sUpdateTextColor {
            get {
                return ResourceManager.GetString(StringTable.Get(2550), resourceCulture);
            }
        }
    }
}
