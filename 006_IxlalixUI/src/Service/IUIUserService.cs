using Ixlalix.Shared.Model.User;
using System.Security.Claims;

namespace Ixlalix.UI.Service
{
    /// <summary>
    /// Manages user records; the cookie value identifies the current user.
    /// </summary>
    public interface IUIUserService
    {
        /// <summary>
        /// Get the list of users
        /// </summary>
        Task<List<IxlalixUserBase>> GetUsers();

        /// <summary>
        /// Get the user associated with the user cookie value.
        /// </summary>
        /// <param name="userCookieValue"></param>
        Task<IxlalixUser> GetUser(string userCookieValue);

        /// <summary>
        /// Sets the display name for the user behind the cookie.
        /// </summary>
        Task SetUserName(string userCookieValue, string username);

        /// <summary>
        /// isLogin marks a save made as part of signing in.
        /// </summary>
        Task SaveUser(IxlalixUser user, bool isLogin = false);

        Task SaveUserBase(IxlalixUserBase user);

        /// <summary>
        /// Deletes the base user record by its id.
        /// </summary>
        Task DeleteUserBase(string id);

        /// <summary>
        /// Overloads look the base record up by user, string id or Guid.
        /// </summary>
        Task<IxlalixUserBase> GetUserBase(IxlalixUser user);

        /// <summary>
        /// Get the user record for the given user id.
        /// </summary>
        /// <param name="userid"></param>
        Task<IxlalixUserBase> GetUserBase(string userid);

        Task<IxlalixUserBase> GetUserBase(Guid id);

        /// <summary>
        /// Creates the record when none matches the principal.
        /// </summary>
        Task<IxlalixUserBase> GetOrAddUserBase(ClaimsPrincipal principal);

        /// <summary>
        /// Updates the stored record for this user without other changes.
        /// </summary>
        Task TouchUserBase(IxlalixUserBase user);

        /// <summary>
        /// Updates all stored base user records.
        /// </summary>
        Task UpgradeUserBase();
    }
}
