using Microsoft.AspNetCore.Components;

namespace Ixlalix.UI.Components;

/// <summary>
/// Base class for all view components.
/// </summary>
public class BaseView: ComponentBase
{
    
    /// <summary>
    /// Stays null until a parent component supplies CollectorId.
    /// </summary>
    private string _collectorId;
    
    /// <summary>
    /// Gets or sets the collector identifier.
    /// </summary>
    [Parameter]
    public string CollectorId { get => _collectorId; set => _collectorId = value; }

    /// <summary>
    /// Starts false and nothing in this class sets it, so a derived view has to set IsInitialized
    /// itself once its setup is complete.
    /// </summary>
    private bool _isInitialized;

    /// <summary>
    /// Gets a value indicating whether the component has been fully initialized.
    /// </summary>
    protected bool IsInitialized { get => _isInitialized; set => _isInitialized = value; }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseView"/> class.
    /// </summary>
    public BaseView()
    {
    }
}
