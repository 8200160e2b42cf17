using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
namespace Ixlalix.Shared.Model.Base;

/// <summary>
/// Base for every meta entry; the constructor assigns MetaId from MetaIdGenerator, so each instance
/// gets its id as soon as it is created.
/// </summary>
public abstract class MetaBase : IMetaBase
{
	[Display(AutoGenerateField = false)]
	public MetaId MetaId { get; init; }

	/// <summary>
	/// MetaFingerprint - unique
	/// META: pointer to upsert-ready database entry, where MetaFingerprint = database key
	/// SHEET: database key of corresponding sheet
	/// TABLE: database key of corresponding table
	/// FIELD: database key of corresponding table field
	/// VARIABLE: database key of corresponding variable
	/// FLAG: pointer to upsert-ready database entry, where MetaFingerprint = database key
	/// ERROR: pointer to upsert-ready database entry, where MetaFingerprint = database key
	/// ACTION: database key of corresponding action
	/// OBJECT: database key of corresponding viz object
	/// SHEET EXPRESSION: database key of corresponding meta
	/// LINEAGE: sequence 
	/// BOOKMARK: database key of corresponding bookmark
	/// MASTER DIMENSION: database key of corresponding library
	/// MASTER MEASURE: database key of corresponding library
	/// </summary>
	public int MetaFingerprint => this switch
	{
		AnalysisFlag flag => Util.GetFingerPrint(Type, flag.Flag, flag.RefObject.MetaFingerprint),
		AppInfoMeta appInfo => Util.GetFingerPrint(Type, appInfo.AppId),
		ActionMeta action => Util.GetFingerPrint(Type, action.ObjectId, action.ActionSeq),
		BookmarkMeta bookmark => Util.GetFingerPrint(Type, bookmark.Id),
		CalcTimeMeta calcTime => Util.GetFingerPrint(Type, calcTime.ObjectId),
		CollectorError error => Util.GetFingerPrint(Type, error.ErrorObjectName, error.ErrorTime),
		ExtensionMeta extension => Util.GetFingerPrint(Type, extension.Name, extension.Version),
		FieldMeta @field => Util.GetFingerPrint(Type, @field.Name),
		FunctionMeta function => Util.GetFingerPrint(Type, function.Name, function.Id),
		LineageMeta lineage => Util.GetFingerPrint(Type, lineage.Sequence),
		MasterDimensionMeta masterDimension => Util.GetFingerPrint(Type, masterDimension.LibraryId),
		MasterMeasureMeta masterMeasure => Util.GetFingerPrint(Type, masterMeasure.LibraryId),
		MemoryMeta => Util.GetFingerPrint(Type),
		ScriptMeta => Util.GetFingerPrint(Type),
		SheetExpressionMeta sheetExpression => Util.GetFingerPrint(Type, sheetExpression.SheetId, sheetExpression.FullPropertyPath),
		SheetMeta sheet => Util.GetFingerPrint(Type, sheet.Id),
		SheetObjectMeta sheetObject => Util.GetFingerPrint(Type, sheetObject.SheetId, sheetObject.ObjectId),
		StateMeta state => Util.GetFingerPrint(Type, state.Name),
		TableMeta table => Util.GetFingerPrint(Type, table.Name),
		TableFieldMeta tableField => Util.GetFingerPrint(Type, tableField.TableName, tableField.FieldName),
		VariableMeta variable => Util.GetFingerPrint(Type, variable.Name),
		VizObjectMeta vizObject => Util.GetFingerPrint(Type, vizObject.Id),
		ExpressionMetaBase expression => Util.GetFingerPrint(Type, expression.ObjectId, expression.FullPropertyPath),
		DimensionMetaBase dimension => Util.GetFingerPrint(Type, dimension.ObjectId, dimension.FullPropertyPath),
		_ => throw new NotImplementedException(GetType().Name)
	};

	/// <summary>
	/// Set by the concrete meta types; GetMetaLocation and GetMetaHierarchy read it from parents
	/// and self.
	/// </summary>
	[Display(AutoGenerateField = false)]
	public virtual string MetaName { get; set; }

	/// <summary>
	/// Display label keyed on MetaId.Type; unmapped types fall back to the raw type name, and a
	/// null MetaId yields null.
	/// </summary>
	public string CommonTypeName
	{
		get
		{
			// Matching uses nameof, so renaming a meta class keeps these labels in step with the
			// type names.
			return MetaId?.Type switch
			{
				nameof(ActionMeta) => "Action",
				nameof(BookmarkMeta) => "Bookmark",
				nameof(FieldMeta) => "Field",
				nameof(FunctionMeta) => "Function",
				nameof(MasterDimensionMeta) => "Master Dimension",
				nameof(MasterMeasureMeta) => "Master Measure",
				nameof(SheetMeta) => "Sheet",
				nameof(SheetExpressionMeta) => "Sheet Expression",
				nameof(TableMeta) => "Table",
				nameof(TableFieldMeta) => "Table Field",
				nameof(VariableMeta) => "Variable",
				nameof(VizObjectMeta) => "Viz",
				nameof(VizObjectDimensionMeta) => "Viz Dimension",
				nameof(VizObjectExpressionMeta) => "Viz Expression",
				_ => MetaId?.Type
			};
		}
	}

	public virtual string CommonName { get; set; } = "";

	/// <summary>
	/// Analysis flags raised for this meta entry
	/// </summary>
	[JsonIgnore]
	[IgnoreDataMember]
	[Display(AutoGenerateField = false)]
	public IList<AnalysisFlag> Flags { get; set; } = [];

	/// <summary>
	/// Read and written only through Volatile and Interlocked, so concurrent collectors can count
	/// references without a lock.
	/// </summary>
	private int _useCount;

	/// <summary>
	/// Number of references to this meta entry
	/// </summary>
	public int UseCount
	{
		get => Volatile.Read(ref _useCount);
		// A plain set overwrites any concurrent increments; use IncrementUseCount when several
		// threads add to the count.
		set => Volatile.Write(ref _useCount, value);
	}

	/// <summary>
	/// Increment the use count atomically
	/// </summary>
	public void IncrementUseCount(int value = 1)
	{
		// Atomic add; a negative value lowers the count.
		Interlocked.Add(ref _useCount, value);
	}

	/// <summary>
	/// Item visibility
	/// </summary>
	public virtual MetaItemVisibility ItemVisibility { get; set; }

	/// <summary>
	/// MetaLocation - location (tables involved in for fields, sheet for object etc.)
	/// </summary>
	[JsonIgnore]
	[IgnoreDataMember]
	public string MetaLocation => GetMetaLocation();

	/// <summary>
	/// Picks the most meaningful parent per type; anything without a specific rule, or whose rule
	/// finds nothing, uses the first parent's name.
	/// </summary>
	private string GetMetaLocation()
	{
		// Fields list every table parent, e.g. "Tables: Orders, Customers"; with no table parents
		// the result is just "Tables: ", which is not empty and so bypasses the fallback.
		var metaLocation = this switch
		{
			FieldMeta =>
				("Tables: " +
							  string.Join(", ",
								  MetaId
									  .ParentMetaIds // for fields, all tables where this field is included
									  .Where(x => x.Type == nameof(TableMeta))
									  .Select(x => x.MetaEntity.MetaName)
								  .ToList())),
			MasterDimensionMeta or MasterMeasureMeta => "Master Library",
			VizObjectDimensionMeta objecDim =>
				objecDim.ObjectId == "<Selection Bar>"
					? "Selection Bar"
					: (MetaId
					.ParentMetaIds
					.Where(x => x.Type == nameof(VizObjectMeta))
					.Select(x => x.MetaEntity.MetaName)
					.FirstOrDefault()),
			VizObjectExpressionMeta =>
				MetaId
					.ParentMetaIds
					.Where(x => x.Type == nameof(VizObjectMeta))
					 .Select(x => x.MetaEntity.MetaName)
					 .FirstOrDefault(),
			SheetExpressionMeta =>
				MetaId
					.ParentMetaIds
					.Where(x => x.Type == nameof(SheetMeta))
					 .Select(x => x.MetaEntity.MetaName)
					 .FirstOrDefault(),
			_ => ""
		};

		// Null or empty from the type rules falls back to the first parent, or "" when there are
		// no parents.
		if (string.IsNullOrEmpty(metaLocation))
		{
			// ParentMetaIds is a ConcurrentBag, so "first" follows the bag's enumeration order,
			// not the order parents were added.
			metaLocation = MetaId.ParentMetaIds.FirstOrDefault()?.MetaEntity.MetaName ?? "";
		}

		return metaLocation;
	}

	/// <summary>
	/// Get all direct parent comma separated
	/// </summary>
	/// <returns></returns>
	public string GetMetaHierarchy()
	{
		// Built with Insert(0), so the ancestor chain of each direct parent ends up above it, root
		// first.
		var parents = new List<string>();

		// gather all direct parents of the meta
		foreach (var firstLevelParent in MetaId.ParentMetaIds)
		{
			// add the current as first
			parents.Insert(0, firstLevelParent.MetaEntity.MetaName);

			// build a parent list recursive
			var directParentLevel = firstLevelParent;

			// Only the first parent is followed at each level; the walk stops when it reaches an
			// entry it has already visited.
			var visited = new HashSet<MetaId>(ReferenceEqualityComparer.Instance) { MetaId, directParentLevel };
			while (directParentLevel.ParentMetaIds.Count() > 0)
			{
				directParentLevel = directParentLevel.ParentMetaIds.ElementAt(0);
				if (!visited.Add(directParentLevel))
				{
					break;
				}
				parents.Insert(0, directParentLevel.MetaEntity.MetaName);
			}
		}

		//add self
		parents.Add(MetaName);

		// Newline-separated, with self always last, e.g. "App\nSheet\nObject\nSelf".
		return string.Join("\n", parents);
	}

	/// <summary>
	/// Runtime class name, so each subclass's fingerprint is seeded with its own type and equal
	/// keys of different kinds give different inputs.
	/// </summary>
	private string Type => GetType().Name;

	/// <summary>
	/// Runs before any derived constructor body, so MetaIdGenerator.Get sees an object whose
	/// derived fields are not yet set.
	/// </summary>
	public MetaBase()
	{
		MetaId = MetaIdGenerator.Get(this);
	}
}
