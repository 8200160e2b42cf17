/*
 * Sheet meta data. Name and description each carry a flag that says whether they are expressions.
 * It also covers the show condition, publish and approve state, owner, a float Rank, the state
 * name and a thumbnail.
 */
namespace Ixlalix.Shared.Model.Base;

public interface ISheetMetaBase : IMetaBase
{
    string Id { get; set; }
    string Name { get; set; }
    bool NameIsExpression { get; set; }
    string Description { get; set; }
    bool DescriptionIsExpression { get; set; }
    string ShowConditionExpression { get; set; }
    bool Published { get; set; }
    bool Approved { get; set; }
    string OwnerName { get; set; }
    float Rank { get; set; }
    string StateName { get; set; }
    string Thumbnail { get; set; }
}
