/*
 * Describes one expression for export: where it sits (object, sheet, property path and location),
 * its definition and expanded definition, the field, measure, variable and function names recorded
 * for it, counts, an error text and a hash. Members are get/set wrappers over backing fields,
 * except IsMasterMeasure, which is read-only and computed from LibraryId on each read.
 */
using Ixlalix.Shared.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Service.ViewModels.Export;

public class ExportExpressionViewModel : ExportBaseViewModel
{
    private string _objectId = string.Empty;

    private string _libraryId = string.Empty;

    private string _label = string.Empty;

    private string _def = string.Empty;

    private string _defExpanded = string.Empty;

    /// <summary>
    /// Unlike the fields initialised to string.Empty, this field and the sheet, name-list and error
    /// fields below start as null until set.
    /// </summary>
    private string _matchingMeasure;

    private string _propertyLocation = string.Empty;

    private string _propertyPath = string.Empty;

    private string _sheetId;

    private int _useCount;

    private string _description = string.Empty;

    private string _checkResult = string.Empty;

    private string _fieldNames;

    private string _measureNames;

    private string _variableNames;

    private string _functionNames;

    private int _nonSetTableCount;

    private string _error;

    private int _hash;

    private string? _tags;

    /// <summary>
    /// The attribute's SheetId argument is the string "SheetId", which matches the SheetId
    /// property's name, so renaming that property would leave the attribute naming a member that no
    /// longer exists.
    /// </summary>
    [DisplayFormatExt(SheetId = "SheetId")]
    public string ObjectId { get => _objectId; set => _objectId = value; }
    
    public string LibraryId { get => _libraryId; set => _libraryId = value; }

    /// <summary>
    /// Same rule as for dimensions: true only when LibraryId is non-null and non-empty, so "" or
    /// null gives false.
    /// </summary>
    public bool IsMasterMeasure => LibraryId != null && LibraryId.Length > 0;

    [Display(GroupName = "FlagDetail")]
    public string Label { get => _label; set => _label = value; }

    public string Def { get => _def; set => _def = value; }

    public string DefExpanded { get => _defExpanded; set => _defExpanded = value; }

    public string MatchingMeasure { get => _matchingMeasure; set => _matchingMeasure = value; }

    public string PropertyLocation { get => _propertyLocation; set => _propertyLocation = value; }

    public string PropertyPath { get => _propertyPath; set => _propertyPath = value; }

    public string SheetId { get => _sheetId; set => _sheetId = value; }

    public int UseCount { get => _useCount; set => _useCount = value; }

    public string Description { get => _description; set => _description = value; }

    public string CheckResult { get => _checkResult; set => _checkResult = value; }

    public string FieldNames { get => _fieldNames; set => _fieldNames = value; }

    public string MeasureNames { get => _measureNames; set => _measureNames = value; }

    public string VariableNames { get => _variableNames; set => _variableNames = value; }

    public string FunctionNames { get => _functionNames; set => _functionNames = value; }

    public int NonSetTableCount { get => _nonSetTableCount; set => _nonSetTableCount = value; }

    public string Error { get => _error; set => _error = value; }

    /// <summary>
    /// Shown under the name "HashCode" but marked AutoGenerateField = false, so consumers honouring
    /// the attribute skip it when generating fields.
    /// </summary>
    [Display(Name = "HashCode", AutoGenerateField = false)]
    public int Hash { get => _hash; set => _hash = value; }

    public string? Tags { get => _tags; set => _tags = value; }
}
