/*
 * Queries a Qlik location through a LocationFacade for extensions, app bookmarks, streams and a
 * paged app list whose app id, stream and nextPage filters default to null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Apps;

namespace Ixlalix.Service.Services;

public interface IQswService
{
    Task<IList<string>> GetExtensionList(LocationFacade locationFacade);
    Task<AppBookmarks> GetAppBookmarks(LocationFacade locationFacade, string appId);
    Task<AppIdentifiersPage> GetApplist(LocationFacade locationFacade, string?appid = null, string?stream = null, string?nextPage = null);
    Task<List<SpaceOrStream>> GetStreams(LocationFacade locationFacade);
}
