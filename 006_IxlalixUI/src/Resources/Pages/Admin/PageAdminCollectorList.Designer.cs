namespace Ixlalix.UI.Resources.Pages.Admin {
    /// <summary>
    ///   Strongly-typed string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class PageAdminCollectorList {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PageAdminCollectorList() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Pages.Admin.PageAdminCollectorList", typeof(PageAdminCollectorList).Assembly);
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
        
        public static string ExportCollection_Label {
            get {
                return ResourceManager.GetString("ExportCollection_Label", resourceCulture);
            }
        }
        
        public static string Info_Label {
            get {
                return ResourceManager.GetString("Info_Label", resourceCulture);
            }
        }
        
        public static string Page_Heading {
            get {
                return ResourceManager.GetString("Page_Heading", resourceCulture);
            }
        }
        
        public static string TooltipExportCollection {
            get {
                return ResourceManager.GetString("TooltipExportCollection", resourceCulture);
            }
        }
        
        public static string TooltipShowCollectionInfo {
            get {
                return ResourceManager.GetString("TooltipShowCollectionInfo", resourceCulture);
            }
        }
    }
}
