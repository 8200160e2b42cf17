using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Service
{
    /// <summary>
    /// Manage the ApplicationState instance
    /// </summary>
    public interface IApplicationStateService
    {
        /// <summary>
        /// Shared state for the current UI session; it can be replaced.
        /// </summary>
        ApplicationState ApplicationState { get; set; }
    }
}
