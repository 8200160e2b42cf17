using System;
using Ixlalix.Shared.Model.User;
using LazyCache;

// UserService's helpers: the session users live in the app cache under their cookie value.
internal sealed partial class UserService
{
    private static string GetCacheKey(string userCookieValue) => $"IxlalixUser:{userCookieValue}";

    private static IxlalixUser GetNewUser() => new() { Name = string.Empty, UserCookie = Guid.NewGuid().ToString("N") };

    private void SetCurrentUser(IxlalixUser user) => _appCache.Add(GetCacheKey(user.UserCookie), user, TimeSpan.FromHours(8));

    /// <summary>True when no record with the user's id is stored yet.</summary>
    private bool SetUserBase(IxlalixUserBase user) => _userRepository.GetUserById(Guid.Parse(user.Id)) == null;
}
