/*
 * Turns an expression definition and its expanded form into counts, function names, function-call
 * details and identifiers matched against a MetaModel. ParseElements drives the work in three
 * stages. It parses each dollar-sign part of the raw definition, then the expanded definition,
 * then the string literals inside the expanded tree, and merges everything into one
 * ParsedElements. GetIdentifendIdEntities and GetFunctionCalls read a parsed tree. When the parser
 * rejects the text or throws, StringIdScanner finds identifiers and function names by scanning the
 * text instead. Each thread reuses its own parser instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Syntax;
using Dorretor;
using Dorretor.AST;
using FunctionCall = Ixlalix.Shared.Model.Expression.FunctionCall;

namespace Ixlalix.Service.MetaAnalyzers
{
    public static class ParserHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each thread gets its own parser, created lazily on its first Parser() call, so calls on
        /// different threads never share an instance.
        /// </summary>
        private static readonly ThreadLocal<QlikParserFacade> ParserThreadLocal =
            new(() => new QlikParserFacade());

        private static QlikParserFacade Parser() => ParserThreadLocal.Value;

        /// <summary>
        /// def and defExpanded must be non-null because Replace is called on them directly; only
        /// model is checked. All three stages append to the same result. An identifier found in
        /// both the raw and the expanded text is therefore added once per stage.
        /// </summary>
        public static ParsedElements ParseElements(MetaId metaId, string def, string defExpanded,
            MetaModel model,
            IEnumerable<StringIdentifier> scanIds,
            bool logErrors = true, bool isDimension = false)
        {
            if (model is null) throw new ArgumentNullException("model");

            var result = new ParsedElements();

            // Non-breaking spaces (U+00A0) become ordinary spaces in both texts, so the parser and
            // the scanner see plain spaces.
            def = def.Replace('\u00A0', ' ');
            defExpanded = defExpanded.Replace('\u00A0', ' ');

            // Only the raw definition is searched for dollar-sign parts. DseCount counts every
            // part found, including empty ones such as the one from "$()".
            var defParts = ExtractDsExpressions(def);
            result.DseCount = defParts.Count();
            foreach (var dsPart in defParts)
                try
                {
                    // The extracted inner text is wrapped back in $( ), so it is parsed as the
                    // complete expansion it was in def.
                    var resDs = Parser().GetTreeForText($"$({dsPart})", true);

                    if (resDs.Correct)
                    {
                        // If def has no dollar-sign parts, DefParsingStrategy keeps the initial
                        // value it has in ParsedElements.
                        if (result.DefParsingStrategy != ParsingStrategy.Failed)
                            result.DefParsingStrategy = ParsingStrategy.Parser;
                        result.Functions.UnionWith(resDs.NonSetFunctions.Select(x => x.Id.Id)
                            .Union(resDs.SetFunctions.Select(x => x.Id.Id)));
                        result.ExpressionIdentifiers.AddRange(GetIdentifendIdEntities(resDs, model, false));
                        result.FunctionCalls.AddRange(GetFunctionCalls(resDs, metaId));
                        // This is reassigned on every successful part, so it reflects only the
                        // last one. It is true when that part contains a function parameter or
                        // starts with '=' after leading whitespace.
                        result.DynamicDse = resDs.Root!.DescendantsByType<Parameter>().Any() ||
                                            dsPart.TrimStart().StartsWith('=');
                    }
                    else
                    {
                        // A failed dollar-sign part marks the definition strategy as failed. A later
                        // successful part does not reset it to Parser.
                        result.DefParsingStrategy = ParsingStrategy.Failed;
                        result.ParseIssues = resDs.Issues.Any() ? resDs.Issues[0].ToString() : string.Empty;
                        if (logErrors)
                            Logger.Error("Issue with parsing dse: {dse}, {issues}", Left(dsPart, 500), result.ParseIssues);
                        // For a part that does not parse, identifiers and function names come from
                        // scanning its text against scanIds. Unlike the expanded-definition
                        // fallback, the names found here go into FunctionCalls but not into
                        // Functions.
                        var (dsIds, dsFuncs) = StringIdScanner.Scan(dsPart, scanIds);
                        result.ExpressionIdentifiers.AddRange(dsIds.Select(x => new ExpressionIdentifier
                            { Identifier = x.Value, IdentifierMetaId = x.MetaObject.MetaId }));
                        foreach (var funcName in StringIdScanner.ScanFunctions(dsFuncs, model))
                            result.FunctionCalls.Add(new FunctionCall { FunctionName = funcName, RefMetaId = metaId });
                    }
                }
                catch (Exception ex)
                {
                    // A part that throws is logged and skipped, and it changes neither
                    // DefParsingStrategy nor ParseIssues.
                    Logger.Error(ex, "Error parsing dse {dse}", dsPart);
                }

            try
            {
                // On success the method returns from inside this block. A rejected parse and a
                // thrown exception both end in the text-scan fallback.
                var resExpanded = Parser().GetTreeForText(defExpanded, true);

                if (resExpanded.Correct)
                {
                    result.NodeCount = resExpanded.Root!.Descendants.Count;
                    result.ExpandedDefParsingStrategy = ParsingStrategy.Parser;
                    result.HashDefExpanded = resExpanded.Root.GetHashCode();
                    result.Functions.UnionWith(resExpanded.NonSetFunctions.Select(x => x.Id.Id)
                        .Union(resExpanded.SetFunctions.Select(x => x.Id.Id)));
                    // isDimension affects identifier resolution only here; dollar-sign parts and
                    // literals are always resolved as non-dimensions.
                    result.ExpressionIdentifiers.AddRange(GetIdentifendIdEntities(resExpanded, model, isDimension));
                    result.FunctionCalls.AddRange(GetFunctionCalls(resExpanded, metaId));
                    // This is the sum of both function lists in the parse result, whereas
                    // Functions holds names.
                    result.FunctionCount = resExpanded.SetFunctions.Count + resExpanded.NonSetFunctions.Count;
                    var funcDescendant = resExpanded.Root!.DescendantsByType<QlikFunction>();
                    // The depth is the largest number of enclosing functions any function node
                    // has. In Sum(If(A, B)) the If has one QlikFunction ancestor, so the depth is
                    // 1. A single unnested function gives 0, and no functions also gives 0 because
                    // Max would throw on an empty sequence.
                    result.FunctionNestingDepth = funcDescendant.Count > 0
                        ? funcDescendant.Select(x => x.AncestorsByType<QlikFunction>().Count()).Max()
                        : 0;
                    result.SetExpressionCount = resExpanded.Root!.DescendantsByType<SetExpression>().Count;

                    // String literals, except those directly under a Search node, are parsed again
                    // as expressions so that names written inside quoted text are also found.
                    var literals = resExpanded.Root!.DescendantsByType<StringLiteral>().Where(x =>
                        x.Parent is not Search)
                        .Select(x => x.Text);
                    foreach (var literal in literals)
                    {
                        // A literal that does not parse is silently ignored, because literals have
                        // no text-scan fallback.
                        var resLiteral = Parser().GetTreeForText(literal, true);
                        if (resLiteral.Correct)
                        {
                            result.Functions.UnionWith(resLiteral.NonSetFunctions.Select(x => x.Id.Id)
                                .Union(resLiteral.SetFunctions.Select(x => x.Id.Id)));
                            // Only identifiers that resolved to a MetaId are kept, and they are
                            // marked InLiteral. Quoted words that merely parse as names add
                            // nothing.
                            var litIds = GetIdentifendIdEntities(resLiteral, model, false, true)
                                .Where(x => x.IdentifierMetaId != null);
                            result.ExpressionIdentifiers.AddRange(litIds);
                            result.FunctionCalls.AddRange(GetFunctionCalls(resLiteral, metaId));
                        }
                    }

                    return result;
                }

                // This overwrites any ParseIssues recorded for a failed dollar-sign part, so the
                // first issue of the expanded definition is what remains.
                result.ExpandedDefParsingStrategy = ParsingStrategy.Failed;
                result.ParseIssues = resExpanded.Issues.Any() ? resExpanded.Issues[0].ToString() : string.Empty;
                if (logErrors)
                    Logger.Error("Issue with parsing expandedExpression: {expandedExpression}, {issues}",
                        Left(defExpanded, 500), result.ParseIssues);
                CalculateIdsAndFuncs();
            }
            catch (Exception ex)
            {
                // Error, unlike Failed, records an exception rather than a rejected parse, and
                // ParseIssues then holds the exception message.
                result.ExpandedDefParsingStrategy = ParsingStrategy.Error;
                result.ParseIssues = ex.Message;
                Logger.Error(ex, "Issue with parsing expandedExpression: {expandedExpression}", Left(defExpanded, 500));
                CalculateIdsAndFuncs();
            }

            return result;

            // This local function shares result, defExpanded, scanIds, model and metaId with the
            // enclosing method. Scanner exceptions are logged and swallowed, so the caller still
            // receives the partly filled result.
            void CalculateIdsAndFuncs()
            {
                try
                {
                    var (expIds, extractedFuncs) = StringIdScanner.Scan(defExpanded, scanIds);

                    result.ExpressionIdentifiers.AddRange(expIds.Select(x => new ExpressionIdentifier
                        { Identifier = x.Value, IdentifierMetaId = x.MetaObject.MetaId }));
                    foreach (var funcName in StringIdScanner.ScanFunctions(extractedFuncs, model))
                    {
                        // Unlike the dollar-sign fallback, this fallback also adds the scanned
                        // function names to Functions.
                        result.Functions.Add(funcName);
                        result.FunctionCalls.Add(new FunctionCall { FunctionName = funcName, RefMetaId = metaId });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Issue with parsing expression: {expression}", Left(defExpanded, 500));
                }
            }
        }

        /// <summary>
        /// Builds one ExpressionIdentifier for each Name node, resolving its first id part against
        /// the model in an order set by context. Names that resolve to nothing are still returned
        /// with a null IdentifierMetaId; the literal pass filters those out.
        /// </summary>
        private static IEnumerable<ExpressionIdentifier> GetIdentifendIdEntities(QlikResult tree, MetaModel model,
            bool isDimension, bool inLiteral = false)
        {
            var eids = new List<ExpressionIdentifier>();
            // Names whose direct parent is a QlikFunction node are skipped.
            var names = tree.Root!.DescendantsByType<Name>().Where(x => x.Parent is not QlikFunction).ToList();
            foreach (var idName in names)
            {
                var inSet = idName!.AncestorsByType<SetExpression>().Any();
                var isParameter = false;
                var funcName = string.Empty;
                var parameterName = string.Empty;
                var inFuncSetExp = false;
                // Inside a function parameter, the first Parameter ancestor gives the parameter
                // name and the first QlikFunction ancestor gives the function name. inFuncSetExp
                // is true when any QlikSetExpressionFunction encloses the name.
                var parameter = idName.AncestorsByType<Parameter>().FirstOrDefault();
                if (parameter != null)
                {
                    isParameter = true;
                    funcName = idName.AncestorsByType<QlikFunction>().FirstOrDefault()?.Id.Id ?? string.Empty;
                    parameterName = parameter.Name;
                    inFuncSetExp = idName.AncestorsByType<QlikSetExpressionFunction>().Any();
                }

                MetaId? id = null;
                // A set identifier resolves to a bookmark by title, then to a state by name. A
                // name under a dollar-sign expansion in a dimension tries variables, then fields,
                // then derived field names. In a set expression, a set-expression function or any
                // dimension, fields and derived names come first, then variables, then master
                // measures. Otherwise master measures come first, then variables, then fields.
                // Master measures are searched only when QlikFeatures for the engine version
                // reports MeasureInExpression, and every lookup takes the first match.
                if (idName.Parent is NameSetIdentifier)
                {
                    id = model.Bookmarks.Where(x => x.Title == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                        .FirstOrDefault() ??
                         model.States.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                             .FirstOrDefault();
                }
                else if (isDimension && idName.Parent is DollarSignExpansion)
                {
                    id = model.Variables.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                             .FirstOrDefault() ??
                         (model.Fields.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                              .FirstOrDefault() ??
                          model.Fields.Where(x => x.DerivedFieldNames.Contains(idName?.Ids[0]?.Id))
                              .Select(x => x.MetaId)
                              .FirstOrDefault());
                }
                else if (inFuncSetExp || isDimension || inSet)
                {
                    // Example: if a field and a variable are both named X, this branch returns the
                    // field. The last branch returns the variable, provided no master measure is
                    // labelled X or the feature is off.
                    id = model.Fields.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId).FirstOrDefault() ??
                         model.Fields.Where(x => x.DerivedFieldNames.Contains(idName?.Ids[0]?.Id))
                             .Select(x => x.MetaId)
                             .FirstOrDefault();
                    if (id == null)
                    {
                        id = model.Variables.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                             .FirstOrDefault();
                        if (id == null && new QlikFeatures(model.AppInfo.QlikEngineVersion).MeasureInExpression)
                            id = model.MasterMeasures.Where(x => x?.Label == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                                .FirstOrDefault();
                    }
                }
                else
                {
                    id = (new QlikFeatures(model.AppInfo.QlikEngineVersion).MeasureInExpression
                             ? model.MasterMeasures.Where(x => x?.Label == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                                 .FirstOrDefault()
                             : null) ??
                         (model.Variables.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                              .FirstOrDefault() ??
                          model.Fields.Where(x => x.Name == idName?.Ids[0]?.Id).Select(x => x.MetaId)
                              .FirstOrDefault() ??
                          model.Fields.Where(x => x.DerivedFieldNames.Contains(idName?.Ids[0]?.Id))
                              .Select(x => x.MetaId)
                              .FirstOrDefault());
                }

                // FunctionName is lowercased, and Position copies the node's SpecifiedPosition.
                eids.Add(new ExpressionIdentifier
                {
                    Identifier = idName?.Ids[0]?.Id,
                    IsParameter = isParameter,
                    InSet = inSet,
                    InLiteral = inLiteral,
                    FunctionName = funcName?.ToLower() ?? string.Empty,
                    IdentifierMetaId = id,
                    Position = idName!.SpecifiedPosition,
                    ParameterName = parameterName
                });
            }

            return eids;
        }

        /// <summary>
        /// Produces one FunctionCall for each QlikFunction node, nested ones included. Each entry
        /// collects all descendants, so a nested function's names, parameters and keywords appear
        /// in its own entry and again in every enclosing function's entry.
        /// </summary>
        private static IEnumerable<FunctionCall> GetFunctionCalls(QlikResult tree, MetaId refMetaId)
        {
            var res = new List<FunctionCall>();
            var funcs = tree.Root!.DescendantsByType<QlikFunction>();
            foreach (var fType in funcs)
            {
                var functionName = fType.Id.Id.ToLower();
                // -1 marks any function other than aggr or aggrexpr. Those two get the count of
                // matching parameters, which can be 0.
                var conditionalAggregationCount = -1;
                switch (functionName)
                {
                    // For aggr, this counts parameters named exactly dimensions or Dimensions
                    // whose argument is a QlikSetExpressionFunction.
                    case "aggr":
                        conditionalAggregationCount = fType.DescendantsByType<Parameter>()
                            .Where(x => x.Name is "dimensions" or "Dimensions").Where(x => x.Argument is QlikSetExpressionFunction).Count();
                        break;
                    case "aggrexpr":
                        // The prefix test is case-sensitive, so dim1 and dimensions match but Dim1
                        // does not.
                        conditionalAggregationCount = fType.DescendantsByType<Parameter>().Where(x => x.Name.StartsWith("dim"))
                            .Where(x => x.Argument is QlikSetExpressionFunction).Count();
                        break;
                }

                var idNames = new List<string>();
                // Names inside a set expression are left out. Unlike GetIdentifendIdEntities, no
                // name is excluded for having a QlikFunction parent.
                foreach (var name in fType.DescendantsByType<Name>())
                    if (!name.AncestorsByType<SetExpression>().Any())
                        idNames.Add(name.Ids[0].Id);

                var parameters = new List<FunctionCall.Parameter>();
                // Type is the runtime class name of the argument node.
                foreach (var p in fType.DescendantsByType<Parameter>())
                    parameters.Add(new FunctionCall.Parameter
                        { Type = p.Argument!.GetType().Name, Name = p.Name });

                var keywords = new List<FunctionCall.Keyword>();
                // Keyword nodes of any other subclass map to Unknown instead of being dropped.
                foreach (var k in fType.DescendantsByType<Keyword>())
                    keywords.Add(k switch
                    {
                        DistinctKeyword => FunctionCall.Keyword.Distinct,
                        TotalKeyword => FunctionCall.Keyword.Total,
                        AllKeyword => FunctionCall.Keyword.All,
                        _ => FunctionCall.Keyword.Unknown
                    });

                res.Add(new FunctionCall
                {
                    FunctionName = functionName, FunctionType = fType.GetType().Name,
                    ConditionalAggregationCount = conditionalAggregationCount, Identifiers = idNames,
                    Parameters = parameters, RefMetaId = refMetaId, Keywords = keywords
                });
            }

            return res;
        }


        /// <summary>
        /// Returns the inner text of each top-level $( ... ) by counting parentheses: '(' lowers
        /// the counter and ')' raises it, and the scan stops when the counter reaches 1. The next
        /// search resumes after that closing parenthesis, so a $( nested inside an expansion is not
        /// reported on its own.
        /// </summary>
        private static IEnumerable<string> ExtractDsExpressions(string str)
        {
            var matches = new List<string>();

            var startPos = 0;
            // The loop stops when fewer than two characters remain from startPos.
            while (startPos < str.Length - 1)
            {
                startPos = str.IndexOf("$(", startPos);
                if (startPos == -1) break;
                // Example: in a$(x(1))b, "$(" is at 1 and doffset is 3. Scanning from 4, the '('
                // sets the counter to -1, the ')' at 6 brings it to 0 and the ')' at 7 brings it
                // to 1. That leaves startPos at 8, and the slice is x(1). The character at doffset
                // itself is never examined, so "$()" yields an empty part.
                var doffset = startPos + 2;
                startPos = doffset + 1;
                for (var counter = 0; startPos < str.Length && counter != 1; startPos++)
                {
                    if (str[startPos] == '(') counter--;
                    if (str[startPos] == ')') counter++;
                }

                // Without a closing parenthesis, startPos ends at str.Length and the final
                // character is left out, so "$(abc" yields "ab".
                if (startPos > doffset) matches.Add(str[doffset..(startPos - 1)]);
            }

            return matches;
        }

        /// <summary>
        /// Shortens text for log messages. A null string or one of at most length characters comes
        /// back unchanged. A longer one keeps its first length characters followed by a marker, for
        /// example ...(500/1234) for a 1234-character string.
        /// </summary>
        private static string Left(string str, int length)
        {
            return str == null || str.Length <= length
                ? str
                : $"{str[..length]}...({length}/{str.Length})";
        }
    }
}
