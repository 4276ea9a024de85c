namespace A {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class OM {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OM() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStringTable.GetString(5300), typeof(OM).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject(ResourceStringTable.GetString(5500), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LinkedTo {
            get {
                object obj = ResourceManager.GetObject(ResourceStringTable.GetString(5509), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject(ResourceStringTable.GetString(5526), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string sASCIIProvider {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5537), resourceCulture);
            }
        }
        
        internal static string sActiveLink {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5566), resourceCulture);
            }
        }
        
        internal static string sAddTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5589), resourceCulture);
            }
        }
        
        internal static string sAlignmentCenter {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5624), resourceCulture);
            }
        }
        
        internal static string sAlignmentLeft {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5657), resourceCulture);
            }
        }
        
        internal static string sAlignmentRight {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5686), resourceCulture);
            }
        }
        
        internal static string sAllowCellLinking {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5717), resourceCulture);
            }
        }
        
        internal static string sAllowDataLinking {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5752), resourceCulture);
            }
        }
        
        internal static string sApril {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5787), resourceCulture);
            }
        }
        
        internal static string sAreaFillOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5800), resourceCulture);
            }
        }
        
        internal static string sAugust {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5833), resourceCulture);
            }
        }
        
        internal static string sAxisType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5848), resourceCulture);
            }
        }
        
        internal static string sBarOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5867), resourceCulture);
            }
        }
        
        internal static string sBarScale {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5890), resourceCulture);
            }
        }
        
        internal static string sCandlestickOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5909), resourceCulture);
            }
        }
        
        internal static string sChartCell {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5948), resourceCulture);
            }
        }
        
        internal static string sChartFill {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5969), resourceCulture);
            }
        }
        
        internal static string sChartLine {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(5990), resourceCulture);
            }
        }
        
        internal static string sChartPanelOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6011), resourceCulture);
            }
        }
        
        internal static string sChartPoint {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6048), resourceCulture);
            }
        }
        
        internal static string sClose {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6071), resourceCulture);
            }
        }
        
        internal static string sCloseTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6084), resourceCulture);
            }
        }
        
        internal static string sColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6123), resourceCulture);
            }
        }
        
        internal static string sConditionFillOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6136), resourceCulture);
            }
        }
        
        internal static string sConditionOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6179), resourceCulture);
            }
        }
        
        internal static string sConditionScreenItem {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6214), resourceCulture);
            }
        }
        
        internal static string sConditionSignalItem {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6255), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusConnected {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6296), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusConnecting {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6349), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusDisconnected {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6404), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusDisconnecting {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6463), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6524), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusNotConnected {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6569), resourceCulture);
            }
        }
        
        internal static string sConnectionStatusReconnecting {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6628), resourceCulture);
            }
        }
        
        internal static string sCursorLabelBack {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6687), resourceCulture);
            }
        }
        
        internal static string sCursorLabelBackColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6720), resourceCulture);
            }
        }
        
        internal static string sCursorLabelText {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6763), resourceCulture);
            }
        }
        
        internal static string sCursorLabelTextColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6796), resourceCulture);
            }
        }
        
        internal static string sCustomColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6839), resourceCulture);
            }
        }
        
        internal static string sDataSource {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6864), resourceCulture);
            }
        }
        
        internal static string sDateConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6887), resourceCulture);
            }
        }
        
        internal static string sDateTime {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6914), resourceCulture);
            }
        }
        
        internal static string sDateTimeConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6933), resourceCulture);
            }
        }
        
        internal static string sDayOfWeekConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(6968), resourceCulture);
            }
        }
        
        internal static string sDaysSuffix {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7005), resourceCulture);
            }
        }
        
        internal static string sDecember {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7028), resourceCulture);
            }
        }
        
        internal static string sDefaultColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7047), resourceCulture);
            }
        }
        
        internal static string sDefaultLink {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7074), resourceCulture);
            }
        }
        
        internal static string sDirection {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7099), resourceCulture);
            }
        }
        
        internal static string sDoubleBins {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7120), resourceCulture);
            }
        }
        
        internal static string sEnabled {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7143), resourceCulture);
            }
        }
        
        internal static string sErrorAborted {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7160), resourceCulture);
            }
        }
        
        internal static string sErrorAccountNotAllowed {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7187), resourceCulture);
            }
        }
        
        internal static string sErrorBarDataOutOfOrder {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7234), resourceCulture);
            }
        }
        
        internal static string sErrorCantCopy {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7281), resourceCulture);
            }
        }
        
        internal static string sErrorCantEvaluate {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7310), resourceCulture);
            }
        }
        
        internal static string sErrorCantPaste {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7347), resourceCulture);
            }
        }
        
        internal static string sErrorCircularReference {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7378), resourceCulture);
            }
        }
        
        internal static string sErrorDataNotAvailable {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7425), resourceCulture);
            }
        }
        
        internal static string sErrorFieldFormat {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7470), resourceCulture);
            }
        }
        
        internal static string sErrorFileAccessDenied {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7505), resourceCulture);
            }
        }
        
        internal static string sErrorFileBadPath {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7550), resourceCulture);
            }
        }
        
        internal static string sErrorFileBadSeek {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7585), resourceCulture);
            }
        }
        
        internal static string sErrorFileDirFull {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7620), resourceCulture);
            }
        }
        
        internal static string sErrorFileDiskFull {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7655), resourceCulture);
            }
        }
        
        internal static string sErrorFileEndOf {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7692), resourceCulture);
            }
        }
        
        internal static string sErrorFileFormat {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7723), resourceCulture);
            }
        }
        
        internal static string sErrorFileGeneric {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7756), resourceCulture);
            }
        }
        
        internal static string sErrorFileHardIO {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7791), resourceCulture);
            }
        }
        
        internal static string sErrorFileInvalid {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7824), resourceCulture);
            }
        }
        
        internal static string sErrorFileLockViolation {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7859), resourceCulture);
            }
        }
        
        internal static string sErrorFileNotFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7906), resourceCulture);
            }
        }
        
        internal static string sErrorFileOpen {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7943), resourceCulture);
            }
        }
        
        internal static string sErrorFileRead {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(7972), resourceCulture);
            }
        }
        
        internal static string sErrorFileRemoveDir {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8001), resourceCulture);
            }
        }
        
        internal static string sErrorFileShareViolation {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8040), resourceCulture);
            }
        }
        
        internal static string sErrorFileTooManyOpen {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8089), resourceCulture);
            }
        }
        
        internal static string sErrorGeneric {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8132), resourceCulture);
            }
        }
        
        internal static string sErrorInsufficientFunds {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8159), resourceCulture);
            }
        }
        
        internal static string sErrorIntervalNotAvailable {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8206), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidBarDate {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8259), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidCellLink {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8300), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidDataLink {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8343), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidIndex {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8386), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidLogin {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8423), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidObject {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8460), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidOperation {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8499), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidOrder {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8544), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidParameter {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8581), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidPlugin {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8626), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidPluginItem {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8665), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidPosition {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8712), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidProperty {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8755), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidString {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8798), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8837), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidValue {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8872), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidValueLength {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8909), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidVersion {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8958), resourceCulture);
            }
        }
        
        internal static string sErrorLibraryFunctionNotFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(8999), resourceCulture);
            }
        }
        
        internal static string sErrorLibraryNotFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9058), resourceCulture);
            }
        }
        
        internal static string sErrorLockTimeout {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9101), resourceCulture);
            }
        }
        
        internal static string sErrorMissingAccount {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9136), resourceCulture);
            }
        }
        
        internal static string sErrorMissingMarket {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9177), resourceCulture);
            }
        }
        
        internal static string sErrorMissingOrder {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9216), resourceCulture);
            }
        }
        
        internal static string sErrorMissingPortfolio {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9253), resourceCulture);
            }
        }
        
        internal static string sErrorMissingPosition {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9298), resourceCulture);
            }
        }
        
        internal static string sErrorMissingTrade {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9341), resourceCulture);
            }
        }
        
        internal static string sErrorNameNotUnique {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9378), resourceCulture);
            }
        }
        
        internal static string sErrorNameReserved {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9417), resourceCulture);
            }
        }
        
        internal static string sErrorNoPluginsFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9454), resourceCulture);
            }
        }
        
        internal static string sErrorNoWindowsDirectory {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9495), resourceCulture);
            }
        }
        
        internal static string sErrorNone {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9544), resourceCulture);
            }
        }
        
        internal static string sErrorNotSupported {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9565), resourceCulture);
            }
        }
        
        internal static string sErrorObjectInit {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9602), resourceCulture);
            }
        }
        
        internal static string sErrorParameterRange {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9635), resourceCulture);
            }
        }
        
        internal static string sErrorPluginNotFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9676), resourceCulture);
            }
        }
        
        internal static string sErrorPropertyRange {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9717), resourceCulture);
            }
        }
        
        internal static string sErrorProviderConnect {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9756), resourceCulture);
            }
        }
        
        internal static string sErrorReadOnlyProperty {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9799), resourceCulture);
            }
        }
        
        internal static string sErrorSymbolDataNotAvailable {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9844), resourceCulture);
            }
        }
        
        internal static string sErrorTradeNotAllowed {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9901), resourceCulture);
            }
        }
        
        internal static string sErrorUnknown {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9944), resourceCulture);
            }
        }
        
        internal static string sErrorUnknownFormat {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(9971), resourceCulture);
            }
        }
        
        internal static string sErrorArgumentError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23000), resourceCulture);
            }
        }
        
        internal static string sErrorBOF {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23080), resourceCulture);
            }
        }
        
        internal static string sErrorDataOverrun {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23160), resourceCulture);
            }
        }
        
        internal static string sErrorDisabled {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23240), resourceCulture);
            }
        }
        
        internal static string sErrorInternalError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23320), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidFileFormat {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23400), resourceCulture);
            }
        }
        
        internal static string sErrorNotImplemented {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23480), resourceCulture);
            }
        }
        
        internal static string sErrorOutOfRange {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23560), resourceCulture);
            }
        }
        
        internal static string sErrorParseError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23640), resourceCulture);
            }
        }
        
        internal static string sErrorRootTypeMismatch {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23720), resourceCulture);
            }
        }
        
        internal static string sErrorTableColumnsNotImplemented {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23800), resourceCulture);
            }
        }
        
        internal static string sErrorTypeNotCreated {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23880), resourceCulture);
            }
        }
        
        internal static string sErrorUnknownError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(23960), resourceCulture);
            }
        }
        
        internal static string sErrorUnsupportedType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24040), resourceCulture);
            }
        }
        
        internal static string sErrorBadArgument {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24200), resourceCulture);
            }
        }
        
        internal static string sErrorBadEnum {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24280), resourceCulture);
            }
        }
        
        internal static string sErrorBadStreaming {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24360), resourceCulture);
            }
        }
        
        internal static string sErrorBarTime1 {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24440), resourceCulture);
            }
        }
        
        internal static string sErrorCannotSetTitleProperty {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24520), resourceCulture);
            }
        }
        
        internal static string sErrorChartNotInitialized {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24600), resourceCulture);
            }
        }
        
        internal static string sErrorFactory {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24680), resourceCulture);
            }
        }
        
        internal static string sErrorIndexedObjectNotFound {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24760), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidArchive {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24840), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidPropertyType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(24920), resourceCulture);
            }
        }
        
        internal static string sErrorInvalidPropertyValue {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25000), resourceCulture);
            }
        }
        
        internal static string sErrorNoThreadData {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25080), resourceCulture);
            }
        }
        
        internal static string sErrorSideNotSupport {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25160), resourceCulture);
            }
        }
        
        internal static string sErrorUndo {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25240), resourceCulture);
            }
        }
        
        internal static string sErrorUnexpectedCondition {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25320), resourceCulture);
            }
        }
        
        internal static string sErrorValidationError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25400), resourceCulture);
            }
        }
        
        internal static string sErrorX {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25480), resourceCulture);
            }
        }
        
        internal static string sErrorCellHasNoContainerInfo {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25560), resourceCulture);
            }
        }
        
        internal static string sErrorCellSizeTypeError {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25640), resourceCulture);
            }
        }
        
        internal static string sErrorCellTableObjectStructure {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25720), resourceCulture);
            }
        }
        
        internal static string sErrorHierarchyException {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25800), resourceCulture);
            }
        }
        
        internal static string sErrorNullPointerException {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25880), resourceCulture);
            }
        }
        
        internal static string sErrorFont {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(25960), resourceCulture);
            }
        }
        
        internal static string sErrorUnknownProperty {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10010), resourceCulture);
            }
        }
        
        internal static string sEvaluationValue {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10053), resourceCulture);
            }
        }
        
        internal static string sEventBasedStrategy {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10086), resourceCulture);
            }
        }
        
        internal static string sFIFOTradeSignalManager {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10125), resourceCulture);
            }
        }
        
        internal static string sFebruary {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10172), resourceCulture);
            }
        }
        
        internal static string sFontScale {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10191), resourceCulture);
            }
        }
        
        internal static string sFri {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10212), resourceCulture);
            }
        }
        
        internal static string sFriday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10221), resourceCulture);
            }
        }
        
        internal static string sGreaterThanOperator {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10236), resourceCulture);
            }
        }
        
        internal static string sGrid {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10277), resourceCulture);
            }
        }
        
        internal static string sGridColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10288), resourceCulture);
            }
        }
        
        internal static string sHeightType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10309), resourceCulture);
            }
        }
        
        internal static string sHidden {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10332), resourceCulture);
            }
        }
        
        internal static string sHigh {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10347), resourceCulture);
            }
        }
        
        internal static string sHistogramOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10358), resourceCulture);
            }
        }
        
        internal static string sHoursSuffix {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10393), resourceCulture);
            }
        }
        
        internal static string sIfThenElseOperator {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10418), resourceCulture);
            }
        }
        
        internal static string sIfThenElseTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10457), resourceCulture);
            }
        }
        
        internal static string sInterval {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10506), resourceCulture);
            }
        }
        
        internal static string sJanuary {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10525), resourceCulture);
            }
        }
        
        internal static string sJuly {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10542), resourceCulture);
            }
        }
        
        internal static string sJune {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10553), resourceCulture);
            }
        }
        
        internal static string sLessThanOperator {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10564), resourceCulture);
            }
        }
        
        internal static string sLimitMaximumPixels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10599), resourceCulture);
            }
        }
        
        internal static string sLimitMinimumPixels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10638), resourceCulture);
            }
        }
        
        internal static string sLineOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10677), resourceCulture);
            }
        }
        
        internal static string sLinkCellAsColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10702), resourceCulture);
            }
        }
        
        internal static string sLinkCellAsName {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10735), resourceCulture);
            }
        }
        
        internal static string sLinkDataAsColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10766), resourceCulture);
            }
        }
        
        internal static string sLinkDataAsName {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10799), resourceCulture);
            }
        }
        
        internal static string sLocalTime {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10830), resourceCulture);
            }
        }
        
        internal static string sLow {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10851), resourceCulture);
            }
        }
        
        internal static string sManualStrategy {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10860), resourceCulture);
            }
        }
        
        internal static string sMarch {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10891), resourceCulture);
            }
        }
        
        internal static string sMarketSessionConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10904), resourceCulture);
            }
        }
        
        internal static string sMarketSessionTime {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10949), resourceCulture);
            }
        }
        
        internal static string sMaximumBars {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(10986), resourceCulture);
            }
        }
        
        internal static string sMaximumPixels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11011), resourceCulture);
            }
        }
        
        internal static string sMay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11040), resourceCulture);
            }
        }
        
        internal static string sMidpointGradient {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11049), resourceCulture);
            }
        }
        
        internal static string sMinimumPixels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11084), resourceCulture);
            }
        }
        
        internal static string sMinutesSuffix {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11113), resourceCulture);
            }
        }
        
        internal static string sMon {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11142), resourceCulture);
            }
        }
        
        internal static string sMonday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11151), resourceCulture);
            }
        }
        
        internal static string sMonthConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11166), resourceCulture);
            }
        }
        
        internal static string sNoObject {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11195), resourceCulture);
            }
        }
        
        internal static string sNoSource {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11214), resourceCulture);
            }
        }
        
        internal static string sNoTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11233), resourceCulture);
            }
        }
        
        internal static string sNotDefined {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11266), resourceCulture);
            }
        }
        
        internal static string sNovember {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11289), resourceCulture);
            }
        }
        
        internal static string sNumber {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11308), resourceCulture);
            }
        }
        
        internal static string sObjectCut {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11323), resourceCulture);
            }
        }
        
        internal static string sObjectDelete {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11344), resourceCulture);
            }
        }
        
        internal static string sObjectDisable {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11371), resourceCulture);
            }
        }
        
        internal static string sObjectEditor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11400), resourceCulture);
            }
        }
        
        internal static string sObjectEnable {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11427), resourceCulture);
            }
        }
        
        internal static string sObjectInsert {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11454), resourceCulture);
            }
        }
        
        internal static string sObjectManagerCell {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11481), resourceCulture);
            }
        }
        
        internal static string sObjectMoveDown {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11518), resourceCulture);
            }
        }
        
        internal static string sObjectMoveUp {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11549), resourceCulture);
            }
        }
        
        internal static string sObjectPaste {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11576), resourceCulture);
            }
        }
        
        internal static string sOctober {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11601), resourceCulture);
            }
        }
        
        internal static string sOpen {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11618), resourceCulture);
            }
        }
        
        internal static string sOpenTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11629), resourceCulture);
            }
        }
        
        internal static string sOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11666), resourceCulture);
            }
        }
        
        internal static string sPercentChange {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11683), resourceCulture);
            }
        }
        
        internal static string sPixels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11712), resourceCulture);
            }
        }
        
        internal static string sPluginList {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11727), resourceCulture);
            }
        }
        
        internal static string sPointLineOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11750), resourceCulture);
            }
        }
        
        internal static string sPositionSize {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11785), resourceCulture);
            }
        }
        
        internal static string sQuoteAsk {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11812), resourceCulture);
            }
        }
        
        internal static string sQuoteBid {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11831), resourceCulture);
            }
        }
        
        internal static string sQuoteNetPercent {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11850), resourceCulture);
            }
        }
        
        internal static string sQuoteTrade {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11883), resourceCulture);
            }
        }
        
        internal static string sRangeFillOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11906), resourceCulture);
            }
        }
        
        internal static string sRangeMaximum {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11941), resourceCulture);
            }
        }
        
        internal static string sRangeMinimum {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11968), resourceCulture);
            }
        }
        
        internal static string sRangeType {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(11995), resourceCulture);
            }
        }
        
        internal static string sReduceTradingAction {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12016), resourceCulture);
            }
        }
        
        internal static string sSat {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12057), resourceCulture);
            }
        }
        
        internal static string sSaturday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12066), resourceCulture);
            }
        }
        
        internal static string sSecondsSuffix {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12085), resourceCulture);
            }
        }
        
        internal static string sSeptember {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12114), resourceCulture);
            }
        }
        
        internal static string sSessionAfter {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12135), resourceCulture);
            }
        }
        
        internal static string sSessionBefore {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12162), resourceCulture);
            }
        }
        
        internal static string sSessionBreaks {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12191), resourceCulture);
            }
        }
        
        internal static string sSessionBreaksColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12220), resourceCulture);
            }
        }
        
        internal static string sSessionClosed {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12259), resourceCulture);
            }
        }
        
        internal static string sSessionRegular {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12288), resourceCulture);
            }
        }
        
        internal static string sShowAboveLevel {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12319), resourceCulture);
            }
        }
        
        internal static string sShowAtLevel {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12350), resourceCulture);
            }
        }
        
        internal static string sShowBelowLevel {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12375), resourceCulture);
            }
        }
        
        internal static string sShowCrosshairs {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12406), resourceCulture);
            }
        }
        
        internal static string sShowCursorLabel {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12437), resourceCulture);
            }
        }
        
        internal static string sShowGrid {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12470), resourceCulture);
            }
        }
        
        internal static string sShowInTracker {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12489), resourceCulture);
            }
        }
        
        internal static string sShowInValueStack {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12518), resourceCulture);
            }
        }
        
        internal static string sShowSessionBreaks {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12553), resourceCulture);
            }
        }
        
        internal static string sShowTicker {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12590), resourceCulture);
            }
        }
        
        internal static string sShowTimeArea {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12613), resourceCulture);
            }
        }
        
        internal static string sShowValueAreaOnLeft {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12640), resourceCulture);
            }
        }
        
        internal static string sShowValueAreaOnRight {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12681), resourceCulture);
            }
        }
        
        internal static string sShowValueLabels {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12724), resourceCulture);
            }
        }
        
        internal static string sSimulatedAccount {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12757), resourceCulture);
            }
        }
        
        internal static string sSingleAccountStrategyPortfolio {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12792), resourceCulture);
            }
        }
        
        internal static string sSingleOrderExecutionPlan {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12855), resourceCulture);
            }
        }
        
        internal static string sStochastic {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12906), resourceCulture);
            }
        }
        
        internal static string sSun {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12929), resourceCulture);
            }
        }
        
        internal static string sSunday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12938), resourceCulture);
            }
        }
        
        internal static string sSymbol {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12953), resourceCulture);
            }
        }
        
        internal static string sTextOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12968), resourceCulture);
            }
        }
        
        internal static string sThresholdFillOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(12993), resourceCulture);
            }
        }
        
        internal static string sThu {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13036), resourceCulture);
            }
        }
        
        internal static string sThursday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13045), resourceCulture);
            }
        }
        
        internal static string sTickerBack {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13064), resourceCulture);
            }
        }
        
        internal static string sTickerBackColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13087), resourceCulture);
            }
        }
        
        internal static string sTickerText {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13120), resourceCulture);
            }
        }
        
        internal static string sTickerTextColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13143), resourceCulture);
            }
        }
        
        internal static string sTimeAreaBack {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13176), resourceCulture);
            }
        }
        
        internal static string sTimeAreaBackColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13203), resourceCulture);
            }
        }
        
        internal static string sTimeAreaLines {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13240), resourceCulture);
            }
        }
        
        internal static string sTimeAreaLinesColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13269), resourceCulture);
            }
        }
        
        internal static string sTimeAreaText {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13308), resourceCulture);
            }
        }
        
        internal static string sTimeAreaTextColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13335), resourceCulture);
            }
        }
        
        internal static string sTimeConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13372), resourceCulture);
            }
        }
        
        internal static string sTimeSpanConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13399), resourceCulture);
            }
        }
        
        internal static string sTradeManagerCell {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13434), resourceCulture);
            }
        }
        
        internal static string sTrueFalseConstant {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13469), resourceCulture);
            }
        }
        
        internal static string sTue {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13506), resourceCulture);
            }
        }
        
        internal static string sTuesday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13515), resourceCulture);
            }
        }
        
        internal static string sTypingMenuText {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13532), resourceCulture);
            }
        }
        
        internal static string sUnitsDaily {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13563), resourceCulture);
            }
        }
        
        internal static string sUnitsDays {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13586), resourceCulture);
            }
        }
        
        internal static string sUnitsMinute {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13607), resourceCulture);
            }
        }
        
        internal static string sUnitsMinutes {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13632), resourceCulture);
            }
        }
        
        internal static string sUnitsMonthly {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13659), resourceCulture);
            }
        }
        
        internal static string sUnitsMonths {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13686), resourceCulture);
            }
        }
        
        internal static string sUnitsQuarterly {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13711), resourceCulture);
            }
        }
        
        internal static string sUnitsQuarters {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13742), resourceCulture);
            }
        }
        
        internal static string sUnitsSecond {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13771), resourceCulture);
            }
        }
        
        internal static string sUnitsSeconds {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13796), resourceCulture);
            }
        }
        
        internal static string sUnitsWeekly {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13823), resourceCulture);
            }
        }
        
        internal static string sUnitsWeeks {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13848), resourceCulture);
            }
        }
        
        internal static string sUnitsYearly {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13871), resourceCulture);
            }
        }
        
        internal static string sUnitsYears {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13896), resourceCulture);
            }
        }
        
        internal static string sUnknownSymbol {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13919), resourceCulture);
            }
        }
        
        internal static string sUnnamed {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13948), resourceCulture);
            }
        }
        
        internal static string sValueAreaBack {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13965), resourceCulture);
            }
        }
        
        internal static string sValueAreaBackColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(13994), resourceCulture);
            }
        }
        
        internal static string sValueAreaLines {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14033), resourceCulture);
            }
        }
        
        internal static string sValueAreaLinesColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14064), resourceCulture);
            }
        }
        
        internal static string sValueAreaText {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14105), resourceCulture);
            }
        }
        
        internal static string sValueAreaTextColor {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14134), resourceCulture);
            }
        }
        
        internal static string sValueGaugeOverlay {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14173), resourceCulture);
            }
        }
        
        internal static string sVolume {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14210), resourceCulture);
            }
        }
        
        internal static string sWed {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14225), resourceCulture);
            }
        }
        
        internal static string sWednesday {
            get {
                return ResourceManager.GetString(ResourceStringTable.GetString(14234), resourceCulture);
            }
        }
    }
}
