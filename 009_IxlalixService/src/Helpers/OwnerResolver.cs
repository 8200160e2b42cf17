/*
 * Turns an app's NxMeta into an owner string. In cloud mode it reads an owner id and looks up that
 * user's DisplayName in the supplied list, falling back to the id itself or to another metadata
 * value. Otherwise it reads an owner object and returns one of its properties, and missing
 * metadata gives a fixed fallback string.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qlik.Engine;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.Service.Helpers;

public class OwnerResolver : IOwnerResolver
{
    private readonly bool _isQcs;
    private readonly IReadOnlyList<QlikSaasIdentity> _qcsUsers;

    public OwnerResolver(bool isQcs, IReadOnlyList<QlikSaasIdentity> qcsUsers)
    {
        _isQcs = isQcs;
        // A null user list becomes an empty one, so an id with no match is returned as it is.
        _qcsUsers = qcsUsers ?? new List<QlikSaasIdentity>();
    }

    public string ResolveOwner(NxMeta nxMeta)
    {
        if (nxMeta is null)
        {
            return bg.wz(1819974777);
        }

        if (_isQcs)
        {
            var ownerId = nxMeta.Get<string>(bg.wz(1819974762));
            if (!string.IsNullOrWhiteSpace(ownerId))
            {
                if (_qcsUsers is null)
                {
                    return ownerId;
                }

                var user = _qcsUsers.FirstOrDefault(x => x.Id == ownerId);
                return user?.DisplayName ?? ownerId;
            }

            return nxMeta.Get<string>(bg.wz(1819974552)) ?? bg.wz(1819974777);
        }

        var ownerObj = nxMeta.Get<JObject>(bg.wz(1819974552));
        if (ownerObj is null)
        {
            return bg.wz(1819974777);
        }

        // Returns null if the owner object lacks this property.
        return (string)ownerObj[bg.wz(1819977635)];
    }
}
