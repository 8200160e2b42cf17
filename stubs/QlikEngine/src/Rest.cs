// Stand-in Qlik Sense server for local runs and tests: the REST side on the same host — QRS (/qrs/...,
// also without the "qrs/" prefix and under a virtual proxy), the proxy's reloadmeta.json, the cloud
// /api/v1 endpoints and /oauth/token — answered from the same app documents and server.json.
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QlikEngine;

public static class Rest
{
    static readonly string[] Roots = { "qrs", "api", "oauth", "hdr", "resources", "temp-contents", "relativity", "logicaladapter" };
    static readonly string[] QrsRoots = { "app", "extension", "dataconnection", "stream", "about", "user", "license", "scriptlog", "download", "content", "contentlibrary", "loadbalancing", "users" };
    static readonly List<JObject> Contents = new();

    /// <summary>
    /// No xrfkey check is made: the QRS API requires a matching xrfkey query parameter and
    /// X-Qlik-Xrfkey header, but here a request is answered with or without them.
    /// </summary>
    public static async Task HandleAsync(HttpContext ctx, AppStore store, (string Dir, string Id) user)
    {
        var segs = ctx.Request.Path.Value!.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
        var at = segs.FindIndex(s => Roots.Contains(s.ToLowerInvariant()));
        if (at < 0)
        {
            at = segs.FindIndex(s => QrsRoots.Contains(s.ToLowerInvariant()));
            if (at >= 0) segs.Insert(at, segs[at].Equals("users", StringComparison.OrdinalIgnoreCase) ? "api/v1" : "qrs");
        }
        var path = at < 0 ? "" : string.Join("/", segs.Skip(at));
        var body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
        var q = ctx.Request.Query;
        var baseUrl = $"{ctx.Request.Scheme}://{ctx.Request.Host}";
        object result;
        lock (store) result = Route(path.ToLowerInvariant(), path, ctx.Request.Method, q, body, store, user, baseUrl);
        switch (result)
        {
            case null:
                ctx.Response.StatusCode = 404;
                await ctx.Response.WriteAsync("Not Found");
                break;
            case int status:
                ctx.Response.StatusCode = status;
                break;
            case string text:
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                await ctx.Response.WriteAsync(text);
                break;
            case JToken json:
                if (path.Equals("hdr/jwt", StringComparison.OrdinalIgnoreCase)) ctx.Response.Cookies.Append("X-Qlik-Session-hdr", System.Guid.NewGuid().ToString());
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.WriteAsync(json.ToString(Formatting.None));
                break;
        }
    }

    static object Route(string p, string raw, string method, IQueryCollection q, string body, AppStore store, (string Dir, string Id) user, string baseUrl)
    {
        var s = store.Server;
        var filter = (string)q["filter"];
        Match m;
        if (p == "hdr/jwt") return new JObject { ["jwt"] = System.Guid.NewGuid().ToString("N") };
        // Apart from buildVersion, every field here is a fixed value, not read from a running
        // repository.
        if (p == "qrs/about") return new JObject { ["buildVersion"] = (string)s["qrsVersion"] ?? "34.0.0.0", ["buildDate"] = "1/1/2025", ["databaseProvider"] = "Devart.Data.PostgreSql", ["nodeType"] = 1, ["sharedPersistence"] = true, ["requiresBootstrap"] = false, ["singleNodeOnly"] = false, ["schemaPath"] = "About" };
        if (p is "qrs/app" or "qrs/app/full") return Filter(new JArray(store.Apps.Values.Select(AppRecord)), filter);
        if ((m = Regex.Match(raw, @"^qrs/app/([0-9a-fA-F-]{36})$", RegexOptions.IgnoreCase)).Success)
            return store.Apps.TryGetValue(m.Groups[1].Value, out var one) ? AppRecord(one) : null;
        if (p is "qrs/app/object" or "qrs/app/object/full")
            return Table(Filter(new JArray(store.Apps.Values.SelectMany(AppObjects)), filter), method, body, q);
        if (p is "qrs/app/reloadtask/full" or "qrs/reloadtask/full")
            return Table(Filter(new JArray(store.Apps.Values.Where(a => a.Doc["reloadLog"] != null).Select(a => new JObject
            {
                ["id"] = Guid(a.Id, 1), ["appId"] = a.Id, ["app"] = new JObject { ["id"] = a.Id, ["name"] = a.Title },
                ["fileReferenceId"] = Guid(a.Id, 2), ["reloadId"] = Guid(a.Id, 3), ["log"] = a.Title + ".log",
                ["logStartTime"] = a.Doc.SelectToken("layout.qLastReloadTime"), ["logStopTime"] = a.Doc.SelectToken("layout.qLastReloadTime")
            })), filter), method, body, q);
        if ((m = Regex.Match(raw, @"^qrs/scriptlog/([^/]+)/file/([^/]+)$", RegexOptions.IgnoreCase)).Success)
        {
            var app = store.Apps.Values.FirstOrDefault(a => Guid(a.Id, 3) == m.Groups[1].Value);
            return app == null ? null : new JObject { ["links"] = new JArray(new JObject { ["href"] = app.Id }) };
        }
        if ((m = Regex.Match(raw, @"^qrs/download/reloadtask/([^/]+)/", RegexOptions.IgnoreCase)).Success)
            return (string)store.Find(m.Groups[1].Value)?.Doc["reloadLog"];
        if (p is "qrs/extension" or "qrs/extension/full") return Filter(new JArray(Ext(s).Select(e => e.DeepClone())), filter);
        if (p == "qrs/extension/schema") return new JObject(Ext(s).Select(e => new JProperty((string)e["name"], new JObject { ["type"] = e["type"] ?? "visualization", ["name"] = e["name"], ["version"] = e["version"] ?? "1.0.0" })));
        if (p is "qrs/dataconnection") return Filter((JArray)(s["dataconnections"] ?? new JArray()).DeepClone(), filter);
        // The full list comes as {"value": [...]}, the shape the product reads (value[*].id).
        if (p is "qrs/dataconnection/full") return new JObject { ["value"] = Filter((JArray)(s["dataconnections"] ?? new JArray()).DeepClone(), filter) };
        if (p is "qrs/stream" or "qrs/stream/full") return Filter((JArray)(s["streams"] ?? new JArray()).DeepClone(), filter);
        if (p is "qrs/user" or "qrs/user/full")
        {
            var users = Filter(new JArray(Users(s).Select(u => (JObject)u.DeepClone())), filter);
            var dir = Regex.Match(filter ?? "", @"userDirectory eq '([^']*)'"); var name = Regex.Match(filter ?? "", @"name eq '([^']*)'");
            if (users.Count == 0 && dir.Success && name.Success) // any user is accepted
                users.Add(new JObject { ["id"] = Guid(dir.Groups[1].Value + name.Groups[1].Value, 0), ["userDirectory"] = dir.Groups[1].Value, ["userId"] = name.Groups[1].Value, ["name"] = name.Groups[1].Value, ["roles"] = new JArray(), ["customProperties"] = new JArray() });
            return users;
        }
        if ((m = Regex.Match(p, @"^qrs/license/(\w+)accesstype(/full)?$")).Success)
            return new JArray((s.SelectToken("licenses." + m.Groups[1].Value) ?? new JArray()).Select((u, i) => new JObject { ["id"] = Guid(m.Groups[1].Value + i, 0), ["user"] = u.DeepClone() }));
        // validEngines always names this same host, since it also serves the engine's WebSocket.
        if (p == "qrs/loadbalancing/valid")
            return new JObject { ["appID"] = (string)AppStore.Parse(body)["appId"], ["validEngines"] = new JArray(new Uri(baseUrl).Authority), ["loadBalancingResultCode"] = 0 };
        // Content records live in one static list shared by all requests and kept only in memory;
        // GET returns every record without filtering, and no uploaded file is stored.
        if (p.StartsWith("qrs/content"))
        {
            var name = (string)q["name"] ?? (p.StartsWith("qrs/content/name/") ? raw["qrs/content/name/".Length..] : null);
            if (method == "DELETE") { Contents.RemoveAll(c => (string)c["id"] == raw.Split('/').Last() || (string)c["name"] == name); return 204; }
            if (method == "GET") return new JArray(Contents);
            var item = new JObject
            {
                ["id"] = System.Guid.NewGuid().ToString(), ["name"] = name ?? (string)AppStore.Parse(body.Length > 0 && body[0] == '{' ? body : "{}")["Name"],
                ["contentType"] = p == "qrs/contentlibrary" ? "ContentLibrary" : "Content",
                ["createdByUser"] = new JObject { ["id"] = $"{user.Dir}\\{user.Id}", ["userDirectory"] = user.Dir, ["userId"] = user.Id, ["name"] = user.Id }
            };
            Contents.Add(item);
            return item;
        }
        if ((m = Regex.Match(raw, @"^(relativity|logicaladapter/proxy)/pubredirect/([^/]+)/appmetadata/reloadmeta\.json$", RegexOptions.IgnoreCase)).Success)
            return store.Find(m.Groups[2].Value) is { } ra ? ReloadMeta(ra) : null;

        // Qlik Cloud
        if (p == "oauth/token") return new JObject { ["access_token"] = "standin-" + System.Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600, ["scope"] = "user_default" };
        if (p == "api/v1/items")
        {
            var items = store.Apps.Values.Where(a => q["resourceId"].Count == 0 || a.Id == q["resourceId"])
                .Where(a => q["spaceId"].Count == 0 || (string)a.Record.SelectToken("stream.id") == q["spaceId"])
                .Where(a => q["spaceType"].Count == 0 || (q["spaceType"] == "personal") == (a.Record["stream"] is not JObject))
                .OrderBy(a => a.Title).Select(a => CloudItem(a, baseUrl)).ToList();
            return Page(items, q, baseUrl + "/api/v1/items");
        }
        if (p == "api/v1/spaces") return Page((s["streams"] ?? new JArray()).Select(x => new JObject { ["id"] = x["id"], ["name"] = x["name"], ["type"] = x["type"] ?? "shared" }).ToList(), q, baseUrl + "/api/v1/spaces");
        if (p == "api/v1/users") return Page(Users(s).Select(CloudUser).ToList(), q, baseUrl + "/api/v1/users");
        if (p == "api/v1/users/me") return CloudUser(Users(s).FirstOrDefault(u => (string)u["userId"] == user.Id) ?? Users(s).FirstOrDefault() ?? new JObject { ["userId"] = user.Id, ["name"] = user.Id });
        if ((m = Regex.Match(raw, @"^api/v1/users/([^/]+)$", RegexOptions.IgnoreCase)).Success)
            return Users(s).Where(u => (string)u["id"] == m.Groups[1].Value).Select(CloudUser).FirstOrDefault();
        if (p == "api/v1/licenses/assignments")
            return Page((s["licenses"] as JObject ?? new JObject()).Properties().SelectMany(t => t.Value.Select(u => new JObject { ["subject"] = Subject(u), ["type"] = t.Name })).ToList(), q, baseUrl + "/api/v1/licenses/assignments");
        if (p == "api/v1/extensions") return Page(Ext(s).Select(e => new JObject { ["id"] = e["id"], ["name"] = e["name"], ["loadpath"] = e["name"], ["type"] = e["type"] ?? "visualization" }).ToList(), q, baseUrl + "/api/v1/extensions");
        if (p == "api/v1/themes") return Page((s["themes"] ?? new JArray()).Select(t => new JObject { ["id"] = t, ["name"] = t }).ToList(), q, baseUrl + "/api/v1/themes");
        if (p == "resources/assets/external/sense-themes-default/default-themes.json")
            return new JObject { ["default"] = new JArray((s["defaultThemes"] ?? new JArray()).Select(t => new JObject { ["id"] = t, ["name"] = t })) };
        // The quota is a fixed value unless server.json gives appMemQuota, and no usage is
        // reported.
        if (p == "api/v1/quotas/app_mem_size")
            return new JObject { ["data"] = new JArray(new JObject { ["id"] = "app_mem_size", ["type"] = "quotas", ["attributes"] = new JObject { ["quota"] = s["appMemQuota"] ?? 5368709120L, ["unit"] = "bytes", ["warningThresholds"] = new JArray(0.9) } }) };
        if ((m = Regex.Match(raw, @"^api/v1/apps/([^/]+)/reloads/logs(/([^/]+))?$", RegexOptions.IgnoreCase)).Success)
        {
            var app = store.Find(m.Groups[1].Value);
            if (app == null) return null;
            if (m.Groups[3].Success) return (string)app.Doc["reloadLog"];
            var reloadId = Guid(app.Id, 3);
            return new JObject { ["data"] = app.Doc["reloadLog"] == null ? new JArray() : new JArray(new JObject
            {
                ["reloadId"] = reloadId, ["endTime"] = app.Doc.SelectToken("layout.qLastReloadTime"), ["success"] = true, ["duration"] = (int?)app.Doc.SelectToken("reloadMeta.cpu_time_spent_ms") ?? 0,
                ["links"] = new JObject { ["log"] = $"{baseUrl}/api/v1/apps/{app.Id}/reloads/logs/{reloadId}" }
            }) };
        }
        // Any id is answered with a record and nothing is stored or uploaded.
        if ((m = Regex.Match(raw, @"^temp-contents/([^/]+)$", RegexOptions.IgnoreCase)).Success)
            return new JObject { ["id"] = m.Groups[1].Value, ["creatorId"] = (string)Users(s).FirstOrDefault()?["id"] ?? user.Id };
        return null;
    }

    static IEnumerable<JObject> Users(JObject s) => (s["users"] ?? new JArray()).OfType<JObject>();
    static IEnumerable<JToken> Ext(JObject s) => s["extensions"] ?? new JArray();
    static string Subject(JToken u) => (string)u["subject"] ?? $"{u["userDirectory"]}\\{u["userId"]}";

    static JObject CloudUser(JObject u) => new()
    {
        ["id"] = u["id"], ["tenantId"] = "standin", ["status"] = "active", ["subject"] = Subject(u), ["name"] = u["displayName"] ?? u["name"],
        ["email"] = u["email"] ?? $"{u["userId"]}@localhost", ["roles"] = u["roles"] ?? new JArray(), ["assignedGroups"] = new JArray()
    };

    /// <summary>A stable id derived from a text, for records the apps folder does not name.</summary>
    static string Guid(string seed, int n) => new System.Guid(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(seed + "/" + n))).ToString();

    static JObject AppRecord(QApp a)
    {
        var r = (JObject)a.Record.DeepClone();
        r["id"] = a.Id;
        r["name"] = a.Title;
        r["objectType"] = "app";
        r["published"] = r["stream"] is JObject && ((bool?)r["published"] ?? true);
        r["streamName"] = r.SelectToken("stream.name");
        r["lastReloadTime"] = a.Doc.SelectToken("layout.qLastReloadTime");
        r["fileSize"] ??= new FileInfo(a.FilePath).Length;
        r["staticByteSize"] ??= ReloadMeta(a)["static_byte_size"];
        r["description"] ??= a.Doc.SelectToken("layout.description") ?? "";
        r["thumbnail"] ??= "";
        r["tags"] = new JArray((r["tags"] ?? new JArray()).Select(t => t is JObject ? t : new JObject { ["id"] = Guid((string)t, 0), ["name"] = t }));
        r["customProperties"] ??= new JArray();
        r["schemaPath"] = "App";
        return r;
    }

    static IEnumerable<JObject> AppObjects(QApp a)
    {
        yield return AppRecord(a);
        List<Item> items;
        lock (a) items = a.Items.Values.Where(i => !i.IsSession && i.ParentId == null).ToList();
        foreach (var it in items)
        {
            var meta = a.MetaOf(it);
            yield return new JObject
            {
                ["id"] = it.Id, ["engineObjectId"] = it.Id, ["objectType"] = it.Type, ["engineObjectType"] = it.Kind,
                ["name"] = meta["title"] ?? it.Props["qName"] ?? it.Id, ["description"] = meta["description"] ?? "",
                ["app"] = new JObject { ["id"] = a.Id, ["name"] = a.Title }, ["owner"] = meta["owner"], ["published"] = meta["published"],
                ["approved"] = meta["approved"], ["publishTime"] = meta["publishTime"], ["qExtensionMeta"] = it.Props["qExtendsId"] == null && it.Props["visualization"] != null ? new JObject { ["name"] = it.Props["visualization"] } : null
            };
        }
    }

    static JObject CloudItem(QApp a, string baseUrl)
    {
        var r = AppRecord(a);
        return new JObject
        {
            ["id"] = Guid(a.Id, 4), ["name"] = a.Title, ["description"] = r["description"], ["resourceType"] = "app", ["resourceId"] = a.Id,
            ["resourceAttributes"] = new JObject { ["id"] = a.Id, ["name"] = a.Title, ["lastReloadTime"] = r["lastReloadTime"], ["publishTime"] = (bool)r["published"]! ? r["publishTime"] : "", ["thumbnail"] = r["thumbnail"] },
            ["spaceId"] = r.SelectToken("stream.id"), ["ownerId"] = r.SelectToken("owner.id"), ["meta"] = new JObject { ["tags"] = r["tags"] },
            ["resourceSize"] = new JObject { ["appFile"] = r["fileSize"], ["appMemory"] = r["staticByteSize"] }
        };
    }

    /// <summary>Cloud paging: limit (default 100) and next (an offset), with links.next.href while more remain.</summary>
    static JObject Page(List<JObject> all, IQueryCollection q, string url)
    {
        // next is read as a numeric offset here, whereas Qlik Cloud hands out an opaque cursor in
        // links.next.
        var limit = int.TryParse(q["limit"], out var l) && l > 0 ? l : 100;
        var from = int.TryParse(q["next"], out var n) ? n : 0;
        var links = new JObject { ["self"] = new JObject { ["href"] = url } };
        if (from + limit < all.Count)
        {
            var rest = string.Join("&", q.Where(kv => kv.Key != "next").Select(kv => $"{kv.Key}={Uri.EscapeDataString(kv.Value!)}"));
            links["next"] = new JObject { ["href"] = $"{url}?{rest}&next={from + limit}" };
        }
        return new JObject { ["data"] = new JArray(all.Skip(from).Take(limit)), ["links"] = links };
    }

    /// <summary>QRS filter: terms "path op value" joined by "and"; eq, ne, so (contains), sw, ew. A resourceid term keeps unpublished (private) apps.</summary>
    static JArray Filter(JArray items, string filter)
    {
        if (string.IsNullOrWhiteSpace(filter)) return items;
        // Only and joins terms here; QRS also accepts or, not and further operators such as gt and
        // lt, which this filter does not evaluate, and a term whose operator is not one of the
        // five passes every item.
        var terms = Regex.Split(filter, @"\s+and\s+(?=(?:[^']*'[^']*')*[^']*$)", RegexOptions.IgnoreCase);
        return new JArray(items.Where(it => terms.All(t =>
        {
            var m = Regex.Match(t.Trim().Trim('(', ')'), @"^([\w.]+)\s+(eq|ne|so|sw|ew)\s+'?(.*?)'?$", RegexOptions.IgnoreCase);
            if (!m.Success) return true;
            var field = m.Groups[1].Value;
            var want = m.Groups[3].Value;
            if (field.Equals("resourceid", StringComparison.OrdinalIgnoreCase)) return it["stream"] is not JObject;
            var have = (string)it.SelectToken(field, false);
            return m.Groups[2].Value.ToLowerInvariant() switch
            {
                "eq" => string.Equals(have, want, StringComparison.OrdinalIgnoreCase),
                "ne" => !string.Equals(have, want, StringComparison.OrdinalIgnoreCase),
                "so" => have?.Contains(want, StringComparison.OrdinalIgnoreCase) == true,
                "sw" => have?.StartsWith(want, StringComparison.OrdinalIgnoreCase) == true,
                _ => have?.EndsWith(want, StringComparison.OrdinalIgnoreCase) == true
            };
        })));
    }

    /// <summary>QRS table format: a POST body {columns:[{name, definition}]} gives {columns:[names], rows:[[...]]}; limit=start,count pages it.</summary>
    static JToken Table(JArray items, string method, string body, IQueryCollection q)
    {
        var limit = ((string)q["limit"])?.Split(',');
        IEnumerable<JToken> rows = items;
        if (limit is { Length: 2 }) rows = rows.Skip(int.Parse(limit[0])).Take(int.Parse(limit[1]));
        if (method != "POST" || string.IsNullOrWhiteSpace(body)) return new JArray(rows);
        var cols = AppStore.Parse(body)["columns"]!.Select(c => ((string)c["name"], (string)c["definition"] ?? (string)c["name"])).ToList();
        return new JObject
        {
            ["columns"] = new JArray(cols.Select(c => c.Item1)),
            ["rows"] = new JArray(rows.Select(r => new JArray(cols.Select(c => r.SelectToken(c.Item2)?.DeepClone() ?? JValue.CreateNull()))))
        };
    }

    /// <summary>reloadmeta.json computed from the app's data model, with the reload cost from the app document.</summary>
    static JObject ReloadMeta(QApp a)
    {
        var fields = a.Fields.Select(a.FieldDescription).ToList();
        var tnk = a.TablesAndKeys();
        var rm = a.Doc["reloadMeta"] as JObject ?? new JObject();
        return new JObject
        {
            ["reload_meta"] = new JObject
            {
                ["cpu_time_spent_ms"] = rm["cpu_time_spent_ms"] ?? 0, ["peak_memory_bytes"] = rm["peak_memory_bytes"] ?? 0,
                ["hardware"] = rm["hardware"] ?? new JObject { ["logical_cores"] = Environment.ProcessorCount, ["total_memory"] = 0 }
            },
            ["static_byte_size"] = fields.Sum(f => (long)f["qByteSize"]!) + a.Tables.Sum(t => (long)t.Rows.Count * t.Fields.Count * 4),
            ["fields"] = new JArray(fields.Select(f => new JObject
            {
                ["name"] = f["qName"], ["src_tables"] = f["qSrcTables"], ["is_system"] = f["qIsSystem"], ["is_hidden"] = f["qIsHidden"],
                ["is_semantic"] = false, ["distinct_only"] = false, ["cardinal"] = f["qCardinal"], ["total_count"] = f["qTotalCount"],
                ["is_locked"] = false, ["always_one_selected"] = false, ["is_numeric"] = f["qIsNumeric"], ["comment"] = f["qComment"],
                ["tags"] = f["qTags"], ["byte_size"] = f["qByteSize"]
            })),
            ["tables"] = new JArray(tnk["qtr"]!.Select(t => new JObject
            {
                ["name"] = t["qName"], ["is_system"] = false, ["is_semantic"] = false, ["is_loose"] = t["qLoose"], ["no_of_rows"] = t["qNoOfRows"],
                ["no_of_fields"] = t["qFields"]!.Count(), ["no_of_key_fields"] = t["qFields"]!.Count(f => (string)f["qKeyType"] != "NOT_KEY"),
                ["comment"] = t["qComment"], ["byte_size"] = (long)t["qNoOfRows"]! * t["qFields"]!.Count() * 4
            })),
            ["has_section_access"] = (bool?)a.Doc.SelectToken("properties.qHasSectionAccess") ?? false,
            ["tables_profiling_data"] = new JArray(), ["is_direct_query_mode"] = false, ["usage"] = "ANALYTICS"
        };
    }
}
