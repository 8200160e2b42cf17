using System.Collections.Generic;

namespace Ixlalix.Shared.Configuration;

/// <summary>
/// Root object for the custom analysis rules JSON file.
/// </summary>
public class CustomFlagRuleSet
{
    /// <summary>
    /// Starts empty, so a file with no rules loads to an empty list rather than null.
    /// </summary>
    public List<CustomFlagRule> Rules { get; set; } = new();
}
