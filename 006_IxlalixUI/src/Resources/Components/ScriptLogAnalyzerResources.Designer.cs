namespace Ixlalix.UI.Resources.Components {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ScriptLogAnalyzerResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ScriptLogAnalyzerResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.ScriptLogAnalyzerResources", typeof(ScriptLogAnalyzerResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        public static string Button_Copy {
            get {
                return ResourceManager.GetString("Button_Copy", resourceCulture);
            }
        }
        
        public static string Button_Go {
            get {
                return ResourceManager.GetString("Button_Go", resourceCulture);
            }
        }
        
        public static string Label_Connection {
            get {
                return ResourceManager.GetString("Label_Connection", resourceCulture);
            }
        }
        
        public static string Label_ConnectionColon {
            get {
                return ResourceManager.GetString("Label_ConnectionColon", resourceCulture);
            }
        }
        
        public static string Label_DataSources {
            get {
                return ResourceManager.GetString("Label_DataSources", resourceCulture);
            }
        }
        
        public static string Label_Duration {
            get {
                return ResourceManager.GetString("Label_Duration", resourceCulture);
            }
        }
        
        public static string Label_DurationColon {
            get {
                return ResourceManager.GetString("Label_DurationColon", resourceCulture);
            }
        }
        
        public static string Label_ExtractedScript {
            get {
                return ResourceManager.GetString("Label_ExtractedScript", resourceCulture);
            }
        }
        
        public static string Label_Field {
            get {
                return ResourceManager.GetString("Label_Field", resourceCulture);
            }
        }
        
        public static string Label_FieldLineage {
            get {
                return ResourceManager.GetString("Label_FieldLineage", resourceCulture);
            }
        }
        
        public static string Label_Fields {
            get {
                return ResourceManager.GetString("Label_Fields", resourceCulture);
            }
        }
        
        public static string Label_FieldsColon {
            get {
                return ResourceManager.GetString("Label_FieldsColon", resourceCulture);
            }
        }
        
        public static string Label_Filter {
            get {
                return ResourceManager.GetString("Label_Filter", resourceCulture);
            }
        }
        
        public static string Label_GoToLine {
            get {
                return ResourceManager.GetString("Label_GoToLine", resourceCulture);
            }
        }
        
        public static string Label_InfoColon {
            get {
                return ResourceManager.GetString("Label_InfoColon", resourceCulture);
            }
        }
        
        public static string Label_Line {
            get {
                return ResourceManager.GetString("Label_Line", resourceCulture);
            }
        }
        
        public static string Label_LineNumber {
            get {
                return ResourceManager.GetString("Label_LineNumber", resourceCulture);
            }
        }
        
        public static string Label_LogContents {
            get {
                return ResourceManager.GetString("Label_LogContents", resourceCulture);
            }
        }
        
        public static string Label_LogLines {
            get {
                return ResourceManager.GetString("Label_LogLines", resourceCulture);
            }
        }
        
        public static string Label_LogNumber {
            get {
                return ResourceManager.GetString("Label_LogNumber", resourceCulture);
            }
        }
        
        public static string Label_MultiSource {
            get {
                return ResourceManager.GetString("Label_MultiSource", resourceCulture);
            }
        }
        
        public static string Label_Name {
            get {
                return ResourceManager.GetString("Label_Name", resourceCulture);
            }
        }
        
        public static string Label_Other {
            get {
                return ResourceManager.GetString("Label_Other", resourceCulture);
            }
        }
        
        public static string Label_PathColon {
            get {
                return ResourceManager.GetString("Label_PathColon", resourceCulture);
            }
        }
        
        public static string Label_Rows {
            get {
                return ResourceManager.GetString("Label_Rows", resourceCulture);
            }
        }
        
        public static string Label_RowsColon {
            get {
                return ResourceManager.GetString("Label_RowsColon", resourceCulture);
            }
        }
        
        public static string Label_Script {
            get {
                return ResourceManager.GetString("Label_Script", resourceCulture);
            }
        }
        
        public static string Label_Sort {
            get {
                return ResourceManager.GetString("Label_Sort", resourceCulture);
            }
        }
        
        public static string Label_Source {
            get {
                return ResourceManager.GetString("Label_Source", resourceCulture);
            }
        }
        
        public static string Label_Sources {
            get {
                return ResourceManager.GetString("Label_Sources", resourceCulture);
            }
        }
        
        public static string Label_SourceTypes {
            get {
                return ResourceManager.GetString("Label_SourceTypes", resourceCulture);
            }
        }
        
        public static string Label_StatementDetails {
            get {
                return ResourceManager.GetString("Label_StatementDetails", resourceCulture);
            }
        }
        
        public static string Label_Statements {
            get {
                return ResourceManager.GetString("Label_Statements", resourceCulture);
            }
        }
        
        public static string Label_Table {
            get {
                return ResourceManager.GetString("Label_Table", resourceCulture);
            }
        }
        
        public static string Label_TableColon {
            get {
                return ResourceManager.GetString("Label_TableColon", resourceCulture);
            }
        }
        
        public static string Label_Tables {
            get {
                return ResourceManager.GetString("Label_Tables", resourceCulture);
            }
        }
        
        public static string Label_TablesColon {
            get {
                return ResourceManager.GetString("Label_TablesColon", resourceCulture);
            }
        }
        
        public static string Label_Type {
            get {
                return ResourceManager.GetString("Label_Type", resourceCulture);
            }
        }
        
        public static string Label_UploadLogFile {
            get {
                return ResourceManager.GetString("Label_UploadLogFile", resourceCulture);
            }
        }
        
        public static string Placeholder_SearchFields {
            get {
                return ResourceManager.GetString("Placeholder_SearchFields", resourceCulture);
            }
        }
        
        public static string Placeholder_SearchSources {
            get {
                return ResourceManager.GetString("Placeholder_SearchSources", resourceCulture);
            }
        }
        
        public static string Tab_DataSources {
            get {
                return ResourceManager.GetString("Tab_DataSources", resourceCulture);
            }
        }
        
        public static string Tab_ExtractedScript {
            get {
                return ResourceManager.GetString("Tab_ExtractedScript", resourceCulture);
            }
        }
        
        public static string Tab_FieldLineage {
            get {
                return ResourceManager.GetString("Tab_FieldLineage", resourceCulture);
            }
        }
        
        public static string Tab_LogfileContents {
            get {
                return ResourceManager.GetString("Tab_LogfileContents", resourceCulture);
            }
        }
        
        public static string Tab_Statements {
            get {
                return ResourceManager.GetString("Tab_Statements", resourceCulture);
            }
        }
        
        public static string Tab_UploadLogfile {
            get {
                return ResourceManager.GetString("Tab_UploadLogfile", resourceCulture);
            }
        }
        
        public static string Text_ClickToUpload {
            get {
                return ResourceManager.GetString("Text_ClickToUpload", resourceCulture);
            }
        }
        
        public static string Text_CountFields {
            get {
                return ResourceManager.GetString("Text_CountFields", resourceCulture);
            }
        }
        
        public static string Text_CountLines {
            get {
                return ResourceManager.GetString("Text_CountLines", resourceCulture);
            }
        }
        
        public static string Text_CountRows {
            get {
                return ResourceManager.GetString("Text_CountRows", resourceCulture);
            }
        }
        
        public static string Text_CountSources {
            get {
                return ResourceManager.GetString("Text_CountSources", resourceCulture);
            }
        }
        
        public static string Text_CountStatements {
            get {
                return ResourceManager.GetString("Text_CountStatements", resourceCulture);
            }
        }
        
        public static string Text_CountTables {
            get {
                return ResourceManager.GetString("Text_CountTables", resourceCulture);
            }
        }
        
        public static string Text_ErrorReadingFile {
            get {
                return ResourceManager.GetString("Text_ErrorReadingFile", resourceCulture);
            }
        }
        
        public static string Text_ExecutionFailed {
            get {
                return ResourceManager.GetString("Text_ExecutionFailed", resourceCulture);
            }
        }
        
        public static string Text_FieldLineageFor {
            get {
                return ResourceManager.GetString("Text_FieldLineageFor", resourceCulture);
            }
        }
        
        public static string Text_FieldsWithCount {
            get {
                return ResourceManager.GetString("Text_FieldsWithCount", resourceCulture);
            }
        }
        
        public static string Text_LoadedTimes {
            get {
                return ResourceManager.GetString("Text_LoadedTimes", resourceCulture);
            }
        }
        
        public static string Text_LogLine {
            get {
                return ResourceManager.GetString("Text_LogLine", resourceCulture);
            }
        }
        
        public static string Text_OrDragAndDrop {
            get {
                return ResourceManager.GetString("Text_OrDragAndDrop", resourceCulture);
            }
        }
        
        public static string Text_ProcessingLogFile {
            get {
                return ResourceManager.GetString("Text_ProcessingLogFile", resourceCulture);
            }
        }
        
        public static string Text_ScriptLines {
            get {
                return ResourceManager.GetString("Text_ScriptLines", resourceCulture);
            }
        }
        
        public static string Text_ScriptLogFiles {
            get {
                return ResourceManager.GetString("Text_ScriptLogFiles", resourceCulture);
            }
        }
        
        public static string Title_CopyToClipboard {
            get {
                return ResourceManager.GetString("Title_CopyToClipboard", resourceCulture);
            }
        }
        
        public static string Title_GoToLine {
            get {
                return ResourceManager.GetString("Title_GoToLine", resourceCulture);
            }
        }
        
        public static string Title_LoadedFromMultipleSources {
            get {
                return ResourceManager.GetString("Title_LoadedFromMultipleSources", resourceCulture);
            }
        }
        
        public static string Title_MultiSourceFields {
            get {
                return ResourceManager.GetString("Title_MultiSourceFields", resourceCulture);
            }
        }
        
        public static string Title_ScrollToFailed {
            get {
                return ResourceManager.GetString("Title_ScrollToFailed", resourceCulture);
            }
        }
        
        public static string Title_WildcardLoad {
            get {
                return ResourceManager.GetString("Title_WildcardLoad", resourceCulture);
            }
        }
        public static string JsScrollToError => ResourceManager.GetString(nameof(JsScrollToError), resourceCulture);
    }
}
