/*
 * Describes one variable: its definition in plain, colored and expanded forms, a check result, its
 * description and whether script created it. Through IParsableExpression it carries
 * ParsedElements, together with lists of related fields, measures, variables and functions, each
 * starting empty. MetaName adds a "Variable:" prefix to the name.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Syntax;

namespace Ixlalix.Shared.Model.Extended
{
    public class VariableMeta : MetaBase, IVariableMetaBase, IParsableExpression
    {
        [FlagRuleProperty("Name")]
        public string Name { get; set; } = "";

        [FlagRuleProperty("Definition")]
        public string Def { get; set; } = "";
        public string DefColored { get; set; } = "";
        public string DefExpanded { get; set; } = "";
        public string DefExpandedColored { get; set; } = "";
        public string CheckResult { get; set; } = "";

        [FlagRuleProperty("Is Script Created")]
        public bool IsScriptCreated { get; set; }

        [FlagRuleProperty("Description")]
        public string? Description { get; set; }
        public ParsedElements ParsedElements { get; set; } = new();
        /// <summary>
        /// Read through ParsedElements on every access. A new empty list comes back when
        /// ParsedElements or its list is null, so any items added to that returned list are lost.
        /// </summary>
        public List<ExpressionIdentifier> ExpressionIdentifiers => ParsedElements?.ExpressionIdentifiers ?? [];
        public int TwinCount { get; set; }
        public List<FieldMeta> Fields { get; set; } = [];
        public List<MasterMeasureMeta> Measures { get; set; } = [];
        public List<VariableMeta> Variables { get; set; } = [];
        public List<FunctionMeta> Functions { get; set; } = [];
        public override string MetaName => $"Variable: {Name}";
        public override string CommonName => Name;
        public override MetaItemVisibility ItemVisibility { get => MetaItemVisibility.App; set { } }
    }
}
