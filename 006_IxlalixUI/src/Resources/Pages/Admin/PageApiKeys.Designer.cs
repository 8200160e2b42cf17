namespace Ixlalix.UI.Resources.Pages.Admin {
    /// <summary>
    ///   Strongly-typed string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class PageApiKeys {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PageApiKeys() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageApiKeys", typeof(PageApiKeys).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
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
        
        public static string Button_CopyToClipboard {
            get {
                return ResourceManager.GetString("Button_CopyToClipboard", resourceCulture);
            }
        }
        
        public static string Button_Create {
            get {
                return ResourceManager.GetString("Button_Create", resourceCulture);
            }
        }
        
        public static string Button_CreateKey {
            get {
                return ResourceManager.GetString("Button_CreateKey", resourceCulture);
            }
        }
        
        public static string Button_DeleteKey {
            get {
                return ResourceManager.GetString("Button_DeleteKey", resourceCulture);
            }
        }
        
        public static string Button_DisableKey {
            get {
                return ResourceManager.GetString("Button_DisableKey", resourceCulture);
            }
        }
        
        public static string Button_EnableKey {
            get {
                return ResourceManager.GetString("Button_EnableKey", resourceCulture);
            }
        }
        
        public static string Column_Expires {
            get {
                return ResourceManager.GetString("Column_Expires", resourceCulture);
            }
        }
        
        public static string Column_Issued {
            get {
                return ResourceManager.GetString("Column_Issued", resourceCulture);
            }
        }
        
        public static string Column_LastUsed {
            get {
                return ResourceManager.GetString("Column_LastUsed", resourceCulture);
            }
        }
        
        public static string Column_Name {
            get {
                return ResourceManager.GetString("Column_Name", resourceCulture);
            }
        }
        
        public static string Column_Status {
            get {
                return ResourceManager.GetString("Column_Status", resourceCulture);
            }
        }
        
        public static string Confirm_DeleteMessage {
            get {
                return ResourceManager.GetString("Confirm_DeleteMessage", resourceCulture);
            }
        }
        
        public static string Confirm_DeleteTitle {
            get {
                return ResourceManager.GetString("Confirm_DeleteTitle", resourceCulture);
            }
        }
        
        public static string Confirm_DisableMessage {
            get {
                return ResourceManager.GetString("Confirm_DisableMessage", resourceCulture);
            }
        }
        
        public static string Confirm_DisableTitle {
            get {
                return ResourceManager.GetString("Confirm_DisableTitle", resourceCulture);
            }
        }
        
        public static string Confirm_EnableMessage {
            get {
                return ResourceManager.GetString("Confirm_EnableMessage", resourceCulture);
            }
        }
        
        public static string Confirm_EnableTitle {
            get {
                return ResourceManager.GetString("Confirm_EnableTitle", resourceCulture);
            }
        }
        
        public static string Copy_Failed {
            get {
                return ResourceManager.GetString("Copy_Failed", resourceCulture);
            }
        }
        
        public static string Copy_Success {
            get {
                return ResourceManager.GetString("Copy_Success", resourceCulture);
            }
        }
        
        public static string CreatedDialog_Body {
            get {
                return ResourceManager.GetString("CreatedDialog_Body", resourceCulture);
            }
        }
        
        public static string CreatedDialog_ExpiresLabel {
            get {
                return ResourceManager.GetString("CreatedDialog_ExpiresLabel", resourceCulture);
            }
        }
        
        public static string CreatedDialog_Header {
            get {
                return ResourceManager.GetString("CreatedDialog_Header", resourceCulture);
            }
        }
        
        public static string CreatedDialog_NameLabel {
            get {
                return ResourceManager.GetString("CreatedDialog_NameLabel", resourceCulture);
            }
        }
        
        public static string CreateDialog_Header {
            get {
                return ResourceManager.GetString("CreateDialog_Header", resourceCulture);
            }
        }
        
        public static string Error_CreateKeyFailed {
            get {
                return ResourceManager.GetString("Error_CreateKeyFailed", resourceCulture);
            }
        }
        
        public static string Error_UpdateKeyFailed {
            get {
                return ResourceManager.GetString("Error_UpdateKeyFailed", resourceCulture);
            }
        }
        
        public static string Expiration_1Year {
            get {
                return ResourceManager.GetString("Expiration_1Year", resourceCulture);
            }
        }
        
        public static string Expiration_30Days {
            get {
                return ResourceManager.GetString("Expiration_30Days", resourceCulture);
            }
        }
        
        public static string Expiration_90Days {
            get {
                return ResourceManager.GetString("Expiration_90Days", resourceCulture);
            }
        }
        
        public static string Expiration_Custom {
            get {
                return ResourceManager.GetString("Expiration_Custom", resourceCulture);
            }
        }
        
        public static string Expiration_Never {
            get {
                return ResourceManager.GetString("Expiration_Never", resourceCulture);
            }
        }
        
        public static string Label_CustomExpirationDate {
            get {
                return ResourceManager.GetString("Label_CustomExpirationDate", resourceCulture);
            }
        }
        
        public static string Label_Expiration {
            get {
                return ResourceManager.GetString("Label_Expiration", resourceCulture);
            }
        }
        
        public static string Label_Name {
            get {
                return ResourceManager.GetString("Label_Name", resourceCulture);
            }
        }
        
        public static string Page_Description {
            get {
                return ResourceManager.GetString("Page_Description", resourceCulture);
            }
        }
        
        public static string Page_Heading {
            get {
                return ResourceManager.GetString("Page_Heading", resourceCulture);
            }
        }
        
        public static string Placeholder_Name {
            get {
                return ResourceManager.GetString("Placeholder_Name", resourceCulture);
            }
        }
        
        public static string RelativeTime_JustNow {
            get {
                return ResourceManager.GetString("RelativeTime_JustNow", resourceCulture);
            }
        }
        
        public static string RelativeTime_NDays {
            get {
                return ResourceManager.GetString("RelativeTime_NDays", resourceCulture);
            }
        }
        
        public static string RelativeTime_NMinutes {
            get {
                return ResourceManager.GetString("RelativeTime_NMinutes", resourceCulture);
            }
        }
        
        public static string RelativeTime_NMonths {
            get {
                return ResourceManager.GetString("RelativeTime_NMonths", resourceCulture);
            }
        }
        
        public static string RelativeTime_NYears {
            get {
                return ResourceManager.GetString("RelativeTime_NYears", resourceCulture);
            }
        }
        
        public static string RelativeTime_OneMinute {
            get {
                return ResourceManager.GetString("RelativeTime_OneMinute", resourceCulture);
            }
        }
        
        public static string RelativeTime_OneMonth {
            get {
                return ResourceManager.GetString("RelativeTime_OneMonth", resourceCulture);
            }
        }
        
        public static string RelativeTime_OneYear {
            get {
                return ResourceManager.GetString("RelativeTime_OneYear", resourceCulture);
            }
        }
        
        public static string RelativeTime_Today {
            get {
                return ResourceManager.GetString("RelativeTime_Today", resourceCulture);
            }
        }
        
        public static string RelativeTime_Yesterday {
            get {
                return ResourceManager.GetString("RelativeTime_Yesterday", resourceCulture);
            }
        }
        
        public static string Status_Active {
            get {
                return ResourceManager.GetString("Status_Active", resourceCulture);
            }
        }
        
        public static string Status_Disabled {
            get {
                return ResourceManager.GetString("Status_Disabled", resourceCulture);
            }
        }
        
        public static string Status_Expired {
            get {
                return ResourceManager.GetString("Status_Expired", resourceCulture);
            }
        }
        
        public static string Text_ExpiresNever {
            get {
                return ResourceManager.GetString("Text_ExpiresNever", resourceCulture);
            }
        }
        
        public static string Text_ExpiresOn {
            get {
                return ResourceManager.GetString("Text_ExpiresOn", resourceCulture);
            }
        }
        
        public static string Text_Never {
            get {
                return ResourceManager.GetString("Text_Never", resourceCulture);
            }
        }
        
        public static string Title_Error {
            get {
                return ResourceManager.GetString("Title_Error", resourceCulture);
            }
        }
        
        public static string Validation_CustomExpirationFuture {
            get {
                return ResourceManager.GetString("Validation_CustomExpirationFuture", resourceCulture);
            }
        }
        
        public static string Validation_NameRequired {
            get {
                return ResourceManager.GetString("Validation_NameRequired", resourceCulture);
            }
        }
        
        public static string Validation_NeverExpiresAcknowledge {
            get {
                return ResourceManager.GetString("Validation_NeverExpiresAcknowledge", resourceCulture);
            }
        }
        
        public static string Warning_ApiAuthDisabledBody {
            get {
                return ResourceManager.GetString("Warning_ApiAuthDisabledBody", resourceCulture);
            }
        }
        
        public static string Warning_NeverExpiresAccept {
            get {
                return ResourceManager.GetString("Warning_NeverExpiresAccept", resourceCulture);
            }
        }
        
        public static string Warning_NeverExpiresBody {
            get {
                return ResourceManager.GetString("Warning_NeverExpiresBody", resourceCulture);
            }
        }
        
        public static string Warning_Prefix {
            get {
                return ResourceManager.GetString("Warning_Prefix", resourceCulture);
            }
        }
    }
}
