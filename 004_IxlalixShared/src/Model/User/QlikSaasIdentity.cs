/*
 * Holds the id, subject, name and email of a SaaS identity, either read from a JSON token or set
 * directly. The display name is the first non-empty one of these values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Numerics;

namespace Ixlalix.Shared.Model.User
{
    public class QlikSaasIdentity
    {
        public QlikSaasIdentity()
        {
        }

        public QlikSaasIdentity(JToken token)
        {
            // Keys missing from the token read as null through the string cast.
            Id = (string)token["id"];
            Name = (string)token["name"];
            Subject = (string)token["subject"];
            Email = (string)token["email"];
        }

        public string Id { get; init; }
        public string Subject { get; init; }
        public string Name { get; init; }
        public string Email { get; init; }

        public string DisplayName
        {
            get
            {
                // Checked in the order Name, Email, Subject, Id. Empty strings are skipped, and
                // "????" is returned when all four are empty.
                if (!string.IsNullOrEmpty(Name))
                {
                    return Name;
                }
                if (!string.IsNullOrEmpty(Email))
                {
                    return Email; 
                }
                if (!string.IsNullOrEmpty(Subject))
                {
                    return Subject;
                }
                if (!string.IsNullOrEmpty(Id))
                {
                    return Id; 
                }
                return "????";
            }
        }

        public override string ToString()
        {
            return $"Id={Id}, Subject={Subject}, Name={Name}, Email={Email}, DisplayName={DisplayName}";

        }
    }
}
