/*
 * Stored record of a user with status and role flags. Each new instance gets a fresh GUID Id and a
 * local-time Created timestamp.
 */
using System;

namespace Ixlalix.Shared.Model.User
{
    public class IxlalixUserBase
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public string UserId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime Created { get; set; } = DateTime.Now;

        public DateTime LastUsed { get; set; }

        public IxlalixUserStatus Status { get; set; }

        public bool IsUser { get; set; }

        public bool IsAdministrator { get; set; }

        public bool IsProjectManager { get; set; }


    }
}
