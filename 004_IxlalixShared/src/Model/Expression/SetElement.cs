using Dorretor.AST;
using System;

namespace Ixlalix.Shared.Model.Expression
{
    // Qlik functions can contain sets and parameters,
    // e.g. Sum({<CustomerId>} QtyPerOder)
    //          - the CustomerId is a set
    //               - everything between the uppercase <> are part of the set - 
    //          - the QtyPerOder is a parameter
    // The set elements specify the field and its criteria
    public class SetElement
    {
        public Node Value { get; set; } 

        /// <summary>
        /// Names the kind of element held in Value, which is a parsed syntax-tree node.
        /// </summary>
        public string Type { get; set; }
    }
}
