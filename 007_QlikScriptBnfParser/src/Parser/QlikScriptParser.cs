/*
 * Builds a syntax tree from a lexer's token list for a script language of LOAD, SQL, variable
 * assignments and IF/FOR/DO/SWITCH/SUB blocks. Parse strips whitespace tokens and then calls
 * ParseStatement repeatedly. ParseStatement picks a statement-specific recursive-descent method
 * from the first keyword, and those methods call back into ParseStatement for block bodies and
 * into the expression chain, which runs from OR down to primary terms. Every method moves one
 * shared cursor over the token list through a few small helpers. A ParseException from any depth
 * unwinds to Parse, which records an error node and skips ahead to a likely statement start. The
 * BNF specification supplies two lookups: function names that mark aggregation calls, and the
 * numbers of literal statement keywords used during recovery.
 */
using QlikScriptBnfParser.Ast;
using QlikScriptBnfParser.Lexer;
using QlikScriptBnfParser.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QlikScriptBnfParser.Parser;

/// <summary>
/// Parser for Qlik Script that builds an AST from tokens and BNF specification
/// </summary>
public sealed class QlikScriptParser
{
    private readonly BnfSpecification _spec;
    private readonly BnfSemanticAnalyzer _semanticAnalyzer;
    /// <summary>
    /// Keyed by definition number; ToDictionary throws ArgumentException if two definitions share a
    /// number, so the specification must keep numbers unique for the constructor to succeed.
    /// </summary>
    private readonly Dictionary<int, BnfDefinition> _defsByNumber;
    /// <summary>
    /// Case-insensitive name lookup that ParseIdentifierOrFunctionCall consults to set the
    /// aggregation flag on function calls.
    /// </summary>
    private readonly Dictionary<string, BnfDefinition> _defsByName;
    /// <summary>
    /// Numbers of the literal, non-empty script-statement definitions; RecoverToNextStatement stops
    /// in front of a keyword token whose BnfNumber is in this set.
    /// </summary>
    private readonly HashSet<int> _statementStarters;
    /// <summary>
    /// Per-parse state: Parse replaces the list and resets the cursor, so two Parse calls running
    /// at once on one instance would share and corrupt the same cursor.
    /// </summary>
    private List<Token> _tokens = new();
    /// <summary>
    /// Index of the current token; it may move past the end of the list, which IsAtEnd and Current
    /// treat as end of input.
    /// </summary>
    private int _position;

    /// <summary>
    /// Builds a default semantic analyzer from the same specification.
    /// </summary>
    public QlikScriptParser(BnfSpecification spec) : this(spec, new BnfSemanticAnalyzer(spec))
    {
    }

    public QlikScriptParser(BnfSpecification spec, BnfSemanticAnalyzer semanticAnalyzer)
    {
        _spec = spec;
        _semanticAnalyzer = semanticAnalyzer;
        _defsByNumber = spec.BnfDefs.ToDictionary(d => d.Nbr);
        // Definitions without a name are left out, and names that differ only by case are grouped
        // together; First keeps the earliest of them in BnfDefs order.
        _defsByName = spec.BnfDefs.Where(d => !string.IsNullOrEmpty(d.Name))
            .GroupBy(d => d.Name!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        
        // For example, a definition with ScriptStatement and BnfLiteral set and a non-empty Str
        // adds its Nbr here; if any of the three tests fails, the definition is left out.
        _statementStarters = spec.BnfDefs
            .Where(d => d.ScriptStatement && d.BnfLiteral && !string.IsNullOrEmpty(d.Str))
            .Select(d => d.Nbr)
            .ToHashSet();
    }

    public BnfSemanticAnalyzer SemanticAnalyzer => _semanticAnalyzer;

    /// <summary>
    /// Parse tokens into an AST
    /// </summary>
    public ScriptNode Parse(List<Token> tokens)
    {
        // Whitespace is dropped so that Peek(1), Peek(2), PreviousIs and NextIs see only
        // meaningful neighbours. Comment tokens stay and are skipped by SkipComments at each
        // statement start.
        _tokens = tokens.Where(t => t.Type != TokenType.Whitespace).ToList();
        _position = 0;

        var script = new ScriptNode
        {
            StartPosition = 0,
            Line = 1,
            Column = 1
        };

        // Each pass must consume input or throw; ParseStatement returns null only once
        // SkipComments has reached the end.
        while (!IsAtEnd())
        {
            try
            {
                var stmt = ParseStatement();
                if (stmt != null)
                {
                    // A statement goes into both lists, while error nodes go only into Children,
                    // so Statements holds successful parses and Children holds the full sequence
                    // in source order.
                    script.Statements.Add(stmt);
                    script.Children.Add(stmt);
                }
            }
            catch (ParseException ex)
            {
                // Error recovery: skip to next statement
                var errorNode = new ErrorNode(ex.Message, GetCurrentTokenValue())
                {
                    StartPosition = Current()?.Position ?? 0,
                    Line = Current()?.Line ?? 1,
                    Column = Current()?.Column ?? 1
                };
                // The error node is placed at the token where the failure was found, which may be
                // well inside the statement rather than at its start.
                script.Children.Add(errorNode);
                // Without this skip, the next ParseStatement would restart on the same broken
                // tokens.
                RecoverToNextStatement();
            }
        }

        return script;
    }

    /// <summary>
    /// Parse a single statement
    /// </summary>
    private StatementNode? ParseStatement()
    {
        // Comments are consumed here, so every parse method called below starts on a real token.
        SkipComments();
        
        if (IsAtEnd())
            return null;

        // Peek(1) and Peek(2) below read relative to this token.
        var token = Current();
        if (token == null)
            return null;

        // Comment token
        if (token.Type == TokenType.LineComment || token.Type == TokenType.BlockComment)
        {
            Advance();
            return new GenericStatementNode("Comment")
            {
                StartPosition = token.Position,
                Line = token.Line,
                Column = token.Column
            };
        }

        // Check for labeled LOAD/SQL statement
        if (token.Type == TokenType.Identifier || token.Type == TokenType.QuotedIdentifier)
        {
            // A label is a name followed by a colon. For "Sales: LEFT JOIN LOAD ...", Peek(1) is
            // the colon and Peek(2) is LEFT, which IsLoadStatementStart accepts.
            var peek1 = Peek(1);
            if (peek1?.Type == TokenType.Colon)
            {
                // This is a label: check if next token is LOAD or SQL
                var peek2 = Peek(2);
                // If the third token is neither a LOAD prefix nor SQL, control falls through to
                // the keyword switch, where a label token usually ends up in
                // ParseGenericStatement.
                if (peek2 != null)
                {
                    var keyword = peek2.Value.ToUpperInvariant();
                    if (IsLoadStatementStart(keyword))
                    {
                        return ParseLoadStatementWithLabel();
                    }
                    if (keyword == "SQL")
                    {
                        return ParseSqlStatementWithLabel();
                    }
                }
            }
        }

        // Keywords or identifiers that start statements
        if (token.Type == TokenType.Keyword || token.Type == TokenType.Identifier)
        {
            // Identifiers go through the switch as well as keywords, and upper-casing makes the
            // match case-insensitive, so "let" or "Load" dispatch the same way as the upper-case
            // forms.
            var value = token.Value.ToUpperInvariant();

            // Each branch starts with the cursor on the keyword itself; most handlers skip it with
            // Advance, and ParseLoadStatement reads it as a prefix or as LOAD.
            return value switch
            {
                "LOAD" => ParseLoadStatement(),
                "SQL" => ParseSqlStatement(),
                "LET" => ParseVariableAssignment(isLet: true),
                "SET" => ParseVariableAssignment(isLet: false),
                "IF" => ParseIfStatement(),
                "FOR" => ParseForStatement(),
                "SUB" => ParseSubStatement(),
                "CALL" => ParseCallStatement(),
                "EXIT" => ParseExitStatement(),
                "DO" => ParseDoStatement(),
                "SWITCH" => ParseSwitchStatement(),
                "DROP" => ParseDropStatement(),
                "RENAME" => ParseRenameStatement(),
                "COMMENT" => ParseCommentStatement(),
                "STORE" => ParseStoreStatement(),
                "TRACE" => ParseTraceStatement(),
                "DIRECTORY" => ParseDirectoryStatement(),
                "CONNECT" => ParseConnectStatement(),
                "DISCONNECT" => ParseDisconnectStatement(),
                "BINARY" => ParseBinaryStatement(),
                "EXECUTE" => ParseExecuteStatement(),
                "LOOSEN" or "UNLOOSEN" => ParseLoosenStatement(),
                "QUALIFY" or "UNQUALIFY" => ParseQualifyStatement(),
                "TAG" or "UNTAG" => ParseTagStatement(),
                "SECTION" => ParseSectionStatement(),
                "LEFT" or "JOIN" or "KEEP" or "ADD" or "BUFFER" or "SAMPLE" or "GENERIC" or "MAPPING" or "PARTIAL" or "REPLACE" or "FIRST" or "INNER" or "MERGE" or "OUTER" or "RIGHT" or "HIERARCHY" or "CROSSTABLE" or "SEMANTIC" or "CONCATENATE" or "HIERARCHYBELONGSTO" or "INTERVALMATCH" or "NOCONCATENATE" => ParseLoadStatement(),
                _ => ParseGenericStatement()
            };
        }

        // Check for assignment without LET/SET (implicit assignment)
        if (token.Type == TokenType.Identifier)
        {
            var peek = Peek(1);
            if (peek?.Type == TokenType.Equals)
            {
                return ParseVariableAssignment(isLet: false);
            }
        }

        // Fallback: parse as generic statement
        return ParseGenericStatement();
    }

    /// <summary>
    /// Check if a keyword starts a LOAD statement
    /// </summary>
    private bool IsLoadStatementStart(string keyword)
    {
        // Holds the same prefix words as the dispatch switch in ParseStatement plus LOAD itself; a
        // word added to one list also needs adding to the other for labeled and unlabeled forms to
        // act alike.
        return keyword switch
        {
            "LOAD" or "JOIN" or "KEEP" or "LEFT" or "ADD" or "BUFFER" or "SAMPLE" or 
            "CONCATENATE" or "CROSSTABLE" or "FIRST" or "INNER" or "MERGE" or "OUTER" or 
            "RIGHT" or "GENERIC" or "MAPPING" or "PARTIAL" or "REPLACE" or "HIERARCHY" or
            "HIERARCHYBELONGSTO" or "INTERVALMATCH" or "NOCONCATENATE" or "SEMANTIC" => true,
            _ => false
        };
    }

    /// <summary>
    /// Parse a labeled LOAD statement (Label: LOAD)
    /// </summary>
    private LoadStatementNode ParseLoadStatementWithLabel()
    {
        // Non-null because ParseStatement has already checked this token and the two after it.
        var labelToken = Current()!;
        // Bracketed, double-quoted or backtick-quoted labels lose their delimiters, so "[My
        // Table]" becomes My Table.
        var labelName = StripQuotes(labelToken.Value);
        Advance(); // skip label
        Advance(); // skip :
        
        // The LOAD node's own position is the first prefix or LOAD token; only TableNameNode
        // carries the label's position.
        var loadNode = ParseLoadStatement();
        loadNode.TableNameNode = new IdentifierNode(labelName)
        {
            StartPosition = labelToken.Position,
            Line = labelToken.Line,
            Column = labelToken.Column,
            IsTableName = true
        };
        
        return loadNode;
    }

    /// <summary>
    /// Parse a labeled SQL statement (Label: SQL)
    /// </summary>
    private SqlStatementNode ParseSqlStatementWithLabel()
    {
        // Same sequence as the labeled LOAD case: the label and colon are consumed and the table
        // name is attached after ParseSqlStatement returns.
        var labelToken = Current()!;
        var labelName = StripQuotes(labelToken.Value);
        Advance(); // skip label
        Advance(); // skip :
        
        var sqlNode = ParseSqlStatement();
        sqlNode.TableNameNode = new IdentifierNode(labelName)
        {
            StartPosition = labelToken.Position,
            Line = labelToken.Line,
            Column = labelToken.Column,
            IsTableName = true
        };
        
        return sqlNode;
    }

    /// <summary>
    /// Parse a LOAD statement (handles prefixes like LEFT, JOIN, etc.)
    /// </summary>
    private LoadStatementNode ParseLoadStatement()
    {
        // The node is positioned at the first prefix, or at LOAD if there is none.
        var loadNode = new LoadStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // Collect prefixes
        while (!IsAtEnd() && !CurrentIs("LOAD"))
        {
            // Every token before LOAD is stored upper-cased, including punctuation and arguments,
            // so "Left Join (Orders) Load" gives the prefixes LEFT, JOIN, (, ORDERS and ). The
            // loop stops only at LOAD or at end of input, not at a semicolon.
            var prefix = Current()?.Value.ToUpperInvariant();
            if (prefix == null)
                break;
            
            loadNode.Prefixes.Add(prefix);
            Advance();
        }

        // Expect LOAD keyword
        if (!Expect("LOAD"))
        {
            // Reached only when input ends before any LOAD; the exception unwinds to Parse.
            throw new ParseException("Expected LOAD keyword");
        }

        // Parse field list
        ParseFieldList(loadNode);

        // Parse rest of LOAD statement
        while (!IsAtEnd() && !CurrentIs(";"))
        {
            // Clauses may appear in any order until the semicolon. Each source clause overwrites
            // Source, so the last one read wins.
            var keyword = Current()?.Value.ToUpperInvariant();
            
            switch (keyword)
            {
                case "FROM":
                    Advance();
                    loadNode.Source = ParseFromClause();
                    break;

                case "INLINE":
                    Advance();
                    loadNode.Source = ParseInlineClause();
                    break;

                // The token is captured before ParseIdentifier advances, so the node gets the
                // table name's own position.
                case "RESIDENT":
                    Advance();
                    var residentToken = Current();
                    var residentName = ParseIdentifier();
                    loadNode.Source = new IdentifierNode(residentName)
                    {
                        StartPosition = residentToken?.Position ?? 0,
                        Line = residentToken?.Line ?? 1,
                        Column = residentToken?.Column ?? 1,
                        IsTableName = true
                    };
                    break;

                // The row-count expression is stored as the Source node itself.
                case "AUTOGENERATE":
                    Advance();
                    loadNode.Source = ParseExpression();
                    break;

                case "WHERE":
                    Advance();
                    loadNode.WhereClause = ParseExpression();
                    break;

                case "WHILE":
                    Advance();
                    ParseExpression();
                    break;

                // Expect throws if BY does not follow GROUP, which abandons the whole LOAD
                // statement.
                case "GROUP":
                    Advance();
                    Expect("BY");
                    ParseGroupByList(loadNode);
                    break;

                case "ORDER":
                    Advance();
                    Expect("BY");
                    ParseOrderByList(loadNode);
                    break;

                // Consuming one unrecognised token keeps the loop moving forward so it cannot spin
                // on the same token.
                default:
                    // Unknown clause, skip
                    Advance();
                    break;
            }
        }

        // Consume semicolon
        TryConsume(";");

        return loadNode;
    }

    /// <summary>
    /// Parse field list in LOAD statement
    /// </summary>
    private void ParseFieldList(LoadStatementNode loadNode)
    {
        // Handle * (all fields)
        if (CurrentIs("*"))
        {
            // A leading "*" is turned into a field node by hand instead of going through the
            // expression parser. "*" alone ends the list, while "*, Extra" goes on to parse Extra.
            loadNode.Fields.Add(new IdentifierNode("*")
            {
                StartPosition = Current()?.Position ?? 0,
                Line = Current()?.Line ?? 1,
                Column = Current()?.Column ?? 1,
                IsFieldName = true
            });
            Advance();
            if (!TryConsume(","))
                return;
        }

        do
        {
            // A null result, where ParseExpression found no term to start on, is dropped, and the
            // list then continues only if a comma follows.
            var field = ParseFieldExpression();
            if (field != null)
            {
                loadNode.Fields.Add(field);
            }
        }
        while (TryConsume(","));
    }

    /// <summary>
    /// Parse a field expression (expression AS alias)
    /// </summary>
    private AstNode? ParseFieldExpression()
    {
        // The alias check runs after the whole expression, so in "Price * Qty AS Total" the alias
        // applies to the product.
        var expr = ParseExpression();

        // Check for AS alias
        if (CurrentIs("AS"))
        {
            Advance();
            var alias = ParseIdentifier();
            
            // Result shape: a FieldAlias node with the expression as its first child and the alias
            // name as its second; without an expression, it has only the name and takes the
            // default position.
            var aliasNode = new ExpressionNode("FieldAlias")
            {
                StartPosition = expr?.StartPosition ?? 0,
                Line = expr?.Line ?? 1,
                Column = expr?.Column ?? 1
            };
            if (expr != null)
            {
                aliasNode.Children.Add(expr);
            }
            aliasNode.Children.Add(new IdentifierNode(alias) { IsFieldName = true });
            
            return aliasNode;
        }

        return expr;
    }

    /// <summary>
    /// Parse FROM clause
    /// </summary>
    private AstNode? ParseFromClause()
    {
        // Child count depends on the first token: one for a string or name, none otherwise; a
        // format block adds no children.
        var source = new ExpressionNode("FromSource")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // File path or quoted string
        if (Current()?.Type == TokenType.String)
        {
            // The token text is kept as it is, so a quoted path keeps its quotes.
            source.Children.Add(new LiteralNode("String", Current()!.Value)
            {
                StartPosition = Current()!.Position,
                Line = Current()!.Line,
                Column = Current()!.Column
            });
            Advance();
        }
        else if (Current()?.Type == TokenType.Identifier || Current()?.Type == TokenType.QuotedIdentifier)
        {
            // Unlike ParseIdentifier, no quote stripping happens here, so a bracketed name keeps
            // its brackets.
            source.Children.Add(new IdentifierNode(Current()!.Value)
            {
                StartPosition = Current()!.Position,
                Line = Current()!.Line,
                Column = Current()!.Column
            });
            Advance();
        }

        // Optional format specification (...)
        if (CurrentIs("("))
        {
            // Expect throws if the format block is not closed by ")".
            Advance();
            ParseFormatSpec(source);
            Expect(")");
        }

        return source;
    }

    /// <summary>
    /// Parse INLINE clause
    /// </summary>
    private AstNode? ParseInlineClause()
    {
        var source = new ExpressionNode("InlineData")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // Three forms are accepted: separate bracket tokens, a single bracketed token from the
        // lexer, or a string literal. Any other token leaves InlineData with no children.
        if (CurrentIs("["))
        {
            Advance();
            
            // Collect inline data until matching ]
            var sb = new System.Text.StringBuilder();
            // Depth counts the opening bracket already consumed. Nested pairs raise and lower it,
            // and the outer "]" brings it to 0 without being appended.
            int bracketDepth = 1;
            
            while (!IsAtEnd() && bracketDepth > 0)
            {
                if (CurrentIs("["))
                    bracketDepth++;
                else if (CurrentIs("]"))
                    bracketDepth--;
                
                if (bracketDepth > 0)
                {
                    // Token values are joined with no separator, and whitespace tokens were
                    // already removed, so "[a, b]" given as separate tokens yields "a,b".
                    sb.Append(Current()?.Value ?? "");
                    Advance();
                }
            }
            
            // On a balanced block the loop stops with "]" current; if input ran out first, this
            // throws.
            Expect("]");
            
            source.Children.Add(new LiteralNode("InlineText", sb.ToString()));
        }
        else if (Current()?.Type == TokenType.QuotedIdentifier && Current()!.Value.StartsWith('['))
        {
            // The lexer reads a whole [...] block as one token, so its text is the data exactly as written.
            var raw = Current()!.Value;
            // With a closing bracket the text "[x,y]" becomes "x,y"; an unclosed token loses only
            // its leading "[".
            source.Children.Add(new LiteralNode("InlineText", raw.EndsWith(']') ? raw[1..^1] : raw[1..]));
            Advance();
        }
        else if (Current()?.Type == TokenType.String)
        {
            source.Children.Add(new LiteralNode("String", Current()!.Value));
            Advance();
        }

        return source;
    }

    /// <summary>
    /// Parse format specification within parentheses
    /// </summary>
    private void ParseFormatSpec(ExpressionNode source)
    {
        // Collect everything until closing paren
        while (!IsAtEnd() && !CurrentIs(")"))
        {
            // Just consume format tokens, they're not critical for AST
            Advance();

            // Handle "IS" keyword
            if (CurrentIs("IS"))
            {
                Advance();
                Advance();
            }

            // The loop exits when ")" is current or input ends, leaving the ")" for the Expect in
            // ParseFromClause.
            TryConsume(",");
        }
    }

    /// <summary>
    /// Parse GROUP BY list
    /// </summary>
    private void ParseGroupByList(LoadStatementNode loadNode)
    {
        // Entries are comma-separated expressions; a null entry is dropped, but a following comma
        // still continues the list.
        do
        {
            var expr = ParseExpression();
            if (expr != null)
            {
                loadNode.GroupBy.Add(expr);
            }
        }
        while (TryConsume(","));
    }

    /// <summary>
    /// Parse ORDER BY list
    /// </summary>
    private void ParseOrderByList(LoadStatementNode loadNode)
    {
        // ASC or DESC is consumed after each non-null expression but not recorded, so OrderBy
        // holds only the expressions.
        do
        {
            var expr = ParseExpression();
            if (expr != null)
            {
                // Skip ASC/DESC
                if (CurrentIs("ASC") || CurrentIs("DESC"))
                {
                    Advance();
                }
                
                loadNode.OrderBy.Add(expr);
            }
        }
        while (TryConsume(","));
    }

    /// <summary>
    /// Parse SQL statement
    /// </summary>
    private SqlStatementNode ParseSqlStatement()
    {
        var sqlNode = new SqlStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // The cursor is on SQL whether it was reached directly or through the labeled path.
        Advance(); // Skip SQL keyword

        // Collect SQL text until semicolon
        var sb = new StringBuilder();
        // Tokens are joined with single spaces whatever the original spacing, so "SELECT a,b FROM
        // t" is stored as "SELECT a , b FROM t"; Trim removes the trailing space.
        while (!IsAtEnd() && !CurrentIs(";"))
        {
            sb.Append(Current()?.Value ?? "");
            sb.Append(' ');
            Advance();
        }

        sqlNode.SqlText = sb.ToString().Trim();

        TryConsume(";");

        return sqlNode;
    }

    /// <summary>
    /// Parse LET/SET variable assignment
    /// </summary>
    private VariableAssignmentNode ParseVariableAssignment(bool isLet)
    {
        // The node starts at LET or SET when present, otherwise at the variable name.
        var node = new VariableAssignmentNode(isLet)
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // Skip LET/SET keyword
        if (CurrentIs("LET") || CurrentIs("SET"))
        {
            // Skipped only when present, so the same code also serves assignments without a
            // keyword.
            Advance();
        }

        node.VariableName = ParseIdentifier();
        // The "=" is consumed here before ParseExpression runs; otherwise the comparison level
        // would read it as an equality operator.
        Expect("=");
        // The value is parsed as an expression; tokens it does not use and that are not a
        // semicolon are left for the next statement.
        node.Value = ParseExpression();

        // The semicolon is optional, so end of input or a following block keyword also ends the
        // assignment.
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse IF statement
    /// </summary>
    private IfStatementNode ParseIfStatement()
    {
        var node = new IfStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip IF

        // The condition ends at THEN because THEN is not an operator at any expression level.
        node.Condition = ParseExpression();

        Expect("THEN");

        // Single-line IF without END IF
        if (!HasEndIf())
        {
            var singleStmt = ParseStatement();
            if (singleStmt != null)
            {
                node.ThenStatements.Add(singleStmt);
            }
            return node;
        }

        // Parse THEN statements
        while (!IsAtEnd() && !CurrentIs("ELSE") && !CurrentIs("ELSEIF") && !CurrentIs("END"))
        {
            var stmt = ParseStatement();
            if (stmt != null)
            {
                node.ThenStatements.Add(stmt);
            }
        }

        // Additional ELSEIF clauses
        while (CurrentIs("ELSEIF"))
        {
            Advance();
            var condition = ParseExpression();
            Expect("THEN");

            var elseIfStatements = new List<StatementNode>();
            while (!IsAtEnd() && !CurrentIs("ELSE") && !CurrentIs("ELSEIF") && !CurrentIs("END"))
            {
                var stmt = ParseStatement();
                if (stmt != null)
                {
                    elseIfStatements.Add(stmt);
                }
            }

            if (condition != null)
            {
                // Each ELSEIF is kept as a pair of its condition and its own statement list, in
                // source order.
                node.ElseIfClauses.Add((condition, elseIfStatements));
            }
        }

        // ELSE clause
        if (CurrentIs("ELSE"))
        {
            Advance();
            while (!IsAtEnd() && !CurrentIs("END"))
            {
                var stmt = ParseStatement();
                if (stmt != null)
                {
                    node.ElseStatements.Add(stmt);
                }
            }
        }

        // END IF
        Expect("END");
        TryConsume("IF");
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Check if we have END IF pattern (lookahead)
    /// </summary>
    private bool HasEndIf()
    {
        // CurrentIs, PreviousIs and NextIs all read _position, so the scan moves the real cursor
        // and restores it on both exits.
        var savedPos = _position;
        // Depth starts at 1 for the IF being parsed. For "IF a THEN IF b THEN x; END IF END IF",
        // the inner IF raises it to 2 and the two END IF pairs bring it to 1 and then 0, returning
        // true.
        var depth = 1;
        
        while (_position < _tokens.Count)
        {
            // The IF of an END IF pair and If() used as a function must not open a new level,
            // otherwise a function call in a condition would demand an extra END IF.
            if (CurrentIs("IF") && !PreviousIs("END") && !IsIfFunctionCall())
            {
                depth++;
            }
            else if (CurrentIs("END") && NextIs("IF"))
            {
                depth--;
                if (depth == 0)
                {
                    _position = savedPos;
                    return true;
                }
            }
            
            // In the worst case the scan runs to the end of the token list on every IF, since it
            // does not stop at its own statement.
            _position++;
        }
        
        _position = savedPos;
        return false;
    }

    /// <summary>
    /// Tells whether the IF at the current position is the If() function inside an expression
    /// </summary>
    private bool IsIfFunctionCall()
    {
        // Only "IF" directly followed by "(" can be a function call; at the first token of the
        // input it always counts as a block IF.
        if (!NextIs("(") || _position == 0)
            return false;
        var prev = _tokens[_position - 1];
        // The IF of an END IF pair ends a block, so an IF after it opens a new block
        if (prev.Value.Equals("IF", StringComparison.OrdinalIgnoreCase))
            return !(_position >= 2 && _tokens[_position - 2].Value.Equals("END", StringComparison.OrdinalIgnoreCase));
        // Any of these just before "IF(" puts it inside an expression: "LET x = If(a, 1, 2)" has
        // "=" before it, so it is a function. "; IF (a > 1) THEN" has ";" before it, which is not
        // in the list, so it opens a block.
        return prev.Type == TokenType.Equals || prev.Type == TokenType.Comparison ||
               prev.Type == TokenType.Ampersand || prev.Type == TokenType.LeftParen ||
               new[] { ",", "+", "-", "*", "/", "LOAD", "AND", "OR", "XOR", "NOT", "WHERE", "WHEN", "WHILE", "UNTIL", "CASE", "TO", "STEP", "IN", "ELSEIF" }
                   .Contains(prev.Value, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Parse FOR statement
    /// </summary>
    private StatementNode ParseForStatement()
    {
        // The node is created before the form is known; in the FOR EACH case only its position is
        // used.
        var node = new ForStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip FOR

        // Check if it's FOR EACH or simple FOR
        if (CurrentIs("EACH"))
        {
            return ParseForEachFromFor(node);
        }

        // The counting form is "FOR i = start TO end [STEP n]".
        node.VariableName = ParseIdentifier();
        Expect("=");
        node.StartValue = ParseExpression();

        Expect("TO");
        node.EndValue = ParseExpression();

        if (CurrentIs("STEP"))
        {
            Advance();
            node.StepValue = ParseExpression();
        }

        // Parse statements until NEXT
        while (!IsAtEnd() && !CurrentIs("NEXT"))
        {
            // Nested loops consume their own NEXT, so the NEXT that ends this loop belongs to this
            // FOR.
            var stmt = ParseStatement();
            if (stmt != null)
            {
                node.Statements.Add(stmt);
            }
        }

        Expect("NEXT");
        // A repeated loop variable after NEXT is consumed when its text matches the name
        // case-insensitively; otherwise that token is left for the next statement.
        TryConsume(node.VariableName);
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse FOR ... EACH from FOR statement
    /// </summary>
    private ForEachStatementNode ParseForEachFromFor(ForStatementNode baseNode)
    {
        // The position comes from the FOR token passed in, because the cursor is now on EACH.
        var node = new ForEachStatementNode
        {
            StartPosition = baseNode.StartPosition,
            Line = baseNode.Line,
            Column = baseNode.Column
        };

        Advance(); // Skip EACH

        node.VariableName = ParseIdentifier();
        Expect("IN");

        // The collection is a single expression that ends at the first token no expression level
        // accepts.
        node.Collection = ParseExpression();

        // Parse statements until NEXT
        while (!IsAtEnd() && !CurrentIs("NEXT"))
        {
            var stmt = ParseStatement();
            if (stmt != null)
            {
                node.Statements.Add(stmt);
            }
        }

        Expect("NEXT");
        TryConsume(node.VariableName);
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse SUB statement
    /// </summary>
    private SubStatementNode ParseSubStatement()
    {
        var node = new SubStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip SUB

        // "SUB Log(msg, level)" gives the name Log and the parameters msg and level.
        node.Name = ParseIdentifier();

        // Parameters
        if (CurrentIs("("))
        {
            Advance();
            // Commas are optional here, so names separated only by their own tokens are also read
            // as parameters.
            while (!IsAtEnd() && !CurrentIs(")"))
            {
                node.Parameters.Add(ParseIdentifier());
                TryConsume(",");
            }
            Expect(")");
        }

        // Parse body until END SUB or ENDSUB
        while (!IsAtEnd() && !CurrentIs("END") && !CurrentIs("ENDSUB"))
        {
            var stmt = ParseStatement();
            if (stmt != null)
            {
                node.Statements.Add(stmt);
            }
        }

        // Accepts ENDSUB, END SUB, or END alone.
        if (CurrentIs("ENDSUB"))
        {
            Advance();
        }
        else
        {
            Expect("END");
            TryConsume("SUB");
        }
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse CALL statement
    /// </summary>
    private CallStatementNode ParseCallStatement()
    {
        var node = new CallStatementNode
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip CALL

        node.SubroutineName = ParseIdentifier();

        if (CurrentIs("("))
        {
            Advance();
            // An argument that is not an expression and is not followed by a comma breaks the
            // loop; without that exit, the cursor could stay on the same token forever.
            while (!IsAtEnd() && !CurrentIs(")"))
            {
                var arg = ParseExpression();
                if (arg != null)
                {
                    node.Arguments.Add(arg);
                }
                if (!TryConsume(",") && arg == null)
                    break;
            }
            Expect(")");
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse EXIT statement
    /// </summary>
    private StatementNode ParseExitStatement()
    {
        var node = new GenericStatementNode("ExitStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip EXIT

        // The optional target keyword is kept as a raw token in Tokens rather than as a child
        // node.
        if (CurrentIs("DO") || CurrentIs("FOR") || CurrentIs("SCRIPT") || CurrentIs("SUB") || CurrentIs("SWITCH"))
        {
            node.Tokens.Add(Current()!);
            Advance();
        }

        // Optional WHEN condition
        if (CurrentIs("WHEN"))
        {
            Advance();
            var condition = ParseExpression();
            if (condition != null)
            {
                // A WHEN condition becomes the only child, so an EXIT without one has no children.
                node.Children.Add(condition);
            }
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse DO statement
    /// </summary>
    private StatementNode ParseDoStatement()
    {
        // Children end up in source order: an optional leading condition, the body statements,
        // then an optional trailing condition; nothing else marks which is which.
        var node = new GenericStatementNode("DoStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip DO

        // Optional WHILE/UNTIL condition
        if (CurrentIs("WHILE") || CurrentIs("UNTIL"))
        {
            Advance();
            var condition = ParseExpression();
            if (condition != null)
            {
                node.Children.Add(condition);
            }
        }

        // Parse statements until LOOP
        while (!IsAtEnd() && !CurrentIs("LOOP"))
        {
            var stmt = ParseStatement();
            if (stmt != null)
            {
                node.Children.Add(stmt);
            }
        }

        Expect("LOOP");

        // Optional WHILE/UNTIL condition after LOOP
        if (CurrentIs("WHILE") || CurrentIs("UNTIL"))
        {
            Advance();
            var condition = ParseExpression();
            if (condition != null)
            {
                node.Children.Add(condition);
            }
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse SWITCH statement
    /// </summary>
    private StatementNode ParseSwitchStatement()
    {
        // Children form one flat list: the switch expression first, then each CASE expression
        // followed by the statements under it, in source order.
        var node = new GenericStatementNode("SwitchStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip SWITCH

        // Switch expression
        var switchExpr = ParseExpression();
        if (switchExpr != null)
        {
            node.Children.Add(switchExpr);
        }

        // Parse statements until END
        while (!IsAtEnd() && !CurrentIs("END"))
        {
            if (CurrentIs("CASE"))
            {
                Advance();
                var caseExpr = ParseExpression();
                if (caseExpr != null)
                {
                    node.Children.Add(caseExpr);
                }
            }
            else if (CurrentIs("DEFAULT"))
            {
                // DEFAULT is consumed with no marker, so its statements follow directly after the
                // last case's statements.
                Advance();
            }
            else
            {
                var stmt = ParseStatement();
                if (stmt != null)
                {
                    node.Children.Add(stmt);
                }
            }
        }

        Expect("END");
        TryConsume("SWITCH");
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse DROP statement
    /// </summary>
    private StatementNode ParseDropStatement()
    {
        var node = new GenericStatementNode("DropStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip DROP

        // With neither keyword present, both flags stay false and the names are left untyped.
        var isTable = false;
        var isField = false;

        // The plural and singular forms are both accepted, and the keyword token is kept in
        // Tokens.
        if (CurrentIs("TABLE") || CurrentIs("TABLES"))
        {
            isTable = true;
            node.Tokens.Add(Current()!);
            Advance();
        }
        else if (CurrentIs("FIELD") || CurrentIs("FIELDS"))
        {
            isField = true;
            node.Tokens.Add(Current()!);
            Advance();
        }

        // Parse identifiers
        do
        {
            var identToken = Current();
            var identName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(identName)
            {
                StartPosition = identToken?.Position ?? 0,
                Line = identToken?.Line ?? 1,
                Column = identToken?.Column ?? 1,
                IsTableName = isTable,
                IsFieldName = isField
            });
        }
        while (TryConsume(","));

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse RENAME statement
    /// </summary>
    private StatementNode ParseRenameStatement()
    {
        var node = new GenericStatementNode("RenameStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip RENAME

        var isTable = false;
        var isField = false;

        // Only the singular forms TABLE and FIELD are recognised here.
        if (CurrentIs("TABLE"))
        {
            isTable = true;
            node.Tokens.Add(Current()!);
            Advance();
        }
        else if (CurrentIs("FIELD"))
        {
            isField = true;
            node.Tokens.Add(Current()!);
            Advance();
        }

        // Old name
        var oldToken = Current();
        var oldName = ParseIdentifier();
        // Children are always the old name followed by the new one; Expect("TO") between them
        // throws if TO is missing.
        node.Children.Add(new IdentifierNode(oldName)
        {
            StartPosition = oldToken?.Position ?? 0,
            Line = oldToken?.Line ?? 1,
            Column = oldToken?.Column ?? 1,
            IsTableName = isTable,
            IsFieldName = isField
        });

        Expect("TO");

        // New name
        var newToken = Current();
        var newName = ParseIdentifier();
        node.Children.Add(new IdentifierNode(newName)
        {
            StartPosition = newToken?.Position ?? 0,
            Line = newToken?.Line ?? 1,
            Column = newToken?.Column ?? 1,
            IsTableName = isTable,
            IsFieldName = isField
        });

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse COMMENT statement
    /// </summary>
    private StatementNode ParseCommentStatement()
    {
        var node = new GenericStatementNode("CommentStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip COMMENT

        var isTable = false;
        var isField = false;

        // Uses the same prefix and name-list handling as DROP; the optional WITH or USING part
        // that follows adds one more child.
        if (CurrentIs("TABLE") || CurrentIs("TABLES"))
        {
            isTable = true;
            node.Tokens.Add(Current()!);
            Advance();
        }
        else if (CurrentIs("FIELD") || CurrentIs("FIELDS"))
        {
            isField = true;
            node.Tokens.Add(Current()!);
            Advance();
        }

        // Parse identifiers
        do
        {
            var identToken = Current();
            var identName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(identName)
            {
                StartPosition = identToken?.Position ?? 0,
                Line = identToken?.Line ?? 1,
                Column = identToken?.Column ?? 1,
                IsTableName = isTable,
                IsFieldName = isField
            });
        }
        while (TryConsume(","));

        // WITH comment text or USING table
        if (CurrentIs("WITH"))
        {
            Advance();
            // A WITH followed by anything but a string adds no comment text.
            if (Current()?.Type == TokenType.String)
            {
                node.Children.Add(new LiteralNode("CommentText", Current()!.Value)
                {
                    StartPosition = Current()!.Position,
                    Line = Current()!.Line,
                    Column = Current()!.Column
                });
                Advance();
            }
        }
        else if (CurrentIs("USING"))
        {
            // USING names a table that provides the comments, so it is marked as a table name.
            Advance();
            var usingToken = Current();
            var usingName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(usingName)
            {
                StartPosition = usingToken?.Position ?? 0,
                Line = usingToken?.Line ?? 1,
                Column = usingToken?.Column ?? 1,
                IsTableName = true
            });
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse STORE statement
    /// </summary>
    private StatementNode ParseStoreStatement()
    {
        var node = new GenericStatementNode("StoreStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip STORE

        // Fields to store
        if (CurrentIs("*"))
        {
            node.Children.Add(new IdentifierNode("*"));
            Advance();
        }
        else if (!CurrentIs("FROM") && !CurrentIs("INTO"))
        {
            do
            {
                var fieldName = ParseIdentifier();
                node.Children.Add(new IdentifierNode(fieldName) { IsFieldName = true });
            }
            while (TryConsume(","));
        }

        // FROM table
        if (CurrentIs("FROM"))
        {
            Advance();
            var tableName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(tableName) { IsTableName = true });
        }

        // INTO clause
        Expect("INTO");
        if (Current()?.Type == TokenType.String)
        {
            node.Children.Add(new LiteralNode("String", Current()!.Value));
            Advance();
        }
        else
        {
            var targetName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(targetName));
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse TRACE statement
    /// </summary>
    private StatementNode ParseTraceStatement()
    {
        var node = new GenericStatementNode("TraceStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip TRACE

        var sb = new StringBuilder();
        // Same space-joined capture as SQL text, so the stored trace text is spaced token by
        // token, not as written.
        while (!IsAtEnd() && !CurrentIs(";"))
        {
            sb.Append(Current()?.Value ?? "");
            sb.Append(' ');
            Advance();
        }

        node.Children.Add(new LiteralNode("TraceText", sb.ToString().Trim()));

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse DIRECTORY statement
    /// </summary>
    private StatementNode ParseDirectoryStatement()
    {
        var node = new GenericStatementNode("DirectoryStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip DIRECTORY

        // A bare "DIRECTORY;" is allowed and yields a node with no children.
        if (!IsAtEnd() && !CurrentIs(";"))
        {
            if (Current()?.Type == TokenType.String)
            {
                node.Children.Add(new LiteralNode("String", Current()!.Value));
                Advance();
            }
            else
            {
                var pathName = ParseIdentifier();
                node.Children.Add(new IdentifierNode(pathName));
            }
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse CONNECT statement
    /// </summary>
    private StatementNode ParseConnectStatement()
    {
        var node = new GenericStatementNode("ConnectStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip CONNECT

        // Check if it's a connection string or named connection
        if (Current()?.Type == TokenType.String)
        {
            node.Children.Add(new LiteralNode("ConnectionString", Current()!.Value));
            Advance();
        }
        else if (CurrentIs("TO"))
        {
            Advance();
            if (Current()?.Type == TokenType.String)
            {
                node.Children.Add(new LiteralNode("ConnectionString", Current()!.Value));
                Advance();
            }
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse DISCONNECT statement
    /// </summary>
    private StatementNode ParseDisconnectStatement()
    {
        var node = new GenericStatementNode("DisconnectStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip DISCONNECT

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse BINARY statement
    /// </summary>
    private StatementNode ParseBinaryStatement()
    {
        var node = new GenericStatementNode("BinaryStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip BINARY

        // One path operand is required: a string or a name, and ParseIdentifier throws for
        // anything else.
        if (Current()?.Type == TokenType.String)
        {
            node.Children.Add(new LiteralNode("String", Current()!.Value));
            Advance();
        }
        else
        {
            var pathName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(pathName));
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse EXECUTE statement
    /// </summary>
    private StatementNode ParseExecuteStatement()
    {
        var node = new GenericStatementNode("ExecuteStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip EXECUTE

        // A string operand is kept whole; otherwise every token up to the semicolon is joined with
        // spaces as the command.
        if (Current()?.Type == TokenType.String)
        {
            node.Children.Add(new LiteralNode("String", Current()!.Value));
            Advance();
        }
        else
        {
            var sb = new StringBuilder();
            while (!IsAtEnd() && !CurrentIs(";"))
            {
                sb.Append(Current()?.Value ?? "");
                sb.Append(' ');
                Advance();
            }
            node.Children.Add(new LiteralNode("Command", sb.ToString().Trim()));
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse LOOSEN/UNLOOSEN statement
    /// </summary>
    private StatementNode ParseLoosenStatement()
    {
        // The node type is the keyword as written, so "Unloosen" and "LOOSEN" give differently
        // cased type names.
        var node = new GenericStatementNode(Current()?.Value ?? "LoosenStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip LOOSEN/UNLOOSEN

        // Optional TABLE keyword
        if (CurrentIs("TABLE") || CurrentIs("TABLES"))
        {
            Advance();
        }

        // Parse identifiers
        do
        {
            var identName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(identName) { IsTableName = true });
        }
        while (TryConsume(","));

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse QUALIFY/UNQUALIFY statement
    /// </summary>
    private StatementNode ParseQualifyStatement()
    {
        // Named after the keyword as written, like LOOSEN; "*" applies to all fields, otherwise a
        // comma-separated name list is read.
        var node = new GenericStatementNode(Current()?.Value ?? "QualifyStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip QUALIFY/UNQUALIFY

        // Check for *
        if (CurrentIs("*"))
        {
            node.Children.Add(new IdentifierNode("*"));
            Advance();
        }
        else
        {
            // Parse field names
            do
            {
                var fieldName = ParseIdentifier();
                node.Children.Add(new IdentifierNode(fieldName) { IsFieldName = true });
            }
            while (TryConsume(","));
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse TAG/UNTAG statement
    /// </summary>
    private StatementNode ParseTagStatement()
    {
        // Named after the keyword as written; the WITH value is parsed as an expression and added
        // as a child after the field names.
        var node = new GenericStatementNode(Current()?.Value ?? "TagStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip TAG/UNTAG

        // Optional FIELD/FIELDS keyword
        if (CurrentIs("FIELD") || CurrentIs("FIELDS"))
        {
            Advance();
        }

        // Parse field names
        do
        {
            var fieldName = ParseIdentifier();
            node.Children.Add(new IdentifierNode(fieldName) { IsFieldName = true });
        }
        while (TryConsume(","));

        // WITH clause
        if (CurrentIs("WITH"))
        {
            Advance();
            var tag = ParseExpression();
            if (tag != null)
            {
                node.Children.Add(tag);
            }
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse SECTION statement (SECTION ACCESS / SECTION APPLICATION)
    /// </summary>
    private StatementNode ParseSectionStatement()
    {
        var node = new GenericStatementNode("SectionStatement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        Advance(); // Skip SECTION

        // ACCESS or APPLICATION
        if (CurrentIs("ACCESS") || CurrentIs("APPLICATION"))
        {
            node.Children.Add(new KeywordNode(Current()!.Value));
            Advance();
        }

        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse generic statement (fallback)
    /// </summary>
    private GenericStatementNode ParseGenericStatement()
    {
        var node = new GenericStatementNode("Statement")
        {
            StartPosition = Current()?.Position ?? 0,
            Line = Current()?.Line ?? 1,
            Column = Current()?.Column ?? 1
        };

        // Collect tokens until semicolon
        while (!IsAtEnd() && !CurrentIs(";"))
        {
            node.Tokens.Add(Current()!);
            Advance();
        }

        // Also consumes a lone semicolon when the statement started on one, which guarantees
        // progress in the Parse loop.
        TryConsume(";");

        return node;
    }

    /// <summary>
    /// Parse expression with proper operator precedence
    /// </summary>
    private ExpressionNode? ParseExpression()
    {
        // Precedence from lowest to highest: OR/XOR, AND, NOT, comparison, &, +/-, * and /, unary
        // sign, primary. Each level calls the next higher one for its operands.
        return ParseOrExpression();
    }

    /// <summary>
    /// Parse OR/XOR expression (lowest precedence)
    /// </summary>
    private ExpressionNode? ParseOrExpression()
    {
        var left = ParseAndExpression();

        // The loop makes the operators left-associative: "a OR b OR c" becomes ((a OR b) OR c).
        while (CurrentIs("OR") || CurrentIs("XOR"))
        {
            var op = Current()!.Value;
            Advance();
            var right = ParseAndExpression();

            // When either side is null the operator is still consumed but left is kept as it was,
            // so "a OR" at the end of a condition yields just a.
            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode(op, left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                // Each binary result is wrapped in a BinaryExpression node whose single child is
                // the BinaryOperationNode, matching the type that every level returns.
                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse AND expression
    /// </summary>
    private ExpressionNode? ParseAndExpression()
    {
        var left = ParseNotExpression();

        // Binds tighter than OR, so "a OR b AND c" becomes a OR (b AND c).
        while (CurrentIs("AND"))
        {
            Advance();
            var right = ParseNotExpression();

            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode("AND", left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse NOT expression
    /// </summary>
    private ExpressionNode? ParseNotExpression()
    {
        // NOT sits above comparison in the chain, so "NOT a = b" becomes NOT (a = b); the
        // recursion allows "NOT NOT a".
        if (CurrentIs("NOT"))
        {
            var notToken = Current()!;
            Advance();
            var operand = ParseNotExpression();

            if (operand != null)
            {
                var unaryOp = new UnaryOperationNode("NOT", operand)
                {
                    StartPosition = notToken.Position,
                    Line = notToken.Line,
                    Column = notToken.Column
                };

                return new ExpressionNode("UnaryExpression")
                {
                    StartPosition = unaryOp.StartPosition,
                    Line = unaryOp.Line,
                    Column = unaryOp.Column,
                    Children = { unaryOp }
                };
            }
        }

        // Also reached when the operand after NOT is null, in which case parsing continues at the
        // token after the already consumed NOT.
        return ParseComparisonExpression();
    }

    /// <summary>
    /// Parse comparison expression (=, <>, <, >, <=, >=, LIKE, PRECEDES, FOLLOWS)
    /// </summary>
    private ExpressionNode? ParseComparisonExpression()
    {
        var left = ParseConcatExpression();

        // The Equals token type counts as a comparison inside expressions; word operators are
        // matched by text. "a < b < c" chains left to right as ((a < b) < c).
        while (Current()?.Type == TokenType.Comparison || Current()?.Type == TokenType.Equals || 
               CurrentIs("LIKE") || CurrentIs("PRECEDES") || CurrentIs("FOLLOWS"))
        {
            var op = Current()!.Value;
            Advance();
            var right = ParseConcatExpression();

            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode(op, left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse string concatenation expression (&)
    /// </summary>
    private ExpressionNode? ParseConcatExpression()
    {
        var left = ParseAddExpression();

        // Concatenation is matched by token type and binds tighter than comparison, so "a & b = c"
        // becomes (a & b) = c.
        while (Current()?.Type == TokenType.Ampersand)
        {
            Advance();
            var right = ParseAddExpression();

            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode("&", left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse addition/subtraction expression
    /// </summary>
    private ExpressionNode? ParseAddExpression()
    {
        var left = ParseMultExpression();

        // Operators are matched by token text, so "-" binds here unless it starts a term, where
        // ParseUnaryExpression handles it.
        while (CurrentIs("+") || CurrentIs("-"))
        {
            var op = Current()!.Value;
            Advance();
            var right = ParseMultExpression();

            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode(op, left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse multiplication/division expression
    /// </summary>
    private ExpressionNode? ParseMultExpression()
    {
        var left = ParseUnaryExpression();

        // "a - b * c" becomes a - (b * c) because this level supplies the operands of the addition
        // level.
        while (CurrentIs("*") || CurrentIs("/"))
        {
            var op = Current()!.Value;
            Advance();
            var right = ParseUnaryExpression();

            if (left != null && right != null)
            {
                var binaryOp = new BinaryOperationNode(op, left, right)
                {
                    StartPosition = left.StartPosition,
                    Line = left.Line,
                    Column = left.Column
                };

                left = new ExpressionNode("BinaryExpression")
                {
                    StartPosition = binaryOp.StartPosition,
                    Line = binaryOp.Line,
                    Column = binaryOp.Column
                };
                left.Children.Add(binaryOp);
            }
        }

        return left;
    }

    /// <summary>
    /// Parse unary expression (- or +)
    /// </summary>
    private ExpressionNode? ParseUnaryExpression()
    {
        // A sign binds tighter than multiplication, so "-a * b" becomes (-a) * b; recursion
        // accepts repeated signs such as "--1".
        if (CurrentIs("-") || CurrentIs("+"))
        {
            var opToken = Current()!;
            Advance();
            var operand = ParseUnaryExpression();

            if (operand != null)
            {
                var unaryOp = new UnaryOperationNode(opToken.Value, operand)
                {
                    StartPosition = opToken.Position,
                    Line = opToken.Line,
                    Column = opToken.Column
                };

                return new ExpressionNode("UnaryExpression")
                {
                    StartPosition = unaryOp.StartPosition,
                    Line = unaryOp.Line,
                    Column = unaryOp.Column,
                    Children = { unaryOp }
                };
            }
        }

        return ParsePrimaryExpression();
    }

    /// <summary>
    /// Parse primary expression (literals, identifiers, function calls, parentheses)
    /// </summary>
    private ExpressionNode? ParsePrimaryExpression()
    {
        var token = Current();
        if (token == null)
            return null;

        switch (token.Type)
        {
            // Numbers and strings are wrapped as an ExpressionNode holding one LiteralNode with
            // the raw token text, quotes included for strings.
            case TokenType.Number:
                Advance();
                return new ExpressionNode("NumberLiteral")
                {
                    StartPosition = token.Position,
                    Line = token.Line,
                    Column = token.Column,
                    Children = { new LiteralNode("Number", token.Value)
                    {
                        StartPosition = token.Position,
                        Line = token.Line,
                        Column = token.Column
                    }}
                };

            case TokenType.String:
                Advance();
                return new ExpressionNode("StringLiteral")
                {
                    StartPosition = token.Position,
                    Line = token.Line,
                    Column = token.Column,
                    Children = { new LiteralNode("String", token.Value)
                    {
                        StartPosition = token.Position,
                        Line = token.Line,
                        Column = token.Column
                    }}
                };

            case TokenType.DollarExpansion:
                Advance();
                // The flags come from the opening characters: "$(=" marks an expression expansion,
                // "$(#" a numeric one, and a plain "$(vName)" sets neither.
                var dollarNode = new DollarExpansionNode(token.Value)
                {
                    StartPosition = token.Position,
                    Line = token.Line,
                    Column = token.Column,
                    IsExpression = token.Value.StartsWith("$(="),
                    IsNumeric = token.Value.StartsWith("$(#")
                };
                return new ExpressionNode("DollarExpansion")
                {
                    StartPosition = token.Position,
                    Line = token.Line,
                    Column = token.Column,
                    Children = { dollarNode }
                };

            case TokenType.LeftParen:
                Advance();
                // The inner expression is returned without a wrapper, so grouping is not recorded
                // beyond the tree shape it produces.
                var expr = ParseExpression();
                Expect(")");
                return expr;

            case TokenType.Identifier:
            case TokenType.QuotedIdentifier:
            // Keywords are accepted so that a function name the lexer typed as a keyword, such as
            // If, still parses as a call.
            case TokenType.Keyword:
                return ParseIdentifierOrFunctionCall();

            default:
                // Returns null without consuming anything; every caller treats null as "no term
                // here" and stops or skips it.
                return null;
        }
    }

    /// <summary>
    /// Parse identifier or function call
    /// </summary>
    private ExpressionNode? ParseIdentifierOrFunctionCall()
    {
        var token = Current();
        if (token == null)
            return null;

        // Quotes are stripped before the lookup below, so "[Sum]" and Sum resolve the same way.
        var identName = StripQuotes(token.Value);
        Advance();

        // Check if it's a function call
        if (CurrentIs("("))
        {
            Advance();

            var funcCall = new FunctionCallNode(identName)
            {
                StartPosition = token.Position,
                Line = token.Line,
                Column = token.Column
            };

            // Check if it's an aggregation function
            var funcDef = _defsByName.GetValueOrDefault(identName);
            // The lookup is case-insensitive, so sum( gets the same aggregation flag as a
            // definition named Sum; names not found in the specification stay non-aggregation.
            if (funcDef != null)
            {
                funcCall = new FunctionCallNode(identName)
                {
                    StartPosition = token.Position,
                    Line = token.Line,
                    Column = token.Column,
                    IsAggregation = funcDef.AggrFunc
                };
            }

            // Parse arguments
            if (!CurrentIs(")"))
            {
                do
                {
                    var arg = ParseExpression();
                    if (arg != null)
                    {
                        funcCall.Arguments.Add(arg);
                    }
                }
                while (TryConsume(","));
            }

            // A call that is not closed throws here and abandons the enclosing statement.
            Expect(")");

            return new ExpressionNode("FunctionCall")
            {
                StartPosition = token.Position,
                Line = token.Line,
                Column = token.Column,
                Children = { funcCall }
            };
        }

        // Simple identifier or field reference
        var identNode = new IdentifierNode(identName)
        {
            StartPosition = token.Position,
            Line = token.Line,
            Column = token.Column
        };

        return new ExpressionNode("Identifier")
        {
            StartPosition = token.Position,
            Line = token.Line,
            Column = token.Column,
            Children = { identNode }
        };
    }

    /// <summary>
    /// Parse identifier (handles quoted identifiers)
    /// </summary>
    private string ParseIdentifier()
    {
        var token = Current();
        // Keywords are allowed as names, so a table or field whose name the lexer typed as a
        // keyword still parses.
        if (token?.Type == TokenType.Identifier || token?.Type == TokenType.QuotedIdentifier || token?.Type == TokenType.Keyword)
        {
            Advance();
            return StripQuotes(token.Value);
        }
        if (token?.Type == TokenType.String)
        {
            // Some identifiers might be quoted strings
            Advance();
            // The first and last characters are removed regardless of which quote they are, so
            // "'Orders'" becomes Orders; a value of two or fewer characters is returned unchanged.
            if (token.Value.Length <= 2)
                return token.Value;
            return token.Value[1..^1]; // Remove quotes
        }
        // At end of input the token is null and the message shows an empty type.
        throw new ParseException($"Expected identifier, got {token?.Type}");
    }

    /// <summary>
    /// Strip quotes from identifier
    /// </summary>
    private static string StripQuotes(string value)
    {
        // Only a matching pair of [], "" or `` is removed; single quotes and unmatched delimiters
        // such as "[abc" stay as they are.
        if (value.Length < 2)
            return value;

        var first = value[0];
        var last = value[^1];

        if (first == '[' && last == ']')
            return value[1..^1];
        if (first == '"' && last == '"')
            return value[1..^1];
        if (first == '`' && last == '`')
            return value[1..^1];

        return value;
    }

    /// <summary>
    /// Skip comment tokens
    /// </summary>
    private void SkipComments()
    {
        // Stops on any non-comment token or at the end, where Current is null.
        while (Current()?.Type == TokenType.LineComment || Current()?.Type == TokenType.BlockComment)
        {
            Advance();
        }
    }

    /// <summary>
    /// Recover from parse error by skipping to next statement
    /// </summary>
    private void RecoverToNextStatement()
    {
        while (!IsAtEnd())
        {
            // A semicolon is consumed so the next statement starts after it.
            if (CurrentIs(";"))
            {
                Advance();
                return;
            }

            var token = Current();
            if (token?.Type == TokenType.Keyword)
            {
                // A statement-starting keyword is not consumed, so ParseStatement resumes on it; a
                // token with no BnfNumber is looked up as 0.
                var isStatementStarter = _statementStarters.Contains(token.BnfNumber.GetValueOrDefault());
                if (isStatementStarter)
                {
                    return;
                }
            }

            Advance();
        }
    }

    /// <summary>
    /// An EndOfFile token is never consumed; it only ends all the loops that check IsAtEnd.
    /// </summary>
    private bool IsAtEnd() => _position >= _tokens.Count || Current()?.Type == TokenType.EndOfFile;
    
    private Token? Current() => _position < _tokens.Count ? _tokens[_position] : null;
    
    private Token? Peek(int offset) => _position + offset < _tokens.Count ? _tokens[_position + offset] : null;
    
    /// <summary>
    /// There is no bounds check; going past the end is allowed, and Current and IsAtEnd treat it as
    /// end of input.
    /// </summary>
    private void Advance() => _position++;
    
    /// <summary>
    /// Compares token text only, case-insensitively and for any token type; quoted tokens include
    /// their delimiters, so "[LOAD]" never matches LOAD.
    /// </summary>
    private bool CurrentIs(string value) => Current()?.Value.Equals(value, StringComparison.OrdinalIgnoreCase) == true;
    
    private bool PreviousIs(string value) => _position > 0 && _tokens[_position - 1].Value.Equals(value, StringComparison.OrdinalIgnoreCase);
    
    private bool NextIs(string value) => Peek(1)?.Value.Equals(value, StringComparison.OrdinalIgnoreCase) == true;
    
    /// <summary>
    /// Optional syntax: returns whether the token was present and consumed, and never throws.
    /// </summary>
    private bool TryConsume(string value)
    {
        if (CurrentIs(value))
        {
            Advance();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Required syntax: returns true or throws, so callers that ignore the result rely on the
    /// exception to abandon the statement.
    /// </summary>
    private bool Expect(string value)
    {
        if (!CurrentIs(value))
        {
            throw new ParseException($"Expected '{value}', got '{Current()?.Value}'");
        }
        Advance();
        return true;
    }

    /// <summary>
    /// Gives the error node a readable value when the failure happened at the end of the tokens.
    /// </summary>
    private string GetCurrentTokenValue() => Current()?.Value ?? "<end of input>";
}
