/*
 * Dimension inside a visualization: owning object, library id, a list of definitions, label, int
 * Position, full and short property paths, check result, error, and a disabled flag.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Base;

public interface IVizObjectDimensionMetaBase : IMetaBase
{
    string ObjectId { get; set; }
    string LibraryId { get; set; }
    List<string> DefList { get; set; }
    string Label { get; set; }
    int Position { get; set; }
    string FullPropertyPath { get; set; }
    string PropertyPath { get; set; }
    string CheckResult { get; set; }
    string Error { get; set; }
    bool PropertyIsDisabled { get; set; }
}
