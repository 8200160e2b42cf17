/*
 * Records diagnostics produced while lexing, parsing or checking an expression, and gathers them
 * from ANTLR through IssueErrorListener. An Issue holds a category, a message and an optional
 * position, set only by its constructors and by the Lexical, Syntactic and Semantic factories.
 * IssueErrorListener keeps the list object passed to its constructor and appends one Issue per
 * SyntaxError callback. The caller then reads every lexer and parser error from that same list
 * once parsing ends.
 */
using Antlr4.Runtime;
using System.IO;
using Dorretor.AST;
using System.Collections.Generic;

namespace Dorretor
{
    public class Issue
    {
        private IssueType issueType;
        private string message;
        private Position position;

        public Issue(
              IssueType issueType, string message, Position position
            )
        {
            IssueType = issueType;
            Message = message;
            Position = position;
        }

        public Issue(IssueType issueType, string message) : this(issueType, message, null)
        {
        }

        /// <summary>
        /// A recognition exception becomes a syntactic issue that carries the exception's message.
        /// </summary>
        public Issue(RecognitionException exception, Position position) : this(IssueType.SYNTACTIC, exception.Message, position)
        {
        }

        public IssueType IssueType { get => issueType; private set => issueType = value; }

        public string Message { get => message; private set => message = value; }
        public Position Position { get => position; private set => position = value; }

        public static Issue Lexical(string message, Position position)
        {
            return new Issue(IssueType.LEXICAL, message, position);
        }
        public static Issue Syntactic(string message, Position position)
        {
            return new Issue(IssueType.SYNTACTIC, message, position);
        }

        public static Issue Semantic(string message, Position position)
        {
            return new Issue(IssueType.SEMANTIC, message, position);
        }

        public override string ToString()
        {
            // Renders the category name, a dot, the message, the position text and a trailing
            // colon.
            return $"{IssueType}.{Message}:{Position}:";
        }
    }

    public class IssueErrorListener : BaseErrorListener, IAntlrErrorListener<int>
    {
        private List<Issue> issues;

        public IssueErrorListener(ref List<Issue> errors)
        {
            this.issues = errors;
        }

        public void SyntaxError(TextWriter output, IRecognizer recognizer, int offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            // Lexer errors are tagged with the name of the lexer's current mode, giving messages
            // like "[modeName]:original message".
            string mode = (recognizer as Lexer).ModeNames[(recognizer as Lexer).CurrentMode];
            issues.Add(new Issue(IssueType.LEXICAL, $"[{mode}]:{msg}", new Point(line, charPositionInLine).AsPosition));
        }

        public override void SyntaxError(TextWriter output, IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            // A null message is replaced by the literal text ComputeMessage.
            issues.Add(new Issue(IssueType.SYNTACTIC, msg ?? "ComputeMessage", new Point(line, charPositionInLine).AsPosition));
        }
    }
}
