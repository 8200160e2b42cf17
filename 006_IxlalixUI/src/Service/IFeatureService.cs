/*
 * Exposes feature gating and whether auto-fix applies, given the app's published state.
 */
using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Service
{
    public interface IFeatureService
    {
        FeatureGovernor Features { get; }
        bool CanUseAutoFix(bool appIsPublished);
    }
}
