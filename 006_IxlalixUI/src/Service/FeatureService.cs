/*
 * Decides whether automatic fixing is allowed by combining project properties, global
 * configuration and the current user from application state, where all three must pass.
 */
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Service;

public class FeatureService : IFeatureService
{
    public FeatureGovernor Features => _features;
    /// <summary>
    /// Starts as a new governor and is only read through Features; nothing in this class replaces
    /// it.
    /// </summary>
    private FeatureGovernor _features = new();

    private readonly IIxlalixConfigurationService _ixlalixConfigurationService;
    private readonly ILogger _logger;
    private readonly IApplicationStateService _applicationStateService;

    public FeatureService(ILogger<IFeatureService> logger, IApplicationStateService applicationStateService, IIxlalixConfigurationService ixlalixConfigurationService)
    {
        _logger = logger;
        _ixlalixConfigurationService = ixlalixConfigurationService;
        _applicationStateService = applicationStateService;
    }

    public bool CanUseAutoFix(bool appIsPublished)
    {
        IxlalixConfiguration configuration = _ixlalixConfigurationService.GetConfiguration();
        ProjectProperties projectProperties = _ixlalixConfigurationService.GetProjectConfiguration().ProjectProperties;
        // A missing user becomes an empty IxlalixUser, so the list check below runs without a null
        // test.
        IxlalixUser user = _applicationStateService.ApplicationState.User ?? new IxlalixUser();

        // The checks run left to right and stop at the first failure, so the user list is
        // consulted only when the project allows recommendations for this published state and
        // authentication is active.
        if (projectProperties.IsApplyRecommendationAllowed(appIsPublished) &&
            configuration.AuthenticationActive &&
            user.IsOneOf(projectProperties.AllowApplyRecommendationUserList, true))
        {
            return true;
        }

        return false;
    }
}
