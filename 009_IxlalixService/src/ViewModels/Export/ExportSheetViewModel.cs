/*
 * Holds one sheet's ID, name, description, rank, published and approved flags and owner name as
 * plain get/set wrappers over backing fields.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportSheetViewModel : ExportBaseViewModel
{
    private string _id = string.Empty;

    private string _name = string.Empty;

    /// <summary>
    /// Description and OwnerName have no initializer and start null, while Id and Name start empty.
    /// </summary>
    private string _description;

    private float _rank;

    private bool _published;

    private bool _approved;

    private string _ownerName;

    public string Id { get => _id; set => _id = value; }

    public string Name { get => _name; set => _name = value; }

    public string Description { get => _description; set => _description = value; }

    public float Rank { get => _rank; set => _rank = value; }

    public bool Published { get => _published; set => _published = value; }

    public bool Approved { get => _approved; set => _approved = value; }

    public string OwnerName { get => _ownerName; set => _ownerName = value; }
}
