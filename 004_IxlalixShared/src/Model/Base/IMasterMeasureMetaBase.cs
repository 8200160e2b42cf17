/*
 * Master measure meta data that holds a single Def with its expanded form and one check result,
 * unlike the list-based master dimension.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Base;

public interface IMasterMeasureMetaBase : IMetaBase
{
    string LibraryId { get; set; }
    string Label { get; set; }
    string LabelExpression { get; set; }   
    string Def { get; set; }
    string DefExpanded { get; set; }
    string CheckResult { get; set; }
    string Description { get; set; }
    IEnumerable<string> Tags { get; set; }
    string Title { get; set; }
}
