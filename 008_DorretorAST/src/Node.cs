/*
 * Syntax-tree nodes keep parent and child links in step: assigning Parent takes the node out of
 * the old parent's Children and appends it to the new one's, so child order is the order of
 * assignment. Descendants and the type queries rebuild their lists from these links on every call,
 * and the hash is the object's identity unless a subclass overrides ComputeHashCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Antlr4.Runtime;

namespace Dorretor.AST
{
    /// <summary>
    /// Base of every syntax-tree node. Setting Parent moves the node into that parent's Children,
    /// so the tree follows the order in which the constructors adopt their children.
    /// </summary>
    [Serializable]
    public abstract class Node
    {
        private Node parent;

        public Node(Position specifiedPosition = null, Node parent = null, ParserRuleContext context = null)
        {
            SpecifiedPosition = specifiedPosition;
            ParseTreeNode = context;
            // Goes through the setter, so a non-null parent gets this node appended to its
            // Children.
            Parent = parent;
        }

        public Position SpecifiedPosition { get; }

        public ParserRuleContext ParseTreeNode { get; }

        public Node Parent
        {
            get => parent;
            set
            {
                // Assigning the same parent again stops here; otherwise the node would be removed
                // and re-added at the end, changing its place among siblings.
                if (ReferenceEquals(parent, value))
                    return;
                parent?.Children.RemoveAll(c => ReferenceEquals(c, this));
                parent = value;
                parent?.Children.Add(this);
            }
        }

        public List<Node> Children { get; } = new List<Node>();

        /// <summary>All nodes below this one, in pre-order.</summary>
        public List<Node> Descendants
        {
            get
            {
                var result = new List<Node>();
                foreach (var child in Children)
                {
                    result.Add(child);
                    // Recursion gives pre-order: for root→A→B and root→C, root.Descendants is [A,
                    // B, C].
                    result.AddRange(child.Descendants);
                }
                return result;
            }
        }

        public List<T> DescendantsByType<T>() => Descendants.OfType<T>().ToList();

        /// <summary>The ancestors of type T, nearest first.</summary>
        public List<T> AncestorsByType<T>()
        {
            var result = new List<T>();
            // Starts at Parent, so the node itself is never included even when it is a T.
            for (var node = Parent; node != null; node = node.Parent)
                if (node is T t)
                    result.Add(t);
            return result;
        }

        public virtual string GetName() => GetType().Name;

        public virtual string GetText() => ParseTreeNode?.GetText();

        public override string ToString() => GetText();

        protected virtual int ComputeHashCode() => RuntimeHelpers.GetHashCode(this);

        public override int GetHashCode() => ComputeHashCode();
    }
}
