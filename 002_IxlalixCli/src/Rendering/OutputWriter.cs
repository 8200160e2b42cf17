/*
 * Console output helpers built on Spectre.Console. One RenderTable reflects over the public
 * properties of T. The other two take JSON, either an array element or an already ordered row list
 * such as JsonTableSorter returns, and make one column per name. RenderKeyValue shows an object's
 * top-level properties as name and value rows. The RenderJson overloads write indented JSON. The
 * remaining helpers write files and print status lines. Cell values and messages pass through
 * Markup.Escape before reaching markup-parsing calls, so square brackets in data display
 * literally.
 */
using System.Reflection;
using System.Text.Json;
using Spectre.Console;

namespace Ixlalix.Cli.Rendering;

public static class OutputWriter
{
    /// <summary>
    /// A null naming policy keeps .NET property names unchanged when objects are serialised.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = null
    };

    public static void RenderTable<T>(IEnumerable<T> items, string[]? columns = null)
    {
        // Materialised once, so the empty check and the row loop do not enumerate the source
        // twice.
        var list = items.ToList();
        if (list.Count == 0)
        {
            AnsiConsole.MarkupLine("[grey]No items found.[/]");
            return;
        }

        var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
        if (columns != null && columns.Length != 0)
        {
            // Keeps the order from GetProperties, not the order given in columns. Unknown names
            // are ignored, so if none match, the table has no columns.
            properties = properties
                .Where(p => columns.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                .ToArray();
        }

        var table = new Table();
        table.Border = TableBorder.Rounded;
        foreach (var property in properties)
        {
            table.AddColumn(new TableColumn("[bold]" + property.Name + "[/]"));
        }

        foreach (var item in list)
        {
            var values = properties
                .Select(p => Markup.Escape(p.GetValue(item)?.ToString() ?? ""))
                .ToArray();
            table.AddRow(values);
        }

        AnsiConsole.Write(table);
    }

    public static void RenderTable(JsonElement array, string[]? cols = null)
    {
        // Non-array input leads to "No items found."
        IReadOnlyList<JsonElement> rows = array.ValueKind == JsonValueKind.Array
            ? array.EnumerateArray().ToList()
            : new List<JsonElement>();
        RenderTable(rows, cols);
    }

    public static void RenderTable(IReadOnlyList<JsonElement> rows, string[]? cols = null)
    {
        if (rows.Count == 0)
        {
            AnsiConsole.MarkupLine("[grey]No items found.[/]");
            return;
        }

        var first = rows[0];
        List<string> columns;
        if (cols != null && cols.Length != 0)
        {
            // Explicit names are shown in the given order and spelling, and each row is looked up
            // by GetCellValue.
            columns = cols.ToList();
        }
        else
        {
            // Without explicit cols, headers come only from the first row, so properties that
            // appear only in later rows are not shown.
            columns = first.EnumerateObject().Select(p => p.Name).ToList();
        }

        var table = new Table();
        table.Border = TableBorder.Rounded;
        foreach (var column in columns)
        {
            table.AddColumn(new TableColumn("[bold]" + column + "[/]"));
        }

        foreach (var item in rows)
        {
            var values = columns.Select(col => GetCellValue(item, col)).ToArray();
            table.AddRow(values);
        }

        AnsiConsole.Write(table);
    }

    public static void RenderKeyValue(JsonElement obj)
    {
        if (obj.ValueKind != JsonValueKind.Object)
        {
            // A non-object value is printed as its raw text, not as a table.
            AnsiConsole.WriteLine(obj.ToString());
            return;
        }

        var table = new Table();
        table.Border = TableBorder.Rounded;
        table.AddColumn(new TableColumn("[bold]Property[/]"));
        table.AddColumn(new TableColumn("[bold]Value[/]"));

        foreach (var property in obj.EnumerateObject())
        {
            // Nested values are summarised, for example an array of 3 as "[3 items]"; numbers and
            // booleans use their JSON text.
            var value = property.Value.ValueKind switch
            {
                JsonValueKind.String => property.Value.GetString() ?? "",
                JsonValueKind.Null => "(null)",
                JsonValueKind.Object => "{...}",
                JsonValueKind.Array => $"[{property.Value.GetArrayLength()} items]",
                _ => property.Value.ToString()
            };
            table.AddRow(Markup.Escape(property.Name), Markup.Escape(value));
        }

        AnsiConsole.Write(table);
    }

    public static void RenderJson(JsonElement element)
    {
        // Re-serialises with indentation, so output is indented regardless of the source
        // formatting. Written past the console's line wrapping, so long strings stay valid JSON.
        AnsiConsole.Profile.Out.Writer.WriteLine(JsonSerializer.Serialize(element, _jsonOptions));
    }

    public static void RenderJson(object data)
    {
        AnsiConsole.Profile.Out.Writer.WriteLine(JsonSerializer.Serialize(data, _jsonOptions));
    }

    /// <summary>
    /// Serialises the rows as a single JSON array in the order given, so sorted rows stay sorted.
    /// </summary>
    public static void RenderJson(IReadOnlyList<JsonElement> rows)
    {
        AnsiConsole.Profile.Out.Writer.WriteLine(JsonSerializer.Serialize(rows, _jsonOptions));
    }

    /// <summary>
    /// Replaces any existing file at the path; the confirmation line escapes the path.
    /// </summary>
    public static void WriteToFile(string path, string content)
    {
        File.WriteAllText(path, content);
        AnsiConsole.MarkupLine("[green]Written to:[/] " + Markup.Escape(path));
    }

    public static void WriteToFile(string path, byte[] content)
    {
        File.WriteAllBytes(path, content);
        AnsiConsole.MarkupLine("[green]Written to:[/] " + Markup.Escape(path));
    }

    public static void Error(string message)
    {
        AnsiConsole.MarkupLine("[red]Error:[/] " + Markup.Escape(message));
    }

    public static void Success(string message)
    {
        AnsiConsole.MarkupLine("[green]" + Markup.Escape(message) + "[/]");
    }

    public static void Info(string message)
    {
        AnsiConsole.MarkupLine(Markup.Escape(message) ?? "");
    }

    /// <summary>
    /// Tries an exact-case lookup first, then a case-insensitive scan, so "name" finds "Name". A
    /// row without the column gives an empty cell.
    /// </summary>
    private static string GetCellValue(JsonElement item, string col)
    {
        if (item.TryGetProperty(col, out var exact))
        {
            return Markup.Escape(GetElementString(exact));
        }

        foreach (var property in item.EnumerateObject())
        {
            if (property.Name.Equals(col, StringComparison.OrdinalIgnoreCase))
            {
                return Markup.Escape(GetElementString(property.Value));
            }
        }

        return "";
    }

    /// <summary>
    /// Numbers keep their JSON text, so 1.50 stays "1.50". Arrays show only their length, for
    /// example "[3]", which is shorter than RenderKeyValue's "[3 items]".
    /// </summary>
    private static string GetElementString(JsonElement elem)
    {
        return elem.ValueKind switch
        {
            JsonValueKind.String => elem.GetString() ?? "",
            JsonValueKind.Null => "",
            JsonValueKind.True => "true",
            JsonValueKind.False => "false",
            JsonValueKind.Number => elem.ToString(),
            JsonValueKind.Object => "{...}",
            JsonValueKind.Array => $"[{elem.GetArrayLength()}]",
            _ => ""
        };
    }
}
