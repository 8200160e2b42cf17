/*
 * Converts ANTLR parse-tree contexts produced by QlikParser into AST nodes through overloaded
 * ToAst extension methods. The ExpressionContext overload tests the runtime context type and hands
 * off to a specific overload, and each overload recurses into its child contexts, so a whole
 * expression is rebuilt bottom-up into nested AST objects. Every overload passes considerPosition
 * on to ToPosition for the node it builds and stores the given parent on it, while most recursive
 * child calls leave parent at its default of null. Function calls are split into basic, SSE,
 * set-expression, aggr and keyword forms, and their arguments are named through ListParameterNames
 * or ParserExtensions helpers before RenameExpr is applied.
 */
using Antlr4.Runtime.Tree;
using System.Collections.Generic;
using System.Linq;


namespace Dorretor.AST
{
    /// <summary>Contains functions that can convert implementations of ExpressionContext to Expression</summary>
    /// <group>Expressions</group>
    public static class ToASTExpressionExtensions
    {
        /// <summary>Maps an implementation of ExpressionContext to Expression</summary>
        /// <group>Expressions</group>
        public static Expression ToAst(this QlikParser.ExpressionContext node, bool considerPosition = true, Node parent = null)
        {
            // The type tests run in this order and the first match returns, so each expression
            // alternative reaches exactly one specific overload; a new alternative needs its own
            // line here or it falls through to the null result.
            if (node is QlikParser.LiteralExprContext literalExprContext) return literalExprContext.ToAst(considerPosition, parent);
            // A name expression produces no wrapper node: the Name built from the inner name
            // context is returned directly, with the caller's parent.
            if (node is QlikParser.NameExprContext nameExprContext) return nameExprContext.name().ToAst(considerPosition, parent);
            if (node is QlikParser.CallExprContext callExprContext) return callExprContext.ToAst(considerPosition, parent);
            // A dollar-sign expression is likewise unwrapped, and the DollarSignExpansion becomes
            // the expression itself.
            if (node is QlikParser.DollarExprContext dollarExprContext) return dollarExprContext.dollarSignExpansion().ToAst(considerPosition, parent);
            // Parentheses yield no node of their own; the inner expression is returned with the
            // same parent, so grouping survives only as tree shape, e.g. (a+b)*c gives a
            // BinaryNumericExpression whose left side is the a+b node.
            if (node is QlikParser.ParenExprContext parenExprContext) return parenExprContext.expression().ToAst(considerPosition, parent);
            if (node is QlikParser.BitNotExprContext bitNotExprContext) return bitNotExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.NotExprContext notExprContext) return notExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.UnaryNumericExprContext unaryNumericExprContext) return unaryNumericExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.BinaryBitExprContext binaryBitExprContext) return binaryBitExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.LogicalExprContext logicalExprContext) return logicalExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.MultDivExprContext multDivExprContext) return multDivExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.AddSubExprContext addSubExprContext) return addSubExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.RelationalExprContext relationalExprContext) return relationalExprContext.ToAst(considerPosition, parent);
            if (node is QlikParser.StringExprContext stringExprContext) return stringExprContext.ToAst(considerPosition, parent);
            // Any context type not tested above makes this method return null, and callers such as
            // the binary overloads then store that null as an operand.
            if (node is QlikParser.OuterSetExprContext outerSetExprContext) return outerSetExprContext.ToAst(considerPosition, parent);

            // If nothing found: 
            return null;
        }

        /// <summary>Maps QlikParser.LiteralExprContext to LiteralExpression</summary>
        /// <group>Expressions</group>
        public static Expression ToAst(this QlikParser.LiteralExprContext node, bool considerPosition = true, Node parent = null)
        {
            // The literal is classified by which token is present: INTEGER is checked first, then
            // REAL, and anything else is treated as a string literal.
            if (node.literal().INTEGER() != null)
            {
                // The integer text is parsed with long.Parse, so a literal beyond the long range,
                // such as 9223372036854775808, throws OverflowException here instead of producing
                // a node.
                return new IntLiteral(
                    value: long.Parse(node.literal().INTEGER().GetText()),
                    specifiedPosition: node.ToPosition(considerPosition),
                    parent: parent,
                    context: node);
            }
            if (node.literal().REAL() != null)
            {
                // A real literal keeps its source text unparsed, so no numeric conversion or
                // rounding happens at this stage.
                return new RealLiteral(
                    valueText: node.literal().REAL().GetText(),
                    specifiedPosition: node.ToPosition(considerPosition),
                    parent: parent,
                    context: node);
            }
            // The caller's parent is passed on, so the StringLiteral takes the place of the
            // literal expression node directly.
            return node.literal().@string().ToAst(considerPosition, parent);
        }

        /// <summary>Maps QlikParser.StringContext to StringLiteral</summary>
        /// <group>Expressions</group>
        public static StringLiteral ToAst(this QlikParser.StringContext node, bool considerPosition = true, Node parent = null)
        {
            // Text is the full source text with every leading and trailing single quote trimmed,
            // e.g. 'abc' becomes abc and 'it''s' becomes it''s, keeping the doubled inner quotes.
            // Embedded dollar-sign expansions are also converted into a separate list with null
            // parents, while their text stays inside the string.
            return new StringLiteral(
                text: node.GetText().Trim('\''),
                expressions: node.dollarSignExpansion().Select(container => container.ToAst(considerPosition)).ToList(),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.NameContext to Name</summary>
        /// <group>Expressions</group>
        public static Name ToAst(this QlikParser.NameContext node, bool considerPosition = true, Node parent = null)
        {
            // Each labelled id token in _ids becomes a QlikId in source order, so a dotted or
            // multi-part name keeps its parts as a list; the ids get no parent.
            return new Name(
                ids: node._ids.Select(container => container.ToAst(considerPosition)).ToList(),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.IdContext to QlikId</summary>
        /// <group>Expressions</group>
        public static QlikId ToAst(this QlikParser.IdContext node, bool considerPosition = true, Node parent = null)
        {
            // The raw name comes from the basicId child when present, otherwise from the TEXT
            // token.
            string name = node.basicId() != null ? node.basicId().GetText() : node.TEXT().GetText();

            // Only the delimiter style named by the first character is stripped, and Trim removes
            // every matching character at both ends, e.g. [Sales Amount] becomes Sales Amount and
            // [[x]] becomes x; a plain identifier is kept as written.
            if (name[0] == '[')
            {
                name = name.Trim('[', ']');
            }
            else if (name[0] == '`')
            {
                name = name.Trim('`');
            }
            else if (name[0] == '"')
            {
                name = name.Trim('"');
            }
            return new QlikId(
                id: name,
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }
        /// <summary>Maps QlikParser.CallExprContext to Expression</summary>
        /// <group>Expressions</group>
        public static QlikFunction ToAst(this QlikParser.CallExprContext node, bool considerPosition = true, Node parent = null)
        {
            // The function kinds are tried in a fixed order: basic, SSE, set-expression and aggr,
            // with keyword functions as the final fallback when none of the others matched.
            if (node.function().basicFunction() != null)
            {
                return node.function().basicFunction().ToAst(considerPosition, parent);
            }
            if (node.function().sseFunction() != null)
            {
                return node.function().sseFunction().ToAst(considerPosition, parent);
            }
            if (node.function().standardFunctions().setExpressionFunctions() != null)
            {
                return node.function().standardFunctions().setExpressionFunctions().ToAst(considerPosition, parent);
            }
            if (node.function().standardFunctions().aggrFunction() != null)
            {
                return node.function().standardFunctions().aggrFunction().ToAst(considerPosition, parent);
            }
            else
            {
                return node.function().standardFunctions().keywordFunctions().ToAst(considerPosition, parent);
            }
        }

        /// <summary>Maps QlikParser.SseFunctionContext to SSEFunction</summary>
        /// <group>Functions</group>
        public static SSEFunction ToAst(this QlikParser.SseFunctionContext node, bool considerPosition = true, Node parent = null)
        {
            // The prefix and function name tokens become two QlikIds that both take the whole
            // call's position and context, with no parent. The ToList result is cast to
            // List<Parameter> before being passed as parameters.
            return new SSEFunction(
                prefix: new QlikId(id: node.prefix.Text, specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),
               id: new QlikId(id: node.funcName.Text, specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),
               parameters: (System.Collections.Generic.List<Parameter>)(node._arguments.Select((_arguments, index) =>
               {
                   // Each argument is converted and handed to ToDummySSEParameter together with
                   // its zero-based index and the total argument count, which that helper uses to
                   // build the parameter.
                   return ParserExtensions.ToDummySSEParameter(_arguments.ToAst(considerPosition), index, node._arguments.Count);
               }).ToList()),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.BasicFunctionContext to QlikBasicFunction</summary>
        /// <group>Functions</group>
        public static QlikBasicFunction ToAst(this QlikParser.BasicFunctionContext node, bool considerPosition = true, Node parent = null)
        {
            // Parameter names are looked up from the function identifier and the number of
            // arguments written, so the same function called with a different argument count can
            // get a different naming.
            ListParameterNames param = new ListParameterNames(node.IDENTIFIER().GetText(), node._arguments.Count);

            return new QlikBasicFunction(
                id: new QlikId(id: node.IDENTIFIER().GetText(), specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),
               parameters: node._arguments.Select((_arguments, index) =>
               {
                   // Each argument is converted with no parent and then renamed with the name for
                   // its position, e.g. f(a, b) applies GetParameter(0) to a and GetParameter(1)
                   // to b.
                   return _arguments.ToAst(considerPosition).RenameExpr(param.GetParameter(index));
               }).ToList(),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.AggrFunctionContext to AggrFunction</summary>
        /// <group>Functions</group>
        public static AggrFunction ToAst(this QlikParser.AggrFunctionContext node, bool considerPosition = true, Node parent = null)
        {
            // fpref collects the keyword prefixes for the aggr call; it is empty unless NODISTINCT
            // was written.
            List<Keyword> fpref = new List<Keyword>();
            if (node.NODISTINCT() != null)
            {
                // The NoDistinctKeyword is built without a position, parent or context, so
                // considerPosition has no effect on it.
                fpref.Add((Keyword)(new NoDistinctKeyword(specifiedPosition: null, parent: null, context: null)));
            }
            
            
            // The function name is taken from the AGGR token as written. Only the
            // first set expression, if any, becomes const_set, and it is null when none was
            // written.
            return new AggrFunction(
                id: new QlikId(id: node.AGGR().GetText(), specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),
               expression: node.expression().ToAst(considerPosition),
                parameters: (System.Collections.Generic.List<AggrParameter>)(node.aggrParameter().Select(container => container.ToAst(considerPosition)).ToList()),
                keywords: fpref,
                setExpression: node.setExpression().ElementAtOrDefault(0)?.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }


        /// <summary>Maps QlikParser.SetExpressionFunctionsContext to QlikSetExpressionFunction</summary>
        /// <group>Functions</group>
        public static QlikSetExpressionFunction ToAst(this QlikParser.SetExpressionFunctionsContext node, bool considerPosition = true, Node parent = null)
        {
            // The function name comes from FunctionContext.GetFunctionName instead of a single
            // token, and parameter names are derived from it and from the count of expression
            // children.
            string functionName = FunctionContext.GetFunctionName(node);
            ListParameterNames param = new ListParameterNames(functionName, node.expression().Count());
            List<Keyword> keywords = new List<Keyword>();
            // Only the first DISTINCT, TOTAL and ALL occurrences are used, and they enter the
            // keyword list in that fixed order whatever order they were written in. The
            // DistinctKeyword takes its position from the DISTINCT token itself via
            // PositionExtensions and gets no parent or context.
            if (node.DISTINCT().Length > 0)
            {
                keywords.Add(new DistinctKeyword(PositionExtensions.ToPosition(node.DISTINCT()[0], considerPosition), null, null));
            }
            if (node.totalKeyword().Length > 0)
            {
                keywords.Add(node.totalKeyword().ElementAt(0).ToAst(considerPosition));
            }
            if (node.allKeyword().Length > 0)
            {
                keywords.Add(node.allKeyword().ElementAt(0).ToAst(considerPosition));
            }
            // Each expression argument is renamed by its index just like basic functions, and only
            // the first set expression, if any, is attached; otherwise setExpression is null.
            return new QlikSetExpressionFunction(
                id: new QlikId(id: functionName, specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),
               parameters: node.expression().Select((expression, index) => expression.ToAst(considerPosition).RenameExpr(param.GetParameter(index))).ToList(),
                keywords: keywords,
                setExpression: node.setExpression().ElementAtOrDefault(0)?.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.AggrParameterContext to AggrParameter</summary>
        /// <group>Functions</group>
        public static AggrParameter ToAst(this QlikParser.AggrParameterContext node, bool considerPosition = true, Node parent = null)
        {
            // A missing sort type is passed on as an empty string, and a missing ordering becomes
            // OrderingValue.UNSPECIFIED. A nested aggrParameter turns into a linked chain through
            // nextParameter, built recursively with the same parent.
            return new AggrParameter(
                name: node.name().ToAst(considerPosition),
                sortType: AggrParameter.ToSortType(node?.sort_type?.GetText() ?? string.Empty),
                ordering: node?.ordering != null ? AggrParameter.ToOrdering(node?.ordering) : OrderingValue.UNSPECIFIED,
                parameter: node.aggrParameter()?.ToAst(considerPosition, parent),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.KeywordFunctionsContext to QlikKeywordFunction</summary>
        /// <group>Functions</group>
        public static QlikKeywordFunction ToAst(this QlikParser.KeywordFunctionsContext node, bool considerPosition = true, Node parent = null)
        {
            // Keyword functions use the same naming scheme as set-expression functions, but they
            // support only an optional TOTAL keyword and no DISTINCT, ALL or set expression.
            string functionName = FunctionContext.GetFunctionName(node);
            ListParameterNames param = new ListParameterNames(functionName, node.expression().Count());

            // The null-conditional on totalKeyword leaves total null when no TOTAL clause was
            // written.
            return new QlikKeywordFunction(
                id: new QlikId(id: functionName, specifiedPosition: node.ToPosition(considerPosition), parent: null, context: node),                
                parameters: node.expression().Select((expression, index) => expression.ToAst(considerPosition).RenameExpr(param.GetParameter(index))).ToList(),
               total: node.totalKeyword()?.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.DollarSignExpansionContext to DollarSignExpansion</summary>
        /// <group>Expressions</group>
        public static DollarSignExpansion ToAst(this QlikParser.DollarSignExpansionContext node, bool considerPosition = true, Node parent = null)
        {
            // A dollar-sign expansion takes one of two forms: a name with optional arguments, or
            // an inner expression. In the named form, arguments are renamed by position through
            // ParserExtensions.GetParameter and expression stays null.
            if (node.name() != null)
            {
                return new DollarSignExpansion(
                       name: node.name().ToAst(considerPosition, null),
                       parameters: node._arguments.Select((_arguments, index) => _arguments.ToAst(considerPosition).RenameExpr(ParserExtensions.GetParameter(index))).ToList(),
                       expression: null,
                       specifiedPosition: node.ToPosition(considerPosition),
                       parent: parent,
                       context: node);
            }
            else
            {
                // In the expression form, name and parameters are both null and no parse context
                // is attached to the node, so only expression and position carry the source
                // information.
                return new DollarSignExpansion(
                       name: null,
                       parameters: null,
                       expression: node.expr.ToAst(considerPosition, null),
                       specifiedPosition: node.ToPosition(considerPosition),
                       parent: parent,
                       context: null);
            }
        }

        /// <summary>Maps QlikParser.UnaryNumericExprContext to UnaryNumericExpression</summary>
        /// <group>Expressions</group>
        public static UnaryNumericExpression ToAst(this QlikParser.UnaryNumericExprContext node, bool considerPosition = true, Node parent = null)
        {
            // The operator node receives the caller's parent while the operand gets none; the
            // operand is converted through the general ExpressionContext dispatch.
            return new UnaryNumericExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               expression: node.expression().ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.BinaryBitExprContext to BinaryBitExpression</summary>
        /// <group>Expressions</group>
        public static BinaryBitExpression ToAst(this QlikParser.BinaryBitExprContext node, bool considerPosition = true, Node parent = null)
        {
            // The left and right operands come from the labelled left and right children and are
            // converted independently with no parent.
            return new BinaryBitExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.BinaryBitOperatorContext to BinaryBitOperator</summary>
        /// <group>Expressions</group>
        public static BinaryBitOperator ToAst(this QlikParser.BinaryBitOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // No operator kind is passed separately, so the token that was written, such as a
            // specific bit operator, is reachable only through the context passed as the third
            // argument.
            return new BinaryBitOperator(node.ToPosition(considerPosition), parent, node);
        }

        /// <summary>Maps QlikParser.LogicalExprContext to BinaryLogicalExpression</summary>
        /// <group>Expressions</group>
        public static BinaryLogicalExpression ToAst(this QlikParser.LogicalExprContext node, bool considerPosition = true, Node parent = null)
        {
            // Logical expressions follow the same left, operator, right pattern, with the operator
            // taking the caller's parent and the operands taking none.
            return new BinaryLogicalExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.LogicalOperatorContext to LogicalOperator</summary>
        /// <group>Expressions</group>
        public static LogicalOperator ToAst(this QlikParser.LogicalOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // As with the other operator nodes, the context carries which logical operator was
            // written.
            return new LogicalOperator(node.ToPosition(considerPosition), parent, node);
        }

        /// <summary>Maps QlikParser.MultDivExprContext to BinaryNumericExpression</summary>
        /// <group>Expressions</group>
        public static BinaryNumericExpression ToAst(this QlikParser.MultDivExprContext node, bool considerPosition = true, Node parent = null)
        {
            // Multiplication and division share BinaryNumericExpression with addition and
            // subtraction; precedence is preserved only by tree shape, e.g. 1+2*3 gives an AddSub
            // node whose right operand is the MultDiv node.
            return new BinaryNumericExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.AddSubExprContext to BinaryNumericExpression</summary>
        /// <group>Expressions</group>
        public static BinaryNumericExpression ToAst(this QlikParser.AddSubExprContext node, bool considerPosition = true, Node parent = null)
        {
            // Built the same way as the MultDiv case, so callers cannot tell the two apart by node
            // type alone and must inspect the operator.
            return new BinaryNumericExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.StarSlashOperatorContext to NumericOperator</summary>
        /// <group>Expressions</group>
        public static NumericOperator ToAst(this QlikParser.StarSlashOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // Star and slash operators both become NumericOperator, distinguished only by the
            // context they carry.
            return new NumericOperator(node.ToPosition(considerPosition), parent, node);
        }


        /// <summary>Maps QlikParser.PlusMinusOperatorContext to NumericOperator</summary>
        /// <group>Expressions</group>
        public static NumericOperator ToAst(this QlikParser.PlusMinusOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // Plus and minus operators map to the same NumericOperator type as star and slash, so
            // the context is the only way to recover the actual symbol.
            return new NumericOperator(node.ToPosition(considerPosition), parent, node);
        }

        /// <summary>Maps QlikParser.RelationalExprContext to RelationalExpression</summary>
        /// <group>Expressions</group>
        public static RelationalExpression ToAst(this QlikParser.RelationalExprContext node, bool considerPosition = true, Node parent = null)
        {
            node.relationalOperator();
            // The operator comes from the labelled @operator child, and both operands are
            // converted through the general dispatch with no parent.
            return new RelationalExpression(
                op: node.@operator.ToAst(considerPosition, parent),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.RelationalOperatorContext to RelationalOperator</summary>
        /// <group>Expressions</group>
        public static RelationalOperator ToAst(this QlikParser.RelationalOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // The specific comparison written is recoverable only from the context passed here.
            return new RelationalOperator(node.ToPosition(considerPosition), parent, node);
        }

        /// <summary>Maps QlikParser.StringExprContext to StringExpression</summary>
        /// <group>Expressions</group>
        public static StringExpression ToAst(this QlikParser.StringExprContext node, bool considerPosition = true, Node parent = null)
        {
            // Here the operator node is built with the default null parent, unlike the other
            // binary forms, while the operands are converted with no parent as elsewhere.
            return new StringExpression(
                op: node.@operator.ToAst(considerPosition),
               left: node.left.ToAst(considerPosition),
               right: node.right.ToAst(considerPosition),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.StringOperatorContext to StringOperator</summary>
        /// <group>Expressions</group>
        public static StringOperator ToAst(this QlikParser.StringOperatorContext node, bool considerPosition = true, Node parent = null)
        {
            // Like the other operator mappings, the node holds only position, parent and context.
            return new StringOperator(node.ToPosition(considerPosition), parent, node);
        }

        /// <summary>Maps QlikParser.TotalKeywordContext to TotalKeyword</summary>
        /// <group>Expressions</group>
        public static Keyword ToAst(this QlikParser.TotalKeywordContext node, bool considerPosition = true, Node parent = null)
        {
            // Each name listed with TOTAL becomes a Name node in source order with no parent, and
            // a TOTAL with no names gives an empty list.
            return new TotalKeyword(
                names: node.name().Select((name_0) => name_0.ToAst(considerPosition)).ToList(),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.AllKeywordContext to AllKeyword</summary>
        /// <group>Expressions</group>
        public static Keyword ToAst(this QlikParser.AllKeywordContext node, bool considerPosition = true, Node parent = null)
        {
            // ALL is built the same way as TOTAL, and the result is typed as Keyword so it can
            // join the set-expression function's keyword list.
            return new AllKeyword(
                names: node.name().Select((name_0) => name_0.ToAst(considerPosition)).ToList(),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.BitNotExprContext to BitNotExpression</summary>
        /// <group>Expressions</group>
        public static BitNotExpression ToAst(this QlikParser.BitNotExprContext node, bool considerPosition = true, Node parent = null)
        {
            // The inner expression receives the same parent as this BitNotExpression, not the
            // BitNotExpression itself.
            return new BitNotExpression(
                expression: node.expression().ToAst(considerPosition, parent),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

        /// <summary>Maps QlikParser.NotExprContext to NotExpression</summary>
        /// <group>Expressions</group>
        public static NotExpression ToAst(this QlikParser.NotExprContext node, bool considerPosition = true, Node parent = null)
        {
            // As with bit-not, the negated expression is given the caller's parent instead of the
            // NotExpression being built.
            return new NotExpression(
                expression: node.expression().ToAst(considerPosition, parent),
                specifiedPosition: node.ToPosition(considerPosition),
                parent: parent,
                context: node);
        }

    }
}
