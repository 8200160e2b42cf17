using System.Runtime.CompilerServices;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Builds error records tagged with the calling member's name, so callers never pass it themselves.
/// </summary>
public static class ErrorCollector
{
    public static CollectorError CollectError(string objName, string errorMessage, Exception? exception = null, [CallerMemberName] string memberName = "") =>
        new CollectorError
        {
            ErrorObjectName = objName,
            ErrorMessage = errorMessage,
            ErrorException = exception,
            CallerMemberName = memberName,
        };

    /// <summary>
    /// Uses the object's MetaName as the error object name.
    /// </summary>
    public static CollectorError CollectError(IMetaBase obj, string errorMessage, Exception exception, [CallerMemberName] string memberName = "") =>
        CollectError(obj.MetaName, errorMessage, exception, memberName);
}
