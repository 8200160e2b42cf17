namespace Ixlalix.UI.Resources
{
    public partial class SfResources
    {
        public static string Spreadsheet_FALSE {
            get {
                return ResourceManager.GetString("Spreadsheet_FALSE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_FDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_File {
            get {
                return ResourceManager.GetString("Spreadsheet_File", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FileName {
            get {
                return ResourceManager.GetString("Spreadsheet_FileName", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Filter {
            get {
                return ResourceManager.GetString("Spreadsheet_Filter", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FilterByCellValue {
            get {
                return ResourceManager.GetString("Spreadsheet_FilterByCellValue", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FilterOperator {
            get {
                return ResourceManager.GetString("Spreadsheet_FilterOperator", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FilterValue {
            get {
                return ResourceManager.GetString("Spreadsheet_FilterValue", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FIND {
            get {
                return ResourceManager.GetString("Spreadsheet_FIND", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FINDB {
            get {
                return ResourceManager.GetString("Spreadsheet_FINDB", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FINV {
            get {
                return ResourceManager.GetString("Spreadsheet_FINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FISHER {
            get {
                return ResourceManager.GetString("Spreadsheet_FISHER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FISHERINV {
            get {
                return ResourceManager.GetString("Spreadsheet_FISHERINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FIXED {
            get {
                return ResourceManager.GetString("Spreadsheet_FIXED", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FLOOR {
            get {
                return ResourceManager.GetString("Spreadsheet_FLOOR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Font {
            get {
                return ResourceManager.GetString("Spreadsheet_Font", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FontColor {
            get {
                return ResourceManager.GetString("Spreadsheet_FontColor", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FontSize {
            get {
                return ResourceManager.GetString("Spreadsheet_FontSize", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FORECAST {
            get {
                return ResourceManager.GetString("Spreadsheet_FORECAST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FormatCells {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatCells", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FormatColumns {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatColumns", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FormatRows {
            get {
                return ResourceManager.GetString("Spreadsheet_FormatRows", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FormulaBar {
            get {
                return ResourceManager.GetString("Spreadsheet_FormulaBar", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Formulas {
            get {
                return ResourceManager.GetString("Spreadsheet_Formulas", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Fraction {
            get {
                return ResourceManager.GetString("Spreadsheet_Fraction", resourceCulture);
            }
        }
        
        public static string Spreadsheet_function {
            get {
                return ResourceManager.GetString("Spreadsheet_function", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FV {
            get {
                return ResourceManager.GetString("Spreadsheet_FV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_FVSCHEDULE {
            get {
                return ResourceManager.GetString("Spreadsheet_FVSCHEDULE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GAMMADIST {
            get {
                return ResourceManager.GetString("Spreadsheet_GAMMADIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GAMMAINV {
            get {
                return ResourceManager.GetString("Spreadsheet_GAMMAINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GAMMALN {
            get {
                return ResourceManager.GetString("Spreadsheet_GAMMALN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GCD {
            get {
                return ResourceManager.GetString("Spreadsheet_GCD", resourceCulture);
            }
        }
        
        public static string Spreadsheet_General {
            get {
                return ResourceManager.GetString("Spreadsheet_General", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GEOMEAN {
            get {
                return ResourceManager.GetString("Spreadsheet_GEOMEAN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Georgia {
            get {
                return ResourceManager.GetString("Spreadsheet_Georgia", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GESTEP {
            get {
                return ResourceManager.GetString("Spreadsheet_GESTEP", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GreaterThan {
            get {
                return ResourceManager.GetString("Spreadsheet_GreaterThan", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GreaterThanOrEqual {
            get {
                return ResourceManager.GetString("Spreadsheet_GreaterThanOrEqual", resourceCulture);
            }
        }
        
        public static string Spreadsheet_GROWTH {
            get {
                return ResourceManager.GetString("Spreadsheet_GROWTH", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HARMEAN {
            get {
                return ResourceManager.GetString("Spreadsheet_HARMEAN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HEX2BIN {
            get {
                return ResourceManager.GetString("Spreadsheet_HEX2BIN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HEX2DEC {
            get {
                return ResourceManager.GetString("Spreadsheet_HEX2DEC", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HEX2OCT {
            get {
                return ResourceManager.GetString("Spreadsheet_HEX2OCT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Hide {
            get {
                return ResourceManager.GetString("Spreadsheet_Hide", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HLOOKUP {
            get {
                return ResourceManager.GetString("Spreadsheet_HLOOKUP", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Home {
            get {
                return ResourceManager.GetString("Spreadsheet_Home", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HorizontalAlignment {
            get {
                return ResourceManager.GetString("Spreadsheet_HorizontalAlignment", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HOUR {
            get {
                return ResourceManager.GetString("Spreadsheet_HOUR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Hyperlink {
            get {
                return ResourceManager.GetString("Spreadsheet_Hyperlink", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HYPERLINKFormula {
            get {
                return ResourceManager.GetString("Spreadsheet_HYPERLINKFormula", resourceCulture);
            }
        }
        
        public static string Spreadsheet_HYPGEOMDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_HYPGEOMDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IF {
            get {
                return ResourceManager.GetString("Spreadsheet_IF", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IFERROR {
            get {
                return ResourceManager.GetString("Spreadsheet_IFERROR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IFS {
            get {
                return ResourceManager.GetString("Spreadsheet_IFS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMABS {
            get {
                return ResourceManager.GetString("Spreadsheet_IMABS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Image {
            get {
                return ResourceManager.GetString("Spreadsheet_Image", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMAGINARY {
            get {
                return ResourceManager.GetString("Spreadsheet_IMAGINARY", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMARGUMENT {
            get {
                return ResourceManager.GetString("Spreadsheet_IMARGUMENT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMCONJUGATE {
            get {
                return ResourceManager.GetString("Spreadsheet_IMCONJUGATE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMCOS {
            get {
                return ResourceManager.GetString("Spreadsheet_IMCOS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMDIV {
            get {
                return ResourceManager.GetString("Spreadsheet_IMDIV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMEXP {
            get {
                return ResourceManager.GetString("Spreadsheet_IMEXP", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMLN {
            get {
                return ResourceManager.GetString("Spreadsheet_IMLN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMLOG10 {
            get {
                return ResourceManager.GetString("Spreadsheet_IMLOG10", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMLOG2 {
            get {
                return ResourceManager.GetString("Spreadsheet_IMLOG2", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Impact {
            get {
                return ResourceManager.GetString("Spreadsheet_Impact", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMPOWER {
            get {
                return ResourceManager.GetString("Spreadsheet_IMPOWER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMPRODUCT {
            get {
                return ResourceManager.GetString("Spreadsheet_IMPRODUCT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMREAL {
            get {
                return ResourceManager.GetString("Spreadsheet_IMREAL", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMSIN {
            get {
                return ResourceManager.GetString("Spreadsheet_IMSIN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMSQRT {
            get {
                return ResourceManager.GetString("Spreadsheet_IMSQRT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMSUB {
            get {
                return ResourceManager.GetString("Spreadsheet_IMSUB", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IMSUM {
            get {
                return ResourceManager.GetString("Spreadsheet_IMSUM", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IncorrectPassword {
            get {
                return ResourceManager.GetString("Spreadsheet_IncorrectPassword", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INDEX {
            get {
                return ResourceManager.GetString("Spreadsheet_INDEX", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INDIRECT {
            get {
                return ResourceManager.GetString("Spreadsheet_INDIRECT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INFO {
            get {
                return ResourceManager.GetString("Spreadsheet_INFO", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Insert {
            get {
                return ResourceManager.GetString("Spreadsheet_Insert", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertColumns {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertColumns", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertFunction {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertFunction", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertHyperlinks {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertHyperlinks", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertLeft {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertLeft", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertLink {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertLink", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertRight {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertRight", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertRows {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertRows", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertRowsAbove {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertRowsAbove", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InsertRowsBelow {
            get {
                return ResourceManager.GetString("Spreadsheet_InsertRowsBelow", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INT {
            get {
                return ResourceManager.GetString("Spreadsheet_INT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INTERCEPT {
            get {
                return ResourceManager.GetString("Spreadsheet_INTERCEPT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_INTRATE {
            get {
                return ResourceManager.GetString("Spreadsheet_INTRATE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidFileNameMessage {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidFileNameMessage", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidLinkAddress {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidLinkAddress", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidNameRule1 {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidNameRule1", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidNameRule2 {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidNameRule2", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidNameRule3 {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidNameRule3", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidNameSyntax {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidNameSyntax", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidPassword {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidPassword", resourceCulture);
            }
        }
        
        public static string Spreadsheet_InvalidRangeFormat {
            get {
                return ResourceManager.GetString("Spreadsheet_InvalidRangeFormat", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IPMT {
            get {
                return ResourceManager.GetString("Spreadsheet_IPMT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_IRR {
            get {
                return ResourceManager.GetString("Spreadsheet_IRR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISBLANK {
            get {
                return ResourceManager.GetString("Spreadsheet_ISBLANK", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISERR {
            get {
                return ResourceManager.GetString("Spreadsheet_ISERR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISERROR {
            get {
                return ResourceManager.GetString("Spreadsheet_ISERROR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISEVEN {
            get {
                return ResourceManager.GetString("Spreadsheet_ISEVEN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISLOGICAL {
            get {
                return ResourceManager.GetString("Spreadsheet_ISLOGICAL", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISNA {
            get {
                return ResourceManager.GetString("Spreadsheet_ISNA", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISNONTEXT {
            get {
                return ResourceManager.GetString("Spreadsheet_ISNONTEXT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISNUMBER {
            get {
                return ResourceManager.GetString("Spreadsheet_ISNUMBER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISODD {
            get {
                return ResourceManager.GetString("Spreadsheet_ISODD", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISPMT {
            get {
                return ResourceManager.GetString("Spreadsheet_ISPMT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISREF {
            get {
                return ResourceManager.GetString("Spreadsheet_ISREF", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ISTEXT {
            get {
                return ResourceManager.GetString("Spreadsheet_ISTEXT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Italic {
            get {
                return ResourceManager.GetString("Spreadsheet_Italic", resourceCulture);
            }
        }
        
        public static string Spreadsheet_KeepSourceFormat {
            get {
                return ResourceManager.GetString("Spreadsheet_KeepSourceFormat", resourceCulture);
            }
        }
        
        public static string Spreadsheet_KeepTextOnly {
            get {
                return ResourceManager.GetString("Spreadsheet_KeepTextOnly", resourceCulture);
            }
        }
        
        public static string Spreadsheet_KURT {
            get {
                return ResourceManager.GetString("Spreadsheet_KURT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LAMBDA {
            get {
                return ResourceManager.GetString("Spreadsheet_LAMBDA", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LARGE {
            get {
                return ResourceManager.GetString("Spreadsheet_LARGE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LastMonth {
            get {
                return ResourceManager.GetString("Spreadsheet_LastMonth", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LastQuarter {
            get {
                return ResourceManager.GetString("Spreadsheet_LastQuarter", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LastWeek {
            get {
                return ResourceManager.GetString("Spreadsheet_LastWeek", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LastYear {
            get {
                return ResourceManager.GetString("Spreadsheet_LastYear", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LCM {
            get {
                return ResourceManager.GetString("Spreadsheet_LCM", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LEFT {
            get {
                return ResourceManager.GetString("Spreadsheet_LEFT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LEFTB {
            get {
                return ResourceManager.GetString("Spreadsheet_LEFTB", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LEN {
            get {
                return ResourceManager.GetString("Spreadsheet_LEN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LENB {
            get {
                return ResourceManager.GetString("Spreadsheet_LENB", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LessThan {
            get {
                return ResourceManager.GetString("Spreadsheet_LessThan", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LessThanOrEqual {
            get {
                return ResourceManager.GetString("Spreadsheet_LessThanOrEqual", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LET {
            get {
                return ResourceManager.GetString("Spreadsheet_LET", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Link {
            get {
                return ResourceManager.GetString("Spreadsheet_Link", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LinkOpenFailed {
            get {
                return ResourceManager.GetString("Spreadsheet_LinkOpenFailed", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LinkReferenceMissing {
            get {
                return ResourceManager.GetString("Spreadsheet_LinkReferenceMissing", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LN {
            get {
                return ResourceManager.GetString("Spreadsheet_LN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOG {
            get {
                return ResourceManager.GetString("Spreadsheet_LOG", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOG10 {
            get {
                return ResourceManager.GetString("Spreadsheet_LOG10", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOGEST {
            get {
                return ResourceManager.GetString("Spreadsheet_LOGEST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOGINV {
            get {
                return ResourceManager.GetString("Spreadsheet_LOGINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOGNORMDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_LOGNORMDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LongDate {
            get {
                return ResourceManager.GetString("Spreadsheet_LongDate", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOOKUP {
            get {
                return ResourceManager.GetString("Spreadsheet_LOOKUP", resourceCulture);
            }
        }
        
        public static string Spreadsheet_LOWER {
            get {
                return ResourceManager.GetString("Spreadsheet_LOWER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ManageNames {
            get {
                return ResourceManager.GetString("Spreadsheet_ManageNames", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ManageProtection {
            get {
                return ResourceManager.GetString("Spreadsheet_ManageProtection", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Manual {
            get {
                return ResourceManager.GetString("Spreadsheet_Manual", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MATCH {
            get {
                return ResourceManager.GetString("Spreadsheet_MATCH", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MatchCase {
            get {
                return ResourceManager.GetString("Spreadsheet_MatchCase", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MAX {
            get {
                return ResourceManager.GetString("Spreadsheet_MAX", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MAXA {
            get {
                return ResourceManager.GetString("Spreadsheet_MAXA", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MAXIFS {
            get {
                return ResourceManager.GetString("Spreadsheet_MAXIFS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MDETERM {
            get {
                return ResourceManager.GetString("Spreadsheet_MDETERM", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MEDIAN {
            get {
                return ResourceManager.GetString("Spreadsheet_MEDIAN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MergeFormat {
            get {
                return ResourceManager.GetString("Spreadsheet_MergeFormat", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MicrosoftExcel {
            get {
                return ResourceManager.GetString("Spreadsheet_MicrosoftExcel", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MicrosoftExcel972003 {
            get {
                return ResourceManager.GetString("Spreadsheet_MicrosoftExcel972003", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MID {
            get {
                return ResourceManager.GetString("Spreadsheet_MID", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MIDB {
            get {
                return ResourceManager.GetString("Spreadsheet_MIDB", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MIN {
            get {
                return ResourceManager.GetString("Spreadsheet_MIN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MINA {
            get {
                return ResourceManager.GetString("Spreadsheet_MINA", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MINIFS {
            get {
                return ResourceManager.GetString("Spreadsheet_MINIFS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MINUTE {
            get {
                return ResourceManager.GetString("Spreadsheet_MINUTE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MINVERSE {
            get {
                return ResourceManager.GetString("Spreadsheet_MINVERSE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MIRR {
            get {
                return ResourceManager.GetString("Spreadsheet_MIRR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MMULT {
            get {
                return ResourceManager.GetString("Spreadsheet_MMULT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MOD {
            get {
                return ResourceManager.GetString("Spreadsheet_MOD", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MODE {
            get {
                return ResourceManager.GetString("Spreadsheet_MODE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MONTH {
            get {
                return ResourceManager.GetString("Spreadsheet_MONTH", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MoveLeft {
            get {
                return ResourceManager.GetString("Spreadsheet_MoveLeft", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MoveRight {
            get {
                return ResourceManager.GetString("Spreadsheet_MoveRight", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MROUND {
            get {
                return ResourceManager.GetString("Spreadsheet_MROUND", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MULTINOMIAL {
            get {
                return ResourceManager.GetString("Spreadsheet_MULTINOMIAL", resourceCulture);
            }
        }
        
        public static string Spreadsheet_MultiRange {
            get {
                return ResourceManager.GetString("Spreadsheet_MultiRange", resourceCulture);
            }
        }
        
        public static string Spreadsheet_N {
            get {
                return ResourceManager.GetString("Spreadsheet_N", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NA {
            get {
                return ResourceManager.GetString("Spreadsheet_NA", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NameBox {
            get {
                return ResourceManager.GetString("Spreadsheet_NameBox", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NameExists {
            get {
                return ResourceManager.GetString("Spreadsheet_NameExists", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NameManager {
            get {
                return ResourceManager.GetString("Spreadsheet_NameManager", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NameRequired {
            get {
                return ResourceManager.GetString("Spreadsheet_NameRequired", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NEGBINOMDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_NEGBINOMDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NETWORKDAYS {
            get {
                return ResourceManager.GetString("Spreadsheet_NETWORKDAYS", resourceCulture);
            }
        }
        
        public static string Spreadsheet_New {
            get {
                return ResourceManager.GetString("Spreadsheet_New", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NextMonth {
            get {
                return ResourceManager.GetString("Spreadsheet_NextMonth", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NextQuarter {
            get {
                return ResourceManager.GetString("Spreadsheet_NextQuarter", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NextWeek {
            get {
                return ResourceManager.GetString("Spreadsheet_NextWeek", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NextYear {
            get {
                return ResourceManager.GetString("Spreadsheet_NextYear", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NoDataInRange {
            get {
                return ResourceManager.GetString("Spreadsheet_NoDataInRange", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NoRecords {
            get {
                return ResourceManager.GetString("Spreadsheet_NoRecords", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NoResult {
            get {
                return ResourceManager.GetString("Spreadsheet_NoResult", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NORMDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_NORMDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NORMINV {
            get {
                return ResourceManager.GetString("Spreadsheet_NORMINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NORMSDIST {
            get {
                return ResourceManager.GetString("Spreadsheet_NORMSDIST", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NORMSINV {
            get {
                return ResourceManager.GetString("Spreadsheet_NORMSINV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NOT {
            get {
                return ResourceManager.GetString("Spreadsheet_NOT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NotEqual {
            get {
                return ResourceManager.GetString("Spreadsheet_NotEqual", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NOW {
            get {
                return ResourceManager.GetString("Spreadsheet_NOW", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NPER {
            get {
                return ResourceManager.GetString("Spreadsheet_NPER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NPV {
            get {
                return ResourceManager.GetString("Spreadsheet_NPV", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Number {
            get {
                return ResourceManager.GetString("Spreadsheet_Number", resourceCulture);
            }
        }
        
        public static string Spreadsheet_NumberFilter {
            get {
                return ResourceManager.GetString("Spreadsheet_NumberFilter", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OCT2BIN {
            get {
                return ResourceManager.GetString("Spreadsheet_OCT2BIN", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OCT2DEC {
            get {
                return ResourceManager.GetString("Spreadsheet_OCT2DEC", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OCT2HEX {
            get {
                return ResourceManager.GetString("Spreadsheet_OCT2HEX", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ODD {
            get {
                return ResourceManager.GetString("Spreadsheet_ODD", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OFFSET {
            get {
                return ResourceManager.GetString("Spreadsheet_OFFSET", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OkButton {
            get {
                return ResourceManager.GetString("Spreadsheet_OkButton", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Open {
            get {
                return ResourceManager.GetString("Spreadsheet_Open", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OpenHyperlink {
            get {
                return ResourceManager.GetString("Spreadsheet_OpenHyperlink", resourceCulture);
            }
        }
        
        public static string Spreadsheet_operation {
            get {
                return ResourceManager.GetString("Spreadsheet_operation", resourceCulture);
            }
        }
        
        public static string Spreadsheet_OR {
            get {
                return ResourceManager.GetString("Spreadsheet_OR", resourceCulture);
            }
        }
        
        public static string Spreadsheet_ORFormula {
            get {
                return ResourceManager.GetString("Spreadsheet_ORFormula", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Password {
            get {
                return ResourceManager.GetString("Spreadsheet_Password", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PasswordMatch {
            get {
                return ResourceManager.GetString("Spreadsheet_PasswordMatch", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PasswordOptional {
            get {
                return ResourceManager.GetString("Spreadsheet_PasswordOptional", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Paste {
            get {
                return ResourceManager.GetString("Spreadsheet_Paste", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PEARSON {
            get {
                return ResourceManager.GetString("Spreadsheet_PEARSON", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Percentage {
            get {
                return ResourceManager.GetString("Spreadsheet_Percentage", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PERCENTILE {
            get {
                return ResourceManager.GetString("Spreadsheet_PERCENTILE", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PERCENTRANK {
            get {
                return ResourceManager.GetString("Spreadsheet_PERCENTRANK", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PERMUT {
            get {
                return ResourceManager.GetString("Spreadsheet_PERMUT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PI {
            get {
                return ResourceManager.GetString("Spreadsheet_PI", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PickCategory {
            get {
                return ResourceManager.GetString("Spreadsheet_PickCategory", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PMT {
            get {
                return ResourceManager.GetString("Spreadsheet_PMT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_POISSON {
            get {
                return ResourceManager.GetString("Spreadsheet_POISSON", resourceCulture);
            }
        }
        
        public static string Spreadsheet_POWER {
            get {
                return ResourceManager.GetString("Spreadsheet_POWER", resourceCulture);
            }
        }
        
        public static string Spreadsheet_PPMT {
            get {
                return ResourceManager.GetString("Spreadsheet_PPMT", resourceCulture);
            }
        }
        
        public static string Spreadsheet_Print {
            get {
                return ResourceManager.GetString("Spreadsheet_Print", resourceCulture);
            }
        }
    }
}
