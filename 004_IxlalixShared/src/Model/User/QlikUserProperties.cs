/*
 * Holds a Qlik user's id, roles, groups and custom properties. Token is regenerated from this
 * whole object every time it is read.
 */
using System.Collections.Generic;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Model.User
{
    public class QlikUserProperties
    {
        public string UserId { get; set; }

        public string UserIdId { get; set; }

        public List<string> Roles { get; set; } = [];

        public List<string> Groups { get; set; } = [];

        public List<QlikCustomProperty> CustomProperties { get; set; } = [];

        public string Token
        {
            get
            {
                return ApiProtection.GenerateToken(this);
            }
        }
    }
}
