/*
 * Renders an AST as indented plain text, one node per line, for inspecting parser output. Print
 * resets the shared buffer and depth, then hands the root node to this visitor. Each Visit
 * override writes a header line through AppendLine and wraps its children in WithIndent, so they
 * land one level deeper. Scripts, plain statements, expressions and generic statements print only
 * a header and leave the child walk to AstVisitorBase. Structured nodes label their own parts,
 * such as Left, Where, Then or Body. All state lives in two fields, so one instance can render
 * only one tree at a time.
 */
using System.Text;

namespace QlikScriptBnfParser.Ast;

/// <summary>
/// Visitor that prints an AST in a tree-like format.
/// </summary>
public class AstPrinter : AstVisitorBase
{
    /// <summary>
    /// Current nesting depth. Each level becomes two leading spaces when AppendLine writes a line.
    /// </summary>
    private int _indent;
    private readonly StringBuilder _output = new();

    /// <summary>
    /// Clears the buffer and depth first, so the same printer can be reused and each result holds
    /// only the tree passed in.
    /// </summary>
    public string Print(AstNode node)
    {
        _output.Clear();
        _indent = 0;
        node.Accept(this);
        return _output.ToString();
    }

    /// <summary>
    /// Prefixes the text with two spaces per level. For example, at depth 3 the line starts with
    /// six spaces.
    /// </summary>
    private void AppendLine(string text)
    {
        _output.Append(new string(' ', _indent * 2));
        _output.AppendLine(text);
    }

    /// <summary>
    /// Raises the depth only while the action runs. There is no try/finally, so an exception inside
    /// the action leaves _indent raised until the next Print resets it.
    /// </summary>
    private void WithIndent(Action action)
    {
        _indent++;
        action();
        _indent--;
    }

    public override void VisitScript(ScriptNode node)
    {
        AppendLine("Script");
        // The base method passes each statement to Accept, so the statements print one level below
        // the "Script" line.
        WithIndent(() => base.VisitScript(node));
    }

    public override void VisitStatement(StatementNode node)
    {
        AppendLine($"Statement: {node.NodeType}");
        WithIndent(() => base.VisitStatement(node));
    }

    public override void VisitExpression(ExpressionNode node)
    {
        AppendLine($"Expression: {node.NodeType}");
        WithIndent(() => base.VisitExpression(node));
    }

    public override void VisitLiteral(LiteralNode node)
    {
        AppendLine($"Literal: {node.NodeType} = {node.Value}");
    }

    public override void VisitIdentifier(IdentifierNode node)
    {
        // The checks run in a fixed order, so the first true flag wins. A node marked as both
        // table and field prints as "Table", and a node with no flag set prints as "Identifier".
        var kind = node.IsTableName ? "Table" :
                   node.IsFieldName ? "Field" :
                   node.IsVariableName ? "Variable" : "Identifier";
        AppendLine($"{kind}: {node.Name}");
    }

    public override void VisitKeyword(KeywordNode node)
    {
        AppendLine($"Keyword: {node.Keyword}");
    }

    public override void VisitFieldReference(FieldReferenceNode node)
    {
        AppendLine($"FieldReference: [{node.FieldName}]");
    }

    public override void VisitFunctionCall(FunctionCallNode node)
    {
        var agg = node.IsAggregation ? " (aggregation)" : "";
        // The parentheses in the header are always empty. The arguments appear as child lines one
        // level deeper instead.
        AppendLine($"FunctionCall: {node.FunctionName}(){agg}");
        WithIndent(() =>
        {
            foreach (var arg in node.Arguments)
            {
                arg.Accept(this);
            }
        });
    }

    public override void VisitBinaryOperation(BinaryOperationNode node)
    {
        AppendLine($"BinaryOp: {node.Operator}");
        // Operands sit two levels below the BinaryOp line. For example, with BinaryOp at depth 0,
        // "Left:" is indented two spaces and the left operand four.
        WithIndent(() =>
        {
            AppendLine("Left:");
            WithIndent(() => node.Left.Accept(this));
            AppendLine("Right:");
            WithIndent(() => node.Right.Accept(this));
        });
    }

    public override void VisitUnaryOperation(UnaryOperationNode node)
    {
        AppendLine($"UnaryOp: {node.Operator}");
        WithIndent(() => node.Operand.Accept(this));
    }

    public override void VisitDollarExpansion(DollarExpansionNode node)
    {
        // IsExpression takes priority over IsNumeric, and Variable is the fallback when neither
        // flag is set.
        var type = node.IsExpression ? "Expression" :
                   node.IsNumeric ? "Numeric" : "Variable";
        AppendLine($"DollarExpansion ({type}): {node.Content}");
    }

    public override void VisitLoadStatement(LoadStatementNode node)
    {
        // Prefixes are joined with single spaces and followed by one more space. For example, two
        // prefixes A and B give "LoadStatement: A B LOAD", and no prefixes give "LoadStatement:
        // LOAD".
        var prefix = node.Prefixes.Count > 0 ? string.Join(" ", node.Prefixes) + " " : "";
        AppendLine($"LoadStatement: {prefix}LOAD");
        WithIndent(() =>
        {
            // Each section prints only when it has content. Sections always come in this order:
            // Fields, Table, Source, Where, Group By, Order By.
            if (node.Fields.Count > 0)
            {
                AppendLine("Fields:");
                WithIndent(() =>
                {
                    foreach (var field in node.Fields)
                    {
                        field.Accept(this);
                    }
                });
            }

            if (node.TableName != null)
            {
                // The table name is written as text rather than visited, unlike the other parts of
                // the load statement.
                AppendLine($"Table: {node.TableName}");
            }

            if (node.Source != null)
            {
                AppendLine("Source:");
                WithIndent(() => node.Source.Accept(this));
            }

            if (node.WhereClause != null)
            {
                AppendLine("Where:");
                WithIndent(() => node.WhereClause.Accept(this));
            }

            if (node.GroupBy.Count > 0)
            {
                AppendLine("Group By:");
                WithIndent(() =>
                {
                    foreach (var g in node.GroupBy)
                    {
                        g.Accept(this);
                    }
                });
            }

            if (node.OrderBy.Count > 0)
            {
                AppendLine("Order By:");
                WithIndent(() =>
                {
                    foreach (var o in node.OrderBy)
                    {
                        o.Accept(this);
                    }
                });
            }
        });
    }

    public override void VisitSqlStatement(SqlStatementNode node)
    {
        var table = node.TableName != null ? $"{node.TableName}: " : "";
        // The SQL text is written on a single line with no children. A table name, when present,
        // is placed in front of it followed by a colon.
        AppendLine($"SqlStatement: {table}{node.SqlText}");
    }

    public override void VisitVariableAssignment(VariableAssignmentNode node)
    {
        // Any assignment that is not LET is labelled SET. The value subtree prints only when Value
        // is non-null.
        var kind = node.IsLet ? "LET" : "SET";
        AppendLine($"{kind}: {node.VariableName}");
        if (node.Value != null)
        {
            WithIndent(() => node.Value.Accept(this));
        }
    }

    public override void VisitIfStatement(IfStatementNode node)
    {
        AppendLine("IfStatement");
        WithIndent(() =>
        {
            AppendLine("Condition:");
            // The "Condition:" label is always printed. When Condition is null, the
            // null-conditional call leaves the section empty.
            WithIndent(() => node.Condition?.Accept(this));
            AppendLine("Then:");
            WithIndent(() =>
            {
                foreach (var stmt in node.ThenStatements)
                {
                    stmt.Accept(this);
                }
            });

            // Each ElseIf clause gets its own block, holding its condition and statements in the
            // same layout as the main branch.
            foreach (var (cond, stmts) in node.ElseIfClauses)
            {
                AppendLine("ElseIf:");
                WithIndent(() =>
                {
                    AppendLine("Condition:");
                    WithIndent(() => cond.Accept(this));
                    AppendLine("Then:");
                    WithIndent(() =>
                    {
                        foreach (var stmt in stmts)
                        {
                            stmt.Accept(this);
                        }
                    });
                });
            }

            // The Else label appears only when there are else statements, unlike the Then label,
            // which is printed even for an empty branch.
            if (node.ElseStatements.Count > 0)
            {
                AppendLine("Else:");
                WithIndent(() =>
                {
                    foreach (var stmt in node.ElseStatements)
                    {
                        stmt.Accept(this);
                    }
                });
            }
        });
    }

    public override void VisitForStatement(ForStatementNode node)
    {
        AppendLine($"ForStatement: {node.VariableName}");
        WithIndent(() =>
        {
            AppendLine("Start:");
            // The Start and End labels are always printed, even when the value is null. Step is
            // printed only when a step value exists.
            WithIndent(() => node.StartValue?.Accept(this));
            AppendLine("End:");
            WithIndent(() => node.EndValue?.Accept(this));
            if (node.StepValue != null)
            {
                AppendLine("Step:");
                WithIndent(() => node.StepValue.Accept(this));
            }
            AppendLine("Body:");
            WithIndent(() =>
            {
                foreach (var stmt in node.Statements)
                {
                    stmt.Accept(this);
                }
            });
        });
    }

    public override void VisitForEachStatement(ForEachStatementNode node)
    {
        AppendLine($"ForEachStatement: {node.VariableName}");
        WithIndent(() =>
        {
            AppendLine("Collection:");
            WithIndent(() => node.Collection?.Accept(this));
            AppendLine("Body:");
            WithIndent(() =>
            {
                foreach (var stmt in node.Statements)
                {
                    stmt.Accept(this);
                }
            });
        });
    }

    public override void VisitSubStatement(SubStatementNode node)
    {
        // Both branches produce parentheses. For example, parameters a and b give "(a, b)", and
        // none gives "()".
        var parms = node.Parameters.Count > 0 ? $"({string.Join(", ", node.Parameters)})" : "()";
        AppendLine($"SubStatement: {node.Name}{parms}");
        WithIndent(() =>
        {
            foreach (var stmt in node.Statements)
            {
                stmt.Accept(this);
            }
        });
    }

    public override void VisitCallStatement(CallStatementNode node)
    {
        AppendLine($"CallStatement: {node.SubroutineName}");
        // When there are no arguments, the call prints as a single line with no Arguments block.
        if (node.Arguments.Count > 0)
        {
            WithIndent(() =>
            {
                AppendLine("Arguments:");
                WithIndent(() =>
                {
                    foreach (var arg in node.Arguments)
                    {
                        arg.Accept(this);
                    }
                });
            });
        }
    }

    public override void VisitGenericStatement(GenericStatementNode node)
    {
        AppendLine($"GenericStatement: {node.NodeType}");
        // The base method visits the node's Children, so a generic statement prints its children
        // one level down.
        WithIndent(() => base.VisitGenericStatement(node));
    }

    public override void VisitComment(CommentNode node)
    {
        var kind = node.IsBlock ? "BlockComment" : "LineComment";
        // Trim strips only outer whitespace. Line breaks inside a block comment stay in the text,
        // and the lines after them carry no indentation.
        AppendLine($"{kind}: {node.Text.Trim()}");
    }

    public override void VisitError(ErrorNode node)
    {
        AppendLine($"Error: {node.Message}");
        WithIndent(() =>
        {
            // The failing source text is printed one level below the error message.
            AppendLine($"Source: {node.SourceText}");
        });
    }
}
