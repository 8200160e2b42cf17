/*
 * Describes one dimension for export: its identity, label and definition text, duplicate flags,
 * use count and property location. Most members are get/set wrappers over backing fields. Two
 * read-only flags are computed on each read, IsMasterDimension from LibraryId and IsUsed from
 * UseCount. DataAnnotations Display attributes supply column names, put several members in the
 * "FlagDetail" group, and set AutoGenerateField = false on PropertyPath and PropertyLocation so
 * that consumers honouring the attribute do not generate fields for them.
 */
using Ixlalix.Shared.Enums;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Service.ViewModels.Export;

public class ExportDimensionViewModel : ExportBaseViewModel
{
    private string _libraryId = string.Empty;

    private string _objectId = string.Empty;

    private string _label = string.Empty;

    private string _grouping = string.Empty;

    private string _def = string.Empty;

    /// <summary>
    /// The only string field here without an initializer, so Fieldname is null until assigned while
    /// the others start empty.
    /// </summary>
    private string _fieldname;

    private string _checkResult = string.Empty;

    private string _description = string.Empty;

    private DimensionType _dimensionType;

    /// <summary>
    /// The three duplicate flags are set independently; HasDuplicate is stored, not computed from
    /// the label and definition flags.
    /// </summary>
    private bool _hasDuplicateLabel;

    private bool _hasDuplicateDef;

    private bool _hasDuplicate;

    private int _useCount;

    private string _propertyPath = string.Empty;

    private string _propertyLocation = string.Empty;

    private string? _tags;

    public string LibraryId { get => _libraryId; set => _libraryId = value; }

    public string ObjectId { get => _objectId; set => _objectId = value; }

    /// <summary>
    /// True only for a non-empty LibraryId: null or "" gives false, "abc" gives true. It has no
    /// setter, so change LibraryId to change it.
    /// </summary>
    [Display(Name = "Master Dimension", GroupName = "FlagDetail")]
    public bool IsMasterDimension => LibraryId != null && LibraryId.Length > 0;
    
    [Display(GroupName = "FlagDetail")]
    public string Label { get => _label; set => _label = value; }

    public string Grouping { get => _grouping; set => _grouping = value; }

    [Display(Name = "Definition", GroupName = "FlagDetail")]
    public string Def { get => _def; set => _def = value; }

    public string Fieldname { get => _fieldname; set => _fieldname = value; }

    public string CheckResult { get => _checkResult; set => _checkResult = value; }

    [Display(GroupName = "FlagDetail")]
    public string Description { get => _description; set => _description = value; }

    public DimensionType DimensionType { get => _dimensionType; set => _dimensionType = value; }

    [Display(Name = "Has Duplicate Label")]
    public bool HasDuplicateLabel { get => _hasDuplicateLabel; set => _hasDuplicateLabel = value; }

    [Display(Name = "Has Duplicate Def")]
    public bool HasDuplicateDef { get => _hasDuplicateDef; set => _hasDuplicateDef = value; }

    [Display(Name = "Has Duplicate")]
    public bool HasDuplicate { get => _hasDuplicate; set => _hasDuplicate = value; }

    /// <summary>
    /// Derived from UseCount on each read: 0 or any negative count gives false, 1 or more gives
    /// true.
    /// </summary>
    [Display(Name = "Is Used")]
    public bool IsUsed => UseCount > 0;

    [Display(Name = "Use Count", GroupName = "FlagDetail")]
    public int UseCount { get => _useCount; set => _useCount = value; }

    [Display(Name = "Property Path", AutoGenerateField = false)]
    public string PropertyPath { get => _propertyPath; set => _propertyPath = value; }

    [Display(Name = "Property Location", AutoGenerateField = false)]
    public string PropertyLocation { get => _propertyLocation; set => _propertyLocation = value; }

    public string? Tags { get => _tags; set => _tags = value; }
}
