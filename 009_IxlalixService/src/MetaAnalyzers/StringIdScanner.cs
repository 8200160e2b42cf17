/*
 * Finds which identifiers occur in an expression string by repeated ordinal search-and-remove,
 * taking the longest identifiers first so that a shorter one is not counted inside a longer one.
 * Scan works on caller-supplied StringIdentifier values and also returns the leftover text.
 * ScanFunctions gets function names from the shared BNF service, appends "(" to each, and
 * lowercases the input before matching.
 */
using Ixlalix.Service.Services;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers;

public static class StringIdScanner
{
    private static readonly IBNFService _backusNaurService = new BNFService();

    /// <summary>
    /// Scans a string for the occurrence of string identifiers.
    /// </summary>
    /// <param name="str">The string that will be searched.</param>
    /// <param name="ids">A list of string identifiers. Must be sorted by length in a descending order.</param>
    public static (IEnumerable<StringIdentifier> Ids, string ScanResult) Scan(string str, IEnumerable<StringIdentifier> ids)
    {
        List<StringIdentifier> result = [];

        foreach (StringIdentifier? id in ids)
        {
            if (str.Length == 0)
            {
                break;
            }

            // An empty value must be skipped: IndexOf with an empty string returns 0, so the loop
            // below would never end.
            if (id.Value.Length == 0)
            {
                continue;
            }

            bool exit = false;

            // Each occurrence is added and then cut out, so an id found twice appears twice in the
            // result. Example with ids TotalSales and Sales on "TotalSales+Sales": TotalSales is
            // removed first, leaving "+Sales", and Sales then matches once. In the reverse order,
            // Sales would match twice and TotalSales never. Cutting text out can also join its
            // neighbours into new matches for later ids.
            do
            {
                int hit = str.IndexOf(id.Value, StringComparison.Ordinal);

                if (hit > -1)
                {
                    result.Add(id);
                    str = str.Remove(hit, id.Value.Length);
                    exit = true;
                }
                else
                {
                    exit = false;
                }
            } while (exit);
        }

        return (result, str);
    }

    public static IEnumerable<string> ScanFunctions(string str, MetaModel model)
    {
        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        IEnumerable<string> functionList = GetFunctionList(model);

        return ScanFunctions(str, functionList);
    }

    private static IEnumerable<string> ScanFunctions(string str, IEnumerable<string> ids)
    {
        List<string> result = [];
        // Remove comments:
        str = str.ToLowerInvariant().Replace("/*this is a special comment for the ixlalix parser*/", string.Empty);

        foreach (string id in ids)
        {
            if (str.Length == 0)
            {
                break;
            }

            // Ids from GetFunctionList always end in "(", so they are never empty on that path.
            if (id.Length == 0)
            {
                break;
            }

            bool exit = false;

            do
            {
                // Because each id ends in "(", "sum(x)" matches sum( but "sum (x)" does not.
                int hit = str.IndexOf(id, StringComparison.Ordinal);

                if (hit > -1)
                {
                    // id without the opening parathesis, the tree walker checks that one, not this scanner.
                    result.Add(id[..^1]);
                    str = str.Remove(hit, id.Length);
                    exit = true;
                }
                else
                {
                    exit = false;
                }
            } while (exit);
        }

        return result;
    }

    private static IEnumerable<string> GetFunctionList(MetaModel model)
    {
        IEnumerable<string> functionIds = _backusNaurService.GetFunctionList(model);

        // Longest first, so rangesum( is consumed before sum( can match inside it. The list is
        // materialized once, and equal lengths keep the service's order.
        return functionIds
            .Select(static f => f + "(")
            .OrderByDescending(x => x.Length)
            .ToList();
    }
}
