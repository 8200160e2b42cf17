/*
 * Describes one custom flag rule: the meta type it targets, the conditions it checks, the level
 * and category of flag it raises, and the property names used for details. A new rule gets a fresh
 * GUID string as Id, is enabled, and defaults to Warning in the Custom category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Configuration;

/// <summary>
/// A single custom analysis flag rule loaded from JSON configuration.
/// </summary>
public class CustomFlagRule
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public AnalysisFlagLevel Level { get; set; } = AnalysisFlagLevel.Warning;
    public AnalysisFlagCategory Category { get; set; } = AnalysisFlagCategory.Custom;

    public string TargetMetaType { get; set; } = "";

    public List<CustomFlagCondition> Conditions { get; set; } = new();
    public bool Enabled { get; set; } = true;

    public List<string> DetailPropertyNames { get; set; } = new();
}
