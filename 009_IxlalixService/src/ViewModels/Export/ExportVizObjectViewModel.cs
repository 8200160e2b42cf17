/*
 * Mutable export row for one visualization object: its identity and type, title and name, library
 * id, class, extension and master-visualization flags, the sheet it sits on, calculation time
 * under an applied bookmark, result size, use count and whether its calculation condition was
 * unfulfilled. Each property wraps its own backing field with no validation.
 */
using System;

namespace Ixlalix.Service.ViewModels.Export;

public class ExportVizObjectViewModel : ExportBaseViewModel
{
  

    private string id = string.Empty;
    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    private string type = string.Empty;
    public string Type
    {
        get { return type; }
        set { type = value; }
    }

    private string title = string.Empty;
    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    /// <summary>
    /// The LibraryId property is stored in the field named referredapp, so search for both names
    /// when tracing it.
    /// </summary>
    private string referredapp = string.Empty;
    public string LibraryId
    {
        get { return referredapp; }
        set { referredapp = value; }
    }

    private string? vizClass;
    public string? VizClass
    {
        get { return vizClass; }
        set { vizClass = value; }
    }

    /// <summary>
    /// IsExtensionMissing and IsMasterVisualization are nullable, so null stays distinct from false
    /// until a value is assigned.
    /// </summary>
    private bool? isExtensionMissing;
    public bool? IsExtensionMissing
    {
        get { return isExtensionMissing; }
        set { isExtensionMissing = value; }
    }

    private bool? isMasterVisualization;
    public bool? IsMasterVisualization
    {
        get { return isMasterVisualization; }
        set { isMasterVisualization = value; }
    }

    private string? name;
    public string? Name
    {
        get { return name; }
        set { name = value; }
    }


    private string? sheetName;
    public string? SheetName
    {
        get { return sheetName; }
        set { sheetName = value; }
    }

    private string? sheetId;
    public string? SheetId
    {
        get { return sheetId; }
        set { sheetId = value; }
    }

    private double calcTime = 0.0;
    public double CalcTime
    {
        get { return calcTime; }
        set { calcTime = value; }
    }

    /// <summary>
    /// BookmarkApplied is backed by the field bookmark and defaults to an empty string.
    /// </summary>
    private string bookmark = string.Empty;
    public string BookmarkApplied
    {
        get { return bookmark; }
        set { bookmark = value; }
    }

    /// <summary>
    /// Column and row counts default to -1, so an unset count can be told apart from a real 0.
    /// </summary>
    private int numOfColumns = -1;
    public int NumOfColumns
    {
        get { return numOfColumns; }
        set { numOfColumns = value; }
    }


    private int numOfRows = -1;
    public int NumOfRows
    {
        get { return numOfRows; }
        set { numOfRows = value; }
    }

    private int useCount = 0;
    public int UseCount
    {
        get { return useCount; }
        set { useCount = value; }
    }

    private bool calcConditionUnfulfilled = false;
    public bool CalcConditionUnfulfilled
    {
        get { return calcConditionUnfulfilled; }
        set { calcConditionUnfulfilled = value; }
    }




}
