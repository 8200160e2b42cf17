using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Resources;

namespace Ixlalix.UI.Helpers;

/// <summary>
/// Helper for strings to be localized.
/// </summary>
public static class LocalizeHelper
{
    /// <summary>
    /// Get localized string.
    /// </summary>
    public static string GetString(string text) => Ixlalix.UI.Resources.Pages.Analyze.PageAnalysis.ResourceManager.GetString(text) ??
                                                   MetaPropertyResources.ResourceManager.GetString(text) ??
                                                   MenuResources.ResourceManager.GetString(text) ??
                                                   Flagdoc.ResourceManager.GetString(text) ??
                                                   text;

    /// <summary>
    /// Get localized string of the category of a flag.
    /// </summary>
    public static string GetString(AnalysisFlagCategory category) => Flagdoc.ResourceManager.GetString($"FlagCategory_{category}_Header") ?? category.ToString();

    /// <summary>
    /// Get localized string of the level of the flag.
    /// </summary>
    public static string GetString(AnalysisFlagLevel level) => Flagdoc.ResourceManager.GetString($"FlagLevel_{level}_Header") ?? level.ToString();

    /// <summary>
    /// The the localized string fo the type of the flag.
    /// </summary>
    public static string GetString(AnalysisFlagType type) => Flagdoc.ResourceManager.GetString($"{type}_Header") ?? type.ToString();
}
