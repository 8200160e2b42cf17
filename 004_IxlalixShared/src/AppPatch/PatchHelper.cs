using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixlalix.Shared.AppPatch;

public static class PatchHelper
{
    // Convert from JSON path to Qlik patch path
    public static string ToPatchPath(string path)
    {
        // "]." must be replaced first; otherwise "[0].qDef" would end up with a doubled slash. For
        // example, qDimensions[0].qDef becomes qDimensions/0/qDef.
        path = path.Replace("].", "/");
        path = path.Replace('[', '/');
        path = path.Replace('.', '/');
        path = path.Replace("]", "");
        return path;
    }

    // Convert from Qlik patch path (e.g. /qHyperCubeDef/qDimensions/0/qDef)
    // to JSON path (e.g. .qHyperCubeDef.qDimensions[0].qDef)
    public static string ToJsonPath(string path)
    {
        // Only numeric segments that have a slash on both sides become indexes, so a trailing
        // numeric segment stays dotted. A leading slash becomes a leading dot.
        return Regex.Replace(path, @"(/)(\d+)(/)", "[$2]/", RegexOptions.None, TimeSpan.FromSeconds(10))
            .Replace('/', '.');
    }

    /// <summary>
    /// The first suffix in the given order that matches wins. The result is -1 when none match.
    /// </summary>
    public static int FindSuffixLength(string path, string[] suffixes)
    {
        var suffixList = new List<string>(suffixes);
        var suffix = suffixList.Find(x => path.EndsWith(x));

        return suffix?.Length ?? -1;
    }
}
