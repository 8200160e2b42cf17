namespace QlikScriptBnfParser.Models;

/// <summary>
/// Represents a single BNF rule.
/// </summary>
public class BnfDefinition
{
    /// <summary>
    /// Unique rule ID.
    /// </summary>
    public int Nbr { get; set; }

    /// <summary>
    /// Path/context-dependent nesting level.
    /// </summary>
    public int PNbr { get; set; }

    /// <summary>
    /// Help/context ID.
    /// </summary>
    public int HelpId { get; set; }

    /// <summary>
    /// Canonical rule name (e.g. "TableName", "Expression").
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Literal text of the rule.
    /// </summary>
    public string Str { get; set; }

    /// <summary>
    /// BNF tokens encoded in int[]:
    /// 9  = optional start
    /// 10 = optional end
    /// 11 = exclusive or start
    /// 12 = or separator
    /// 13 = exclusive or end
    /// 14 = repetition start
    /// 15 = repetition end
    /// 0  = end marker
    /// Any other integer usually references another BnfDefinition.
    /// </summary>
    public int[] Bnf { get; set; } = Array.Empty<int>();

    /// <summary>
    /// Indicates whether this rule is a BNF rule.
    /// </summary>
    public bool IsBnfRule { get; set; }

    /// <summary>
    /// Indicates whether this rule is a script statement.
    /// </summary>
    public bool ScriptStatement { get; set; }

    /// <summary>
    /// Indicates whether this rule is a control statement.
    /// </summary>
    public bool ControlStatement { get; set; }

    /// <summary>
    /// Indicates whether this rule is a literal keyword.
    /// </summary>
    public bool BnfLiteral { get; set; }

    /// <summary>
    /// Indicates whether this rule is a QlikView function.
    /// </summary>
    public bool QvFunc { get; set; }

    /// <summary>
    /// Indicates whether this rule is an aggregation function.
    /// </summary>
    public bool AggrFunc { get; set; }

    /// <summary>
    /// Function group associated with the rule.
    /// </summary>
    public int FG { get; set; }

    /// <summary>
    /// Function group list associated with the rule.
    /// </summary>
    public int[] FGList { get; set; } = Array.Empty<int>();

    /// <summary>
    /// Indicates whether this rule is a field flag.
    /// </summary>
    public bool FieldFlag { get; set; }

    /// <summary>
    /// Micro-type classification for lexer/parser hints.
    /// </summary>
    public int MT { get; set; }

    /// <summary>
    /// Indicates whether this rule is deprecated.
    /// </summary>
    public bool Depr { get; set; }

    /// <inheritdoc />
    public override string ToString() => Name ?? $"BNF#{Nbr}";
}
