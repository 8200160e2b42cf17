// Stand-in Qlik Sense server for local runs and tests: one engine session on one WebSocket. It reads
// QIX JSON-RPC 2.0 requests ({"jsonrpc","id","method","handle","params"}, params by name or by
// position), answers {"jsonrpc","id","result"} or {"jsonrpc","id","error":{"code","message"}}, and keeps
// the session's handles, session objects, soft patches and selection state.
using System.Diagnostics;
using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QlikEngine;

public class QixException(int code, string message, string parameter = null) : Exception(message)
{
    public int Code = code;
    public string Parameter = parameter;
}

public partial class QixSession
{
    record Handle(string Type, string Id);

    readonly AppStore _store;
    readonly string _urlAppId;
    readonly (string Dir, string Id) _user;
    readonly Dictionary<int, Handle> _handles = new();
    readonly Dictionary<string, JObject> _soft = new();
    int _nextHandle = 1;
    bool _changed;
    QApp _app;
    JArray _progress = new();
    public readonly Selections Sel = new();

    public QixSession(AppStore store, string appId, (string, string) user)
    {
        _store = store; _urlAppId = appId; _user = user;
    }

    public async Task RunAsync(WebSocket ws, CancellationToken ct)
    {
        // Each connection is announced as SESSION_CREATED, whereas the engine can also send
        // SESSION_ATTACHED when a client reattaches to an existing session.
        await SendAsync(ws, new JObject { ["jsonrpc"] = "2.0", ["method"] = "OnConnected", ["params"] = new JObject { ["qSessionState"] = "SESSION_CREATED" } }, ct);
        var buffer = new byte[65536];
        var msg = new MemoryStream();
        while (ws.State == WebSocketState.Open && !ct.IsCancellationRequested)
        {
            WebSocketReceiveResult r;
            try { r = await ws.ReceiveAsync(buffer, ct); } catch { break; }
            if (r.MessageType == WebSocketMessageType.Close) break;
            msg.Write(buffer, 0, r.Count);
            if (!r.EndOfMessage) continue;
            var text = Encoding.UTF8.GetString(msg.ToArray());
            msg.SetLength(0);
            await SendAsync(ws, Answer(text), ct);
        }
        if (ws.State is WebSocketState.Open or WebSocketState.CloseReceived)
            try { await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); } catch { }
        if (_app != null) lock (_app) foreach (var it in _app.Items.Values.Where(i => i.IsSession && i.Tag == this).ToList()) _app.Remove(it.Id);
    }

    static Task SendAsync(WebSocket ws, JObject o, CancellationToken ct) =>
        ws.SendAsync(Encoding.UTF8.GetBytes(o.ToString(Formatting.None)), WebSocketMessageType.Text, true, ct);

    public JObject Answer(string text)
    {
        JObject req;
        try { req = AppStore.Parse(text); }
        catch (Exception e) { return new JObject { ["jsonrpc"] = "2.0", ["id"] = null, ["error"] = new JObject { ["code"] = -32700, ["message"] = "Parse error", ["parameter"] = e.Message } }; }
        var res = new JObject { ["jsonrpc"] = "2.0", ["id"] = req["id"] };
        try
        {
            _changed = false;
            var handle = (int?)req["handle"] ?? -1;
            var method = (string)req["method"] ?? "";
            var args = new Args(req["params"]);
            JObject result;
            if (_app != null) lock (_app) result = Dispatch(handle, method, args);
            else result = Dispatch(handle, method, args);
            res["result"] = result;
            // When a call changes anything, every open handle is listed in change, unlike the
            // engine, which lists only the handles whose objects were invalidated.
            if (_changed) res["change"] = new JArray(_handles.Keys.Where(h => h != handle).Append(handle).Where(h => h > 0));
        }
        catch (QixException e)
        {
            res["error"] = new JObject { ["code"] = e.Code, ["parameter"] = e.Parameter ?? "", ["message"] = e.Message };
        }
        catch (Exception e)
        {
            res["error"] = new JObject { ["code"] = -32602, ["parameter"] = e.Message, ["message"] = "Invalid params" };
        }
        return res;
    }

    /// <summary>Parameters by name (q-names) or by position.</summary>
    public class Args(JToken p)
    {
        public JToken this[string name, int pos] => p is JObject o ? o[name] : p is JArray a && pos < a.Count ? a[pos] : null;
        public string Str(string name, int pos = 0) => (string)this[name, pos];
        public bool Bool(string name, int pos, bool dflt = false) => (bool?)this[name, pos] ?? dflt;
    }

    JObject Return(string type, Item it) => Return(type, it?.Id, it?.Type);

    JObject Return(string type, string id, string genericType = null)
    {
        if (id == null) return new JObject { ["qReturn"] = new JObject { ["qType"] = null, ["qHandle"] = null } };
        var h = _handles.FirstOrDefault(kv => kv.Value == new Handle(type, id)).Key;
        if (h == 0) _handles[h = ++_nextHandle] = new Handle(type, id);
        return new JObject { ["qReturn"] = new JObject { ["qType"] = type, ["qHandle"] = h, ["qGenericType"] = genericType ?? type, ["qGenericId"] = id } };
    }

    JObject Create(string type, JObject prop, bool session)
    {
        // An id already in use is replaced by a new one, as the engine does.
        if ((string)prop.SelectToken("qInfo.qId") is { Length: > 0 } wanted && _app.Items.ContainsKey(wanted))
            (prop = (JObject)prop.DeepClone())["qInfo"]!["qId"] = QApp.NewId();
        var it = type == "GenericObject" ? _app.AddTree(new JObject { ["qProperty"] = prop.DeepClone() }, null, session) : _app.Add(type, (JObject)prop.DeepClone(), null, session);
        it.Tag = session ? this : null;
        var r = Return(type, it);
        r["qInfo"] = it.Props["qInfo"]!.DeepClone();
        _changed = true;
        return r;
    }

    JObject Success(bool ok) => new() { ["qSuccess"] = ok };
    static JObject Ret(JToken v) => new() { ["qReturn"] = v };

    Item Get(string kind, string id) => id != null && _app.Items.TryGetValue(id, out var it) && it.Kind == kind ? it : null;

    JObject Dispatch(int handle, string method, Args a)
    {
        if (handle == -1) return Global(method, a);
        if (!_handles.TryGetValue(handle, out var h)) throw new QixException(-32602, "Invalid handle", handle.ToString());
        if (h.Type == "Doc") return Doc(method, a);
        if (h.Type == "Field") return FieldMethod(h.Id, method, a);
        var it = _app.Items.GetValueOrDefault(h.Id) ?? throw new QixException(2, "Object not found", h.Id);
        return Generic(it, method, a);
    }

    JObject Global(string method, Args a)
    {
        switch (method)
        {
            case "OpenDoc":
            case "GetActiveDoc":
                var sw = Stopwatch.StartNew();
                var app = method == "OpenDoc" ? _store.Find(a.Str("qDocName")) : _app ?? _store.Find(_urlAppId);
                if (app == null) throw new QixException(1003, "App not found", a.Str("qDocName") ?? _urlAppId);
                _app = app;
                _handles[1] = new Handle("Doc", app.Id);
                lock (app)
                {
                    var steps = new[] { "Open app", "Load data model", "Load objects", "App open" };
                    _progress = new JArray(steps.Select((s, i) =>
                    {
                        if (i == 1) _ = app.TablesAndKeys();
                        return new JObject { ["qMessageCode"] = 3, ["qMessageParameters"] = new JArray(s, $"T+{sw.ElapsedMilliseconds:000000}") };
                    }));
                }
                return new JObject { ["qReturn"] = new JObject { ["qType"] = "Doc", ["qHandle"] = 1, ["qGenericId"] = app.Id } };
            case "GetDocList":
                // qConnectedUsers and qFileTime are always 0 here, whereas the engine fills them
                // from its sessions and the app file.
                return new JObject { ["qDocList"] = new JArray(_store.Apps.Values.Select(x => new JObject
                {
                    ["qDocName"] = x.FileName, ["qDocId"] = x.Id, ["qTitle"] = x.Title, ["qConnectedUsers"] = 0,
                    ["qFileTime"] = 0, ["qFileSize"] = x.Record["fileSize"] ?? new FileInfo(x.FilePath).Length,
                    ["qLastReloadTime"] = x.Doc.SelectToken("layout.qLastReloadTime"),
                    ["qMeta"] = x.MetaOf(new Item { Props = new JObject(), Meta = new JObject() }),
                    ["qThumbnail"] = new JObject { ["qUrl"] = x.Record["thumbnail"] ?? "" }
                })) };
            // Unless server.json gives engineVersion or productVersion, fixed version strings are
            // returned rather than the version of a running engine.
            case "EngineVersion": return new JObject { ["qVersion"] = new JObject { ["qComponentVersion"] = (string)_store.Server["engineVersion"] ?? "12.1000.0" } };
            case "ProductVersion": return Ret((string)_store.Server["productVersion"] ?? "14.0.0");
            case "QTProduct": return Ret(_store.DesktopMode ? "Qlik Sense Desktop" : "Qlik Sense");
            case "IsDesktopMode": return Ret(_store.DesktopMode);
            case "GetAuthenticatedUser": return Ret(_store.DesktopMode ? "Personal\\Me" : $"UserDirectory={_user.Dir}; UserId={_user.Id}");
            // Progress always reads as finished, with the messages kept from the last OpenDoc or
            // GetActiveDoc, rather than the live progress of a running request.
            case "GetProgress":
                return new JObject { ["qProgressData"] = new JObject
                {
                    ["qStarted"] = true, ["qFinished"] = true, ["qCompleted"] = 1, ["qTotal"] = 1, ["qKB"] = 0, ["qMillisecs"] = 0,
                    ["qUserInteractionWanted"] = false, ["qPersistentProgress"] = "", ["qTransientProgress"] = "",
                    ["qErrorData"] = new JArray(), ["qPersistentProgressMessages"] = _progress.DeepClone(), ["qTransientProgressMessage"] = new JObject()
                } };
            case "GetBaseBNF":
            case "GetBNF":
                return Bnf();
        }
        throw new QixException(-32601, "Method not found", method);
    }

    /// <summary>
    /// Only the names listed under bnf in server.json come back, each as a flat literal with an
    /// empty qBnf and no qPNames, unlike the engine's full expression grammar with rules and
    /// parameter names.
    /// </summary>
    JObject Bnf()
    {
        var defs = new JArray();
        var bnf = _store.Server["bnf"] as JObject ?? new JObject();
        foreach (var (kind, names) in bnf)
            foreach (var n in names!.Values<string>())
                defs.Add(new JObject
                {
                    ["qBnf"] = new JArray(), ["qNbr"] = defs.Count, ["qPNbr"] = 0, ["qHelpId"] = 0, ["qName"] = n, ["qStr"] = n,
                    ["qIsBnfRule"] = false, ["qScriptStatement"] = false, ["qControlStatement"] = false, ["qBnfLiteral"] = true,
                    ["qQvFunc"] = kind == "functions", ["qAggrFunc"] = kind == "aggregations", ["qFG"] = kind == "aggregations" ? "AGGR" : kind == "functions" ? "ALL" : "",
                    ["qFieldFlag"] = false, ["qMT"] = "N_OR_S", ["qDepr"] = false, ["qFGList"] = new JArray()
                });
        return new JObject { ["qBnfDefs"] = defs, ["qPNames"] = new JArray() };
    }

    JObject Doc(string method, Args a)
    {
        var id = a.Str("qId");
        switch (method)
        {
            case "GetAppLayout":
                var layout = (JObject)(_app.Doc["layout"]?.DeepClone() ?? new JObject());
                layout["qTitle"] ??= _app.Title; layout["qFileName"] ??= _app.FileName;
                layout["qHasScript"] = !string.IsNullOrEmpty((string)_app.Doc["script"]);
                layout["qHasData"] = _app.Tables.Count > 0;
                layout["qIsOpenedWithoutData"] = false;
                layout["qStateNames"] ??= new JArray();
                layout["qMeta"] = _app.MetaOf(new Item { Props = new JObject(), Meta = new JObject() });
                return new JObject { ["qLayout"] = layout };
            case "GetAppProperties":
                return new JObject { ["qProp"] = _app.Doc["properties"]?.DeepClone() ?? new JObject() };
            case "GetScript": return new JObject { ["qScript"] = (string)_app.Doc["script"] ?? "" };
            case "GetTablesAndKeys": return _app.TablesAndKeys();
            case "GetFieldDescription":
                return Ret(_app.FieldDescription(a.Str("qFieldName")) ?? throw new QixException(2, "Field not found", a.Str("qFieldName")));
            case "GetLineage":
                if (_app.Doc["lineage"] is not JArray lin) throw new QixException(2, "No lineage available for app " + _app.Id);
                return new JObject { ["qLineage"] = lin.DeepClone() };
            case "GetExpressionBNF": return Bnf();
            case "CheckExpression":
            case "CheckNumberOrExpression":
                // qDangerousFieldNames is always empty here; only the error text and bad field
                // names are computed.
                var (err, bad) = Expressions.Check(_app, _store, a.Str("qExpr"), a["qLabels", 1]?.Values<string>().ToList() ?? new());
                return new JObject
                {
                    ["qErrorMsg"] = err ?? "", ["qDangerousFieldNames"] = new JArray(),
                    ["qBadFieldNames"] = new JArray(bad.Select(b => new JObject { ["qFrom"] = b.From, ["qCount"] = b.Count }))
                };
            case "ExpandExpression":
                return new JObject { ["qExpandedExpression"] = Expressions.Expand(this, a.Str("qExpression") ?? a.Str("qExpr")) };
            case "Evaluate":
                return Ret(Expressions.Text(Expressions.Evaluate(this, a.Str("qExpression"))));
            case "EvaluateEx":
                var v = Expressions.Evaluate(this, a.Str("qExpression"));
                return new JObject { ["qValue"] = new JObject { ["qText"] = Expressions.Text(v), ["qIsNumeric"] = v is double, ["qNumber"] = v is double dv ? dv : 0 } };
            case "CreateSessionObject": return Create("GenericObject", (JObject)a["qProp", 0], true);
            case "DestroySessionObject":
                // In this stub a missing id still returns a plain qSuccess false and no error.
                var ok = Get("GenericObject", id) != null; _app.Remove(id); _changed |= ok; return Success(ok);
            case "GetObject": return Return("GenericObject", Get("GenericObject", id));
            case "GetAllInfos":
                return new JObject { ["qInfos"] = new JArray(_app.Items.Values.Where(i => !i.IsSession).Select(i => i.Props["qInfo"]!.DeepClone())) };
            case "GetMeasure": return Return("GenericMeasure", Get("GenericMeasure", id));
            case "GetDimension": return Return("GenericDimension", Get("GenericDimension", id));
            case "GetBookmark": return Return("GenericBookmark", Get("GenericBookmark", id));
            case "GetVariableById": return Return("GenericVariable", Get("GenericVariable", id));
            case "GetVariableByName":
                return Return("GenericVariable", _app.Items.Values.FirstOrDefault(i => i.Kind == "GenericVariable" && (string)i.Props["qName"] == a.Str("qName")));
            case "CreateMeasure": return Create("GenericMeasure", (JObject)a["qProp", 0], false);
            case "CreateDimension": return Create("GenericDimension", (JObject)a["qProp", 0], false);
            case "DestroyMeasure":
            case "DestroyDimension":
                var kind = "Generic" + method[7..];
                var found = Get(kind, id) != null; _app.Remove(id); _changed |= found; return Success(found);
            case "GetField":
                var f = a.Str("qFieldName");
                return _app.HasField(f) ? Return("Field", f) : Return("Field", null);
            case "ApplyBookmark":
                var b = Get("GenericBookmark", id);
                if (b == null) return Success(false);
                Sel.Apply(_app, b.Props["qStateData"] as JArray); _changed = true; return Success(true);
            case "ClearAll": Sel.ClearAll(a.Bool("qLockedAlso", 0)); _changed = true; return new JObject();
            case "LockAll": Sel.LockAll(true); _changed = true; return new JObject();
            case "UnlockAll": Sel.LockAll(false); _changed = true; return new JObject();
            case "Back": Sel.Back(); _changed = true; return new JObject();
            case "Forward": Sel.Forward(); _changed = true; return new JObject();
            // DoSave and SaveObjects both just call the app's Save and report no result or error.
            case "DoSave":
            case "SaveObjects":
                _app.Save(); return new JObject();
        }
        throw new QixException(-32601, "Method not found", method);
    }

    JObject Effective(Item it) => _soft.GetValueOrDefault(it.Id) ?? it.Props;

    JObject Generic(Item it, string method, Args a)
    {
        switch (method)
        {
            case "GetLayout": return new JObject { ["qLayout"] = Layout(it) };
            case "GetProperties": return new JObject { ["qProp"] = it.Props.DeepClone() };
            case "GetEffectiveProperties": return new JObject { ["qProp"] = Effective(it).DeepClone() };
            case "GetInfo": return new JObject { ["qInfo"] = it.Props["qInfo"]!.DeepClone() };
            case "GetMeasure": return new JObject { ["qMeasure"] = it.Props["qMeasure"]?.DeepClone() };
            case "GetDimension": return new JObject { ["qDim"] = it.Props["qDim"]?.DeepClone() };
            case "GetChildInfos":
                return new JObject { ["qInfos"] = new JArray(it.Children.Where(_app.Items.ContainsKey).Select(c => _app.Items[c].Props["qInfo"]!.DeepClone())) };
            case "SetProperties":
                var p = (JObject)a["qProp", 0]!.DeepClone();
                p["qInfo"] = it.Props["qInfo"]!.DeepClone(); // the id and type stay
                it.Props = p; _soft.Remove(it.Id); _changed = true; return new JObject();
            case "ApplyPatches":
                var soft = a.Bool("qSoftPatch", 1);
                var target = soft ? (JObject)Effective(it).DeepClone() : it.Props;
                foreach (JObject patch in a["qPatches", 0]!) Patch(target, (string)patch["qOp"], (string)patch["qPath"], (string)patch["qValue"]);
                if (soft) _soft[it.Id] = target; else if (_soft.ContainsKey(it.Id)) _soft.Remove(it.Id);
                _changed = true; return new JObject();
            case "ClearSoftPatches": _soft.Remove(it.Id); _changed = true; return new JObject();
            case "GetFullPropertyTree": return new JObject { ["qPropEntry"] = _app.Tree(it) };
            case "SetStringValue":
            case "SetNumValue":
                it.Props["qDefinition"] = method == "SetNumValue" ? Expressions.Text((double)a["qVal", 0]) : a.Str("qVal");
                _changed = true; return new JObject();
            case "Apply":
                Sel.Apply(_app, it.Props["qStateData"] as JArray); _changed = true; return Success(true);
        }
        throw new QixException(-32601, "Method not found", method);
    }

    JObject FieldMethod(string field, string method, Args a)
    {
        bool r;
        switch (method)
        {
            case "Select": r = Sel.Select(_app, field, a.Str("qMatch"), false); break;
            case "ToggleSelect": r = Sel.Select(_app, field, a.Str("qMatch"), true); break;
            case "SelectValues":
                r = Sel.SelectValues(field, a["qFieldValues", 0]!.Select(v => (string)v["qText"] ?? Expressions.Text((double?)v["qNumber"] ?? 0)), a.Bool("qToggleMode", 1));
                break;
            case "Clear": r = Sel.Set(field, null); break;
            case "ClearAllButThis": Sel.ClearAllBut(field); r = true; break;
            case "SelectAll": r = Sel.Set(field, _app.DistinctValues(field)); break;
            case "SelectPossible": r = Sel.Set(field, Sel.Possible(_app, field)); break;
            case "SelectExcluded": r = Sel.Set(field, _app.DistinctValues(field).Except(Sel.Possible(_app, field)).ToList()); break;
            case "SelectAlternative":
                var cur = Sel.Selected(field);
                r = cur != null && Sel.Set(field, _app.DistinctValues(field).Except(cur).ToList()); break;
            case "Lock": r = Sel.Lock(field, true); break;
            case "Unlock": r = Sel.Lock(field, false); break;
            default: throw new QixException(-32601, "Method not found", method);
        }
        _changed = true;
        return Ret(r);
    }

    /// <summary>JSON-Patch style change of one value at a JSON pointer path; "add" makes missing parents.</summary>
    static void Patch(JObject root, string op, string path, string value)
    {
        var segs = path.Trim('/').Split('/').Select(s => s.Replace("~1", "/").Replace("~0", "~")).ToArray();
        JToken cur = root;
        for (var i = 0; i < segs.Length - 1; i++)
        {
            var next = cur is JArray arr ? arr[int.Parse(segs[i])] : cur[segs[i]];
            if (next == null || next.Type == JTokenType.Null) { next = new JObject(); ((JObject)cur)[segs[i]] = next; }
            cur = next;
        }
        var last = segs[^1];
        JToken val = null;
        if (!string.IsNullOrEmpty(value))
        {
            using var reader = new JsonTextReader(new StringReader(value)) { DateParseHandling = DateParseHandling.None };
            val = JToken.Load(reader);
        }
        switch (op?.ToLowerInvariant(), cur)
        {
            case ("remove", JArray arr): arr.RemoveAt(int.Parse(last)); break;
            case ("remove", JObject o): o.Remove(last); break;
            case ("add", JArray arr): if (last == "-" || int.Parse(last) >= arr.Count) arr.Add(val); else arr.Insert(int.Parse(last), val); break;
            case (_, JArray arr): arr[int.Parse(last)] = val; break;
            case (_, JObject o): o[last] = val; break;
        }
    }
}
