// Stand-in Qlik Sense server for local runs and tests: layouts computed from properties, as the engine
// does: q*ListDef → lists of the app's items with the qData paths asked for, qHyperCubeDef → qHyperCube,
// qListObjectDef → qListObject, qChildListDef → qChildList, qSelectionObjectDef → qSelectionObject,
// qStaticContentUrlDef → qStaticContentUrl, qStringExpression/qValueExpression → their values.
using Newtonsoft.Json.Linq;

namespace QlikEngine;

public partial class QixSession
{
    public QApp App => _app;

    static readonly string[] Lists = { "appobjectlist", "measurelist", "dimensionlist", "variablelist", "bookmarklist", "fieldlist", "extensionlist" };
    static readonly string[] Defs = Lists.Concat(new[] { "hypercube", "listobject", "childlist", "selectionobject", "undoinfo", "staticcontenturl" }).ToArray();

    public JObject Layout(Item it)
    {
        var props = Effective(it);
        var l = (JObject)Compute(props.DeepClone(), it);
        l.Remove("qMetaDef");
        l["qInfo"] = props["qInfo"]!.DeepClone();
        l["qMeta"] = _app.MetaOf(it);
        switch (it.Kind)
        {
            case "GenericObject":
                l["qSelectionInfo"] = new JObject();
                if (it.Children.Count > 0 && l["qChildList"] == null) l["qChildList"] = ChildList(it, null);
                break;
            case "GenericDimension":
                var fields = props.SelectToken("qDim.qFieldDefs")?.Values<string>().ToList() ?? new();
                l["qDimInfos"] = new JArray(fields.Select(f => new JObject
                {
                    ["qGrouping"] = props.SelectToken("qDim.qGrouping") ?? "N",
                    ["qTags"] = _app.FieldDescription(Plain(f) ?? "")?["qTags"] ?? new JArray(),
                    ["qIsSemantic"] = false
                }));
                break;
            case "GenericVariable":
                var def = (string)props["qDefinition"] ?? "";
                var v = def.StartsWith('=') ? Expressions.Evaluate(this, def[1..]) : Expressions.Expand(this, def);
                l["qText"] = Expressions.Text(v);
                if (v is double d || double.TryParse(v as string, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) l["qNum"] = d;
                l["qIsScriptCreated"] = props["qIsScriptCreated"] ?? false;
                break;
            case "GenericBookmark":
                // qUtcModifyTime is always 0 and qVariableItems is always empty here. A bookmark
                // kept by the Qlik engine records its modification time and the variable values it
                // stores.
                l["qBookmark"] = new JObject
                {
                    ["qStateData"] = props["qStateData"]?.DeepClone() ?? new JArray(),
                    ["qUtcModifyTime"] = 0, ["qVariableItems"] = new JArray(), ["qPatches"] = new JArray()
                };
                break;
        }
        return l;
    }

    static string Norm(string k) => (k.Length > 1 && k[0] == 'q' && char.IsUpper(k[1]) ? k[1..] : k).ToLowerInvariant();

    JToken Compute(JToken t, Item it)
    {
        if (t is JArray arr) return new JArray(arr.Select(x => Compute(x, it)));
        if (t is not JObject o) return t;
        if (o["qStringExpression"] is JToken se && o.Count == 1)
            return Expressions.Text(Expressions.Evaluate(this, Expr(se)));
        if (o["qValueExpression"] is JToken ve && o.Count == 1)
            return Expressions.Evaluate(this, Expr(ve)) is double d ? d : 0;
        var r = new JObject();
        foreach (var (k, v) in o)
        {
            var n = Norm(k);
            var isDef = n.EndsWith("def") && Defs.Contains(n[..^3]);
            if (v is JObject d && (isDef || Lists.Contains(n) && d["qType"] != null))
            {
                var name = isDef ? n[..^3] : n;
                r[isDef ? k[..^3] : k] = name switch
                {
                    "hypercube" => HyperCube(d),
                    "listobject" => ListObject(d),
                    "childlist" => ChildList(it, d),
                    "selectionobject" => SelectionObject(),
                    "undoinfo" => new JObject { ["qUndoCount"] = Sel.BackCount, ["qRedoCount"] = Sel.ForwardCount },
                    "staticcontenturl" => new JObject { ["qUrl"] = d["qUrl"] ?? "" },
                    _ => new JObject { ["qItems"] = ListItems(name, d) }
                };
            }
            else r[k] = Compute(v, it);
        }
        return r;
    }

    static string Expr(JToken e) => e is JObject eo ? (string)eo["qExpr"] : (string)e;

    /// <summary>A plain field name from a field def ("Year", "[Order Date]", "=[Year]"), or null for a calculation.</summary>
    public string Plain(string def)
    {
        var s = def.Trim().TrimStart('=').Trim();
        if (s.StartsWith('[') && s.EndsWith(']') && s.IndexOf(']') == s.Length - 1) s = s[1..^1];
        return _app.HasField(s) ? s : null;
    }

    static JToken Resolve(JToken root, string path)
    {
        JToken cur = root;
        foreach (var seg in (path ?? "").Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            cur = cur is JArray a && int.TryParse(seg, out var i) ? (i < a.Count ? a[i] : null) : cur is JObject o ? o[seg] : null;
            if (cur == null) return null;
        }
        return cur;
    }

    JObject Data(Item it, JObject qData)
    {
        var data = new JObject();
        JObject layout = null;
        foreach (var (k, p) in qData ?? new JObject())
        {
            // A path is read in the properties and computed there (defs and expressions), else read in the layout.
            var v = Resolve(Effective(it), (string)p);
            v = v != null ? Compute(v.DeepClone(), it) : string.IsNullOrEmpty((string)p) ? null : Resolve(layout ??= Layout(it), (string)p);
            data[k] = v?.DeepClone();
        }
        return data;
    }

    JObject Entry(Item it, JObject def) => new()
    {
        ["qInfo"] = it.Props["qInfo"]!.DeepClone(), ["qMeta"] = _app.MetaOf(it), ["qData"] = Data(it, def?["qData"] as JObject)
    };

    JArray ListItems(string list, JObject def)
    {
        IEnumerable<Item> Of(string kind) => _app.Items.Values.Where(i => i.Kind == kind && (!i.IsSession || i.Tag == this));
        switch (list)
        {
            case "appobjectlist":
                var type = (string)def["qType"];
                return new JArray(Of("GenericObject").Where(i => i.Type == type).Select(i => Entry(i, def)));
            case "measurelist": return new JArray(Of("GenericMeasure").Select(i => Entry(i, def)));
            case "dimensionlist": return new JArray(Of("GenericDimension").Select(i => Entry(i, def)));
            case "bookmarklist": return new JArray(Of("GenericBookmark").Select(i => Entry(i, def)));
            case "variablelist":
                var reserved = _store.Server["reservedVariables"]?.Values<string>().ToHashSet() ?? new();
                return new JArray(Of("GenericVariable")
                    .Where(i => (bool?)def["qShowReserved"] == true || !reserved.Contains((string)i.Props["qName"]))
                    .Select(i =>
                    {
                        var e = Entry(i, def);
                        e["qName"] = i.Props["qName"]; e["qDefinition"] = i.Props["qDefinition"];
                        e["qDescription"] = i.Props["qComment"]; e["qIsScriptCreated"] = i.Props["qIsScriptCreated"] ?? false;
                        e["qIsReserved"] = reserved.Contains((string)i.Props["qName"]); e["qIsConfig"] = false;
                        return e;
                    }));
            case "fieldlist":
                bool Show(string k) => (bool?)def[k] == true;
                return new JArray(_app.Fields.Select(_app.FieldDescription)
                    .Where(f => (Show("qShowHidden") || !(bool)f["qIsHidden"]!) && (Show("qShowSystem") || !(bool)f["qIsSystem"]!))
                    .Select(f =>
                    {
                        if (!Show("qShowSrcTables")) f.Remove("qSrcTables");
                        if (Show("qShowDerivedFields") && _app.Doc.SelectToken($"derivedFields['{f["qName"]}']") is JObject dd) f["qDerivedFieldData"] = dd.DeepClone();
                        return f;
                    }));
            case "extensionlist":
                return new JArray(_store.Server["extensions"]?.Select(e => e["name"]) ?? Enumerable.Empty<JToken>());
        }
        return new JArray();
    }

    JObject ChildList(Item it, JObject def) => new()
    {
        ["qItems"] = new JArray(it.Children.Where(_app.Items.ContainsKey).Select(c => Entry(_app.Items[c], def)))
    };

    JObject SelectionObject() => new()
    {
        ["qBackCount"] = Sel.BackCount, ["qForwardCount"] = Sel.ForwardCount,
        ["qSelections"] = new JArray(Sel.All.Select(kv => new JObject
        {
            ["qField"] = kv.Key, ["qTotal"] = _app.DistinctValues(kv.Key).Count, ["qSelectedCount"] = kv.Value.Count,
            ["qSelected"] = kv.Value.Count > 6 ? $"{kv.Value.Count} of {_app.DistinctValues(kv.Key).Count}" : string.Join(", ", kv.Value),
            ["qIsNum"] = kv.Value.All(v => _app.IsNumeric(kv.Key, v)), ["qLocked"] = Sel.IsLocked(kv.Key), ["qOneAndOnlyOne"] = false,
            ["qTextSearch"] = "", ["qSelectedFieldSelectionInfo"] = new JArray(kv.Value.Select(v => new JObject { ["qName"] = v, ["qFieldSelectionMode"] = "NORMAL" })),
            ["qNotSelectedFieldSelectionInfo"] = new JArray(), ["qRangeInfo"] = new JArray(), ["qStateCounts"] = new JObject()
        }))
    };

    JObject NumFormat(string f) => _app.DistinctValues(f).All(v => _app.IsNumeric(f, v)) && _app.DistinctValues(f).Count > 0
        ? new JObject { ["qType"] = "U", ["qnDec"] = 0, ["qUseThou"] = 0 }
        : new JObject { ["qType"] = "U", ["qnDec"] = 10, ["qUseThou"] = 0 };

    /// <summary>The library item a qLibraryId points at (master dimension or measure).</summary>
    Item Library(JToken libId, string kind) => libId is JValue v && !string.IsNullOrEmpty((string)v) ? Get(kind, (string)v) : null;

    JObject DimensionInfo(JObject dim)
    {
        var lib = Library(dim["qLibraryId"], "GenericDimension");
        var def = lib?.Props["qDim"] as JObject ?? dim["qDef"] as JObject ?? new JObject();
        var fields = def["qFieldDefs"]?.Values<string>().ToList() ?? new();
        var labels = def["qFieldLabels"]?.Values<string>().ToList() ?? new();
        var title = (string)def["qLabel"] is { Length: > 0 } lab ? lab : labels.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? lib?.Props.SelectToken("qMetaDef.title")?.ToString() ?? fields.FirstOrDefault() ?? "";
        var field = fields.Select(Plain).FirstOrDefault();
        var info = new JObject
        {
            ["qFallbackTitle"] = title.TrimStart('='), ["qApprMaxGlyphCount"] = field == null ? 0 : _app.DistinctValues(field).DefaultIfEmpty("").Max(x => x.Length),
            ["qCardinal"] = field == null ? 0 : _app.DistinctValues(field).Count, ["qSortIndicator"] = "N", ["qGroupFallbackTitles"] = new JArray(title),
            ["qGroupPos"] = 0, ["qStateCounts"] = new JObject(), ["qTags"] = field == null ? new JArray() : _app.FieldDescription(field)["qTags"],
            ["qDimensionType"] = field != null && _app.DistinctValues(field).All(x => _app.IsNumeric(field, x)) ? "N" : "D",
            ["qGrouping"] = def["qGrouping"] ?? "N", ["qNumFormat"] = field == null ? new JObject { ["qType"] = "U" } : NumFormat(field),
            ["qIsAutoFormat"] = true, ["qGroupFieldDefs"] = new JArray(fields), ["qMin"] = 0, ["qMax"] = 0,
            ["qAttrExprInfo"] = new JArray(), ["qAttrDimInfo"] = new JArray(), ["qCardinalities"] = new JObject(), ["qLibraryId"] = dim["qLibraryId"] ?? ""
        };
        if (lib == null && dim["qLibraryId"] is JValue { Type: JTokenType.String } li && (string)li != "")
            info["qError"] = new JObject { ["qErrorCode"] = 7005, ["qContext"] = "Dimension not found" };
        return info;
    }

    JObject MeasureInfo(JObject m)
    {
        var lib = Library(m["qLibraryId"], "GenericMeasure");
        var def = lib?.Props["qMeasure"] as JObject ?? m["qDef"] as JObject ?? new JObject();
        var label = (string)def["qLabel"];
        var info = new JObject
        {
            ["qFallbackTitle"] = !string.IsNullOrEmpty(label) ? label : (string)lib?.Props.SelectToken("qMetaDef.title") ?? (string)def["qDef"] ?? "",
            ["qApprMaxGlyphCount"] = 0, ["qCardinal"] = 0, ["qSortIndicator"] = "N", ["qNumFormat"] = def["qNumFormat"]?.DeepClone() ?? new JObject { ["qType"] = "U" },
            ["qMin"] = 0, ["qMax"] = 0, ["qIsAutoFormat"] = true, ["qAttrExprInfo"] = new JArray(), ["qAttrDimInfo"] = new JArray(),
            ["qLibraryId"] = m["qLibraryId"] ?? "", ["qTrendLines"] = new JArray()
        };
        if (lib == null && m["qLibraryId"] is JValue { Type: JTokenType.String } li && (string)li != "")
            info["qError"] = new JObject { ["qErrorCode"] = 7005, ["qContext"] = "Measure not found" };
        return info;
    }

    /// <summary>Rows of the cube: distinct combinations of the dimension fields in the possible rows.</summary>
    int CubeRows(List<string> fields)
    {
        if (fields.Count == 0) return 1;
        if (fields.Any(f => f == null)) return 1;
        var rows = Sel.PossibleRows(_app);
        var one = _app.Tables.FirstOrDefault(t => fields.All(t.Fields.Contains));
        if (one != null)
            return rows[one].Select(r => string.Join("\u0002", fields.Select(f => r[one.Fields.IndexOf(f)]))).Distinct().Count();
        // When no single table holds every dimension field, the row count is the product of each
        // field's possible-value count. The engine counts only the combinations that exist through
        // the associations. For example, 3 and 4 possible values give 12 here, even if fewer pairs
        // occur together.
        return fields.Aggregate(1, (n, f) => n * Math.Max(1, Sel.Possible(_app, f).Count));
    }

    JObject HyperCube(JObject def)
    {
        var dims = def["qDimensions"]?.OfType<JObject>().ToList() ?? new();
        var meas = def["qMeasures"]?.OfType<JObject>().ToList() ?? new();
        var dimInfo = dims.Select(DimensionInfo).ToList();
        var fields = dimInfo.Select(d => d["qGroupFieldDefs"]!.Values<string>().Select(Plain).FirstOrDefault()).ToList();
        // qDataPages, qGrandTotalRow and the measures' qMin and qMax stay empty or zero whatever
        // qInitialDataFetch asks for. In the Qlik engine, the layout holds the requested data
        // pages. Only qSize is worked out from the data here.
        var cube = new JObject
        {
            ["qStateName"] = def["qStateName"] ?? "",
            ["qSize"] = new JObject { ["qcx"] = dims.Count + meas.Count, ["qcy"] = dims.Count + meas.Count == 0 ? 0 : CubeRows(fields) },
            ["qDimensionInfo"] = new JArray(dimInfo), ["qMeasureInfo"] = new JArray(meas.Select(MeasureInfo)),
            ["qEffectiveInterColumnSortOrder"] = def["qInterColumnSortOrder"] ?? new JArray(Enumerable.Range(0, dims.Count + meas.Count)),
            ["qGrandTotalRow"] = new JArray(), ["qDataPages"] = new JArray(), ["qPivotDataPages"] = new JArray(), ["qStackedDataPages"] = new JArray(),
            ["qMode"] = def["qMode"] ?? "S", ["qNoOfLeftDims"] = -1, ["qIndentMode"] = false, ["qColumnOrder"] = def["qColumnOrder"] ?? new JArray(),
            ["qHasOtherValues"] = false, ["qTitle"] = def["qTitle"] ?? "", ["qCalcCondMsg"] = "", ["qTreeNodesOnDim"] = new JArray()
        };
        return cube;
    }

    JObject ListObject(JObject def)
    {
        var dim = new JObject { ["qDef"] = def["qDef"]?.DeepClone(), ["qLibraryId"] = def["qLibraryId"]?.DeepClone() };
        var info = DimensionInfo(dim);
        var field = info["qGroupFieldDefs"]!.Values<string>().Select(Plain).FirstOrDefault();
        var values = field == null ? new List<string>() : _app.DistinctValues(field);
        var possible = field == null ? new HashSet<string>() : Sel.Possible(_app, field).ToHashSet();
        var selected = field == null ? null : Sel.Selected(field);
        string State(string v) => selected?.Contains(v) == true ? (Sel.IsLocked(field) ? "L" : "S") : possible.Contains(v) ? "O" : "X";
        // The alternative, deselected, selected-excluded and locked-excluded counts are always 0,
        // because State only yields S, L, O or X. The Qlik engine also reports alternative and
        // selected-excluded values.
        info["qStateCounts"] = new JObject
        {
            ["qSelected"] = values.Count(v => State(v) == "S"), ["qOption"] = values.Count(v => State(v) == "O"),
            ["qExcluded"] = values.Count(v => State(v) == "X"), ["qLocked"] = values.Count(v => State(v) == "L"),
            ["qAlternative"] = 0, ["qDeselected"] = 0, ["qSelectedExcluded"] = 0, ["qLockedExcluded"] = 0
        };
        var pages = new JArray();
        foreach (JObject p in def["qInitialDataFetch"] ?? new JArray())
        {
            int top = (int?)p["qTop"] ?? 0, height = (int?)p["qHeight"] ?? 0;
            pages.Add(new JObject
            {
                ["qArea"] = p.DeepClone(), ["qTails"] = new JArray(),
                ["qMatrix"] = new JArray(values.Skip(top).Take(height).Select(v => new JArray(new JObject
                {
                    ["qText"] = v, ["qNum"] = _app.IsNumeric(field, v) ? double.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : "NaN",
                    ["qElemNumber"] = values.IndexOf(v), ["qState"] = State(v)
                })))
            });
        }
        return new JObject
        {
            ["qStateName"] = def["qStateName"] ?? "", ["qSize"] = new JObject { ["qcx"] = 1, ["qcy"] = values.Count },
            ["qDimensionInfo"] = info, ["qExpressions"] = new JArray(), ["qDataPages"] = pages
        };
    }
}
