/*
 * One script section with a display name, a display order that starts at 1, and content text that
 * starts as a placeholder.
 */
namespace Ixlalix.Shared.ViewModels;

public class ScriptSectionViewModel
{
    public string SectionDisplayName { get; set; } = "";
    public int DisplayOrder { get; set; } = 1;
    public string ScriptSectionContent { get; set; } = "Content Not Set";
}
