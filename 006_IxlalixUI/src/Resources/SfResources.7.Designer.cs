namespace Ixlalix.UI.Resources
{
    public partial class SfResources
    {
        
        public static string RichTextEditor_FontNameTimesNewRoman {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593237), resourceCulture);
            }
        }

        public static string RichTextEditor_FontNameVerdana {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592258), resourceCulture);
            }
        }

        public static string RichTextEditor_FontSize {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592293), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatPainter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592327), resourceCulture);
            }
        }

        public static string RichTextEditor_Formats {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592364), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownCode {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592391), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading1 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592430), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading2 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592473), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading3 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592524), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading4 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592567), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading5 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592610), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading6 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592653), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading7 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592704), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading8 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874592747), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownHeading9 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593814), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownParagraph {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593857), resourceCulture);
            }
        }

        public static string RichTextEditor_FormatsDropDownQuotation {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593907), resourceCulture);
            }
        }

        public static string RichTextEditor_Fullscreen {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593949), resourceCulture);
            }
        }

        public static string RichTextEditor_HorizontalLine {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593981), resourceCulture);
            }
        }

        public static string RichTextEditor_Image {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594017), resourceCulture);
            }
        }

        public static string RichTextEditor_Image_Link_AriaLabel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594046), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageAlternateText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594092), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageCaption {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594132), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageDeviceUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594162), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageDisplayDropDownBreak {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594212), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageDisplayDropDownInline {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594253), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874594301), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageHeight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593316), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageInsertLinkHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593347), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageLinkHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593392), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageSizeHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593427), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593462), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageUrl {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593502), resourceCulture);
            }
        }

        public static string RichTextEditor_ImageWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593536), resourceCulture);
            }
        }

        public static string RichTextEditor_Import_From_Word {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593568), resourceCulture);
            }
        }

        public static string RichTextEditor_ImportDeviceUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593602), resourceCulture);
            }
        }

        public static string RichTextEditor_ImportHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593651), resourceCulture);
            }
        }

        public static string RichTextEditor_ImportUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593681), resourceCulture);
            }
        }

        public static string RichTextEditor_Indent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593728), resourceCulture);
            }
        }

        public static string RichTextEditor_InlineCode {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593756), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertCode {
            get {
                return ResourceManager.GetString(StringTable.Get(-874593788), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertColumnLeft {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627612), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertColumnRight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627646), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertLink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627687), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertRowAfter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627719), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertRowBefore {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627755), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertTableBtn {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627790), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertTableColumnTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627826), resourceCulture);
            }
        }

        public static string RichTextEditor_InsertTableRowTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627870), resourceCulture);
            }
        }

        public static string RichTextEditor_Italic {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627909), resourceCulture);
            }
        }

        public static string RichTextEditor_JustifyCenter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627937), resourceCulture);
            }
        }

        public static string RichTextEditor_JustifyFull {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627974), resourceCulture);
            }
        }

        public static string RichTextEditor_JustifyLeft {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628005), resourceCulture);
            }
        }

        public static string RichTextEditor_JustifyRight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628044), resourceCulture);
            }
        }

        public static string RichTextEditor_KeepFormat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628074), resourceCulture);
            }
        }

        public static string RichTextEditor_Link_AriaLabel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627082), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627118), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkOpenInNewWindow {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627150), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627189), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627223), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkTooltipLabel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627256), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkUrl {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627290), resourceCulture);
            }
        }

        public static string RichTextEditor_LinkWebUrl {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627317), resourceCulture);
            }
        }

        public static string RichTextEditor_LowerCase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627349), resourceCulture);
            }
        }

        public static string RichTextEditor_Maximize {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627382), resourceCulture);
            }
        }

        public static string RichTextEditor_MdImageLink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627416), resourceCulture);
            }
        }

        public static string RichTextEditor_Minimize {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627447), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatList {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627473), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListLowerAlpha {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627515), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListLowerGreek {
            get {
                return ResourceManager.GetString(StringTable.Get(-874627563), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListLowerRoman {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628635), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListNone {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628683), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListNumber {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628721), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListUpperAlpha {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628765), resourceCulture);
            }
        }

        public static string RichTextEditor_NumberFormatListUpperRoman {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628813), resourceCulture);
            }
        }

        public static string RichTextEditor_OpenLink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628861), resourceCulture);
            }
        }

        public static string RichTextEditor_OrderedList {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628895), resourceCulture);
            }
        }

        public static string RichTextEditor_Outdent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628926), resourceCulture);
            }
        }

        public static string RichTextEditor_Paste {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628953), resourceCulture);
            }
        }

        public static string RichTextEditor_PasteDialogCancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628982), resourceCulture);
            }
        }

        public static string RichTextEditor_PasteDialogOk {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629023), resourceCulture);
            }
        }

        public static string RichTextEditor_PasteFormat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629060), resourceCulture);
            }
        }

        public static string RichTextEditor_PasteFormatContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629091), resourceCulture);
            }
        }

        public static string RichTextEditor_PlainText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628107), resourceCulture);
            }
        }

        public static string RichTextEditor_Preview {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628140), resourceCulture);
            }
        }

        public static string RichTextEditor_Print {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628167), resourceCulture);
            }
        }

        public static string RichTextEditor_Redo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628196), resourceCulture);
            }
        }

        public static string RichTextEditor_Remove {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628218), resourceCulture);
            }
        }

        public static string RichTextEditor_RemoveLink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628246), resourceCulture);
            }
        }

        public static string RichTextEditor_RemoveTable {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628278), resourceCulture);
            }
        }

        public static string RichTextEditor_Replace {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628309), resourceCulture);
            }
        }

        public static string RichTextEditor_Rows {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628344), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuAudio {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628366), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuAudioDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628402), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuBlockQuote {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628451), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuBlockQuoteDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628490), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuCodeBlock {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628542), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuCodeBlockDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874628582), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading1 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629659), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading1Description {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629700), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading2 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629746), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading2Description {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629787), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading3 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629833), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading3Description {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629874), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading4 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629928), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuHeading4Description {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629961), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuImage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630015), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuImageDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630051), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuLink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630100), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuLinkDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630129), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuOrderedList {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629155), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuOrderedListDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629193), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuParagraph {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629252), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuParagraphDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629292), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuTable {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629337), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuTableDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629373), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuUnorderedList {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629422), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuUnorderedListDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629466), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuVideo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629523), resourceCulture);
            }
        }

        public static string RichTextEditor_SlashMenuVideoDescription {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629559), resourceCulture);
            }
        }

        public static string RichTextEditor_Sourcecode {
            get {
                return ResourceManager.GetString(StringTable.Get(-874629608), resourceCulture);
            }
        }

        public static string RichTextEditor_Strikethrough {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630664), resourceCulture);
            }
        }

        public static string RichTextEditor_Styles {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630693), resourceCulture);
            }
        }

        public static string RichTextEditor_Subscript {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630721), resourceCulture);
            }
        }

        public static string RichTextEditor_Superscript {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630754), resourceCulture);
            }
        }

        public static string RichTextEditor_TableCellBackground {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630785), resourceCulture);
            }
        }

        public static string RichTextEditor_TableCellHorizontalAlign {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630832), resourceCulture);
            }
        }

        public static string RichTextEditor_TableCellVerticalAlign {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630874), resourceCulture);
            }
        }

        public static string RichTextEditor_TableColText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630918), resourceCulture);
            }
        }

        public static string RichTextEditor_TableColumns {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630956), resourceCulture);
            }
        }

        public static string RichTextEditor_TableDialogHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630986), resourceCulture);
            }
        }

        public static string RichTextEditor_TableEditHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631027), resourceCulture);
            }
        }

        public static string RichTextEditor_TableEditProperties {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631062), resourceCulture);
            }
        }

        public static string RichTextEditor_TableHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631101), resourceCulture);
            }
        }

        public static string RichTextEditor_TableHeadingText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631140), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertColumnDropDownDelete {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630150), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertColumnDropDownLeft {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630201), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertColumnDropDownRight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630254), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertRowDropDownAfter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630306), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertRowDropDownBefore {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630353), resourceCulture);
            }
        }

        public static string RichTextEditor_TableInsertRowDropDownDelete {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630407), resourceCulture);
            }
        }

        public static string RichTextEditor_TableRemove {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630453), resourceCulture);
            }
        }

        public static string RichTextEditor_TableRows {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630492), resourceCulture);
            }
        }

        public static string RichTextEditor_TableStylesDropDownAlternateRows {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630517), resourceCulture);
            }
        }

        public static string RichTextEditor_TableStylesDropDownDashedBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630575), resourceCulture);
            }
        }

        public static string RichTextEditor_TableVerticalAlignDropDownBottom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874630626), resourceCulture);
            }
        }

        public static string RichTextEditor_TableVerticalAlignDropDownMiddle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631708), resourceCulture);
            }
        }

        public static string RichTextEditor_TableVerticalAlignDropDownTop {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631758), resourceCulture);
            }
        }

        public static string RichTextEditor_TableWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631811), resourceCulture);
            }
        }

        public static string RichTextEditor_TextPlaceholder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631843), resourceCulture);
            }
        }

        public static string RichTextEditor_Underline {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631878), resourceCulture);
            }
        }

        public static string RichTextEditor_Undo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631911), resourceCulture);
            }
        }

        public static string RichTextEditor_UnorderedList {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631933), resourceCulture);
            }
        }

        public static string RichTextEditor_UpperCase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631970), resourceCulture);
            }
        }

        public static string RichTextEditor_Video {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632003), resourceCulture);
            }
        }

        public static string RichTextEditor_Video_Align {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632032), resourceCulture);
            }
        }

        public static string RichTextEditor_Video_Dimension {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632063), resourceCulture);
            }
        }

        public static string RichTextEditor_Video_Display {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632098), resourceCulture);
            }
        }

        public static string RichTextEditor_Video_Remove {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632135), resourceCulture);
            }
        }

        public static string RichTextEditor_Video_Replace {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632165), resourceCulture);
            }
        }

        public static string RichTextEditor_VideoDeviceUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631178), resourceCulture);
            }
        }

        public static string RichTextEditor_VideoHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631228), resourceCulture);
            }
        }

        public static string RichTextEditor_VideoHeight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631259), resourceCulture);
            }
        }

        public static string RichTextEditor_VideoUploadMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631290), resourceCulture);
            }
        }

        public static string RichTextEditor_VideoWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631330), resourceCulture);
            }
        }

        public static string RichTextEditor_Viewside {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631362), resourceCulture);
            }
        }

        public static string RichTextEditor_WebUrl {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631396), resourceCulture);
            }
        }

        public static string Schedule_AddTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631424), resourceCulture);
            }
        }

        public static string Schedule_Agenda {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631448), resourceCulture);
            }
        }

        public static string Schedule_Alert {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631466), resourceCulture);
            }
        }

        public static string Schedule_AllDay {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631485), resourceCulture);
            }
        }

        public static string Schedule_BeginFrom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631511), resourceCulture);
            }
        }

        public static string Schedule_BlockAlert {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631534), resourceCulture);
            }
        }

        public static string Schedule_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631564), resourceCulture);
            }
        }

        public static string Schedule_CancelButton {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631582), resourceCulture);
            }
        }

        public static string Schedule_Close {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631610), resourceCulture);
            }
        }

        public static string Schedule_CreateError {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631629), resourceCulture);
            }
        }

        public static string Schedule_CreateEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874631658), resourceCulture);
            }
        }

        public static string Schedule_Day {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632711), resourceCulture);
            }
        }

        public static string Schedule_Delete {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632732), resourceCulture);
            }
        }

        public static string Schedule_DeleteButton {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632750), resourceCulture);
            }
        }

        public static string Schedule_DeleteContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632778), resourceCulture);
            }
        }

        public static string Schedule_DeleteEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632805), resourceCulture);
            }
        }

        public static string Schedule_DeleteMultipleContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632834), resourceCulture);
            }
        }

        public static string Schedule_DeleteMultipleEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632869), resourceCulture);
            }
        }

        public static string Schedule_DeleteSeries {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632906), resourceCulture);
            }
        }

        public static string Schedule_DeleteTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632934), resourceCulture);
            }
        }

        public static string Schedule_Description {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632963), resourceCulture);
            }
        }

        public static string Schedule_Edit {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632992), resourceCulture);
            }
        }

        public static string Schedule_EditContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633012), resourceCulture);
            }
        }

        public static string Schedule_EditEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633033), resourceCulture);
            }
        }

        public static string Schedule_EditFollowingEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633064), resourceCulture);
            }
        }

        public static string Schedule_EditRecurrence {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633094), resourceCulture);
            }
        }

        public static string Schedule_EditSeries {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633128), resourceCulture);
            }
        }

        public static string Schedule_EditTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633150), resourceCulture);
            }
        }

        public static string Schedule_EmptyContainer {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633173), resourceCulture);
            }
        }

        public static string Schedule_End {
            get {
                return ResourceManager.GetString(StringTable.Get(-874633207), resourceCulture);
            }
        }

        public static string Schedule_EndAt {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632204), resourceCulture);
            }
        }

        public static string Schedule_EndTime {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632223), resourceCulture);
            }
        }

        public static string Schedule_EndTimezone {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632248), resourceCulture);
            }
        }

        public static string Schedule_InvalidDateError {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632269), resourceCulture);
            }
        }

        public static string Schedule_Location {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632301), resourceCulture);
            }
        }

        public static string Schedule_LookForMore {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632325), resourceCulture);
            }
        }

        public static string Schedule_Month {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632354), resourceCulture);
            }
        }

        public static string Schedule_MonthAgenda {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632373), resourceCulture);
            }
        }

        public static string Schedule_More {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632402), resourceCulture);
            }
        }

        public static string Schedule_MoreDetails {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632422), resourceCulture);
            }
        }

        public static string Schedule_MoreEvents {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632451), resourceCulture);
            }
        }

        public static string Schedule_NewEvent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632473), resourceCulture);
            }
        }

        public static string Schedule_next {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632497), resourceCulture);
            }
        }

        public static string Schedule_No {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632517), resourceCulture);
            }
        }

        public static string Schedule_NoEvents {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632539), resourceCulture);
            }
        }

        public static string Schedule_NoRecords {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632563), resourceCulture);
            }
        }

        public static string Schedule_NoTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632586), resourceCulture);
            }
        }

        public static string Schedule_Occurrence {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632611), resourceCulture);
            }
        }

        public static string Schedule_Ok {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632633), resourceCulture);
            }
        }

        public static string Schedule_Overlap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632655), resourceCulture);
            }
        }

        public static string Schedule_Previous {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632680), resourceCulture);
            }
        }

        public static string Schedule_Recurrence {
            get {
                return ResourceManager.GetString(StringTable.Get(-874632704), resourceCulture);
            }
        }
    }
}
