namespace Ixlalix.UI.Resources.Components {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ScriptLogAnalysisViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ScriptLogAnalysisViewResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.ScriptLogAnalysisViewResources", typeof(ScriptLogAnalysisViewResources).Assembly);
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
        
        public static string Label_Consolidation {
            get {
                return ResourceManager.GetString("Label_Consolidation", resourceCulture);
            }
        }
        
        public static string Label_Contents {
            get {
                return ResourceManager.GetString("Label_Contents", resourceCulture);
            }
        }
        
        public static string Label_Duration {
            get {
                return ResourceManager.GetString("Label_Duration", resourceCulture);
            }
        }
        
        public static string Label_LineNo {
            get {
                return ResourceManager.GetString("Label_LineNo", resourceCulture);
            }
        }
        
        public static string Label_Lines {
            get {
                return ResourceManager.GetString("Label_Lines", resourceCulture);
            }
        }
        
        public static string Label_LoadStatements {
            get {
                return ResourceManager.GetString("Label_LoadStatements", resourceCulture);
            }
        }
        
        public static string Label_Max {
            get {
                return ResourceManager.GetString("Label_Max", resourceCulture);
            }
        }
        
        public static string Label_Min {
            get {
                return ResourceManager.GetString("Label_Min", resourceCulture);
            }
        }
        
        public static string Label_ReloadStarted {
            get {
                return ResourceManager.GetString("Label_ReloadStarted", resourceCulture);
            }
        }
        
        public static string Text_Forbidden {
            get {
                return ResourceManager.GetString("Text_Forbidden", resourceCulture);
            }
        }
        
        public static string Text_NoDesktopReloads {
            get {
                return ResourceManager.GetString("Text_NoDesktopReloads", resourceCulture);
            }
        }
        
        public static string Text_NoReloadLog {
            get {
                return ResourceManager.GetString("Text_NoReloadLog", resourceCulture);
            }
        }
        
        public static string Text_OnlyQmcTaskReloads {
            get {
                return ResourceManager.GetString("Text_OnlyQmcTaskReloads", resourceCulture);
            }
        }
        
        public static string Text_OnlyTenantReloads {
            get {
                return ResourceManager.GetString("Text_OnlyTenantReloads", resourceCulture);
            }
        }
        
        public static string Text_OperationSummary {
            get {
                return ResourceManager.GetString("Text_OperationSummary", resourceCulture);
            }
        }
        
        public static string Text_ProcessingLogFile {
            get {
                return ResourceManager.GetString("Text_ProcessingLogFile", resourceCulture);
            }
        }
        
        public static string Text_UseManualReloadLogViewer {
            get {
                return ResourceManager.GetString("Text_UseManualReloadLogViewer", resourceCulture);
            }
        }
    }
}
