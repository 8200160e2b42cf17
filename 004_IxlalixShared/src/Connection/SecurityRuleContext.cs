/*
 * Security rule contexts, hub or QMC, where Qmc is an alias holding QMC's value.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Connection;
[JsonConverter(typeof(Converters.EnumConvertor<SecurityRuleContext>))]
public enum SecurityRuleContext
{
    hub, 
    QMC,
    Qmc = QMC
}
