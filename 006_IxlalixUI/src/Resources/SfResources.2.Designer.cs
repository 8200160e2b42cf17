namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_SpellingEditor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707816), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_SplitToColumns {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707852), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StartAt {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707888), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StartEnforcingProtection {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707915), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Statement {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707957), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StopProtection {
            get {
                return ResourceManager.GetString(StringTable.Get(-874706966), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Strikethrough {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707002), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Style {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707039), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StyleBasedOn {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707068), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StyleForFollowingParagraph {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707098), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Styles {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707146), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_StyleType {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707174), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Subscript {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707207), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Suggestions {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707240), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Superscript {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707271), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TabCharacter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707302), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Table {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707340), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TabLeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707361), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TableDirection {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707394), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TableEntryFields {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707430), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TableOfContents {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708496), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TableOptions {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708531), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TableProperties {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708561), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Tabloid {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708604), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TextFormat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708631), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TextFormField {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708663), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TextIndentAt {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708700), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TextOnly {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708730), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TextToDisplay {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708764), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_The_Number_Must_Be_Between {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708793), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThePasswordIsIncorrect {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708841), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Thick {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708885), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThickThinLargeGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708914), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThickThinMediumGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708955), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThickThinSmallGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874707971), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickLargeGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708012), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickMediumGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708045), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickSmallGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708085), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickThinLargeGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708126), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickThinMediumGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708171), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_ThinThickThinSmallGap {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708215), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_This_is_not_valid {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708260), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Three {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708293), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Title {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708322), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Titlecase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708351), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC1 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708384), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC2 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708406), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC3 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708436), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC4 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874708458), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC5 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676744), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC6 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676766), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC7 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676796), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC8 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676818), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOC9 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676848), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TOCLevel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676870), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Tooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676904), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Top {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676931), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TopMargin {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676954), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Triple {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676987), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Two {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677015), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Type {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677038), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TypeYourComment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677068), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_TypeYourCommentHere {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677103), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnderlineErrors {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677142), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnderlineStyle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677177), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnPostedComments {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677213), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnprotectDocument {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676231), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnsupportedFormat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676272), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UnTrack {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676305), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UpdateField {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676340), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UpLetter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676371), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Uppercase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676397), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UpperCaseLetter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676430), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UpperCaseRoman {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676465), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UpRoman {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676501), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UseBookmarks {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676536), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_UseHyperlinksInsteadOfPageNumbers {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676566), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_User {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676623), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Users {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676645), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_VerticalAlignment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676674), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_View {
            get {
                return ResourceManager.GetString(StringTable.Get(-874676715), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_WeReplacedAll {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677761), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_WholeWords {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677798), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_WidowControl {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677830), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_Width {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677868), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_WidthAndSpacing {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677889), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_With {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677932), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_YouMayFormatTextOnlyWithCertainStyles {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677954), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditor_YourPermissions {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678015), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AddOrEditTheFooter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678050), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AddOrEditTheHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678097), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AddPageNumbers {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678152), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlignBottom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678195), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlignCenter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678233), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlignLeftTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677255), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Alignment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677304), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlignRightTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677344), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlignText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677392), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Aligntop {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677432), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_All {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677465), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AllBorders {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677503), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AllCaps {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677542), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AlternateText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677584), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_AspectRatio {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677628), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BoldItalicTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677666), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BoldTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677714), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Bookmark {
            get {
                return ResourceManager.GetString(StringTable.Get(-874677760), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BorderColor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678817), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BorderStyle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678863), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BorderWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678901), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Bottom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678947), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_BottomBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678982), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Break {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679027), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Bullets {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679063), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ByURL {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679097), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679133), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CapitalizeEachWord {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679176), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Cell {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679223), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CellMargin {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679260), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CenterTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678275), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Changecase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678319), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CheckBox {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678358), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ClearAllFormatting {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678399), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Column {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678446), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ColumnBreak {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678481), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Columns {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678527), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Comments {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678561), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CommentsCloseContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678602), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CommentsCloseHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678655), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CreateANewDocument {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678701), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CreateHyperlink {
            get {
                return ResourceManager.GetString(StringTable.Get(-874678756), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_CurrentPageNumber {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679822), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DecreaseIndent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679870), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DefaultTabStops {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679913), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DeleteColumns {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679963), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DeleteRows {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680007), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DifferentFirstPage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680046), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DifferentHeaderAndFooterForFirstPage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680093), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DifferentHeaderAndFooterForOddAndEvenPages {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680162), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DifferentOddAndEvenPages {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680233), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DiscardComments {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680290), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DistanceFromBottomOfThePageToBottomOfTheFooter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679316), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DistanceFromTopOfThePageToTopOfTheHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679391), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Double {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679464), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_DropDown {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679499), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Endnote_Tooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679540), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ErrorInEstablishingConnectionWithWebServer {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679582), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Fill {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679653), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FillColor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679690), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FillingInForms {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679730), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Find {
            get {
                return ResourceManager.GetString(StringTable.Get(-874679773), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FindText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680834), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FitOnePage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680875), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FitPageWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680914), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Font {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680959), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FontColor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680996), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FontSize {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681036), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Footer {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681069), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FooterFromBottom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681112), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Footnote_Tooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681153), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_FormFields {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681202), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_H {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681241), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Header {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681273), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HeaderAndFooter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681316), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HeaderFromTop {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680334), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HEADING1 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680378), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HEADING2 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680419), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HEADING3 {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680460), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Headings {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680493), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Height {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680534), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_HidePropertiesPane {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680569), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Image {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680624), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_IncreaseIndent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680660), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Information {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680703), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Insert {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680741), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Insert_Endnote {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680784), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Insert_Footnote {
            get {
                return ResourceManager.GetString(StringTable.Get(-874680827), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertABookmarkInASpecificPlaceInThisDocument {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681893), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertATableIntoTheDocument {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681969), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertColumnsToTheLeft {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682031), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertColumnsToTheRight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682082), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertInlinePictureFromAFile {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682140), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertOrDelete {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682193), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertRowsAbove {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682244), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsertRowsBelow {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682286), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsideBorders {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682336), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsideHorizontalBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681356), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_InsideVerticalBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681407), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ItalicTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681460), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_JustifyTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681504), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_KeepEditing {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681547), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Leader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681585), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Left {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681628), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_LeftBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681657), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Levels {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681704), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_LineSpacing {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681739), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Link {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681777), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_LinkToPreviousPages {
            get {
                return ResourceManager.GetString(StringTable.Get(-874681814), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_LocalClipboard {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682892), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Lowercase {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682935), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_ManageStyles {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682975), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_MergeCells {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683020), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_New {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683059), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_NewComment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683089), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_No {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683136), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_NoBorder {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683167), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Numbering {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683208), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_NumberOfHeadingOrOutlineLevelsToBeShownInTableOfContents {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683248), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Of {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683329), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Ok {
            get {
                return ResourceManager.GetString(StringTable.Get(-874683368), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Open {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682375), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_OpenADocument {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682412), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_OpenThePageSetupDialog {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682456), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string DocumentEditorContainer_Options {
            get {
                return ResourceManager.GetString(StringTable.Get(-874682507), resourceCulture);
            }
        }
    }
}
