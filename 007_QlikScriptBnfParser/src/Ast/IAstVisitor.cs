/*
 * Declares the concrete statement-level AST node types (load, SQL, LET/SET, IF, FOR, FOR EACH,
 * SUB, CALL and a generic fallback) plus comment and error nodes. Each class fixes its NodeType
 * string through the base constructor and overrides Accept to call the one visitor method for its
 * own type, so a visitor receives a typed node without casting. Nested bodies are held as
 * List<StatementNode>, which lets control-flow and sub nodes contain further statements.
 */
using QlikScriptBnfParser.Lexer;
using System.Text.Json.Serialization;

namespace QlikScriptBnfParser.Ast;

// Main load statements
public class LoadStatementNode : StatementNode
{
    /// <summary>
    /// Prefixes are kept as raw strings, while fields, GROUP BY and ORDER BY entries are nodes of
    /// any kind.
    /// </summary>
    public List<string> Prefixes { get; } = new();
    public List<AstNode> Fields { get; } = new();
    public List<AstNode> GroupBy { get; } = new();
    public List<AstNode> OrderBy { get; } = new();

    public LoadStatementNode() : base("LoadStatement") { }

    /// <summary>
    /// The name of the resulting table.
    /// </summary>
    public IdentifierNode? TableNameNode { get; set; }
    /// <summary>
    /// Reading returns the wrapped node's Name, or null when no node is set. Writing builds a new
    /// IdentifierNode flagged IsTableName, replacing any earlier node along with its position
    /// values, which start at 0. Writing null clears it. For example, setting "Orders" makes
    /// TableNameNode print as Identifier(Orders).
    /// </summary>
    public string? TableName
    {
        get => TableNameNode?.Name;
        set => TableNameNode = value != null ? new(value) { IsTableName = true } : null;
    }

    /// <summary>
    /// The source (resident table or file path) from which the data is loaded.
    /// </summary>
    public AstNode? Source { get; set; }

    /// <summary>
    /// Optional WHERE clause for filtering loaded data.
    /// </summary>
    public ExpressionNode? WhereClause { get; set; }

    public override void Accept(IAstVisitor visitor) => visitor.VisitLoadStatement(this);
}

public class SqlStatementNode : StatementNode
{
    public string SqlText { get; set; } = string.Empty;

    public SqlStatementNode() : base("SqlStatement") { }

    /// <summary>
    /// The name of the resulting virtual table.
    /// </summary>
    public IdentifierNode? TableNameNode { get; set; }
    /// <summary>
    /// Same wrapper as on load statements: the string view and TableNameNode stay in step because
    /// both read and write the same node.
    /// </summary>
    public string? TableName
    {
        get => TableNameNode?.Name;
        set => TableNameNode = value != null ? new(value) { IsTableName = true } : null;
    }

    public override void Accept(IAstVisitor visitor) => visitor.VisitSqlStatement(this);
}

// Variable statements
public class VariableAssignmentNode : StatementNode
{
    public string VariableName { get; set; } = string.Empty;

    /// <summary>
    /// The flag picks the node type, so NodeType reads LetStatement when isLet is true and
    /// SetStatement otherwise; IsLet keeps the same choice for visitors.
    /// </summary>
    public VariableAssignmentNode(bool isLet) : base(isLet ? "LetStatement" : "SetStatement")
    {
        IsLet = isLet;
    }

    public bool IsLet { get; }
    /// <summary>
    /// Null until assigned, and typed as AstNode, so it can hold any node kind, not only
    /// expressions.
    /// </summary>
    public AstNode? Value { get; set; }

    public override void Accept(IAstVisitor visitor) => visitor.VisitVariableAssignment(this);
}

// Control flow statements
public class IfStatementNode : StatementNode
{
    public IfStatementNode() : base("IfStatement") { }

    /// <summary>
    /// Condition stays null until assigned; the THEN, ELSEIF and ELSE lists start empty and can
    /// only be filled, not replaced.
    /// </summary>
    public ExpressionNode? Condition { get; set; }
    public List<StatementNode> ThenStatements { get; } = new();
    /// <summary>
    /// Each ELSEIF keeps its condition paired with its own body, in list order.
    /// </summary>
    public List<(ExpressionNode Condition, List<StatementNode> Statements)> ElseIfClauses { get; } = new();
    public List<StatementNode> ElseStatements { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitIfStatement(this);
}

public class ForStatementNode : StatementNode
{
    public ForStatementNode() : base("ForStatement") { }

    /// <summary>
    /// The loop variable, bounds and step are nullable and default to null.
    /// </summary>
    public string? VariableName { get; set; }
    public ExpressionNode? StartValue { get; set; }
    public ExpressionNode? EndValue { get; set; }
    public ExpressionNode? StepValue { get; set; }
    public List<StatementNode> Statements { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitForStatement(this);
}

public class ForEachStatementNode : StatementNode
{
    public ForEachStatementNode() : base("ForEachStatement") { }

    public string? VariableName { get; set; }
    public AstNode? Collection { get; set; }
    public List<StatementNode> Statements { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitForEachStatement(this);
}

// Sub statements
public class SubStatementNode : StatementNode
{
    public SubStatementNode() : base("SubStatement") { }

    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Parameters are held as plain names, whereas CALL arguments are nodes.
    /// </summary>
    public List<string> Parameters { get; } = new();
    public List<StatementNode> Statements { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitSubStatement(this);
}

public class CallStatementNode : StatementNode
{
    public CallStatementNode() : base("CallStatement") { }

    public string SubroutineName { get; set; } = string.Empty;
    public List<AstNode> Arguments { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitCallStatement(this);
}

// Generic statement for unimplemented ones
public class GenericStatementNode : StatementNode
{
    /// <summary>
    /// The caller-supplied type becomes NodeType, and the statement's raw tokens are kept in Tokens
    /// instead of a structured form.
    /// </summary>
    public GenericStatementNode(string statementType) : base(statementType) { }

    public List<Token> Tokens { get; } = new();

    public override void Accept(IAstVisitor visitor) => visitor.VisitGenericStatement(this);
}

// Comment node (statement-level)
public class CommentNode : AstNode
{
    /// <summary>
    /// Derives from AstNode rather than StatementNode, so a comment cannot be added to any of the
    /// List&lt;StatementNode&gt; bodies above.
    /// </summary>
    public CommentNode(string text, bool isBlock) : base("Comment")
    {
        Text = text;
        IsBlock = isBlock;
    }

    public string Text { get; }
    public bool IsBlock { get; }

    public override void Accept(IAstVisitor visitor) => visitor.VisitComment(this);
}

// Error node for malformed syntax
public class ErrorNode : AstNode
{
    /// <summary>
    /// Also outside the statement hierarchy; keeps a message together with the source text it was
    /// built from.
    /// </summary>
    public ErrorNode(string message, string sourceText) : base("Error")
    {
        Message = message;
        SourceText = sourceText;
    }

    public string Message { get; }
    public string SourceText { get; }

    public override void Accept(IAstVisitor visitor) => visitor.VisitError(this);
}
