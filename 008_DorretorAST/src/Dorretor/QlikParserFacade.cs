using Antlr4.Runtime;
using Dorretor.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorretor
{
    /// <summary>
    /// Facade over the ANTLR lexer and parser that collects lexical, syntactic and semantic issues
    /// instead of printing them, and turns a correct parse into a syntax tree.
    /// </summary>
    public class QlikParserFacade
    {
        /// <summary>
        /// Returns the display names of the token types, not the token text, stopping at EOF;
        /// lexing errors are silently dropped, so unrecognised input just yields no token for it.
        /// </summary>
        public static List<string> LexString(string text)
        {
            var result = new List<string>();
            var lexer = new QlikLexer(CharStreams.fromString(text));
            // remove the error listeners, so to not print in output tokenization errors
            lexer.RemoveErrorListeners();
            var token = lexer.NextToken();
            while (token != null && token.Type != TokenConstants.EOF)
            {
                result.Add(QlikLexer.DefaultVocabulary.GetDisplayName(token.Type));
                token = lexer.NextToken();
            }
            return result;
        }
        public string GetParseTreeForText(string text, bool considerPosition = true)
        {
            var issues = new List<Issue>();
            var parser = CreateParser(CharStreams.fromString(text), ref issues);
            return parser.qlikExpression().ToParseTree(parser.Vocabulary).MultiLineString();
        }

        public ParseTreeNode GetParseTree(string text, bool considerPosition = true)
        {
            var issues = new List<Issue>();
            var parser = CreateParser(CharStreams.fromString(text), ref issues);
            return parser.qlikExpression().ToParseTree(parser.Vocabulary);
        }

        private QlikLexer CreateLexer(ICharStream charStream) => new QlikLexer(charStream);
        private QlikParser CreateParser(ITokenStream tokenStream) => new QlikParser(tokenStream);

        /// <summary>
        /// Length and bracket depth are checked before any lexing, so oversized or deeply nested
        /// input is rejected without building a parse tree.
        /// </summary>
        public QlikResult GetTreeForText(string text, bool considerPosition = true)
        {
            var (correct, errors) = VetString(text);
            if (!correct)
                return new QlikResult(errors!, null);

            // Position tracking is always on here; the considerPosition argument of this method is
            // not passed through.
            return GetTreeForCharStream(CharStreams.fromString(text), true);
        }

        public QlikResult GetTreeForCharStream(ICharStream charStream, bool considerPosition = true)
        {
            var result = GetQlikExpressionContext(charStream);

            // No tree is built when any issue exists, so Root is null exactly when Issues is
            // non-empty.
            if (!result.Correct)
                return new QlikResult(result.Issues, null);
            var qlikRoot = result.Root!.ToAst(considerPosition);
            
            return new QlikResult(result.Issues, qlikRoot);
        }
        private Result<QlikParser.QlikExpressionContext> GetQlikExpressionContext(ICharStream charStream)
        {
            var issues = new List<Issue>();

            var code = GetQlikExpressionContext(charStream, ref issues);
            return new Result<QlikParser.QlikExpressionContext>(issues, code);
        }
        /// <summary>
        /// Issues are appended in order: listener errors during parsing, then the EOF and exception
        /// checks, and semantic checks only when nothing before them failed.
        /// </summary>
        private QlikParser.QlikExpressionContext GetQlikExpressionContext(ICharStream charStream, ref List<Issue> issues)
        {
            var parser = CreateParser(charStream, ref issues);
            // QlikExpression is the topmost rule in the Antlr file
            var code = parser.qlikExpression();

            VerifyParsingTree(parser, ref issues, code);
            // Converting to an AST is skipped on a broken parse tree, since the conversion may not
            // cope with error nodes.
            if (issues.Count == 0)
                VerifyASTTree(code.expression()?.ToAst(true), ref issues);
            
            return code;
        }

        /// <summary>
        /// Both listeners write into the same issues list, so lexical and syntactic errors end up
        /// interleaved in the order they were found.
        /// </summary>
        private QlikParser CreateParser(ICharStream charStream, ref List<Issue> issues)
        {
            // Creates the Antlr lexer on top of the Antlr input stream
            var lexer = CreateLexer(charStream);
            // Getting rid of the default error listener
            // Those listeners print the errors found to console and that is undesired
            lexer.RemoveErrorListeners();
            // Adding our own listener, so we can save found lexical issues
            lexer.AddErrorListener(new IssueErrorListener(ref issues));
            // Use a token stream on top of the lexer
            var tokenStream = new CommonTokenStream(lexer);
            // Create our instance of parser
            var parser = CreateParser(tokenStream);
            // Getting rid of the default error listeners
            // Those listeners print the errors found to console and that is undesired
            parser.RemoveErrorListeners();
            // Adding our own listener, so we can save found syntactic issues
            parser.AddErrorListener(new IssueErrorListener(ref issues));

            return parser;
        }

        private void VerifyParsingTree(Parser parser, ref List<Issue> issues, ParserRuleContext parentContext)
        {
            // Verify it is EOF
            var tokenStream = parser.TokenStream as CommonTokenStream;
            // After qlikExpression returns, the stream index points at the first unconsumed token;
            // anything but EOF means trailing input the top rule did not match.
            var currToken = tokenStream.Get(tokenStream.Index);
            if (currToken.Type != TokenConstants.EOF)
            {
                issues.Add(new(IssueType.SYNTACTIC, Resources.PARSER_EXTRA_CHARACTERS_AFTER_EOF, currToken.EndPoint()?.AsPosition));
            }

            var foundIssues = issues;
            // Verify errors in the text
            parentContext.ProcessDescendants(ctx =>
            {

                // Contexts that recovered from an error keep the RecognitionException, so each
                // failing rule adds one more issue beside what the listener already reported.
                if (ctx.exception != null)
                {
                    var token = ctx.exception.OffendingToken;
                    foundIssues.Add(new Issue(ctx.exception, token.EndPoint()?.AsPosition));
                }
            });
        }

        /// <summary>
        /// Validates the built Abstract Syntax Tree
        /// </summary>
        /// <param name="root">The root of the tree</param>
        /// <param name="errors">An object reference to add the errors found</param>
        public static void VerifyASTTree(Node? root, ref List<Issue> errors)
        {
            var foundErrors = errors;
            root?.ProcessDescendants(node =>
            {
                switch (node)
                {
                    // Every DateVariable node in the tree is reported as a semantic issue at its
                    // own position.
                    case DateVariable d:
                        foundErrors.Add(new (IssueType.SEMANTIC, Resources.SEMANTIC_DATEVARIABLE, d.Position));
                        break;
                }
            });
        }

        /// <summary>
        /// Limits come from MAX_INPUT_LENGTH and MAX_BRACKET_DEPTH; when unset or not an integer
        /// they fall back to 160000 characters and depth 100.
        /// </summary>
        private static (bool isCorrect, List<Issue>? issues) VetString(string? text)
        {
            var issues = new List<Issue>();
            var maxInputLength = int.TryParse(Environment.GetEnvironmentVariable("MAX_INPUT_LENGTH"), out var length) ? length : 160000;
            var maxBracketDepth = int.TryParse(Environment.GetEnvironmentVariable("MAX_BRACKET_DEPTH"), out var depth) ? depth : 100;
            if (text?.Length > maxInputLength)
            {
                issues.Add(new Issue(IssueType.LEXICAL, $@"String too long! First 50 characters are ""{Shorten(text, 50)}"" but string is {text?.Length} characters, while maximum admissible length is {maxInputLength}"));
                return (false, issues);
            }
            var bracketDeepness = GetBracketDepth(text ?? String.Empty);
            if (bracketDeepness > maxBracketDepth)
            {
                issues.Add(new Issue(IssueType.LEXICAL, $"String too deeply nested! First 50 characters are \"{Shorten(text, 50)}\" but string has nested brackets {bracketDeepness}, while maximum admissible depth is {maxBracketDepth}"));
                return (false, issues);
            }

            return (true, issues);
        }

        /// <summary>
        /// Counts only round brackets and ignores quoting, so parentheses inside string literals
        /// also count; unbalanced closing brackets never drive the running depth below zero, e.g.
        /// "))((" gives 2.
        /// </summary>
        private static int GetBracketDepth(string text)
        {
            var maxDepth = 0;
            var currDepth = 0;
            foreach (var c in text)
            {
                switch (c)
                {
                    case '(':
                        currDepth++;
                        if (currDepth > maxDepth)
                            maxDepth = currDepth;
                        break;
                    case ')':
                        if (currDepth > 0)
                            currDepth--;
                        break;
                }
            }

            return maxDepth;
        }
        /// <summary>
        /// Text of at most maxLength characters is returned unchanged; longer text keeps its first
        /// maxLength characters plus a note giving both lengths.
        /// </summary>
        private static string? Shorten(string? text, int maxLength) => text == null || text.Length <= maxLength ? text : $"{text.Substring(0, maxLength)}...(shortened from {maxLength.ToString("N0")} to {text.Length.ToString("N0")} characters total)";
    }
}
