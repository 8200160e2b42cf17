/*
 * Gives the properties and meta types that custom flag rules may use, and loads or saves the whole
 * rule set.
 */
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;

namespace Ixlalix.UI.Service
{
    public interface ICustomFlagService
    {
        Task<List<FlagRulePropertyInfo>> GetCustomFlagProperties();
        Task<List<string>> GetAvailableMetaTypes();
        Task<CustomFlagRuleSet> GetCustomFlagRules();
        Task SaveCustomFlagRules(CustomFlagRuleSet ruleSet);
    }
}
