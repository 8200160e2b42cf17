using Ixlalix.Shared.Model.Extended;
using System;

namespace Ixlalix.Shared.Model.User;

public record FlagTypeState
{
    public AnalysisFlagCategory Category { get; init; }
    
    /// <summary>
    /// Every custom flag shares one type, so TypeKey is what tells custom flags apart.
    /// </summary>
    public bool IsCustomFlag => Type == AnalysisFlagType.CustomFlag; // will be true for any custom flag, false for core flags
   
    public AnalysisFlagType Type { get; init; } 
    
    public string TypeKey { get; init; }

    /// <summary>
    /// Types start collapsed.
    /// </summary>
    public bool Collapsed { get; set; } = true; // Whether the UI section is collapsed or not
}
