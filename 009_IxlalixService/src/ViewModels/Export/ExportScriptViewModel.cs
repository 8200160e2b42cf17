/*
 * Wraps a single script line string, which is null until assigned.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportScriptViewModel : ExportBaseViewModel
{
    private string _scriptLine;

    public string ScriptLine { get => _scriptLine; set => _scriptLine = value; }
}
