namespace Ixlalix.Service.Mapping;

/// <summary>
/// Texts the mappers put in place of missing content.
/// </summary>
public static class AppConstants
{
    public static class ScriptStrings
    {
        public const string ScriptRuntimeNotAvailable = "Script is not available.";
        public const string ScriptContentNotLoaded = "Script content is not loaded.";
    }

    public static class MenuStrings
    {
        // Handed to SheetMeta.ToView as its version argument: empty counts as the default version.
        public const string ModelView_SheetSublevel = "";
    }
}
