namespace Ixlalix.Shared.Model.User
{
    public class QlikUser
    {
        public string UserName { get; set; }
        public string UserIdId { get; set; } = "";

        public string UserId
        {
            get
            {
                if (UserName == null)
                    return "";
                return UserName.Substring(UserName.IndexOf(@"\") + 1);
            }
        }

        public string UserDirectory
        {
            get
            {
                // A name without a backslash has no directory part and gives an empty string.
                if (UserName == null || UserName.IndexOf(@"\") <= -1)
                    return "";
                return UserName.Substring(0, UserName.IndexOf(@"\"));
            }
        }

        public bool IsAuthenticated { get; set; }
    }
}
