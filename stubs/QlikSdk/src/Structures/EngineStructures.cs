// Replacement for the Qlik .NET SDK, written from the product's call sites (not from the original SDK).
// Generated structure views over engine JSON (see AbstractStructure): each property reads/writes its q-name.
using Qlik.Engine;
using StjSerialization = System.Text.Json.Serialization;

namespace Qlik.Engine
{
    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxInfo : AbstractStructure
    {
        /// <summary>
        /// Each property reads and writes one key of the structure's JObject through
        /// AbstractStructure.Get and Set, so an absent key reads as null, zero or false instead of
        /// failing, and setting a property adds its key. A single nested structure comes back
        /// wrapped around the parent's own sub-object, so changes made through it reach the parent.
        /// A list of structures is deserialised into new JObjects and then given the owner's
        /// session, so edits to list items do not reach the parent. Enum properties pass through
        /// the shared serializer, whose StringEnumConverter writes them as names.
        /// </summary>
        public string Id { get => Get<string>("qId"); set => Set("qId", value); }
        public string Type { get => Get<string>("qType"); set => Set("qType", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxMeta : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class MetaAttributesDef : AbstractStructure
    {
        public string Title { get => Get<string>("title"); set => Set("title", value); }
        public string Description { get => Get<string>("description"); set => Set("description", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("tags"); set => Set("tags", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericObjectProperties : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public string ExtendsId { get => Get<string>("qExtendsId"); set => Set("qExtendsId", value); }
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public MetaAttributesDef MetaDef { get => Get<MetaAttributesDef>("qMetaDef"); set => Set("qMetaDef", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericObjectLayout : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public string ExtendsId { get => Get<string>("qExtendsId"); set => Set("qExtendsId", value); }
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public bool HasSoftPatches { get => Get<bool>("qHasSoftPatches"); set => Set("qHasSoftPatches", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxLibraryMeasureDef : AbstractStructure
    {
        public string Def { get => Get<string>("qDef"); set => Set("qDef", value); }
        public string Label { get => Get<string>("qLabel"); set => Set("qLabel", value); }
        public string LabelExpression { get => Get<string>("qLabelExpression"); set => Set("qLabelExpression", value); }
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }
        public IEnumerable<string> Expressions { get => Get<IEnumerable<string>>("qExpressions"); set => Set("qExpressions", value); }
        public int ActiveExpression { get => Get<int>("qActiveExpression"); set => Set("qActiveExpression", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxLibraryDimensionDef : AbstractStructure
    {
        public IEnumerable<string> FieldDefs { get => Get<IEnumerable<string>>("qFieldDefs"); set => Set("qFieldDefs", value); }
        public IEnumerable<string> FieldLabels { get => Get<IEnumerable<string>>("qFieldLabels"); set => Set("qFieldLabels", value); }
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }
        public string LabelExpression { get => Get<string>("qLabelExpression"); set => Set("qLabelExpression", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericMeasureProperties : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxLibraryMeasureDef Measure { get => Get<NxLibraryMeasureDef>("qMeasure"); set => Set("qMeasure", value); }
        public MetaAttributesDef MetaDef { get => Get<MetaAttributesDef>("qMetaDef"); set => Set("qMetaDef", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericMeasureLayout : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxLibraryMeasureDef Measure { get => Get<NxLibraryMeasureDef>("qMeasure"); set => Set("qMeasure", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericDimensionProperties : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxLibraryDimensionDef Dim { get => Get<NxLibraryDimensionDef>("qDim"); set => Set("qDim", value); }
        public MetaAttributesDef MetaDef { get => Get<MetaAttributesDef>("qMetaDef"); set => Set("qMetaDef", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericDimensionLayout : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxLibraryDimensionDef Dim { get => Get<NxLibraryDimensionDef>("qDim"); set => Set("qDim", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GenericVariableLayout : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public string Text { get => Get<string>("qText"); set => Set("qText", value); }
        public double Num { get => Get<double>("qNum"); set => Set("qNum", value); }
        public bool IsScriptCreated { get => Get<bool>("qIsScriptCreated"); set => Set("qIsScriptCreated", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class Size : AbstractStructure
    {
        public int cx { get => Get<int>("qcx"); set => Set("qcx", value); }
        public int cy { get => Get<int>("qcy"); set => Set("qcy", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxValidationError : AbstractStructure
    {
        public int ErrorCode { get => Get<int>("qErrorCode"); set => Set("qErrorCode", value); }
        public string Context { get => Get<string>("qContext"); set => Set("qContext", value); }
        public string ExtendedMessage { get => Get<string>("qExtendedMessage"); set => Set("qExtendedMessage", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxInlineDimensionDef : AbstractStructure
    {
        public IEnumerable<string> FieldDefs { get => Get<IEnumerable<string>>("qFieldDefs"); set => Set("qFieldDefs", value); }
        public IEnumerable<string> FieldLabels { get => Get<IEnumerable<string>>("qFieldLabels"); set => Set("qFieldLabels", value); }
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxInlineMeasureDef : AbstractStructure
    {
        public string Def { get => Get<string>("qDef"); set => Set("qDef", value); }
        public string Label { get => Get<string>("qLabel"); set => Set("qLabel", value); }
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxDimension : AbstractStructure
    {
        public string LibraryId { get => Get<string>("qLibraryId"); set => Set("qLibraryId", value); }
        public NxInlineDimensionDef Def { get => Get<NxInlineDimensionDef>("qDef"); set => Set("qDef", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxMeasure : AbstractStructure
    {
        public string LibraryId { get => Get<string>("qLibraryId"); set => Set("qLibraryId", value); }
        public NxInlineMeasureDef Def { get => Get<NxInlineMeasureDef>("qDef"); set => Set("qDef", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class HyperCubeDef : AbstractStructure
    {
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public IEnumerable<NxDimension> Dimensions { get => Get<IEnumerable<NxDimension>>("qDimensions"); set => Set("qDimensions", value); }
        public IEnumerable<NxMeasure> Measures { get => Get<IEnumerable<NxMeasure>>("qMeasures"); set => Set("qMeasures", value); }
        public string ContextSetExpression { get => Get<string>("qContextSetExpression"); set => Set("qContextSetExpression", value); }
        public IEnumerable<NxPage> InitialDataFetch { get => Get<IEnumerable<NxPage>>("qInitialDataFetch"); set => Set("qInitialDataFetch", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxPage : AbstractStructure
    {
        public int Left { get => Get<int>("qLeft"); set => Set("qLeft", value); }
        public int Top { get => Get<int>("qTop"); set => Set("qTop", value); }
        public int Width { get => Get<int>("qWidth"); set => Set("qWidth", value); }
        public int Height { get => Get<int>("qHeight"); set => Set("qHeight", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class HyperCube : AbstractStructure
    {
        public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }
        public Size Size { get => Get<Size>("qSize"); set => Set("qSize", value); }
        public NxValidationError Error { get => Get<NxValidationError>("qError"); set => Set("qError", value); }
        public IEnumerable<NxDimensionInfo> DimensionInfo { get => Get<IEnumerable<NxDimensionInfo>>("qDimensionInfo"); set => Set("qDimensionInfo", value); }
        public IEnumerable<NxMeasureInfo> MeasureInfo { get => Get<IEnumerable<NxMeasureInfo>>("qMeasureInfo"); set => Set("qMeasureInfo", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxDimensionInfo : AbstractStructure
    {
        public string FallbackTitle { get => Get<string>("qFallbackTitle"); set => Set("qFallbackTitle", value); }
        public NxDimensionType DimensionType { get => Get<NxDimensionType>("qDimensionType"); set => Set("qDimensionType", value); }
        public FieldAttributes NumFormat { get => Get<FieldAttributes>("qNumFormat"); set => Set("qNumFormat", value); }
        public IEnumerable<string> GroupFieldDefs { get => Get<IEnumerable<string>>("qGroupFieldDefs"); set => Set("qGroupFieldDefs", value); }
        public NxValidationError Error { get => Get<NxValidationError>("qError"); set => Set("qError", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxMeasureInfo : AbstractStructure
    {
        public string FallbackTitle { get => Get<string>("qFallbackTitle"); set => Set("qFallbackTitle", value); }
        public FieldAttributes NumFormat { get => Get<FieldAttributes>("qNumFormat"); set => Set("qNumFormat", value); }
        public NxValidationError Error { get => Get<NxValidationError>("qError"); set => Set("qError", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxPatch : AbstractStructure
    {
        public NxPatchOperationType Op { get => Get<NxPatchOperationType>("qOp"); set => Set("qOp", value); }
        public string Path { get => Get<string>("qPath"); set => Set("qPath", value); }
        public string Value { get => Get<string>("qValue"); set => Set("qValue", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxContainerEntry : AbstractStructure
    {
        public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public AbstractStructure Data { get => Get<AbstractStructure>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class AppObjectListDef : AbstractStructure
    {
        public string Type { get => Get<string>("qType"); set => Set("qType", value); }
        public AbstractStructure Data { get => Get<AbstractStructure>("qData"); set => Set("qData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class AppObjectList : AbstractStructure
    {
        public IEnumerable<NxContainerEntry> Items { get => Get<IEnumerable<NxContainerEntry>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ExtensionListDef : AbstractStructure
    {
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ExtensionList : AbstractStructure
    {
        public IEnumerable<string> Items { get => Get<IEnumerable<string>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldListDef : AbstractStructure
    {
        public bool ShowSystem { get => Get<bool>("qShowSystem"); set => Set("qShowSystem", value); }
        public bool ShowHidden { get => Get<bool>("qShowHidden"); set => Set("qShowHidden", value); }
        public bool ShowSemantic { get => Get<bool>("qShowSemantic"); set => Set("qShowSemantic", value); }
        public bool ShowSrcTables { get => Get<bool>("qShowSrcTables"); set => Set("qShowSrcTables", value); }
        public bool ShowDerivedFields { get => Get<bool>("qShowDerivedFields"); set => Set("qShowDerivedFields", value); }
        public bool ShowImplicit { get => Get<bool>("qShowImplicit"); set => Set("qShowImplicit", value); }
        public bool ShowDefinitionOnly { get => Get<bool>("qShowDefinitionOnly"); set => Set("qShowDefinitionOnly", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldList : AbstractStructure
    {
        public IEnumerable<NxFieldDescription> Items { get => Get<IEnumerable<NxFieldDescription>>("qItems"); set => Set("qItems", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxFieldDescription : AbstractStructure
    {
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public bool IsSystem { get => Get<bool>("qIsSystem"); set => Set("qIsSystem", value); }
        public bool IsHidden { get => Get<bool>("qIsHidden"); set => Set("qIsHidden", value); }
        public bool IsSemantic { get => Get<bool>("qIsSemantic"); set => Set("qIsSemantic", value); }
        public IEnumerable<string> SrcTables { get => Get<IEnumerable<string>>("qSrcTables"); set => Set("qSrcTables", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }
        public int Cardinal { get => Get<int>("qCardinal"); set => Set("qCardinal", value); }
        public NxDerivedFieldDescriptionList DerivedFieldData { get => Get<NxDerivedFieldDescriptionList>("qDerivedFieldData"); set => Set("qDerivedFieldData", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxDerivedFieldDescriptionList : AbstractStructure
    {
        public IEnumerable<NxDerivedFieldsData> DerivedFieldLists { get => Get<IEnumerable<NxDerivedFieldsData>>("qDerivedFieldLists"); set => Set("qDerivedFieldLists", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxDerivedFieldsData : AbstractStructure
    {
        public string DerivedDefinitionName { get => Get<string>("qDerivedDefinitionName"); set => Set("qDerivedDefinitionName", value); }
        public IEnumerable<NxDerivedField> FieldDefs { get => Get<IEnumerable<NxDerivedField>>("qFieldDefs"); set => Set("qFieldDefs", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxDerivedField : AbstractStructure
    {
        public string Id { get => Get<string>("qId"); set => Set("qId", value); }
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public string Method { get => Get<string>("qMethod"); set => Set("qMethod", value); }
        public string Expr { get => Get<string>("qExpr"); set => Set("qExpr", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class GetTablesAndKeysResult : AbstractStructure
    {
        public IEnumerable<TableRecord> Tr { get => Get<IEnumerable<TableRecord>>("qtr"); set => Set("qtr", value); }
        public IEnumerable<SourceKeyRecord> K { get => Get<IEnumerable<SourceKeyRecord>>("qk"); set => Set("qk", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class TableRecord : AbstractStructure
    {
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public bool Loose { get => Get<bool>("qLoose"); set => Set("qLoose", value); }
        public long NoOfRows { get => Get<long>("qNoOfRows"); set => Set("qNoOfRows", value); }
        public IEnumerable<FieldInTableData> Fields { get => Get<IEnumerable<FieldInTableData>>("qFields"); set => Set("qFields", value); }
        public bool IsDirectDiscovery { get => Get<bool>("qIsDirectDiscovery"); set => Set("qIsDirectDiscovery", value); }
        public bool IsSynthetic { get => Get<bool>("qIsSynthetic"); set => Set("qIsSynthetic", value); }
        public string Comment { get => Get<string>("qComment"); set => Set("qComment", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldInTableData : AbstractStructure
    {
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public IEnumerable<string> OriginalFields { get => Get<IEnumerable<string>>("qOriginalFields"); set => Set("qOriginalFields", value); }
        public bool Present { get => Get<bool>("qPresent"); set => Set("qPresent", value); }
        public bool HasNull { get => Get<bool>("qHasNull"); set => Set("qHasNull", value); }
        public bool HasWild { get => Get<bool>("qHasWild"); set => Set("qHasWild", value); }
        public bool HasDuplicates { get => Get<bool>("qHasDuplicates"); set => Set("qHasDuplicates", value); }
        public bool IsSynthetic { get => Get<bool>("qIsSynthetic"); set => Set("qIsSynthetic", value); }
        public double InformationDensity { get => Get<double>("qInformationDensity"); set => Set("qInformationDensity", value); }
        public long nNonNulls { get => Get<long>("qnNonNulls"); set => Set("qnNonNulls", value); }
        public long nRows { get => Get<long>("qnRows"); set => Set("qnRows", value); }
        public double SubsetRatio { get => Get<double>("qSubsetRatio"); set => Set("qSubsetRatio", value); }
        public int nTotalDistinctValues { get => Get<int>("qnTotalDistinctValues"); set => Set("qnTotalDistinctValues", value); }
        public int nPresentDistinctValues { get => Get<int>("qnPresentDistinctValues"); set => Set("qnPresentDistinctValues", value); }
        public KeyType KeyType { get => Get<KeyType>("qKeyType"); set => Set("qKeyType", value); }
        public string Comment { get => Get<string>("qComment"); set => Set("qComment", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }
        public bool IsFieldOnTheFly { get => Get<bool>("qIsFieldOnTheFly"); set => Set("qIsFieldOnTheFly", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class SourceKeyRecord : AbstractStructure
    {
        public IEnumerable<string> KeyFields { get => Get<IEnumerable<string>>("qKeyFields"); set => Set("qKeyFields", value); }
        public IEnumerable<string> Tables { get => Get<IEnumerable<string>>("qTables"); set => Set("qTables", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldDescription : AbstractStructure
    {
        public int InternalNumber { get => Get<int>("qInternalNumber"); set => Set("qInternalNumber", value); }
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public IEnumerable<string> SrcTables { get => Get<IEnumerable<string>>("qSrcTables"); set => Set("qSrcTables", value); }
        public bool IsSystem { get => Get<bool>("qIsSystem"); set => Set("qIsSystem", value); }
        public bool IsHidden { get => Get<bool>("qIsHidden"); set => Set("qIsHidden", value); }
        public bool IsSemantic { get => Get<bool>("qIsSemantic"); set => Set("qIsSemantic", value); }
        public bool DistinctOnly { get => Get<bool>("qDistinctOnly"); set => Set("qDistinctOnly", value); }
        public int Cardinal { get => Get<int>("qCardinal"); set => Set("qCardinal", value); }
        public int TotalCount { get => Get<int>("qTotalCount"); set => Set("qTotalCount", value); }
        public bool IsLocked { get => Get<bool>("qIsLocked"); set => Set("qIsLocked", value); }
        public bool AlwaysOneSelected { get => Get<bool>("qAlwaysOneSelected"); set => Set("qAlwaysOneSelected", value); }
        public bool AndMode { get => Get<bool>("qAndMode"); set => Set("qAndMode", value); }
        public bool IsNumeric { get => Get<bool>("qIsNumeric"); set => Set("qIsNumeric", value); }
        public string Comment { get => Get<string>("qComment"); set => Set("qComment", value); }
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }
        public bool IsDefinitionOnly { get => Get<bool>("qIsDefinitionOnly"); set => Set("qIsDefinitionOnly", value); }
        public long ByteSize { get => Get<long>("qByteSize"); set => Set("qByteSize", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldAttributes : AbstractStructure
    {
        public FieldAttrType Type { get => Get<FieldAttrType>("qType"); set => Set("qType", value); }
        public int nDec { get => Get<int>("qnDec"); set => Set("qnDec", value); }
        public int UseThou { get => Get<int>("qUseThou"); set => Set("qUseThou", value); }
        public string Fmt { get => Get<string>("qFmt"); set => Set("qFmt", value); }
        public string Dec { get => Get<string>("qDec"); set => Set("qDec", value); }
        public string Thou { get => Get<string>("qThou"); set => Set("qThou", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class CheckExpressionResult : AbstractStructure
    {
        public string ErrorMsg { get => Get<string>("qErrorMsg"); set => Set("qErrorMsg", value); }
        public IEnumerable<NxRange> BadFieldNames { get => Get<IEnumerable<NxRange>>("qBadFieldNames"); set => Set("qBadFieldNames", value); }
        public IEnumerable<NxRange> DangerousFieldNames { get => Get<IEnumerable<NxRange>>("qDangerousFieldNames"); set => Set("qDangerousFieldNames", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxRange : AbstractStructure
    {
        public int From { get => Get<int>("qFrom"); set => Set("qFrom", value); }
        public int Count { get => Get<int>("qCount"); set => Set("qCount", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class LineageInfo : AbstractStructure
    {
        public string Discriminator { get => Get<string>("qDiscriminator"); set => Set("qDiscriminator", value); }
        public string Statement { get => Get<string>("qStatement"); set => Set("qStatement", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class BNFDef : AbstractStructure, IBNFDef
    {
        public IEnumerable<int> Bnf { get => Get<IEnumerable<int>>("qBnf"); set => Set("qBnf", value); }
        public int Nbr { get => Get<int>("qNbr"); set => Set("qNbr", value); }
        public int PNbr { get => Get<int>("qPNbr"); set => Set("qPNbr", value); }
        public int HelpId { get => Get<int>("qHelpId"); set => Set("qHelpId", value); }
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }
        public string Str { get => Get<string>("qStr"); set => Set("qStr", value); }
        public bool IsBnfRule { get => Get<bool>("qIsBnfRule"); set => Set("qIsBnfRule", value); }
        public bool ScriptStatement { get => Get<bool>("qScriptStatement"); set => Set("qScriptStatement", value); }
        public bool ControlStatement { get => Get<bool>("qControlStatement"); set => Set("qControlStatement", value); }
        public bool BnfLiteral { get => Get<bool>("qBnfLiteral"); set => Set("qBnfLiteral", value); }
        public bool QvFunc { get => Get<bool>("qQvFunc"); set => Set("qQvFunc", value); }
        public bool AggrFunc { get => Get<bool>("qAggrFunc"); set => Set("qAggrFunc", value); }
        public string FG { get => Get<string>("qFG"); set => Set("qFG", value); }
        public bool FieldFlag { get => Get<bool>("qFieldFlag"); set => Set("qFieldFlag", value); }
        public string MT { get => Get<string>("qMT"); set => Set("qMT", value); }
        public bool DepInt { get => Get<bool>("qDepInt"); set => Set("qDepInt", value); }
        public IEnumerable<string> FGList { get => Get<IEnumerable<string>>("qFGList"); set => Set("qFGList", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ExpressionBNFResult : AbstractStructure
    {
        public IEnumerable<BNFDef> BnfDefs { get => Get<IEnumerable<BNFDef>>("qBnfDefs"); set => Set("qBnfDefs", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxAppLayout : AbstractStructure
    {
        public string Title { get => Get<string>("qTitle"); set => Set("qTitle", value); }
        public string FileName { get => Get<string>("qFileName"); set => Set("qFileName", value); }
        public string LastReloadTime { get => Get<string>("qLastReloadTime"); set => Set("qLastReloadTime", value); }
        public bool Modified { get => Get<bool>("qModified"); set => Set("qModified", value); }
        public bool HasScript { get => Get<bool>("qHasScript"); set => Set("qHasScript", value); }
        public IEnumerable<string> StateNames { get => Get<IEnumerable<string>>("qStateNames"); set => Set("qStateNames", value); }
        public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
        public AbstractStructure LocaleInfo { get => Get<AbstractStructure>("qLocaleInfo"); set => Set("qLocaleInfo", value); }
        public bool HasData { get => Get<bool>("qHasData"); set => Set("qHasData", value); }
        public bool ReadOnly { get => Get<bool>("qReadOnly"); set => Set("qReadOnly", value); }
        public bool IsOpenedWithoutData { get => Get<bool>("qIsOpenedWithoutData"); set => Set("qIsOpenedWithoutData", value); }
        public StaticContentUrl Thumbnail { get => Get<StaticContentUrl>("qThumbnail"); set => Set("qThumbnail", value); }
        public bool HasSectionAccess { get => Get<bool>("qHasSectionAccess"); set => Set("qHasSectionAccess", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxAppProperties : AbstractStructure
    {
        public string Title { get => Get<string>("qTitle"); set => Set("qTitle", value); }
        public string LastReloadTime { get => Get<string>("qLastReloadTime"); set => Set("qLastReloadTime", value); }
        public StaticContentUrl Thumbnail { get => Get<StaticContentUrl>("qThumbnail"); set => Set("qThumbnail", value); }
        public bool HasSectionAccess { get => Get<bool>("qHasSectionAccess"); set => Set("qHasSectionAccess", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class FieldValue : AbstractStructure
    {
        public string Text { get => Get<string>("qText"); set => Set("qText", value); }
        public bool IsNumeric { get => Get<bool>("qIsNumeric"); set => Set("qIsNumeric", value); }
        public double Number { get => Get<double>("qNumber"); set => Set("qNumber", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ProgressData : AbstractStructure
    {
        public bool Started { get => Get<bool>("qStarted"); set => Set("qStarted", value); }
        public bool Finished { get => Get<bool>("qFinished"); set => Set("qFinished", value); }
        public IEnumerable<ProgressMessage> PersistentProgressMessages { get => Get<IEnumerable<ProgressMessage>>("qPersistentProgressMessages"); set => Set("qPersistentProgressMessages", value); }
        public ProgressMessage TransientProgressMessage { get => Get<ProgressMessage>("qTransientProgressMessage"); set => Set("qTransientProgressMessage", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class ProgressMessage : AbstractStructure
    {
        public int MessageCode { get => Get<int>("qMessageCode"); set => Set("qMessageCode", value); }
        public IEnumerable<string> MessageParameters { get => Get<IEnumerable<string>>("qMessageParameters"); set => Set("qMessageParameters", value); }
    }

    [StjSerialization.JsonConverter(typeof(StructureStjConverterFactory))]
    public partial class NxEngineVersion : AbstractStructure
    {
        public string ComponentVersion { get => Get<string>("qComponentVersion"); set => Set("qComponentVersion", value); }
    }

}
