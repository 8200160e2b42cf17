// Replacement for the Qlik .NET SDK (Qlik.Sense.Client), written from the product's call sites (not from the original SDK).
// The list helpers create a session object with the q*ListDef the Sense client uses and read its layout.
using Newtonsoft.Json.Linq;
using Qlik.Engine;

namespace Qlik.Sense.Client
{
    public interface IListObject<TLayout> : IDisposable
    {
        string Id { get; }
        Task<TLayout> GetLayoutAsync();
        TLayout Layout { get; }
    }

    public interface ISheetList : IListObject<SheetListLayout> { }

    public interface IBookmarkList : IListObject<BookmarkListLayout> { }

    public interface IMeasureList : IListObject<MeasureListLayout> { }

    public interface IDimensionList : IListObject<DimensionListLayout> { }

    public interface IVariableList : IListObject<VariableListLayout> { }

    public interface IMasterObjectList : IListObject<MasterObjectListLayout> { }

    public interface ISheet : IListObject<SheetLayout> { }

    public interface ICurrentSelection : IListObject<CurrentSelectionLayout>
    {
        CurrentSelectionProperties Properties { get; }
        IDisposable SuspendedLayout { get; }
    }

    /// <summary>A generic object whose layout is read as <typeparamref name="TLayout"/>.</summary>
    public class TypedObject<TLayout> : GenericObject, IListObject<TLayout>, IListObjectMarker where TLayout : GenericObjectLayout, new()
    {
        void IListObjectMarker.MarkSession() => IsSessionObject = true;

        /// <summary>True for session objects made by these helpers: disposing them destroys them on the engine.</summary>
        internal bool IsSessionObject { get; set; }

        public new async Task<TLayout> GetLayoutAsync() => (await base.GetLayoutAsync().ConfigureAwait(false))?.As<TLayout>();

        public new TLayout Layout => Sync(GetLayoutAsync());

        public override void Dispose()
        {
            if (!IsSessionObject || OwnerApp == null || OwnerSession?.Connection?.IsOpen != true)
            {
                return;
            }

            try
            {
                OwnerApp.DestroyGenericSessionObject(Id);
            }
            catch
            {
                // the session object goes with the session anyway
            }
        }
    }

    public class SheetList : TypedObject<SheetListLayout>, ISheetList { }

    public class BookmarkList : TypedObject<BookmarkListLayout>, IBookmarkList { }

    public class MeasureList : TypedObject<MeasureListLayout>, IMeasureList { }

    public class DimensionList : TypedObject<DimensionListLayout>, IDimensionList { }

    public class VariableList : TypedObject<VariableListLayout>, IVariableList { }

    public class MasterObjectList : TypedObject<MasterObjectListLayout>, IMasterObjectList { }

    public class Sheet : TypedObject<SheetLayout>, ISheet { }

    public class AppField : TypedObject<AppFieldLayout> { }

    public class CurrentSelection : TypedObject<CurrentSelectionLayout>, ICurrentSelection
    {
        private CurrentSelectionProperties _properties;

        /// <summary>The properties, read once; changes are sent to the engine when SuspendedLayout is disposed.</summary>
        public CurrentSelectionProperties Properties => _properties ??= GetProperties().As<CurrentSelectionProperties>();

        public IDisposable SuspendedLayout => new PropertiesWriter(this);

        private sealed class PropertiesWriter : IDisposable
        {
            private readonly CurrentSelection _owner;

            public PropertiesWriter(CurrentSelection owner) => _owner = owner;

            public void Dispose()
            {
                if (_owner._properties != null)
                {
                    _owner.SetPropertiesAsync(_owner._properties).GetAwaiter().GetResult();
                }
            }
        }
    }

    public static class AppExtensions
    {
        private static App AsApp(IApp app) => app as App ?? throw new ArgumentException("The app was not opened by this SDK", nameof(app));

        private static GenericObjectProperties Definition(string type, string defName, JObject def)
        {
            var properties = new GenericObjectProperties { Info = new NxInfo { Type = type } };
            properties.GetJObject()[defName] = def;
            return properties;
        }

        private static async Task<T> CreateListAsync<T>(IApp app, string type, string defName, JObject def) where T : GenericObject, new()
        {
            var result = await AsApp(app).CreateSessionObjectAsync<T>(Definition(type, defName, def)).ConfigureAwait(false);
            if (result is IListObjectMarker marker)
            {
                marker.MarkSession();
            }

            return result;
        }

        private static JObject SheetListDef() => new JObject
        {
            ["qType"] = "sheet",
            ["qData"] = new JObject
            {
                ["title"] = "/qMetaDef/title",
                ["description"] = "/qMetaDef/description",
                ["thumbnail"] = "/thumbnail",
                ["cells"] = "/cells",
                ["rank"] = "/rank",
                ["columns"] = "/columns",
                ["rows"] = "/rows"
            }
        };

        public static async Task<ISheetList> GetSheetListAsync(this IApp app) =>
            await CreateListAsync<SheetList>(app, "SheetList", "qAppObjectListDef", SheetListDef()).ConfigureAwait(false);

        public static IEnumerable<ISheet> GetSheets(this IApp app)
        {
            using var list = app.GetSheetListAsync().GetAwaiter().GetResult();
            var items = list.Layout?.AppObjectList?.Items ?? Enumerable.Empty<SheetObjectViewListContainer>();
            return items.Select(item => (ISheet)AsApp(app).GetObjectAsync<Sheet>(item.Info.Id).GetAwaiter().GetResult())
                .Where(sheet => sheet != null).ToList();
        }

        public static async Task<IMasterObjectList> GetMasterObjectListAsync(this IApp app) =>
            await CreateListAsync<MasterObjectList>(app, "MasterObjectList", "qAppObjectListDef", new JObject
            {
                ["qType"] = "masterobject",
                ["qData"] = new JObject
                {
                    ["name"] = "/qMetaDef/title",
                    ["labelExpression"] = "/labelExpression",
                    ["visualization"] = "/visualization",
                    ["tags"] = "/qMetaDef/tags"
                }
            }).ConfigureAwait(false);

        public static async Task<IBookmarkList> GetBookmarkListAsync(this IApp app) =>
            await CreateListAsync<BookmarkList>(app, "BookmarkList", "qBookmarkListDef", new JObject
            {
                ["qType"] = "bookmark",
                ["qData"] = new JObject
                {
                    ["title"] = "/qMetaDef/title",
                    ["description"] = "/qMetaDef/description",
                    ["sheetId"] = "/sheetId",
                    ["selectionFields"] = "/selectionFields",
                    ["creationDate"] = "/creationDate"
                }
            }).ConfigureAwait(false);

        public static async Task<IMeasureList> GetMeasureListAsync(this IApp app) =>
            await CreateListAsync<MeasureList>(app, "MeasureList", "qMeasureListDef", new JObject
            {
                ["qType"] = "measure",
                ["qData"] = new JObject
                {
                    ["title"] = "/qMetaDef/title",
                    ["label"] = "/qMeasure/qLabel",
                    ["description"] = "/qMetaDef/description",
                    ["tags"] = "/qMetaDef/tags"
                }
            }).ConfigureAwait(false);

        public static async Task<IDimensionList> GetDimensionListAsync(this IApp app) =>
            await CreateListAsync<DimensionList>(app, "DimensionList", "qDimensionListDef", new JObject
            {
                ["qType"] = "dimension",
                ["qData"] = new JObject
                {
                    ["title"] = "/qMetaDef/title",
                    ["tags"] = "/qMetaDef/tags",
                    ["grouping"] = "/qDim/qGrouping",
                    ["info"] = "/qDimInfos",
                    ["description"] = "/qMetaDef/description"
                }
            }).ConfigureAwait(false);

        public static async Task<IVariableList> GetVariableListAsync(this IApp app) =>
            await CreateListAsync<VariableList>(app, "VariableList", "qVariableListDef", new JObject
            {
                ["qType"] = "variable",
                ["qShowReserved"] = true,
                ["qShowConfig"] = true,
                ["qData"] = new JObject { ["tags"] = "/tags" }
            }).ConfigureAwait(false);

        public static async Task<AppField> GetAppFieldAsync(this IApp app, string fieldName) =>
            await CreateListAsync<AppField>(app, "ListObject", "qListObjectDef", new JObject
            {
                ["qStateName"] = "$",
                ["qDef"] = new JObject { ["qFieldDefs"] = new JArray(fieldName) },
                ["qInitialDataFetch"] = new JArray()
            }).ConfigureAwait(false);

        public static async Task<ICurrentSelection> GetCurrentSelectionAsync(this IApp app) =>
            await CreateListAsync<CurrentSelection>(app, "CurrentSelection", "qSelectionObjectDef", new JObject()).ConfigureAwait(false);

        /// <summary>The master measure whose title (or label) is <paramref name="label"/>, or null.</summary>
        public static async Task<GenericMeasure> GetMeasureWithLabelAsync(this IApp app, string label)
        {
            using var list = await app.GetMeasureListAsync().ConfigureAwait(false);
            var layout = await list.GetLayoutAsync().ConfigureAwait(false);
            var item = layout?.MeasureList?.Items?.FirstOrDefault(x => x.Data?.Title == label || x.Data?.Label == label);
            return item == null ? null : await app.GetGenericMeasureAsync(item.Info.Id).ConfigureAwait(false);
        }
    }

    internal interface IListObjectMarker
    {
        void MarkSession();
    }
}
