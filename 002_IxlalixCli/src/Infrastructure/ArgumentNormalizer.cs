/*
 * Reorders command-line arguments so that every option declared on BaseSettings is moved after the
 * other arguments, and so after the branch and command words. The option table is built once by
 * reflecting over BaseSettings' public properties that carry CommandOption, and maps each long and
 * short spelling to whether it consumes a value. Hoist checks each argument before the first "--"
 * against that table, and everything from "--" on is passed through untouched at the end.
 */
using System.Reflection;
using Spectre.Console.Cli;

namespace Ixlalix.Cli.Infrastructure;

public static class ArgumentNormalizer
{
    /// <summary>
    /// Keys are option spellings including their dashes; the value is true when the option takes a
    /// following value.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, bool> GlobalOptions = BuildGlobalOptions();

    public static string[] Hoist(string[] args)
    {
        // The separator itself goes into the tail, so arguments after "--" are never hoisted even
        // if they look like global options.
        var separatorIndex = Array.IndexOf(args, "--");
        var head = separatorIndex < 0 ? args : args[..separatorIndex];
        var tail = separatorIndex < 0 ? Array.Empty<string>() : args[separatorIndex..];

        var result = new List<string>(head.Length);
        var hoisted = new List<string>();

        for (var i = 0; i < head.Length; i++)
        {
            var arg = head[i];
            var name = arg;
            var hasInlineValue = false;

            if (arg.Length > 1 && arg[0] == '-')
            {
                var equalsIndex = arg.IndexOf('=');
                if (equalsIndex > 0)
                {
                    name = arg.Substring(0, equalsIndex);
                    hasInlineValue = true;
                }
            }

            // Non-global arguments keep their relative order.
            if (!GlobalOptions.TryGetValue(name, out var takesValue))
            {
                result.Add(arg);
            }
            else if (hasInlineValue)
            {
                hoisted.Add(arg);
            }
            else if (takesValue)
            {
                hoisted.Add(name);
                if (i + 1 < head.Length)
                {
                    hoisted.Add(head[++i]);
                }
            }
            else
            {
                hoisted.Add(name);
            }
        }

        result.AddRange(hoisted);
        result.AddRange(tail);
        return result.ToArray();
    }

    private static Dictionary<string, bool> BuildGlobalOptions()
    {
        var options = new Dictionary<string, bool>(StringComparer.Ordinal);
        foreach (var property in typeof(BaseSettings).GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            var attribute = property.GetCustomAttribute<CommandOptionAttribute>();
            if (attribute == null)
            {
                continue;
            }

            // Bool properties are flags, and every other type takes a value.
            var takesValue = property.PropertyType != typeof(bool);
            foreach (var longName in attribute.LongNames)
            {
                // "--server|-s" yields both "--server" and "-s"; the ordinal comparer makes the
                // matching case-sensitive.
                options["--" + longName] = takesValue;
            }

            foreach (var shortName in attribute.ShortNames)
            {
                options["-" + shortName] = takesValue;
            }
        }

        return options;
    }
}
