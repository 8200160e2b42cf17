/*
 * Supplies a default depth-first walk over the AST, so a visitor needs to override only the node
 * kinds it cares about. Container nodes pass each child to Accept in list order. Literals,
 * identifiers, keywords, field references, dollar expansions, SQL statements, comments and errors
 * do nothing by default. An override that still wants its children visited can call the base
 * method, as AstPrinter does for scripts, statements, expressions and generic statements.
 */
namespace QlikScriptBnfParser.Ast;

/// <summary>
/// Base visitor implementation that does nothing by default.
/// Derive from this class to implement only the methods you need.
/// </summary>
public abstract class AstVisitorBase : IAstVisitor
{
    /// <summary>
    /// Visits top-level statements in list order. An empty script visits nothing.
    /// </summary>
    public virtual void VisitScript(ScriptNode node)
    {
        foreach (var statement in node.Statements)
        {
            statement.Accept(this);
        }
    }

    public virtual void VisitStatement(StatementNode node)
    {
        foreach (var child in node.Children)
        {
            child.Accept(this);
        }
    }

    public virtual void VisitExpression(ExpressionNode node)
    {
        foreach (var child in node.Children)
        {
            child.Accept(this);
        }
    }

    public virtual void VisitLiteral(LiteralNode node) { }

    public virtual void VisitIdentifier(IdentifierNode node) { }

    public virtual void VisitKeyword(KeywordNode node) { }

    public virtual void VisitFieldReference(FieldReferenceNode node) { }

    public virtual void VisitFunctionCall(FunctionCallNode node)
    {
        foreach (var arg in node.Arguments)
        {
            arg.Accept(this);
        }
    }

    /// <summary>
    /// The left operand is visited before the right, which fixes the order in which derived
    /// visitors see operands.
    /// </summary>
    public virtual void VisitBinaryOperation(BinaryOperationNode node)
    {
        node.Left.Accept(this);
        node.Right.Accept(this);
    }

    public virtual void VisitUnaryOperation(UnaryOperationNode node)
    {
        node.Operand.Accept(this);
    }

    public virtual void VisitDollarExpansion(DollarExpansionNode node) { }

    /// <summary>
    /// Visit order is fields, source, where clause, group-by items, then order-by items. TableName
    /// is not visited.
    /// </summary>
    public virtual void VisitLoadStatement(LoadStatementNode node)
    {
        foreach (var field in node.Fields)
        {
            field.Accept(this);
        }

        // A missing source or where clause is skipped by the null-conditional call.
        node.Source?.Accept(this);
        node.WhereClause?.Accept(this);

        foreach (var g in node.GroupBy)
        {
            g.Accept(this);
        }

        foreach (var o in node.OrderBy)
        {
            o.Accept(this);
        }
    }

    public virtual void VisitSqlStatement(SqlStatementNode node) { }

    public virtual void VisitVariableAssignment(VariableAssignmentNode node)
    {
        node.Value?.Accept(this);
    }

    public virtual void VisitIfStatement(IfStatementNode node)
    {
        node.Condition?.Accept(this);
        foreach (var stmt in node.ThenStatements)
        {
            stmt.Accept(this);
        }

        // Each else-if condition is visited just before its own statements, so conditions and
        // branches interleave in source order.
        foreach (var (cond, stmts) in node.ElseIfClauses)
        {
            cond.Accept(this);
            foreach (var stmt in stmts)
            {
                stmt.Accept(this);
            }
        }

        foreach (var stmt in node.ElseStatements)
        {
            stmt.Accept(this);
        }
    }

    /// <summary>
    /// Start, end and step values are visited before the body. Any of the three that is null is
    /// skipped.
    /// </summary>
    public virtual void VisitForStatement(ForStatementNode node)
    {
        node.StartValue?.Accept(this);
        node.EndValue?.Accept(this);
        node.StepValue?.Accept(this);
        foreach (var stmt in node.Statements)
        {
            stmt.Accept(this);
        }
    }

    public virtual void VisitForEachStatement(ForEachStatementNode node)
    {
        node.Collection?.Accept(this);
        foreach (var stmt in node.Statements)
        {
            stmt.Accept(this);
        }
    }

    public virtual void VisitSubStatement(SubStatementNode node)
    {
        foreach (var stmt in node.Statements)
        {
            stmt.Accept(this);
        }
    }

    public virtual void VisitCallStatement(CallStatementNode node)
    {
        foreach (var arg in node.Arguments)
        {
            arg.Accept(this);
        }
    }

    public virtual void VisitGenericStatement(GenericStatementNode node)
    {
        foreach (var child in node.Children)
        {
            child.Accept(this);
        }
    }

    public virtual void VisitComment(CommentNode node) { }

    public virtual void VisitError(ErrorNode node) { }
}
