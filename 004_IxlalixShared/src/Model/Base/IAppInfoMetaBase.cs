/*
 * App-level meta data on top of IMetaBase: app id, name and title, reload and publish times held
 * as strings, state names, a section access flag, and a static byte size stored as a long.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Base
{
    public interface IAppInfoMetaBase :IMetaBase
    {
        string AppId { get; set; }
        string Name { get; set; }
        string Title { get; set; }
        string LastReloadTime { get; set; }
        string PublishTime { get; set; }
        IEnumerable<string> StateNames { get; set; }
        bool HasSectionAccess{ get; set; }
        long StaticByteSize { get; set; }
    }
}
