using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Polly.RateLimiting;

// AnalysisPrimer's report of work the rate limiter turned away (queue full).
internal sealed partial class AnalysisPrimer
{
    private ValueTask OnRateLimitRejected(OnRateLimiterRejectedArguments args)
    {
        logger.LogWarning("Analysis primer queue is full; a request was rejected");
        return ValueTask.CompletedTask;
    }
}
