/*
 * Converts a parsed script syntax tree into a tree of display nodes, each with a label, a
 * node-type tag, a CSS class, a source position and an initial expanded state. Build resets the
 * builder and starts the visitor walk over the tree. Each Visit method then either adds a leaf
 * under the node currently on top of the stack, or pushes a container node, visits its children
 * and pops it again. Most of those containers are grouping nodes such as Fields, WHERE or Body
 * that have no matching syntax node of their own. The stack and root field are shared by every
 * Visit method, so each push must be matched by exactly one pop.
 */
using QlikScriptBnfParser.Ast;
using Ixlalix.Shared.Models.ScriptLog;
using Ixlalix.UI.Service.ScriptLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.UI.Service.ScriptLog
{
    /// <summary>
    /// Visitor that builds the display tree. It keeps per-call state in its fields, so one instance
    /// should run only one Build at a time.
    /// </summary>
    public class AstTreeBuilder : IAstVisitor
    {
        /// <summary>
        /// Set by the first node added while the stack is empty. Build returns it as the result.
        /// </summary>
        private TreeNode? _rootNode;
        /// <summary>
        /// Path from the root to the container that is currently open. Its Count equals the depth
        /// at which the next created node will sit.
        /// </summary>
        private readonly Stack<TreeNode> _nodeStack = new Stack<TreeNode>();

        public AstTreeBuilder()
        {
        }

        /// <summary>
        /// Clearing the stack and root first lets the same instance be reused. Without this, a
        /// stack left unbalanced by an earlier walk would attach new nodes under old ones. If the
        /// walk never set a root, a placeholder node is returned instead of null.
        /// </summary>
        public TreeNode Build(AstNode ast)
        {
            _nodeStack.Clear();
            _rootNode = null;
            
            ast.Accept(this);
            
            return _rootNode ?? new TreeNode { Text = "空脚本" };
        }

        /// <summary>
        /// Line and Column are copied from the given syntax node. Grouping nodes such as Left,
        /// Fields or Body pass their owner's syntax node, so they report the owner's position.
        /// IsExpanded is read from the stack depth at creation time, which is before the node is
        /// pushed. The root is made at depth 0 and its children at depth 1, so both are expanded.
        /// Grandchildren are made at depth 2 and start collapsed.
        /// </summary>
        private TreeNode CreateNode(string text, string nodeType, string cssClass, AstNode astNode, string? value = null)
        {
            return new TreeNode
            {
                Text = text,
                NodeType = nodeType,
                Value = value,
                CssClass = cssClass,
                Line = astNode.Line,
                Column = astNode.Column,
                IsExpanded = _nodeStack.Count < 2 // 只展开第一和第二层
            };
        }

        /// <summary>
        /// With an open container, the node becomes its last child, so children keep their visit
        /// order. With an empty stack, the node becomes the root. A second top-level node would
        /// replace the first, and a leaf-only tree such as a single literal ends up as a one-node
        /// root.
        /// </summary>
        private void AddChildToCurrentNode(TreeNode node)
        {
            if (_nodeStack.Count > 0)
            {
                _nodeStack.Peek().Children.Add(node);
            }
            else
            {
                _rootNode = node;
            }
        }

        /// <summary>
        /// Attaches the node first and then makes it the parent of everything visited until the
        /// matching PopNode.
        /// </summary>
        private void PushNode(TreeNode node)
        {
            AddChildToCurrentNode(node);
            _nodeStack.Push(node);
        }

        /// <summary>
        /// An extra pop on an empty stack is ignored rather than throwing.
        /// </summary>
        private void PopNode()
        {
            if (_nodeStack.Count > 0)
            {
                _nodeStack.Pop();
            }
        }

        public void VisitScript(ScriptNode node)
        {
            // The label carries the statement count, e.g. three statements give "Script (3
            // statements)". Each statement is visited in order beneath it.
            var scriptNode = CreateNode($"Script ({node.Statements.Count} statements)", 
                "Script", 
                "tree-node-script", 
                node);
            
            PushNode(scriptNode);

            foreach (var statement in node.Statements)
            {
                statement.Accept(this);
            }

            PopNode();
        }

        public void VisitStatement(StatementNode node)
        {
            // Uses the syntax node's own NodeType string as the label. Its children are visited in
            // order underneath it.
            var stmtNode = CreateNode(node.NodeType, 
                "Statement", 
                "tree-node-statement", 
                node);
            
            PushNode(stmtNode);

            foreach (var child in node.Children)
            {
                child.Accept(this);
            }

            PopNode();
        }

        public void VisitExpression(ExpressionNode node)
        {
            // Container labelled with the syntax node's NodeType. Its children become nested nodes
            // in the same order.
            var exprNode = CreateNode($"Expression: {node.NodeType}", 
                "Expression", 
                "tree-node-expression", 
                node);
            
            PushNode(exprNode);

            foreach (var child in node.Children)
            {
                child.Accept(this);
            }

            PopNode();
        }

        public void VisitLiteral(LiteralNode node)
        {
            // Values longer than 50 characters are cut for the label. An 80-character value shows
            // its first 50 characters plus "...", 53 in total. The full text is still stored in
            // Value.
            var displayValue = node.Value.Length > 50 ? node.Value.Substring(0, 50) + "..." : node.Value;
            var literalNode = CreateNode($"{node.NodeType}: {displayValue}", 
                "Literal", 
                "tree-node-literal", 
                node,
                node.Value);
            
            AddChildToCurrentNode(literalNode);
        }

        public void VisitIdentifier(IdentifierNode node)
        {
            // The flags are tested in order: table, then field, then variable. A node flagged as
            // both table and field is shown as Table with the table CSS class. When no flag is
            // set, it falls back to the plain Identifier label and class.
            var identType = node.IsTableName ? "Table" : 
                           node.IsFieldName ? "Field" : 
                           node.IsVariableName ? "Variable" : "Identifier";
            
            var identNode = CreateNode($"{identType}: {node.Name}", 
                "Identifier", 
                node.IsTableName ? "tree-node-table" : 
                node.IsFieldName ? "tree-node-field" : 
                node.IsVariableName ? "tree-node-variable" : "tree-node-identifier", 
                node,
                node.Name);
            
            AddChildToCurrentNode(identNode);
        }

        public void VisitKeyword(KeywordNode node)
        {
            // Leaf node. The keyword text is used both in the label and as the stored value.
            var keywordNode = CreateNode($"Keyword: {node.Keyword}", 
                "Keyword", 
                "tree-node-keyword", 
                node,
                node.Keyword);
            
            AddChildToCurrentNode(keywordNode);
        }

        public void VisitFieldReference(FieldReferenceNode node)
        {
            // Leaf node whose label always shows "table: N/A". Only FieldName is read from the
            // syntax node.
            var fieldNode = CreateNode($"Field: {node.FieldName} (table: N/A)", 
                "FieldReference", 
                "tree-node-field", 
                node,
                node.FieldName);
            
            AddChildToCurrentNode(fieldNode);
        }

        public void VisitFunctionCall(FunctionCallNode node)
        {
            // Aggregation calls get a suffix, e.g. an aggregating function named Sum is labelled
            // "Function: Sum [Aggregation]". The arguments are then nested under the call node in
            // order.
            var aggregationText = node.IsAggregation ? " [Aggregation]" : string.Empty;
            var funcNode = CreateNode($"Function: {node.FunctionName}{aggregationText}", 
                "FunctionCall", 
                "tree-node-function", 
                node,
                node.FunctionName);
            
            PushNode(funcNode);

            foreach (var arg in node.Arguments)
            {
                arg.Accept(this);
            }

            PopNode();
        }

        public void VisitBinaryOperation(BinaryOperationNode node)
        {
            // The operator node holds two fixed wrapper nodes, Left and Right, each containing its
            // operand's subtree. The closing PopNode after the Right pop removes the operator node
            // itself.
            var opNode = CreateNode($"BinaryOp: {node.Operator}", 
                "BinaryOperation", 
                "tree-node-operator", 
                node,
                node.Operator);
            
            PushNode(opNode);

            var leftNode = CreateNode("Left", "Operand", "tree-node-operand", node);
            PushNode(leftNode);
            node.Left.Accept(this);
            PopNode();

            var rightNode = CreateNode("Right", "Operand", "tree-node-operand", node);
            PushNode(rightNode);
            node.Right.Accept(this);
            PopNode();

            PopNode();
        }

        public void VisitUnaryOperation(UnaryOperationNode node)
        {
            // No wrapper is added here: the single operand's subtree sits directly under the
            // operator node.
            var opNode = CreateNode($"UnaryOp: {node.Operator}", 
                "UnaryOperation", 
                "tree-node-operator", 
                node,
                node.Operator);
            
            PushNode(opNode);
            node.Operand.Accept(this);
            PopNode();
        }

        public void VisitDollarExpansion(DollarExpansionNode node)
        {
            // IsExpression takes precedence over IsNumeric. With neither flag set, the expansion
            // is labelled as Variable.
            var exprType = node.IsExpression ? "Expression" : 
                          node.IsNumeric ? "Numeric" : "Variable";
            
            var dollarNode = CreateNode($"Dollar({exprType}): {node.Content}", 
                "DollarExpansion", 
                "tree-node-dollar", 
                node,
                node.Content);
            
            AddChildToCurrentNode(dollarNode);
        }

        public void VisitLoadStatement(LoadStatementNode node)
        {
            // Prefixes are joined with spaces and keep a trailing space. For example, table
            // "Orders" with prefix "NoConcatenate" gives "Orders: NoConcatenate LOAD ...".
            var prefixes = node.Prefixes.Count > 0 ? string.Join(" ", node.Prefixes) + " " : string.Empty;
            var tableName = node.TableNameNode != null ? node.TableNameNode.Name + ": " : string.Empty;
            
            var loadNode = CreateNode($"{tableName}{prefixes}LOAD ...", 
                "LoadStatement", 
                "tree-node-load", 
                node);
            
            PushNode(loadNode);

            // Children appear in a fixed order: table-name identifier, Fields, Source, WHERE,
            // GROUP BY, ORDER BY. Each section is skipped when it is null or empty.
            if (node.TableNameNode != null)
            {
                node.TableNameNode.Accept(this);
            }

            if (node.Fields.Count > 0)
            {
                var fieldsNode = CreateNode($"Fields ({node.Fields.Count})", 
                    "Fields", 
                    "tree-node-fields", 
                    node);
                
                PushNode(fieldsNode);
                foreach (var field in node.Fields)
                {
                    field.Accept(this);
                }
                PopNode();
            }

            if (node.Source != null)
            {
                var sourceNode = CreateNode($"Source", 
                    "Source", 
                    "tree-node-source", 
                    node);
                
                PushNode(sourceNode);
                node.Source.Accept(this);
                PopNode();
            }

            if (node.WhereClause != null)
            {
                var whereNode = CreateNode($"WHERE", 
                    "WhereClause", 
                    "tree-node-where", 
                    node);
                
                PushNode(whereNode);
                node.WhereClause.Accept(this);
                PopNode();
            }

            if (node.GroupBy.Count > 0)
            {
                var groupNode = CreateNode("GROUP BY", 
                    "GroupBy", 
                    "tree-node-groupby", 
                    node);
                
                PushNode(groupNode);
                foreach (var group in node.GroupBy)
                {
                    group.Accept(this);
                }
                PopNode();
            }

            if (node.OrderBy.Count > 0)
            {
                var orderNode = CreateNode("ORDER BY", 
                    "OrderBy", 
                    "tree-node-orderby", 
                    node);
                
                PushNode(orderNode);
                foreach (var order in node.OrderBy)
                {
                    order.Accept(this);
                }
                PopNode();
            }

            // Closes the LOAD node itself. Each inner section already popped its own wrapper.
            PopNode();
        }

        public void VisitSqlStatement(SqlStatementNode node)
        {
            var tableName = node.TableNameNode != null ? node.TableNameNode.Name + ": " : string.Empty;
            // The label shows at most 50 characters of SQL, while Value keeps the full statement.
            // The table-name identifier is the node's only possible child.
            var displaySql = node.SqlText.Length > 50 ? node.SqlText.Substring(0, 50) + "..." : node.SqlText;
            
            var sqlNode = CreateNode($"{tableName}SQL: {displaySql}", 
                "SqlStatement", 
                "tree-node-sql", 
                node,
                node.SqlText);
            
            PushNode(sqlNode);

            if (node.TableNameNode != null)
            {
                node.TableNameNode.Accept(this);
            }

            PopNode();
        }

        public void VisitVariableAssignment(VariableAssignmentNode node)
        {
            // IsLet true gives LET, anything else gives SET. When Value is null the assignment
            // node has no children.
            var assignmentType = node.IsLet ? "LET" : "SET";
            var assignNode = CreateNode($"{assignmentType} {node.VariableName}", 
                "VariableAssignment", 
                "tree-node-variable", 
                node,
                node.VariableName);
            
            PushNode(assignNode);

            if (node.Value != null)
            {
                node.Value.Accept(this);
            }

            PopNode();
        }

        public void VisitIfStatement(IfStatementNode node)
        {
            // Built as a container with optional Condition and THEN groups, one ELSEIF node per
            // clause and an optional ELSE group.
            var ifNode = CreateNode($"IF Statement", 
                "IfStatement", 
                "tree-node-for", 
                node);
            
            PushNode(ifNode);

            if (node.Condition != null)
            {
                var conditionNode = CreateNode($"Condition", 
                    "Condition", 
                    "tree-node-condition", 
                    node);
                
                PushNode(conditionNode);
                node.Condition.Accept(this);
                PopNode();
            }

            if (node.ThenStatements.Count > 0)
            {
                var thenNode = CreateNode($"THEN ({node.ThenStatements.Count} statements)", 
                    "ThenClause", 
                    "tree-node-then", 
                    node);
                
                PushNode(thenNode);
                foreach (var stmt in node.ThenStatements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            // Each ELSEIF clause is a condition and statement-list pair. The condition subtree and
            // that clause's statements are placed directly under one ELSEIF node, without a
            // separate Condition wrapper.
            foreach (var (condition, statements) in node.ElseIfClauses)
            {
                var elseIfNode = CreateNode($"ELSEIF", 
                    "ElseIfClause", 
                    "tree-node-elseif", 
                    node);
                
                PushNode(elseIfNode);
                condition.Accept(this);
                foreach (var stmt in statements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            if (node.ElseStatements.Count > 0)
            {
                var elseNode = CreateNode($"ELSE ({node.ElseStatements.Count} statements)", 
                    "ElseClause", 
                    "tree-node-else", 
                    node);
                
                PushNode(elseNode);
                foreach (var stmt in node.ElseStatements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            PopNode();
        }

        public void VisitForStatement(ForStatementNode node)
        {
            // Start, End and Step each get their own wrapper only when present, followed by the
            // body. The node's label carries only the loop variable's name.
            var forNode = CreateNode($"FOR {node.VariableName}", 
                "ForStatement", 
                "tree-node-for", 
                node);
            
            PushNode(forNode);

            if (node.StartValue != null)
            {
                var startNode = CreateNode($"Start", 
                    "Start", 
                    "tree-node-start", 
                    node);
                
                PushNode(startNode);
                node.StartValue.Accept(this);
                PopNode();
            }

            if (node.EndValue != null)
            {
                var endNode = CreateNode($"End", 
                    "End", 
                    "tree-node-start", 
                    node);
                
                PushNode(endNode);
                node.EndValue.Accept(this);
                PopNode();
            }

            if (node.StepValue != null)
            {
                var stepNode = CreateNode($"Step", 
                    "Step", 
                    "tree-node-start", 
                    node);
                
                PushNode(stepNode);
                node.StepValue.Accept(this);
                PopNode();
            }

            if (node.Statements.Count > 0)
            {
                var bodyNode = CreateNode($"Body ({node.Statements.Count} statements)", 
                    "ForBody", 
                    "tree-node-body", 
                    node);
                
                PushNode(bodyNode);
                foreach (var stmt in node.Statements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            PopNode();
        }

        public void VisitForEachStatement(ForEachStatementNode node)
        {
            // The collection goes under a Collection wrapper when it is non-null, and the
            // statements go under a Body wrapper when there is at least one.
            var foreachNode = CreateNode($"FOR EACH {node.VariableName}", 
                "ForEachStatement", 
                "tree-node-for", 
                node);
            
            PushNode(foreachNode);

            if (node.Collection != null)
            {
                var collectionNode = CreateNode($"Collection", 
                    "Collection", 
                    "tree-node-collection", 
                    node);
                
                PushNode(collectionNode);
                node.Collection.Accept(this);
                PopNode();
            }

            if (node.Statements.Count > 0)
            {
                var bodyNode = CreateNode($"Body ({node.Statements.Count} statements)", 
                    "ForBody", 
                    "tree-node-body", 
                    node);
                
                PushNode(bodyNode);
                foreach (var stmt in node.Statements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            PopNode();
        }

        public void VisitSubStatement(SubStatementNode node)
        {
            // Parameters are joined with ", " inside parentheses. For example, sub Init with
            // parameters a and b is labelled "SUB Init(a, b)". With no parameters the label has no
            // parentheses.
            var paramsText = node.Parameters.Count > 0 ? "(" + string.Join(", ", node.Parameters) + ")" : "";
            var subNode = CreateNode($"SUB {node.Name}{paramsText}", 
                "SubStatement", 
                "tree-node-sub", 
                node);
            
            PushNode(subNode);

            if (node.Statements.Count > 0)
            {
                var bodyNode = CreateNode($"Body ({node.Statements.Count} statements)", 
                    "ForBody", 
                    "tree-node-body", 
                    node);
                
                PushNode(bodyNode);
                foreach (var stmt in node.Statements)
                {
                    stmt.Accept(this);
                }
                PopNode();
            }

            PopNode();
        }

        public void VisitCallStatement(CallStatementNode node)
        {
            // The arguments are grouped under an Arguments node labelled with their count, which
            // is omitted when there are none.
            var callNode = CreateNode($"CALL {node.SubroutineName}", 
                "CallStatement", 
                "tree-node-call", 
                node);
            
            PushNode(callNode);

            if (node.Arguments.Count > 0)
            {
                var argsNode = CreateNode($"Arguments ({node.Arguments.Count})", 
                    "Arguments", 
                    "tree-node-args", 
                    node);
                
                PushNode(argsNode);
                foreach (var arg in node.Arguments)
                {
                    arg.Accept(this);
                }
                PopNode();
            }

            PopNode();
        }

        public void VisitGenericStatement(GenericStatementNode node)
        {
            // Same shape as VisitStatement, but tagged GenericStatement with its own CSS class.
            var genNode = CreateNode(node.NodeType, 
                "GenericStatement", 
                "tree-node-generic", 
                node);
            
            PushNode(genNode);

            foreach (var child in node.Children)
            {
                child.Accept(this);
            }

            PopNode();
        }

        public void VisitComment(CommentNode node)
        {
            // The label distinguishes block comments and shows at most 50 characters. The full
            // comment text is kept in Value.
            var commentType = node.IsBlock ? "Block Comment" : "Comment";
            var displayText = node.Text.Length > 50 ? node.Text.Substring(0, 50) + "..." : node.Text;
            
            var commentNode = CreateNode($"{commentType}: {displayText}", 
                "Comment", 
                "tree-node-comment", 
                node,
                node.Text);
            
            AddChildToCurrentNode(commentNode);
        }

        public void VisitError(ErrorNode node)
        {
            // Leaf node. The error message is shown in full in the label and also stored as the
            // value.
            var errorNode = CreateNode($"Error: {node.Message}", 
                "Error", 
                "tree-node-error", 
                node,
                node.Message);
            
            AddChildToCurrentNode(errorNode);
        }
    }
}
