/*
 * View-model form of a parsable expression: definitions with colored variants, a check result, and
 * identifiers. Unlike in IParsableExpression, the identifier list here has a setter.
 */
using System.Collections.Generic;
using Ixlalix.Shared.ViewModels.Syntax;

namespace Ixlalix.Shared.ViewModels;

public interface IParseableExpressionViewModel
{
    string Def { get; set; }
    string DefColored { get; set; }
    string DefExpanded { get; set; }
    string DefExpandedColored { get; set; }
    string CheckResult { get; set; }
    List<ExpressionIdentifierViewModel> ExpressionIdentifiers { get; set; }
}
