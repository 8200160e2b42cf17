/*
 * Operations on Qlik apps addressed by connection and app: opening apps, calculating dimension and
 * measure results under a bookmark, parsing expressions, reading reload metadata, logs, bookmarks
 * and object properties, and creating, patching or deleting master measures and dimensions.
 * Parameter order differs between methods: some take appId first and others take connectionId
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Qlik.Sense.Client;
using Ixlalix.Service.ViewModels;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Syntax;
using Ixlalix.Shared.Model.User;
using Qlik.Engine;
using Ixlalix.Service.ViewModels.Export;

namespace Ixlalix.Service.Services;

/// <summary>
/// Actions/Service that operates on Qlik APPs
/// </summary>
public interface IApplicationService
{
    /// <summary>
    /// connectionId and contextSetExpression default to empty and timeout to 60, so callers may
    /// pass only the app, the fields and the bookmark title.
    /// </summary>
    Task<CalculateResult> Calculate(string appId, string[] dimensions, string[] measures, string bookmarkTitle,
        string connectionId="", string contextSetExpression = "", int timeout = 60);

    Task<ExpressionNode> ParseExpression(string expression);

 

    /// <summary>
    /// appId comes before connectionId here; noData, sessionTokenString (default null) and forceNew
    /// are optional.
    /// </summary>
    Task<QlikApp> OpenApp(string appId, string connectionId, bool noData = false, string sessionTokenString = null, bool forceNew = false);

    Task<AppBookmarks> GetAppBookmarks(string connectionId, string appId);
    /// <summary>
    /// Takes an already obtained LocationFacade instead of a connection id.
    /// </summary>
    Task<AppReloadMetadata> GetAppReloadMetadata(string appId, LocationFacade location);
    Task<AppAdditionalMeta> GetAppAdditionalMeta(string appId, string connectionId);

    Task<string> GetObjectProperties(string connectionId, string appId, string objectId);
    
    /// <summary>
    /// Applies an array of NxPatch changes to one object; PatchMeasure and PatchDimension take the
    /// same kind of array for master items.
    /// </summary>
    Task PatchObject(string connectionId, string appId, string objectId, NxPatch[] patches);

    Task<MeasureProperties> GetMeasureProperties(string connectionId, string appId, string id);

    /// <summary>
    /// allowDuplicate defaults to false; CreateDimension has the same switch.
    /// </summary>
    Task<string> CreateMeasure(string connectionId, string appId, MeasureProperties properties, bool allowDuplicate = false);

    Task PatchMeasure(string connectionId, string appId, string measureId, NxPatch[] patches);
    
    Task DeleteMeasure(string connectionId, string appId, string id);

    /// <summary>
    /// Get all available reload logs from a QIX application (/app/scriptlog), via the syntethic QRS endpoint
    /// </summary>
    Task<IEnumerable<ScriptLogMeta>> GetReloadLogs(string connectionId, string appId);


    Task<ScriptLogContent> GetReloadLogContent(string connectionId, string appId);

    Task<DimensionProperties> GetDimensionProperties(string connectionId, string appId, string id);

    Task<string> CreateDimension(string connectionId, string appId, DimensionProperties properties, bool allowDuplicate = false);

    Task PatchDimension(string connectionId, string appId, string dimensionId, NxPatch[] patches);

    Task DeleteDimension(string connectionId, string appId, string id);

}
