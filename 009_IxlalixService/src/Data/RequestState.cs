/*
 * Holds user identity data: two user names, an id and a role list. The role list starts as an
 * empty list, so UserRoles can be enumerated or added to without a null check unless a caller
 * assigns null through its setter.
 */
namespace Ixlalix.Service.Data
{
    public class RequestState
    {
        private string _ixlalixUserName;
        private string _qlikUserName;
        private string _qlikUserIdId;
        private List<string> _userRoles = new List<string>();

        public RequestState()
        {
        }

        public string IxlalixUserName { get => _ixlalixUserName; set => _ixlalixUserName = value; }
        public string QlikUserName { get => _qlikUserName; set => _qlikUserName = value; }
        public string QlikUserIdId { get => _qlikUserIdId; set => _qlikUserIdId = value; }
        public List<string> UserRoles { get => _userRoles; set => _userRoles = value; }
    }
}
