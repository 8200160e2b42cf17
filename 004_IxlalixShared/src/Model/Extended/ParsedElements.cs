/*
 * Holds what parsing found in one expression: the identifiers it refers to, function calls and
 * counts, parsing strategies and issues, the expanded-definition hash and the node tree. The typed
 * lists Fields, SetFields, NonSetFields, Variables and Measures are rebuilt from
 * ExpressionIdentifiers on every read. Each one matches an identifier's type name and casts its
 * entity. Expression metadata classes read this object for their identifier lists, hash and
 * complexity score.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Expression;
using Ixlalix.Shared.Model.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.Extended
{
    public class ParsedElements
    {
        public List<ExpressionIdentifier> ExpressionIdentifiers { get; set; } = [];

        public List<FunctionCall> FunctionCalls { get; set; } = [];
        public List<FieldMeta> Fields
        {
            get
            {
                var list = this.ExpressionIdentifiers;
                // A null list gives null here rather than an empty list, so callers must check for
                // it.
                if (list == null)
                {
                    return null;
                }
                // Keeps identifiers whose type string equals the class name, so a null identifier
                // or a missing IdentifierMetaId drops out. Distinct then removes repeated entities
                // by default equality, and an entity that is not a FieldMeta becomes a null entry.
                return list
                    .Where(x => x?.IdentifierMetaId?.Type == nameof(FieldMeta))
                    .Select(x => x?.IdentifierMetaId?.MetaEntity as FieldMeta)
                    .Distinct()
                    .ToList();
            }
        }
        public List<FieldMeta> SetFields
        {
            get
            {
                var list = this.ExpressionIdentifiers;
                if (list == null)
                {
                    return null;
                }
                // Works like Fields but keeps only identifiers marked InSet.
                return list
                    .Where(x => x?.IdentifierMetaId?.Type == nameof(FieldMeta) && x.InSet)
                    .Select(x => x?.IdentifierMetaId?.MetaEntity as FieldMeta)
                    .Distinct()
                    .ToList();
            }
        }
        public List<FieldMeta> NonSetFields
        {
            get
            {
                var list = this.ExpressionIdentifiers;
                if (list == null)
                {
                    return null;
                }
                // Keeps only identifiers whose InSet equals false.
                return list
                    .Where(x => x?.IdentifierMetaId?.Type == nameof(FieldMeta) && x.InSet == false)
                    .Select(x => x?.IdentifierMetaId?.MetaEntity as FieldMeta)
                    .Distinct()
                    .ToList();
            }
        }
        public List<VariableMeta> Variables
        {
            get
            {
                var list = this.ExpressionIdentifiers;
                if (list == null)
                {
                    return null;
                }
                return list
                    .Where(x => x?.IdentifierMetaId?.Type == nameof(VariableMeta))
                    .Select(x => x?.IdentifierMetaId?.MetaEntity as VariableMeta)
                    .Distinct()
                    .ToList();
            }
        }
        public List<MasterMeasureMeta> Measures
        {
            get
            {
                var list = this.ExpressionIdentifiers;
                if (list == null)
                {
                    return null;
                }
                return list
                    .Where(x => x?.IdentifierMetaId?.Type == nameof(MasterMeasureMeta))
                    .Select(x => x?.IdentifierMetaId?.MetaEntity as MasterMeasureMeta)
                    .Distinct()
                    .ToList();
            }
        }

        public HashSet<string> Functions { get; set; } = [];
        public int FunctionCount { get; set; }
        public int FunctionNestingDepth { get; set; }
        public string ParseIssues { get; set; } = "";
        public ParsingStrategy DefParsingStrategy { get; set; } = ParsingStrategy.None;
        public ParsingStrategy ExpandedDefParsingStrategy { get; set; } = ParsingStrategy.None;
        public int HashDefExpanded { get; set; }
        public ExpressionNode RootExpressionNode { get; set; }
        public int NodeCount { get; set; }
        public int SetExpressionCount { get; set; }
        /// <summary>
        /// DefParsingStrategy is not part of this test. A nonzero NodeCount, an expanded strategy
        /// other than None, or any parse issue makes the object non-empty. ExpressionMetaBase.Hash
        /// reads 0 while this is true.
        /// </summary>
        public bool IsEmpty => this.NodeCount == 0 && this.ExpandedDefParsingStrategy == ParsingStrategy.None && string.IsNullOrEmpty(this.ParseIssues);
        public bool DynamicDse { get; set; }
        public int DseCount { get; set; }
    }
}
