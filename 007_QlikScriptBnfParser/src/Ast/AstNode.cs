using QlikScriptBnfParser.Lexer;

namespace QlikScriptBnfParser.Ast;

/// <summary>
/// Base class for all AST nodes.
/// </summary>
public abstract class AstNode
{
    /// <summary>
    /// The type of this AST node.
    /// </summary>
    public string NodeType { get; }

    /// <summary>
    /// The starting position of this node in the source code.
    /// </summary>
    public int StartPosition { get; init; }

    /// <summary>
    /// The ending position of this node in the source code.
    /// </summary>
    public int EndPosition { get; init; }

    /// <summary>
    /// The line number where this node appears in the source code.
    /// </summary>
    public int Line { get; init; }

    /// <summary>
    /// The column number where this node appears in the source code.
    /// </summary>
    public int Column { get; init; }

    /// <summary>
    /// Child nodes of this node.
    /// </summary>
    public List<AstNode> Children { get; } = new();

    /// <summary>
    /// Initializes a new instance of the AstNode class.
    /// </summary>
    /// <param name="nodeType">The type of this AST node.</param>
    protected AstNode(string nodeType)
    {
        // NodeType is fixed at construction and doubles as the ToString output for nodes that do
        // not override it.
        NodeType = nodeType;
    }

    /// <summary>
    /// Accepts a visitor for traversal by a specific visitor implementation.
    /// </summary>
    /// <param name="visitor">The visitor to accept.</param>
    public abstract void Accept(IAstVisitor visitor);

    /// <inheritdoc />
    public override string ToString() => NodeType;
}

/// <summary>
/// Represents the root script node.
/// </summary>
public class ScriptNode : AstNode
{
    /// <summary>
    /// Statements in the script.
    /// </summary>
    public List<StatementNode> Statements { get; } = new();

    /// <summary>
    /// Initializes a new instance of the ScriptNode class.
    /// </summary>
    public ScriptNode() : base("Script")
    {
    }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitScript(this);
}

/// <summary>
/// Represents a statement in the Qlik Script.
/// </summary>
public class StatementNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the StatementNode class.
    /// </summary>
    /// <param name="statementType">The type of the statement.</param>
    public StatementNode(string statementType) : base(statementType)
    {
    }

    /// <summary>
    /// BNF number if this statement matches a BNF definition.
    /// </summary>
    public int? BnfNumber { get; init; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitStatement(this);
}

/// <summary>
/// Represents an expression in the Qlik Script.
/// </summary>
public class ExpressionNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the ExpressionNode class.
    /// </summary>
    /// <param name="expressionType">The type of the expression.</param>
    public ExpressionNode(string expressionType) : base(expressionType)
    {
    }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitExpression(this);
}

/// <summary>
/// Represents a literal value in the Qlik Script.
/// </summary>
public class LiteralNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the LiteralNode class.
    /// </summary>
    /// <param name="literalType">The type of the literal.</param>
    /// <param name="value">The literal value.</param>
    public LiteralNode(string literalType, string value) : base(literalType)
    {
        // Value holds the text as given; no quote stripping or unescaping happens here.
        Value = value;
    }

    /// <summary>
    /// The literal value.
    /// </summary>
    public string Value { get; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitLiteral(this);

    /// <inheritdoc />
    public override string ToString() => $"{NodeType}({Value})";
}

/// <summary>
/// Represents an identifier in the Qlik Script.
/// </summary>
public class IdentifierNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the IdentifierNode class.
    /// </summary>
    /// <param name="name">The identifier name.</param>
    public IdentifierNode(string name) : base("Identifier")
    {
        Name = name;
    }

    /// <summary>
    /// The identifier name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Whether this identifier is a table name.
    /// </summary>
    public bool IsTableName { get; init; }

    /// <summary>
    /// Whether this identifier is a field name.
    /// </summary>
    public bool IsFieldName { get; init; }

    /// <summary>
    /// Whether this identifier is a variable name.
    /// </summary>
    public bool IsVariableName { get; init; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitIdentifier(this);

    /// <inheritdoc />
    public override string ToString() => $"Identifier({Name})";
}

/// <summary>
/// Represents a keyword in the Qlik Script.
/// </summary>
public class KeywordNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the KeywordNode class.
    /// </summary>
    /// <param name="keyword">The keyword value.</param>
    public KeywordNode(string keyword) : base("Keyword")
    {
        Keyword = keyword;
    }

    /// <summary>
    /// The keyword value.
    /// </summary>
    public string Keyword { get; }

    /// <summary>
    /// BNF number of this keyword definition.
    /// </summary>
    public int? BnfNumber { get; init; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitKeyword(this);

    /// <inheritdoc />
    public override string ToString() => $"Keyword({Keyword})";
}

/// <summary>
/// Represents a field reference ([field name]) in the Qlik Script.
/// </summary>
public class FieldReferenceNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the FieldReferenceNode class.
    /// </summary>
    /// <param name="fieldName">The field name text.</param>
    public FieldReferenceNode(string fieldName) : base("FieldReference")
    {
        // Any brackets around the name are expected to be removed before it is passed in, since
        // ToString adds them back.
        FieldName = fieldName;
    }

    /// <summary>
    /// The field name text (without brackets).
    /// </summary>
    public string FieldName { get; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitFieldReference(this);

    /// <inheritdoc />
    public override string ToString() => $"FieldReference([{FieldName}])";
}

/// <summary>
/// Represents a function call in the Qlik Script.
/// </summary>
public class FunctionCallNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the FunctionCallNode class.
    /// </summary>
    /// <param name="functionName">The function name.</param>
    public FunctionCallNode(string functionName) : base("FunctionCall")
    {
        // Arguments are typed as ExpressionNode only, so identifiers or literals must be wrapped
        // in one to be added.
        FunctionName = functionName;
    }

    /// <summary>
    /// The function name.
    /// </summary>
    public string FunctionName { get; }

    /// <summary>
    /// Arguments passed to the function.
    /// </summary>
    public List<ExpressionNode> Arguments { get; } = new();

    /// <summary>
    /// Whether this is an aggregation function.
    /// </summary>
    public bool IsAggregation { get; init; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitFunctionCall(this);

    /// <inheritdoc />
    public override string ToString() => $"FunctionCall({FunctionName})";
}

/// <summary>
/// Represents a binary operation in the Qlik Script.
/// </summary>
public class BinaryOperationNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the BinaryOperationNode class.
    /// </summary>
    /// <param name="op">The binary operator.</param>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    public BinaryOperationNode(string op, AstNode left, AstNode right) : base("BinaryOperation")
    {
        Operator = op;
        Left = left;
        // Both operands are required and cannot be reassigned after construction.
        Right = right;
    }

    /// <summary>
    /// The binary operator.
    /// </summary>
    public string Operator { get; }

    /// <summary>
    /// The left operand.
    /// </summary>
    public AstNode Left { get; }

    /// <summary>
    /// The right operand.
    /// </summary>
    public AstNode Right { get; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitBinaryOperation(this);

    /// <inheritdoc />
    public override string ToString() => $"BinaryOp({Operator})";
}

/// <summary>
/// Represents a unary operation in the Qlik Script.
/// </summary>
public class UnaryOperationNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the UnaryOperationNode class.
    /// </summary>
    /// <param name="op">The unary operator.</param>
    /// <param name="operand">The operand.</param>
    public UnaryOperationNode(string op, AstNode operand) : base("UnaryOperation")
    {
        Operator = op;
        Operand = operand;
    }

    /// <summary>
    /// The unary operator.
    /// </summary>
    public string Operator { get; }

    /// <summary>
    /// The operand.
    /// </summary>
    public AstNode Operand { get; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitUnaryOperation(this);

    /// <inheritdoc />
    public override string ToString() => $"UnaryOp({Operator})";
}

/// <summary>
/// Represents a dollar expansion ($(...)) in the Qlik Script.
/// </summary>
public class DollarExpansionNode : AstNode
{
    /// <summary>
    /// Initializes a new instance of the DollarExpansionNode class.
    /// </summary>
    /// <param name="content">The expansion content.</param>
    public DollarExpansionNode(string content) : base("DollarExpansion")
    {
        // Content is stored as given, and IsExpression and IsNumeric are set separately through
        // init, not derived from it.
        Content = content;
    }

    /// <summary>
    /// The expansion content.
    /// </summary>
    public string Content { get; }

    /// <summary>
    /// Whether this is a $(= expression) expansion.
    /// </summary>
    public bool IsExpression { get; init; }

    /// <summary>
    /// Whether this is a numeric variable name.
    /// </summary>
    public bool IsNumeric { get; init; }

    /// <inheritdoc />
    public override void Accept(IAstVisitor visitor) => visitor.VisitDollarExpansion(this);
    
}
