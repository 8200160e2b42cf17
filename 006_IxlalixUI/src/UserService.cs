/*
 * Manages two kinds of user for the UI: a session user (IxlalixUser) read from the app cache by a
 * cookie-derived key, and stored user records (IxlalixUserBase) kept in the user repository.
 * Session reads fall back to a freshly built user, which is then handed to SetCurrentUser. Changes
 * to stored records in NEW status are passed to the audit logger as delegates, while other records
 * are written directly. GetOrAddUserBase builds records from a claims principal when dynamic users
 * are enabled. It sets roles from configured group lists and checks the license user limit before
 * saving.
 */
using System.Security.Claims;
using LazyCache;
using Microsoft.Extensions.Logging;
using Ixlalix.License.Shared.Model.License;
using Ixlalix.Shared.Audit;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;

internal sealed partial class UserService : IUIUserService
{
    private readonly ILogger<IUIUserService> _logger;
    private readonly IAppCache _appCache;
    private readonly IUserRepository _userRepository;
    private readonly ILicenseAdminService _licenseAdminService;
    private readonly IIxlalixConfigurationService _configuration;
    private readonly IAuditLoggerService _auditLoggerService;

    public UserService(ILogger<UserService> logger, IAppCache appCache, IUserRepository userRepository, ILicenseAdminService licenseAdminService, IIxlalixConfigurationService configuration, IAuditLoggerService auditLoggerService)
    {
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _appCache = appCache ?? throw new ArgumentException(nameof(appCache));
        _userRepository = userRepository ?? throw new ArgumentException(nameof(userRepository));
        _licenseAdminService = licenseAdminService ?? throw new ArgumentException(nameof(licenseAdminService));
        _configuration = configuration ?? throw new ArgumentException(nameof(configuration));
        _auditLoggerService = auditLoggerService ?? throw new ArgumentException(nameof(auditLoggerService));
    }

    public async Task<IxlalixUser> GetUser(string userCookieValue)
    {
        // A null or whitespace cookie skips the cache lookup, so a new user is always built.
        var value = string.IsNullOrWhiteSpace(userCookieValue) ? null : await _appCache.GetAsync<IxlalixUser>(GetCacheKey(userCookieValue));

        IxlalixUser? user = value;
        if (user == null)
        {
            // On a cache miss the new user goes through SetCurrentUser, the same call that
            // SaveUser and SetUserName end with.
            user = GetNewUser();
            SetCurrentUser(user);
        }
        return user;
    }
    public async Task SaveUser(IxlalixUser user, bool isLogin = false)
    {
        // Only login saves are audited, as a creation event with an empty action delegate and the
        // user's name as an extra argument.
        if (isLogin)
            await _auditLoggerService
                .LogCreationAuditEventAsync(nameof(SaveUser), user, () => { }, LogStrings.LogEventUserLogonType, nameof(SaveUser), user.Name);
        SetCurrentUser(user);
    }

    public async Task SaveUserBase(IxlalixUserBase user)
    {
        // Only NEW records go through the audit logger. Any other status falls through to the
        // plain repository write below.
        if (user.Status == IxlalixUserStatus.NEW)
        {
            // The result of SetUserBase picks the event type. For an edit, the stored record is
            // loaded by Id so the audit gets the before state. Guid.Parse throws if Id is not a
            // valid GUID.
            if (SetUserBase(user))
            {
                await _auditLoggerService
                    .LogCreationAuditEventAsync(nameof(SaveUserBase), user, () => { _userRepository.SaveUser(user); }, LogStrings.LogEventUserCreationType, LogStrings.LogEventUserCreationType);
            }
            else
            {
                var userById = _userRepository.GetUserById(Guid.Parse(user.Id));

                await _auditLoggerService
                    .LogEditAuditEventAsync(nameof(SaveUserBase), userById, user, () => { _userRepository.SaveUser(user); }, LogStrings.LogEventUserEditType, LogStrings.LogEventUserEditType);
            }
        }
        else
        {
            _userRepository.SaveUser(user);
        }
    }

    public async Task DeleteUserBase(string id)
    {
        // The record is fetched before the delete delegate runs, so the audit event carries the
        // removed user. A malformed id throws in Guid.Parse.
        var user = _userRepository.GetUserById(Guid.Parse(id));
        await _auditLoggerService.LogDeletionAuditEventAsync(nameof(DeleteUserBase), user, () => { _userRepository.DeleteUser(id); }, LogStrings.LogEventUserDeleteType, LogStrings.LogEventUserDeleteType);
    }

    public async Task<IxlalixUserBase?> GetUserBase(IxlalixUser user)
    {
        // The session user's Name is used as the stored record's UserId.
        return _userRepository.GetUserByUserId(user.Name);
    }

    public async Task<IxlalixUserBase?> GetUserBase(string userid)
    {
        return _userRepository.GetUserByUserId(userid);
    }

    public async Task<IxlalixUserBase?> GetUserBase(Guid id)
    {
        return _userRepository.GetUserById(id);
    }

    private async Task CheckUserLimit()
    {
        IxlalixLicense license = _licenseAdminService.GetLicense();
        // A UserLimit below zero means unlimited. Only records with IsUser count, so with a limit
        // of 5 and 6 such records the call throws.
        if (license.UserLimit > -1)
        {
            var users = await GetUsers();
            if (users.Count(x => x.IsUser) > license.UserLimit)
                throw new InvalidOperationException(ErrorStrings.ErrorMsgExceededLicenseUserLimit);
        }
    }

    public async Task SetUserName(string userCookieValue, string username)
    {
        // Unlike GetUser, a missing cached user is an error here rather than being created.
        var user = _appCache.Get<IxlalixUser>(GetCacheKey(userCookieValue)) ?? throw new ArgumentException(ErrorStrings.GetUser);
        user.Name = username;
        SetCurrentUser(user);
    }

    public async Task<List<IxlalixUserBase>?> GetUsers()
    {
        return _userRepository.GetUsers();
    }

    public async Task UpgradeUserBase()
    {
        var users = _userRepository.GetUsers();
        // The upgrade applies only while no record is a project manager yet. After it, every
        // administrator holds that flag, so later calls return at once.
        if (users == null || users.Any(x => x.IsProjectManager))
        {
            return;
        }

        users.Where(x => x.IsAdministrator).ToList().ForEach(x => x.IsProjectManager = true);

        foreach (var user in users)
        {
            if (user.IsAdministrator)
            {
                user.IsProjectManager = true;
                await SaveUserBase(user);
            }
        }

    }

    public async Task<IxlalixUserBase?> GetOrAddUserBase(ClaimsPrincipal principal)
    {
        IxlalixConfiguration configuration = _configuration.GetConfiguration();
        var idname = principal.Identity.Name;
        IxlalixUserBase? user = _userRepository.GetUserByUserId(idname);
        // With DynamicUsers off, an unknown identity yields null and nothing is saved.
        if (user == null && configuration.DynamicUsers)
        {
            user = new IxlalixUserBase() { UserId = idname };

            // The very first record gets all three roles regardless of groups.
            if (_userRepository.GetUsers().Count == 0)
            {
                user.IsUser = true;
                user.IsAdministrator = true;
                user.IsProjectManager = true;
            }
            else
            {
                // Group settings are comma lists with entries trimmed, so "Staff, Ops" checks the
                // roles "Staff" and "Ops". An empty UserGroups grants IsUser to everyone.
                user.IsUser = configuration.UserGroups.Length == 0 || configuration.UserGroups.Split(",", StringSplitOptions.TrimEntries).Any(x => principal.IsInRole(x));
                user.IsAdministrator = configuration.AdminGroups.Split(",", StringSplitOptions.TrimEntries).Any(x => principal.IsInRole(x));
                user.IsProjectManager = configuration.ProjectManagerGroups.Split(",", StringSplitOptions.TrimEntries).Any(x => principal.IsInRole(x));
            }

            // A principal matching no role is returned unsaved. The limit check runs before the
            // save and throws InvalidOperationException when exceeded.
            if (user is { IsUser: true } or { IsAdministrator: true } or { IsProjectManager: true })
            {
                await CheckUserLimit();
                await SaveUserBase(user);
            }
        }
        return user;
    }

    public async Task TouchUserBase(IxlalixUserBase user)
    {
        // The local time is stamped. Setting ACTIVE means SaveUserBase writes directly without
        // auditing.
        user.LastUsed = DateTime.Now;
        user.Status = IxlalixUserStatus.ACTIVE;
        await SaveUserBase(user);
    }
}
