using Newtonsoft.Json.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Ixlalix.Shared.Persistence;

//      Newtonsoft doesn't have an ignore read-only properties flag that System.Text.Json has. :(
public class WritablePropertiesOnlyResolver : DefaultContractResolver
{
    protected override IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type,
        Newtonsoft.Json.MemberSerialization memberSerialization)
    {
        return base.CreateProperties(type, memberSerialization)
            .Where(p => p.Writable)
            .ToList();
    }
}
