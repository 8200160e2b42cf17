using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.ViewModels;

/// <summary>
/// Lightweight flag badge used under a health tile: label, type code, and localized description.
/// </summary>
public class AnalysisFlagMiniViewModel
{
    /// <summary>
    /// Custom flags take their label from CustomLabel; built-in flags look up "&lt;Type&gt;.Label"
    /// in the flag resources. Either way a missing value shows "????" rather than null.
    /// </summary>
    public string Label =>
        IsCustomFlag
            ? CustomLabel ?? "????"
            : Resources.Flagdoc.ResourceManager.GetString($"{Type}.Label") ?? "????";
    /// <summary>
    /// The resource key prefix used to look up the label when the flag is not custom.
    /// </summary>
    public string Type { get; set; }
    public string Description { get; set; }
    public bool IsCustomFlag { get; set; } = false;
    public string CustomLabel { get; set; }
    public string CustomDescription { get; set; }
    public int MetaIdId { get; set; }
}
