/*
 * Wraps the server's app group endpoints under the "appgroups" route for the UI. Most reads go
 * through IHttpService's Get and unwrap the Data property of a ViewResponseDto envelope. Update
 * and run use the raw HttpClient instead, so they can check the status code before reading the
 * body. Each method catches any exception and logs it. List queries then return an empty list,
 * single-item queries return null, and delete returns normally, so callers can't tell a failure
 * from an empty or missing result.
 */
using System.Net.Http.Json;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Microsoft.Extensions.Logging;

internal sealed class AppGroupService : IAggregateService
{
    private readonly IHttpService _httpService;
    private readonly ILogger<AppGroupService> _logger;

    /// <summary>
    /// Both dependencies are required: a null argument throws at construction instead of at the
    /// first request.
    /// </summary>
    public AppGroupService(IHttpService httpService, ILogger<AppGroupService> logger)
    {
        _httpService = httpService ?? throw new ArgumentException(nameof(httpService));
        _logger = logger ?? throw new ArgumentException(nameof(logger));
    }

    public async Task<List<AppGroupViewModel>> GetAppGroups()
    {
        try
        {
            var result = await _httpService.Get<Ixlalix.Shared.Dto.Responses.ViewResponseDto<List<AppGroupViewModel>>>("appgroups");
            // A null envelope and a null Data both give a new empty list, so callers never receive
            // null from this method.
            return result?.Data ?? new List<AppGroupViewModel>();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return new List<AppGroupViewModel>();
        }
    }

    public async Task<AppGroupViewModel?> GetAppGroup(string id)
    {
        try
        {
            // The id is placed in the path unchanged; for example, "42" requests "appgroups/42".
            var result = await _httpService.Get<Ixlalix.Shared.Dto.Responses.ViewResponseDto<AppGroupViewModel>>($"appgroups/{id}");
            return result?.Data;
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return null;
        }
    }

    public async Task<AppGroupViewModel?> CreateAppGroup(AppGroupRequestDto request)
    {
        try
        {
            // Unlike the other single-item calls, the helper's result is returned directly, with
            // no envelope to unwrap.
            return await _httpService.Post<AppGroupRequestDto, AppGroupViewModel>("appgroups", request);
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return null;
        }
    }

    public async Task<AppGroupViewModel?> UpdateAppGroup(string id, AppGroupRequestDto request)
    {
        try
        {
            // The raw client is used so that a non-success status can be logged with its code and
            // turned into null.
            var response = await _httpService.GetHttpClient().PutAsJsonAsync($"appgroups/{id}", request);
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogError($"Failed to update AppGroup {id}: {response.StatusCode}");
                return null;
            }
            
            // The body is read only after a success status; a successful response whose envelope
            // has no Data still yields null.
            var result = await response.Content.ReadFromJsonAsync<Ixlalix.Shared.Dto.Responses.ViewResponseDto<AppGroupViewModel>>();
            return result?.Data;
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return null;
        }
    }

    public async Task DeleteAppGroup(string id)
    {
        try
        {
            // Failures are only logged, so the caller cannot tell whether the delete took effect.
            await _httpService.Delete($"appgroups/{id}");
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
    }

    public async Task<AggregateSummaryViewModel?> RunAppGroup(string id)
    {
        try
        {
            // Posts with no body; only the id in the path selects the group, and the response
            // envelope carries an aggregate summary.
            var response = await _httpService.GetHttpClient().PostAsync($"appgroups/{id}/run", null);
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogError($"Failed to run AppGroup {id}: {response.StatusCode}");
                return null;
            }
            
            var result = await response.Content.ReadFromJsonAsync<Ixlalix.Shared.Dto.Responses.ViewResponseDto<AggregateSummaryViewModel>>();
            return result?.Data;
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return null;
        }
    }

    public async Task<AggregateSummaryViewModel?> GetSummary(string id)
    {
        try
        {
            // Reads the same summary shape that RunAppGroup returns, through the helper; it is
            // null when Data is missing or a call throws.
            var result = await _httpService.Get<Ixlalix.Shared.Dto.Responses.ViewResponseDto<AggregateSummaryViewModel>>($"appgroups/{id}/summary");
            return result?.Data;
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return null;
        }
    }

    public async Task<List<AggregateFieldViewModel>> GetFields(string id)
    {
        try
        {
            var result = await _httpService.Get<Ixlalix.Shared.Dto.Responses.ViewResponseDto<List<AggregateFieldViewModel>>>($"appgroups/{id}/fields");
            // A null envelope, null Data or an exception all give an empty field list.
            return result?.Data ?? new List<AggregateFieldViewModel>();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return new List<AggregateFieldViewModel>();
        }
    }

    public async Task<List<AggregateTableViewModel>> GetTables(string id)
    {
        try
        {
            var result = await _httpService.Get<Ixlalix.Shared.Dto.Responses.ViewResponseDto<List<AggregateTableViewModel>>>($"appgroups/{id}/tables");
            // Follows the same empty-list rule as GetFields, for the group's tables.
            return result?.Data ?? new List<AggregateTableViewModel>();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return new List<AggregateTableViewModel>();
        }
    }
}
