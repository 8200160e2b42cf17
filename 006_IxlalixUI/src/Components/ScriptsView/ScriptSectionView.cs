/*
 * Plain data holder for one script section: its display name, raw and colorized content, and a
 * match count defaulting to zero.
 */
namespace Ixlalix.UI.Components.ScriptsView;

public class ScriptSectionView
{
    public string SectionDisplayName {get;set;} = string.Empty;

    public string ScriptSectionContent {get;set;} = string.Empty;

    public string ColorizedContent {get;set;} = string.Empty;

    public int MatchCount {get;set;} = 0;
}
