// Stand-in Qlik Sense server for local runs and tests: the selection state of one session (selected
// values per field, locks, back/forward) and the rows it leaves possible, spread through key fields.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace QlikEngine;

public class Selections
{
    Dictionary<string, List<string>> _sel = new();
    readonly HashSet<string> _locked = new();
    readonly Stack<Dictionary<string, List<string>>> _back = new(), _forward = new();

    public List<string> Selected(string f) => _sel.GetValueOrDefault(f);
    public IEnumerable<KeyValuePair<string, List<string>>> All => _sel;
    public bool IsLocked(string f) => _locked.Contains(f);
    public int BackCount => _back.Count;
    public int ForwardCount => _forward.Count;

    void Push() { _back.Push(new(_sel)); _forward.Clear(); }

    public bool Set(string f, List<string> values)
    {
        if (_locked.Contains(f)) return false;
        Push();
        if (values == null || values.Count == 0) _sel.Remove(f); else _sel[f] = values.Distinct().ToList();
        return true;
    }

    /// <summary>Select by search text: a value, a "*"/"?" wildcard search or a "&gt;n"/"&lt;n" numeric search.</summary>
    public bool Select(QApp app, string f, string match, bool toggle)
    {
        var all = app.DistinctValues(f);
        var hits = all.Where(v => Matches(app, f, v, match ?? "")).ToList();
        if (toggle && _sel.TryGetValue(f, out var cur))
            hits = cur.Except(hits).Concat(hits.Except(cur)).ToList();
        return Set(f, hits);
    }

    static bool Matches(QApp app, string f, string v, string m)
    {
        // Only a single bound with <, <=, > or >= counts as a numeric search in this stub; Qlik
        // Sense also accepts a range such as ">1<5", which this stub compares as plain text, so it
        // matches only a value spelled the same way.
        var num = Regex.Match(m, @"^\s*([<>]=?)\s*(-?[\d.]+)\s*$");
        if (num.Success && app.IsNumeric(f, v))
        {
            double x = double.Parse(v, System.Globalization.CultureInfo.InvariantCulture), y = double.Parse(num.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
            return num.Groups[1].Value switch { "<" => x < y, "<=" => x <= y, ">" => x > y, _ => x >= y };
        }
        if (m.Contains('*') || m.Contains('?'))
            return Regex.IsMatch(v, "^" + Regex.Escape(m).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
        return string.Equals(v, m, StringComparison.OrdinalIgnoreCase);
    }

    public bool SelectValues(string f, IEnumerable<string> values, bool toggle)
    {
        var vals = values.ToList();
        if (toggle && _sel.TryGetValue(f, out var cur)) vals = cur.Except(vals).Concat(vals.Except(cur)).ToList();
        return Set(f, vals);
    }

    public bool Lock(string f, bool on) => on ? _locked.Add(f) : _locked.Remove(f);
    public void LockAll(bool on) { if (on) _locked.UnionWith(_sel.Keys); else _locked.Clear(); }

    public void ClearAll(bool lockedAlso)
    {
        Push();
        _sel = _sel.Where(kv => !lockedAlso && _locked.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
        if (lockedAlso) _locked.Clear();
    }

    public void ClearAllBut(string f)
    {
        Push();
        _sel = _sel.Where(kv => kv.Key == f || _locked.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
    }

    public void Back() { if (_back.Count > 0) { _forward.Push(_sel); _sel = _back.Pop(); } }
    public void Forward() { if (_forward.Count > 0) { _back.Push(_sel); _sel = _forward.Pop(); } }

    /// <summary>Apply a bookmark's qStateData (default state): qFieldItems with qValues or a search.</summary>
    public void Apply(QApp app, JArray stateData)
    {
        Push();
        _sel = new();
        foreach (var state in stateData ?? new JArray())
            foreach (var item in state["qFieldItems"] ?? new JArray())
            {
                var f = (string)item.SelectToken("qDef.qName");
                if (f == null || !app.HasField(f)) continue;
                var values = item["qValues"]?.Select(v => (string)v["qText"]).Where(v => v != null).ToList() ?? new();
                var search = (string)item["qSearchExpression"] ?? (string)item.SelectToken("qSelectInfo.qTextSearch");
                if (values.Count == 0 && search != null) values = app.DistinctValues(f).Where(v => Matches(app, f, v, search)).ToList();
                if (values.Count > 0) _sel[f] = values;
            }
    }

    /// <summary>The rows of each table that the selections leave possible. The tables on the paths
    /// between selected tables are joined (each keeps only rows with partners in the others), and from
    /// there the restriction spreads outward through key fields, never back.</summary>
    public Dictionary<Table, List<string[]>> PossibleRows(QApp app)
    {
        var rows = app.Tables.ToDictionary(t => t, t => t.Rows.Where(r => t.Fields.Select((f, i) => (f, i))
            .All(x => !_sel.TryGetValue(x.f, out var v) || v.Contains(r[x.i]))).ToList());
        var selected = app.Tables.Where(t => t.Fields.Any(_sel.ContainsKey)).ToList();
        if (selected.Count == 0) return rows;
        IEnumerable<(string Key, Table To)> Links(Table t) =>
            t.Fields.Where(app.IsKey).SelectMany(f => app.FieldTables[f].Where(n => n != t).Select(n => (f, n)));
        void Keep(Table from, string key, Table to)
        {
            var values = rows[from].Select(r => r[from.Fields.IndexOf(key)]).ToHashSet();
            rows[to] = rows[to].Where(r => values.Contains(r[to.Fields.IndexOf(key)])).ToList();
        }
        // The paths between the selected tables (the model is a tree, or treated as one).
        var parent = new Dictionary<Table, (string Key, Table From)> { [selected[0]] = (null, null) };
        var queue = new Queue<Table>(new[] { selected[0] });
        while (queue.Count > 0)
        {
            var t = queue.Dequeue();
            foreach (var (k, n) in Links(t).Where(l => !parent.ContainsKey(l.To))) { parent[n] = (k, t); queue.Enqueue(n); }
        }
        var edges = new List<(Table A, string Key, Table B)>();
        foreach (var t in selected.Skip(1))
            for (var c = t; parent.TryGetValue(c, out var p) && p.From != null; c = p.From)
                if (!edges.Contains((p.From, p.Key, c))) edges.Add((p.From, p.Key, c));
        for (var pass = 0; pass <= edges.Count; pass++)
            foreach (var (a, k, b) in edges) { Keep(a, k, b); Keep(b, k, a); }
        var inner = edges.SelectMany(e => new[] { e.A, e.B }).Concat(selected).ToHashSet();
        queue = new Queue<Table>(inner);
        while (queue.Count > 0)
        {
            var t = queue.Dequeue();
            foreach (var (k, n) in Links(t).Where(l => inner.Add(l.To))) { Keep(t, k, n); queue.Enqueue(n); }
        }
        return rows;
    }

    public List<string> Possible(QApp app, string f)
    {
        var rows = PossibleRows(app);
        return app.FieldTables.GetValueOrDefault(f)?.SelectMany(t => rows[t].Select(r => r[t.Fields.IndexOf(f)]))
            .Where(v => v != null).Distinct().ToList() ?? new();
    }
}
