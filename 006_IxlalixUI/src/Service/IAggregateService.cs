/*
 * Creates, reads, updates and deletes app groups by id, runs a group into an aggregate summary,
 * and reads that summary and its field and table lists back by the same id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Service
{
    public interface IAggregateService
    {
        Task<List<AppGroupViewModel>> GetAppGroups();
        Task<AppGroupViewModel> GetAppGroup(string id);
        Task<AppGroupViewModel> CreateAppGroup(AppGroupRequestDto request);
        Task<AppGroupViewModel> UpdateAppGroup(string id, AppGroupRequestDto request);
        Task DeleteAppGroup(string id);
        /// <summary>
        /// RunAppGroup and GetSummary return the same summary type: one is declared to run the
        /// group, the other only takes an id to read it.
        /// </summary>
        Task<AggregateSummaryViewModel> RunAppGroup(string id);
        Task<AggregateSummaryViewModel> GetSummary(string id);
        Task<List<AggregateFieldViewModel>> GetFields(string id);
        Task<List<AggregateTableViewModel>> GetTables(string id);
    }
}
