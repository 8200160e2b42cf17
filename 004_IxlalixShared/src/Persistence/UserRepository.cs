/*
 * Persists users as JSON strings, one row per user keyed by the user's Id, through the injected
 * user context. Lookups by user id or by Guid load and deserialize every stored user, then search
 * that list in memory. Errors are logged and swallowed: saves and deletes return quietly, and
 * reads return null.
 */
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.Shared.Persistence;

public class UserRepository: IUserRepository
{
    private readonly UserRepoContext _context;
    private readonly ILogger<IUserRepository> _logger;

    public UserRepository(UserRepoContext context, ILogger<IUserRepository> logger)
    {
        _context = context ?? throw new ArgumentException(nameof(UserRepoContext));
        _logger = logger ?? throw new ArgumentException(nameof(ILogger));
    }

    public void SaveUser(IxlalixUserBase user)
    {
        try
        {
            // Updates the row with this Id if it exists, otherwise adds a new row. The single
            // SaveChanges writes either case.
            SerializedIxlalixUserBase serializedData = _context.SerializedIxlalixUserBases.Find(user.Id);
            if (serializedData != null)
            {
                serializedData.SerializedData = Util.SerializeJson(user);
            }
            else
            {
                _context.Add(new SerializedIxlalixUserBase
                    { SerializedIxlalixUserBaseId = user.Id, SerializedData = Util.SerializeJson(user) });
            }

            _context.SaveChanges();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error saving User for {user.Id}/{user.UserId}: {Util.GetExceptionMessages(ex)}");
        }
    }

    public List<IxlalixUserBase> GetUsers()
    {
        try
        {
            return _context.SerializedIxlalixUserBases
                .Select(x => Util.DeserializeJson<IxlalixUserBase>(x.SerializedData)).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error loading users: " + Util.GetExceptionMessages(ex));
            // Null signals a failure; an empty table yields an empty list instead.
            return null;
        }
    }

    public void DeleteUser(string id)
    {
        try
        {
            var user =_context.SerializedIxlalixUserBases.Find(id);
            if (user != null)
            {
                _context.SerializedIxlalixUserBases.Remove(
                    _context.SerializedIxlalixUserBases.Find(id));
                _context.SaveChanges();
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error deleting user for " + id + ": " + Util.GetExceptionMessages(ex));
        }
    }

    public IxlalixUserBase GetUserByUserId(string userId)
    {
        try
        {
            // Compares user ids ignoring letter case. If GetUsers returned null, the resulting
            // exception is caught below and null is returned, the same result as when no user
            // matches.
            return GetUsers().FirstOrDefault(x => x.UserId.ToLower() == userId.ToLower());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error loading userId {userId}: " + Util.GetExceptionMessages(ex));
            return null;
        }
    }

    public IxlalixUserBase GetUserById(Guid id)
    {
        try
        {
            // Guid.ToString gives the lowercase hyphenated form, for example
            // 0f8fad5b-d9cb-469f-a165-70867728950e. A stored Id therefore matches only when it is
            // written in that same format, in any letter case.
            return GetUsers().FirstOrDefault(x => x.Id.ToLower() == id.ToString().ToLower());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Error loading user by id {id}: {Util.GetExceptionMessages(ex)}");
            return null;
        }
    }
}
