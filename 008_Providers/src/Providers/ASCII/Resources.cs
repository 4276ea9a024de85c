namespace A {
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.Resources;
    using System.Globalization;
    using System.ComponentModel;

    /// <summary>
    /// Strongly typed access to the provider's localized strings. Each property reads the resource
    /// at the moment it is called, not once at startup.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Resources() {
        }
        /// <summary>
        /// Built on first use and then reused for every later lookup. All the string properties go
        /// through this single manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals((object)resourceMan, (object)null)) {
                    ResourceManager temp = new ResourceManager(YY.A(1417), typeof(Resources).Assembly);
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
        /// <summary>
        /// GetString returns null when a key has no entry for the culture or any fallback culture,
        /// so callers may receive null.
        /// </summary>
        internal static string sASCIIField {
            get {
                return ResourceManager.GetString(YY.A(1426), resourceCulture);
            }
        }
        internal static string sASCIIInterval {
            get {
                return ResourceManager.GetString(YY.A(1449), resourceCulture);
            }
        }
        internal static string sDateDDMMYY {
            get {
                return ResourceManager.GetString(YY.A(1478), resourceCulture);
            }
        }
        internal static string sDateDDMMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1501), resourceCulture);
            }
        }
        internal static string sDateDMMMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1528), resourceCulture);
            }
        }
        internal static string sDateDMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1555), resourceCulture);
            }
        }
        internal static string sDateFormatDDMMYY {
            get {
                return ResourceManager.GetString(YY.A(1578), resourceCulture);
            }
        }
        internal static string sDateFormatDDMMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1613), resourceCulture);
            }
        }
        internal static string sDateFormatDMMMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1652), resourceCulture);
            }
        }
        internal static string sDateFormatDMYYYY {
            get {
                return ResourceManager.GetString(YY.A(1691), resourceCulture);
            }
        }
        internal static string sDateFormatMDYYYY {
            get {
                return ResourceManager.GetString(YY.A(1726), resourceCulture);
            }
        }
        internal static string sDateFormatMMDDYY {
            get {
                return ResourceManager.GetString(YY.A(1761), resourceCulture);
            }
        }
        internal static string sDateFormatMMDDYYYY {
            get {
                return ResourceManager.GetString(YY.A(1796), resourceCulture);
            }
        }
        internal static string sDateFormatMMMDYYYY {
            get {
                return ResourceManager.GetString(YY.A(1835), resourceCulture);
            }
        }
        internal static string sDateFormatYYDDMM {
            get {
                return ResourceManager.GetString(YY.A(1874), resourceCulture);
            }
        }
        internal static string sDateFormatYYMMDD {
            get {
                return ResourceManager.GetString(YY.A(1909), resourceCulture);
            }
        }
        internal static string sDateFormatYYYYDDMM {
            get {
                return ResourceManager.GetString(YY.A(1944), resourceCulture);
            }
        }
        internal static string sDateFormatYYYYMMDD {
            get {
                return ResourceManager.GetString(YY.A(1983), resourceCulture);
            }
        }
        internal static string sDateMDYYYY {
            get {
                return ResourceManager.GetString(YY.A(2022), resourceCulture);
            }
        }
        internal static string sDateMMDDYY {
            get {
                return ResourceManager.GetString(YY.A(2045), resourceCulture);
            }
        }
        internal static string sDateMMDDYYYY {
            get {
                return ResourceManager.GetString(YY.A(2068), resourceCulture);
            }
        }
        internal static string sDateMMMDYYYY {
            get {
                return ResourceManager.GetString(YY.A(2095), resourceCulture);
            }
        }
        internal static string sDateTimeDateTime {
            get {
                return ResourceManager.GetString(YY.A(2122), resourceCulture);
            }
        }
        internal static string sDateTimeTimeDate {
            get {
                return ResourceManager.GetString(YY.A(2157), resourceCulture);
            }
        }
        internal static string sDateYYDDMM {
            get {
                return ResourceManager.GetString(YY.A(2192), resourceCulture);
            }
        }
        internal static string sDateYYMMDD {
            get {
                return ResourceManager.GetString(YY.A(2215), resourceCulture);
            }
        }
        internal static string sDateYYYYDDMM {
            get {
                return ResourceManager.GetString(YY.A(2238), resourceCulture);
            }
        }
        internal static string sDateYYYYMMDD {
            get {
                return ResourceManager.GetString(YY.A(2265), resourceCulture);
            }
        }
        /// <summary>
        /// These names label the decimal-separator choices in DecimalTypeComboBox.
        /// </summary>
        internal static string sDecimalComma {
            get {
                return ResourceManager.GetString(YY.A(2292), resourceCulture);
            }
        }
        internal static string sDecimalPeriod {
            get {
                return ResourceManager.GetString(YY.A(2319), resourceCulture);
            }
        }
        internal static string sExtra {
            get {
                return ResourceManager.GetString(YY.A(2348), resourceCulture);
            }
        }
        internal static string sField {
            get {
                return ResourceManager.GetString(YY.A(2361), resourceCulture);
            }
        }
        internal static string sFieldClose {
            get {
                return ResourceManager.GetString(YY.A(2374), resourceCulture);
            }
        }
        internal static string sFieldDate {
            get {
                return ResourceManager.GetString(YY.A(2397), resourceCulture);
            }
        }
        internal static string sFieldDateTime {
            get {
                return ResourceManager.GetString(YY.A(2418), resourceCulture);
            }
        }
        internal static string sFieldFormatDate {
            get {
                return ResourceManager.GetString(YY.A(2447), resourceCulture);
            }
        }
        internal static string sFieldFormatDateTime {
            get {
                return ResourceManager.GetString(YY.A(2480), resourceCulture);
            }
        }
        internal static string sFieldFormatNumeric {
            get {
                return ResourceManager.GetString(YY.A(2521), resourceCulture);
            }
        }
        internal static string sFieldFormatPrice {
            get {
                return ResourceManager.GetString(YY.A(2560), resourceCulture);
            }
        }
        internal static string sFieldFormatText {
            get {
                return ResourceManager.GetString(YY.A(2595), resourceCulture);
            }
        }
        internal static string sFieldFormatTime {
            get {
                return ResourceManager.GetString(YY.A(2628), resourceCulture);
            }
        }
        internal static string sFieldFormatVolume {
            get {
                return ResourceManager.GetString(YY.A(2661), resourceCulture);
            }
        }
        internal static string sFieldHigh {
            get {
                return ResourceManager.GetString(YY.A(2698), resourceCulture);
            }
        }
        internal static string sFieldLow {
            get {
                return ResourceManager.GetString(YY.A(2719), resourceCulture);
            }
        }
        internal static string sFieldOpen {
            get {
                return ResourceManager.GetString(YY.A(2738), resourceCulture);
            }
        }
        internal static string sFieldOpenInterest {
            get {
                return ResourceManager.GetString(YY.A(2759), resourceCulture);
            }
        }
        /// <summary>
        /// These names label the field-separator choices in FieldSeparatorComboBox.
        /// </summary>
        internal static string sFieldSeparatorComma {
            get {
                return ResourceManager.GetString(YY.A(2796), resourceCulture);
            }
        }
        internal static string sFieldSeparatorSpace {
            get {
                return ResourceManager.GetString(YY.A(2837), resourceCulture);
            }
        }
        internal static string sFieldSeparatorTab {
            get {
                return ResourceManager.GetString(YY.A(2878), resourceCulture);
            }
        }
        internal static string sFieldTime {
            get {
                return ResourceManager.GetString(YY.A(2915), resourceCulture);
            }
        }
        internal static string sFieldUnused {
            get {
                return ResourceManager.GetString(YY.A(2936), resourceCulture);
            }
        }
        internal static string sFieldVolume {
            get {
                return ResourceManager.GetString(YY.A(2961), resourceCulture);
            }
        }
        internal static string sFileMask {
            get {
                return ResourceManager.GetString(YY.A(2986), resourceCulture);
            }
        }
        internal static string sFormat {
            get {
                return ResourceManager.GetString(YY.A(3005), resourceCulture);
            }
        }
        internal static string sInterval {
            get {
                return ResourceManager.GetString(YY.A(3020), resourceCulture);
            }
        }
        internal static string sIntervalFrom {
            get {
                return ResourceManager.GetString(YY.A(3039), resourceCulture);
            }
        }
        /// <summary>
        /// This is the tab caption applied in the IntervalsEditControl constructor. It replaces the
        /// text set during InitializeComponent.
        /// </summary>
        internal static string sIntervals {
            get {
                return ResourceManager.GetString(YY.A(3066), resourceCulture);
            }
        }
        internal static string sIntervalWithFieldsOf {
            get {
                return ResourceManager.GetString(YY.A(3087), resourceCulture);
            }
        }
        internal static string sRootPath {
            get {
                return ResourceManager.GetString(YY.A(3130), resourceCulture);
            }
        }
        internal static string sSelectRootPath {
            get {
                return ResourceManager.GetString(YY.A(3149), resourceCulture);
            }
        }
        internal static string sTimeFormatHHMM {
            get {
                return ResourceManager.GetString(YY.A(3180), resourceCulture);
            }
        }
        internal static string sTimeFormatHHMMSS {
            get {
                return ResourceManager.GetString(YY.A(3211), resourceCulture);
            }
        }
        internal static string sTimeHHMM {
            get {
                return ResourceManager.GetString(YY.A(3246), resourceCulture);
            }
        }
        internal static string sTimeHHMMSS {
            get {
                return ResourceManager.GetString(YY.A(3265), resourceCulture);
            }
        }
    }
}
