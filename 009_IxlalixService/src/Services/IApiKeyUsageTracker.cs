/*
 * Records each use of an API key, identified by its Guid.
 */
using System;
using System.Collections.Concurrent;

namespace Ixlalix.Service.Services
{
    public interface IApiKeyUsageTracker
    {
        void RecordUse(Guid apiKeyId);
    }
}
