/*
 * Calls the server's "auth/" and "extra/users" endpoints and keeps short-lived tickets that map to
 * a user's properties in an in-memory cache. PushTicket stores the user under a random nine-digit
 * ticket for five minutes. PopTicket reads that entry and then removes it, so each ticket can be
 * redeemed once and lapses if it is not used in time.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Connection;
using LazyCache;

namespace Ixlalix.UI.Service;

internal sealed partial class QlikAuthService : IQlikAuthService
{
    private readonly IHttpService httpService;
    private readonly ILogger<QlikAuthService> _logger;
    private readonly IAppCache cache;

    public QlikAuthService(IHttpService httpService, ILogger<QlikAuthService> logger, IAppCache cache)
    {
        this.httpService = httpService ?? throw new ArgumentException(nameof(httpService));
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        this.cache = cache ?? throw new ArgumentException(nameof(cache));
    }

    public async Task<BaseResponse<QlikUserProperties>> GetUserForTempFile(string tempFileId, string connectionId, string userid = "")
    {
        // The userid argument is sent as the refreshCache query value; with the default it goes
        // out empty, e.g. "refreshCache=".
        return await httpService.Get<BaseResponse<QlikUserProperties>>($"extra/users/{tempFileId}?connection={connectionId}&refreshCache={userid}");
    }

    public async Task<BaseResponse<string>> InstallLoginExtension(ServerConnectionConfiguration config)
    {
        return await httpService.Post<ServerConnectionConfiguration, BaseResponse<string>>("auth/install", config);
    }

    public async Task<BaseResponse<string>> ValidateLoginExtension(ServerConnectionConfiguration config)
    {
        return await httpService.Post<ServerConnectionConfiguration, BaseResponse<string>>("auth/validate", config);
    }

    /// <summary>
    /// Returns the ticket
    /// </summary>
    /// <returns></returns>
    public string PushTicket(QlikUserProperties user)
    {
        if (user is null)
        {
            throw new ArgumentException(nameof(user));
        }

        // The upper bound is exclusive, so values run from 0 to 999,999,999, and "D9" left-pads
        // with zeros, e.g. 42 becomes "000000042".
        var ticket = RandomNumberGenerator.GetInt32(0, 1_000_000_000).ToString("D9");  // 9 random digits, small for JSInterop

        // Absolute expiry: the entry lapses five minutes after the push whether or not it is read.
        cache.Add(GetTicketKey(ticket), user, DateTimeOffset.Now.AddMinutes(5));
        return ticket;
    }

    public QlikUserProperties? PopTicket(string? ticket)
    {
        // Null or empty tickets return null without touching the cache.
        if (string.IsNullOrEmpty(ticket))
        {
            return null;
        }

        var user = cache.Get<QlikUserProperties>(GetTicketKey(ticket));

        // Removing right after the read makes the ticket single-use.
        cache.Remove(GetTicketKey(ticket));

        return user;
    }
}
