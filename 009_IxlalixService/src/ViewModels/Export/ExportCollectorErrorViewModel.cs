/*
 * Carries one error entry (when it happened, what it concerns and its message) as get/set
 * properties over backing fields.
 */
namespace Ixlalix.Service.ViewModels.Export;

public class ExportCollectorErrorViewModel : ExportBaseViewModel
{
    private DateTime _errorTime;

    /// <summary>
    /// Typed as object, so any value can be stored; it starts as an empty string.
    /// </summary>
    private object _errorObjectName = string.Empty;

    private string _errorMessage = string.Empty;

    public object ErrorObjectName { get => _errorObjectName; set => _errorObjectName = value; }

    public string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }

    public DateTime ErrorTime { get => _errorTime; set => _errorTime = value; }
}
