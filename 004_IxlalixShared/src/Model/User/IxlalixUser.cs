/*
 * Represents a signed-in user with identity names and group and role memberships, and derives an
 * API token and membership checks from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Model.User
{
    [Serializable]
    public class IxlalixUser
    {
        public string Name { get; set; }

        /// <summary>
        /// The user as the identity names it, DIRECTORY\name for directory users (Name holds both).
        /// </summary>
        public string NameAndDirectory => Name;

        public string UserCookie { get; init; } = "";
        public string ActiveConnectionId { get; set; } = "";
        public IxlalixUserBase RepoUser { get; set; }
        public QlikUser QlikUser { get; set; } = new();

        public IEnumerable<string> Groups { get; set; } = [];

        public IEnumerable<string> Roles { get; set; } = [];

        public string GetToken()
        {
            // Null names and ids are passed as empty strings.
            return ApiProtection.GenerateUserToken(Name ?? "", QlikUser?.UserName ?? "", QlikUser?.UserIdId ?? "");
        }

        public bool IsOneOf(string identitiesToCheck, bool emptyListResult = false)
        {
            // Null or blank input returns the caller-chosen emptyListResult, which is false by
            // default.
            if (string.IsNullOrWhiteSpace(identitiesToCheck))
                return emptyListResult;
            // Entries are trimmed, and every comparison below ignores case: "Admins, Dev" matches
            // a user in group "admins" or a user named "dev".
            var identities = identitiesToCheck.Split(',', StringSplitOptions.TrimEntries);
            return identities.Intersect(this.Groups, StringComparer.OrdinalIgnoreCase).Any() ||
                identities.Intersect(this.Roles, StringComparer.OrdinalIgnoreCase).Any() ||
                identities.Contains(this.Name, StringComparer.OrdinalIgnoreCase);
        }
    }
}
