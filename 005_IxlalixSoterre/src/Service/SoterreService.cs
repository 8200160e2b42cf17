/*
 * Calls the Soterre server configured for a Qlik server and wraps each result in BaseResponse.
 * GetSoterreConfiguration looks the server address up and throws when none exists; GetTimeline
 * catches that inside its try, while GetJavaVersion calls it before the try, so its caller sees
 * the exception. Other exceptions become failure responses carrying the exception message.
 */
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Service;
using Ixlalix.Soterre.Data.Request;
using Ixlalix.Soterre.Data.Response;
using Ixlalix.Soterre.Model;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace Ixlalix.Soterre.Service;

public class SoterreService : ISoterreService
{
    private readonly ILogger<ISoterreService> _logger;
    private readonly ISoterreHttpService _httpService;
    private readonly IIxlalixConfigurationService _ixlalixConfigurationService;

    public ISoterreHttpService HttpService => _httpService;

    public SoterreService(ILogger<ISoterreService> logger, IIxlalixConfigurationService ixlalixConfigurationService, ISoterreHttpService soterreHttpService)
    {
        _logger = logger ?? throw new ArgumentException("ILogger");
        _ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException("IIxlalixConfigurationService");
        _httpService = soterreHttpService ?? throw new ArgumentException("ISoterreHttpService");
    }

    public async Task<BaseResponse<JavaVersionInfoResponse>> GetJavaVersion(string qlikServer)
    {
        var soterreServer = GetSoterreConfiguration(qlikServer).SoterreServer;

        try
        {
            // A null deserialized body still goes through the data constructor, so it is reported
            // as successful with null Data.
            var resp = new BaseResponse<JavaVersionInfoResponse>(await _httpService.Get<JavaVersionInfoResponse>(soterreServer + "/soterre/api/system/v1/getJavaVersionInfo"));
            return resp;
        }
        catch (Exception ex)
        {
            return new BaseResponse<JavaVersionInfoResponse>(ex.Message);
        }
    }

    public async Task<BaseResponse<TimelineResponse>> GetTimeline(string qlikServer, string artifact, DateTime since)
    {
        try
        {
            var soterreServer = GetSoterreConfiguration(qlikServer).SoterreServer;

            var timelineRequest = new TimelineRequest
            {
                Node = new Node
                {
                    Type = "server",
                    Value = qlikServer,
                },
                App = new App
                {
                    Type = "platform-artifact",
                    Value = artifact,
                },
                Since = since
            };

            // total starts at 1 so the loop makes at least one request; each page then resets it
            // to the server's Total. With Total 1200, requests use start 0, 500 and 1000, and the
            // loop stops at 1500.
            var start = 0;
            var limit = 500;
            var total = 1;
            var items = new List<TimelineResponse.Item>();

            while (start < total)
            {
                // throwOnFailure is false so an error status still yields a parsed body whose
                // FailureReasonCode ends the loop with that body's ErrorMessage.
                var response = await _httpService.Post<TimelineRequest, TimelineResponse>(
                    $"{soterreServer}/soterre/api/qlik/v1/app/timeline?start={start}&limit={limit}",
                    timelineRequest,
                    false
                );
                if (response.FailureReasonCode != null)
                {
                    return new BaseResponse<TimelineResponse>(response.ErrorMessage);
                }
                items.AddRange(response.Items);
                start += limit;
                total = response.Total;
            }

            // The result merges all pages into one response, with Total taken from the last page.
            return new BaseResponse<TimelineResponse>(new TimelineResponse
            {
                Items = items,
                Total = total
            });
        } catch (Exception ex)
        {
            return new BaseResponse<TimelineResponse>(ex.Message);
        }
    }

    public SoterreConfiguration GetSoterreConfiguration(string qlikServer)
    {
        // A missing configuration becomes an ArgumentException naming the requested Qlik server.
        return _ixlalixConfigurationService.GetSoterreConfigurations().GetConfiguration(qlikServer) ?? throw new ArgumentException("No configuration found for QlikServer " + qlikServer);
    }
}
