/*
 * Records a status change together with the user name, the time and a free-text note.
 */
using Ixlalix.Shared.Helpers;

namespace Ixlalix.Shared.Model.Extended
{
    public class FlagStatusNote
    {
        public string Username { get; set; }
        public DateTime Timestamp { get; set; }
        public string StatusChange { get; set; }
        public string Note { get; set; }
    }
}
