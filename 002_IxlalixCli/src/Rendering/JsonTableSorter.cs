/*
 * Orders the elements of a JSON array by one column named in a SortSpec. Sort collects the rows
 * and resolves the column case-insensitively against the names found across all object rows. It
 * then orders the rows with ColumnComparer. For an unknown column it returns the rows in input
 * order and reports the available names through the out error instead of throwing. The comparer
 * orders numbers numerically, other values as case-insensitive text, and places missing values
 * after present ones in ascending order.
 */
using System.Text.Json;
using Ixlalix.Cli.Infrastructure;

namespace Ixlalix.Cli.Rendering;

public static class JsonTableSorter
{
    public static IReadOnlyList<JsonElement> Sort(JsonElement array, SortSpec? spec, out string? error)
    {
        error = null;
        // A non-array input becomes an empty list and is returned unchanged.
        var rows = array.ValueKind == JsonValueKind.Array
            ? array.EnumerateArray().ToList()
            : new List<JsonElement>();

        // With no spec or no rows, the input order is kept and no error is reported.
        if (spec == null || rows.Count == 0)
        {
            return rows;
        }

        var columns = GetColumnNames(rows);
        // Adopts the casing found in the data, so a spec of "NAME" resolves to "name".
        var column = columns.FirstOrDefault(c => c.Equals(spec.Column, StringComparison.OrdinalIgnoreCase));
        if (column == null)
        {
            error = "Unknown sort column '" + spec.Column + "'. Available columns: " + string.Join(", ", columns);
            return rows;
        }

        var comparer = new ColumnComparer(column);
        if (!spec.Descending)
        {
            // OrderBy is stable, so rows that compare equal keep their input order.
            return rows.OrderBy(e => e, comparer).ToList();
        }

        return rows.OrderByDescending(e => e, comparer).ToList();
    }

    /// <summary>
    /// Lists names in first-seen order across all rows, skipping non-objects, and deduplicates
    /// without case so "Name" and "name" count once.
    /// </summary>
    private static List<string> GetColumnNames(IEnumerable<JsonElement> items)
    {
        var names = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            if (item.ValueKind != JsonValueKind.Object)
            {
                continue;
            }

            foreach (var property in item.EnumerateObject())
            {
                if (seen.Add(property.Name))
                {
                    names.Add(property.Name);
                }
            }
        }

        return names;
    }

    private sealed class ColumnComparer : IComparer<JsonElement>
    {
        private readonly string _column;

        public ColumnComparer(string column)
        {
            _column = column;
        }

        public int Compare(JsonElement x, JsonElement y)
        {
            var left = GetValue(x);
            var right = GetValue(y);

            if (left == null && right == null)
            {
                return 0;
            }

            // Missing values sort last when ascending. OrderByDescending inverts the comparer, so
            // in descending order they come first.
            if (left == null)
            {
                return 1;
            }

            if (right == null)
            {
                return -1;
            }

            // A number is compared numerically only against another number. Against a string both
            // become text, so 10 versus "9" compares "10" with "9" and 10 sorts first.
            if (left is double leftNumber && right is double rightNumber)
            {
                return leftNumber.CompareTo(rightNumber);
            }

            return string.Compare(left.ToString(), right.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        private object? GetValue(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                return null;
            }

            foreach (var property in element.EnumerateObject())
            {
                if (property.Name.Equals(_column, StringComparison.OrdinalIgnoreCase))
                {
                    // Booleans become the text "true" or "false"; null, objects and arrays count
                    // as missing.
                    return property.Value.ValueKind switch
                    {
                        JsonValueKind.Number => property.Value.GetDouble(),
                        JsonValueKind.String => property.Value.GetString(),
                        JsonValueKind.True => "true",
                        JsonValueKind.False => "false",
                        _ => null
                    };
                }
            }

            return null;
        }
    }
}
