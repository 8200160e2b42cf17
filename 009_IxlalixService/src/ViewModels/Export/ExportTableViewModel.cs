/*
 * Flat, mutable row describing one data-model table for export: name, row and field counts, key
 * usage, flags for island, Direct Discovery, synthetic and loose tables, a comment, and optional
 * size figures. Every property is a plain get/set over its own backing field, with no checks.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportTableViewModel : ExportBaseViewModel
{
  

    /// <summary>
    /// Name and Comment start as empty strings, not null, although null may still be assigned.
    /// </summary>
    private string? name = string.Empty;
    public string? Name
    {
        get { return name; }
        set { name = value; }
    }

    private long noOfRows;
    public long NoOfRows
    {
        get { return noOfRows; }
        set { noOfRows = value; }
    }

    private int noOfFields;
    public int NoOfFields
    {
        get { return noOfFields; }
        set { noOfFields = value; }
    }

    private int keyCount;
    public int KeyCount
    {
        get { return keyCount; }
        set { keyCount = value; }
    }

    private int nonKeyUseCount;
    public int NonKeyUseCount
    {
        get { return nonKeyUseCount; }
        set { nonKeyUseCount = value; }
    }

    private bool isIsland;
    public bool IsIsland
    {
        get { return isIsland; }
        set { isIsland = value; }
    }

    private bool isDirectDiscovery;
    public bool IsDirectDiscovery
    {
        get { return isDirectDiscovery; }
        set { isDirectDiscovery = value; }
    }

    private string? comment = string.Empty;
    public string? Comment
    {
        get { return comment; }
        set { comment = value; }
    }

    private bool isSynthetic;
    public bool IsSynthetic
    {
        get { return isSynthetic; }
        set { isSynthetic = value; }
    }

    private bool isLoose;
    public bool IsLoose
    {
        get { return isLoose; }
        set { isLoose = value; }
    }

    /// <summary>
    /// RowPointerBits and TotalBytes stay null until they are set, so a missing value can be told
    /// apart from zero.
    /// </summary>
    private int? rowPointerBits = null;
    public int? RowPointerBits
    {
        get { return rowPointerBits; }
        set { rowPointerBits = value; }
    }

    private long? totalBytes = null;
    public long? TotalBytes
    {
        get { return totalBytes; }
        set { totalBytes = value; }
    }

  
}
