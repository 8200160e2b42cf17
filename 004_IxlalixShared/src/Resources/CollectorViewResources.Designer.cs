namespace Ixlalix.Shared.Resources {
    using System;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CollectorViewResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CollectorViewResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.Shared.Resources.CollectorViewResources", typeof(CollectorViewResources).Assembly);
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

        public static string AnalysisEnd {
            get {
                return ResourceManager.GetString("AnalysisEnd", resourceCulture);
            }
        }

        public static string AnalysisStart {
            get {
                return ResourceManager.GetString("AnalysisStart", resourceCulture);
            }
        }

        public static string AnalysisVersion {
            get {
                return ResourceManager.GetString("AnalysisVersion", resourceCulture);
            }
        }

        public static string AppId {
            get {
                return ResourceManager.GetString("AppId", resourceCulture);
            }
        }

        public static string ApplySheetActions {
            get {
                return ResourceManager.GetString("ApplySheetActions", resourceCulture);
            }
        }

        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }

        public static string Bookmark {
            get {
                return ResourceManager.GetString("Bookmark", resourceCulture);
            }
        }

        public static string CalcTimeEnd {
            get {
                return ResourceManager.GetString("CalcTimeEnd", resourceCulture);
            }
        }

        public static string CalcTimeStart {
            get {
                return ResourceManager.GetString("CalcTimeStart", resourceCulture);
            }
        }

        public static string CollectCalcTime {
            get {
                return ResourceManager.GetString("CollectCalcTime", resourceCulture);
            }
        }

        public static string CollectCalcTimeSheetsString {
            get {
                return ResourceManager.GetString("CollectCalcTimeSheetsString", resourceCulture);
            }
        }

        public static string CollectionEnd {
            get {
                return ResourceManager.GetString("CollectionEnd", resourceCulture);
            }
        }

        public static string CollectionScope {
            get {
                return ResourceManager.GetString("CollectionScope", resourceCulture);
            }
        }

        public static string CollectionServer {
            get {
                return ResourceManager.GetString("CollectionServer", resourceCulture);
            }
        }

        public static string CollectionSize {
            get {
                return ResourceManager.GetString("CollectionSize", resourceCulture);
            }
        }

        public static string CollectionStart {
            get {
                return ResourceManager.GetString("CollectionStart", resourceCulture);
            }
        }

        public static string CollectorIsLicensed {
            get {
                return ResourceManager.GetString("CollectorIsLicensed", resourceCulture);
            }
        }

        public static string CollectorTaskLimit {
            get {
                return ResourceManager.GetString("CollectorTaskLimit", resourceCulture);
            }
        }

        public static string CollectorVersion {
            get {
                return ResourceManager.GetString("CollectorVersion", resourceCulture);
            }
        }

        public static string ConnectionUserId {
            get {
                return ResourceManager.GetString("ConnectionUserId", resourceCulture);
            }
        }

        public static string CreatedDateTime {
            get {
                return ResourceManager.GetString("CreatedDateTime", resourceCulture);
            }
        }

        public static string CurrentSelections {
            get {
                return ResourceManager.GetString("CurrentSelections", resourceCulture);
            }
        }

        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        public static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }

        public static string FieldCount {
            get {
                return ResourceManager.GetString("FieldCount", resourceCulture);
            }
        }

        public static string FlagCount {
            get {
                return ResourceManager.GetString("FlagCount", resourceCulture);
            }
        }

        public static string HubUrl {
            get {
                return ResourceManager.GetString("HubUrl", resourceCulture);
            }
        }

        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        public static string IncludeDisabledProperties {
            get {
                return ResourceManager.GetString("IncludeDisabledProperties", resourceCulture);
            }
        }

        public static string IsImported {
            get {
                return ResourceManager.GetString("IsImported", resourceCulture);
            }
        }

        public static string LastAnalysisReference {
            get {
                return ResourceManager.GetString("LastAnalysisReference", resourceCulture);
            }
        }

        public static string ModelIsLoaded {
            get {
                return ResourceManager.GetString("ModelIsLoaded", resourceCulture);
            }
        }

        public static string Progress {
            get {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }

        public static string QlikEngineVersion {
            get {
                return ResourceManager.GetString("QlikEngineVersion", resourceCulture);
            }
        }

        public static string ReloadPeakMemoryBytes {
            get {
                return ResourceManager.GetString("ReloadPeakMemoryBytes", resourceCulture);
            }
        }

        public static string RequestSource {
            get {
                return ResourceManager.GetString("RequestSource", resourceCulture);
            }
        }

        public static string StaticByteSize {
            get {
                return ResourceManager.GetString("StaticByteSize", resourceCulture);
            }
        }

        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        public static string TableCount {
            get {
                return ResourceManager.GetString("TableCount", resourceCulture);
            }
        }

        public static string Text_CollectionScopeWarningMessage {
            get {
                return ResourceManager.GetString("Text.CollectionScopeWarningMessage", resourceCulture);
            }
        }

        public static string TotalCalcTime {
            get {
                return ResourceManager.GetString("TotalCalcTime", resourceCulture);
            }
        }

        public static string UnProcessedPersonalSheets {
            get {
                return ResourceManager.GetString("UnProcessedPersonalSheets", resourceCulture);
            }
        }

        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }

        public static string FilterClear {
            get {
                return ResourceManager.GetString("FilterClear", resourceCulture);
            }
        }
    }
}
