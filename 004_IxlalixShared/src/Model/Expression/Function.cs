using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Expression
{
    // Qlik functions can contain sets and parameters,
    // e.g. Sum({<CustomerId>} QtyPerOder)
    //          - the CustomerId is a set
    //               - everything between the uppercase <> are part of the set - 
    //          - the QtyPerOder is a parameter
    public class Function
    {
        /// <summary>
        /// The name of the function, e.g. Sum, Num etc
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// If there is a set in the function, e.g. {<CustomerId>}, the lst of Set objects will be populated
        /// </summary>
        public IEnumerable<Set> Sets { get; set; }

        /// <summary>
        /// Parameters of the function are typically separated by a semicolon, e.g. Date(TargetDate;'YYYY MMMM')
        /// </summary>
        public IEnumerable<Parameter> Parameters { get; set; }

        /// <summary>
        /// The complete text of the function, including set and parameters, i.e. "Sum({<CustomerId>} " + QtyPerOder + ")"
        /// </summary>
        public string SourceText { get; set; }
    }
}
