/*
 * Links one source field name to the names of the fields derived from it.
 */
namespace Ixlalix.Shared.Model.Base
{
    public class DerivedFields
    {
        public string? SourceFieldName { get; set; }
        public List<string> DerivedFieldNames { get; set; }
    }
}
