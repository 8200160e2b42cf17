/*
 * Builds the app-level metadata record and its alternate-state list from an app that is already
 * open, combining the engine's layout and properties with prefetched identifier, reload and
 * extension data. CollectAsync reads the layout, then the properties, then the theme through
 * GetTheme, which writes into the caller's error list so a theme failure is recorded without
 * stopping collection. Cancellation is rethrown; any other failure returns an empty AppInfoMeta
 * with an error entry.
 */
using Qlik.Engine;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class AppInfoCollector
{
    /// <summary>
    /// Collects app information from an already-connected app.
    /// Returns app info metadata, states metadata, and any errors encountered.
    /// </summary>
    /// <param name="app">The already-connected IApp instance.</param>
    /// <param name="appId">The app identifier.</param>
    /// <param name="qlikEngineVersion">The Qlik Engine version.</param>
    /// <param name="reloadMetadata">App reload metadata prefetched from QRS.</param>
    /// <param name="extensionList">App extension list prefetched from QRS.</param>
    /// <param name="ct">Cancellation token.</param>
    public static async Task<(AppInfoMeta? AppInfo,
            IEnumerable<StateMeta>? States,
            IEnumerable<CollectorError>? Errors)>
        CollectAsync(IApp app,
            string appId,
            string qlikEngineVersion,
            AppReloadMetadata? reloadMetadata,
            IEnumerable<string>? extensionList,
            AppOpenProgressData? openData,
            AppIdentifierEntry appIdentifier, CancellationToken ct)
    {
        // Shared with GetTheme, so a successful result can still carry a theme error.
        var errors = new List<CollectorError>();
        var states = new List<StateMeta>();
        try
        {
            ct.ThrowIfCancellationRequested();

            // Get app layout from the already-connected app
            var appLayout = await app.GetAppLayoutAsync();

            // Get app properties
            var appProps = await app.GetAppPropertiesAsync();

            //try to get theme
            var theme = await GetTheme(app, errors);
            // Create app info metadata
            var appInfo = new AppInfoMeta
            {
                MetaName = appLayout?.Title,
                AppId = appId,
                Name = appLayout?.FileName,
                Title = appLayout?.Title,
                Description = appIdentifier?.Description,
                FileSize = appIdentifier?.FileSize ?? -1,
                LastReloadTime = appLayout?.LastReloadTime,
                Owner = appIdentifier?.Owner,
                OpenData = openData,
                PublishTime = appIdentifier?.PublishTime,
                StateNames = appLayout?.StateNames,
                HasSectionAccess = appProps?.HasSectionAccess ?? false,
                Published = appIdentifier?.Published ?? false,
                QlikEngineVersion = qlikEngineVersion,
                SpaceOrStream = appIdentifier?.SpaceOrStream,
                StaticByteSize = reloadMetadata is { StaticByteSize: > 0 } ? reloadMetadata.StaticByteSize : -1,
                Tags = appIdentifier.Tags,
                Thumbnail = string.IsNullOrEmpty(appIdentifier?.Thumbnail) ? "none" : appIdentifier.Thumbnail,
                Theme = theme,
                ThemeIsMissing = !string.IsNullOrEmpty(theme) && !(extensionList ?? [])
                    .Contains(theme, StringComparer.OrdinalIgnoreCase),
            };

            // Create state entities
            if (appLayout?.StateNames != null)
            {
                // Each alternate state name becomes one StateMeta; without state names the list
                // stays empty.
                states = appLayout.StateNames
                    .Select(x => new StateMeta { Name = x })
                    .ToList();
            }

            // Success path: errors may still hold a theme collection failure.
            return (appInfo, states, errors);
        }
        catch (OperationCanceledException)
        {
            // Rethrown before the general catch so cancellation is not turned into a collector
            // error.
            throw;
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError("App Info Extraction", ex.Message, ex,
                category: IxlalixErrorMessages.CAT_COLLECTOR_ERROR));
            // States is still the empty list here, because it is only filled just before the
            // successful return.
            return (new AppInfoMeta(), states, errors);
        }
    }

    private static async Task<string> GetTheme(IApp app, List<CollectorError> errors)
    {
        try
        {
            // A temporary session object lists the app objects of type "appobject"; the first one
            // found is treated as the holder of the theme setting.
            var sessionObject = await app.CreateGenericSessionObjectAsync(new GenericObjectProperties
            {
                Info = new NxInfo
                {
                    Type = "layout"
                }
            }.Set("appObjectList",
                new AppObjectListDef
                {
                    Type = "appobject"
                }));
            var layout = await sessionObject.GetLayoutAsync();
            // Only the first listed item is used; with no items the id is null and the method
            // returns an empty string.
            var id = layout.Get<AppObjectList>("appObjectList").Items.FirstOrDefault()?.Info?.Id;
            // The session object is destroyed as soon as the id is read, before the app object is
            // fetched.
            await app.DestroyGenericSessionObjectAsync(sessionObject.Id);
            if (id != null)
            {
                var appObject = await app.GetGenericObjectAsync(id);

                var properties = await appObject.GetPropertiesAsync();

                // Read from the app object's dynamic properties. CollectAsync flags the theme as
                // missing when it is non-empty and absent from the extension list, compared
                // ignoring case, so a theme "MyTheme" with the list ["mytheme"] is not flagged.
                return properties.Get<string>("themeName");
            }
        }
        catch (Exception e)
        {
            // Recorded rather than thrown, so the app info is still built with an empty theme.
            errors.Add(ErrorCollector.CollectError("Theme Collection", "Unable to collect theme", e,
                category: IxlalixErrorMessages.CAT_COLLECTOR_ERROR));
        }
        return string.Empty;
    }
} // Close the class
