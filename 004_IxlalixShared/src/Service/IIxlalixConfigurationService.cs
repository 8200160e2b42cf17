/*
 * Central access to configuration. It gets and saves the main, API key, project, Soterre and
 * custom flag rule settings. It also exposes the feature governor and host properties, a Reload
 * method, and a dictionary from string keys to AnalysisFlagLevel. ConfigurationChanged is an event
 * that listeners can subscribe to for changes.
 */
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Model.Extended;
using System;
using System. Collections. Generic;

namespace Ixlalix.Shared.Service;

public interface IIxlalixConfigurationService
{
    event EventHandler ConfigurationChanged;
    public IxlalixConfiguration GetConfiguration();

    /// <summary>
    /// SaveConfiguration and SaveApiKeyConfiguration take no argument, unlike
    /// SetProjectConfiguration and SaveSoterreConfigurations, which receive the object to store.
    /// </summary>
    public void SaveConfiguration();

    public IxlalixApiKeyConfiguration GetApiKeyConfiguration();

    public void SaveApiKeyConfiguration();

    public ProjectConfiguration GetProjectConfiguration();

    public void SetProjectConfiguration(ProjectConfiguration config);

    SoterreConfigurations GetSoterreConfigurations();

    void SaveSoterreConfigurations(SoterreConfigurations soterreConfigurations);

    CustomFlagRuleSet GetCustomFlagRules();
    void SaveCustomFlagRules(CustomFlagRuleSet ruleSet);

    bool HasCustomCategoryFlagsDefined();

    FeatureGovernor Features { get; }
    HostProperties HostProperties { get; set; }
    void Reload();
    Dictionary<string, AnalysisFlagLevel> GetFlagLevelLookup();
}
