/*
 * Holds the script text, an optional error, and the script's sections in a list that starts empty.
 */
namespace Ixlalix.Shared.ViewModels;

public class ScriptViewModel : MetaBaseViewModel
{
    public string? ScriptContent { get; set; }
    public string? Error { get; set; }

    public List<ScriptSectionViewModel> ScriptTabs { get; set; } = [];
}
