using Ixlalix.Shared.AppPatch;
using Ixlalix.Shared.AppPatch.Changes;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.UI.Service
{
    /// <summary>
    /// Proposes, applies and undoes automated fixes for analysis flags.
    /// </summary>
    public interface IFlagApplyService
    {
        /// <summary>
        /// Streams one result per reverted change.
        /// </summary>
        IAsyncEnumerable<ChangeResult> UndoChangeAsync(AnalysisFlagViewModel flag);

        /// <summary>
        /// Check the flag against the known set of flags for which there are
        /// automated methods to fix
        /// </summary>
        bool IsImplemented(AnalysisFlagType flagType, string collectorVersion);

        /// <summary>
        /// Validate the collection of changes, checking whether they are still present we could
        /// be out of sync after an external change by user script changes, but it's still more efficient
        /// than a complete reload.
        /// </summary>
        Task ValidateState(IEnumerable<IProposedChange> validations, string? connectionId = null);

        /// <summary>
        /// Validate a cohort of measures
        /// </summary>
        Task ValidateState(IEnumerable<SelectedExpressionView> validations, string collectorId, string? connectionId = null);

        /// <summary>
        /// Validate a cohort of dimensions
        /// </summary>
        Task ValidateState(IEnumerable<SelectedDimensionView> validations, string collectorId, string? connectionId = null);

        /// <summary>
        /// The changes returned here are what ApplyChangesAsync takes.
        /// </summary>
        Task<IEnumerable<IProposedChange>> GetProposedChanges(AnalysisFlagViewModel flag, string collectorId);

        /// <summary>
        /// Proposes changes for the master measures chosen from the flag's cohort.
        /// </summary>
        Task<IEnumerable<IProposedChange>> GetProposedChangesMasterMeasure(
            AnalysisFlagViewModel flag,
            string collectorId, 
            List<SelectedExpressionView> measures);

        /// <summary>
        /// Proposes changes for the master dimensions chosen from the flag's cohort.
        /// </summary>
        Task<IEnumerable<IProposedChange>> GetProposedChangesMasterDimension(
            AnalysisFlagViewModel flag,
            string collectorId,
            List<SelectedDimensionView> dimensions);

        /// <summary>
        /// Streams each change result as it is applied. isUndo marks the run as an undo.
        /// </summary>
        IAsyncEnumerable<ChangeResult> ApplyChangesAsync(IEnumerable<IProposedChange> changes, bool isUndo = false);

        /// <summary>
        /// Measures tied to the flag, offered for selection before proposing changes.
        /// </summary>
        Task<List<SelectedExpressionView>> GetMeasureCohort(AnalysisFlagViewModel flag, string collectorId);

        /// <summary>
        /// Dimensions tied to the flag, offered for selection before proposing changes.
        /// </summary>
        Task<List<SelectedDimensionView>> GetDimensionCohort(AnalysisFlagViewModel flag, string collectorId);
    }
}
