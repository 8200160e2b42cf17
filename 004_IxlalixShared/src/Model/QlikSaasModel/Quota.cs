/*
 * Holds a list of quotas; each quota has an id, a type, and attributes giving a limit, its unit
 * and its warning thresholds. No member carries a property-name attribute, so JSON keys match by
 * member name.
 */
using Newtonsoft.Json;

namespace Ixlalix.Shared.Model.QlikSaasModel;

public class QlikSaaSQuotas
{
    public List<Quota>? Data { get; set; }
}

public class Attributes
{
    public long Quota { get; set; }

    public string? Unit { get; set; }

    public List<double>? WarningThresholds { get; set; }
}

public class Quota
{
    public string? Id { get; set; }

    public string? Type { get; set; }

    public Attributes? Attributes { get; set; }
}
