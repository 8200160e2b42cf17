/*
 * Declares one Visit method per AST node kind, forming the contract between nodes and visitors.
 * Nodes are handed a visitor through their Accept method. AstVisitorBase implements every member
 * with a default child walk, so a visitor can derive from it instead of implementing each method
 * here.
 */
namespace QlikScriptBnfParser.Ast;

/// <summary>
/// Interface for visiting AST nodes using the Visitor pattern.
/// </summary>
public interface IAstVisitor
{
    void VisitScript(ScriptNode node);
    void VisitStatement(StatementNode node);
    void VisitExpression(ExpressionNode node);
    void VisitLiteral(LiteralNode node);
    void VisitIdentifier(IdentifierNode node);
    void VisitKeyword(KeywordNode node);
    void VisitFieldReference(FieldReferenceNode node);
    void VisitFunctionCall(FunctionCallNode node);
    void VisitBinaryOperation(BinaryOperationNode node);
    void VisitUnaryOperation(UnaryOperationNode node);
    void VisitDollarExpansion(DollarExpansionNode node);
    void VisitLoadStatement(LoadStatementNode node);
    void VisitSqlStatement(SqlStatementNode node);
    void VisitVariableAssignment(VariableAssignmentNode node);
    void VisitIfStatement(IfStatementNode node);
    void VisitForStatement(ForStatementNode node);
    void VisitForEachStatement(ForEachStatementNode node);
    void VisitSubStatement(SubStatementNode node);
    void VisitCallStatement(CallStatementNode node);
    /// <summary>
    /// Covers statements without a dedicated node type. The base implementation visits their
    /// Children.
    /// </summary>
    void VisitGenericStatement(GenericStatementNode node);
    void VisitComment(CommentNode node);
    void VisitError(ErrorNode node);
}
