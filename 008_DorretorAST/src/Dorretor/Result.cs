/*
 * Pairs a list of issues with an optional root value and offers filtered views of those issues by
 * kind.
 */
using Antlr4.Runtime.Atn;
using Dorretor.AST;
using System.Collections.Generic;
using System.Linq;

namespace Dorretor
{
    public class Result<T>
    {
        public Result(List<Issue> errors, T? root)
        {
            Issues = errors;
            Root = root;
        }

        public List<Issue> Issues { get; protected set; }
        public T? Root { get; protected set; }
        public IEnumerable<Issue> LexicalErrors => Issues.Where(x => x.IssueType == IssueType.LEXICAL);
        public IEnumerable<Issue> SyntacticErrors => Issues.Where(x => x.IssueType == IssueType.SYNTACTIC);

        /// <summary>
        /// Semantic issues also make this false, though no property filters them out.
        /// </summary>
        public bool Correct => Issues.Count == 0;
    }
}
