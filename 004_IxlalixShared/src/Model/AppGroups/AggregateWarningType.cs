/*
 * Five kinds of warning for app group aggregation, valued 0 to 4.
 */
namespace Ixlalix.Shared.Model.AppGroups;

public enum AggregateWarningType
{
    MemberNotResolved,
    CollectorVersionSkew,
    AnalysisVersionSkew,
    FieldIdentityCollision,
    MissingAnalysis
}
