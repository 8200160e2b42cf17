// Parser of Qlik chart expressions (Dorretor). Regenerate with generate.sh.
// Rule, label and alternative names are those that the ToAST*Extensions, FunctionContext and the
// AST classes read (shared/design/dorretor.md 1.2).
parser grammar QlikParser;

options { tokenVocab = QlikLexer; }

// No EOF here: QlikParserFacade reports input left after the expression itself.
qlikExpression
    : EQ? expression?
    ;

// Alternatives from the highest to the lowest precedence.
expression
    : literal                                                               # LiteralExpr
    | function                                                              # CallExpr
    | dollarSignExpansion                                                   # DollarExpr
    | name                                                                  # NameExpr
    | LPAREN expression RPAREN                                              # ParenExpr
    | operator=plusMinusOperator expression                                 # UnaryNumericExpr
    | left=expression operator=starSlashOperator right=expression           # MultDivExpr
    | left=expression operator=plusMinusOperator right=expression           # AddSubExpr
    | left=expression operator=stringOperator right=expression              # StringExpr
    | left=expression operator=relationalOperator right=expression          # RelationalExpr
    | BITNOT expression                                                     # BitNotExpr
    | left=expression operator=binaryBitOperator right=expression           # BinaryBitExpr
    | NOT expression                                                        # NotExpr
    | left=expression {TokenStream.LA(1) == AND}? operator=logicalOperator right=expression     # LogicalExpr
    | left=expression {TokenStream.LA(1) != AND}? operator=logicalOperator right=expression     # LogicalExpr
    | setExpression expression?                                             # OuterSetExpr
    ;

relationalOperator : LT EQ | GT EQ | LT GT | LT | GT | EQ | PRECEDES | FOLLOWS ;
plusMinusOperator  : PLUS | MINUS ;
starSlashOperator  : STAR | DIV ;
stringOperator     : TWOPOINTS | LIKE ;
binaryBitOperator  : BAND | BOR | BXOR ;
logicalOperator    : AND | OR | XOR ;

literal
    : INTEGER
    | REAL
    | string
    ;

// 'It''s' is read as two quoted parts written next to each other.
string
    : ( SINGLE_QUOTE ( STRING_TEXT | dollarSignExpansion )* SINGLE_QUOTE )+
    ;

name
    : ids+=id ( DOT ids+=id )*
    ;

id
    : basicId
    | TEXT
    ;

// Keywords that can also name a field (Rank, Mode, Last, ...): a call is recognised by its '('.
basicId
    : IDENTIFIER
    | ORDER_BY_ASCENDING | ORDER_BY_DESCENDING | ORDER_BY_REVERSE | ORDER_BY_A2Z | ORDER_BY_Z2A | ORDER_BY_LOAD_ORDER
    | FIRST_SORTED_VALUE | MODE | MAX | MIN | ONLY | SUM | COUNT | MISSING_COUNT | NULL_COUNT
    | NUMERIC_COUNT | TEXT_COUNT | AVG | CORREL | FRACTILE | FRACTILE_EXC | KURTOSIS | LINEST_R2
    | LINEST_DF | LINEST_F | LINEST_M | LINEST_SEB | LINEST_SEM | LINEST_SEY | LINEST_SSREG
    | LINEST_SSRESID | MEDIAN | SKEW | STDEV | STERR | STEYX | CONCAT | MAX_STRING | MIN_STRING
    | GEOREDUCEGEOMETRY
    | ABOVE | IRR | NPV | XIRR | XNPV | ROWNO | BELOW | BOTTOM | TOP | NOOFROWS | AFTER | BEFORE
    | FIRST | LAST | COLUMNNO | NOOFCOLUMNS | RANK | HRANK
    ;

dollarSignExpansion
    : DOLLAR_LPAREN name ( LPAREN arguments+=expression ( COMMA arguments+=expression )* RPAREN )? RPAREN
    | DOLLAR_LPAREN ( EQ | EQUAL ) expr=expression RPAREN
    ;

// ---- functions ----------------------------------------------------------------------------------
function
    : standardFunctions
    | sseFunction
    | basicFunction
    ;

standardFunctions
    : setExpressionFunctions
    | aggrFunction
    | keywordFunctions
    ;

basicFunction
    : IDENTIFIER LPAREN ( arguments+=expression ( COMMA arguments+=expression )* )? RPAREN
    ;

sseFunction
    : prefix=IDENTIFIER DOT funcName=IDENTIFIER LPAREN ( arguments+=expression ( COMMA arguments+=expression )* )? RPAREN
    ;

aggrFunction
    : AGGR LPAREN setExpression* ( DISTINCT | NODISTINCT )? expression ( COMMA aggrParameter )+ RPAREN
    ;

// Field | (Field, (SortType[, Ordering])[, next])
aggrParameter
    : name
    | LPAREN name ( COMMA LPAREN sort_type=sortType ( COMMA ordering=( ORDER_BY_ASCENDING | ORDER_BY_DESCENDING | ORDER_BY_REVERSE | ORDER_BY_A2Z | ORDER_BY_Z2A | ORDER_BY_LOAD_ORDER ) )? RPAREN )? ( COMMA aggrParameter )? RPAREN
    ;

sortType
    : IDENTIFIER
    ;

setExpressionFunctions
    : ( FIRST_SORTED_VALUE | MODE | MAX | MIN | ONLY | SUM | COUNT | MISSING_COUNT | NULL_COUNT
      | NUMERIC_COUNT | TEXT_COUNT | AVG | CORREL | FRACTILE | FRACTILE_EXC | KURTOSIS | LINEST_R2
      | LINEST_DF | LINEST_F | LINEST_M | LINEST_SEB | LINEST_SEM | LINEST_SEY | LINEST_SSREG
      | LINEST_SSRESID | MEDIAN | SKEW | STDEV | STERR | STEYX | CONCAT | MAX_STRING | MIN_STRING
      | GEOREDUCEGEOMETRY )
      LPAREN ( setExpression | DISTINCT | totalKeyword | allKeyword )* expression ( COMMA expression )* RPAREN
    ;

keywordFunctions
    : ( ABOVE | IRR | NPV | XIRR | XNPV | ROWNO | BELOW | BOTTOM | TOP | NOOFROWS | AFTER | BEFORE
      | FIRST | LAST | COLUMNNO | NOOFCOLUMNS | RANK | HRANK )
      LPAREN totalKeyword? ( expression ( COMMA expression )* )? RPAREN
    ;

totalKeyword
    : TOTAL ( ( LT | SET_LT ) name ( COMMA name )* ( GT | SET_GT ) )?
    ;

allKeyword
    : ALL ( ( LT | SET_LT ) name ( COMMA name )* ( GT | SET_GT ) )?
    ;

// ---- set analysis -------------------------------------------------------------------------------
setExpression
    : LCURLY unarySetEntity RCURLY
    ;

unarySetEntity
    : setEntity                                                             # SingleSetEntity
    | unarySetEntity op=STAR unarySetEntity                                 # BinarySetEntity
    | unarySetEntity op=( PLUS | MINUS | DIV ) unarySetEntity               # BinarySetEntity
    ;

setEntity
    : setIdentifier setModifier?
    | setModifier
    ;

setIdentifier
    : INTEGER
    | name
    | dollarSignExpansion
    | DOLLAR
    | DOLLAR_NUMBER
    | DOLLAR_UNDER_NUMBER
    | setIdentifier COLON setIdentifier
    ;

setModifier
    : SET_LT ( fieldSelection ( COMMA fieldSelection )* )? SET_GT
    ;

fieldSelection
    : name assignModifier=( PLUSASSIGN | MINUSASSIGN | MULTASSIGN | DIVASSIGN ) elementSetExpression?
    | name EQUAL elementSetExpression?
    | fieldOnTheFly EQUAL elementSetExpression?
    | name
    ;

fieldOnTheFly
    : expression
    ;

elementSetExpression
    : op=( PLUS | MINUS | NOT ) elementSetExpression
    | elementSetExpression op=STAR elementSetExpression
    | elementSetExpression op=( PLUS | MINUS | DIV ) elementSetExpression
    | elementSet
    ;

elementSet
    : elementList
    | elementFunction
    | qualifiedName
    ;

qualifiedName
    : name setIdentifier?
    ;

elementList
    : LCURLY ( element ( COMMA element )* )? RCURLY
    ;

elementFunction
    : id LPAREN setExpression? name RPAREN
    | id LPAREN qualifiedName RPAREN
    ;

element
    : searchMask
    | setIdentifier
    | expression
    | STAR
    ;

// "..." in an element list is one TEXT token; the lexer emits no LBRACKET/RBRACKET/CI_BEGIN/CI_END.
searchMask
    : LBRACKET searchMaskElement RBRACKET                                   # CaseSensitiveSearch
    | TEXT                                                                  # CaseInsensitiveSearch
    | EMPTY_SET_LITERAL_CASE_I                                              # CaseInsensitiveSearch
    | CI_BEGIN ( searchMaskElement | IDENTIFIER )? CI_END                  # CaseInsensitiveSearch
    ;

searchMaskElement
    : wildcardText
    | setIdentifier
    | expression
    | numericSearch+
    ;

wildcardText
    : STAR                                                                  # WildcardAlone
    | STAR? IDENTIFIER STAR?                                                # WildcardStarText
    ;

numericSearch
    : op=lessOrGreaterOperator? ( INTEGER | REAL | DATE | dollarSignExpansion )
    ;

lessOrGreaterOperator
    : SET_LT EQUAL?
    | SET_GT EQUAL?
    ;
