namespace Ixlalix.UI.Resources {
    public partial class SfResources {
        
        public static string PdfViewer_DashedStyle {
            get {
                return ResourceManager.GetString("PdfViewer_DashedStyle", resourceCulture);
            }
        }
        
        public static string PdfViewer_Delete {
            get {
                return ResourceManager.GetString("PdfViewer_Delete", resourceCulture);
            }
        }
        
        public static string PdfViewer_DeleteContext {
            get {
                return ResourceManager.GetString("PdfViewer_DeleteContext", resourceCulture);
            }
        }
        
        public static string PdfViewer_DeleteFormField {
            get {
                return ResourceManager.GetString("PdfViewer_DeleteFormField", resourceCulture);
            }
        }
        
        public static string PdfViewer_Depth {
            get {
                return ResourceManager.GetString("PdfViewer_Depth", resourceCulture);
            }
        }
        
        public static string PdfViewer_Diamond {
            get {
                return ResourceManager.GetString("PdfViewer_Diamond", resourceCulture);
            }
        }
        
        public static string PdfViewer_DiamondArrow {
            get {
                return ResourceManager.GetString("PdfViewer_DiamondArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_DistanceMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_DistanceMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_DottedStyle {
            get {
                return ResourceManager.GetString("PdfViewer_DottedStyle", resourceCulture);
            }
        }
        
        public static string PdfViewer_Down {
            get {
                return ResourceManager.GetString("PdfViewer_Down", resourceCulture);
            }
        }
        
        public static string PdfViewer_Download {
            get {
                return ResourceManager.GetString("PdfViewer_Download", resourceCulture);
            }
        }
        
        public static string PdfViewer_DownloadFile {
            get {
                return ResourceManager.GetString("PdfViewer_DownloadFile", resourceCulture);
            }
        }
        
        public static string PdfViewer_Draft {
            get {
                return ResourceManager.GetString("PdfViewer_Draft", resourceCulture);
            }
        }
        
        public static string PdfViewer_DraftBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_DraftBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Draw_hand_Signature {
            get {
                return ResourceManager.GetString("PdfViewer_Draw_hand_Signature", resourceCulture);
            }
        }
        
        public static string PdfViewer_DrawFreehand {
            get {
                return ResourceManager.GetString("PdfViewer_DrawFreehand", resourceCulture);
            }
        }
        
        public static string PdfViewer_DrawInk {
            get {
                return ResourceManager.GetString("PdfViewer_DrawInk", resourceCulture);
            }
        }
        
        public static string PdfViewer_DrawSignature {
            get {
                return ResourceManager.GetString("PdfViewer_DrawSignature", resourceCulture);
            }
        }
        
        public static string PdfViewer_DropDown {
            get {
                return ResourceManager.GetString("PdfViewer_DropDown", resourceCulture);
            }
        }
        
        public static string PdfViewer_Dynamic {
            get {
                return ResourceManager.GetString("PdfViewer_Dynamic", resourceCulture);
            }
        }
        
        public static string PdfViewer_DynamicStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_DynamicStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Edit {
            get {
                return ResourceManager.GetString("PdfViewer_Edit", resourceCulture);
            }
        }
        
        public static string PdfViewer_EndArrow {
            get {
                return ResourceManager.GetString("PdfViewer_EndArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_Enter_Signature_as_Name {
            get {
                return ResourceManager.GetString("PdfViewer_Enter_Signature_as_Name", resourceCulture);
            }
        }
        
        public static string PdfViewer_EnterPassword {
            get {
                return ResourceManager.GetString("PdfViewer_EnterPassword", resourceCulture);
            }
        }
        
        public static string PdfViewer_ErrorDialogHeader {
            get {
                return ResourceManager.GetString("PdfViewer_ErrorDialogHeader", resourceCulture);
            }
        }
        
        public static string PdfViewer_EvenPagesOnly {
            get {
                return ResourceManager.GetString("PdfViewer_EvenPagesOnly", resourceCulture);
            }
        }
        
        public static string PdfViewer_ExportAnnotations {
            get {
                return ResourceManager.GetString("PdfViewer_ExportAnnotations", resourceCulture);
            }
        }
        
        public static string PdfViewer_ExportFailed {
            get {
                return ResourceManager.GetString("PdfViewer_ExportFailed", resourceCulture);
            }
        }
        
        public static string PdfViewer_ExportXFDF {
            get {
                return ResourceManager.GetString("PdfViewer_ExportXFDF", resourceCulture);
            }
        }
        
        public static string PdfViewer_FileCorrupted {
            get {
                return ResourceManager.GetString("PdfViewer_FileCorrupted", resourceCulture);
            }
        }
        
        public static string PdfViewer_FileCorruptedContent {
            get {
                return ResourceManager.GetString("PdfViewer_FileCorruptedContent", resourceCulture);
            }
        }
        
        public static string PdfViewer_FileNotFound {
            get {
                return ResourceManager.GetString("PdfViewer_FileNotFound", resourceCulture);
            }
        }
        
        public static string PdfViewer_Fill {
            get {
                return ResourceManager.GetString("PdfViewer_Fill", resourceCulture);
            }
        }
        
        public static string PdfViewer_FillColor {
            get {
                return ResourceManager.GetString("PdfViewer_FillColor", resourceCulture);
            }
        }
        
        public static string PdfViewer_FillColorComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_FillColorComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_FillOpacity {
            get {
                return ResourceManager.GetString("PdfViewer_FillOpacity", resourceCulture);
            }
        }
        
        public static string PdfViewer_Final {
            get {
                return ResourceManager.GetString("PdfViewer_Final", resourceCulture);
            }
        }
        
        public static string PdfViewer_FinalBuinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_FinalBuinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Findindocument {
            get {
                return ResourceManager.GetString("PdfViewer_Findindocument", resourceCulture);
            }
        }
        
        public static string PdfViewer_FirstText {
            get {
                return ResourceManager.GetString("PdfViewer_FirstText", resourceCulture);
            }
        }
        
        public static string PdfViewer_FitHeight {
            get {
                return ResourceManager.GetString("PdfViewer_FitHeight", resourceCulture);
            }
        }
        
        public static string PdfViewer_FitPage {
            get {
                return ResourceManager.GetString("PdfViewer_FitPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_FitWidth {
            get {
                return ResourceManager.GetString("PdfViewer_FitWidth", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontColor {
            get {
                return ResourceManager.GetString("PdfViewer_FontColor", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontColorComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_FontColorComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontFamily {
            get {
                return ResourceManager.GetString("PdfViewer_FontFamily", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontFamilyComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_FontFamilyComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontSize {
            get {
                return ResourceManager.GetString("PdfViewer_FontSize", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontSizeComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_FontSizeComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_FontStyle {
            get {
                return ResourceManager.GetString("PdfViewer_FontStyle", resourceCulture);
            }
        }
        
        public static string PdfViewer_ForComment {
            get {
                return ResourceManager.GetString("PdfViewer_ForComment", resourceCulture);
            }
        }
        
        public static string PdfViewer_ForCommentBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ForCommentBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Format {
            get {
                return ResourceManager.GetString("PdfViewer_Format", resourceCulture);
            }
        }
        
        public static string PdfViewer_FormDesigner {
            get {
                return ResourceManager.GetString("PdfViewer_FormDesigner", resourceCulture);
            }
        }
        
        public static string PdfViewer_FormDesignerText {
            get {
                return ResourceManager.GetString("PdfViewer_FormDesignerText", resourceCulture);
            }
        }
        
        public static string PdfViewer_ForPublicRelease {
            get {
                return ResourceManager.GetString("PdfViewer_ForPublicRelease", resourceCulture);
            }
        }
        
        public static string PdfViewer_ForPublicReleaseBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ForPublicReleaseBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_FreeText {
            get {
                return ResourceManager.GetString("PdfViewer_FreeText", resourceCulture);
            }
        }
        
        public static string PdfViewer_General {
            get {
                return ResourceManager.GetString("PdfViewer_General", resourceCulture);
            }
        }
        
        public static string PdfViewer_GoToFirstPage {
            get {
                return ResourceManager.GetString("PdfViewer_GoToFirstPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_GoToLastPage {
            get {
                return ResourceManager.GetString("PdfViewer_GoToLastPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_GoToPage {
            get {
                return ResourceManager.GetString("PdfViewer_GoToPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_GoToPageNumberTextBox {
            get {
                return ResourceManager.GetString("PdfViewer_GoToPageNumberTextBox", resourceCulture);
            }
        }
        
        public static string PdfViewer_HandwrittenInitialDialogHeaderText {
            get {
                return ResourceManager.GetString("PdfViewer_HandwrittenInitialDialogHeaderText", resourceCulture);
            }
        }
        
        public static string PdfViewer_HandwrittenSignatureDialogHeaderText {
            get {
                return ResourceManager.GetString("PdfViewer_HandwrittenSignatureDialogHeaderText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Helvetica {
            get {
                return ResourceManager.GetString("PdfViewer_Helvetica", resourceCulture);
            }
        }
        
        public static string PdfViewer_Hidden {
            get {
                return ResourceManager.GetString("PdfViewer_Hidden", resourceCulture);
            }
        }
        
        public static string PdfViewer_HiddenPrintable {
            get {
                return ResourceManager.GetString("PdfViewer_HiddenPrintable", resourceCulture);
            }
        }
        
        public static string PdfViewer_Highlight {
            get {
                return ResourceManager.GetString("PdfViewer_Highlight", resourceCulture);
            }
        }
        
        public static string PdfViewer_HighlightContext {
            get {
                return ResourceManager.GetString("PdfViewer_HighlightContext", resourceCulture);
            }
        }
        
        public static string PdfViewer_ImportAnnotations {
            get {
                return ResourceManager.GetString("PdfViewer_ImportAnnotations", resourceCulture);
            }
        }
        
        public static string PdfViewer_ImportFailed {
            get {
                return ResourceManager.GetString("PdfViewer_ImportFailed", resourceCulture);
            }
        }
        
        public static string PdfViewer_ImportXFDF {
            get {
                return ResourceManager.GetString("PdfViewer_ImportXFDF", resourceCulture);
            }
        }
        
        public static string PdfViewer_InformationOnly {
            get {
                return ResourceManager.GetString("PdfViewer_InformationOnly", resourceCulture);
            }
        }
        
        public static string PdfViewer_InformationOnlyBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_InformationOnlyBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Initial {
            get {
                return ResourceManager.GetString("PdfViewer_Initial", resourceCulture);
            }
        }
        
        public static string PdfViewer_InitialHere {
            get {
                return ResourceManager.GetString("PdfViewer_InitialHere", resourceCulture);
            }
        }
        
        public static string PdfViewer_InitialHereStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_InitialHereStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_InsertSignature {
            get {
                return ResourceManager.GetString("PdfViewer_InsertSignature", resourceCulture);
            }
        }
        
        public static string PdfViewer_InvalidPassword {
            get {
                return ResourceManager.GetString("PdfViewer_InvalidPassword", resourceCulture);
            }
        }
        
        public static string PdfViewer_Italic {
            get {
                return ResourceManager.GetString("PdfViewer_Italic", resourceCulture);
            }
        }
        
        public static string PdfViewer_ItalicIconMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ItalicIconMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ItemList {
            get {
                return ResourceManager.GetString("PdfViewer_ItemList", resourceCulture);
            }
        }
        
        public static string PdfViewer_ItemName {
            get {
                return ResourceManager.GetString("PdfViewer_ItemName", resourceCulture);
            }
        }
        
        public static string PdfViewer_ItemValue {
            get {
                return ResourceManager.GetString("PdfViewer_ItemValue", resourceCulture);
            }
        }
        
        public static string PdfViewer_Justify {
            get {
                return ResourceManager.GetString("PdfViewer_Justify", resourceCulture);
            }
        }
        
        public static string PdfViewer_JustifyMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_JustifyMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_LastText {
            get {
                return ResourceManager.GetString("PdfViewer_LastText", resourceCulture);
            }
        }
        
        public static string PdfViewer_LeaderLength {
            get {
                return ResourceManager.GetString("PdfViewer_LeaderLength", resourceCulture);
            }
        }
        
        public static string PdfViewer_LineColor {
            get {
                return ResourceManager.GetString("PdfViewer_LineColor", resourceCulture);
            }
        }
        
        public static string PdfViewer_LineProperties {
            get {
                return ResourceManager.GetString("PdfViewer_LineProperties", resourceCulture);
            }
        }
        
        public static string PdfViewer_LineStyle {
            get {
                return ResourceManager.GetString("PdfViewer_LineStyle", resourceCulture);
            }
        }
        
        public static string PdfViewer_LineThickness {
            get {
                return ResourceManager.GetString("PdfViewer_LineThickness", resourceCulture);
            }
        }
        
        public static string PdfViewer_ListBox {
            get {
                return ResourceManager.GetString("PdfViewer_ListBox", resourceCulture);
            }
        }
        
        public static string PdfViewer_MarkForRedaction {
            get {
                return ResourceManager.GetString("PdfViewer_MarkForRedaction", resourceCulture);
            }
        }
        
        public static string PdfViewer_MarkPageRange {
            get {
                return ResourceManager.GetString("PdfViewer_MarkPageRange", resourceCulture);
            }
        }
        
        public static string PdfViewer_Matchcase {
            get {
                return ResourceManager.GetString("PdfViewer_Matchcase", resourceCulture);
            }
        }
        
        public static string PdfViewer_MaxLength {
            get {
                return ResourceManager.GetString("PdfViewer_MaxLength", resourceCulture);
            }
        }
        
        public static string PdfViewer_Multiline {
            get {
                return ResourceManager.GetString("PdfViewer_Multiline", resourceCulture);
            }
        }
        
        public static string PdfViewer_Name {
            get {
                return ResourceManager.GetString("PdfViewer_Name", resourceCulture);
            }
        }
        
        public static string PdfViewer_NavigateToFirstPage {
            get {
                return ResourceManager.GetString("PdfViewer_NavigateToFirstPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_NavigateToLastPage {
            get {
                return ResourceManager.GetString("PdfViewer_NavigateToLastPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_NavigateToNextPage {
            get {
                return ResourceManager.GetString("PdfViewer_NavigateToNextPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_NavigateToPreviousPage {
            get {
                return ResourceManager.GetString("PdfViewer_NavigateToPreviousPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_NextPage {
            get {
                return ResourceManager.GetString("PdfViewer_NextPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_NextText {
            get {
                return ResourceManager.GetString("PdfViewer_NextText", resourceCulture);
            }
        }
        
        public static string PdfViewer_NoCommentsYet {
            get {
                return ResourceManager.GetString("PdfViewer_NoCommentsYet", resourceCulture);
            }
        }
        
        public static string PdfViewer_NoMatches {
            get {
                return ResourceManager.GetString("PdfViewer_NoMatches", resourceCulture);
            }
        }
        
        public static string PdfViewer_NoMoreMatches {
            get {
                return ResourceManager.GetString("PdfViewer_NoMoreMatches", resourceCulture);
            }
        }
        
        public static string PdfViewer_NoMoreSearchMatches {
            get {
                return ResourceManager.GetString("PdfViewer_NoMoreSearchMatches", resourceCulture);
            }
        }
        
        public static string PdfViewer_None {
            get {
                return ResourceManager.GetString("PdfViewer_None", resourceCulture);
            }
        }
        
        public static string PdfViewer_NoSearchMatches {
            get {
                return ResourceManager.GetString("PdfViewer_NoSearchMatches", resourceCulture);
            }
        }
        
        public static string PdfViewer_NotApproved {
            get {
                return ResourceManager.GetString("PdfViewer_NotApproved", resourceCulture);
            }
        }
        
        public static string PdfViewer_NotApprovedBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_NotApprovedBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_NotApprovedStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_NotApprovedStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_NotForPublicRelease {
            get {
                return ResourceManager.GetString("PdfViewer_NotForPublicRelease", resourceCulture);
            }
        }
        
        public static string PdfViewer_NotForPublicReleaseBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_NotForPublicReleaseBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_OddPagesOnly {
            get {
                return ResourceManager.GetString("PdfViewer_OddPagesOnly", resourceCulture);
            }
        }
        
        public static string PdfViewer_Of {
            get {
                return ResourceManager.GetString("PdfViewer_Of", resourceCulture);
            }
        }
        
        public static string PdfViewer_OK {
            get {
                return ResourceManager.GetString("PdfViewer_OK", resourceCulture);
            }
        }
        
        public static string PdfViewer_Opacity {
            get {
                return ResourceManager.GetString("PdfViewer_Opacity", resourceCulture);
            }
        }
        
        public static string PdfViewer_OpacityEdit {
            get {
                return ResourceManager.GetString("PdfViewer_OpacityEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_OpacitySlider {
            get {
                return ResourceManager.GetString("PdfViewer_OpacitySlider", resourceCulture);
            }
        }
        
        public static string PdfViewer_Open {
            get {
                return ResourceManager.GetString("PdfViewer_Open", resourceCulture);
            }
        }
        
        public static string PdfViewer_OpenArrow {
            get {
                return ResourceManager.GetString("PdfViewer_OpenArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_OpenText {
            get {
                return ResourceManager.GetString("PdfViewer_OpenText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Options {
            get {
                return ResourceManager.GetString("PdfViewer_Options", resourceCulture);
            }
        }
        
        public static string PdfViewer_OutlineColor {
            get {
                return ResourceManager.GetString("PdfViewer_OutlineColor", resourceCulture);
            }
        }
        
        public static string PdfViewer_OverlayText {
            get {
                return ResourceManager.GetString("PdfViewer_OverlayText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Page {
            get {
                return ResourceManager.GetString("PdfViewer_Page", resourceCulture);
            }
        }
        
        public static string PdfViewer_PageNumber {
            get {
                return ResourceManager.GetString("PdfViewer_PageNumber", resourceCulture);
            }
        }
        
        public static string PdfViewer_PageRange {
            get {
                return ResourceManager.GetString("PdfViewer_PageRange", resourceCulture);
            }
        }
        
        public static string PdfViewer_PageThumbnails {
            get {
                return ResourceManager.GetString("PdfViewer_PageThumbnails", resourceCulture);
            }
        }
        
        public static string PdfViewer_PageZoomIn {
            get {
                return ResourceManager.GetString("PdfViewer_PageZoomIn", resourceCulture);
            }
        }
        
        public static string PdfViewer_PageZoomOut {
            get {
                return ResourceManager.GetString("PdfViewer_PageZoomOut", resourceCulture);
            }
        }
        
        public static string PdfViewer_Panning {
            get {
                return ResourceManager.GetString("PdfViewer_Panning", resourceCulture);
            }
        }
        
        public static string PdfViewer_PanText {
            get {
                return ResourceManager.GetString("PdfViewer_PanText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Password {
            get {
                return ResourceManager.GetString("PdfViewer_Password", resourceCulture);
            }
        }
        
        public static string PdfViewer_PasswordProtected {
            get {
                return ResourceManager.GetString("PdfViewer_PasswordProtected", resourceCulture);
            }
        }
        
        public static string PdfViewer_Paste {
            get {
                return ResourceManager.GetString("PdfViewer_Paste", resourceCulture);
            }
        }
        
        public static string PdfViewer_PerimeterMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_PerimeterMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Post {
            get {
                return ResourceManager.GetString("PdfViewer_Post", resourceCulture);
            }
        }
        
        public static string PdfViewer_PreliminaryResults {
            get {
                return ResourceManager.GetString("PdfViewer_PreliminaryResults", resourceCulture);
            }
        }
        
        public static string PdfViewer_PreliminaryResultsBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_PreliminaryResultsBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_PreviousPage {
            get {
                return ResourceManager.GetString("PdfViewer_PreviousPage", resourceCulture);
            }
        }
        
        public static string PdfViewer_PreviousText {
            get {
                return ResourceManager.GetString("PdfViewer_PreviousText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Print {
            get {
                return ResourceManager.GetString("PdfViewer_Print", resourceCulture);
            }
        }
        
        public static string PdfViewer_PrintText {
            get {
                return ResourceManager.GetString("PdfViewer_PrintText", resourceCulture);
            }
        }
        
        public static string PdfViewer_PromptPlaceholder {
            get {
                return ResourceManager.GetString("PdfViewer_PromptPlaceholder", resourceCulture);
            }
        }
        
        public static string PdfViewer_Properties {
            get {
                return ResourceManager.GetString("PdfViewer_Properties", resourceCulture);
            }
        }
        
        public static string PdfViewer_RadioButton {
            get {
                return ResourceManager.GetString("PdfViewer_RadioButton", resourceCulture);
            }
        }
        
        public static string PdfViewer_RadiusMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_RadiusMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ReadOnly {
            get {
                return ResourceManager.GetString("PdfViewer_ReadOnly", resourceCulture);
            }
        }
        
        public static string PdfViewer_Received {
            get {
                return ResourceManager.GetString("PdfViewer_Received", resourceCulture);
            }
        }
        
        public static string PdfViewer_ReceivedStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ReceivedStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Redact {
            get {
                return ResourceManager.GetString("PdfViewer_Redact", resourceCulture);
            }
        }
        
        public static string PdfViewer_RedactHeader {
            get {
                return ResourceManager.GetString("PdfViewer_RedactHeader", resourceCulture);
            }
        }
        
        public static string PdfViewer_Redaction {
            get {
                return ResourceManager.GetString("PdfViewer_Redaction", resourceCulture);
            }
        }
        
        public static string PdfViewer_RedactionConfirmation {
            get {
                return ResourceManager.GetString("PdfViewer_RedactionConfirmation", resourceCulture);
            }
        }
        
        public static string PdfViewer_RedactionPanel {
            get {
                return ResourceManager.GetString("PdfViewer_RedactionPanel", resourceCulture);
            }
        }
        
        public static string PdfViewer_RedactPages {
            get {
                return ResourceManager.GetString("PdfViewer_RedactPages", resourceCulture);
            }
        }
        
        public static string PdfViewer_Redo {
            get {
                return ResourceManager.GetString("PdfViewer_Redo", resourceCulture);
            }
        }
        
        public static string PdfViewer_Rejected {
            get {
                return ResourceManager.GetString("PdfViewer_Rejected", resourceCulture);
            }
        }
        
        public static string PdfViewer_RejectedStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_RejectedStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_RepeatText {
            get {
                return ResourceManager.GetString("PdfViewer_RepeatText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Required {
            get {
                return ResourceManager.GetString("PdfViewer_Required", resourceCulture);
            }
        }
        
        public static string PdfViewer_Required_ServiceUrl_Error_Message {
            get {
                return ResourceManager.GetString("PdfViewer_Required_ServiceUrl_Error_Message", resourceCulture);
            }
        }
        
        public static string PdfViewer_Reviewed {
            get {
                return ResourceManager.GetString("PdfViewer_Reviewed", resourceCulture);
            }
        }
        
        public static string PdfViewer_ReviewedStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ReviewedStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Revised {
            get {
                return ResourceManager.GetString("PdfViewer_Revised", resourceCulture);
            }
        }
        
        public static string PdfViewer_RevisedStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_RevisedStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Round {
            get {
                return ResourceManager.GetString("PdfViewer_Round", resourceCulture);
            }
        }
        
        public static string PdfViewer_RoundArrow {
            get {
                return ResourceManager.GetString("PdfViewer_RoundArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_Save {
            get {
                return ResourceManager.GetString("PdfViewer_Save", resourceCulture);
            }
        }
        
        public static string PdfViewer_Save_Initial {
            get {
                return ResourceManager.GetString("PdfViewer_Save_Initial", resourceCulture);
            }
        }
        
        public static string PdfViewer_Save_Signature {
            get {
                return ResourceManager.GetString("PdfViewer_Save_Signature", resourceCulture);
            }
        }
        
        public static string PdfViewer_ScaleRatio {
            get {
                return ResourceManager.GetString("PdfViewer_ScaleRatio", resourceCulture);
            }
        }
        
        public static string PdfViewer_SearchPageText {
            get {
                return ResourceManager.GetString("PdfViewer_SearchPageText", resourceCulture);
            }
        }
        
        public static string PdfViewer_SearchText {
            get {
                return ResourceManager.GetString("PdfViewer_SearchText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Selected {
            get {
                return ResourceManager.GetString("PdfViewer_Selected", resourceCulture);
            }
        }
        
        public static string PdfViewer_SelectionText {
            get {
                return ResourceManager.GetString("PdfViewer_SelectionText", resourceCulture);
            }
        }
        
        public static string PdfViewer_Servererror {
            get {
                return ResourceManager.GetString("PdfViewer_Servererror", resourceCulture);
            }
        }
        
        public static string PdfViewer_SetStatus {
            get {
                return ResourceManager.GetString("PdfViewer_SetStatus", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesArrowMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesArrowMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesCircleMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesCircleMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesDropDownButton {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesDropDownButton", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesDropDownPopupOpened {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesDropDownPopupOpened", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesLineMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesLineMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesPolygonMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesPolygonMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_ShapesRectangleMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_ShapesRectangleMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Signature {
            get {
                return ResourceManager.GetString("PdfViewer_Signature", resourceCulture);
            }
        }
        
        public static string PdfViewer_SignHere {
            get {
                return ResourceManager.GetString("PdfViewer_SignHere", resourceCulture);
            }
        }
        
        public static string PdfViewer_SignHereDynamicStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_SignHereDynamicStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_SignHereStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_SignHereStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_SolidStyle {
            get {
                return ResourceManager.GetString("PdfViewer_SolidStyle", resourceCulture);
            }
        }
        
        public static string PdfViewer_SpecificPages {
            get {
                return ResourceManager.GetString("PdfViewer_SpecificPages", resourceCulture);
            }
        }
        
        public static string PdfViewer_Square {
            get {
                return ResourceManager.GetString("PdfViewer_Square", resourceCulture);
            }
        }
        
        public static string PdfViewer_SquareArrow {
            get {
                return ResourceManager.GetString("PdfViewer_SquareArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_Squiggly {
            get {
                return ResourceManager.GetString("PdfViewer_Squiggly", resourceCulture);
            }
        }
        
        public static string PdfViewer_SquigglyContext {
            get {
                return ResourceManager.GetString("PdfViewer_SquigglyContext", resourceCulture);
            }
        }
        
        public static string PdfViewer_StampDropdownButtonCollapsed {
            get {
                return ResourceManager.GetString("PdfViewer_StampDropdownButtonCollapsed", resourceCulture);
            }
        }
        
        public static string PdfViewer_StandardBusiness {
            get {
                return ResourceManager.GetString("PdfViewer_StandardBusiness", resourceCulture);
            }
        }
        
        public static string PdfViewer_StandardBusinessStampMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_StandardBusinessStampMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_StartArrow {
            get {
                return ResourceManager.GetString("PdfViewer_StartArrow", resourceCulture);
            }
        }
        
        public static string PdfViewer_StrikeOutIconMenuItem {
            get {
                return ResourceManager.GetString("PdfViewer_StrikeOutIconMenuItem", resourceCulture);
            }
        }
        
        public static string PdfViewer_Strikethrough {
            get {
                return ResourceManager.GetString("PdfViewer_Strikethrough", resourceCulture);
            }
        }
        
        public static string PdfViewer_StrikethroughContext {
            get {
                return ResourceManager.GetString("PdfViewer_StrikethroughContext", resourceCulture);
            }
        }
        
        public static string PdfViewer_Strikethroughs {
            get {
                return ResourceManager.GetString("PdfViewer_Strikethroughs", resourceCulture);
            }
        }
        
        public static string PdfViewer_StrokeColorComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_StrokeColorComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_StrokeEdit {
            get {
                return ResourceManager.GetString("PdfViewer_StrokeEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_SubmitForm {
            get {
                return ResourceManager.GetString("PdfViewer_SubmitForm", resourceCulture);
            }
        }
        
        public static string PdfViewer_SubmitFormField {
            get {
                return ResourceManager.GetString("PdfViewer_SubmitFormField", resourceCulture);
            }
        }
        
        public static string PdfViewer_Subscript {
            get {
                return ResourceManager.GetString("PdfViewer_Subscript", resourceCulture);
            }
        }
        
        public static string PdfViewer_Superscript {
            get {
                return ResourceManager.GetString("PdfViewer_Superscript", resourceCulture);
            }
        }
        
        public static string PdfViewer_Symbol {
            get {
                return ResourceManager.GetString("PdfViewer_Symbol", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextAlign {
            get {
                return ResourceManager.GetString("PdfViewer_TextAlign", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextAlignComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_TextAlignComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextAlignToolbarPopupOpened {
            get {
                return ResourceManager.GetString("PdfViewer_TextAlignToolbarPopupOpened", resourceCulture);
            }
        }
        
        public static string PdfViewer_Textbox {
            get {
                return ResourceManager.GetString("PdfViewer_Textbox", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextProperties {
            get {
                return ResourceManager.GetString("PdfViewer_TextProperties", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextPropertiesComboEdit {
            get {
                return ResourceManager.GetString("PdfViewer_TextPropertiesComboEdit", resourceCulture);
            }
        }
        
        public static string PdfViewer_TextPropertyToolbarPopupOpened {
            get {
                return ResourceManager.GetString("PdfViewer_TextPropertyToolbarPopupOpened", resourceCulture);
            }
        }
    }
}
