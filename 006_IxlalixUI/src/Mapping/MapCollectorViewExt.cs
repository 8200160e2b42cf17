using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Mapping;

/// <summary>
/// CollectorView extentions.
/// </summary>
public static class MapCollectorViewExt
{
    #region Methods

    /// <summary>
    /// Convert a collector generated from QVD bundle to an identifier view.
    /// </summary>
    /// <param name="collector">The collector.</param>
    /// <returns>The view of the identify.</returns>
    public static AppIdentifierViewModel ToAppIdentiferView(this CollectorViewModel collector)
    {
        // IsOffline is always true for views built from a collector, and Title repeats AppName.
        AppIdentifierViewModel appIdentifierView = new()
        {
            AppId = collector.AppId,
            AppName = collector.AppName,
            IsImported = collector.IsImported,
            IsOffline = true,
            QlikServer = collector.CollectionServer,
            StaticByteSize = collector.StaticByteSize,
            Title = collector.AppName,
        };

        return appIdentifierView;
    }

    #endregion Methods
}
