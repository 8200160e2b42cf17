/*
 * Ribbon buckets, numbered by declaration order starting with Summary at 0, so inserting a member
 * shifts every later value.
 */
namespace Ixlalix.Shared.ViewModels;

public enum RibbonBucket
{
Summary,
Flags,
Sheets,
Tables,
Fields,
Variables,
Viz,
Dimensions,
Expressions,
Bookmarks,
Functions,
Actions,
Errors,
Unmapped,
NoBucket,
Script,
AnalysisFlags,
Associations,
Caches,
Calcs,
Formats,
Metrics,
ModelTable,
ObjectActions,
ObjectMetrics,
ObjectProperties,
ObjectTriggers,
UnusedImp,
VariablesDefined,
VariablesUsed
}
