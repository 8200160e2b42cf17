/*
 * Holds the injected LazyCache IAppCache and exposes it as Cache; a null cache throws at
 * construction.
 */
using LazyCache;

namespace Ixlalix.Shared.Service;


public class CacheService : ICacheService
{
    private readonly IAppCache _cache;

    public IAppCache Cache => _cache;

    public CacheService(IAppCache cache)
    {
        _cache = cache ?? throw new ArgumentException(nameof(IAppCache));
    }
}
