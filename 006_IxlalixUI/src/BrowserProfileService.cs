/*
 * Keeps the user's preferences in memory, reading them from protected browser local storage on the
 * first GetPreferences call and writing them back on every SavePreferences. A failed read deletes
 * the stored entry and falls back to defaults, while a failed write is only logged.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.Extensions.Logging;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;

internal sealed partial class BrowserProfileService : IProfileService
{
    private readonly ProtectedLocalStorage _localStorage;
    private readonly ILogger<BrowserProfileService> _logger;
    /// <summary>
    /// Null until the first load or save, after which GetPreferences returns this cached instance
    /// without reading storage again.
    /// </summary>
    private Preferences _preferences;

    public BrowserProfileService(ILogger<BrowserProfileService> logger,
                         ProtectedLocalStorage storage)
    {
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _localStorage = storage ?? throw new ArgumentException(nameof(storage));
    }

    public async Task<Preferences> GetPreferences()
    {
        if (_preferences == null)
        {
            try
            {
                var savedMetric = await _localStorage.GetAsync<Preferences>(Constants.LOCALSTORAGE_USER_PREFERENCES);
                // A missing entry reports Success false, so a new default Preferences is used.
                _preferences = savedMetric.Success ? savedMetric.Value : new Preferences();
                await ClearObsoleteKeys();
            }
            catch (Exception e)
            {
                // Removes the unreadable entry so that later loads do not fail on it again.
                await _localStorage.DeleteAsync(Constants.LOCALSTORAGE_USER_PREFERENCES);
                _logger.LogInformation(e,"Failed to get user preferences");
                _preferences = new Preferences();
            }
        }
        return _preferences;
    }

    public async Task SavePreferences(Preferences preferences)
    {
        // The cache is updated before the write, so even a failed save changes what GetPreferences
        // returns afterwards.
        _preferences = preferences;

        try
        {
            await _localStorage.SetAsync(Constants.LOCALSTORAGE_USER_PREFERENCES, _preferences);
        }
        catch (Exception e)
        {
            _logger.LogInformation(e,"Failed to save user preferences");
        }
    }
}
