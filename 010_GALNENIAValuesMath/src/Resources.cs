/*
 * Gives typed access to the string table embedded in this assembly under the base name
 * GALNENIA.Values.Math.Properties.Resources. One ResourceManager is created lazily on first use
 * and kept in a static field. Every string property calls GetString on it with a fixed key and the
 * shared culture override, so each read reflects the culture set at that moment. The expression
 * plugins read the *Value entries as PluginItem captions and the *Format entries as their
 * TextFormat.
 */
namespace GALNENIA.Values.Math.Properties {
    using System;

    /// <summary>
    /// Every member is static, so the internal constructor is never needed to reach the strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        /// <summary>
        /// Null until the first ResourceManager read; after that it holds the manager for the life
        /// of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, which makes GetString fall back to the current thread's UI culture; one
        /// value is shared by all properties and all threads.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not synchronized, so concurrent first reads may
                // each build a manager; the last one assigned stays, and each is built from the
                // same base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources name in this assembly;
                    // otherwise GetString throws MissingManifestResourceException on the first
                    // lookup instead of returning a string.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(@"GALNENIA.Values.Math.Properties.Resources", typeof(Resources).Assembly);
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
            // Changes the culture for every later read of every property below, on any thread;
            // strings already captured, such as the captions inside each plugin's static Instance,
            // keep the text they had.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each property goes back to the manager on every access rather than caching the string;
        /// GetString returns null when the key is in neither the resolved culture nor its
        /// fallbacks.
        /// </summary>
        internal static string sAbsFormat {
            get {
                return ResourceManager.GetString("sAbsFormat", resourceCulture);
            }
        }

        /// <summary>
        /// The key is the string literal, not the property name itself, so an entry renamed in the
        /// table must be renamed here too, or this returns null.
        /// </summary>
        internal static string sAbsRangeFormat {
            get {
                return ResourceManager.GetString("sAbsRangeFormat", resourceCulture);
            }
        }

        internal static string sAbsRangeValue {
            get {
                return ResourceManager.GetString("sAbsRangeValue", resourceCulture);
            }
        }

        internal static string sAbsValue {
            get {
                return ResourceManager.GetString("sAbsValue", resourceCulture);
            }
        }

        internal static string sAddFormat {
            get {
                return ResourceManager.GetString("sAddFormat", resourceCulture);
            }
        }

        internal static string sAddValue {
            get {
                return ResourceManager.GetString("sAddValue", resourceCulture);
            }
        }

        internal static string sAndFormat {
            get {
                return ResourceManager.GetString("sAndFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Operator entries sit beside a matching *Format entry, such as sAndOperator beside
        /// sAndFormat; each is fetched on its own, so the two can come from different cultures if
        /// Culture changes between reads.
        /// </summary>
        internal static string sAndOperator {
            get {
                return ResourceManager.GetString("sAndOperator", resourceCulture);
            }
        }

        internal static string sArccosineFormat {
            get {
                return ResourceManager.GetString("sArccosineFormat", resourceCulture);
            }
        }

        internal static string sArccosineValue {
            get {
                return ResourceManager.GetString("sArccosineValue", resourceCulture);
            }
        }

        internal static string sArcsineFormat {
            get {
                return ResourceManager.GetString("sArcsineFormat", resourceCulture);
            }
        }

        internal static string sArcsineValue {
            get {
                return ResourceManager.GetString("sArcsineValue", resourceCulture);
            }
        }

        internal static string sArctangentFormat {
            get {
                return ResourceManager.GetString("sArctangentFormat", resourceCulture);
            }
        }

        internal static string sArctangentValue {
            get {
                return ResourceManager.GetString("sArctangentValue", resourceCulture);
            }
        }

        internal static string sArctangentYXFormat {
            get {
                return ResourceManager.GetString("sArctangentYXFormat", resourceCulture);
            }
        }

        internal static string sArctangentYXValue {
            get {
                return ResourceManager.GetString("sArctangentYXValue", resourceCulture);
            }
        }

        internal static string sAverageFormat {
            get {
                return ResourceManager.GetString("sAverageFormat", resourceCulture);
            }
        }

        internal static string sAverageValue {
            get {
                return ResourceManager.GetString("sAverageValue", resourceCulture);
            }
        }

        internal static string sBase {
            get {
                return ResourceManager.GetString("sBase", resourceCulture);
            }
        }

        internal static string sCeilingFormat {
            get {
                return ResourceManager.GetString("sCeilingFormat", resourceCulture);
            }
        }

        internal static string sCeilingValue {
            get {
                return ResourceManager.GetString("sCeilingValue", resourceCulture);
            }
        }

        internal static string sClampFormat {
            get {
                return ResourceManager.GetString("sClampFormat", resourceCulture);
            }
        }

        internal static string sClampValue {
            get {
                return ResourceManager.GetString("sClampValue", resourceCulture);
            }
        }

        internal static string sCorrelationFormat {
            get {
                return ResourceManager.GetString("sCorrelationFormat", resourceCulture);
            }
        }

        internal static string sCorrelationValue {
            get {
                return ResourceManager.GetString("sCorrelationValue", resourceCulture);
            }
        }

        internal static string sCosineFormat {
            get {
                return ResourceManager.GetString("sCosineFormat", resourceCulture);
            }
        }

        internal static string sCosineValue {
            get {
                return ResourceManager.GetString("sCosineValue", resourceCulture);
            }
        }

        internal static string sCovarianceFormat {
            get {
                return ResourceManager.GetString("sCovarianceFormat", resourceCulture);
            }
        }

        internal static string sCovarianceValue {
            get {
                return ResourceManager.GetString("sCovarianceValue", resourceCulture);
            }
        }

        internal static string sDegrees {
            get {
                return ResourceManager.GetString("sDegrees", resourceCulture);
            }
        }

        internal static string sDegreesToRadiansFormat {
            get {
                return ResourceManager.GetString("sDegreesToRadiansFormat", resourceCulture);
            }
        }

        internal static string sDegreesToRadiansValue {
            get {
                return ResourceManager.GetString("sDegreesToRadiansValue", resourceCulture);
            }
        }

        internal static string sDispersionFormat {
            get {
                return ResourceManager.GetString("sDispersionFormat", resourceCulture);
            }
        }

        internal static string sDispersionValue {
            get {
                return ResourceManager.GetString("sDispersionValue", resourceCulture);
            }
        }

        internal static string sDivideFormat {
            get {
                return ResourceManager.GetString("sDivideFormat", resourceCulture);
            }
        }

        internal static string sDivideValue {
            get {
                return ResourceManager.GetString("sDivideValue", resourceCulture);
            }
        }

        internal static string sElseSource {
            get {
                return ResourceManager.GetString("sElseSource", resourceCulture);
            }
        }

        internal static string sEqualFormat {
            get {
                return ResourceManager.GetString("sEqualFormat", resourceCulture);
            }
        }

        internal static string sEqualOperator {
            get {
                return ResourceManager.GetString("sEqualOperator", resourceCulture);
            }
        }

        /// <summary>
        /// Read by ExponentValue.TextFormat on every access.
        /// </summary>
        internal static string sExponentFormat {
            get {
                return ResourceManager.GetString("sExponentFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Read once, inside ExponentValue's static Instance initializer, as that plugin's caption.
        /// </summary>
        internal static string sExponentValue {
            get {
                return ResourceManager.GetString("sExponentValue", resourceCulture);
            }
        }

        internal static string sFactorialFormat {
            get {
                return ResourceManager.GetString("sFactorialFormat", resourceCulture);
            }
        }

        internal static string sFactorialValue {
            get {
                return ResourceManager.GetString("sFactorialValue", resourceCulture);
            }
        }

        internal static string sFloorFormat {
            get {
                return ResourceManager.GetString("sFloorFormat", resourceCulture);
            }
        }

        internal static string sFloorValue {
            get {
                return ResourceManager.GetString("sFloorValue", resourceCulture);
            }
        }

        internal static string sFractionFormat {
            get {
                return ResourceManager.GetString("sFractionFormat", resourceCulture);
            }
        }

        internal static string sFractionValue {
            get {
                return ResourceManager.GetString("sFractionValue", resourceCulture);
            }
        }

        internal static string sGreaterEqualFormat {
            get {
                return ResourceManager.GetString("sGreaterEqualFormat", resourceCulture);
            }
        }

        internal static string sGreaterEqualOperator {
            get {
                return ResourceManager.GetString("sGreaterEqualOperator", resourceCulture);
            }
        }

        internal static string sGreaterThanFormat {
            get {
                return ResourceManager.GetString("sGreaterThanFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicArccosineFormat {
            get {
                return ResourceManager.GetString("sHyperbolicArccosineFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicArccosineValue {
            get {
                return ResourceManager.GetString("sHyperbolicArccosineValue", resourceCulture);
            }
        }

        internal static string sHyperbolicArcsineFormat {
            get {
                return ResourceManager.GetString("sHyperbolicArcsineFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicArcsineValue {
            get {
                return ResourceManager.GetString("sHyperbolicArcsineValue", resourceCulture);
            }
        }

        internal static string sHyperbolicArctangentFormat {
            get {
                return ResourceManager.GetString("sHyperbolicArctangentFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicArctangentValue {
            get {
                return ResourceManager.GetString("sHyperbolicArctangentValue", resourceCulture);
            }
        }

        internal static string sHyperbolicCosineFormat {
            get {
                return ResourceManager.GetString("sHyperbolicCosineFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicCosineValue {
            get {
                return ResourceManager.GetString("sHyperbolicCosineValue", resourceCulture);
            }
        }

        /// <summary>
        /// Read by HyperbolicSineValue.TextFormat each time the format is requested.
        /// </summary>
        internal static string sHyperbolicSineFormat {
            get {
                return ResourceManager.GetString("sHyperbolicSineFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Evaluated in HyperbolicSineValue's static field initializer; if the lookup throws there,
        /// the exception surfaces as a TypeInitializationException from that class.
        /// </summary>
        internal static string sHyperbolicSineValue {
            get {
                return ResourceManager.GetString("sHyperbolicSineValue", resourceCulture);
            }
        }

        internal static string sHyperbolicTangentFormat {
            get {
                return ResourceManager.GetString("sHyperbolicTangentFormat", resourceCulture);
            }
        }

        internal static string sHyperbolicTangentValue {
            get {
                return ResourceManager.GetString("sHyperbolicTangentValue", resourceCulture);
            }
        }

        internal static string sHypotenuseFormat {
            get {
                return ResourceManager.GetString("sHypotenuseFormat", resourceCulture);
            }
        }

        internal static string sHypotenuseValue {
            get {
                return ResourceManager.GetString("sHypotenuseValue", resourceCulture);
            }
        }

        internal static string sIfCondition {
            get {
                return ResourceManager.GetString("sIfCondition", resourceCulture);
            }
        }

        internal static string sIfThenElseFormat {
            get {
                return ResourceManager.GetString("sIfThenElseFormat", resourceCulture);
            }
        }

        internal static string sInRangeFormat {
            get {
                return ResourceManager.GetString("sInRangeFormat", resourceCulture);
            }
        }

        internal static string sInRangeOperator {
            get {
                return ResourceManager.GetString("sInRangeOperator", resourceCulture);
            }
        }

        internal static string sIntegerFormat {
            get {
                return ResourceManager.GetString("sIntegerFormat", resourceCulture);
            }
        }

        internal static string sIntegerValue {
            get {
                return ResourceManager.GetString("sIntegerValue", resourceCulture);
            }
        }

        internal static string sIntercept {
            get {
                return ResourceManager.GetString("sIntercept", resourceCulture);
            }
        }

        internal static string sInverseFormat {
            get {
                return ResourceManager.GetString("sInverseFormat", resourceCulture);
            }
        }

        internal static string sInverseValue {
            get {
                return ResourceManager.GetString("sInverseValue", resourceCulture);
            }
        }

        internal static string sKurtosisFormat {
            get {
                return ResourceManager.GetString("sKurtosisFormat", resourceCulture);
            }
        }

        internal static string sKurtosisValue {
            get {
                return ResourceManager.GetString("sKurtosisValue", resourceCulture);
            }
        }

        internal static string sLessEqualFormat {
            get {
                return ResourceManager.GetString("sLessEqualFormat", resourceCulture);
            }
        }

        internal static string sLessEqualOperator {
            get {
                return ResourceManager.GetString("sLessEqualOperator", resourceCulture);
            }
        }

        internal static string sLessThanFormat {
            get {
                return ResourceManager.GetString("sLessThanFormat", resourceCulture);
            }
        }

        /// <summary>
        /// One of two separate format entries, header and footer, that sit beside a single
        /// sLinearRegressionValue caption; each is looked up independently.
        /// </summary>
        internal static string sLinearRegressionFooterFormat {
            get {
                return ResourceManager.GetString("sLinearRegressionFooterFormat", resourceCulture);
            }
        }

        internal static string sLinearRegressionHeaderFormat {
            get {
                return ResourceManager.GetString("sLinearRegressionHeaderFormat", resourceCulture);
            }
        }

        internal static string sLinearRegressionValue {
            get {
                return ResourceManager.GetString("sLinearRegressionValue", resourceCulture);
            }
        }

        internal static string sLog10Format {
            get {
                return ResourceManager.GetString("sLog10Format", resourceCulture);
            }
        }

        internal static string sLog10Value {
            get {
                return ResourceManager.GetString("sLog10Value", resourceCulture);
            }
        }

        internal static string sLogNFormat {
            get {
                return ResourceManager.GetString("sLogNFormat", resourceCulture);
            }
        }

        internal static string sLogNValue {
            get {
                return ResourceManager.GetString("sLogNValue", resourceCulture);
            }
        }

        internal static string sMaximumFormat {
            get {
                return ResourceManager.GetString("sMaximumFormat", resourceCulture);
            }
        }

        internal static string sMaximumValue {
            get {
                return ResourceManager.GetString("sMaximumValue", resourceCulture);
            }
        }

        internal static string sMeanDeviationFormat {
            get {
                return ResourceManager.GetString("sMeanDeviationFormat", resourceCulture);
            }
        }

        internal static string sMeanDeviationValue {
            get {
                return ResourceManager.GetString("sMeanDeviationValue", resourceCulture);
            }
        }

        internal static string sMedianFormat {
            get {
                return ResourceManager.GetString("sMedianFormat", resourceCulture);
            }
        }

        internal static string sMedianValue {
            get {
                return ResourceManager.GetString("sMedianValue", resourceCulture);
            }
        }

        internal static string sMidrangeFormat {
            get {
                return ResourceManager.GetString("sMidrangeFormat", resourceCulture);
            }
        }

        internal static string sMidrangeValue {
            get {
                return ResourceManager.GetString("sMidrangeValue", resourceCulture);
            }
        }

        internal static string sMinimumFormat {
            get {
                return ResourceManager.GetString("sMinimumFormat", resourceCulture);
            }
        }

        internal static string sMinimumValue {
            get {
                return ResourceManager.GetString("sMinimumValue", resourceCulture);
            }
        }

        internal static string sModFormat {
            get {
                return ResourceManager.GetString("sModFormat", resourceCulture);
            }
        }

        internal static string sModValue {
            get {
                return ResourceManager.GetString("sModValue", resourceCulture);
            }
        }

        internal static string sMultiplyFormat {
            get {
                return ResourceManager.GetString("sMultiplyFormat", resourceCulture);
            }
        }

        internal static string sMultiplyValue {
            get {
                return ResourceManager.GetString("sMultiplyValue", resourceCulture);
            }
        }

        /// <summary>
        /// Read by NegateValue.TextFormat on each access, so it tracks the current Culture.
        /// </summary>
        internal static string sNegateFormat {
            get {
                return ResourceManager.GetString("sNegateFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Captured once as the caption of NegateValue.Instance when that type is initialized.
        /// </summary>
        internal static string sNegateValue {
            get {
                return ResourceManager.GetString("sNegateValue", resourceCulture);
            }
        }

        internal static string sNotDefinedFormat {
            get {
                return ResourceManager.GetString("sNotDefinedFormat", resourceCulture);
            }
        }

        internal static string sNotEqualFormat {
            get {
                return ResourceManager.GetString("sNotEqualFormat", resourceCulture);
            }
        }

        internal static string sNotEqualOperator {
            get {
                return ResourceManager.GetString("sNotEqualOperator", resourceCulture);
            }
        }

        internal static string sNotFormat {
            get {
                return ResourceManager.GetString("sNotFormat", resourceCulture);
            }
        }

        internal static string sNotOperator {
            get {
                return ResourceManager.GetString("sNotOperator", resourceCulture);
            }
        }

        internal static string sOrFormat {
            get {
                return ResourceManager.GetString("sOrFormat", resourceCulture);
            }
        }

        internal static string sOrOperator {
            get {
                return ResourceManager.GetString("sOrOperator", resourceCulture);
            }
        }

        internal static string sOutOfRangeFormat {
            get {
                return ResourceManager.GetString("sOutOfRangeFormat", resourceCulture);
            }
        }

        internal static string sOutOfRangeOperator {
            get {
                return ResourceManager.GetString("sOutOfRangeOperator", resourceCulture);
            }
        }

        internal static string sPercentChangeFormat {
            get {
                return ResourceManager.GetString("sPercentChangeFormat", resourceCulture);
            }
        }

        internal static string sPiFormat {
            get {
                return ResourceManager.GetString("sPiFormat", resourceCulture);
            }
        }

        internal static string sPiValue {
            get {
                return ResourceManager.GetString("sPiValue", resourceCulture);
            }
        }

        internal static string sPlaces {
            get {
                return ResourceManager.GetString("sPlaces", resourceCulture);
            }
        }

        internal static string sPower {
            get {
                return ResourceManager.GetString("sPower", resourceCulture);
            }
        }

        internal static string sPowerFormat {
            get {
                return ResourceManager.GetString("sPowerFormat", resourceCulture);
            }
        }

        internal static string sPowerValue {
            get {
                return ResourceManager.GetString("sPowerValue", resourceCulture);
            }
        }

        internal static string sRadians {
            get {
                return ResourceManager.GetString("sRadians", resourceCulture);
            }
        }

        /// <summary>
        /// Read by RadiansToDegreesValue.TextFormat each time it is requested.
        /// </summary>
        internal static string sRadiansToDegreesFormat {
            get {
                return ResourceManager.GetString("sRadiansToDegreesFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Captured once, in RadiansToDegreesValue's static initializer, as its plugin caption.
        /// </summary>
        internal static string sRadiansToDegreesValue {
            get {
                return ResourceManager.GetString("sRadiansToDegreesValue", resourceCulture);
            }
        }

        internal static string sRoundFormat {
            get {
                return ResourceManager.GetString("sRoundFormat", resourceCulture);
            }
        }

        internal static string sRoundValue {
            get {
                return ResourceManager.GetString("sRoundValue", resourceCulture);
            }
        }

        internal static string sRSquaredFormat {
            get {
                return ResourceManager.GetString("sRSquaredFormat", resourceCulture);
            }
        }

        internal static string sRSquaredValue {
            get {
                return ResourceManager.GetString("sRSquaredValue", resourceCulture);
            }
        }

        internal static string sSideA {
            get {
                return ResourceManager.GetString("sSideA", resourceCulture);
            }
        }

        internal static string sSideB {
            get {
                return ResourceManager.GetString("sSideB", resourceCulture);
            }
        }

        internal static string sSignFormat {
            get {
                return ResourceManager.GetString("sSignFormat", resourceCulture);
            }
        }

        internal static string sSignValue {
            get {
                return ResourceManager.GetString("sSignValue", resourceCulture);
            }
        }

        internal static string sSineFormat {
            get {
                return ResourceManager.GetString("sSineFormat", resourceCulture);
            }
        }

        internal static string sSineValue {
            get {
                return ResourceManager.GetString("sSineValue", resourceCulture);
            }
        }

        internal static string sSkewnessFormat {
            get {
                return ResourceManager.GetString("sSkewnessFormat", resourceCulture);
            }
        }

        internal static string sSkewnessValue {
            get {
                return ResourceManager.GetString("sSkewnessValue", resourceCulture);
            }
        }

        internal static string sSlope {
            get {
                return ResourceManager.GetString("sSlope", resourceCulture);
            }
        }

        internal static string sSource {
            get {
                return ResourceManager.GetString("sSource", resourceCulture);
            }
        }

        internal static string sSquareFormat {
            get {
                return ResourceManager.GetString("sSquareFormat", resourceCulture);
            }
        }

        internal static string sSquareRootFormat {
            get {
                return ResourceManager.GetString("sSquareRootFormat", resourceCulture);
            }
        }

        internal static string sSquareRootValue {
            get {
                return ResourceManager.GetString("sSquareRootValue", resourceCulture);
            }
        }

        internal static string sSquareValue {
            get {
                return ResourceManager.GetString("sSquareValue", resourceCulture);
            }
        }

        internal static string sStandardDeviationFormat {
            get {
                return ResourceManager.GetString("sStandardDeviationFormat", resourceCulture);
            }
        }

        internal static string sStandardDeviationValue {
            get {
                return ResourceManager.GetString("sStandardDeviationValue", resourceCulture);
            }
        }

        internal static string sStandardErrorFormat {
            get {
                return ResourceManager.GetString("sStandardErrorFormat", resourceCulture);
            }
        }

        internal static string sStandardErrorValue {
            get {
                return ResourceManager.GetString("sStandardErrorValue", resourceCulture);
            }
        }

        /// <summary>
        /// Read by SubtractValue.TextFormat on every access.
        /// </summary>
        internal static string sSubtractFormat {
            get {
                return ResourceManager.GetString("sSubtractFormat", resourceCulture);
            }
        }

        /// <summary>
        /// Evaluated in SubtractValue's static field initializer; a missing resource table at that
        /// point surfaces as a type initialization failure of SubtractValue rather than here.
        /// </summary>
        internal static string sSubtractValue {
            get {
                return ResourceManager.GetString("sSubtractValue", resourceCulture);
            }
        }

        internal static string sTangentFormat {
            get {
                return ResourceManager.GetString("sTangentFormat", resourceCulture);
            }
        }

        internal static string sTangentValue {
            get {
                return ResourceManager.GetString("sTangentValue", resourceCulture);
            }
        }

        internal static string sThenSource {
            get {
                return ResourceManager.GetString("sThenSource", resourceCulture);
            }
        }

        internal static string sValue {
            get {
                return ResourceManager.GetString("sValue", resourceCulture);
            }
        }

        internal static string sVarianceFormat {
            get {
                return ResourceManager.GetString("sVarianceFormat", resourceCulture);
            }
        }

        internal static string sVarianceValue {
            get {
                return ResourceManager.GetString("sVarianceValue", resourceCulture);
            }
        }

        internal static string sX {
            get {
                return ResourceManager.GetString("sX", resourceCulture);
            }
        }

        internal static string sXorFormat {
            get {
                return ResourceManager.GetString("sXorFormat", resourceCulture);
            }
        }

        internal static string sXorOperator {
            get {
                return ResourceManager.GetString("sXorOperator", resourceCulture);
            }
        }

        internal static string sY {
            get {
                return ResourceManager.GetString("sY", resourceCulture);
            }
        }
    }
}
