/*
 * KPI scopes numbered by declaration order; AllData is an alias of All, value 0.
 */
namespace Ixlalix.Shared.Enums;

public enum KpiScope
{
    All,
    Base,
    User,
    AppFlags,
    CollectionOnly,
    Dimensions,
    Expressions,
    Selected_entry_point_app_with_all_sub_app_KPIs,
    AllData = All
}
