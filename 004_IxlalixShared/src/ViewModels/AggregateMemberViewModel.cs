/*
 * Describes one app group member as the aggregate analysis sees it: its identity, whether a
 * collector run was resolved for it, and that run's versions and completion time.
 */
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.ViewModels
{
    // A group member as seen by the aggregate analysis, marked with whether a collector was found.
    public class AggregateMemberViewModel
    {
        public string AppId { get; set; } = "";
        public string AppName { get; set; } = "";

        public string CollectionServer { get; set; } = "";

        public string SpaceOrStream { get; set; } = "";

        /// <summary>
        /// Recomputed on each read from the app name, space or stream, and server.
        /// </summary>
        public string DisplayName => AppMemberDisplay.Compose(AppName, SpaceOrStream, CollectionServer);

        public bool Resolved { get; set; }

        public string ResolvedCollectorId { get; set; } = "";

        public string CollectorVersion { get; set; } = "";

        public string AnalysisVersion { get; set; } = "";

        public DateTime CollectionCompletedDateTime { get; set; }

        public string ResolutionMessage { get; set; } = "";
    }
}
