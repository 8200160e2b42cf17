/*
 * Master dimension meta data: library id, title, label and label expression, grouping, a list of
 * definitions, a separate list of check results, a description and tags.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Base;

public interface IMasterDimensionMetaBase : IMetaBase
{
    string LibraryId { get; set; }
    string Title { get; set; }
    string Label { get; set; }
    string LabelExpression { get; set; }
    string Grouping { get; set; }
    List<string> DefList { get; set; }
    string Description { get; set; }
    List<string> CheckResultList { get; set; }
    IEnumerable<string> Tags { get; set; }
}
