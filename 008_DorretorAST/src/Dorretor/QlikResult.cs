/*
 * Holds the issues and AST root of one parsed expression and, on demand, splits the tree's
 * function calls and names by whether a SetExpression encloses them. Each of the four getters
 * walks every descendant of one type, checks its ancestors for a SetExpression, and stores the
 * list in a backing field so the walk runs once. The two function lists together cover every
 * QlikFunction descendant. The two name lists leave out names whose direct parent is a
 * QlikFunction.
 */
using System.Collections.Generic;
using Dorretor.AST;

namespace Dorretor
{
    /// <summary>
    /// Exposes the operations performed on an expression
    /// </summary>
    public class QlikResult : Result<RootExpression>
    {
        public QlikResult(List<Issue> errors, RootExpression? root) : base(errors, root)
        {
            Issues = errors;
            Root = root;
        }

        /// <summary>
        /// Null means not yet computed; an empty list is still cached, so a tree without set
        /// functions is walked only once.
        /// </summary>
        private List<QlikFunction>? setFunctions = null;
        /// <summary>
        /// Root is dereferenced without a check, so this needs a result built with a non-null root;
        /// otherwise the read throws.
        /// </summary>
        public List<QlikFunction> SetFunctions
        {
            get 
            {
                if (setFunctions != null)
                    return setFunctions;

                // Denormalize all functions calls
                var functionElements = Root!.DescendantsByType<QlikFunction>();
                var returnedElements = new List<QlikFunction>();
                for (int i = 0; i < functionElements.Count; i++)
                {
                    // Any enclosing SetExpression counts, however far up the ancestor chain it
                    // sits.
                    if (functionElements[i].AncestorsByType<SetExpression>().Count > 0)
                        returnedElements.Add(functionElements[i]);
                }
                setFunctions = returnedElements;
                return returnedElements;
            }
        }

        private List<QlikFunction>? nonSetFunctions = null;
        public List<QlikFunction> NonSetFunctions
        {
            get
            {
                if (nonSetFunctions != null)
                    return nonSetFunctions;

                // Denormalize all functions calls
                var functionElements = Root!.DescendantsByType<QlikFunction>();
                var returnedElements = new List<QlikFunction>();
                for (int i = 0; i < functionElements.Count; i++)
                {
                    // Exact complement of the test in SetFunctions, so each function lands in
                    // exactly one of the two lists.
                    if (functionElements[i].AncestorsByType<SetExpression>().Count == 0)
                        returnedElements.Add(functionElements[i]);
                }
                nonSetFunctions = returnedElements;
                return returnedElements;
            }
        }

        private List<Name>? setIdentifiers = null;
        /// <summary>
        /// Unlike the function lists, a null Root gives null here, and that null is not cached, so
        /// a later read checks again.
        /// </summary>
        public List<Name>? SetIdentifiers
        {
            get {
                if (setIdentifiers != null)
                    return setIdentifiers;
                //// Name calls
                if (Root == null)
                    return null;
                var identifiersCalls = Root.DescendantsByType<Name>();
                var returnedElements = new List<Name>();
                for (int i = 0; i < identifiersCalls.Count; i++)
                {
                    var identifier = identifiersCalls[i];
                    if (identifier == null) continue;
                    // Only the immediate parent is checked, so a name whose parent is another
                    // node, even one inside a function call, is still kept.
                    if (identifier.Parent is QlikFunction)
                        continue;
                    if (identifier.AncestorsByType<SetExpression>().Count > 0)
                        returnedElements.Add(identifier);
                }
                setIdentifiers = returnedElements;
                return returnedElements;
            }
        }

        private List<Name>? nonSetIdentifiers = null;
        public List<Name>? NonSetIdentifiers
        {
            get
            {
                if (nonSetIdentifiers != null)
                    return nonSetIdentifiers;
                //// Name calls
                if (Root == null)
                    return null;
                var identifiersCalls = Root.DescendantsByType<Name>();
                var returnedElements = new List<Name>();
                for (int i = 0; i < identifiersCalls.Count; i++)
                {
                    var identifier = identifiersCalls[i];
                    if (identifier == null) continue;
                    if (identifier.Parent is QlikFunction)
                        continue;
                    if (identifier.AncestorsByType<SetExpression>().Count == 0)
                        returnedElements.Add(identifier);
                }
                nonSetIdentifiers = returnedElements;
                return returnedElements;
            }
        }
    }
}
