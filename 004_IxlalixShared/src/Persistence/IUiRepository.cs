/*
 * Storage of analysis flag states, with save, load as a list and delete, each keyed by collector
 * id.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Persistence;

public interface IUiRepository
{
    void SaveFlags(string collectorId, IEnumerable<AnalysisFlagState> flags);
    List<AnalysisFlagState> LoadFlags(string collectorId);
    void DeleteFlags(string collectorId);
}
