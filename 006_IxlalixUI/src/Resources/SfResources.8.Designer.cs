namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        public static string Schedule_RecurringEvent {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633750), resourceCulture);
            }
        }
        
        public static string Schedule_Repeat {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633784), resourceCulture);
            }
        }
        
        public static string Schedule_Repeats {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633802), resourceCulture);
            }
        }
        
        public static string Schedule_SameDayAlert {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633827), resourceCulture);
            }
        }
        
        public static string Schedule_Save {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633855), resourceCulture);
            }
        }
        
        public static string Schedule_SaveButton {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633875), resourceCulture);
            }
        }
        
        public static string Schedule_SearchTimezone {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633897), resourceCulture);
            }
        }
        
        public static string Schedule_SelectedItems {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633931), resourceCulture);
            }
        }
        
        public static string Schedule_Series {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633958), resourceCulture);
            }
        }
        
        public static string Schedule_SeriesChangeAlert {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633984), resourceCulture);
            }
        }
        
        public static string Schedule_ShowingEventsUntil {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634015), resourceCulture);
            }
        }
        
        public static string Schedule_Start {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634045), resourceCulture);
            }
        }
        
        public static string Schedule_StartEndError {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634072), resourceCulture);
            }
        }
        
        public static string Schedule_StartTime {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634099), resourceCulture);
            }
        }
        
        public static string Schedule_StartTimezone {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634122), resourceCulture);
            }
        }
        
        public static string Schedule_Subject {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634149), resourceCulture);
            }
        }
        
        public static string Schedule_TimelineDay {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634174), resourceCulture);
            }
        }
        
        public static string Schedule_TimelineMonth {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634203), resourceCulture);
            }
        }
        
        public static string Schedule_TimelineWeek {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634230), resourceCulture);
            }
        }
        
        public static string Schedule_TimelineWorkWeek {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633234), resourceCulture);
            }
        }
        
        public static string Schedule_TimelineYear {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633266), resourceCulture);
            }
        }
        
        public static string Schedule_Timezone {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633294), resourceCulture);
            }
        }
        
        public static string Schedule_Title {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633318), resourceCulture);
            }
        }
        
        public static string Schedule_Today {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633337), resourceCulture);
            }
        }
        
        public static string Schedule_Week {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633364), resourceCulture);
            }
        }
        
        public static string Schedule_WeekAgenda {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633384), resourceCulture);
            }
        }
        
        public static string Schedule_WorkWeek {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633406), resourceCulture);
            }
        }
        
        public static string Schedule_WorkWeekAgenda {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633430), resourceCulture);
            }
        }
        
        public static string Schedule_WrongPattern {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633464), resourceCulture);
            }
        }
        
        public static string Schedule_Year {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633492), resourceCulture);
            }
        }
        
        public static string Schedule_Yes {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633512), resourceCulture);
            }
        }
        
        public static string Skeleton_Label {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633525), resourceCulture);
            }
        }
        
        public static string Slider_DecrementTitle {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633552), resourceCulture);
            }
        }
        
        public static string Slider_IncrementTitle {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633580), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_AIAssistanceToolTip {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633608), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_ApplyRedact {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633647), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_CancelRedact {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633678), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_DisClaimerContent {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874633716), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_NoInformationErrorContent {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634773), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_NoInformationErrorContentHeader {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634822), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_RedactDisclaimer {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634873), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_RedactHeader {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634915), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_RedactionToolTip {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634945), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_RedactOptionsHeader {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634987), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_ScanRedact {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635026), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_SmartFillText {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635058), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_SmartFillToolTip {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635095), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_TimeOutErrorContent {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635129), resourceCulture);
            }
        }
        
        public static string SmartPdfViewer_TimeOutErrorHeader {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635176), resourceCulture);
            }
        }
        
        public static string SpeechToText_Aborted_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635216), resourceCulture);
            }
        }
        
        public static string SpeechToText_AudioCapture_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635247), resourceCulture);
            }
        }
        
        public static string SpeechToText_Default_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634257), resourceCulture);
            }
        }
        
        public static string SpeechToText_Network_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634296), resourceCulture);
            }
        }
        
        public static string SpeechToText_NoSpeech_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634327), resourceCulture);
            }
        }
        
        public static string SpeechToText_NotAllowed_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634357), resourceCulture);
            }
        }
        
        public static string SpeechToText_ServiceNotAllowed_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634393), resourceCulture);
            }
        }
        
        public static string SpeechToText_Start_AriaLabel {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634438), resourceCulture);
            }
        }
        
        public static string SpeechToText_Start_TooltipText {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634475), resourceCulture);
            }
        }
        
        public static string SpeechToText_Stop_AriaLabel {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634510), resourceCulture);
            }
        }
        
        public static string SpeechToText_Stop_TooltipText {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634548), resourceCulture);
            }
        }
        
        public static string SpeechToText_UnsupportedBrowser_Error {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634584), resourceCulture);
            }
        }
        
        public static string SplitButton {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634628), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ABS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634642), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Accounting {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634668), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ACOS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634695), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ACOSH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634720), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AddCurrentSelectionFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874634744), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AddRange {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635812), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ADDRESS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635833), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Algerian {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635863), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignBottom {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635892), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignCenter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635918), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignLeft {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635952), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignMiddle {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635980), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignRight {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636006), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AlignTop {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636033), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AllUsers {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636062), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AND {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636091), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ANDFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636109), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AREAS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636144), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Arial {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636168), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ARRAYTOTEXT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636192), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ASC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636218), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Ascending {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636244), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ASIN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636272), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ASINH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635265), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ATAN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635289), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ATAN2 {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635314), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ATANH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635338), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Automatic {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635362), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AVEDEV {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635390), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AVERAGE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635413), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AVERAGEA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635443), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AVERAGEIF {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635472), resourceCulture);
            }
        }
        
        public static string Spreadsheet_AVERAGEIFS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635500), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BackgroundColor {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635527), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BESSELI {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635557), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BESSELJ {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635587), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BESSELK {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635609), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BESSELY {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635639), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Between {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635661), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BIN2DEC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635691), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BIN2HEX {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635713), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BIN2OCT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635743), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BINOMDIST {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874635765), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Blanks {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636817), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Bold {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636848), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BookError {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636865), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BYCOL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636893), resourceCulture);
            }
        }
        
        public static string Spreadsheet_BYROW {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636917), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Calculatebook {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636941), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CalculateSheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636973), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CalculationOption {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637012), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Calibri {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637048), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Cambria {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637070), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CambriaMath {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637100), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Cancel {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637126), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Candara {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637149), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CEILING {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637179), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CELL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637201), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CellReference {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637226), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ChangeCase {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637258), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHAR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637285), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHIDIST {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637310), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHIINV {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636316), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHITEST {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636339), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHOOSE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636361), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHOOSECOLS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636392), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CHOOSEROWS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636419), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CLEAN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636446), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Clear {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636470), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearAll {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636494), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearContents {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636523), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636555), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearFilterFrom {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636581), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearFormats {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636619), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ClearHyperlinks {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636652), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Clipboard {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636682), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CODE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636710), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CollapseFormulaBar {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636735), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CollapseRibbonTab {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874636770), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COLUMN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637830), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COLUMNS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637853), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COMBIN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637883), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COMPLEX {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637906), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CONCAT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637936), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CONCATENATE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637959), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CONFIDENCE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637985), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ConfirmPassword {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638020), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Contains {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638050), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CONVERT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638079), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Copy {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638101), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CopyCut {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638126), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CORREL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638156), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638179), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COSH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638197), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COUNT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638222), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COUNTA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638246), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COUNTBLANK {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638269), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COUNTIF {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638304), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CourierNew {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638326), resourceCulture);
            }
        }
        
        public static string Spreadsheet_COVAR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637329), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CRITBINOM {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637353), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CUMIPMT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637381), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CUMPRINC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637411), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Currency {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637440), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Custom {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637461), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CustomFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637492), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CustomFilterDatePlaceHolder {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637517), resourceCulture);
            }
        }
        
        public static string Spreadsheet_CustomSort {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637567), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Cut {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637594), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DataOperations {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637620), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DATE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637651), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DateFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637676), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DateTimeFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637703), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DATEVALUE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637734), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DAY {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637762), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DAYS360 {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637788), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874637810), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DDB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638853), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DEC2BIN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638879), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DEC2OCT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638901), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DECHEX {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638931), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DEGREES {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638954), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Delete {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638984), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DeleteSheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639007), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DeleteWarning {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639033), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DELTA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639065), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Descending {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639089), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Description {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639124), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DEVSQ {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639150), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DISC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639174), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DoesNotContain {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639199), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DoesNotEndWith {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639230), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DoesNotStartWith {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639261), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DOLLAR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639298), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DOLLARDE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639321), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DOLLARFR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639350), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DownloadPDF {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638355), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Duplicate {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638381), resourceCulture);
            }
        }
        
        public static string Spreadsheet_DURATION {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638409), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EDATE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638438), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EditHyperlink {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638462), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EditLink {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638494), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EFFECT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638523), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EmptyFileName {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638546), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EndsWith {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638578), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EnterName {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638607), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EnterPassword {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638635), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EnterRangeName {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638667), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EnterValue {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638698), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EOMONTH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638725), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Equal {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638755), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ERF {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638779), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ERFC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638797), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ERRORTYPE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874638822), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EVEN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639874), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EXACT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639899), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ExcelExport {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639923), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EXP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639949), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ExpandFormulaBar {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874639975), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ExpandRibbonTab {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874640012), resourceCulture);
            }
        }
        
        public static string Spreadsheet_EXPONDIST {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874640042), resourceCulture);
            }
        }
        
        public static string Spreadsheet_FACT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874640070), resourceCulture);
            }
        }
        
        public static string Spreadsheet_FACTDOUBLE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874640095), resourceCulture);
            }
        }
    }
}
