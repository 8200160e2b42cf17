namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        public static string PivotView_PercentageOfRowTotal {
            get {
                return ResourceManager.GetString("PivotView_PercentageOfRowTotal", resourceCulture);
            }
        }
        
        public static string PivotView_Pie {
            get {
                return ResourceManager.GetString("PivotView_Pie", resourceCulture);
            }
        }
        
        public static string PivotView_PNG {
            get {
                return ResourceManager.GetString("PivotView_PNG", resourceCulture);
            }
        }
        
        public static string PivotView_Polar {
            get {
                return ResourceManager.GetString("PivotView_Polar", resourceCulture);
            }
        }
        
        public static string PivotView_PopulationStDev {
            get {
                return ResourceManager.GetString("PivotView_PopulationStDev", resourceCulture);
            }
        }
        
        public static string PivotView_PopulationVar {
            get {
                return ResourceManager.GetString("PivotView_PopulationVar", resourceCulture);
            }
        }
        
        public static string PivotView_Product {
            get {
                return ResourceManager.GetString("PivotView_Product", resourceCulture);
            }
        }
        
        public static string PivotView_Pyramid {
            get {
                return ResourceManager.GetString("PivotView_Pyramid", resourceCulture);
            }
        }
        
        public static string PivotView_Quarter {
            get {
                return ResourceManager.GetString("PivotView_Quarter", resourceCulture);
            }
        }

        public static string PivotView_Quarters {
            get {
                return ResourceManager.GetString("PivotView_Quarters", resourceCulture);
            }
        }

        public static string PivotView_QuarterYear {
            get {
                return ResourceManager.GetString("PivotView_QuarterYear", resourceCulture);
            }
        }

        public static string PivotView_Radar {
            get {
                return ResourceManager.GetString("PivotView_Radar", resourceCulture);
            }
        }

        public static string PivotView_Remove {
            get {
                return ResourceManager.GetString("PivotView_Remove", resourceCulture);
            }
        }
        
        public static string PivotView_RemoveReportConfirmMessage {
            get {
                return ResourceManager.GetString("PivotView_RemoveReportConfirmMessage", resourceCulture);
            }
        }
        
        public static string PivotView_RenameReport {
            get {
                return ResourceManager.GetString("PivotView_RenameReport", resourceCulture);
            }
        }
        
        public static string PivotView_ReplaceReport_AfterMessage {
            get {
                return ResourceManager.GetString("PivotView_ReplaceReport_AfterMessage", resourceCulture);
            }
        }
        
        public static string PivotView_ReplaceReport_BeforeMessage {
            get {
                return ResourceManager.GetString("PivotView_ReplaceReport_BeforeMessage", resourceCulture);
            }
        }
        
        public static string PivotView_ReportList {
            get {
                return ResourceManager.GetString("PivotView_ReportList", resourceCulture);
            }
        }
        
        public static string PivotView_ReportNameMessage {
            get {
                return ResourceManager.GetString("PivotView_ReportNameMessage", resourceCulture);
            }
        }

        public static string PivotView_Right {
            get {
                return ResourceManager.GetString("PivotView_Right", resourceCulture);
            }
        }
        
        public static string PivotView_Row {
            get {
                return ResourceManager.GetString("PivotView_Row", resourceCulture);
            }
        }

        public static string PivotView_RowAxisWatermark {
            get {
                return ResourceManager.GetString("PivotView_RowAxisWatermark", resourceCulture);
            }
        }
        
        public static string PivotView_RowPager {
            get {
                return ResourceManager.GetString("PivotView_RowPager", resourceCulture);
            }
        }
        
        public static string PivotView_Rows {
            get {
                return ResourceManager.GetString("PivotView_Rows", resourceCulture);
            }
        }
        
        public static string PivotView_RowsPerPage {
            get {
                return ResourceManager.GetString("PivotView_RowsPerPage", resourceCulture);
            }
        }
        
        public static string PivotView_RunningTotals {
            get {
                return ResourceManager.GetString("PivotView_RunningTotals", resourceCulture);
            }
        }
        
        public static string PivotView_SampleReport {
            get {
                return ResourceManager.GetString("PivotView_SampleReport", resourceCulture);
            }
        }
        
        public static string PivotView_SampleStDev {
            get {
                return ResourceManager.GetString("PivotView_SampleStDev", resourceCulture);
            }
        }
        
        public static string PivotView_SampleVar {
            get {
                return ResourceManager.GetString("PivotView_SampleVar", resourceCulture);
            }
        }
        
        public static string PivotView_SaveAsReport {
            get {
                return ResourceManager.GetString("PivotView_SaveAsReport", resourceCulture);
            }
        }
        
        public static string PivotView_SaveReport {
            get {
                return ResourceManager.GetString("PivotView_SaveReport", resourceCulture);
            }
        }
        
        public static string PivotView_Scatter {
            get {
                return ResourceManager.GetString("PivotView_Scatter", resourceCulture);
            }
        }
        
        public static string PivotView_Search {
            get {
                return ResourceManager.GetString("PivotView_Search", resourceCulture);
            }
        }

        public static string PivotView_Seconds {
            get {
                return ResourceManager.GetString("PivotView_Seconds", resourceCulture);
            }
        }
        
        public static string PivotView_SelectedItems {
            get {
                return ResourceManager.GetString("PivotView_SelectedItems", resourceCulture);
            }
        }
        
        public static string PivotView_SelectGroups {
            get {
                return ResourceManager.GetString("PivotView_SelectGroups", resourceCulture);
            }
        }
        
        public static string PivotView_ShowColumnGrandTotalsOnly {
            get {
                return ResourceManager.GetString("PivotView_ShowColumnGrandTotalsOnly", resourceCulture);
            }
        }
        
        public static string PivotView_ShowColumnSubtotalsOnly {
            get {
                return ResourceManager.GetString("PivotView_ShowColumnSubtotalsOnly", resourceCulture);
            }
        }
        
        public static string PivotView_ShowFieldList {
            get {
                return ResourceManager.GetString("PivotView_ShowFieldList", resourceCulture);
            }
        }
        
        public static string PivotView_ShowGrandTotals {
            get {
                return ResourceManager.GetString("PivotView_ShowGrandTotals", resourceCulture);
            }
        }
        
        public static string PivotView_ShowLegend {
            get {
                return ResourceManager.GetString("PivotView_ShowLegend", resourceCulture);
            }
        }
        
        public static string PivotView_ShowRowGrandTotalsOnly {
            get {
                return ResourceManager.GetString("PivotView_ShowRowGrandTotalsOnly", resourceCulture);
            }
        }
        
        public static string PivotView_ShowRowSubtotalsOnly {
            get {
                return ResourceManager.GetString("PivotView_ShowRowSubtotalsOnly", resourceCulture);
            }
        }
        
        public static string PivotView_ShowSubtotals {
            get {
                return ResourceManager.GetString("PivotView_ShowSubtotals", resourceCulture);
            }
        }
        
        public static string PivotView_ShowTable {
            get {
                return ResourceManager.GetString("PivotView_ShowTable", resourceCulture);
            }
        }

        public static string PivotView_Single {
            get {
                return ResourceManager.GetString("PivotView_Single", resourceCulture);
            }
        }
        
        public static string PivotView_Sort {
            get {
                return ResourceManager.GetString("PivotView_Sort", resourceCulture);
            }
        }
        
        public static string PivotView_SortAscending_TooltipMessage {
            get {
                return ResourceManager.GetString("PivotView_SortAscending_TooltipMessage", resourceCulture);
            }
        }
        
        public static string PivotView_SortDescending_TooltipMessage {
            get {
                return ResourceManager.GetString("PivotView_SortDescending_TooltipMessage", resourceCulture);
            }
        }
        
        public static string PivotView_SortNone_TooltipMessage {
            get {
                return ResourceManager.GetString("PivotView_SortNone_TooltipMessage", resourceCulture);
            }
        }
        
        public static string PivotView_Spline {
            get {
                return ResourceManager.GetString("PivotView_Spline", resourceCulture);
            }
        }
        
        public static string PivotView_SplineArea {
            get {
                return ResourceManager.GetString("PivotView_SplineArea", resourceCulture);
            }
        }
        
        public static string PivotView_Stacked {
            get {
                return ResourceManager.GetString("PivotView_Stacked", resourceCulture);
            }
        }
        
        public static string PivotView_StackedArea {
            get {
                return ResourceManager.GetString("PivotView_StackedArea", resourceCulture);
            }
        }
        
        public static string PivotView_StackedArea100 {
            get {
                return ResourceManager.GetString("PivotView_StackedArea100", resourceCulture);
            }
        }
        
        public static string PivotView_StackedBar {
            get {
                return ResourceManager.GetString("PivotView_StackedBar", resourceCulture);
            }
        }
        
        public static string PivotView_StackedBar100 {
            get {
                return ResourceManager.GetString("PivotView_StackedBar100", resourceCulture);
            }
        }
        
        public static string PivotView_StackedColumn {
            get {
                return ResourceManager.GetString("PivotView_StackedColumn", resourceCulture);
            }
        }
        
        public static string PivotView_StackedColumn100 {
            get {
                return ResourceManager.GetString("PivotView_StackedColumn100", resourceCulture);
            }
        }
        
        public static string PivotView_StackedLine {
            get {
                return ResourceManager.GetString("PivotView_StackedLine", resourceCulture);
            }
        }
        
        public static string PivotView_StackedLine100 {
            get {
                return ResourceManager.GetString("PivotView_StackedLine100", resourceCulture);
            }
        }

        public static string PivotView_Standard {
            get {
                return ResourceManager.GetString("PivotView_Standard", resourceCulture);
            }
        }
        
        public static string PivotView_StartAt {
            get {
                return ResourceManager.GetString("PivotView_StartAt", resourceCulture);
            }
        }
        
        public static string PivotView_StaticFieldList {
            get {
                return ResourceManager.GetString("PivotView_StaticFieldList", resourceCulture);
            }
        }
        
        public static string PivotView_StepArea {
            get {
                return ResourceManager.GetString("PivotView_StepArea", resourceCulture);
            }
        }
        
        public static string PivotView_StepLine {
            get {
                return ResourceManager.GetString("PivotView_StepLine", resourceCulture);
            }
        }

        public static string PivotView_Subtotals {
            get {
                return ResourceManager.GetString("PivotView_Subtotals", resourceCulture);
            }
        }
        
        public static string PivotView_SubtotalsPosition {
            get {
                return ResourceManager.GetString("PivotView_SubtotalsPosition", resourceCulture);
            }
        }
        
        public static string PivotView_Sum {
            get {
                return ResourceManager.GetString("PivotView_Sum", resourceCulture);
            }
        }
        
        public static string PivotView_Summaries {
            get {
                return ResourceManager.GetString("PivotView_Summaries", resourceCulture);
            }
        }
        
        public static string PivotView_SummarizeValuesBy {
            get {
                return ResourceManager.GetString("PivotView_SummarizeValuesBy", resourceCulture);
            }
        }
        
        public static string PivotView_SVG {
            get {
                return ResourceManager.GetString("PivotView_SVG", resourceCulture);
            }
        }
        
        public static string PivotView_SymbolPosition {
            get {
                return ResourceManager.GetString("PivotView_SymbolPosition", resourceCulture);
            }
        }
        
        public static string PivotView_Top {
            get {
                return ResourceManager.GetString("PivotView_Top", resourceCulture);
            }
        }
        
        public static string PivotView_Total {
            get {
                return ResourceManager.GetString("PivotView_Total", resourceCulture);
            }
        }
        
        public static string PivotView_True {
            get {
                return ResourceManager.GetString("PivotView_True", resourceCulture);
            }
        }
        
        public static string PivotView_Undefined {
            get {
                return ResourceManager.GetString("PivotView_Undefined", resourceCulture);
            }
        }
        
        public static string PivotView_Ungroup {
            get {
                return ResourceManager.GetString("PivotView_Ungroup", resourceCulture);
            }
        }
        
        public static string PivotView_ValidReportNameMessage {
            get {
                return ResourceManager.GetString("PivotView_ValidReportNameMessage", resourceCulture);
            }
        }
        
        public static string PivotView_Value {
            get {
                return ResourceManager.GetString("PivotView_Value", resourceCulture);
            }
        }

        public static string PivotView_ValueAxisWatermark {
            get {
                return ResourceManager.GetString("PivotView_ValueAxisWatermark", resourceCulture);
            }
        }
        
        public static string PivotView_ValueFieldSettings {
            get {
                return ResourceManager.GetString("PivotView_ValueFieldSettings", resourceCulture);
            }
        }
        
        public static string PivotView_Values {
            get {
                return ResourceManager.GetString("PivotView_Values", resourceCulture);
            }
        }
        
        public static string PivotView_ValueTextMessage {
            get {
                return ResourceManager.GetString("PivotView_ValueTextMessage", resourceCulture);
            }
        }
        
        public static string PivotView_Warning {
            get {
                return ResourceManager.GetString("PivotView_Warning", resourceCulture);
            }
        }
        
        public static string PivotView_Years {
            get {
                return ResourceManager.GetString("PivotView_Years", resourceCulture);
            }
        }
        
        public static string PivotView_Yes {
            get {
                return ResourceManager.GetString("PivotView_Yes", resourceCulture);
            }
        }
        
        public static string Predefined_Dialog_Title {
            get {
                return ResourceManager.GetString("Predefined_Dialog_Title", resourceCulture);
            }
        }
        
        public static string QueryBuilder_AddCondition {
            get {
                return ResourceManager.GetString("QueryBuilder_AddCondition", resourceCulture);
            }
        }
        
        public static string QueryBuilder_AddGroup {
            get {
                return ResourceManager.GetString("QueryBuilder_AddGroup", resourceCulture);
            }
        }
        
        public static string QueryBuilder_AND {
            get {
                return ResourceManager.GetString("QueryBuilder_AND", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Between {
            get {
                return ResourceManager.GetString("QueryBuilder_Between", resourceCulture);
            }
        }
        
        public static string QueryBuilder_CloneGroup {
            get {
                return ResourceManager.GetString("QueryBuilder_CloneGroup", resourceCulture);
            }
        }
        
        public static string QueryBuilder_CloneRule {
            get {
                return ResourceManager.GetString("QueryBuilder_CloneRule", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Contains {
            get {
                return ResourceManager.GetString("QueryBuilder_Contains", resourceCulture);
            }
        }
        
        public static string QueryBuilder_DeleteGroup {
            get {
                return ResourceManager.GetString("QueryBuilder_DeleteGroup", resourceCulture);
            }
        }
        
        public static string QueryBuilder_DeleteRule {
            get {
                return ResourceManager.GetString("QueryBuilder_DeleteRule", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Edit {
            get {
                return ResourceManager.GetString("QueryBuilder_Edit", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Empty {
            get {
                return ResourceManager.GetString("QueryBuilder_Empty", resourceCulture);
            }
        }
        
        public static string QueryBuilder_EndsWith {
            get {
                return ResourceManager.GetString("QueryBuilder_EndsWith", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Equal {
            get {
                return ResourceManager.GetString("QueryBuilder_Equal", resourceCulture);
            }
        }
        
        public static string QueryBuilder_GreaterThan {
            get {
                return ResourceManager.GetString("QueryBuilder_GreaterThan", resourceCulture);
            }
        }
        
        public static string QueryBuilder_GreaterThanOrEqual {
            get {
                return ResourceManager.GetString("QueryBuilder_GreaterThanOrEqual", resourceCulture);
            }
        }
        
        public static string QueryBuilder_In {
            get {
                return ResourceManager.GetString("QueryBuilder_In", resourceCulture);
            }
        }
        
        public static string QueryBuilder_LessThan {
            get {
                return ResourceManager.GetString("QueryBuilder_LessThan", resourceCulture);
            }
        }
        
        public static string QueryBuilder_LessThanOrEqual {
            get {
                return ResourceManager.GetString("QueryBuilder_LessThanOrEqual", resourceCulture);
            }
        }
        
        public static string QueryBuilder_LockGroup {
            get {
                return ResourceManager.GetString("QueryBuilder_LockGroup", resourceCulture);
            }
        }
        
        public static string QueryBuilder_LockRule {
            get {
                return ResourceManager.GetString("QueryBuilder_LockRule", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotBetween {
            get {
                return ResourceManager.GetString("QueryBuilder_NotBetween", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotContains {
            get {
                return ResourceManager.GetString("QueryBuilder_NotContains", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotEmpty {
            get {
                return ResourceManager.GetString("QueryBuilder_NotEmpty", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotEndsWith {
            get {
                return ResourceManager.GetString("QueryBuilder_NotEndsWith", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotEqual {
            get {
                return ResourceManager.GetString("QueryBuilder_NotEqual", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotIn {
            get {
                return ResourceManager.GetString("QueryBuilder_NotIn", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotNull {
            get {
                return ResourceManager.GetString("QueryBuilder_NotNull", resourceCulture);
            }
        }
        
        public static string QueryBuilder_NotStartsWith {
            get {
                return ResourceManager.GetString("QueryBuilder_NotStartsWith", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Null {
            get {
                return ResourceManager.GetString("QueryBuilder_Null", resourceCulture);
            }
        }
        
        public static string QueryBuilder_OR {
            get {
                return ResourceManager.GetString("QueryBuilder_OR", resourceCulture);
            }
        }
        
        public static string QueryBuilder_OtherFields {
            get {
                return ResourceManager.GetString("QueryBuilder_OtherFields", resourceCulture);
            }
        }

        public static string QueryBuilder_PlaceholderDateRangeValue {
            get {
                return ResourceManager.GetString("QueryBuilder_PlaceholderDateRangeValue", resourceCulture);
            }
        }
        
        public static string QueryBuilder_PlaceholderDateValue {
            get {
                return ResourceManager.GetString("QueryBuilder_PlaceholderDateValue", resourceCulture);
            }
        }
        
        public static string QueryBuilder_PlaceholderValue {
            get {
                return ResourceManager.GetString("QueryBuilder_PlaceholderValue", resourceCulture);
            }
        }
        
        public static string QueryBuilder_Remove {
            get {
                return ResourceManager.GetString("QueryBuilder_Remove", resourceCulture);
            }
        }
        
        public static string QueryBuilder_SelectField {
            get {
                return ResourceManager.GetString("QueryBuilder_SelectField", resourceCulture);
            }
        }
        
        public static string QueryBuilder_SelectOperator {
            get {
                return ResourceManager.GetString("QueryBuilder_SelectOperator", resourceCulture);
            }
        }
        
        public static string QueryBuilder_SelectValue {
            get {
                return ResourceManager.GetString("QueryBuilder_SelectValue", resourceCulture);
            }
        }
        
        public static string QueryBuilder_StartsWith {
            get {
                return ResourceManager.GetString("QueryBuilder_StartsWith", resourceCulture);
            }
        }
        
        public static string QueryBuilder_SummaryViewTitle {
            get {
                return ResourceManager.GetString("QueryBuilder_SummaryViewTitle", resourceCulture);
            }
        }
        
        public static string QueryBuilder_UnlockGroup {
            get {
                return ResourceManager.GetString("QueryBuilder_UnlockGroup", resourceCulture);
            }
        }
        
        public static string QueryBuilder_UnlockRule {
            get {
                return ResourceManager.GetString("QueryBuilder_UnlockRule", resourceCulture);
            }
        }
        
        public static string QueryBuilder_ValidationMessage {
            get {
                return ResourceManager.GetString("QueryBuilder_ValidationMessage", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Count {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Count", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Daily {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Daily", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Days {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Days", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_End {
            get {
                return ResourceManager.GetString("RecurrenceEditor_End", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Every {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Every", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_First {
            get {
                return ResourceManager.GetString("RecurrenceEditor_First", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Fourth {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Fourth", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Last {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Last", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Month {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Month", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthExpander {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthExpander", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Monthly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Monthly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthPosition {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthPosition", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Months {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Months", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_MonthWeek {
            get {
                return ResourceManager.GetString("RecurrenceEditor_MonthWeek", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Never {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Never", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_None {
            get {
                return ResourceManager.GetString("RecurrenceEditor_None", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_On {
            get {
                return ResourceManager.GetString("RecurrenceEditor_On", resourceCulture);
            }
        }

        public static string RecurrenceEditor_OnDay {
            get {
                return ResourceManager.GetString("RecurrenceEditor_OnDay", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Repeat {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Repeat", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_RepeatEvery {
            get {
                return ResourceManager.GetString("RecurrenceEditor_RepeatEvery", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_RepeatInterval {
            get {
                return ResourceManager.GetString("RecurrenceEditor_RepeatInterval", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Second {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Second", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryDay {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryDay", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryMonth {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryMonth", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryOn {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryOn", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryRepeat {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryRepeat", resourceCulture);
            }
        }

        public static string RecurrenceEditor_SummaryTimes {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryTimes", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryUntil {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryUntil", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryWeek {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryWeek", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_SummaryYear {
            get {
                return ResourceManager.GetString("RecurrenceEditor_SummaryYear", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Third {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Third", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Until {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Until", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Weekly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Weekly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Weeks {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Weeks", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_YearExpander {
            get {
                return ResourceManager.GetString("RecurrenceEditor_YearExpander", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Yearly {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Yearly", resourceCulture);
            }
        }
        
        public static string RecurrenceEditor_Years {
            get {
                return ResourceManager.GetString("RecurrenceEditor_Years", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Align {
            get {
                return ResourceManager.GetString("RichTextEditor_Align", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Alignments {
            get {
                return ResourceManager.GetString("RichTextEditor_Alignments", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownCenter {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownCenter", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownJustify {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownJustify", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownLeft {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownLeft", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlignmentsDropDownRight {
            get {
                return ResourceManager.GetString("RichTextEditor_AlignmentsDropDownRight", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AlternateHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_AlternateHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AltText {
            get {
                return ResourceManager.GetString("RichTextEditor_AltText", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Audio {
            get {
                return ResourceManager.GetString("RichTextEditor_Audio", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Audio_Display {
            get {
                return ResourceManager.GetString("RichTextEditor_Audio_Display", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Audio_Remove {
            get {
                return ResourceManager.GetString("RichTextEditor_Audio_Remove", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Audio_Replace {
            get {
                return ResourceManager.GetString("RichTextEditor_Audio_Replace", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AudioDeviceUploadMessage {
            get {
                return ResourceManager.GetString("RichTextEditor_AudioDeviceUploadMessage", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AudioHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_AudioHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_AudioUploadMessage {
            get {
                return ResourceManager.GetString("RichTextEditor_AudioUploadMessage", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BackgroundColor {
            get {
                return ResourceManager.GetString("RichTextEditor_BackgroundColor", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Bold {
            get {
                return ResourceManager.GetString("RichTextEditor_Bold", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Browse {
            get {
                return ResourceManager.GetString("RichTextEditor_Browse", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatList {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatList", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListCircle {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListCircle", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListDisc {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListDisc", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListNone {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListNone", resourceCulture);
            }
        }
        
        public static string RichTextEditor_BulletFormatListSquare {
            get {
                return ResourceManager.GetString("RichTextEditor_BulletFormatListSquare", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Caption {
            get {
                return ResourceManager.GetString("RichTextEditor_Caption", resourceCulture);
            }
        }

        public static string RichTextEditor_Cellpadding {
            get {
                return ResourceManager.GetString("RichTextEditor_Cellpadding", resourceCulture);
            }
        }

        public static string RichTextEditor_Cellspacing {
            get {
                return ResourceManager.GetString("RichTextEditor_Cellspacing", resourceCulture);
            }
        }

        public static string RichTextEditor_CleanFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_CleanFormat", resourceCulture);
            }
        }

        public static string RichTextEditor_ClearAll {
            get {
                return ResourceManager.GetString("RichTextEditor_ClearAll", resourceCulture);
            }
        }
        
        public static string RichTextEditor_ClearFormat {
            get {
                return ResourceManager.GetString("RichTextEditor_ClearFormat", resourceCulture);
            }
        }
        
        public static string RichTextEditor_CodeBlock {
            get {
                return ResourceManager.GetString("RichTextEditor_CodeBlock", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Columns {
            get {
                return ResourceManager.GetString("RichTextEditor_Columns", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Copy {
            get {
                return ResourceManager.GetString("RichTextEditor_Copy", resourceCulture);
            }
        }

        public static string RichTextEditor_CreateLink {
            get {
                return ResourceManager.GetString("RichTextEditor_CreateLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_CreateTable {
            get {
                return ResourceManager.GetString("RichTextEditor_CreateTable", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Cut {
            get {
                return ResourceManager.GetString("RichTextEditor_Cut", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Default {
            get {
                return ResourceManager.GetString("RichTextEditor_Default", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DeleteColumn {
            get {
                return ResourceManager.GetString("RichTextEditor_DeleteColumn", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DeleteRow {
            get {
                return ResourceManager.GetString("RichTextEditor_DeleteRow", resourceCulture);
            }
        }

        public static string RichTextEditor_DialogCancel {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogCancel", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DialogImport {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogImport", resourceCulture);
            }
        }

        public static string RichTextEditor_DialogInsert {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogInsert", resourceCulture);
            }
        }
        
        public static string RichTextEditor_DialogUpdate {
            get {
                return ResourceManager.GetString("RichTextEditor_DialogUpdate", resourceCulture);
            }
        }

        public static string RichTextEditor_Dimension {
            get {
                return ResourceManager.GetString("RichTextEditor_Dimension", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Display {
            get {
                return ResourceManager.GetString("RichTextEditor_Display", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditAudioHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_EditAudioHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditImageHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_EditImageHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditLink {
            get {
                return ResourceManager.GetString("RichTextEditor_EditLink", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EditVideoHeader {
            get {
                return ResourceManager.GetString("RichTextEditor_EditVideoHeader", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EmbedUrl {
            get {
                return ResourceManager.GetString("RichTextEditor_EmbedUrl", resourceCulture);
            }
        }
        
        public static string RichTextEditor_EmbedVideoUploadMessage {
            get {
                return ResourceManager.GetString("RichTextEditor_EmbedVideoUploadMessage", resourceCulture);
            }
        }

        public static string RichTextEditor_Export_To_PDF {
            get {
                return ResourceManager.GetString("RichTextEditor_Export_To_PDF", resourceCulture);
            }
        }
        
        public static string RichTextEditor_Export_To_Word {
            get {
                return ResourceManager.GetString("RichTextEditor_Export_To_Word", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontColor {
            get {
                return ResourceManager.GetString("RichTextEditor_FontColor", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontName {
            get {
                return ResourceManager.GetString("RichTextEditor_FontName", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameArial {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameArial", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameGeorgia {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameGeorgia", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameImpact {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameImpact", resourceCulture);
            }
        }
        
        public static string RichTextEditor_FontNameSegoeUI {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameSegoeUI", resourceCulture);
            }
        }

        public static string RichTextEditor_FontNameTahoma {
            get {
                return ResourceManager.GetString("RichTextEditor_FontNameTahoma", resourceCulture);
            }
        }
    }
}
