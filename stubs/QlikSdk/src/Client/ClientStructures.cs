// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Generated structure views over engine JSON (see AbstractStructure): each property reads/writes its q-name.
using Qlik.Engine;
using StjSerialization = System.Text.Json.Serialization;

namespace Qlik.Sense.Client
{
    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MeasureProperties : GenericMeasureProperties
    {
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class DimensionProperties : GenericDimensionProperties
    {
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class BookmarkObjectViewListData : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public string CreationDate { get => Get<string>("creationDate"); set => Set("creationDate", value); }
        public string SelectionFields { get => Get<string>("selectionFields"); set => Set("selectionFields", value); }
        public string SheetId { get => Get<string>("sheetId"); set => Set("sheetId", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class BookmarkObjectViewListContainer : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public BookmarkObjectViewListData Data { get => Get<BookmarkObjectViewListData>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class BookmarkObjectViewList : AbstractStructure
    {
        public IEnumerable<BookmarkObjectViewListContainer> Items { get => Get<IEnumerable<BookmarkObjectViewListContainer>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class BookmarkListLayout : GenericObjectLayout
    {
        public BookmarkObjectViewList BookmarkList { get => Get<BookmarkObjectViewList>("qBookmarkList"); set => Set("qBookmarkList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetObjectViewListData : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public float Rank { get => Get<float>("rank"); set => Set("rank", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetObjectViewListContainer : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public SheetObjectViewListData Data { get => Get<SheetObjectViewListData>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetObjectViewList : AbstractStructure
    {
        public IEnumerable<SheetObjectViewListContainer> Items { get => Get<IEnumerable<SheetObjectViewListContainer>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetListLayout : GenericObjectLayout
    {
        public SheetObjectViewList AppObjectList { get => Get<SheetObjectViewList>("qAppObjectList"); set => Set("qAppObjectList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MasterObjectListLayout : GenericObjectLayout
    {
        public AppObjectList AppObjectList { get => Get<AppObjectList>("qAppObjectList"); set => Set("qAppObjectList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MeasureObjectViewListData : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Label { get => Get<string>("label"); set => Set("label", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("tags"); set => Set("tags", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MeasureObjectViewListContainer : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public MeasureObjectViewListData Data { get => Get<MeasureObjectViewListData>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MeasureObjectViewList : AbstractStructure
    {
        public IEnumerable<MeasureObjectViewListContainer> Items { get => Get<IEnumerable<MeasureObjectViewListContainer>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MeasureListLayout : GenericObjectLayout
    {
        public MeasureObjectViewList MeasureList { get => Get<MeasureObjectViewList>("qMeasureList"); set => Set("qMeasureList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class DimensionObjectViewListData : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Grouping { get => Get<string>("grouping"); set => Set("grouping", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("tags"); set => Set("tags", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class DimensionObjectViewListContainer : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public DimensionObjectViewListData Data { get => Get<DimensionObjectViewListData>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class DimensionObjectViewList : AbstractStructure
    {
        public IEnumerable<DimensionObjectViewListContainer> Items { get => Get<IEnumerable<DimensionObjectViewListContainer>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class DimensionListLayout : GenericObjectLayout
    {
        public DimensionObjectViewList DimensionList { get => Get<DimensionObjectViewList>("qDimensionList"); set => Set("qDimensionList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class VariableObjectViewListContainer : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public string Definition { get => Get<string>("qDefinition"); set => Set("qDefinition", value); }
        public string Description { get => Get<string>("qDescription"); set => Set("qDescription", value); }
        public bool IsScriptCreated { get => Get<bool>("qIsScriptCreated"); set => Set("qIsScriptCreated", value); }
        public bool IsConfig { get => Get<bool>("qIsConfig"); set => Set("qIsConfig", value); }
        public bool IsReserved { get => Get<bool>("qIsReserved"); set => Set("qIsReserved", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class VariableObjectViewList : AbstractStructure
    {
        public IEnumerable<VariableObjectViewListContainer> Items { get => Get<IEnumerable<VariableObjectViewListContainer>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class VariableListLayout : GenericObjectLayout
    {
        public VariableObjectViewList VariableList { get => Get<VariableObjectViewList>("qVariableList"); set => Set("qVariableList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetCell : AbstractStructure
    {
        public string Name { get => Get<string>("name"); set => Set("name", value); }
        public string Type { get => Get<string>("type"); set => Set("type", value); }
        public int Col { get => Get<int>("col"); set => Set("col", value); }
        public int Row { get => Get<int>("row"); set => Set("row", value); }
        public int Colspan { get => Get<int>("colspan"); set => Set("colspan", value); }
        public int Rowspan { get => Get<int>("rowspan"); set => Set("rowspan", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SheetLayout : GenericObjectLayout
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public float Rank { get => Get<float>("rank"); set => Set("rank", value); }
        public IEnumerable<SheetCell> Cells { get => Get<IEnumerable<SheetCell>>("cells"); set => Set("cells", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ListObject : AbstractStructure
    {
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public Size Size { get => Get<Size>("qSize"); set => Set("qSize", value); }
        public NxDimensionInfo DimensionInfo { get => Get<NxDimensionInfo>("qDimensionInfo"); set => Set("qDimensionInfo", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class AppFieldLayout : GenericObjectLayout
    {
        public ListObject ListObject { get => Get<ListObject>("qListObject"); set => Set("qListObject", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxCurrentSelectionItem : AbstractStructure
    {
        public string Field { get => Get<string>("qField"); set => Set("qField", value); }
        public string Selected { get => Get<string>("qSelected"); set => Set("qSelected", value); }
        public int SelectedCount { get => Get<int>("qSelectedCount"); set => Set("qSelectedCount", value); }
        public int TotalCount { get => Get<int>("qTotal"); set => Set("qTotal", value); }
        public bool IsNum { get => Get<bool>("qIsNum"); set => Set("qIsNum", value); }
        public bool Locked { get => Get<bool>("qLocked"); set => Set("qLocked", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SelectionObject : AbstractStructure
    {
        public int BackCount { get => Get<int>("qBackCount"); set => Set("qBackCount", value); }
        public int ForwardCount { get => Get<int>("qForwardCount"); set => Set("qForwardCount", value); }
        public IEnumerable<NxCurrentSelectionItem> Selections { get => Get<IEnumerable<NxCurrentSelectionItem>>("qSelections"); set => Set("qSelections", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class CurrentSelectionLayout : GenericObjectLayout
    {
        public SelectionObject SelectionObject { get => Get<SelectionObject>("qSelectionObject"); set => Set("qSelectionObject", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class CurrentSelectionProperties : GenericObjectProperties
    {
    }

}
