/*
 * Contract for starting tasks and preloading a collector's analysis views.
 */
using System.Threading.Tasks;

namespace Ixlalix.UI.Service
{
    public interface IAnalysisPrimerService
    {
        void Run(Task task);

        void Run(IAnalysisService analysisService, string collectorId);
    }
}
