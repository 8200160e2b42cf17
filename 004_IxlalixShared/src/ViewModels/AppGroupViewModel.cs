using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.ViewModels
{
    public class AppGroupViewModel
    {
        public string Id { get; set; } = "";

        public string Name { get; set; } = "";

        public string Description { get; set; } = "";

        public List<AppGroupMemberViewModel> Members { get; set; } = [];

        /// <summary>
        /// Falls back to 0 when Members has been set to null.
        /// </summary>
        public int MemberCount => Members?.Count ?? 0;

        public string CreatedBy { get; set; } = "";

        public DateTime CreatedDateTime { get; set; }

        public DateTime ModifiedDateTime { get; set; }

        public DateTime LastRunDateTime { get; set; }
    }

    public class AppGroupMemberViewModel
    {
        public string AppId { get; set; } = "";

        public string AppName { get; set; } = "";

        // Display-only and may be empty.
        public string CollectionServer { get; set; } = "";

        /// <summary>
        /// Shown next to the name, because apps in different spaces or streams can share a name.
        /// </summary>
        public string SpaceOrStream { get; set; } = "";

        // Display-only and may be empty.
        public string ServerConnectionType { get; set; } = "";

        // Display-only: the collector the member was pinned to when it was added.
        public string PinnedCollectorId { get; set; } = "";
    }
}
