namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        public static string Spreadsheet_PROB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613427), resourceCulture);
            }
        }
        
        public static string Spreadsheet_PRODUCT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613452), resourceCulture);
            }
        }
        
        public static string Spreadsheet_PROPER {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613474), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Protectbook {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613497), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ProtectError {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613531), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Protection {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613564), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ProtectSheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613591), resourceCulture);
            }
        }
        
        public static string Spreadsheet_PV {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613624), resourceCulture);
            }
        }
        
        public static string Spreadsheet_QUARTILE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613643), resourceCulture);
            }
        }
        
        public static string Spreadsheet_QUOTIENT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613672), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RADIANS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613693), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RAND {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613723), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RANDBETWEEN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613748), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RangeName {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612750), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RangeNotFound {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612778), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RangeRequired {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612810), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RangeValue {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612842), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RANK {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612869), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RATE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612894), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Reapply {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612919), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RECEIVED {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612941), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Redo {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612970), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RemoveHyperlink {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874612995), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Rename {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613025), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RenameSheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613056), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RenameSheetTo {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613082), resourceCulture);
            }
        }
        
        public static string Spreadsheet_REPLACE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613114), resourceCulture);
            }
        }
        
        public static string Spreadsheet_REPLACEB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613144), resourceCulture);
            }
        }
        
        public static string Spreadsheet_REPT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613165), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RequiredPassword {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613190), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Review {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613227), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RIGHT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614274), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RIGHTB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614298), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROMAN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614321), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROUND {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614345), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROUNDDOWN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614369), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROUNDUP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614397), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROW {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614427), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ROWS {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614445), resourceCulture);
            }
        }
        
        public static string Spreadsheet_RSQ {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614470), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Save {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614496), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SaveAs {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614513), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Scientific {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614544), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Scope {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614571), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Search {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614595), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SEARCHB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614618), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SEARCHFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614648), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SECOND {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614680), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SegoePrint {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614703), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SegoeScript {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614730), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SegoeUI {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614764), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SelectAll {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613762), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SelectedRange {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613790), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SelectLockedCells {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613822), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SelectUnLockedCells {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613858), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SERIESSUM {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613900), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SheetOptions {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613928), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ShortDate {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613953), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SIGN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874613981), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SIN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614006), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SingleCell {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614032), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SingleRange {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614059), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SINH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614085), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SKEW {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614110), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SLN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614135), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SLOPE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614153), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SMALL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614177), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Sort {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614201), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SortAscending {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614226), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SortDescending {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614258), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SortFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615313), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SORTFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615348), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Spreadsheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615374), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SQRT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615408), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SQRTPI {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615425), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STANDARDIZE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615456), resourceCulture);
            }
        }
        
        public static string Spreadsheet_StartsWith {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615482), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STDEV {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615509), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STDEVA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615533), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STDEVP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615564), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STDEVPA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615587), resourceCulture);
            }
        }
        
        public static string Spreadsheet_STEYX {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615609), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Strikethrough {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615633), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUBSTITUTE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615665), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUBTOTAL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615700), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUM {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615721), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMIF {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615747), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMPRODUCT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615771), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMSQ {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615798), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMX2MY2 {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614798), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMX2PY2 {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614827), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SUMXMY2 {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614856), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SWITCH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614878), resourceCulture);
            }
        }
        
        public static string Spreadsheet_SYD {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614901), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Symbol {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614927), resourceCulture);
            }
        }
        
        public static string Spreadsheet_T {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614950), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TAN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614970), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TANH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874614996), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Text {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615013), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TEXTBEFORE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615038), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TextFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615065), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TEXTFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615100), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TEXTJOIN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615126), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TEXTSPLIT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615155), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ThisMonth {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615183), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ThisQuarter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615211), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ThisWeek {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615237), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ThisYear {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615266), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Time {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615295), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TimeFilter {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616344), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TIMEFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616371), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TimesNewRoman {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616397), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TIMEVALUE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616429), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TOCOL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616457), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Today {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616481), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TODAYFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616505), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Tomorrow {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616538), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TOROW {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616567), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TRANSPOSE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616591), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TRIM {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616619), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TRIMMEAN {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616644), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TRUE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616665), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TRUNC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616690), resourceCulture);
            }
        }
        
        public static string Spreadsheet_TYPE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616714), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Underline {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616739), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Undo {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616767), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UNIQUE {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616792), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UnlockedRanges {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616815), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UnlockRange {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615822), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Unprotectbook {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615856), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UnprotectSheet {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615888), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Update {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615919), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UpdateRange {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615942), resourceCulture);
            }
        }
        
        public static string Spreadsheet_UPPER {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874615976), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Value {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616000), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VALUEFormula {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616024), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VALUETOTEXT {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616049), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VAR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616083), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VARA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616101), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VARP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616126), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VARPA {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616151), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VDB {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616175), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Verdana {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616193), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VerticalAlignment {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616223), resourceCulture);
            }
        }
        
        public static string Spreadsheet_VLOOKUP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616259), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WEEKDAY {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616281), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WEEKNUM {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616311), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WEIBULL {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617357), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Windings {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617387), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WorkBook {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617416), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WORKDAY {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617437), resourceCulture);
            }
        }
        
        public static string Spreadsheet_WrapText {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617467), resourceCulture);
            }
        }
        
        public static string Spreadsheet_XIRR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617496), resourceCulture);
            }
        }
        
        public static string Spreadsheet_XLOOKUP {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617513), resourceCulture);
            }
        }
        
        public static string Spreadsheet_XMATCH {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617543), resourceCulture);
            }
        }
        
        public static string Spreadsheet_YEAR {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617566), resourceCulture);
            }
        }
        
        public static string Spreadsheet_YEARFRAC {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617591), resourceCulture);
            }
        }
        
        public static string Spreadsheet_Yesterday {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617620), resourceCulture);
            }
        }
        
        public static string Spreadsheet_ZTEST {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617648), resourceCulture);
            }
        }
        
        public static string Stepper_Optional {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617672), resourceCulture);
            }
        }
        
        public static string Tab_CloseButtonTitle {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617689), resourceCulture);
            }
        }
        
        public static string Time_Hour {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617718), resourceCulture);
            }
        }
        
        public static string Time_Minute {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617734), resourceCulture);
            }
        }
        
        public static string Time_Second {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617756), resourceCulture);
            }
        }
        
        public static string TimePicker_Placeholder {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617770), resourceCulture);
            }
        }
        
        public static string Toast_Close {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617797), resourceCulture);
            }
        }
        
        public static string Uploader_Abort {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617819), resourceCulture);
            }
        }
        
        public static string Uploader_Browse {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617838), resourceCulture);
            }
        }
        
        public static string Uploader_Cancel {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616840), resourceCulture);
            }
        }
        
        public static string Uploader_Clear {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616858), resourceCulture);
            }
        }
        
        public static string Uploader_Delete {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616877), resourceCulture);
            }
        }
        
        public static string Uploader_DropFilesHint {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616903), resourceCulture);
            }
        }
        
        public static string Uploader_FileUploadCancel {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616930), resourceCulture);
            }
        }
        
        public static string Uploader_InProgress {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616962), resourceCulture);
            }
        }
        
        public static string Uploader_InvalidFileName {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874616992), resourceCulture);
            }
        }
        
        public static string Uploader_InvalidFileType {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617017), resourceCulture);
            }
        }
        
        public static string Uploader_InvalidMaxFileSize {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617050), resourceCulture);
            }
        }
        
        public static string Uploader_InvalidMinFileSize {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617088), resourceCulture);
            }
        }
        
        public static string Uploader_Pause {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617118), resourceCulture);
            }
        }
        
        public static string Uploader_PauseUpload {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617137), resourceCulture);
            }
        }
        
        public static string Uploader_ReadyToUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617166), resourceCulture);
            }
        }
        
        public static string Uploader_Remove {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617202), resourceCulture);
            }
        }
        
        public static string Uploader_RemovedFailedMessage {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617228), resourceCulture);
            }
        }
        
        public static string Uploader_RemovedSuccessMessage {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617264), resourceCulture);
            }
        }
        
        public static string Uploader_Resume {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617299), resourceCulture);
            }
        }
        
        public static string Uploader_Retry {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617317), resourceCulture);
            }
        }
        
        public static string Uploader_Upload {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874617344), resourceCulture);
            }
        }
        
        public static string Uploader_UploadFailedMessage {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874618386), resourceCulture);
            }
        }
        
        public static string Uploader_UploadSuccessMessage {
            get {
                return ResourceManager.GetString(StringTable.bhg(-874618423), resourceCulture);
            }
        }
    }
}
