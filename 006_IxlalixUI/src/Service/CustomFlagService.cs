/*
 * Wraps the server's "customflags/" HTTP endpoints for reading flag rule properties, meta types
 * and the rule set, and for saving the rule set. Each read catches any exception, logs it and
 * returns an empty list or a new rule set, so callers never see the failure. The save logs and
 * swallows errors the same way, so a caller cannot tell whether the PUT succeeded.
 */
using System;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Serialization;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Service;

namespace Ixlalix.UI.Service;

internal sealed class CustomFlagService : ICustomFlagService
{
    private readonly IHttpService httpService;
    private readonly ILogger<CustomFlagService> _logger;

    public CustomFlagService(IHttpService httpService, ILogger<CustomFlagService> logger)
    {
        this.httpService = httpService ?? throw new ArgumentException(nameof(httpService));
        _logger = logger ?? throw new ArgumentException(nameof(logger));
    }


    public async Task<List<FlagRulePropertyInfo>> GetCustomFlagProperties()
    {
        try
        {
            var ret = await httpService.Get<List<FlagRulePropertyInfo>>("customflags/properties");
            return ret;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        // Reached only when the request threw, so an empty list here can mean either no properties
        // or a failed call.
        return new List<FlagRulePropertyInfo>();
    }

    public async Task<List<string>> GetAvailableMetaTypes()
    {
        try
        {
            var ret = await httpService.Get<List<string>>("customflags/metatypes");
            return ret;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        return new List<string>();
    }

    public async Task<CustomFlagRuleSet> GetCustomFlagRules()
    {        
        try
        {
            var ret = await httpService.Get<CustomFlagRuleSet>("customflags/rules");
            return ret;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

        // A failed fetch yields a default-constructed rule set, which callers cannot tell apart
        // from an empty server result.
        return new CustomFlagRuleSet();
    }

    public async Task SaveCustomFlagRules(CustomFlagRuleSet? ruleSet)
    {
        try
        {
            // A null ruleSet is passed to Put unchanged.
            await httpService.Put("customflags/rules", ruleSet);

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
        }

    }
}
