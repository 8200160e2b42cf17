/*
 * Converts the set-analysis part of the ANTLR parse tree into AST nodes through ToAst extension
 * methods, one per parser context type, each recursing into the ToAst of its children. Every
 * method passes considerPosition on to ToPosition and to its child conversions, and hands its
 * parent argument to the node it builds. Where a rule has alternatives, the method either switches
 * on the labeled context subclass or tests child accessors for null in a fixed order, so that
 * order decides which alternative is taken when several are present.
 */
using Dorretor.AST;
using System.Linq;

namespace Dorretor.AST
{
    public static class ToASTSetExpressionExtensions
    {
        /// <summary>
        /// outerSetExpression
        ///    : setExpression expression?
        ///    ;
        /// </summary>
        public static OuterSetExpression ToAst(
            this QlikParser.OuterSetExprContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // The optional trailing expression and the required set expression are converted under
            // the same parent, then joined with this node's position.
            Expression expression = node?.expression().ToAst(considerPosition, parent);
            Position position = node?.ToPosition(considerPosition);
            SetExpression setExpr = node.setExpression().ToAst(considerPosition, parent);
            OuterSetExpression result = new OuterSetExpression(setExpr, expression, position, parent, node);
            return result;
        }

        public static SetExpression ToAst(
             this QlikParser.SetExpressionContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Only the unarySetEntity child is read, so the result is that entity's own node.
            SetExpression setExpr = node.unarySetEntity().ToAst(considerPosition, parent);

            return setExpr;
        }

        public static SetExpression ToAst(
            this QlikParser.UnarySetEntityContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Dispatches on the labeled alternative; a context of any other subclass gives null.
            SetExpression result = node switch
            {
                QlikParser.SingleSetEntityContext c => c.ToAst(considerPosition, parent),
                QlikParser.BinarySetEntityContext c => c.ToAst(considerPosition, parent),
                _ => null,
            };
            return result;
        }


        //BinarySetEntityContext:unarySetEntity op=(OUTER_JOIN | LEFT | RIGHT | 'INNER') operators unarySetEntity;
        public static BinarySetEntity ToAst(
            this QlikParser.BinarySetEntityContext node,
            bool considerPosition = true,
            Node parent = null)
        {
            // ToOperator maps the join token. The first unarySetEntity becomes the left operand
            // and the second the right, both converted without a parent argument.
            BinarySetEntity result = new BinarySetEntity
                (
                    BinarySetEntity.ToOperator(node.op),
                    node.unarySetEntity().ElementAt(0).ToAst(considerPosition),
                    node.unarySetEntity().ElementAt(1).ToAst(considerPosition),
                    node.ToPosition(considerPosition),
                    parent, node
                );

            return result;
        }

        public static SingleSetEntity ToAst(
            this QlikParser.SingleSetEntityContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // setIdentifier and setModifier are each optional inside setEntity; the
            // null-conditional call leaves a missing one null.
            SetIdentifier setIdentifier = node.setEntity().setIdentifier()?.ToAst(considerPosition);
            SetModifier setModifier = node.setEntity().setModifier()?.ToAst(considerPosition);
            SingleSetEntity result = new SingleSetEntity(
                 setIdentifier, setModifier, node.ToPosition(considerPosition), parent, node);

            return result;
        }

        /// <summary>
        /// setIdentifier
        ///    : INTEGER
        ///    | name
        ///    | dollarSignExpansion
        ///    | DOLLAR
        ///    | DOLLAR_NUMBER
        ///    | DOLLAR_UNDER_NUMBER
        ///    | setIdentifier COLON setIdentifier
        ///    ;
        /// </summary>
        public static SetIdentifier ToAst(
            this QlikParser.SetIdentifierContext node,
            bool considerPosition = true,
            Node parent = null
        ) => node switch
        {
            { } when node.INTEGER() != null ||
                node.DOLLAR() != null
                || node.DOLLAR_NUMBER() != null
                || node.DOLLAR_UNDER_NUMBER() != null
                => new SymbolSetIdentifier(
                    SymbolSetIdentifier.ToSymbol(node),
                    node.GetText(),
                    node.ToPosition(considerPosition),
                    parent, context: node),

            { } when node.name() != null =>
                new NameSetIdentifier(node.name().ToAst(considerPosition), node.ToPosition(considerPosition), parent, node),

            { } when node.dollarSignExpansion() != null =>
                new DSESetIdentifier(node.dollarSignExpansion().ToAst(considerPosition), node.ToPosition(considerPosition), parent, node),

            not null => node.GetColonSetIdentifier(considerPosition, parent)
        };

        /// <summary>
        /// Handles the setIdentifier COLON setIdentifier alternative, reached from the last arm of
        /// the setIdentifier switch after the token, name and dollar-sign-expansion arms have not
        /// matched. Each nested identifier is converted in order. When fewer than two were parsed,
        /// one EmptySetIdentifier is appended, so a single parsed side yields the list [side,
        /// empty].
        /// </summary>
        private static SetIdentifier GetColonSetIdentifier(
            this QlikParser.SetIdentifierContext node,
            bool considerPosition = true,
            Node parent = null)
        {
            var list = node.setIdentifier().Select(c => c.ToAst(considerPosition)).ToList();
            if (node.setIdentifier().Length < 2)
                list.Add(new EmptySetIdentifier(node.ToPosition(considerPosition), context: node));

            return new ColonSetIdentifier(list, node.ToPosition(considerPosition), parent, node);
        }

        public static SetModifier ToAst(
            this QlikParser.SetModifierContext node,
            bool considerPosition = true,
            Node parent = null)
        {
            // Field selections are converted in source order; a modifier with none gets an empty
            // list.
            SetModifier result = new SetModifier(
                fieldSelections: node.fieldSelection().Select(c => c.ToAst(considerPosition)).ToList(),
                node.ToPosition(considerPosition), parent, node);

            return result;
        }

        public static FieldSelection ToAst(
            this QlikParser.FieldSelectionContext node,
            bool considerPosition = true,
            Node parent = null)
        {
            node.elementSetExpression();

            // This branch is checked before the plain equals branch. With an assign modifier and
            // an element set expression, the operator comes from that modifier and the target is
            // the field name, with no on-the-fly expression.
            if (node.elementSetExpression() != null && node.assignModifier != null)
            {
                var target = node.name().ToAst(considerPosition);

                AssignFieldSelection assignSelection = new AssignFieldSelection(
                    AssignFieldSelection.ToOperator(node.assignModifier),
                    target, null,
                    node.elementSetExpression()?.ToAst(considerPosition, isComplement: false),
                    node.ToPosition(considerPosition), parent, node);

                return assignSelection;
            }
            else if (node.fieldOnTheFly() != null)
            {
                // A field on the fly has no name: its expression takes the target's place and the
                // operator is fixed to ASSIGN. An element set expression is attached when one was
                // parsed.
                AssignFieldSelection assignSelection = new AssignFieldSelection(
                    FieldSelectionOperator.ASSIGN,
                    name: null, expression: node.fieldOnTheFly().expression().ToAst(considerPosition),
                    node.elementSetExpression()?.ToAst(considerPosition, isComplement: false),
                    node.ToPosition(considerPosition), parent, node);

                return assignSelection;
            }
            else if (node.EQUAL() != null)
            {
                // A plain equals sign also yields ASSIGN on the named field; the operand stays
                // null when no element set expression follows.
                var target = node.name().ToAst(considerPosition);
                var operand = node.elementSetExpression()?.ToAst(considerPosition, isComplement: false);

                AssignFieldSelection assignSelection = new AssignFieldSelection(
                    FieldSelectionOperator.ASSIGN, target, null,
                    operand,
                    node.ToPosition(considerPosition), parent, node);

                return assignSelection;
            }
            else
            {
                // No assignment form matched, so the selection only names the field.
                var target = node.name().ToAst(considerPosition);

                SingleFieldSelection selection = new SingleFieldSelection(
                    target,
                    node.ToPosition(considerPosition), parent, node);
                return selection;
            }
        }

        /// <summary>
        /// elementSetExpression
        /// : op = (PLUS | MINUS | NOT) elementSetExpression
        /// | elementSetExpression op = STAR elementSetExpression
        /// | elementSetExpression op = (PLUS | MINUS) elementSetExpression
        /// | elementSet
        /// ;
        /// </summary>
        public static ElementSetExpression ToAst(
            this QlikParser.ElementSetExpressionContext node,
            bool considerPosition = true,
            Node parent = null,
            bool isComplement = false
        )
        {
            // Binary form: an operator with two child expressions becomes one
            // MultipleElementSetExpression. Its operator comes from op through ToOperator, and
            // both sides are converted in order.
            if (node.op != null && node.elementSetExpression().Length > 1)
            {
                var elemSetExpressions = node.elementSetExpression();
                var expr = elemSetExpressions.Select(c => c.ToAst(considerPosition)).ToList();
                MultipleElementSetExpression result = new MultipleElementSetExpression(
                    MultipleElementSetExpression.ToOperator(node.op), expr, node.ToPosition(considerPosition),
                    parent, node);

                return result;
            }
            else if (node.elementSetExpression().Length == 1)
            {
                string text = node.GetText();
                // A single child means a prefix form. A present op marks it as a complement, and
                // that flag replaces, rather than combines with, the incoming isComplement. For
                // -A, the leaf A is built with isComplement true, and this level adds no node of
                // its own.
                var isComp = node.op != null;

                return node.elementSetExpression().ElementAt(0).ToAst(considerPosition, parent, isComp);
            }
            else
            {
                // Leaf form: the element set is wrapped together with the complement flag received
                // from the prefix level above, which is false when there was none.
                var setIdentifier = node.elementSet().ToAst(considerPosition);
                SingleElementSetExpression result = new SingleElementSetExpression(setIdentifier,
                    isComplement, node.ToPosition(considerPosition), parent, node);

                return result;
            }
        }

        /// <summary>
        /// elementSet
        /// : qualifiedName
        /// | elementFunction
        /// | elementList
        /// ;
        /// </summary>
        public static ElementSet ToAst(
            this QlikParser.ElementSetContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // A qualified name is preferred, then an element function; anything else is read as an
            // element list.
            if (node.qualifiedName() != null)
                return node.qualifiedName().ToAst(considerPosition, parent);
            else if (node.elementFunction() != null)
                return node.elementFunction().ToAst(considerPosition, parent);

            return node.elementList().ToAst(considerPosition, parent);
        }
        /// <summary>
        /// qualifiedName
        ///    : name setIdentifier?
        ///    ;
        /// </summary>
        public static QualifiedName ToAst(
            this QlikParser.QualifiedNameContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            Name type = node.name().ToAst(considerPosition);
            // The set identifier after the name is optional and stays null when absent.
            SetIdentifier setIdentifier = node.setIdentifier()?.ToAst(considerPosition);
            QualifiedName result = new QualifiedName(type, setIdentifier, node.ToPosition(considerPosition), parent, node);

            return result;
        }

        /// <summary>
        /// ELEMENT_LP element (COMMA element)* ELEMENT_RP
        /// </summary>
        public static ElementList ToAst(
            this QlikParser.ElementListContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Each element between the brackets is converted, in order, into the list.
            ElementList result = new ElementList(
                 elements: node.element().Select(c => c.ToAst(considerPosition)).ToList(),
                 node.ToPosition(considerPosition), parent, node);

            return result;
        }

        public static ElementFunction ToAst(
            this QlikParser.ElementFunctionContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // The id is always converted; name, set expression and qualified name are each
            // optional and null when missing.
            ElementFunction result = new ElementFunction(
                node.id().ToAst(considerPosition),
                node.name()?.ToAst(considerPosition),
                node.setExpression()?.ToAst(considerPosition),
                node.qualifiedName()?.ToAst(considerPosition),
                node.ToPosition(considerPosition), parent, node);

            return result;
        }

        /// <summary>
        /// element
        /// : setIdentifier
        /// | expression
        /// | SINGLE_QUOTE? searchMask
        /// | STAR
        /// ;
        /// </summary>
        public static Element ToAst(
            this QlikParser.ElementContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Alternatives are tried in this order: set identifier, expression, search mask, and
            // only then the bare star.
            if (node.setIdentifier() != null)
            {
                return node.setIdentifier().ToAst(considerPosition, parent);
            }

            if (node.expression() != null)
            {
                return node.expression().ToAst(considerPosition, parent);
            }

            if (node.searchMask() != null)
            {
                return node.searchMask().ToAst(considerPosition, parent);
            }

            //node.STAR()
            var cis = new CaseInsensitiveSearch(false, new Wildcard(node.ToPosition(considerPosition)),
                node.ToPosition(considerPosition), parent, node);

            // The star becomes a CaseInsensitiveSearch around a Wildcard. It is built with a false
            // first argument, whereas the other CaseInsensitiveSearch nodes in this class pass
            // true.
            return cis;
        }

        /// <summary>
        /// A lone wildcard becomes a Wildcard node, and the star-text alternative keeps its full
        /// source text as a StringLiteral. Any other subclass gives null.
        /// </summary>
        public static Element ToAst(
            this QlikParser.WildcardTextContext node,
            bool considerPosition = true,
            Node parent = null
        ) => node switch
        {
            QlikParser.WildcardAloneContext c => new Wildcard(c.ToPosition(considerPosition), parent, node),
            QlikParser.WildcardStarTextContext c => new StringLiteral(c.GetText(), new(), c.ToPosition(considerPosition), parent, node),
            _ => null,
        };

        /// <summary>
        /// Chooses the case-sensitive or case-insensitive conversion by alternative, and null
        /// otherwise.
        /// </summary>
        public static Search ToAst(
            this QlikParser.SearchMaskContext node,
            bool considerPosition = true,
            Node parent = null) => node switch
            {
                QlikParser.CaseSensitiveSearchContext c => c.ToAst(considerPosition, parent),
                QlikParser.CaseInsensitiveSearchContext c => c.ToAst(considerPosition, parent),
                _ => null,
            };

        /// <summary>
        /// caseSensitiveSearch
        /// : searchMaskElement
        /// | LBRACKET searchMaskElement RBRACKET
        /// ;
        /// </summary>
        public static Search ToAst(
            this QlikParser.CaseSensitiveSearchContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Wraps the converted search mask element, so the bracketed and unbracketed forms
            // produce the same node.
            var result = new CaseSensitiveSearch(node.searchMaskElement().ToAst(considerPosition, parent)
                , node.ToPosition(considerPosition), parent, node);

            return result;
        }

        /// <summary>
        /// caseInsensitiveSearch
        /// : searchMaskElement
        /// | SINGLE_QUOTE [searchMaskElement]? SINGLE_QUOTE
        /// | CI_BEGIN [searchMaskElement | IDENTIFIER]? CI_END
        /// | LBRACKET (EMPTY_SET_LITERAL_CASE_I | [searchMaskElement | TEXT])? RBRACKET
        /// ;
        /// </summary>
        public static Search ToAst(
            this QlikParser.CaseInsensitiveSearchContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // An empty-set literal yields a search over an empty string.
            if (node.EMPTY_SET_LITERAL_CASE_I() != null)
                return new CaseInsensitiveSearch(true,
                    new StringLiteral(string.Empty, new(),
                        node.ToPosition(considerPosition), parent),
                    node.ToPosition(considerPosition), parent, node);

            // An identifier inside the delimiters is searched as its literal text.
            if (node.IDENTIFIER() != null)
                return new CaseInsensitiveSearch(true,
                    new StringLiteral(node.IDENTIFIER().GetText(), new(),
                        node.ToPosition(considerPosition), parent),
                    node.ToPosition(considerPosition), parent, node);

            // Otherwise a search mask element is converted, or the raw TEXT token is taken as a
            // string literal.
            Element element = node.searchMaskElement() != null
                ? node.searchMaskElement().ToAst(considerPosition, parent)
                : new StringLiteral(node.TEXT().GetText(), new(),
                    node.ToPosition(considerPosition), parent);

            var cis = new CaseInsensitiveSearch(true, element,
                node.ToPosition(considerPosition), parent, node);

            return cis;
        }

        public static Element ToAst(
            this QlikParser.SearchMaskElementContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // Tried as wildcard text, then set identifier, then expression. When none is present,
            // the element is treated as a list of numeric searches.
            if (node.wildcardText() != null)
                return node.wildcardText().ToAst(considerPosition, parent);
            else if (node.setIdentifier() != null)
                return node.setIdentifier().ToAst(considerPosition, parent);

            else if (node.expression() != null)
                return node.expression().ToAst(considerPosition, parent);

            // Each numeric search is converted with this method's parent and collected in source
            // order.
            var element = new NumericSearch(node.numericSearch().Select(c => c.ToAst(considerPosition, parent)).ToList(),
                node.ToPosition(considerPosition), parent, node);

            return element;
        }

        /// <summary>
        /// Builds one numeric search value: the literal or expansion becomes the operand and the op
        /// child becomes the Operator of a UnaryNumericExpression.
        /// </summary>
        public static UnaryNumericExpression ToAst(
            this QlikParser.NumericSearchContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            Expression expression = null;
            if (node.INTEGER() != null)
            {
                // long.Parse throws an OverflowException for integer text outside the long range.
                expression = new IntLiteral(long.Parse(node.INTEGER().GetText()),
                    node.ToPosition(considerPosition), parent, node);
            }
            else if (node.REAL() != null)
            {
                // Real and date values are kept as their source text rather than parsed.
                expression = new RealLiteral(node.REAL().GetText(),
                    node.ToPosition(considerPosition), parent, node);
            }
            else if (node.DATE() != null)
            {
                expression = new StringLiteral(node.DATE().GetText(), new(),
                    node.ToPosition(considerPosition), parent, node);
            }
            else if (node.dollarSignExpansion() != null)
            {
                // A dollar-sign expansion is wrapped in a DollarSignExpansion node, with its first
                // two arguments left at their default values.
                expression = new DollarSignExpansion(default, default,
                    node.dollarSignExpansion().ToAst(considerPosition), node.ToPosition(considerPosition), parent, node);
            }

            var result = new UnaryNumericExpression(
                node.op.ToAst(considerPosition, parent), expression,
                node.ToPosition(considerPosition), parent, node);

            return result;
        }

        public static LessOrGreaterOperator ToAst(
            this QlikParser.LessOrGreaterOperatorContext node,
            bool considerPosition = true,
            Node parent = null
        )
        {
            // A null context maps to null instead of a node.
            LessOrGreaterOperator opr = node == null ? null : new LessOrGreaterOperator(node.ToPosition(considerPosition), parent, node);

            return opr;
        }
    }
}
