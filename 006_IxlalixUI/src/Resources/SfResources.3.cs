/*
 * Supplies display text for a PDF viewer and a pivot view as read-only static string properties of
 * SfResources. Each getter passes a fixed integer to StringTable.Get and uses the result as the
 * resource name for ResourceManager.GetString, with the class-wide resourceCulture as the culture.
 * Nothing is cached, so every read repeats both calls and reflects whatever resourceCulture holds
 * at that moment. The getters share only ResourceManager and resourceCulture, write no state, and
 * can be read in any order.
 */
namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        /// <summary>
        /// The PdfViewer_ properties run from here through PdfViewer_ZoomRatioCombo, and every one
        /// has this same two-call shape. A new entry copies one getter and changes only the
        /// property name and the integer literal.
        /// </summary>
        public static string PdfViewer_TextSearch {
            get {
                // Reading PdfViewer_TextSearch first evaluates StringTable.Get(-874579471), and
                // only that result reaches ResourceManager.GetString. The literal, not the
                // property name, decides which resource comes back, so renaming the property
                // leaves the lookup unchanged while editing the number changes it.
                return ResourceManager.GetString(StringTable.Get( -874579471), resourceCulture);
            }
        }
        
        public static string PdfViewer_TextSelection {
            get {
                // The lookup happens on every read, and nothing is stored in a field here. A
                // caller that keeps the returned string in a local keeps the text for the culture
                // that was in effect when it read it, not the current one.
                return ResourceManager.GetString(StringTable.Get( -874579500), resourceCulture);
            }
        }

        /// <summary>
        /// No setter is declared, so callers can only read this value. To change the text shown,
        /// change the resource data or the literal passed to StringTable.Get.
        /// </summary>
        public static string PdfViewer_Thickness {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579526), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_ThicknessSlider passes -874579556 and PdfViewer_Thickness passes -874579526.
        /// Because the keys differ, each property can carry its own text even though one name
        /// contains the other.
        /// </summary>
        public static string PdfViewer_ThicknessSlider {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579556), resourceCulture);
            }
        }
        
        public static string PdfViewer_TimesNewRoman {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579588), resourceCulture);
            }
        }
        
        public static string PdfViewer_Tooltip {
            get {
                // The getter passes GetString's result straight back with no fallback text and no
                // null check. Any handling of a resource that cannot be found is left to the
                // caller.
                return ResourceManager.GetString(StringTable.Get( -874579614), resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the property is static, it runs without an instance. Concurrent reads each make
        /// their own pair of calls, since nothing in this getter writes shared state.
        /// </summary>
        public static string PdfViewer_Type_Signature {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579638), resourceCulture);
            }
        }
        
        /// <summary>
        /// PdfViewer_Underline (-874579671), PdfViewer_UnderlineContext (-874579693),
        /// PdfViewer_UnderlineIconMenuItem (-874579732) and PdfViewer_Underlines (-874579766) each
        /// use their own literal. Swapping one property for a similarly named one therefore returns
        /// different text.
        /// </summary>
        public static string PdfViewer_Underline {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579671), resourceCulture);
            }
        }
        
        public static string PdfViewer_UnderlineContext {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579693), resourceCulture);
            }
        }

        public static string PdfViewer_UnderlineIconMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579732), resourceCulture);
            }
        }
        
        public static string PdfViewer_Underlines {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579766), resourceCulture);
            }
        }
        
        public static string PdfViewer_Undo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579795), resourceCulture);
            }
        }
        
        /// <summary>
        /// The name keeps the capital S in UnSupported. C# member names are case sensitive, so
        /// every caller must spell it exactly this way.
        /// </summary>
        public static string PdfViewer_UnSupportedDialogContent {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579814), resourceCulture);
            }
        }
        
        public static string PdfViewer_Up {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579853), resourceCulture);
            }
        }
        
        public static string PdfViewer_Upload_Signature {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579874), resourceCulture);
            }
        }

        /// <summary>
        /// Tracing one read: PdfViewer_UseOverlayText sends -874579905 to StringTable.Get, then
        /// passes that string and resourceCulture to ResourceManager.GetString, whose result is
        /// returned as is.
        /// </summary>
        public static string PdfViewer_UseOverlayText {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579905), resourceCulture);
            }
        }
        
        public static string PdfViewer_Value {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579938), resourceCulture);
            }
        }
        
        public static string PdfViewer_Visibility {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579964), resourceCulture);
            }
        }
        
        /// <summary>
        /// This literal, -874578961, is higher than the -874579964 used by PdfViewer_Visibility
        /// just above it. The keys do not rise or fall with the order of the file, so a new
        /// property's key cannot be worked out from its neighbours.
        /// </summary>
        public static string PdfViewer_Visible {
            get {
                return ResourceManager.GetString(StringTable.Get( -874578961), resourceCulture);
            }
        }
        
        /// <summary>
        /// PdfViewer_VisibleNotPrintable has its own key, -874578985, separate from
        /// PdfViewer_Visible's -874578961. Combined text comes from one resource, not from joining
        /// two.
        /// </summary>
        public static string PdfViewer_VisibleNotPrintable {
            get {
                return ResourceManager.GetString(StringTable.Get( -874578985), resourceCulture);
            }
        }
        
        public static string PdfViewer_Void {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579021), resourceCulture);
            }
        }
        
        /// <summary>
        /// PdfViewer_VoidBusinessStampMenuItem (-874579048) and PdfViewer_Void (-874579021) are
        /// separate lookups. The same holds for PdfViewer_WitnessStampMenuItem and
        /// PdfViewer_Witness below.
        /// </summary>
        public static string PdfViewer_VoidBusinessStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579048), resourceCulture);
            }
        }
        
        public static string PdfViewer_VolumeMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579086), resourceCulture);
            }
        }
        
        public static string PdfViewer_Witness {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579119), resourceCulture);
            }
        }

        public static string PdfViewer_WitnessStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579143), resourceCulture);
            }
        }
        
        public static string PdfViewer_Zoom {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579178), resourceCulture);
            }
        }
        
        /// <summary>
        /// PdfViewer_ZoomIn passes -874579197 and PdfViewer_ZoomInText passes -874579222.
        /// PdfViewer_ZoomOut and PdfViewer_ZoomOutText likewise differ (-874579251 and -874579275),
        /// so the plain and Text variants can hold different strings.
        /// </summary>
        public static string PdfViewer_ZoomIn {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579197), resourceCulture);
            }
        }
        
        public static string PdfViewer_ZoomInText {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579222), resourceCulture);
            }
        }
        
        public static string PdfViewer_ZoomOut {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579251), resourceCulture);
            }
        }
        
        public static string PdfViewer_ZoomOutText {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579275), resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last PdfViewer_ property. Nothing in this class ties the PdfViewer_ and
        /// PivotView_ groups together beyond the shared ResourceManager and resourceCulture.
        /// </summary>
        public static string PdfViewer_ZoomRatioCombo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579303), resourceCulture);
            }
        }
        
        /// <summary>
        /// The PivotView_ properties start here and run to the end of the class. They read the same
        /// resourceCulture as the PdfViewer_ ones, so a single change to it affects both groups on
        /// their next read.
        /// </summary>
        public static string PivotView_Add {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579336), resourceCulture);
            }
        }
        
        /// <summary>
        /// Tracing PivotView_AddCondition: StringTable.Get(-874579356) supplies the name, and
        /// ResourceManager.GetString resolves it for resourceCulture.
        /// </summary>
        public static string PivotView_AddCondition {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579356), resourceCulture);
            }
        }
        
        public static string PivotView_AddFieldMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579383), resourceCulture);
            }
        }
        
        public static string PivotView_AddToColumn {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579415), resourceCulture);
            }
        }
        
        public static string PivotView_AddToFilter {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579443), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_AddToColumn, PivotView_AddToFilter, PivotView_AddToRow and
        /// PivotView_AddToValue each pass a different literal. Code that picks one of them by an
        /// axis must select the property itself, because nothing here maps an axis to a key.
        /// </summary>
        public static string PivotView_AddToRow {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580495), resourceCulture);
            }
        }
        
        public static string PivotView_AddToValue {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580518), resourceCulture);
            }
        }
        
        public static string PivotView_After {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580547), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_AfterOrEqualTo (-874580565) is a separate resource from PivotView_After
        /// (-874580547). The same holds for PivotView_BeforeOrEqualTo and PivotView_Before further
        /// down.
        /// </summary>
        public static string PivotView_AfterOrEqualTo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580565), resourceCulture);
            }
        }
        
        public static string PivotView_Aggregate {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580598), resourceCulture);
            }
        }
        
        public static string PivotView_Alert {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580628), resourceCulture);
            }
        }
        
        public static string PivotView_All {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580646), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_All, PivotView_AllFields and PivotView_AllValues pass -874580646, -874580666
        /// and -874580696. These are three separate lookups despite the shared prefix.
        /// </summary>
        public static string PivotView_AllFields {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580666), resourceCulture);
            }
        }
        
        public static string PivotView_AllValues {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580696), resourceCulture);
            }
        }
        
        public static string PivotView_And {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580718), resourceCulture);
            }
        }
        
        public static string PivotView_Apply {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580738), resourceCulture);
            }
        }
        
        public static string PivotView_ApplyToGrandTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580764), resourceCulture);
            }
        }
        
        public static string PivotView_Area {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580794), resourceCulture);
            }
        }
        
        public static string PivotView_Ascending {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580813), resourceCulture);
            }
        }
        
        public static string PivotView_Auto {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580843), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_Avg, like the other getters here, returns only text. It holds no numeric or
        /// aggregation logic of its own.
        /// </summary>
        public static string PivotView_Avg {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580862), resourceCulture);
            }
        }
        
        public static string PivotView_Bar {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580882), resourceCulture);
            }
        }
        
        public static string PivotView_BaseField {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580902), resourceCulture);
            }
        }
        
        public static string PivotView_BaseItem {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580932), resourceCulture);
            }
        }
        
        public static string PivotView_Before {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580955), resourceCulture);
            }
        }
        
        public static string PivotView_BeforeOrEqualTo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580980), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_BeginWith uses -874579988. The name appears here exactly as spelled, and
        /// callers must match it.
        /// </summary>
        public static string PivotView_BeginWith {
            get {
                return ResourceManager.GetString(StringTable.Get( -874579988), resourceCulture);
            }
        }
        
        public static string PivotView_Between {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580010), resourceCulture);
            }
        }
        
        public static string PivotView_Blank {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580034), resourceCulture);
            }
        }
        
        public static string PivotView_Bottom {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580060), resourceCulture);
            }
        }
        
        public static string PivotView_Bubble {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580077), resourceCulture);
            }
        }
        
        public static string PivotView_By {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580102), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_CalculatedField is a separate property from the thirteen
        /// PivotView_CalculatedField_ properties that follow. Its key is -874580123.
        /// </summary>
        public static string PivotView_CalculatedField {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580123), resourceCulture);
            }
        }
        
        /// <summary>
        /// The thirteen PivotView_CalculatedField_ properties, from ClearTooltipMessage through
        /// Tooltip, use the same lookup as every other getter. Only their names group them.
        /// </summary>
        public static string PivotView_CalculatedField_ClearTooltipMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580155), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_ConfirmMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580207), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_CalculatedField_DragDropMessage (-874580256),
        /// PivotView_CalculatedField_DragMessage (-874580304) and
        /// PivotView_CalculatedField_DropMessage (-874580348) are three separate resources. Text
        /// shown for one of them does not come from the other two.
        /// </summary>
        public static string PivotView_CalculatedField_DragDropMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580256), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_DragMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580304), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_DropMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580348), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_EditTooltipMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580392), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_ExampleWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874580437), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_ExistMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581516), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_MobileWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581559), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_NameWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581607), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_CalculatedField_OLAPExampleWatermark passes -874581649, and
        /// PivotView_CalculatedField_ExampleWatermark passes -874580437. Choosing between them is
        /// up to the caller.
        /// </summary>
        public static string PivotView_CalculatedField_OLAPExampleWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581649), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_RemoveMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581708), resourceCulture);
            }
        }
        
        public static string PivotView_CalculatedField_Tooltip {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581750), resourceCulture);
            }
        }
        
        public static string PivotView_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581790), resourceCulture);
            }
        }
        
        public static string PivotView_Chart {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581815), resourceCulture);
            }
        }
        
        public static string PivotView_ChartType {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581833), resourceCulture);
            }
        }
        
        public static string PivotView_ChartTypeSettings {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581863), resourceCulture);
            }
        }
        
        public static string PivotView_ChooseFieldMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581893), resourceCulture);
            }
        }
        
        public static string PivotView_Clear {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581930), resourceCulture);
            }
        }
        
        public static string PivotView_ClearFilter {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581956), resourceCulture);
            }
        }
        
        public static string PivotView_Close {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581984), resourceCulture);
            }
        }
        
        public static string PivotView_Collapse {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582002), resourceCulture);
            }
        }
        
        public static string PivotView_Column {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581001), resourceCulture);
            }
        }
        
        public static string PivotView_ColumnAxisWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581026), resourceCulture);
            }
        }
        
        public static string PivotView_ColumnPager {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581062), resourceCulture);
            }
        }
        
        public static string PivotView_Columns {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581090), resourceCulture);
            }
        }
        
        public static string PivotView_ColumnsPerPage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581114), resourceCulture);
            }
        }
        
        public static string PivotView_Combined {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581147), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_ConditionalFormating (-874581170), PivotView_ConditionalFormatingMenu
        /// (-874581205) and PivotView_ConditionalFormatting (-874581252) are three distinct
        /// properties with distinct keys. The single-t and double-t spellings are not aliases of
        /// each other.
        /// </summary>
        public static string PivotView_ConditionalFormating {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581170), resourceCulture);
            }
        }
        
        public static string PivotView_ConditionalFormatingMenu {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581205), resourceCulture);
            }
        }
        
        public static string PivotView_ConditionalFormatting {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581252), resourceCulture);
            }
        }
        
        public static string PivotView_Contains {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581286), resourceCulture);
            }
        }
        
        public static string PivotView_Copy {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581309), resourceCulture);
            }
        }
        
        public static string PivotView_Count {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581336), resourceCulture);
            }
        }
        
        public static string PivotView_CreateCalculatedField {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581354), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_CSV, PivotView_Excel, PivotView_JPEG and PivotView_PDF are looked up like any
        /// other label. Nothing here performs an export.
        /// </summary>
        public static string PivotView_CSV {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581396), resourceCulture);
            }
        }
        
        public static string PivotView_Currency {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581416), resourceCulture);
            }
        }
        
        /// <summary>
        /// Tracing PivotView_CurrencySymbol: StringTable.Get(-874581439) gives the name, and
        /// GetString returns that resource for resourceCulture. The symbol text therefore follows
        /// the resource data, not the machine's number format.
        /// </summary>
        public static string PivotView_CurrencySymbol {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581439), resourceCulture);
            }
        }
        
        public static string PivotView_Custom {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581472), resourceCulture);
            }
        }
        
        public static string PivotView_CustomFormat {
            get {
                return ResourceManager.GetString(StringTable.Get( -874581489), resourceCulture);
            }
        }
        
        public static string PivotView_CustomFormatMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582548), resourceCulture);
            }
        }
        
        public static string PivotView_Date {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582584), resourceCulture);
            }
        }
        
        public static string PivotView_DateTextMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582603), resourceCulture);
            }
        }
        
        public static string PivotView_Days {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582635), resourceCulture);
            }
        }
        
        public static string PivotView_DecimalPlaces {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582654), resourceCulture);
            }
        }
        
        public static string PivotView_DeferLayoutUpdate {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582688), resourceCulture);
            }
        }
        
        public static string PivotView_Delete {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582718), resourceCulture);
            }
        }
        
        public static string PivotView_DeleteReport {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582743), resourceCulture);
            }
        }
        
        public static string PivotView_Descending {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582770), resourceCulture);
            }
        }
        
        public static string PivotView_Details {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582799), resourceCulture);
            }
        }
        
        public static string PivotView_DifferenceFrom {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582823), resourceCulture);
            }
        }
        
        public static string PivotView_Dimension {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582856), resourceCulture);
            }
        }
        
        public static string PivotView_DistinctCount {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582878), resourceCulture);
            }
        }
        
        public static string PivotView_DoesNotBeginWith {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582912), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_DoesNotContains and PivotView_DoesNotEndsWith appear exactly as spelled.
        /// Callers must use these names verbatim.
        /// </summary>
        public static string PivotView_DoesNotContains {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582943), resourceCulture);
            }
        }
        
        public static string PivotView_DoesNotEndsWith {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582975), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_DoesNotEquals (-874583007) and PivotView_NotEquals (-874584561) are separate
        /// properties with different keys. They can return different text.
        /// </summary>
        public static string PivotView_DoesNotEquals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583007), resourceCulture);
            }
        }
        
        public static string PivotView_DoNotShowGrandTotals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583033), resourceCulture);
            }
        }
        
        public static string PivotView_DoNotShowSubtotals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582052), resourceCulture);
            }
        }
        
        public static string PivotView_Doughnut {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582081), resourceCulture);
            }
        }
        
        public static string PivotView_Drag {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582112), resourceCulture);
            }
        }
        
        public static string PivotView_DragFieldsMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582131), resourceCulture);
            }
        }
        
        public static string PivotView_DrillThrough {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582161), resourceCulture);
            }
        }
        
        public static string PivotView_DrillThroughErrorMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582196), resourceCulture);
            }
        }
        
        public static string PivotView_Edit {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582235), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_EmptyRecordsMessage (-874582254) and PivotView_EmptyReportMessage (-874582290)
        /// are distinct lookups, despite their similar names.
        /// </summary>
        public static string PivotView_EmptyRecordsMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582254), resourceCulture);
            }
        }
        
        public static string PivotView_EmptyReportMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582290), resourceCulture);
            }
        }
        
        public static string PivotView_EndAt {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582327), resourceCulture);
            }
        }
        
        public static string PivotView_EndsWith {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582345), resourceCulture);
            }
        }
        
        public static string PivotView_EnterDate {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582376), resourceCulture);
            }
        }
        
        public static string PivotView_EnterReportNameMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582398), resourceCulture);
            }
        }
        
        public static string PivotView_EnterValue {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582439), resourceCulture);
            }
        }
        
        public static string PivotView_Equals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582468), resourceCulture);
            }
        }
        
        public static string PivotView_Error {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582485), resourceCulture);
            }
        }
        
        public static string PivotView_Example {
            get {
                return ResourceManager.GetString(StringTable.Get( -874582511), resourceCulture);
            }
        }
        
        public static string PivotView_Excel {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583559), resourceCulture);
            }
        }
        
        public static string PivotView_Expand {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583577), resourceCulture);
            }
        }
        
        public static string PivotView_Export {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583602), resourceCulture);
            }
        }
        
        public static string PivotView_Expression {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583627), resourceCulture);
            }
        }
        
        public static string PivotView_False {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583656), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_FieldCaption, PivotView_FieldCaptionMessage and
        /// PivotView_FieldCaptionWatermark pass -874583674, -874583701 and -874583737. Each can be
        /// localised on its own.
        /// </summary>
        public static string PivotView_FieldCaption {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583674), resourceCulture);
            }
        }
        
        public static string PivotView_FieldCaptionMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583701), resourceCulture);
            }
        }
        
        public static string PivotView_FieldCaptionWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583737), resourceCulture);
            }
        }
        
        public static string PivotView_FieldDropErrorMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583779), resourceCulture);
            }
        }
        
        public static string PivotView_FieldList {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583813), resourceCulture);
            }
        }
        
        public static string PivotView_FieldName {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583843), resourceCulture);
            }
        }
        
        public static string PivotView_FieldNameMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583865), resourceCulture);
            }
        }
        
        public static string PivotView_FieldType {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583904), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_Filter (-874583926), PivotView_Filtered (-874583987) and PivotView_Filters
        /// (-874584010) are three lookups. The singular and plural forms are not derived from each
        /// other in code.
        /// </summary>
        public static string PivotView_Filter {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583926), resourceCulture);
            }
        }
        
        public static string PivotView_FilterAxisWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583951), resourceCulture);
            }
        }
        
        public static string PivotView_Filtered {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583987), resourceCulture);
            }
        }
        
        public static string PivotView_Filters {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584010), resourceCulture);
            }
        }
        
        public static string PivotView_Format {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584034), resourceCulture);
            }
        }
        
        public static string PivotView_FormatString {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584059), resourceCulture);
            }
        }
        
        public static string PivotView_FormatType {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583062), resourceCulture);
            }
        }
        
        public static string PivotView_Formula {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583091), resourceCulture);
            }
        }
        
        public static string PivotView_Funnel {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583115), resourceCulture);
            }
        }
        
        /// <summary>
        /// The four PivotView_GoTo properties each pass their own literal, from -874583140 to
        /// -874583228. None of them changes a page; they only return text.
        /// </summary>
        public static string PivotView_GoToFirstPage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583140), resourceCulture);
            }
        }
        
        public static string PivotView_GoToLastPage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583166), resourceCulture);
            }
        }
        
        public static string PivotView_GoToNextPage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583193), resourceCulture);
            }
        }
        
        public static string PivotView_GoToPreviousPage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583228), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_GrandTotal (-874583259), PivotView_GrandTotalPositions (-874583288) and
        /// PivotView_GrandTotals (-874583324) are independent resources.
        /// </summary>
        public static string PivotView_GrandTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583259), resourceCulture);
            }
        }
        
        public static string PivotView_GrandTotalPositions {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583288), resourceCulture);
            }
        }
        
        public static string PivotView_GrandTotals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583324), resourceCulture);
            }
        }
        
        public static string PivotView_GreaterThan {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583352), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_GreaterThanOrEqualTo (-874583380) is separate from PivotView_GreaterThan
        /// (-874583352). PivotView_LessThanOrEqualTo and PivotView_LessThan below follow the same
        /// split.
        /// </summary>
        public static string PivotView_GreaterThanOrEqualTo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583380), resourceCulture);
            }
        }
        
        public static string PivotView_Group {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583415), resourceCulture);
            }
        }
        
        public static string PivotView_GroupCaptionMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583433), resourceCulture);
            }
        }
        
        public static string PivotView_GroupFieldCaptionMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583469), resourceCulture);
            }
        }
        
        public static string PivotView_Grouping {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583516), resourceCulture);
            }
        }
        
        public static string PivotView_GroupName {
            get {
                return ResourceManager.GetString(StringTable.Get( -874583539), resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal here, -874584585, is higher than the -874583539 of PivotView_GroupName
        /// above. This is another point where the keys do not follow the order of the file.
        /// </summary>
        public static string PivotView_Hours {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584585), resourceCulture);
            }
        }
        
        public static string PivotView_Index {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584611), resourceCulture);
            }
        }
        
        public static string PivotView_IntervalBy {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584629), resourceCulture);
            }
        }
        
        public static string PivotView_InvalidFormat {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584658), resourceCulture);
            }
        }
        
        public static string PivotView_InvalidFormula {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584692), resourceCulture);
            }
        }
        
        public static string PivotView_InvalidGroupSelectionMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584717), resourceCulture);
            }
        }
        
        public static string PivotView_JPEG {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584768), resourceCulture);
            }
        }
        
        public static string PivotView_Label {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584787), resourceCulture);
            }
        }
        
        public static string PivotView_LabelTextMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584805), resourceCulture);
            }
        }
        
        public static string PivotView_Left {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584844), resourceCulture);
            }
        }
        
        public static string PivotView_LessThan {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584863), resourceCulture);
            }
        }
        
        public static string PivotView_LessThanOrEqualTo {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584886), resourceCulture);
            }
        }
        
        public static string PivotView_Line {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584924), resourceCulture);
            }
        }
        
        public static string PivotView_Loading {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584943), resourceCulture);
            }
        }
        
        public static string PivotView_LoadReport {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584967), resourceCulture);
            }
        }
        
        public static string PivotView_ManageRecords {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584996), resourceCulture);
            }
        }
        
        public static string PivotView_Max {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585022), resourceCulture);
            }
        }
        
        public static string PivotView_MdxQuery {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585042), resourceCulture);
            }
        }
        
        public static string PivotView_Measure {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585065), resourceCulture);
            }
        }
        
        public static string PivotView_Median {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584065), resourceCulture);
            }
        }
        
        public static string PivotView_Member {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584090), resourceCulture);
            }
        }
        
        public static string PivotView_MemberLimitMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584115), resourceCulture);
            }
        }
        
        public static string PivotView_Min {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584152), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_Minutes, PivotView_Months, PivotView_Days and PivotView_Hours each return one
        /// label from their own key. No date arithmetic happens here.
        /// </summary>
        public static string PivotView_Minutes {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584172), resourceCulture);
            }
        }
        
        public static string PivotView_Months {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584196), resourceCulture);
            }
        }
        
        public static string PivotView_MoreOption {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584213), resourceCulture);
            }
        }
        
        public static string PivotView_MultipleAxes {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584242), resourceCulture);
            }
        }
        
        public static string PivotView_MultipleAxisMode {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584269), resourceCulture);
            }
        }
        
        public static string PivotView_MultipleItems {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584308), resourceCulture);
            }
        }
        
        public static string PivotView_NewReport {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584334), resourceCulture);
            }
        }
        
        public static string PivotView_NewReportConfirmMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584364), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_No (-874584404) and PivotView_OK (-874585816) are lookups like any other.
        /// Dialog code reading them gets whatever text resourceCulture selects at the moment of the
        /// read.
        /// </summary>
        public static string PivotView_No {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584404), resourceCulture);
            }
        }
        
        public static string PivotView_NoFormatMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584417), resourceCulture);
            }
        }
        
        public static string PivotView_NoInputMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584449), resourceCulture);
            }
        }
        
        public static string PivotView_NoMatchesMessage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584482), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_None (-874584513), PivotView_NoValue (-874585615) and PivotView_Null
        /// (-874585639) are three separate resources. Code must not treat one as standing in for
        /// another.
        /// </summary>
        public static string PivotView_None {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584513), resourceCulture);
            }
        }
        
        public static string PivotView_NotBetween {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584540), resourceCulture);
            }
        }
        
        public static string PivotView_NotEquals {
            get {
                return ResourceManager.GetString(StringTable.Get( -874584561), resourceCulture);
            }
        }        
        
        public static string PivotView_NoValue {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585615), resourceCulture);
            }
        }
        
        public static string PivotView_Null {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585639), resourceCulture);
            }
        }
        
        public static string PivotView_Number {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585658), resourceCulture);
            }
        }
        
        public static string PivotView_NumberFormat_ExampleWatermark {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585683), resourceCulture);
            }
        }
        
        public static string PivotView_NumberFormatMenu {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585725), resourceCulture);
            }
        }
        
        public static string PivotView_NumberFormatting {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585764), resourceCulture);
            }
        }
        
        public static string PivotView_Of {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585795), resourceCulture);
            }
        }
        
        public static string PivotView_OK {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585816), resourceCulture);
            }
        }
        
        public static string PivotView_OutOfRange {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585829), resourceCulture);
            }
        }
        
        public static string PivotView_ParentHierarchy {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585858), resourceCulture);
            }
        }
        
        public static string PivotView_Pareto {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585890), resourceCulture);
            }
        }
        
        public static string PivotView_PDF {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585915), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_Percent (-874585935) and PivotView_Percentage (-874585959) are distinct
        /// properties with distinct keys.
        /// </summary>
        public static string PivotView_Percent {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585935), resourceCulture);
            }
        }
        
        public static string PivotView_Percentage {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585959), resourceCulture);
            }
        }
        
        /// <summary>
        /// The PivotView_PercentageOf properties, from ColumnTotal through ParentTotal, differ only
        /// in name and literal. Adding another one means adding a new getter with a new key.
        /// </summary>
        public static string PivotView_PercentageOfColumnTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585988), resourceCulture);
            }
        }
        
        public static string PivotView_PercentageOfDifferenceFrom {
            get {
                return ResourceManager.GetString(StringTable.Get( -874586028), resourceCulture);
            }
        }
        
        public static string PivotView_PercentageOfGrandTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874586065), resourceCulture);
            }
        }
        
        public static string PivotView_PercentageOfParentColumnTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874586106), resourceCulture);
            }
        }
        
        public static string PivotView_PercentageOfParentRowTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585132), resourceCulture);
            }
        }
        
        /// <summary>
        /// PivotView_PercentageOfParentTotal (-874585169) is the last property in the class. Like
        /// every getter above, it resolves its name through StringTable.Get before asking
        /// ResourceManager for the text.
        /// </summary>
        public static string PivotView_PercentageOfParentTotal {
            get {
                return ResourceManager.GetString(StringTable.Get( -874585169), resourceCulture);
            }
        }
    }
}
