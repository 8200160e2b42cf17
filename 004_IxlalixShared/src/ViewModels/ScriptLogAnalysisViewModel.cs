/*
 * An internal type with no members, visible only inside this assembly.
 */
namespace Ixlalix.Shared.ViewModels;

internal class ScriptLogAnalysisViewModel
{
}
