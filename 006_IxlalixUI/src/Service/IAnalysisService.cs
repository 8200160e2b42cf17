/*
 * Reads collectors and their metadata views, starts collectors, and fetches app lists, streams,
 * bookmarks, calculations, parsed expressions and HTML views. Most calls are keyed by a collector
 * id and return view models. App lists come either as a single page per call or as an async
 * sequence of pages.
 */
using Microsoft.AspNetCore.Components.Forms;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;

namespace Ixlalix.UI.Service
{
    public interface IAnalysisService
    {
        Task<CollectorViewModel> GetCollector(string collectorId);
        Task<IEnumerable<CollectorViewModel>> GetCollectorsView();
        /// <summary>
        /// The view type is chosen by T. Filtering is on by default, and the KPI scope defaults to
        /// AppFlags.
        /// </summary>
        Task<IEnumerable<T>> GetViewAsync<T>(string collectorId, bool filter = true, Ixlalix.Shared.Enums.KpiScope kpiScope = Ixlalix.Shared.Enums.KpiScope.AppFlags);

        Task<String> GetMetaRaw(string collectorId, int id);
        /// <summary>
        /// T must derive from MetaBaseViewModel. The overload below takes a MetaIdViewModel instead
        /// of an int id and returns the base type.
        /// </summary>
        Task<T> GetViewSingle<T>(string collectorId, int id) where T : MetaBaseViewModel;

        Task<MetaBaseViewModel> GetViewSingle(string collectorId, MetaIdViewModel metaId);

        Task<List<List<MetaPropertyViewModel>>> GetFlagDetail(string collectorId, int flagId);

        Task StartCollector(string appId, CollectorOptions options);
        /// <summary>
        /// One overload takes a single meta id and the other takes many. Both include siblings only
        /// when asked, since siblings defaults to false.
        /// </summary>
        Task<IEnumerable<MetaIdViewModel>> ExpandSelect(string collectorId, int metaId, bool siblings = false);
        Task<IEnumerable<MetaIdViewModel>> ExpandSelect(string collectorId, IEnumerable<int> metaIds, bool siblings = false);
        Task<IEnumerable<int>> GetFlagCohort(string collectorId, int id);
        AnalysisFlagLevel GetFlagLevel(AnalysisFlagType type);
        AnalysisFlagLevel GetCustomFlagLevel(string type);
        /// <summary>
        /// The caller pages by passing nextPage. All arguments are optional, so calling with none
        /// asks with nextPage and stream null.
        /// </summary>
        Task<AppIdentifierPageViewModel> GetAppList(bool forceRefresh = false, bool offline = false, string nextPage = null, string stream = null);
        Task<IEnumerable<Ixlalix.Shared.Model.QrsModel.StreamCondensed>> GetStreams();
        /// <summary>
        /// Yields pages as an async sequence instead of taking a nextPage token. pageSize defaults
        /// to 1000.
        /// </summary>
        IAsyncEnumerable<AppIdentifierPageViewModel> GetAppListStreaming(bool forceRefresh = false, bool offline = false, string stream = null, int pageSize = 1000);

        Task<AppBookmarks> GetAppBookmarks(string appId, bool forceRefresh = false);

        Task SaveFlags(string collectorId);

        void RemoveFromCache(string collectorId);
        Task<BaseResponse<Ixlalix.Shared.Model.Apps.CalculateResult>> Calculate(string appId, string[] dimensions, string[] measures, string bookmarkTitle, string chartFilter);

        Task<Ixlalix.Shared.Connection.ServerConnectionConfiguration> GetCurrentConnectionConfiguration();

        Task<ParseExpressionResponseDto<ExpressionNodeViewModel>> ParseExpression(string expression, List<ExpressionIdentifierViewModel> nameList);

        Task<BaseResponse<IEnumerable<AppOpenProgressData>>> GetAppOpenData(string connectionId, string appId);

        Task<AppAdditionalMeta> GetAppAdditionalMeta(string connectionId, string appId);

        Task<string> GetHtmlView(string collectorId, string template = "default");

        /// <summary>
        /// Returns void, so a caller cannot await it or see its errors.
        /// </summary>
        void PrimeAnalysis(string collectorId);

        /// <summary>
        /// Ensures the collector is loaded; called before analysis requests. Tries to start
        /// the collector (from cache, disk or server) and waits briefly for it to be available.
        /// </summary>
        Task<Ixlalix.Shared.Model.LoadAnalysisResult> EnsureCollectorLoadedAsync(string collectorId, int timeoutSeconds = 180, int pollIntervalMs = 500);

        /// <summary>
        /// Takes an uploaded browser file rather than a path or string.
        /// </summary>
        Task<ScriptLogAnalysis> GetScriptLogAnalysis(IBrowserFile infile);
    }
}
