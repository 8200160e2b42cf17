/*
 * Holds one error met during collection: the local time it was created, the object and caller
 * involved, a message and the exception, which ToString folds into a single line.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.Base
{
    public class CollectorError : MetaBase
    {
        public DateTime ErrorTime { get; set; } = DateTime.Now;
        public object? ErrorObjectName { get; set; }
        public string? ErrorMessage { get; set; }
        public string? CallerMemberName { get; set; } 
        /// <summary>
        /// Both JSON serializers skip the exception, but its stack trace is still written out
        /// through StackTrace.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public Exception? ErrorException { get; set; } 
        public string? StackTrace => ErrorException?.StackTrace;
        public override string ToString() => $"CollectorError: {ErrorObjectName} in {CallerMemberName}; {ErrorMessage}; {ErrorException?.GetType()?.Name ?? ""} : {ErrorException?.Message} : {ErrorException?.StackTrace}";
    }
}
