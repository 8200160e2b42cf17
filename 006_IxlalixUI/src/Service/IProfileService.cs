using Ixlalix.UI.Model.User;

namespace Ixlalix.UI.Service
{
    /// <summary>
    /// Per-user UI preferences.
    /// </summary>
    public interface IProfileService
    {
        /// <summary>
        /// Get the UI preferences
        /// </summary>
        Task<Preferences> GetPreferences();

        /// <summary>
        /// Save the UI preferences
        /// </summary>
        /// <param name="preferences"></param>
        Task SavePreferences(Preferences preferences);
    }
}
