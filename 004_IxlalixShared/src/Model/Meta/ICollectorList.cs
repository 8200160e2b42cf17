/*
 * Collectors keyed by collector id, with an id check, enumeration, single lookup, add, and a
 * Remove that reports its result as a bool.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Meta
{
    public interface ICollectorList
    {
        bool HasId(string collectorId);
        IEnumerable<Collector> Collectors();
        Collector Collector(string collectorId);
        void Add(string collectorId, Collector collector);
        bool Remove(string collectorId);
    }
}
