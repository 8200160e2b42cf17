namespace Ixlalix.UI.Resources.Components {
    // Strongly-typed resource class for Ixlalix.UI.Resources.Components.ManageUsersResources, written from its callers; the .resx beside it holds the keys.
    public class ManageUsersResources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal ManageUsersResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager => resourceMan ??= new global::System.Resources.ResourceManager("Ixlalix.UI.Resources.Components.ManageUsersResources", typeof(ManageUsersResources).Assembly);

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string Button_Add => ResourceManager.GetString(nameof(Button_Add), Culture);
        public static string Button_Save => ResourceManager.GetString(nameof(Button_Save), Culture);
        public static string Label_Error => ResourceManager.GetString(nameof(Label_Error), Culture);
        public static string Label_Info => ResourceManager.GetString(nameof(Label_Info), Culture);
        public static string Sanitation_Required => ResourceManager.GetString(nameof(Sanitation_Required), Culture);
        public static string Text_AddUser => ResourceManager.GetString(nameof(Text_AddUser), Culture);
        public static string Text_EditUser => ResourceManager.GetString(nameof(Text_EditUser), Culture);
        public static string Text_InitialAdminAdded => ResourceManager.GetString(nameof(Text_InitialAdminAdded), Culture);
        public static string Text_LastAdmin => ResourceManager.GetString(nameof(Text_LastAdmin), Culture);
        public static string Text_QuarantinedUser => ResourceManager.GetString(nameof(Text_QuarantinedUser), Culture);
        public static string Text_SelfAdmin => ResourceManager.GetString(nameof(Text_SelfAdmin), Culture);
        public static string Text_UserLimitReached => ResourceManager.GetString(nameof(Text_UserLimitReached), Culture);
    }
}
