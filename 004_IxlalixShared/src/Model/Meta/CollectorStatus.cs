/*
 * Collector lifecycle states, numbered in order from Created to Error. The aliases map other names
 * onto them: for example, Idle and Stored equal Collected, and Stopped equals Error.
 */
namespace Ixlalix.Shared.Model.Meta;

public enum CollectorStatus
{
    Created,
    Queued,
    CollectingProperties,
    CollectingCalctime,
    Collected,
    Analyzing,
    Ready,
    Error,
    // Names the service uses for the states above.
    NotStarted = Created,
    Collecting = CollectingProperties,
    BenchMarking = CollectingCalctime,
    Running = Analyzing,
    Stored = Collected,
    Idle = Collected,
    Success = Ready,
    Completed = Ready,
    Failed = Error,
    Stopped = Error
}
