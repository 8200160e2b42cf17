// Stand-in Qlik Sense server for local runs and tests: the app documents (one engine-JSON file per app
// in the apps folder, plus server.json for server-wide records) and the data model computed from
// their table rows (keys, synthetic keys, field descriptions), as the engine would after a reload.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QlikEngine;

public class AppStore
{
    public string Dir { get; }
    public bool DesktopMode { get; set; }
    public Dictionary<string, QApp> Apps { get; } = new(StringComparer.OrdinalIgnoreCase);
    public JObject Server { get; }

    public AppStore(string dir)
    {
        Dir = dir;
        var serverFile = Path.Combine(dir, "server.json");
        Server = File.Exists(serverFile) ? Parse(File.ReadAllText(serverFile)) : new JObject();
        foreach (var f in Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json") : Array.Empty<string>())
        {
            if (Path.GetFileName(f) == "server.json") continue;
            var a = new QApp(f, Parse(File.ReadAllText(f)), this);
            Apps[a.Id] = a;
        }
    }

    /// <summary>JSON as text: dates stay the strings they were written as.</summary>
    public static JObject Parse(string text)
    {
        using var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
        return JObject.Load(reader);
    }

    public QApp Find(string idOrName) => idOrName == null ? null : Apps.GetValueOrDefault(idOrName)
        ?? Apps.Values.FirstOrDefault(a => string.Equals(a.Title, idOrName, StringComparison.OrdinalIgnoreCase)
                                           || string.Equals(Path.GetFileName(a.FileName), idOrName, StringComparison.OrdinalIgnoreCase));
}

/// <summary>A generic item of an app: object, measure, dimension, variable or bookmark.</summary>
public class Item
{
    public string Id, Kind, ParentId;
    public JObject Props, Meta;
    public List<string> Children = new();
    public bool IsSession;
    public object Tag; // the session that made a session object
    public string Type => (string)Props.SelectToken("qInfo.qType") ?? "";
}

public class Table
{
    public string Name, Comment;
    public List<string> Fields = new();
    public List<string[]> Rows = new(); // value texts, null for null
    public bool Synthetic, Loose;
}

public class QApp
{
    public readonly AppStore Store;
    public readonly string FilePath;
    public readonly JObject Doc;
    public string Id => (string)Doc["qDocId"];
    public string Title => (string)Doc.SelectToken("layout.qTitle") ?? Id;
    public string FileName => (string)Doc.SelectToken("layout.qFileName") ?? Id;
    public JObject Record => Doc["appRecord"] as JObject ?? new JObject();
    public readonly Dictionary<string, Item> Items = new();
    public List<Table> Tables = new();
    public List<JObject> Keys = new();
    public Dictionary<string, List<Table>> FieldTables = new();
    public HashSet<string> NumericTexts = new(); // "field\u0001text" of numeric values

    public QApp(string path, JObject doc, AppStore store)
    {
        FilePath = path; Doc = doc; Store = store;
        doc["qDocId"] ??= Path.GetFileNameWithoutExtension(path);
        foreach (var o in doc["objects"] ?? new JArray()) AddTree((JObject)o, null);
        foreach (var (key, kind) in new[] { ("measures", "GenericMeasure"), ("dimensions", "GenericDimension"), ("variables", "GenericVariable"), ("bookmarks", "GenericBookmark") })
            foreach (var p in doc[key] ?? new JArray()) Add(kind, (JObject)p, null);
        // SET/LET statements of the load script leave variables behind, as a reload does.
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches((string)doc["script"] ?? "", @"(?im)^\s*(SET|LET)\s+([\w.]+)\s*=\s*(.*?)\s*;\s*$"))
        {
            var name = m.Groups[2].Value;
            if (Items.Values.Any(i => i.Kind == "GenericVariable" && (string)i.Props["qName"] == name)) continue;
            // LET values are kept as the text written in the script, whereas a reload would store
            // the evaluated result of the expression.
            var value = m.Groups[3].Value;
            if (m.Groups[1].Value.Equals("SET", StringComparison.OrdinalIgnoreCase) && value.Length > 1 && value[0] == '\'' && value[^1] == '\'') value = value[1..^1];
            Add("GenericVariable", new JObject
            {
                ["qInfo"] = new JObject { ["qId"] = "script-" + name, ["qType"] = "variable" },
                ["qName"] = name, ["qDefinition"] = value, ["qComment"] = "", ["qIsScriptCreated"] = true
            }, null);
        }
        BuildModel();
    }

    public Item Add(string kind, JObject props, string parentId, bool session = false)
    {
        var meta = props["qMeta"] as JObject ?? new JObject();
        props.Remove("qMeta");
        if (props["qInfo"] is not JObject info) props["qInfo"] = info = new JObject();
        if (string.IsNullOrEmpty((string)info["qId"])) info["qId"] = NewId();
        var it = new Item { Id = (string)info["qId"], Kind = kind, Props = props, Meta = meta, ParentId = parentId, IsSession = session };
        Items[it.Id] = it;
        if (parentId != null && Items.TryGetValue(parentId, out var parent) && !parent.Children.Contains(it.Id)) parent.Children.Add(it.Id);
        return it;
    }

    public Item AddTree(JObject node, string parentId, bool session = false)
    {
        var props = (JObject)node["qProperty"];
        if (node["qMeta"] is JObject m) props["qMeta"] = m;
        var it = Add("GenericObject", props, parentId, session);
        foreach (var c in node["qChildren"] ?? new JArray()) AddTree((JObject)c, it.Id, session);
        return it;
    }

    public JObject Tree(Item it) => new(
        new JProperty("qProperty", it.Props.DeepClone()),
        new JProperty("qChildren", new JArray(it.Children.Where(Items.ContainsKey).Select(c => Tree(Items[c])))),
        new JProperty("qEmbeddedSnapshotRef", null));

    public void Remove(string id)
    {
        if (!Items.Remove(id, out var it)) return;
        foreach (var c in it.Children.ToList()) Remove(c);
        if (it.ParentId != null && Items.TryGetValue(it.ParentId, out var p)) p.Children.Remove(id);
    }

    public static string NewId() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>qMeta as the engine reports it: defaults from the app record, the qMetaDef title and description, then stored meta.</summary>
    public JObject MetaOf(Item it)
    {
        var owner = Record["owner"] as JObject ?? new JObject { ["userDirectory"] = "STANDIN", ["userId"] = "user", ["name"] = "user" };
        // Every item reports the same full privilege list, whereas Qlik Sense derives qMeta
        // privileges from the user's access rules.
        var m = new JObject
        {
            ["privileges"] = new JArray("read", "update", "delete", "publish", "exportdata"),
            ["published"] = Record["published"] ?? false,
            ["approved"] = false,
            ["owner"] = owner.DeepClone(),
            ["ownerId"] = owner["id"] ?? owner["userId"],
            ["createdDate"] = Record["createdDate"] ?? "2024-01-01T00:00:00.000Z",
            ["modifiedDate"] = Record["modifiedDate"] ?? Record["createdDate"] ?? "2024-01-01T00:00:00.000Z"
        };
        if ((bool?)m["published"] == true) m["publishTime"] = Record["publishTime"];
        if (it.Props["qMetaDef"] is JObject md) m.Merge(md);
        m.Merge(it.Meta);
        if ((bool?)m["published"] != true) m.Remove("publishTime");
        return m;
    }

    public void Save()
    {
        var items = Items.Values.Where(i => !i.IsSession && (bool?)i.Props["qIsScriptCreated"] != true).ToList();
        JArray Of(string kind) => new(items.Where(i => i.Kind == kind).Select(i => WithMeta(i.Props.DeepClone(), i)));
        JObject WithMeta(JToken p, Item i) { var o = (JObject)p; if (i.Meta.Count > 0) o["qMeta"] = i.Meta.DeepClone(); return o; }
        Doc["objects"] = new JArray(items.Where(i => i.Kind == "GenericObject" && i.ParentId == null).Select(i =>
        {
            var t = Tree(i); t.Remove("qEmbeddedSnapshotRef");
            if (i.Meta.Count > 0) t["qMeta"] = i.Meta.DeepClone();
            return t;
        }));
        Doc["measures"] = Of("GenericMeasure");
        Doc["dimensions"] = Of("GenericDimension");
        Doc["variables"] = Of("GenericVariable");
        Doc["bookmarks"] = Of("GenericBookmark");
        File.WriteAllText(FilePath, Doc.ToString(Formatting.Indented));
    }

    // ---------------- data model ----------------

    static string Text(JToken v) => v == null || v.Type == JTokenType.Null ? null
        : v.Type is JTokenType.Integer or JTokenType.Float ? ((double)v).ToString(CultureInfo.InvariantCulture) : (string)v;

    void BuildModel()
    {
        foreach (JObject t in Doc["tables"] ?? new JArray())
        {
            var tab = new Table { Name = (string)t["qName"], Comment = (string)t["qComment"] ?? "", Fields = t["fields"]!.Values<string>().ToList() };
            foreach (JArray r in t["rows"] ?? new JArray())
            {
                tab.Rows.Add(r.Select(Text).ToArray());
                for (var i = 0; i < r.Count && i < tab.Fields.Count; i++)
                    if (r[i].Type is JTokenType.Integer or JTokenType.Float) NumericTexts.Add(tab.Fields[i] + "\u0001" + Text(r[i]));
            }
            Tables.Add(tab);
        }
        // Two tables sharing more than one field get a synthetic key: the shared fields move to a
        // $Syn table and the tables link through the "$Syn n" field.
        var syn = 0;
        for (var a = 0; a < Tables.Count; a++)
            for (var b = a + 1; b < Tables.Count; b++)
            {
                var shared = Tables[a].Fields.Intersect(Tables[b].Fields).ToList();
                if (shared.Count < 2) continue;
                var key = "$Syn " + ++syn;
                var st = new Table { Name = key + " Table", Synthetic = true, Fields = shared.Append(key).ToList(), Comment = "" };
                var combos = new Dictionary<string, string[]>();
                foreach (var t in new[] { Tables[a], Tables[b] })
                {
                    var idx = shared.Select(f => t.Fields.IndexOf(f)).ToArray();
                    var rest = Enumerable.Range(0, t.Fields.Count).Where(i => !idx.Contains(i)).ToArray();
                    t.Rows = t.Rows.Select(r =>
                    {
                        var vals = idx.Select(i => r[i]).ToArray();
                        var k = string.Join("\u0002", vals);
                        if (!combos.ContainsKey(k)) combos[k] = vals.Append((combos.Count + 1).ToString()).ToArray();
                        return rest.Select(i => r[i]).Append(combos[k][^1]).ToArray();
                    }).ToList();
                    t.Fields = rest.Select(i => t.Fields[i]).Append(key).ToList();
                }
                st.Rows = combos.Values.ToList();
                Keys.Add(new JObject { ["qKeyFields"] = new JArray(shared), ["qTables"] = new JArray(Tables[a].Name, Tables[b].Name) });
                Tables.Add(st);
            }
        foreach (var t in Tables)
            foreach (var f in t.Fields)
                (FieldTables.TryGetValue(f, out var l) ? l : FieldTables[f] = new()).Add(t);
        foreach (var (f, ts) in FieldTables.Where(kv => kv.Value.Count > 1 && !kv.Key.StartsWith("$Syn")))
            Keys.Add(new JObject { ["qKeyFields"] = new JArray(f), ["qTables"] = new JArray(ts.Select(t => t.Name)) });
        // A key that links two tables already linked through others closes a loop: the engine
        // marks such a table loosely coupled.
        var group = Tables.ToDictionary(t => t, t => t);
        Table Root(Table t) => group[t] == t ? t : Root(group[t]);
        foreach (var ts in FieldTables.Values.Where(v => v.Count > 1))
            for (var i = 1; i < ts.Count; i++)
            {
                if (Root(ts[0]) == Root(ts[i])) ts[i].Loose = true;
                else group[Root(ts[i])] = Root(ts[0]);
            }
    }

    public IEnumerable<string> Fields => FieldTables.Keys;
    public bool HasField(string f) => FieldTables.ContainsKey(f);
    public bool IsNumeric(string f, string text) => NumericTexts.Contains(f + "\u0001" + text);
    public bool IsKey(string f) => FieldTables.TryGetValue(f, out var ts) && ts.Count > 1;

    public List<string> DistinctValues(string f) => FieldTables.TryGetValue(f, out var ts)
        ? ts.SelectMany(t => t.Rows.Select(r => r[t.Fields.IndexOf(f)])).Where(v => v != null).Distinct().ToList() : new();

    public string HidePrefix => System.Text.RegularExpressions.Regex.Match((string)Doc["script"] ?? "", @"(?im)^\s*SET\s+HidePrefix\s*=\s*'([^']*)'").Groups[1].Value;

    public JObject FieldDescription(string f)
    {
        if (!FieldTables.TryGetValue(f, out var ts)) return null;
        var vals = DistinctValues(f);
        var numeric = vals.Count > 0 && vals.All(v => IsNumeric(f, v));
        var tags = new JArray();
        if (IsKey(f)) tags.Add("$key");
        if (numeric) { tags.Add("$numeric"); if (vals.All(v => !v.Contains('.'))) tags.Add("$integer"); }
        else { tags.Add("$text"); if (vals.All(v => v.All(c => c < 128))) tags.Add("$ascii"); }
        var hidden = HidePrefix.Length > 0 && f.StartsWith(HidePrefix);
        if (hidden) tags.Add("$hidden");
        if (f.StartsWith('$')) tags.Add("$system");
        foreach (var t in Doc.SelectToken($"fieldTags['{f}']") ?? new JArray()) tags.Add(t);
        // qByteSize is an estimate of 8 per distinct numeric value, or text length plus 4 per
        // distinct text value, whereas the engine reports the field's actual memory use. qAndMode,
        // qIsSemantic and the other flags set here are fixed values.
        return new JObject
        {
            ["qInternalNumber"] = Fields.ToList().IndexOf(f), ["qName"] = f, ["qSrcTables"] = new JArray(ts.Select(t => t.Name)),
            ["qIsSemantic"] = false, ["qIsHidden"] = hidden, ["qIsSystem"] = f.StartsWith('$'), ["qAndMode"] = false,
            ["qCardinal"] = vals.Count, ["qTags"] = tags, ["qIsDefinitionOnly"] = false, ["qIsDetail"] = false, ["qIsImplicit"] = false,
            ["qReadableName"] = f, ["qByteSize"] = vals.Sum(v => numeric ? 8 : v.Length + 4), ["qAlwaysOneSelected"] = false,
            ["qComment"] = (string)Doc.SelectToken($"fieldComments['{f}']") ?? "", ["qIsNumeric"] = numeric,
            ["qTotalCount"] = ts.Sum(t => t.Rows.Count), ["qDistinctOnly"] = false
        };
    }

    public JObject TablesAndKeys()
    {
        // Every table reports qPos as 0,0, whereas the engine gives the table's position in the
        // data model viewer.
        var tr = new JArray(Tables.Select(t => new JObject
        {
            ["qName"] = t.Name, ["qLoose"] = t.Loose, ["qNoOfRows"] = t.Rows.Count,
            ["qFields"] = new JArray(t.Fields.Select((f, i) =>
            {
                var col = t.Rows.Select(r => r[i]).ToList();
                var present = col.Where(v => v != null).Distinct().Count();
                var total = DistinctValues(f).Count;
                var key = IsKey(f);
                var dup = col.Where(v => v != null).Count() != present;
                var keyType = !key ? "NOT_KEY" : dup ? "ANY_KEY" : present == total ? "PERFECT_KEY" : "PRIMARY_KEY";
                return new JObject
                {
                    ["qName"] = f, ["qOriginalFields"] = new JArray(), ["qPresent"] = true,
                    ["qHasNull"] = col.Contains(null), ["qHasWild"] = false, ["qHasDuplicates"] = dup,
                    ["qIsSynthetic"] = f.StartsWith("$Syn"),
                    ["qInformationDensity"] = t.Rows.Count == 0 ? 0 : (double)col.Count(v => v != null) / t.Rows.Count,
                    ["qnNonNulls"] = col.Count(v => v != null),
                    ["qSubsetRatio"] = total == 0 ? 0 : (double)present / total,
                    ["qnTotalDistinctValues"] = total, ["qnPresentDistinctValues"] = present,
                    ["qKeyType"] = keyType, ["qComment"] = (string)Doc.SelectToken($"fieldComments['{f}']") ?? "",
                    ["qTags"] = FieldDescription(f)["qTags"], ["qDerivedFields"] = new JArray(),
                    ["qIsFieldOnTheFly"] = false, ["qReadableName"] = f
                };
            })),
            ["qPos"] = new JObject { ["qx"] = 0, ["qy"] = 0 }, ["qComment"] = t.Comment,
            ["qIsDirectDiscovery"] = false, ["qIsSynthetic"] = t.Synthetic, ["qTableTags"] = new JArray()
        }));
        return new JObject { ["qtr"] = tr, ["qk"] = new JArray(Keys) };
    }
}
