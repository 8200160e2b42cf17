using System.Threading.Tasks;

namespace Ixlalix.UI.Service
{
    /// <summary>
    /// Fire-and-forget runner for analysis work.
    /// </summary>
    public interface IAnalysisPrimerService
    {
        // Start background work and ignore the Task.
        void Run(Task task);

        // Convenience: run a fetch/analysis on the provided service and ignore errors/cancellation.
        void Run(IAnalysisService analysisService, string collectorId);
    }
}
