/*
 * Exposes a LazyCache IAppCache through a single read-only property.
 */
using LazyCache;

namespace Ixlalix.Shared.Service;

public interface ICacheService
{
    IAppCache Cache{get;}
}
