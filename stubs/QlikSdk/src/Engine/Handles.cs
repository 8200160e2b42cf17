// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Engine handles: each method is one JSON-RPC request on the session's WebSocket (see RpcConnection).
using Newtonsoft.Json.Linq;
using Qlik.Sense.JsonRpc;

namespace Qlik.Engine
{
    /// <summary>A handle on the engine side (Doc, GenericObject, ...), called by its handle number.</summary>
    public abstract class EngineObject : IDisposable
    {
        internal Session OwnerSession { get; private set; }

        public int Handle { get; private set; }

        public ISession Session => OwnerSession;

        internal void Attach(Session session, int handle)
        {
            OwnerSession = session;
            Handle = handle;
        }

        internal Task<JObject> Call(string method, params (string Name, object Value)[] parameters) =>
            OwnerSession.Connection.InvokeAsync(Handle, method, RpcParams.Of(parameters));

        internal T Wrap<T>(JObject result, string name) where T : AbstractStructure, new() =>
            AbstractStructure.Wrap<T>(result?[name] as JObject, OwnerSession);

        internal static T Sync<T>(Task<T> task) => task.GetAwaiter().GetResult();

        public virtual void Dispose()
        {
        }
    }

    public interface IApp : IDisposable
    {
        ISession Session { get; }
        string Id { get; }
        Task<NxAppLayout> GetAppLayoutAsync();
        NxAppLayout GetAppLayout();
        Task<NxAppProperties> GetAppPropertiesAsync();
        Task<string> GetScriptAsync();
        Task<GetTablesAndKeysResult> GetTablesAndKeysAsync(Size fieldTablesSize, Size keyTablesSize, int qFtf, bool qIncludeSysVars, bool qIncludeSrcTables = false, bool qIncludeImplicit = false);
        GetTablesAndKeysResult GetTablesAndKeys(Size fieldTablesSize, Size keyTablesSize, int qFtf, bool qIncludeSysVars, bool qIncludeSrcTables = false, bool qIncludeImplicit = false);
        Task<FieldDescription> GetFieldDescriptionAsync(string fieldName);
        Task<IEnumerable<LineageInfo>> GetLineageAsync();
        Task<ExpressionBNFResult> GetExpressionBNFAsync();
        Task<CheckExpressionResult> CheckExpressionAsync(string expression);
        Task<CheckExpressionResult> CheckExpressionAsync(string expression, IEnumerable<string> labels);
        Task<string> ExpandExpressionAsync(string expression);
        string ExpandExpression(string expression);
        Task<GenericObject> CreateGenericSessionObjectAsync(GenericObjectProperties properties);
        GenericObject CreateGenericSessionObject(GenericObjectProperties properties);
        Task<bool> DestroyGenericSessionObjectAsync(string id);
        bool DestroyGenericSessionObject(string id);
        Task<GenericObject> GetGenericObjectAsync(string id);
        GenericObject GetGenericObject(string id);
        Task<GenericMeasure> GetGenericMeasureAsync(string id);
        Task<GenericDimension> GetGenericDimensionAsync(string id);
        Task<GenericMeasure> CreateGenericMeasureAsync(GenericMeasureProperties properties);
        Task<GenericDimension> CreateGenericDimensionAsync(GenericDimensionProperties properties);
        Task<bool> DestroyGenericMeasureAsync(string id);
        Task<bool> DestroyGenericDimensionAsync(string id);
        Task<GenericVariable> GetVariableByNameAsync(string name);
        Task<Field> GetFieldAsync(string fieldName);
        Task<bool> ApplyGenericBookmarkAsync(string id);
        Task ClearAllAsync();
        Task ClearAllAsync(bool lockedAlso);
        Task LockAllAsync();
        Task UnlockAllAsync();
        Task ForwardAsync();
        Task BackAsync();
        Task DoSaveAsync();
        Task SaveObjectsAsync();
    }

    /// <summary>The engine's Doc object of an opened app.</summary>
    public class App : EngineObject, IApp
    {
        internal App(Session session, int handle, string id)
        {
            Attach(session, handle);
            Id = id;
        }

        public string Id { get; }

        public async Task<NxAppLayout> GetAppLayoutAsync() => Wrap<NxAppLayout>(await Call("GetAppLayout").ConfigureAwait(false), "qLayout");

        public NxAppLayout GetAppLayout() => Sync(GetAppLayoutAsync());

        public async Task<NxAppProperties> GetAppPropertiesAsync() => Wrap<NxAppProperties>(await Call("GetAppProperties").ConfigureAwait(false), "qProp");

        public async Task<string> GetScriptAsync() => (await Call("GetScript").ConfigureAwait(false)).Value<string>("qScript");

        /// <summary>
        /// In this stub, qIncludeSrcTables and qIncludeImplicit are accepted but never sent, and
        /// qSyntheticMode always goes out as false. The engine's GetTablesAndKeys method takes
        /// synthetic mode as an argument the caller chooses.
        /// </summary>
        public async Task<GetTablesAndKeysResult> GetTablesAndKeysAsync(Size fieldTablesSize, Size keyTablesSize, int qFtf, bool qIncludeSysVars, bool qIncludeSrcTables = false, bool qIncludeImplicit = false)
        {
            var result = await Call("GetTablesAndKeys",
                ("qWindowSize", fieldTablesSize ?? new Size()),
                ("qNullSize", keyTablesSize ?? new Size()),
                ("qCellHeight", qFtf),
                ("qSyntheticMode", false),
                ("qIncludeSysVars", qIncludeSysVars)).ConfigureAwait(false);
            return AbstractStructure.Wrap<GetTablesAndKeysResult>(result, OwnerSession);
        }

        public GetTablesAndKeysResult GetTablesAndKeys(Size fieldTablesSize, Size keyTablesSize, int qFtf, bool qIncludeSysVars, bool qIncludeSrcTables = false, bool qIncludeImplicit = false) =>
            Sync(GetTablesAndKeysAsync(fieldTablesSize, keyTablesSize, qFtf, qIncludeSysVars, qIncludeSrcTables, qIncludeImplicit));

        public async Task<FieldDescription> GetFieldDescriptionAsync(string fieldName) =>
            Wrap<FieldDescription>(await Call("GetFieldDescription", ("qFieldName", fieldName)).ConfigureAwait(false), "qReturn");

        public async Task<IEnumerable<LineageInfo>> GetLineageAsync()
        {
            var result = await Call("GetLineage").ConfigureAwait(false);
            if (result["qLineage"] is not JArray lineage)
            {
                throw new MethodInvocationException(0, "No lineage available for app", Id);
            }

            return lineage.OfType<JObject>().Select(x => AbstractStructure.Wrap<LineageInfo>(x, OwnerSession)).ToList();
        }

        public async Task<ExpressionBNFResult> GetExpressionBNFAsync() =>
            AbstractStructure.Wrap<ExpressionBNFResult>(await Call("GetExpressionBNF").ConfigureAwait(false), OwnerSession);

        public Task<CheckExpressionResult> CheckExpressionAsync(string expression) => CheckExpressionAsync(expression, Array.Empty<string>());

        public async Task<CheckExpressionResult> CheckExpressionAsync(string expression, IEnumerable<string> labels) =>
            AbstractStructure.Wrap<CheckExpressionResult>(await Call("CheckExpression", ("qExpr", expression), ("qLabels", labels ?? Array.Empty<string>())).ConfigureAwait(false), OwnerSession);

        public async Task<string> ExpandExpressionAsync(string expression) =>
            (await Call("ExpandExpression", ("qExpression", expression)).ConfigureAwait(false)).Value<string>("qExpandedExpression");

        public string ExpandExpression(string expression) => Sync(ExpandExpressionAsync(expression));

        internal T ObjectFromReturnSync<T>(JObject result) where T : EngineObject, new()
        {
            var handle = result?["qReturn"] as JObject;
            if (handle?["qHandle"] == null || handle["qHandle"].Type == JTokenType.Null)
            {
                return null;
            }

            var engineObject = new T();
            engineObject.Attach(OwnerSession, handle.Value<int>("qHandle"));
            if (engineObject is GenericObjectBase generic)
            {
                generic.Init(this, handle.Value<string>("qGenericId"), handle.Value<string>("qGenericType"));
            }

            return engineObject;
        }

        internal async Task<T> CreateSessionObjectAsync<T>(GenericObjectProperties properties) where T : GenericObject, new() =>
            ObjectFromReturnSync<T>(await Call("CreateSessionObject", ("qProp", properties)).ConfigureAwait(false));

        public Task<GenericObject> CreateGenericSessionObjectAsync(GenericObjectProperties properties) => CreateSessionObjectAsync<GenericObject>(properties);

        public GenericObject CreateGenericSessionObject(GenericObjectProperties properties) => Sync(CreateGenericSessionObjectAsync(properties));

        public async Task<bool> DestroyGenericSessionObjectAsync(string id) =>
            (await Call("DestroySessionObject", ("qId", id)).ConfigureAwait(false)).Value<bool?>("qSuccess") ?? false;

        public bool DestroyGenericSessionObject(string id) => Sync(DestroyGenericSessionObjectAsync(id));

        internal async Task<T> GetObjectAsync<T>(string id) where T : GenericObject, new() =>
            ObjectFromReturnSync<T>(await Call("GetObject", ("qId", id)).ConfigureAwait(false));

        public Task<GenericObject> GetGenericObjectAsync(string id) => GetObjectAsync<GenericObject>(id);

        public GenericObject GetGenericObject(string id) => Sync(GetGenericObjectAsync(id));

        public async Task<GenericMeasure> GetGenericMeasureAsync(string id) =>
            ObjectFromReturnSync<GenericMeasure>(await Call("GetMeasure", ("qId", id)).ConfigureAwait(false))
            ?? throw new NullReferenceException("No measure " + id); // a missing one throws, as the callers expect

        public async Task<GenericDimension> GetGenericDimensionAsync(string id) =>
            ObjectFromReturnSync<GenericDimension>(await Call("GetDimension", ("qId", id)).ConfigureAwait(false))
            ?? throw new NullReferenceException("No dimension " + id); // a missing one throws, as the callers expect

        public async Task<GenericMeasure> CreateGenericMeasureAsync(GenericMeasureProperties properties) =>
            ObjectFromReturnSync<GenericMeasure>(await Call("CreateMeasure", ("qProp", properties)).ConfigureAwait(false));

        public async Task<GenericDimension> CreateGenericDimensionAsync(GenericDimensionProperties properties) =>
            ObjectFromReturnSync<GenericDimension>(await Call("CreateDimension", ("qProp", properties)).ConfigureAwait(false));

        public async Task<bool> DestroyGenericMeasureAsync(string id) =>
            (await Call("DestroyMeasure", ("qId", id)).ConfigureAwait(false)).Value<bool?>("qSuccess") ?? false;

        public async Task<bool> DestroyGenericDimensionAsync(string id) =>
            (await Call("DestroyDimension", ("qId", id)).ConfigureAwait(false)).Value<bool?>("qSuccess") ?? false;

        public async Task<GenericVariable> GetVariableByNameAsync(string name) =>
            ObjectFromReturnSync<GenericVariable>(await Call("GetVariableByName", ("qName", name)).ConfigureAwait(false));

        /// <summary>
        /// The field is always looked up in the default state "$", because this stub has no
        /// state-name argument. The engine's GetField method also accepts other state names.
        /// </summary>
        public async Task<Field> GetFieldAsync(string fieldName) =>
            ObjectFromReturnSync<Field>(await Call("GetField", ("qFieldName", fieldName), ("qStateName", "$")).ConfigureAwait(false));

        public async Task<bool> ApplyGenericBookmarkAsync(string id) =>
            (await Call("ApplyBookmark", ("qId", id)).ConfigureAwait(false)).Value<bool?>("qSuccess") ?? false;

        /// <summary>
        /// ClearAll, LockAll and UnlockAll always act on the default state "$" in this stub. The
        /// engine methods take the state name as an argument and accept other states.
        /// </summary>
        public Task ClearAllAsync() => ClearAllAsync(false);

        public Task ClearAllAsync(bool lockedAlso) => Call("ClearAll", ("qLockedAlso", lockedAlso), ("qStateName", "$"));

        public Task LockAllAsync() => Call("LockAll", ("qStateName", "$"));

        public Task UnlockAllAsync() => Call("UnlockAll", ("qStateName", "$"));

        public Task ForwardAsync() => Call("Forward");

        public Task BackAsync() => Call("Back");

        public Task DoSaveAsync() => Call("DoSave");

        public Task SaveObjectsAsync() => Call("SaveObjects");

        public override void Dispose()
        {
            OwnerSession?.Connection?.Dispose();
        }
    }

    /// <summary>Common part of GenericObject, GenericMeasure, GenericDimension, GenericVariable.</summary>
    public abstract class GenericObjectBase : EngineObject
    {
        public string Id { get; private set; }

        public string Type { get; private set; }

        internal App OwnerApp { get; private set; }

        public NxInfo Info => new NxInfo { Id = Id, Type = Type };

        internal void Init(App app, string id, string type)
        {
            OwnerApp = app;
            Id = id;
            Type = type;
        }

        internal void CopyFrom(GenericObjectBase other)
        {
            Attach(other.OwnerSession, other.Handle);
            Init(other.OwnerApp, other.Id, other.Type);
        }

        internal static JArray PatchesToken(IEnumerable<NxPatch> patches) =>
            new JArray((patches ?? Array.Empty<NxPatch>()).Select(p => (JToken)p.GetJObject()));
    }

    public class GenericObject : GenericObjectBase
    {
        public async Task<GenericObjectProperties> GetPropertiesAsync() => Wrap<GenericObjectProperties>(await Call("GetProperties").ConfigureAwait(false), "qProp");

        public GenericObjectProperties GetProperties() => Sync(GetPropertiesAsync());

        public async Task<GenericObjectProperties> GetEffectivePropertiesAsync() => Wrap<GenericObjectProperties>(await Call("GetEffectiveProperties").ConfigureAwait(false), "qProp");

        public async Task<GenericObjectLayout> GetLayoutAsync() => Wrap<GenericObjectLayout>(await Call("GetLayout").ConfigureAwait(false), "qLayout");

        public GenericObjectLayout GetLayout() => Sync(GetLayoutAsync());

        /// <summary>The object's current layout (read from the engine on each access).</summary>
        public GenericObjectLayout Layout => GetLayout();

        public async Task<NxInfo> GetInfoAsync() => Wrap<NxInfo>(await Call("GetInfo").ConfigureAwait(false), "qInfo");

        public async Task<IEnumerable<NxInfo>> GetChildInfosAsync()
        {
            var result = await Call("GetChildInfos").ConfigureAwait(false);
            return (result["qInfos"] as JArray ?? new JArray()).OfType<JObject>().Select(x => AbstractStructure.Wrap<NxInfo>(x, OwnerSession)).ToList();
        }

        public IEnumerable<NxInfo> GetChildInfos() => Sync(GetChildInfosAsync());

        public Task SetPropertiesAsync(GenericObjectProperties properties) => Call("SetProperties", ("qProp", properties));

        public Task ApplyPatchesAsync(NxPatch[] patches) => ApplyPatchesAsync(patches, false);

        public async Task ApplyPatchesAsync(NxPatch[] patches, bool softPatch) =>
            await Call("ApplyPatches", ("qPatches", PatchesToken(patches)), ("qSoftPatch", softPatch)).ConfigureAwait(false);

        public Task ClearSoftPatchesAsync() => Call("ClearSoftPatches");
    }

    public class GenericMeasure : GenericObjectBase
    {
        public async Task<GenericMeasureLayout> GetLayoutAsync() => Wrap<GenericMeasureLayout>(await Call("GetLayout").ConfigureAwait(false), "qLayout");

        public GenericMeasureLayout Layout => Sync(GetLayoutAsync());

        public async Task<GenericMeasureProperties> GetPropertiesAsync() => Wrap<GenericMeasureProperties>(await Call("GetProperties").ConfigureAwait(false), "qProp");

        public GenericMeasureProperties Properties => Sync(GetPropertiesAsync());

        public Task SetPropertiesAsync(GenericMeasureProperties properties) => Call("SetProperties", ("qProp", properties));

        public async Task ApplyPatchesAsync(NxPatch[] patches) =>
            await Call("ApplyPatches", ("qPatches", PatchesToken(patches))).ConfigureAwait(false);
    }

    public class GenericDimension : GenericObjectBase
    {
        public async Task<GenericDimensionLayout> GetLayoutAsync() => Wrap<GenericDimensionLayout>(await Call("GetLayout").ConfigureAwait(false), "qLayout");

        public GenericDimensionLayout Layout => Sync(GetLayoutAsync());

        public async Task<GenericDimensionProperties> GetPropertiesAsync() => Wrap<GenericDimensionProperties>(await Call("GetProperties").ConfigureAwait(false), "qProp");

        public GenericDimensionProperties Properties => Sync(GetPropertiesAsync());

        public Task SetPropertiesAsync(GenericDimensionProperties properties) => Call("SetProperties", ("qProp", properties));

        public async Task ApplyPatchesAsync(NxPatch[] patches) =>
            await Call("ApplyPatches", ("qPatches", PatchesToken(patches))).ConfigureAwait(false);
    }

    public class GenericVariable : GenericObjectBase
    {
        public async Task<GenericVariableLayout> GetLayoutAsync() => Wrap<GenericVariableLayout>(await Call("GetLayout").ConfigureAwait(false), "qLayout");

        public Task SetStringValueAsync(string value) => Call("SetStringValue", ("qVal", value));
    }

    /// <summary>The engine's Field object (selections on one field).</summary>
    public class Field : EngineObject
    {
        private async Task<bool> Success(Task<JObject> call) => (await call.ConfigureAwait(false)).Value<bool?>("qReturn") ?? false;

        public Task<bool> SelectAsync(string match, bool softLock = false, int excludedValuesMode = 0) =>
            Success(Call("Select", ("qMatch", match), ("qSoftLock", softLock), ("qExcludedValuesMode", excludedValuesMode)));

        public Task<bool> SelectValuesAsync(FieldValue[] values, bool toggleMode = false, bool softLock = false) =>
            Success(Call("SelectValues", ("qFieldValues", values), ("qToggleMode", toggleMode), ("qSoftLock", softLock)));

        public Task<bool> SelectAllAsync(bool softLock = false) => Success(Call("SelectAll", ("qSoftLock", softLock)));

        public Task<bool> SelectAlternativeAsync(bool softLock = false) => Success(Call("SelectAlternative", ("qSoftLock", softLock)));

        public Task<bool> SelectExcludedAsync(bool softLock = false) => Success(Call("SelectExcluded", ("qSoftLock", softLock)));

        public Task<bool> SelectPossibleAsync(bool softLock = false) => Success(Call("SelectPossible", ("qSoftLock", softLock)));

        public Task<bool> ToggleSelectAsync(string match, bool softLock = false, int excludedValuesMode = 0) =>
            Success(Call("ToggleSelect", ("qMatch", match), ("qSoftLock", softLock), ("qExcludedValuesMode", excludedValuesMode)));

        public Task<bool> ClearAsync() => Success(Call("Clear"));

        public Task<bool> ClearAllButThisAsync(bool softLock = false) => Success(Call("ClearAllButThis", ("qSoftLock", softLock)));

        public Task<bool> LockAsync() => Success(Call("Lock"));

        public Task<bool> UnlockAsync() => Success(Call("Unlock"));
    }
}
