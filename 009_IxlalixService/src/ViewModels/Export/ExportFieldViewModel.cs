/*
 * Holds the figures exported for one data model field: name, cardinality, byte and pointer sizes,
 * use and key counts, several flags, tags, comment and number-format settings. Every member is a
 * get/set wrapper over a backing field, and no property is derived from another. NumFormatType
 * uses FieldAttrType from the Qlik.Engine library.
 */
using Qlik.Engine;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Service.ViewModels.Export;

public class ExportFieldViewModel : ExportBaseViewModel
{
    private string _name;

    private int _cardinal;

    private long _totalBytes;

    private long _byteSize;

    /// <summary>
    /// SymbolWidth starts at decimal.MinusOne (-1) rather than 0, so a width that was never
    /// assigned reads differently from a real zero.
    /// </summary>
    private decimal _symbolWidth = decimal.MinusOne;

    private long _indexBytes;

    private int _pointerBits;

    private int _useCount;

    private int _keyCount;

    /// <summary>
    /// Nullable, so IsUsed has three states: null until assigned, then true or false. Unlike the
    /// dimension model's IsUsed, it is not computed from UseCount.
    /// </summary>
    private bool? _isUsed;

    private bool _isHidden;

    private bool _isSystem;

    private bool _isIslandTable;

    private bool _alwaysOneSelected;

    private bool _isDefinitionOnly;

    private bool _isNumeric;
    
    private string? _tags;

    private string? _comment;

    /// <summary>
    /// _numFormatFmt and _name have no initializer and start null.
    /// </summary>
    private string _numFormatFmt;

    private FieldAttrType _numFormatType;

    public string Name { get => _name; set => _name = value; }

    public int Cardinal { get => _cardinal; set => _cardinal = value; }

    public long TotalBytes { get => _totalBytes; set => _totalBytes = value; }

    public long ByteSize { get => _byteSize; set => _byteSize = value; }

    public decimal SymbolWidth { get => _symbolWidth; set => _symbolWidth = value; }

    public long IndexBytes { get => _indexBytes; set => _indexBytes = value; }

    public int PointerBits { get => _pointerBits; set => _pointerBits = value; }

    public int UseCount { get => _useCount; set => _useCount = value; }

    public int KeyCount { get => _keyCount; set => _keyCount = value; }

    public bool? IsUsed { get => _isUsed; set => _isUsed = value; }

    public bool IsHidden { get => _isHidden; set => _isHidden = value; }

    public bool IsSystem { get => _isSystem; set => _isSystem = value; }

    public bool IsIslandTable { get => _isIslandTable; set => _isIslandTable = value; }

    public bool AlwaysOneSelected { get => _alwaysOneSelected; set => _alwaysOneSelected = value; }

    /// <summary>
    /// Marked AutoGenerateField = false, so consumers honouring the DataAnnotations attribute leave
    /// it out of generated fields.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public bool IsDefinitionOnly { get => _isDefinitionOnly; set => _isDefinitionOnly = value; }

    public bool IsNumeric { get => _isNumeric; set => _isNumeric = value; }

    public string? Tags { get => _tags; set => _tags = value; }

    public string? Comment { get => _comment; set => _comment = value; }

    public string NumFormatFmt { get => _numFormatFmt; set => _numFormatFmt = value; }

    public FieldAttrType NumFormatType { get => _numFormatType; set => _numFormatType = value; }
}
