namespace Ixlalix.Shared.Model.Meta;

/// <summary>
/// Declared in pipeline order; Error is last.
/// </summary>
public enum CollectorStatus
{
    Created,
    Queued,
    CollectingProperties,
    CollectingCalctime,
    Collected,
    Analyzing,
    Ready,
    Error
}
