/*
 * Holds one row of key strings, one per exported category, as get/set wrappers over backing
 * fields. Unlike the other export models, it does not derive from ExportBaseViewModel. Copy
 * returns a shallow clone, so a row can be duplicated and then changed key by key without touching
 * its source.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportLinkTableViewModel
{
    /// <summary>
    /// Key_Appinfo alone has no initializer and starts null; every other key starts as an empty
    /// string.
    /// </summary>
    private string _key_Appinfo;

    private string _key_Bookmark = string.Empty;

    private string _key_Calctime = string.Empty;

    private string _key_Dimension = string.Empty;

    private string _key_Error = string.Empty;

    private string _key_Expression = string.Empty;

    private string _key_Field = string.Empty;

    private string _key_Function = string.Empty;

    private string _key_Flag = string.Empty;

    private string _key_Lineage = string.Empty;

    private string _key_Sheet = string.Empty;

    private string _key_Table = string.Empty;

    private string _key_TableField = string.Empty;

    private string _key_Vizobject = string.Empty;

    private string _key_Variable = string.Empty;

    public string Key_Appinfo { get => _key_Appinfo; set => _key_Appinfo = value; }
    
    public string Key_Bookmark { get => _key_Bookmark; set => _key_Bookmark = value; }
    
    public string Key_Calctime { get => _key_Calctime; set => _key_Calctime = value; }
    
    public string Key_Dimension { get => _key_Dimension; set => _key_Dimension = value; }

    public string Key_Error { get => _key_Error; set => _key_Error = value; }

    public string Key_Expression { get => _key_Expression; set => _key_Expression = value; }

    public string Key_Field { get => _key_Field; set => _key_Field = value; }

    public string Key_Function { get => _key_Function; set => _key_Function = value; }

    public string Key_Flag { get => _key_Flag; set => _key_Flag = value; }

    public string Key_Lineage { get => _key_Lineage; set => _key_Lineage = value; }

    public string Key_Sheet { get => _key_Sheet; set => _key_Sheet = value; }

    public string Key_Table { get => _key_Table; set => _key_Table = value; }
    
    public string Key_TableField { get => _key_TableField; set => _key_TableField = value; }

    public string Key_Vizobject { get => _key_Vizobject; set => _key_Vizobject = value; }

    public string Key_Variable { get => _key_Variable; set => _key_Variable = value; }

    /// <summary>
    /// MemberwiseClone copies each field, and since all are immutable strings, assigning a key on
    /// the copy leaves the original unchanged. Example: copy a row with Key_Sheet = "s1", set the
    /// copy's Key_Sheet to "s2", and the original still reads "s1".
    /// </summary>
    public ExportLinkTableViewModel Copy() => (ExportLinkTableViewModel)this.MemberwiseClone();
}
