/*
 * Pairs a sheet ID with an object ID, both empty by default, and adds a nullable missing-object
 * flag that stays null until set.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportSheetObjectViewModel : ExportBaseViewModel
{
    private string _sheetId = string.Empty;

    private string _objectId = string.Empty;

    private bool? _isMissingObject;

    public string SheetId { get => _sheetId; set => _sheetId = value; }

    public string ObjectId { get => _objectId; set => _objectId = value; }

    public bool? IsMissingObject { get => _isMissingObject; set => _isMissingObject = value; }
}
