// Lexer of Qlik chart expressions (Dorretor). Regenerate with generate.sh.
//
// The hand-written half of the class (src/Dorretor/QlikLexerAdaptedFinal.cs) dispatches actions and
// predicates by rule index, so the rules below keep these indices (checked by generate.sh):
//   3-6      SQ_OPEN, DQ_OPEN, SB_OPEN, GR_OPEN   opening quotes, predicates 0-3 (TryOpenQuote)
//   13       MARK                                 the mark, action 0 (SetMarkIndex)
//   116      OTHER_QUOTE                          predicates 4-6 (IsNotRightAfterMark)
//   121      TOP_LEVEL                            predicate 7 (brace depth == 0)
//   122, 123 BRACE_OPEN, BRACE_CLOSE              actions 1 and 2 (brace depth)
//   288-291  SQ_CLOSE, DQ_CLOSE, SB_CLOSE, GR_CLOSE closing quotes, predicates 8-11 (TryCloseQuote)
// and the token types LCURLY = 10 and RCURLY = 11 (the first entries of the tokens block).
// Fragments named RESERVED_n only hold rule indices in place.
//
// Quotes: at a quote character no default rule matches, so the empty MARK rule records the mark
// there and enters QUOTE_START, where the quote is consumed right after the mark and its kind is
// pushed (TryOpenQuote). The content mode of that kind ends at its own closer (TryCloseQuote).
//   'text'  -> SINGLE_QUOTE (STRING_TEXT | $( ... ))* SINGLE_QUOTE
//   "name", [name], `name` -> one TEXT token, quotes included
// Inside { } (brace depth > 0) the characters < > = are the set-modifier tokens SET_LT, SET_GT and
// EQUAL; outside they are the relational operators LT, GT and EQ.
lexer grammar QlikLexer;

options { caseInsensitive = true; }

tokens {
    SINGLE_QUOTE, TEXT, STRING_TEXT, DATE, EMPTY_SET_LITERAL_CASE_I, LBRACKET, RBRACKET,
    UNEXPECTED_CHAR, ELEMENT_LP, LCURLY, RCURLY, CI_BEGIN, CI_END
}

@members {
// State that QlikLexerAdaptedFinal.cs reads: brace depth, index of the last mark (none yet: -2,
// so that no position counts as right after it), and the kinds of the quotes now open.
private int no = 0;
private int np = -2;
private System.Collections.Generic.Stack<object> nq = new System.Collections.Generic.Stack<object>();
}

// ---- default mode --------------------------------------------------------------------------
WS            : [ \t\r\n\u00A0]+ -> skip ;                                       // 0
LINE_COMMENT  : '//' ~[\r\n]* -> skip ;                                          // 1
BLOCK_COMMENT : '/*' .*? '*/' -> skip ;                                          // 2

fragment SQ_OPEN : '\'' {TryOpenQuote(QlikLexer.QuoteKind.Single)}? ;           // 3, predicate 0
fragment DQ_OPEN : '"'  {TryOpenQuote(QlikLexer.QuoteKind.Double)}? ;           // 4, predicate 1
fragment SB_OPEN : '['  {TryOpenQuote(QlikLexer.QuoteKind.Square)}? ;           // 5, predicate 2
fragment GR_OPEN : '`'  {TryOpenQuote(QlikLexer.QuoteKind.Grave)}? ;            // 6, predicate 3

DOLLAR_LPAREN       : '$(' ;                                                     // 7
DOLLAR_UNDER_NUMBER : '$_' [0-9]+ ;                                              // 8
DOLLAR_NUMBER       : '$' [0-9]+ ;                                               // 9
DOLLAR              : '$' ;                                                      // 10
LPAREN              : '(' ;                                                      // 11
RPAREN              : ')' ;                                                      // 12

MARK : {SetMarkIndex(CharIndex);} -> more, pushMode(QUOTE_START) ;             // 13, action 0

COMMA       : ',' ;
DOT         : '.' ;
COLON       : ':' ;
PLUSASSIGN  : '+=' ;
MINUSASSIGN : '-=' ;
MULTASSIGN  : '*=' ;
DIVASSIGN   : '/=' ;
PLUS        : '+' ;
MINUS       : '-' ;
STAR        : '*' ;
DIV         : '/' ;
TWOPOINTS   : '&' ;

AND        : 'and' ;
OR         : 'or' ;
XOR        : 'xor' ;
NOT        : 'not' ;
BITNOT     : 'bitnot' ;
BAND       : 'bitand' ;
BOR        : 'bitor' ;
BXOR       : 'bitxor' ;
LIKE       : 'like' ;
PRECEDES   : 'precedes' ;
FOLLOWS    : 'follows' ;
TOTAL      : 'total' ;
ALL        : 'all' ;
DISTINCT   : 'distinct' ;
NODISTINCT : 'nodistinct' ;
AGGR       : 'aggr' ;

ORDER_BY_ASCENDING  : 'ascending' ;
ORDER_BY_DESCENDING : 'descending' ;
ORDER_BY_REVERSE    : 'reverse' ;
ORDER_BY_A2Z        : 'a2z' ;
ORDER_BY_Z2A        : 'z2a' ;
ORDER_BY_LOAD_ORDER : 'original' ;

// aggregation functions that take a set expression
FIRST_SORTED_VALUE : 'firstsortedvalue' ;
MODE               : 'mode' ;
MAX                : 'max' ;
MIN                : 'min' ;
ONLY               : 'only' ;
SUM                : 'sum' ;
COUNT              : 'count' ;
MISSING_COUNT      : 'missingcount' ;
NULL_COUNT         : 'nullcount' ;
NUMERIC_COUNT      : 'numericcount' ;
TEXT_COUNT         : 'textcount' ;
AVG                : 'avg' ;
CORREL             : 'correl' ;
FRACTILE           : 'fractile' ;
FRACTILE_EXC       : 'fractileexc' ;
KURTOSIS           : 'kurtosis' ;
LINEST_R2          : 'linest_r2' ;
LINEST_DF          : 'linest_df' ;
LINEST_F           : 'linest_f' ;
LINEST_M           : 'linest_m' ;
LINEST_SEB         : 'linest_seb' ;
LINEST_SEM         : 'linest_sem' ;
LINEST_SEY         : 'linest_sey' ;
LINEST_SSREG       : 'linest_ssreg' ;
LINEST_SSRESID     : 'linest_ssresid' ;
MEDIAN             : 'median' ;
SKEW               : 'skew' ;
STDEV              : 'stdev' ;
STERR              : 'sterr' ;
STEYX              : 'steyx' ;
CONCAT             : 'concat' ;
MAX_STRING         : 'maxstring' ;
MIN_STRING         : 'minstring' ;
GEOREDUCEGEOMETRY  : 'georeducegeometry' ;

// inter-record and ranking functions (TOTAL only)
ABOVE       : 'above' ;
IRR         : 'irr' ;
NPV         : 'npv' ;
XIRR        : 'xirr' ;
XNPV        : 'xnpv' ;
ROWNO       : 'rowno' ;
BELOW       : 'below' ;
BOTTOM      : 'bottom' ;
TOP         : 'top' ;
NOOFROWS    : 'noofrows' ;
AFTER       : 'after' ;
BEFORE      : 'before' ;
FIRST       : 'first' ;
LAST        : 'last' ;
COLUMNNO    : 'columnno' ;
NOOFCOLUMNS : 'noofcolumns' ;
RANK        : 'rank' ;
HRANK       : 'hrank' ;

REAL       : DIGIT+ '.' DIGIT* EXPONENT? | '.' DIGIT+ EXPONENT? | DIGIT+ EXPONENT ;
INTEGER    : DIGIT+ ;
IDENTIFIER : ID_START ID_PART* ;

fragment DIGIT    : [0-9] ;
fragment EXPONENT : 'e' [+-]? DIGIT+ ;
fragment ID_START : [\p{L}_%@] ;
fragment ID_PART  : [\p{L}\p{N}_%@#] ;

fragment RESERVED_107 : '\u0000' ;
fragment RESERVED_108 : '\u0000' ;
fragment RESERVED_109 : '\u0000' ;
fragment RESERVED_110 : '\u0000' ;
fragment RESERVED_111 : '\u0000' ;
fragment RESERVED_112 : '\u0000' ;
fragment RESERVED_113 : '\u0000' ;
fragment RESERVED_114 : '\u0000' ;
fragment RESERVED_115 : '\u0000' ;

// a quote of another kind inside a quoted text is plain text
fragment OTHER_QUOTE                                                             // 116, predicates 4-6
    : '"' {IsNotRightAfterMark()}?
    | '[' {IsNotRightAfterMark()}?
    | '`' {IsNotRightAfterMark()}?
    ;

LT     : '<' TOP_LEVEL ;                                                         // 117
GT     : '>' TOP_LEVEL ;                                                         // 118
EQ     : '=' TOP_LEVEL ;                                                         // 119
SET_LT : '<' ;                                                                   // 120

fragment TOP_LEVEL : {GetBraceDepth() == 0}? ;                                   // 121, predicate 7

BRACE_OPEN  : '{' {SetBraceDepth(GetBraceDepth() + 1);} -> type(LCURLY) ;       // 122, action 1
BRACE_CLOSE : '}' {SetBraceDepth(GetBraceDepth() - 1);} -> type(RCURLY) ;       // 123, action 2

SET_GT : '>' ;                                                                   // 124
EQUAL  : '=' ;                                                                   // 125

fragment RESERVED_126 : '\u0000' ;
fragment RESERVED_127 : '\u0000' ;
fragment RESERVED_128 : '\u0000' ;
fragment RESERVED_129 : '\u0000' ;
fragment RESERVED_130 : '\u0000' ;
fragment RESERVED_131 : '\u0000' ;
fragment RESERVED_132 : '\u0000' ;
fragment RESERVED_133 : '\u0000' ;
fragment RESERVED_134 : '\u0000' ;
fragment RESERVED_135 : '\u0000' ;
fragment RESERVED_136 : '\u0000' ;
fragment RESERVED_137 : '\u0000' ;
fragment RESERVED_138 : '\u0000' ;
fragment RESERVED_139 : '\u0000' ;
fragment RESERVED_140 : '\u0000' ;
fragment RESERVED_141 : '\u0000' ;
fragment RESERVED_142 : '\u0000' ;
fragment RESERVED_143 : '\u0000' ;
fragment RESERVED_144 : '\u0000' ;
fragment RESERVED_145 : '\u0000' ;
fragment RESERVED_146 : '\u0000' ;
fragment RESERVED_147 : '\u0000' ;
fragment RESERVED_148 : '\u0000' ;
fragment RESERVED_149 : '\u0000' ;
fragment RESERVED_150 : '\u0000' ;
fragment RESERVED_151 : '\u0000' ;
fragment RESERVED_152 : '\u0000' ;
fragment RESERVED_153 : '\u0000' ;
fragment RESERVED_154 : '\u0000' ;
fragment RESERVED_155 : '\u0000' ;
fragment RESERVED_156 : '\u0000' ;
fragment RESERVED_157 : '\u0000' ;
fragment RESERVED_158 : '\u0000' ;
fragment RESERVED_159 : '\u0000' ;
fragment RESERVED_160 : '\u0000' ;
fragment RESERVED_161 : '\u0000' ;
fragment RESERVED_162 : '\u0000' ;
fragment RESERVED_163 : '\u0000' ;
fragment RESERVED_164 : '\u0000' ;
fragment RESERVED_165 : '\u0000' ;
fragment RESERVED_166 : '\u0000' ;
fragment RESERVED_167 : '\u0000' ;
fragment RESERVED_168 : '\u0000' ;
fragment RESERVED_169 : '\u0000' ;
fragment RESERVED_170 : '\u0000' ;
fragment RESERVED_171 : '\u0000' ;
fragment RESERVED_172 : '\u0000' ;
fragment RESERVED_173 : '\u0000' ;
fragment RESERVED_174 : '\u0000' ;
fragment RESERVED_175 : '\u0000' ;
fragment RESERVED_176 : '\u0000' ;
fragment RESERVED_177 : '\u0000' ;
fragment RESERVED_178 : '\u0000' ;
fragment RESERVED_179 : '\u0000' ;
fragment RESERVED_180 : '\u0000' ;
fragment RESERVED_181 : '\u0000' ;
fragment RESERVED_182 : '\u0000' ;
fragment RESERVED_183 : '\u0000' ;
fragment RESERVED_184 : '\u0000' ;
fragment RESERVED_185 : '\u0000' ;
fragment RESERVED_186 : '\u0000' ;
fragment RESERVED_187 : '\u0000' ;
fragment RESERVED_188 : '\u0000' ;
fragment RESERVED_189 : '\u0000' ;
fragment RESERVED_190 : '\u0000' ;
fragment RESERVED_191 : '\u0000' ;
fragment RESERVED_192 : '\u0000' ;
fragment RESERVED_193 : '\u0000' ;
fragment RESERVED_194 : '\u0000' ;
fragment RESERVED_195 : '\u0000' ;
fragment RESERVED_196 : '\u0000' ;
fragment RESERVED_197 : '\u0000' ;
fragment RESERVED_198 : '\u0000' ;
fragment RESERVED_199 : '\u0000' ;
fragment RESERVED_200 : '\u0000' ;
fragment RESERVED_201 : '\u0000' ;
fragment RESERVED_202 : '\u0000' ;
fragment RESERVED_203 : '\u0000' ;
fragment RESERVED_204 : '\u0000' ;
fragment RESERVED_205 : '\u0000' ;
fragment RESERVED_206 : '\u0000' ;
fragment RESERVED_207 : '\u0000' ;
fragment RESERVED_208 : '\u0000' ;
fragment RESERVED_209 : '\u0000' ;
fragment RESERVED_210 : '\u0000' ;
fragment RESERVED_211 : '\u0000' ;
fragment RESERVED_212 : '\u0000' ;
fragment RESERVED_213 : '\u0000' ;
fragment RESERVED_214 : '\u0000' ;
fragment RESERVED_215 : '\u0000' ;
fragment RESERVED_216 : '\u0000' ;
fragment RESERVED_217 : '\u0000' ;
fragment RESERVED_218 : '\u0000' ;
fragment RESERVED_219 : '\u0000' ;
fragment RESERVED_220 : '\u0000' ;
fragment RESERVED_221 : '\u0000' ;
fragment RESERVED_222 : '\u0000' ;
fragment RESERVED_223 : '\u0000' ;
fragment RESERVED_224 : '\u0000' ;
fragment RESERVED_225 : '\u0000' ;
fragment RESERVED_226 : '\u0000' ;
fragment RESERVED_227 : '\u0000' ;
fragment RESERVED_228 : '\u0000' ;
fragment RESERVED_229 : '\u0000' ;
fragment RESERVED_230 : '\u0000' ;
fragment RESERVED_231 : '\u0000' ;
fragment RESERVED_232 : '\u0000' ;
fragment RESERVED_233 : '\u0000' ;
fragment RESERVED_234 : '\u0000' ;
fragment RESERVED_235 : '\u0000' ;
fragment RESERVED_236 : '\u0000' ;
fragment RESERVED_237 : '\u0000' ;
fragment RESERVED_238 : '\u0000' ;
fragment RESERVED_239 : '\u0000' ;
fragment RESERVED_240 : '\u0000' ;
fragment RESERVED_241 : '\u0000' ;
fragment RESERVED_242 : '\u0000' ;
fragment RESERVED_243 : '\u0000' ;
fragment RESERVED_244 : '\u0000' ;
fragment RESERVED_245 : '\u0000' ;
fragment RESERVED_246 : '\u0000' ;
fragment RESERVED_247 : '\u0000' ;
fragment RESERVED_248 : '\u0000' ;
fragment RESERVED_249 : '\u0000' ;
fragment RESERVED_250 : '\u0000' ;
fragment RESERVED_251 : '\u0000' ;
fragment RESERVED_252 : '\u0000' ;
fragment RESERVED_253 : '\u0000' ;
fragment RESERVED_254 : '\u0000' ;
fragment RESERVED_255 : '\u0000' ;

// ---- right after the mark: the opening quote ------------------------------------------------
mode QUOTE_START;
SQ_START     : SQ_OPEN -> type(SINGLE_QUOTE), mode(SINGLE_QUOTED) ;
DQ_START     : DQ_OPEN -> more, mode(DOUBLE_QUOTED) ;
SB_START     : SB_OPEN -> more, mode(SQUARE_QUOTED) ;
GR_START     : GR_OPEN -> more, mode(GRAVE_QUOTED) ;
QUOTE_START_OTHER : . -> type(UNEXPECTED_CHAR), popMode ;

// ---- 'string': text and $( ) expansions ------------------------------------------------------
mode SINGLE_QUOTED;
SQ_TEXT       : ( ~['$"[`] | OTHER_QUOTE | '$' ~['(] )+ -> type(STRING_TEXT) ;
SQ_DOLLAR     : '$' -> type(STRING_TEXT) ;
SQ_DSE_OPEN   : '$(' -> type(DOLLAR_LPAREN), pushMode(EXPANSION) ;
SQ_END        : SQ_CLOSE -> type(SINGLE_QUOTE), popMode ;

// ---- "name", [name], `name`: one TEXT token ----------------------------------------------------
mode DOUBLE_QUOTED;
DQ_CHARS : ~["]+ -> more ;
DQ_END   : DQ_CLOSE -> type(TEXT), popMode ;
DQ_UNTERMINATED : EOF -> type(UNEXPECTED_CHAR), popMode ;

mode SQUARE_QUOTED;
SB_CHARS : ~[\]]+ -> more ;
SB_END   : SB_CLOSE -> type(TEXT), popMode ;
SB_UNTERMINATED : EOF -> type(UNEXPECTED_CHAR), popMode ;

mode GRAVE_QUOTED;
GR_CHARS : ~[`]+ -> more ;
GR_END   : GR_CLOSE -> type(TEXT), popMode ;
GR_UNTERMINATED : EOF -> type(UNEXPECTED_CHAR), popMode ;

// ---- $( ... ) inside a 'string' ---------------------------------------------------------------
mode EXPANSION;
EX_WS         : [ \t\r\n\u00A0]+ -> skip ;
EX_LPAREN     : '(' -> type(LPAREN), pushMode(EXPANSION) ;
EX_RPAREN     : ')' -> type(RPAREN), popMode ;
EX_COMMA      : ',' -> type(COMMA) ;
EX_DOT        : '.' -> type(DOT) ;
EX_EQ         : '=' -> type(EQ) ;
EX_PLUS       : '+' -> type(PLUS) ;
EX_MINUS      : '-' -> type(MINUS) ;
EX_STAR       : '*' -> type(STAR) ;
EX_DIV        : '/' -> type(DIV) ;
EX_TWOPOINTS  : '&' -> type(TWOPOINTS) ;
EX_REAL       : ( DIGIT+ '.' DIGIT* | '.' DIGIT+ ) -> type(REAL) ;
EX_INTEGER    : DIGIT+ -> type(INTEGER) ;
EX_IDENTIFIER : ID_START ID_PART* -> type(IDENTIFIER) ;

// ---- closing quotes (only reached while a quote of some kind is open) -------------------------
fragment SQ_CLOSE : '\'' {TryCloseQuote(QlikLexer.QuoteKind.Single)}? ;         // 288, predicate 8
fragment DQ_CLOSE : '"'  {TryCloseQuote(QlikLexer.QuoteKind.Double)}? ;         // 289, predicate 9
fragment SB_CLOSE : ']'  {TryCloseQuote(QlikLexer.QuoteKind.Square)}? ;         // 290, predicate 10
fragment GR_CLOSE : '`'  {TryCloseQuote(QlikLexer.QuoteKind.Grave)}? ;          // 291, predicate 11
