// Stand-in Qlik Sense server for local runs and tests: chart-expression work the engine does —
// CheckExpression (field names against the app's fields and labels, brackets, quotes, known functions,
// nested aggregations), ExpandExpression ($(var), $(var(args)), $(=expr)) and a small evaluator for
// $(=...), qStringExpression and variables (arithmetic, strings, If, aggregations over one table).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace QlikEngine;

public static class Expressions
{
    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
        { "and", "or", "not", "xor", "like", "precedes", "follows", "bitand", "bitor", "bitxor", "bitnot", "distinct", "nodistinct", "total", "all" };

    static HashSet<string> Names(AppStore s, string kind) =>
        new(s.Server.SelectToken("bnf." + kind)?.Values<string>() ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);

    public static string Text(object v) => v switch
    {
        null => "-",
        double d => double.IsNaN(d) ? "-" : d.ToString("0.##########", CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    // ---------------- CheckExpression ----------------

    public static (string Error, List<(int From, int Count)> Bad) Check(QApp app, AppStore store, string expr, List<string> labels)
    {
        var bad = new List<(int, int)>();
        var aggr = Names(store, "aggregations");
        var funcs = Names(store, "functions");
        var vars = app.Items.Values.Where(i => i.Kind == "GenericVariable").Select(i => (string)i.Props["qName"]).ToHashSet();
        var stack = new Stack<(char Close, string Func)>();
        var i = 0;
        expr ??= "";
        if (expr.TrimStart().StartsWith('=')) i = expr.IndexOf('=') + 1;
        void Name(string name, int from, int count)
        {
            if (!app.HasField(name) && !labels.Contains(name) && !vars.Contains(name)) bad.Add((from, count));
        }
        string Err(string m) => "Error in expression:\n" + m;
        while (i < expr.Length)
        {
            var c = expr[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '$' && i + 1 < expr.Length && expr[i + 1] == '(')
            {
                var end = Match(expr, i + 1, '(', ')');
                if (end < 0) return (Err("')' expected"), bad);
                i = end + 1; continue;
            }
            if (c is '\'' or '"' or '[' or '`')
            {
                var close = c == '[' ? ']' : c;
                var end = expr.IndexOf(close, i + 1);
                if (end < 0) return (Err($"'{close}' expected"), bad);
                if (c != '\'') Name(expr[(i + 1)..end], i + 1, end - i - 1);
                i = end + 1; continue;
            }
            if (c == '{')
            {
                var end = Match(expr, i, '{', '}');
                if (end < 0) return (Err("'}' expected"), bad);
                CheckSet(expr, i + 1, end, Name);
                i = end + 1; continue;
            }
            if (char.IsLetter(c) || c is '_' or '@' or '#' or '%')
            {
                var start = i;
                while (i < expr.Length && (char.IsLetterOrDigit(expr[i]) || expr[i] is '_' or '.' or '@' or '#' or '%' or '$')) i++;
                var word = expr[start..i];
                var j = i;
                while (j < expr.Length && char.IsWhiteSpace(expr[j])) j++;
                if (j < expr.Length && expr[j] == '(')
                {
                    if (!aggr.Contains(word) && !funcs.Contains(word)) return (Err($"'{word}' is not a valid function"), bad);
                    if (aggr.Contains(word) && !word.Equals("aggr", StringComparison.OrdinalIgnoreCase)
                        && stack.TakeWhile(s => !"aggr".Equals(s.Func, StringComparison.OrdinalIgnoreCase)).Any(s => s.Func != null && aggr.Contains(s.Func)))
                        return (Err("Nested aggregation not allowed"), bad);
                    stack.Push((')', word));
                    i = j + 1; continue;
                }
                if (!Keywords.Contains(word)) Name(word, start, word.Length);
                continue;
            }
            if (char.IsDigit(c)) { while (i < expr.Length && (char.IsDigit(expr[i]) || expr[i] == '.')) i++; continue; }
            if (c == '(') { stack.Push((')', null)); i++; continue; }
            if (c == ')')
            {
                if (stack.Count == 0) return (Err("Garbage after expression: ')'"), bad);
                stack.Pop(); i++; continue;
            }
            i++;
        }
        if (stack.Count > 0) return (Err("')' expected"), bad);
        if (Regex.IsMatch(expr, @"[-+*/&<>=^,]\s*$") && expr.Trim() != "=")
            return (Err("Unexpected end of expression"), bad);
        return (null, bad);
    }

    static int Match(string s, int open, char o, char c)
    {
        var depth = 0;
        for (var k = open; k < s.Length; k++)
        {
            if (s[k] == '\'') { k = s.IndexOf('\'', k + 1); if (k < 0) return -1; continue; }
            if (s[k] == o) depth++;
            else if (s[k] == c && --depth == 0) return k;
        }
        return -1;
    }

    /// <summary>Set expression {id&lt;Field={...}, Field2-=...&gt;}: the field names before each modifier operator are checked.</summary>
    static void CheckSet(string s, int from, int to, Action<string, int, int> name)
    {
        var k = from;
        var expectField = false;
        while (k < to)
        {
            var c = s[k];
            if (c == '<' || c == ',') { expectField = true; k++; continue; }
            if (c == '{' || c == '(') { k = Math.Max(Match(s, k, c, c == '{' ? '}' : ')'), k) + 1; continue; }
            if (c == '\'' || c == '"') { var e = s.IndexOf(c, k + 1); k = e < 0 ? to : e + 1; continue; }
            if (expectField && (c == '[' || char.IsLetter(c) || c == '_'))
            {
                int start = c == '[' ? k + 1 : k, end;
                if (c == '[') { end = s.IndexOf(']', k); k = end + 1; }
                else { while (k < to && (char.IsLetterOrDigit(s[k]) || s[k] is '_' or '.')) k++; end = k; }
                if (end > start) name(s[start..end], start, end - start);
                expectField = false;
                continue;
            }
            if (!char.IsWhiteSpace(c)) expectField = false;
            k++;
        }
    }

    // ---------------- ExpandExpression ----------------

    public static string Expand(QixSession session, string expr, int depth = 0)
    {
        if (expr == null || depth > 10) return expr;
        var sb = new StringBuilder();
        var i = 0;
        while (i < expr.Length)
        {
            var at = expr.IndexOf("$(", i, StringComparison.Ordinal);
            if (at < 0) { sb.Append(expr, i, expr.Length - i); break; }
            sb.Append(expr, i, at - i);
            var end = Match(expr, at + 1, '(', ')');
            if (end < 0) { sb.Append(expr, at, expr.Length - at); break; }
            var inner = Expand(session, expr[(at + 2)..end], depth + 1).Trim();
            sb.Append(ExpandOne(session, inner, depth));
            i = end + 1;
        }
        return sb.ToString();
    }

    static string ExpandOne(QixSession session, string inner, int depth)
    {
        if (inner.StartsWith('=')) return Text(Evaluate(session, inner[1..]));
        var num = inner.StartsWith('#');
        if (num) inner = inner[1..];
        var m = Regex.Match(inner, @"^([^(]+)\((.*)\)$");
        var name = m.Success ? m.Groups[1].Value.Trim() : inner;
        var v = session.App.Items.Values.FirstOrDefault(x => x.Kind == "GenericVariable" && (string)x.Props["qName"] == name);
        if (v == null) return "";
        var def = (string)v.Props["qDefinition"] ?? "";
        if (m.Success)
        {
            var args = m.Groups[2].Value.Split(',');
            for (var k = args.Length; k >= 1; k--) def = def.Replace("$" + k, args[k - 1].Trim());
        }
        var text = Expand(session, def, depth + 1);
        return num ? Text(Evaluate(session, text.TrimStart('='))) : text;
    }

    // ---------------- Evaluate ----------------

    public static object Evaluate(QixSession session, string expr)
    {
        try { return new Eval(session, Expand(session, expr ?? "").TrimStart('='), null, null).Run(); }
        catch (Exception) { return null; }
    }

    class Eval(QixSession s, string src, Table table, string[] row)
    {
        int p;

        public object Run() { var v = Or(); Ws(); if (p < src.Length) throw new FormatException("garbage"); return v; }

        void Ws() { while (p < src.Length && char.IsWhiteSpace(src[p])) p++; }
        bool Eat(string t)
        {
            Ws();
            if (string.Compare(src, p, t, 0, t.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (char.IsLetter(t[0]) && p + t.Length < src.Length && char.IsLetterOrDigit(src[p + t.Length])) return false;
            p += t.Length; return true;
        }

        static double Num(object v) => v switch
        {
            double d => d,
            string t when double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) => d,
            _ => double.NaN
        };
        static bool True(object v) => v is double d ? d != 0 && !double.IsNaN(d) : v is string t && Num(t) is var n && !double.IsNaN(n) && n != 0;
        static double B(bool b) => b ? -1 : 0;

        object Bin(Func<object> next, params (string Op, Func<object, object, object> F)[] ops)
        {
            var v = next();
            while (ops.FirstOrDefault(o => Eat(o.Op)) is { Op: not null } hit) v = hit.F(v, next());
            return v;
        }
        object Or() => Bin(And, ("or", (x, y) => B(True(x) || True(y))));
        object And() => Bin(Cmp, ("and", (x, y) => B(True(x) && True(y))));
        object Cmp()
        {
            var v = Concat();
            foreach (var op in new[] { "<=", ">=", "<>", "=", "<", ">" })
                if (Eat(op))
                {
                    var r = Concat();
                    var c = v is double || r is double ? Num(v).CompareTo(Num(r)) : string.Compare(v?.ToString(), r?.ToString(), StringComparison.OrdinalIgnoreCase);
                    return B(op switch { "<=" => c <= 0, ">=" => c >= 0, "<>" => c != 0, "=" => c == 0, "<" => c < 0, _ => c > 0 });
                }
            return v;
        }
        object Concat() => Bin(Add, ("&", (x, y) => Text(x) + Text(y)));
        object Add() => Bin(Mul, ("+", (x, y) => Num(x) + Num(y)), ("-", (x, y) => Num(x) - Num(y)));
        object Mul() => Bin(Unary, ("*", (x, y) => Num(x) * Num(y)), ("/", (x, y) => Num(x) / Num(y)));
        object Unary() => Eat("-") ? -Num(Unary()) : Eat("not") ? B(!True(Unary())) : Primary();

        object Primary()
        {
            Ws();
            if (p >= src.Length) throw new FormatException("end");
            var c = src[p];
            if (c == '(') { p++; var v = Or(); if (!Eat(")")) throw new FormatException(")"); return v; }
            if (c == '\'') { var e = src.IndexOf('\'', p + 1); var t = src[(p + 1)..e]; p = e + 1; return t; }
            if (char.IsDigit(c) || c == '.')
            {
                var st = p; while (p < src.Length && (char.IsDigit(src[p]) || src[p] == '.')) p++;
                return double.Parse(src[st..p], CultureInfo.InvariantCulture);
            }
            if (c is '[' or '"') { var e = src.IndexOf(c == '[' ? ']' : '"', p + 1); var f = src[(p + 1)..e]; p = e + 1; return FieldValue(f); }
            var s0 = p;
            while (p < src.Length && (char.IsLetterOrDigit(src[p]) || src[p] is '_' or '.' or '#' or '%')) p++;
            if (p == s0) throw new FormatException("token " + c);
            var name = src[s0..p];
            if (!Eat("(")) return FieldValue(name);
            return Call(name.ToLowerInvariant());
        }

        object FieldValue(string f)
        {
            if (table != null && table.Fields.IndexOf(f) is var i and >= 0)
                return row[i] is { } t && s.App.IsNumeric(f, t) ? Num(t) : row[i];
            var vals = s.Sel.Possible(s.App, f);
            return vals.Count == 1 ? (s.App.IsNumeric(f, vals[0]) ? Num(vals[0]) : vals[0]) : null;
        }

        List<object> Args()
        {
            var args = new List<object>();
            if (Eat(")")) return args;
            do args.Add(Or()); while (Eat(","));
            if (!Eat(")")) throw new FormatException(")");
            return args;
        }

        static readonly HashSet<string> Aggs = new() { "sum", "count", "avg", "min", "max", "only", "concat", "minstring", "maxstring" };

        object Call(string fn)
        {
            if (Aggs.Contains(fn) && table == null) return Aggregate(fn);
            var a = Args();
            object A(int i) => i < a.Count ? a[i] : null;
            var now = DateTime.Now;
            // Only the functions listed here are evaluated. Any other Qlik function name throws,
            // and Evaluate then returns null instead of the engine's result.
            return fn switch
            {
                "if" => True(A(0)) ? A(1) : A(2),
                "num" => Num(A(0)),
                "text" => Text(A(0)),
                "upper" => Text(A(0)).ToUpperInvariant(),
                "lower" => Text(A(0)).ToLowerInvariant(),
                "len" => (double)Text(A(0)).Length,
                "round" => Math.Round(Num(A(0)) / (a.Count > 1 ? Num(A(1)) : 1)) * (a.Count > 1 ? Num(A(1)) : 1),
                "floor" => Math.Floor(Num(A(0))),
                "rangesum" => a.Select(Num).Where(d => !double.IsNaN(d)).Sum(),
                "rangemax" or "max" => a.Select(Num).Max(),
                "rangemin" or "min" => a.Select(Num).Min(),
                "alt" or "coalesce" => a.FirstOrDefault(x => x != null && !(x is double d && double.IsNaN(d))),
                "isnull" => B(A(0) == null),
                "today" => Math.Floor(now.ToOADate()),
                "now" => now.ToOADate(),
                "year" => (double)DateTime.FromOADate(Num(A(0))).Year,
                "null" => null,
                _ => throw new FormatException("function " + fn)
            };
        }

        /// <summary>An aggregation over the possible rows of the table holding the argument's first field; a set expression is read past.</summary>
        object Aggregate(string fn)
        {
            var open = p - 1;
            Ws();
            // The set expression is only skipped here, so unlike set analysis in Qlik it never
            // changes which rows are aggregated; only the current selections limit them.
            if (p < src.Length && src[p] == '{') p = Match(src, p, '{', '}') + 1;
            var distinct = Eat("distinct");
            if (Eat("total") && Eat("<")) p = src.IndexOf('>', p) + 1;
            var start = p;
            var end = Match(src, open, '(', ')');
            var arg = src[start..end];
            p = end + 1;
            var field = Regex.Matches(arg, @"\[([^\]]+)\]|([A-Za-z_%#][\w.%#]*)(?!\s*\()").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .FirstOrDefault(s.App.HasField);
            var values = new List<object>();
            if (field != null)
            {
                // Rows come only from the first table that holds the field, and every other field
                // in the argument is read from that same row. A field in another table gives a
                // value only when exactly one of its values is possible, and null otherwise. The
                // Qlik engine instead aggregates across the associated tables of the data model.
                var t = s.App.FieldTables[field][0];
                foreach (var r in s.Sel.PossibleRows(s.App)[t]) values.Add(new Eval(s, arg, t, r).Run());
            }
            else values.Add(new Eval(s, arg, null, null).Run());
            var texts = values.Where(v => v != null).ToList();
            if (distinct) texts = texts.DistinctBy(Text).ToList();
            var nums = texts.Select(Num).Where(d => !double.IsNaN(d)).ToList();
            return fn switch
            {
                "sum" => nums.Sum(),
                "count" => (double)texts.Count,
                "avg" => nums.Count == 0 ? null : nums.Average(),
                "min" => nums.Count == 0 ? null : nums.Min(),
                "max" => nums.Count == 0 ? null : nums.Max(),
                "only" => texts.DistinctBy(Text).Count() == 1 ? texts[0] : null,
                "concat" => string.Join(",", texts.Select(Text)),
                "minstring" => texts.Select(Text).Min(),
                _ => texts.Select(Text).Max()
            };
        }
    }
}
