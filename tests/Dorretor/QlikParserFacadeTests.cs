/*
 * Parses Qlik chart expressions with QlikParserFacade and checks the tree it builds: node types,
 * names, operators and the lists that sort identifiers and functions by whether they sit inside
 * set analysis. Most tests go through Parse, which fails at once on invalid input; the
 * syntax-error test calls the facade directly.
 */
using Dorretor;
using Dorretor.AST;

namespace Ixlalix.Tests.Dorretor;

/// Qlik expressions through QlikParserFacade.GetTreeForText, read as 004/006/009 read them.
public class QlikParserFacadeTests
{
    /// <summary>
    /// The Issues joined with " | " become the failure message, so a rejected expression shows why.
    /// </summary>
    private static QlikResult Parse(string text)
    {
        var result = new QlikParserFacade().GetTreeForText(text);
        Assert.True(result.Correct, string.Join(" | ", result.Issues));
        return result;
    }

    [Fact]
    public void SetAnalysis_SplitsSetAndNonSetNames()
    {
        // Year appears only inside the set modifier and Sales only outside it, so each lands in a
        // different identifier list; function names carry their parentheses, as "Sum()".
        var result = Parse("Sum({<Year={2020}>} Sales)");
        var sum = Assert.IsType<QlikSetExpressionFunction>(result.Root.Expression);
        Assert.Equal("Sum()", sum.GetName());
        var selection = Assert.IsType<AssignFieldSelection>(Assert.IsType<SingleSetEntity>(sum.SetExpression).SetModifier.FieldSelections.Single());
        Assert.Equal(FieldSelectionOperator.ASSIGN, selection.Operator);
        Assert.Equal("Year", selection.Name.Ids[0].Id);
        Assert.Single(Assert.IsType<ElementList>(Assert.IsType<SingleElementSetExpression>(selection.ElementSet).ElementSet).Elements);
        Assert.Equal(["Year"], result.SetIdentifiers.Select(n => n.Ids[0].Id));
        Assert.Equal(["Sales"], result.NonSetIdentifiers.Select(n => n.Ids[0].Id));
    }

    [Fact]
    public void FunctionInsideSet_IsASetFunction()
    {
        // Max sits in a dollar-sign expansion inside the set, so it counts as a set function while
        // the enclosing Sum does not.
        var result = Parse("Sum({<Year={$(=Max(Year))}>} Sales)");
        Assert.Equal(["Max()"], result.SetFunctions.Select(f => f.GetName()));
        Assert.Equal(["Sum()"], result.NonSetFunctions.Select(f => f.GetName()));
    }

    [Fact]
    public void Aggr_TakesExpressionAndDimensions()
    {
        // Unlike Sum(), the Aggr node's name has no parentheses; NODISTINCT becomes a keyword node
        // and Region the single dimension parameter.
        var aggr = Assert.IsType<AggrFunction>(Parse("Aggr(NODISTINCT Sum(Sales), Region)").Root.Expression);
        Assert.Equal("Aggr", aggr.GetName());
        Assert.IsType<QlikSetExpressionFunction>(aggr.Expression);
        Assert.Equal("Region", aggr.Parameters.Single().Name.Ids[0].Id);
        Assert.IsType<NoDistinctKeyword>(aggr.Keywords.Single());
    }

    [Fact]
    public void If_RelationalAndLogicalOperators()
    {
        // "and" binds tighter than "or", so OR is the top node with the AND expression on its
        // left; relational operators and string literals come back in source order, literals
        // without quotes.
        var result = Parse("If(x>1 and y<=2 or z<>3, 'a', 'b')");
        var iff = Assert.IsType<QlikBasicFunction>(result.Root.Expression);
        Assert.Equal(3, iff.Parameters.Count);
        var or = Assert.IsType<BinaryLogicalExpression>(iff.Parameters[0].Argument);
        Assert.Equal(ExpressionOperator.OR, or.Operator.Operator);
        Assert.Equal(ExpressionOperator.AND, Assert.IsType<BinaryLogicalExpression>(or.Left).Operator.Operator);
        Assert.Equal([ExpressionOperator.GREATER, ExpressionOperator.LESS_OR_EQUAL, ExpressionOperator.DIFFERENT],
            result.Root.DescendantsByType<RelationalOperator>().Select(o => o.Operator));
        Assert.Equal(["a", "b"], result.Root.DescendantsByType<StringLiteral>().Select(s => s.Text));
    }

    [Fact]
    public void DollarSignExpansion_NameAndExpression()
    {
        // Both expansion forms parse: a plain name, and "=" followed by an expression; expansions
        // inside a quoted string are listed on that string literal.
        Assert.Equal("vMeasure", Assert.IsType<DollarSignExpansion>(Parse("$(vMeasure)").Root.Expression).Name.Ids[0].Id);
        var expr = Assert.IsType<DollarSignExpansion>(Parse("$(=Max(Year))").Root.Expression).Expression;
        Assert.Equal("Max()", Assert.IsType<QlikSetExpressionFunction>(expr).GetName());
        var text = Assert.IsType<StringLiteral>(Parse("'Year $(vYear)'").Root.Expression);
        Assert.Equal("vYear", text.InterpolatedExpressions.Single().Name.Ids[0].Id);
    }

    [Fact]
    public void QuotedNames_LoseTheirQuotes()
    {
        // Square brackets, double quotes and backticks are all stripped from the identifier text.
        var result = Parse("[Field Name] & \"Field\" & `Other`");
        Assert.Equal(["Field Name", "Field", "Other"], result.NonSetIdentifiers.Select(n => n.Ids[0].Id));
    }

    [Theory]
    [InlineData("Sum(Sales")]   // parser error
    [InlineData("a ; b")]       // input left after the expression
    [InlineData("[Sales")]      // unterminated quote
    public void SyntaxError_FillsIssuesAndNoRoot(string text)
    {
        // A rejected expression gives Correct false, at least one syntactic error and no root.
        var result = new QlikParserFacade().GetTreeForText(text);
        Assert.False(result.Correct);
        Assert.NotEmpty(result.SyntacticErrors);
        Assert.Null(result.Root);
    }

    [Fact]
    public void Parameters_AreNamedAndLinkedToTheirFunction()
    {
        // GetClassByName's two parameters get the names ixlalix_sp and ixlalix_name, while Pick
        // keeps all seven unnamed arguments; DescendantsByType lists functions in source order.
        var result = Parse("GetClassByName(a, b) + Pick(n, a, b, c, d, e, f)");
        var named = result.Root.DescendantsByType<QlikBasicFunction>()[0];
        Assert.Equal(["ixlalix_sp", "ixlalix_name"], named.Parameters.Select(p => p.Name));
        Assert.Equal(7, result.Root.DescendantsByType<QlikBasicFunction>()[1].Parameters.Count);
        // The first Name is "a" inside GetClassByName: its only function ancestor is that call,
        // and the last ancestor, walking outward, is the RootExpression.
        var name = result.Root.DescendantsByType<Name>()[0];
        Assert.Same(named, name.AncestorsByType<QlikFunction>().Single());
        Assert.IsType<RootExpression>(name.AncestorsByType<Node>().Last());
    }
}
