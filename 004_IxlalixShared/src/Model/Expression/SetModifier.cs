using Ixlalix.Shared.Model.Base;
using Dorretor.AST;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Expression
{
    // Qlik functions can contain sets and parameters,
    // e.g. Sum({<CustomerId>} QtyPerOder)
    //          - the CustomerId is a set
    //               - everything between the uppercase <> are part of the set - 
    //          - the QtyPerOder is a parameter
    // The SetModifier holds the field and how it's being set
    public class SetModifier
    {
        /// <summary>
        /// The name of the field you're applying the set to
        /// </summary>
        public string Fieldname { get; set; }

        /// <summary>
        /// The modifier. 
        /// </summary>
        public FieldSelectionOperator? Modifier { get; set; }

        /// <summary>
        /// The collection of set expressions the modifier uses
        /// </summary>
        public IEnumerable<SetElement> SetElements { get; set; }

    }
}
