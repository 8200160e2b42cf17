/*
 * Builds CollectorError records from a name or a meta item, a message and an optional exception.
 */
using System.Runtime.CompilerServices;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class ErrorCollector
{
    /// <summary>
    /// The recorded caller is the stage if given, else the category, else the calling member's name
    /// filled in by the compiler.
    /// </summary>
    public static CollectorError CollectError(string name, string message, Exception? exception = null, [CallerMemberName] string memberName = "", string? stage = null, string? category = null) =>
        new CollectorError
        {
            ErrorObjectName = name,
            ErrorMessage = message,
            ErrorException = exception,
            CallerMemberName = stage ?? category ?? memberName,
        };

    public static CollectorError CollectError(IMetaBase item, string message, Exception exception, [CallerMemberName] string memberName = "", string? stage = null) =>
        CollectError(item.MetaName, message, exception, memberName, stage);
}
