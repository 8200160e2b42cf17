/*
 * Outcomes of loading an analysis; Ready is 0 and therefore the default.
 */
namespace Ixlalix.Shared.Model;

public enum LoadAnalysisStatus
{
    Ready,
    NotFound,
    LoadFailed,
    Timeout,
    Error
}
