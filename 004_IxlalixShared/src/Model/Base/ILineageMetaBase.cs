/*
 * Lineage entry: a discriminator string, the statement text, and its position in Sequence.
 */
namespace Ixlalix.Shared.Model.Base;

public interface ILineageMetaBase : IMetaBase
{
    string Discriminator { get; set; }
    string Statement { get; set; }
    int Sequence { get; set; }
}
