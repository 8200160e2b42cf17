/*
 * Turns Qlik script text into HTML in which each token is wrapped in a span whose CSS class
 * reflects its kind. The lexer tokenizes the text, and two index-set passes then pick out tokens
 * to show as table names or field names. Each token's class is chosen with table and field marks
 * taking priority over its token type, and every token value is HTML-encoded. Output is either one
 * table cell holding the whole script or one numbered row per source line. The specification and
 * semantic analyzer are cached in fields, and only ColorizeAsync loads the specification, so the
 * synchronous Colorize works only after an async call has run on the same instance.
 */
using QlikScriptBnfParser.Lexer;
using QlikScriptBnfParser.Models;
using System.Text;
using System.Web;

namespace Ixlalix.UI.Service.ScriptLog
{
    /// <summary>
    /// Service for colorizing Qlik scripts using QlikScriptBnfParser tokenization
    /// </summary>
    public class ScriptColorizer
    {
        /// <summary>
        /// Supplies the specification that both the lexer and the semantic analyzer are built from.
        /// </summary>
        private readonly ScriptParserService _parserService;
        /// <summary>
        /// Null until the first ColorizeAsync call with non-empty text, then reused; Colorize
        /// throws while it is still null.
        /// </summary>
        private BnfSpecification? _specification;
        /// <summary>
        /// Built once from the cached specification and shared by later calls; its table name list
        /// feeds the statement-prefix detection.
        /// </summary>
        private BnfSemanticAnalyzer? _semanticAnalyzer;

        public ScriptColorizer(ScriptParserService parserService)
        {
            _parserService = parserService;
        }

        /// <summary>
        /// Colorizes a Qlik script and returns HTML with syntax highlighting
        /// </summary>
        public async Task<string> ColorizeAsync(string scriptText, bool includeLineNumbers = false)
        {
            // Null or empty input returns an empty string with no pre wrapper, and nothing is
            // loaded in that case.
            if (string.IsNullOrEmpty(scriptText))
                return string.Empty;

            // Ensure specification is loaded
            if (_specification == null)
            {
                // Only the first call awaits the service; later calls reuse the stored
                // specification.
                _specification = await _parserService.GetSpecificationAsync();
            }

            // Create semantic analyzer if not already created
            if (_semanticAnalyzer == null)
            {
                _semanticAnalyzer = new BnfSemanticAnalyzer(_specification);
            }

            // The lexer is given the specification so it can classify words, and a new one is made
            // for each call.
            var lexer = new QlikLexer(scriptText, _specification);
            var tokens = lexer.Tokenize();

            // The pre wrapper keeps spaces and newlines visible, because whitespace tokens are
            // emitted as their raw encoded text.
            var colorizedHtml = new StringBuilder("<pre class=\"script-log-colorized\">");
            colorizedHtml.AppendLine();

            if (includeLineNumbers)
            {
                // Create line-by-line table format
                colorizedHtml.AppendLine("<table class=\"script-log-table\">");
                colorizedHtml.AppendLine("<tbody><tr><td></td><td style=\"padding-left: 10px\">");
                
                // Each element is the already-encoded HTML for one source line, so it is inserted
                // into the cell without further encoding.
                var lines = SplitTokensIntoLines(tokens, _semanticAnalyzer);
                // Row numbers count list elements from 1, so they match source lines as split on
                // '\n'.
                int lineNumber = 1;
                
                foreach (var lineHtml in lines)
                {
                    colorizedHtml.AppendLine("<tr class=\"script-log-line\">");
                    colorizedHtml.AppendLine($"<td class=\"script-log-line-number\">{lineNumber}</td>");
                    colorizedHtml.AppendLine($"<td class=\"script-log-line-content\">{lineHtml}</td>");
                    colorizedHtml.AppendLine("</tr>");
                    lineNumber++;
                }
                
                colorizedHtml.AppendLine("</tr></tbody>");
                colorizedHtml.AppendLine("</table>");
            }
            else
            {
                // Simple format without line numbers
                colorizedHtml.Append("<table class=\"script-log-table\">");
                colorizedHtml.Append("<tbody><tr><td></td><td style=\"padding-left: 10px\">");
                // Newlines stay inside the emitted token text here, and the surrounding pre
                // renders them as line breaks.
                colorizedHtml.Append(ColorizeTokens(tokens, _semanticAnalyzer));
                colorizedHtml.Append("</td></tr></tbody>");
                colorizedHtml.Append("</table>");
            }

            colorizedHtml.AppendLine("</pre>");
            return colorizedHtml.ToString();
        }

        /// <summary>
        /// Colorizes a Qlik script synchronously (requires specification to be pre-loaded)
        /// </summary>
        public string Colorize(string scriptText, bool includeLineNumbers = false)
        {
            // Same empty-input rule as ColorizeAsync.
            if (string.IsNullOrEmpty(scriptText))
                return string.Empty;

            // Ensure specification is loaded (synchronous version assumes it's already available)
            if (_specification == null)
            {
                // Cannot load synchronously
                throw new InvalidOperationException("Specification must be loaded before using synchronous Colorize method");
            }

            // Create semantic analyzer if not already created
            if (_semanticAnalyzer == null)
            {
                // Shares the analyzer cache with ColorizeAsync; the rendering below is the same as
                // in the async method.
                _semanticAnalyzer = new BnfSemanticAnalyzer(_specification);
            }

            var lexer = new QlikLexer(scriptText, _specification);
            var tokens = lexer.Tokenize();

            var colorizedHtml = new StringBuilder("<pre class=\"script-log-colorized\">");
            colorizedHtml.AppendLine();

            if (includeLineNumbers)
            {
                // Create line-by-line table format
                colorizedHtml.AppendLine("<table class=\"script-log-table\">");
                colorizedHtml.AppendLine("<tbody><tr><td></td><td style=\"padding-left: 10px\">");
                
                var lines = SplitTokensIntoLines(tokens, _semanticAnalyzer);
                int lineNumber = 1;
                
                foreach (var lineHtml in lines)
                {
                    colorizedHtml.AppendLine("<tr class=\"script-log-line\">");
                    colorizedHtml.AppendLine($"<td class=\"script-log-line-number\">{lineNumber}</td>");
                    colorizedHtml.AppendLine($"<td class=\"script-log-line-content\">{lineHtml}</td>");
                    colorizedHtml.AppendLine("</tr>");
                    lineNumber++;
                }
                
                colorizedHtml.AppendLine("</tr></tbody>");
                colorizedHtml.AppendLine("</table>");
            }
            else
            {
                // Simple format without line numbers
                colorizedHtml.Append("<table class=\"script-log-table\">");
                colorizedHtml.Append("<tbody><tr><td></td><td style=\"padding-left: 10px\">");
                colorizedHtml.Append(ColorizeTokens(tokens, _semanticAnalyzer));
                colorizedHtml.Append("</td></tr></tbody>");
                colorizedHtml.Append("</table>");
            }

            colorizedHtml.AppendLine("</pre>");
            return colorizedHtml.ToString();
        }

        /// <summary>
        /// Applies syntax highlighting to tokens
        /// </summary>
        private static string ColorizeTokens(List<Token> tokens, BnfSemanticAnalyzer? semanticAnalyzer)
        {
            // Builds one continuous HTML string for the whole script, used when line numbers are
            // off.
            var result = new StringBuilder();
            
            // Semantic analysis for table and field names
            var tableNameIndices = GetTableNameTokenIndices(tokens, semanticAnalyzer);
            // Both index sets are built over the whole token list first, because the detectors
            // mark indices ahead of the token they start from, such as the name after RESIDENT.
            var fieldNameIndices = GetFieldNameTokenIndices(tokens);

            for (int i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                
                // Rendering stops at EOF, so any tokens after it are never emitted.
                if (token.Type == TokenType.EOF)
                    break;

                var cssClass = GetCssClassForTokenWithContext(token, i, tableNameIndices, fieldNameIndices);
                // Encoding keeps characters such as < or & in the script from being read as
                // markup.
                var encodedValue = HttpUtility.HtmlEncode(token.Value);

                // Whitespace and unmapped token types get an empty class and are appended without
                // a span.
                if (!string.IsNullOrEmpty(cssClass))
                {
                    result.Append($"<span class=\"{cssClass}\">{encodedValue}</span>");
                }
                else
                {
                    result.Append(encodedValue);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Splits tokens into lines for line-by-line HTML rendering
        /// </summary>
        private static List<string> SplitTokensIntoLines(List<Token> tokens, BnfSemanticAnalyzer? semanticAnalyzer)
        {
            // Collects finished lines, while currentLine holds the line still being built across
            // token boundaries.
            var lines = new List<string>();
            
            var currentLine = new StringBuilder();
            
            // Semantic analysis for table and field names
            var tableNameIndices = GetTableNameTokenIndices(tokens, semanticAnalyzer);
            var fieldNameIndices = GetFieldNameTokenIndices(tokens);
            
            for (int i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                
                if (token.Type == TokenType.EOF)
                    break;
                    
                var cssClass = GetCssClassForTokenWithContext(token, i, tableNameIndices, fieldNameIndices);
                // A single token may span several lines, such as a multi-line comment, so its text
                // is split at each newline.
                AppendTokenLines(token.Value, cssClass, lines, currentLine);
            }
            
            // Add any remaining content as the last line
            if (currentLine.Length > 0 || lines.Count == 0)
            {
                lines.Add(currentLine.ToString());
            }
            
            return lines;
        }

        /// <summary>
        /// Appends a token's value to the current line, finishing a line at each newline
        /// </summary>
        private static void AppendTokenLines(string tokenValue, string cssClass, List<string> lines, StringBuilder currentLine)
        {
            // n newlines give n+1 parts; for example "x\r\ny" splits into ["x\r", "y"].
            var parts = tokenValue.Split('\n');

            for (int j = 0; j < parts.Length; j++)
            {
                var part = parts[j];

                // Strips the carriage return left by CRLF line endings, so it does not end up
                // inside a cell.
                if (part.EndsWith('\r'))
                {
                    part = part.Substring(0, part.Length - 1);
                }

                var encodedPart = HttpUtility.HtmlEncode(part);
                // Each part gets its own span, so a multi-line comment is coloured on every row
                // and each row's HTML stays balanced.
                if (!string.IsNullOrEmpty(cssClass))
                {
                    currentLine.Append($"<span class=\"{cssClass}\">{encodedPart}</span>");
                }
                else
                {
                    currentLine.Append(encodedPart);
                }

                // Each newline finishes the current line and starts a new one
                if (j < parts.Length - 1)
                {
                    lines.Add(currentLine.ToString());
                    currentLine.Clear();
                }
            }
        }

        private static string GetCssClassForToken(TokenType tokenType)
        {
            // Maps a token type to its base colour class. All number kinds share one class, and
            // most punctuation shares the operator class. Whitespace, EOF and any unlisted type
            // map to an empty string, which means no span is emitted.
            return tokenType switch
            {
                TokenType.Keyword => "script-log-keyword-color",
                TokenType.Comment => "script-log-comment-color",
                TokenType.Function => "script-log-function-color",
                TokenType.String => "script-log-string-color",
                TokenType.BinaryString => "script-log-string-color",
                TokenType.Identifier => "script-log-identifier-color",
                TokenType.NumberActualValue => "script-log-number-color",
                TokenType.NumberIntegerValue => "script-log-number-color",
                TokenType.NumberFloatValue => "script-log-number-color",
                TokenType.NumberHexadecimalValue => "script-log-number-color",
                TokenType.DollarSignExpansion => "script-log-dollar-color",
                TokenType.Operator => "script-log-operator-color",
                TokenType.ComparisonOperator => "script-log-operator-color",
                TokenType.OpenArgument => "script-log-bracket-color",
                TokenType.CloseArgument => "script-log-bracket-color",
                TokenType.Comma => "script-log-operator-color",
                TokenType.Dot => "script-log-operator-color",
                TokenType.Assignment => "script-log-operator-color",
                TokenType.Semicolon => "script-log-operator-color",
                TokenType.Colon => "script-log-operator-color",
                TokenType.Variable => "script-log-variable-color",
                TokenType.WhiteSpace => string.Empty,
                TokenType.EOF => string.Empty,
                _ => string.Empty
            };
        }

        /// <summary>
        /// Detects table names in the token list
        /// </summary>
        private static HashSet<int> GetTableNameTokenIndices(List<Token> tokens, BnfSemanticAnalyzer? semanticAnalyzer)
        {
            var tableNameIndices = new HashSet<int>();
            // Matching is case-insensitive, so "load" or "Load" after a label's colon counts the
            // same as "LOAD".
            var tableKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "LOAD", "SELECT", "JOIN", "KEEP", "FROM", "INTO", "MAPPING", "BUFFER", 
                "CONCATENATE", "STORE", "DROP", "RENAME", "ALIAS", "DISCONNECT",
                "HIERARCHYBELONGSTO", "INLINE", "GENERIC", "SNOWFLAKE", "STAR", 
                "MAPPING RENAME", "LEFT JOIN", "RIGHT JOIN", "INNER JOIN", "OUTER JOIN"
            };

            // Extract real table names from semantic analyzer
            var realTableNames = semanticAnalyzer?.GetTableNameStatements().ToHashSet(StringComparer.OrdinalIgnoreCase)
                                 ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // All three detectors run at every index and add to one set; an index marked twice
            // stays a single entry.
            for (int i = 0; i < tokens.Count; i++)
            {
                ProcessTableLabel(tokens, i, tableKeywords, tableNameIndices);
                ProcessResidentTable(tokens, i, tableNameIndices);
                ProcessStatementPrefix(tokens, i, realTableNames, tableNameIndices);
            }
            return tableNameIndices;
        }

        /// <summary>
        /// Marks an identifier followed by a colon and a table keyword as a table label
        /// </summary>
        private static void ProcessTableLabel(List<Token> tokens, int index, HashSet<string> tableKeywords, HashSet<int> tableNameIndices)
        {
            var token = tokens[index];
            // Needs at least two tokens after the identifier for a colon and a keyword to exist;
            // with 5 tokens, index 3 or 4 returns at once.
            if (index >= tokens.Count - 2 || token.Type != TokenType.Identifier)
                return;

            // Whitespace between the label and the colon is skipped; a result equal to Count means
            // nothing was found.
            var colonIndex = GetNextSignificantTokenIndex(tokens, index + 1);
            if (colonIndex >= tokens.Count || tokens[colonIndex].Type != TokenType.Colon)
                return;

            var keywordIndex = GetNextSignificantTokenIndex(tokens, colonIndex + 1);
            if (keywordIndex >= tokens.Count)
                return;

            var keywordToken = tokens[keywordIndex];
            // The following word is accepted whether the lexer typed it as a keyword or as an
            // identifier, as long as its text is in the keyword set.
            if (keywordToken.Type == TokenType.Keyword || keywordToken.Type == TokenType.Identifier)
            {
                if (tableKeywords.Contains(keywordToken.Value))
                {
                    // Only the label itself is marked, not the colon or the keyword.
                    tableNameIndices.Add(index);
                }
            }
        }

        /// <summary>
        /// Marks the identifier following a table reference keyword as a table name
        /// </summary>
        private static void ProcessResidentTable(List<Token> tokens, int index, HashSet<int> tableNameIndices)
        {
            var token = tokens[index];
            // RESIDENT is matched case-insensitively, whichever of the two token types the lexer
            // gave it.
            if ((token.Type != TokenType.Keyword && token.Type != TokenType.Identifier) ||
                !token.Value.Equals("RESIDENT", StringComparison.OrdinalIgnoreCase))
                return;

            var nextIndex = GetNextSignificantTokenIndex(tokens, index + 1);
            // Only an identifier as the next non-whitespace token is marked; for "RESIDENT Orders"
            // the index of Orders is added.
            if (nextIndex < tokens.Count && tokens[nextIndex].Type == TokenType.Identifier)
            {
                tableNameIndices.Add(nextIndex);
            }
        }

        /// <summary>
        /// Handles a prefix or known table name that is followed by LOAD or SELECT
        /// </summary>
        private static void ProcessStatementPrefix(List<Token> tokens, int index, HashSet<string> realTableNames, HashSet<int> tableNameIndices)
        {
            var token = tokens[index];
            if (token.Type != TokenType.Keyword && token.Type != TokenType.Identifier)
                return;

            // Upper-cased so it can be compared with the uppercase literals below.
            var keyword = token.Value.ToUpperInvariant();
            var nextIndex = GetNextSignificantTokenIndex(tokens, index + 1);
            if (nextIndex >= tokens.Count)
                return;

            var nextValue = tokens[nextIndex].Value.ToUpperInvariant();
            // The scan runs only when the next non-whitespace token is LOAD or SELECT, in any
            // case.
            var isLoadOrSelect = nextValue == "LOAD" || nextValue == "SELECT";
            if (!isLoadOrSelect)
                return;

            // Besides the fixed prefix words, a token counts when some known table name begins
            // with its text: a token "Ord" matches the name "Orders".
            var isTablePrefix = realTableNames.Any(name => name.StartsWith(keyword, StringComparison.OrdinalIgnoreCase))
                                || keyword == "NOCONCATENATE" || keyword == "SQL" || keyword == "CONCATENATE"
                                || keyword == "MAPPING" || keyword == "FIRST" || keyword == "BUFFER";
            if (!isTablePrefix)
                return;

            // Scanning starts just after the LOAD or SELECT token, and the prefix decides which
            // rules apply.
            ProcessLoadSelectStatement(tokens, nextIndex, keyword, tableNameIndices);
        }

        /// <summary>
        /// Walks from after LOAD or SELECT up to a semicolon or the end of the tokens, marking
        /// identifiers. For prefixes other than SQL, every identifier before the first clause word
        /// (RESIDENT, INLINE, FROM, WHERE, AUTOGENERATE) is marked. For SQL the clause words do not
        /// stop the scan; identifiers are marked until FROM, then only the identifier after FROM is
        /// marked and the method returns.
        /// </summary>
        private static void ProcessLoadSelectStatement(List<Token> tokens, int keywordIndex, string keyword, HashSet<int> tableNameIndices)
        {
            var nextIndex = GetNextSignificantTokenIndex(tokens, keywordIndex + 1);
            var operators = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "RESIDENT", "INLINE", "FROM", "WHERE", "AUTOGENERATE"
            };

            for (; nextIndex < tokens.Count && tokens[nextIndex].Type != TokenType.Semicolon; nextIndex++)
            {
                var nextToken = tokens[nextIndex];
                
                if (operators.Contains(nextToken.Value) && keyword != "SQL")
                    break;

                if (keyword == "SQL" && nextToken.Value.Equals("FROM", StringComparison.OrdinalIgnoreCase))
                {
                    nextIndex = GetNextSignificantTokenIndex(tokens, nextIndex + 1);
                    // If FROM is followed by something other than an identifier, or by nothing,
                    // the scan ends without marking anything further.
                    if (nextIndex >= tokens.Count || tokens[nextIndex].Type != TokenType.Identifier) break;
                    tableNameIndices.Add(nextIndex);
                    return;
                }

                if (nextToken.Type == TokenType.Identifier)
                {
                    tableNameIndices.Add(nextIndex);
                }
            }
        }

        /// <summary>
        /// Returns Count as a "not found" value, which every caller checks with &gt;= Count before
        /// indexing.
        /// </summary>
        private static int GetNextSignificantTokenIndex(List<Token> tokens, int startFrom)
        {
            for (int i = startFrom; i < tokens.Count; i++)
            {
                if (tokens[i].Type == TokenType.WhiteSpace)
                    continue;
                return i;
            }
            return tokens.Count;
        }

        /// <summary>
        /// Gets CSS class for a token, taking detected table and field names into account
        /// </summary>
        private static string GetCssClassForTokenWithContext(Token token, int index, HashSet<int> tableNameIndices, HashSet<int> fieldNameIndices)
        {
            // A table mark takes priority over a field mark on the same index, and both take
            // priority over the token type colour.
            if (tableNameIndices.Contains(index))
                return "script-log-table-color";
            if (fieldNameIndices.Contains(index))
                return "script-log-field-color";
            return GetCssClassForToken(token.Type);
        }

        /// <summary>
        /// Detects field names in the token list
        /// </summary>
        private static HashSet<int> GetFieldNameTokenIndices(List<Token> tokens)
        {
            // Marks tokens that follow the word FIELD, whether the lexer typed it as a keyword or
            // an identifier.
            var fieldNameIndices = new HashSet<int>();
            
            for (int i = 0; i < tokens.Count; i++)
            {
                if ((tokens[i].Type == TokenType.Keyword || tokens[i].Type == TokenType.Identifier) && 
                    tokens[i].Value.Equals("FIELD", StringComparison.OrdinalIgnoreCase))
                {
                    var nextIndex = GetNextSignificantTokenIndex(tokens, i + 1);
                    if (nextIndex >= tokens.Count) continue;

                    // Check for bracketed identifier
                    if (tokens[nextIndex].Type == TokenType.Identifier && tokens[nextIndex].Value.StartsWith('['))
                    {
                        fieldNameIndices.Add(nextIndex);
                        continue;
                    }

                    // Check for parenthesized expression
                    if (tokens[nextIndex].Type == TokenType.OpenArgument)
                    {
                        // For a parenthesized form, every token inside the parentheses is marked,
                        // including operators and whitespace.
                        ProcessComplexExpression(tokens, nextIndex, fieldNameIndices);
                    }
                }
            }
            return fieldNameIndices;
        }

        private static void ProcessComplexExpression(List<Token> tokens, int openParenIndex, HashSet<int> fieldNameIndices)
        {
            // Tracks nesting depth so that inner parentheses do not end the scan early.
            var level = 1;
            for (int j = openParenIndex + 1; j < tokens.Count && level > 0; j++)
            {
                if (tokens[j].Type == TokenType.OpenArgument)
                    level++;
                else if (tokens[j].Type == TokenType.CloseArgument)
                    level--;
                
                // Only tokens while the depth is still open are marked. For "(a(b))" the tokens a,
                // (, b and the inner ) are marked; the outer ) brings the depth to 0, is not
                // marked, and ends the loop. An unclosed parenthesis marks everything up to the
                // end of the list.
                if (level > 0)
                    fieldNameIndices.Add(j);
            }
        }
    }
}
