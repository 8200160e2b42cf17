namespace Ixlalix.Shared.ViewModels
{
    // A per-member problem reported by the aggregate analysis.
    public class AggregateWarningViewModel
    {
        /// <summary>
        /// Paired with AppId so that each warning can be traced to one group member.
        /// </summary>
        public string Type { get; set; } = "";

        public string AppId { get; set; } = "";

        public string Message { get; set; } = "";
    }
}
