/*
 * Lexes Qlik load scripts with QlikLexer and parses the tokens with QlikScriptParser, both given
 * the same BnfSpecification, then checks the statement node types and the details of loads,
 * assignments, blocks and loops.
 */
using QlikScriptBnfParser.Ast;
using QlikScriptBnfParser.Lexer;
using QlikScriptBnfParser.Models;
using QlikScriptBnfParser.Parser;

namespace Ixlalix.Tests.ScriptParser;

public class QlikScriptParserTests
{
    [Fact]
    public void ParsesLabelledResidentLoadWithBracketedField()
    {
        const string script = """
            SET vYear = 2024;
            LET vNow = Now();
            Orders: LOAD [Order Id], Amount AS Total RESIDENT RawOrders WHERE Amount > 0;
            DROP TABLE RawOrders;
            """;
        // The lexer and the parser share one specification instance.
        var spec = new BnfSpecification();
        var ast = new QlikScriptParser(spec).Parse(new QlikLexer(script, spec).Tokenize());

        Assert.Equal(new[] { "SetStatement", "LetStatement", "LoadStatement", "DropStatement" },
            ast.Statements.Select(s => s.NodeType));
        Assert.Equal("vYear", ((VariableAssignmentNode)ast.Statements[0]).VariableName);
        Assert.Equal("vNow", ((VariableAssignmentNode)ast.Statements[1]).VariableName);

        var load = (LoadStatementNode)ast.Statements[2];
        Assert.Equal("Orders", load.TableName);
        Assert.Equal("RawOrders", Assert.IsType<IdentifierNode>(load.Source).Name);
        Assert.Equal(2, load.Fields.Count);
        // The bracketed field name is stored without brackets, and an aliased field keeps the
        // alias as its last child.
        Assert.Equal("Order Id", Assert.IsType<IdentifierNode>(load.Fields[0].Children.Single()).Name);
        Assert.Equal("Total", Assert.IsType<IdentifierNode>(load.Fields[1].Children.Last()).Name);
        Assert.NotNull(load.WhereClause);

        // DROP TABLE has the table name as its only child, marked as a table name.
        var dropped = Assert.IsType<IdentifierNode>(ast.Statements[3].Children.Single());
        Assert.True(dropped.IsTableName);
        Assert.Equal("RawOrders", dropped.Name);
    }

    /// <summary>
    /// Same lex-then-parse sequence as above, returning only the top-level statements.
    /// </summary>
    private static List<StatementNode> Parse(string script)
    {
        var spec = new BnfSpecification();
        return new QlikScriptParser(spec).Parse(new QlikLexer(script, spec).Tokenize()).Statements;
    }

    [Fact]
    public void ParsesIfBlocksWithIfFunctionsAndForEachLoops()
    {
        var statements = Parse("""
            IF x = 1 THEN
              LET a = If(b = 1, 2, 3);
              TRACE hi;
            END IF
            IF (y) THEN TRACE y; END IF
            FOR EACH f IN 'a', 'b'
              TRACE $(f);
            NEXT f
            TRACE after;
            """);

        // Statements inside an IF block or FOR EACH loop are not top-level, the If() function
        // inside LET is not taken for an IF block, a one-line IF parses as well, and NEXT f closes
        // the loop so the last TRACE is top-level.
        Assert.Equal(new[] { "IfStatement", "IfStatement", "ForEachStatement", "TraceStatement" }, statements.Select(s => s.NodeType));
        Assert.Equal(2, ((IfStatementNode)statements[0]).ThenStatements.Count);
        Assert.NotNull(((ForEachStatementNode)statements[2]).Collection);
    }

    [Fact]
    public async Task ParsesStarFieldsInlineDataAndAnUnclosedCall()
    {
        // Parsing runs on a pool thread under a ten-second WaitAsync, so if it never returns on
        // the unclosed CALL the test fails instead of blocking.
        var statements = await Task.Run(() => Parse("""
            T: LOAD *, a + b AS c INLINE [
            a, b
            1, 2
            ];
            CALL Foo(1 ;
            TRACE ok;
            """)).WaitAsync(TimeSpan.FromSeconds(10));

        // "*" and the computed c count as two fields; the INLINE rows are kept as an InlineText
        // literal under the load source.
        var load = (LoadStatementNode)statements[0];
        Assert.Equal(2, load.Fields.Count);
        Assert.Contains(load.Source!.Children, c => c is LiteralNode { NodeType: "InlineText" } l && l.Value.Contains("1, 2"));
        // The unclosed CALL does not swallow the rest: the final TRACE is still parsed as the last
        // statement.
        Assert.Equal("TraceStatement", statements.Last().NodeType);
    }
}
