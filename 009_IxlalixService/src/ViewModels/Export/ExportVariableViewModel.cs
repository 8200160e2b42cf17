/*
 * Mutable export row for one variable: its name, definition text, expanded definition and check
 * result, whether the script created it, strings naming the fields, measures, variables and
 * functions it involves, and its use count. IsUsed is computed from UseCount and is not stored.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportVariableViewModel : ExportBaseViewModel
{
    
    private string? name = string.Empty;
    
    public string? Name
    {
        get { return name; }
        set { name = value; }
    }

    private string? def = string.Empty;
    
    public string? Def
    {
        get { return def; }
        set { def = value; }
    }

    private string? defexpanded = string.Empty;
    public string? DefExpanded
    {
        get { return defexpanded; }
        set { defexpanded = value; }
    }

    private string? checkResult = string.Empty;
    public string? CheckResult
    {
        get { return checkResult; }
        set { checkResult = value; }
    }

    private bool isScriptCreated;
    public bool IsScriptCreated
    {
        get { return isScriptCreated; }
        set { isScriptCreated = value; }
    }
  
    /// <summary>
    /// The four name-list strings start as null, while Name, Def, DefExpanded and CheckResult start
    /// empty.
    /// </summary>
    private string? fieldNames;
    public string? FieldNames
    {
        get { return fieldNames; }
        set { fieldNames = value; }
    }

    private string? measureNames;
    public string? MeasureNames
    {
        get { return measureNames; }
        set { measureNames = value; }
    }

    private string? variableNames;
    public string? VariableNames
    {
        get { return variableNames; }
        set { variableNames = value; }
    }

    private string? functionNames;
    public string? FunctionNames
    {
        get { return functionNames; }
        set { functionNames = value; }
    }

    /// <summary>
    /// True only for a positive UseCount; a count of 0 or a negative count gives false.
    /// </summary>
    public bool IsUsed => UseCount > 0;

    private int useCount = 0;
    public int UseCount
    {
        get { return useCount; }
        set { useCount = value; }
    }
}
