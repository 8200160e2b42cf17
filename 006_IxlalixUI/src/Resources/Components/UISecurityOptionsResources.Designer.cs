namespace Ixlalix.UI.Resources.Components {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class UISecurityOptionsResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UISecurityOptionsResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.UISecurityOptionsResources", typeof(UISecurityOptionsResources).Assembly);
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
        
        public static string Label_AdminGroups {
            get {
                return ResourceManager.GetString("Label_AdminGroups", resourceCulture);
            }
        }
        
        public static string Label_CollectionVisibility {
            get {
                return ResourceManager.GetString("Label_CollectionVisibility", resourceCulture);
            }
        }
        
        public static string Label_DynamicGroups {
            get {
                return ResourceManager.GetString("Label_DynamicGroups", resourceCulture);
            }
        }
        
        public static string Label_ProjectManagerGroups {
            get {
                return ResourceManager.GetString("Label_ProjectManagerGroups", resourceCulture);
            }
        }
        
        public static string Label_ShowImported {
            get {
                return ResourceManager.GetString("Label_ShowImported", resourceCulture);
            }
        }
        
        public static string Label_ShowOffline {
            get {
                return ResourceManager.GetString("Label_ShowOffline", resourceCulture);
            }
        }
        
        public static string Label_Users {
            get {
                return ResourceManager.GetString("Label_Users", resourceCulture);
            }
        }
        
        public static string Text_AdminGroups {
            get {
                return ResourceManager.GetString("Text_AdminGroups", resourceCulture);
            }
        }
        
        public static string Text_ProjectManagerGroups {
            get {
                return ResourceManager.GetString("Text_ProjectManagerGroups", resourceCulture);
            }
        }
        
        public static string Text_ShowImported {
            get {
                return ResourceManager.GetString("Text_ShowImported", resourceCulture);
            }
        }
        
        public static string Text_ShowOffline {
            get {
                return ResourceManager.GetString("Text_ShowOffline", resourceCulture);
            }
        }
        
        public static string Text_UserGroups {
            get {
                return ResourceManager.GetString("Text_UserGroups", resourceCulture);
            }
        }
    }
}
