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
        Assert.Equal("Order Id", Assert.IsType<IdentifierNode>(load.Fields[0].Children.Single()).Name);
        Assert.Equal("Total", Assert.IsType<IdentifierNode>(load.Fields[1].Children.Last()).Name);
        Assert.NotNull(load.WhereClause);

        var dropped = Assert.IsType<IdentifierNode>(ast.Statements[3].Children.Single());
        Assert.True(dropped.IsTableName);
        Assert.Equal("RawOrders", dropped.Name);
    }
}
