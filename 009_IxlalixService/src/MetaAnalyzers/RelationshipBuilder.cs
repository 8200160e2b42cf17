/*
 * Links the collected meta objects of a MetaModel into a parent/child graph by running a fixed
 * sequence of private builders. Each builder groups one kind of object by a shared key and
 * attaches matching children to the parent's ChildMetaIds, and the parent to each child's
 * ParentMetaIds. Most builders do this through AddBidirectionalRelationships, but the two
 * master-item builders write only to the master's own lists. Order matters, because the master
 * builders copy parents that an earlier builder has already set. Any exception stops the remaining
 * builders and is recorded in the model's collector errors instead of being thrown.
 */
using Ixlalix.Service.MetaAnalyzers;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers;

public static class RelationshipBuilder
{
    /// <summary>
    /// Cancellation is checked before each builder. The resulting OperationCanceledException is
    /// caught like any other failure, so a cancelled run returns normally with an error entry and
    /// keeps whatever links the earlier builders already made.
    /// </summary>
    public static void SetRelationships(MetaModel model, CancellationToken ct)
    {
        try
        {
            // VizObjectToChildrenRelationship must stay ahead of the two master builders. They
            // copy an expression's or dimension's ParentMetaIds, which it fills with the owning
            // viz object; if it ran later, masters would inherit no parents.
            List<IRelationshipBuilder> builders = [
                new SheetToVizObjectRelationship(),
                new VizObjectToCalcTimeRelationship(),
                new VizObjectToChildrenRelationship(),
                new TableToFieldsRelationship(),
                new FieldToTableFieldsRelationship(),
                new MasterMeasureToExpressionsRelationship(),
                new MasterDimensionToVizDimensionsRelationship(),
                new SheetToExpressionsRelationship(),
                new MiscExpressionParentRelationship(),
            ];

            foreach (IRelationshipBuilder builder in builders)
            {
                ct.ThrowIfCancellationRequested();
                builder.BuildRelationships(model);
            }
        }
        catch (Exception ex)
        {
            // Links added before the failure are not rolled back, so the model can be left partly
            // linked.
            model.CollectorErrors.Add(
                ErrorCollector.CollectError($"{nameof(RelationshipBuilder)}.{nameof(SetRelationships)}", ex.Message, ex));
        }
    }

    /// <summary>
    /// Each implementation reads the model's collections and mutates MetaId link lists in place
    /// rather than returning anything.
    /// </summary>
    private interface IRelationshipBuilder
    {
        void BuildRelationships(MetaModel model);
    }

    /// <summary>
    /// Sheet <-> VizObject (1:N).
    /// Parent: SheetMeta  Child: VizObjectMeta
    /// </summary>
    private sealed class SheetToVizObjectRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            // A lookup returns an empty sequence for a missing key, so a sheet without viz objects
            // simply gets no links instead of an error.
            ILookup<string, MetaId> visualizationsBySheetId = model.VizObjects
                .ToLookup(v => v.SheetId, v => v.MetaId);

            foreach (var sheet in model.Sheets)
            {
                var visualizationMetaIds = visualizationsBySheetId[sheet.Id];
                AddBidirectionalRelationships(sheet.MetaId, visualizationMetaIds);
            }
        }
    }

    /// <summary>
    /// VizObject -> CalcTime (1:N).
    /// Parent: VizObjectMeta  Child: CalcTimeMeta
    /// </summary>
    private sealed class VizObjectToCalcTimeRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            ILookup<string, MetaId> calcTimeMetaIdsByObjectId = model.CalcTimes
                .ToLookup(x => x.ObjectId, x => x.MetaId);

            foreach (VizObjectMeta vo in model.VizObjects)
            {
                IEnumerable<MetaId> calcTimeMetaIds = calcTimeMetaIdsByObjectId[vo.Id];
                AddBidirectionalRelationships(vo.MetaId, calcTimeMetaIds);
            }
        }
    }

    /// <summary>
    /// VizObject children: Dimensions + Expressions + Actions -> VizObject (1:N).
    /// Parent: VizObjectMeta  Children: VizObjectDimensionMeta + VizObjectExpressionMeta + ActionMeta
    /// </summary>
    private sealed class VizObjectToChildrenRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            (ILookup<string, MetaId> dimensionsByObjectId, ILookup<string, MetaId> expressionsByObjectId, ILookup<string, MetaId> actionsByObjectId)
                = (
                    model.VizObjectDimensions.ToLookup(x => x.ObjectId, x => x.MetaId),
                    model.VizObjectExpressions.ToLookup(x => x.ObjectId, x => x.MetaId),
                    model.Actions.ToLookup(x => x.ObjectId, x => x.MetaId)
                );

            foreach (var vo in model.VizObjects)
            {
                // Children are ordered as dimensions, then expressions, then actions. The sequence
                // is lazy and is evaluated once, when AddBidirectionalRelationships copies it into
                // a list.
                IEnumerable<MetaId> voChildrenMetaIds = new[] {
                    dimensionsByObjectId[vo.Id],
                    expressionsByObjectId[vo.Id],
                    actionsByObjectId[vo.Id],
                    }
                    .SelectMany(static children => children.Where(static id => id != null));

                AddBidirectionalRelationships(vo.MetaId, voChildrenMetaIds);
            }
        }
    }

    /// <summary>
    /// Table -> Field (N:N).
    /// Matches via TableField.TableName and TableField.FieldName.
    /// Parent: TableMeta  Child: FieldMeta
    /// </summary>
    private sealed class TableToFieldsRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            ILookup<string, MetaId> fieldsByName = model.Fields
                .ToLookup(f => f.Name, f => f.MetaId);

            // TableFieldMeta links TableName -> FieldName
            ILookup<string, TableFieldMeta> tableFieldsByTableName = model.TableFields
                .ToLookup(tf => tf.TableName);

            foreach (var table in model.Tables)
            {
                var tableFields = tableFieldsByTableName[table.Name];

                // A table gets two kinds of children: every FieldMeta whose Name equals one of its
                // table fields' FieldName, plus those TableFieldMeta entries themselves. Example:
                // table Orders with table fields OrderId and CustomerId yields Field(OrderId) and
                // Field(CustomerId), then the two TableFieldMeta ids; a name shared by two
                // FieldMeta adds both.
                IEnumerable<MetaId> fieldMetaIds =
                    tableFields.SelectMany(tf => fieldsByName[tf.FieldName])
                    .Concat(tableFields.Select(tf => tf.MetaId)); // Table.Fields additionally can link to TableFieldMeta

                AddBidirectionalRelationships(table.MetaId, fieldMetaIds);
            }
        }
    }

    /// <summary>
    /// Field -> TableField (1:N).
    /// FieldMeta exists outside tables; TableFieldMeta objects reference field names.
    /// Parent: FieldMeta  Child: TableFieldMeta
    /// </summary>
    private sealed class FieldToTableFieldsRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            // Together with the table builder, each TableFieldMeta ends up with two kinds of
            // parent: its table and every field of the same name. A field named CustomerId that
            // appears in three tables gets three TableFieldMeta children.
            ILookup<string, MetaId> tableFieldMetaIdsByFieldName = model.TableFields
                .ToLookup(tf => tf.FieldName, tf => tf.MetaId);

            foreach (var field in model.Fields)
            {
                var tableFieldMetaIds = tableFieldMetaIdsByFieldName[field.Name];
                AddBidirectionalRelationships(field.MetaId, tableFieldMetaIds);
            }
        }
    }

    /// <summary>
    /// MasterMeasure <-> VizObjectExpression (1:N, where the LibraryId refers to MasterMeasureMeta).
    /// Parent: MasterMeasureMeta  Child: VizObjectExpressionMeta
    /// </summary>
    private sealed class MasterMeasureToExpressionsRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            ILookup<string, MasterMeasureMeta> masterMeasures = model.MasterMeasures.ToLookup(m => m.LibraryId);

            // Expressions with a null or empty LibraryId are skipped, as are those whose LibraryId
            // matches no master measure. If several masters share a LibraryId, only the first in
            // collection order is linked.
            foreach (var expression in model.VizObjectExpressions.Where(e => !string.IsNullOrEmpty(e.LibraryId)))
            {
                var master = masterMeasures[expression.LibraryId].FirstOrDefault();

                if (master is not null)
                {
                    // Only the master's lists change: the expression gets no parent link back to
                    // the master. Instead the master inherits the expression's existing parents,
                    // such as the viz objects using it, as its own parents.
                    master.MetaId.ChildMetaIds.Add(expression.MetaId);
                    master.MetaId.ParentMetaIds.AddRange(expression.MetaId.ParentMetaIds);
                }
            }
        }
    }

    /// <summary>
    /// MasterDimension <-> VizObjectDimension (1:N, where the LibraryId refers to MasterDimensionMeta).
    /// Parent: MasterDimensionMeta  Child: VizObjectDimension
    /// </summary>
    private sealed class MasterDimensionToVizDimensionsRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            ILookup<string, MasterDimensionMeta> masterDimensions
                = model.MasterDimensions.ToLookup(x => x.LibraryId);

            // Same rules as for master measures: null, empty or unmatched LibraryId values are
            // skipped and the first master with the id wins. Only the master's lists are updated,
            // and the master inherits the dimension's viz object parents.
            foreach (var dimension in model.VizObjectDimensions.Where(d => !string.IsNullOrEmpty(d.LibraryId)))
            {
                var master = masterDimensions[dimension.LibraryId].FirstOrDefault();

                if (master is not null)
                {
                    master.MetaId.ChildMetaIds.Add(dimension.MetaId);
                    master.MetaId.ParentMetaIds.AddRange(dimension.MetaId.ParentMetaIds);
                }
            }
        }
    }

    /// <summary>
    /// Sheet -> SheetExpression (1:N).
    /// Parent: SheetMeta  Child: SheetExpressionMeta
    /// </summary>
    private sealed class SheetToExpressionsRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            ILookup<string, MetaId> sheetsById = model.Sheets
                .ToLookup(s => s.Id, s => s.MetaId);

            foreach (var expression in model.SheetExpressions)
            {
                // Expressions whose SheetId names no sheet are left unlinked, and duplicate sheet
                // ids resolve to the first sheet.
                var sheetMeta = sheetsById[expression.SheetId].FirstOrDefault();

                if (sheetMeta != null)
                {
                    AddBidirectionalRelationships(sheetMeta, [expression.MetaId]);
                }
            }
        }
    }

    /// <summary>
    /// MiscExpression -> Parent (either MasterDimensionMeta.Id or BookmarkMeta.Id).
    /// Many-to-one from expression toward the parent meta.
    /// Parent: MasterDimensionMeta|BookmarkMeta Child: MiscExpressionMeta
    /// </summary>
    private sealed class MiscExpressionParentRelationship : IRelationshipBuilder
    {
        public void BuildRelationships(MetaModel model)
        {
            // Master dimensions are keyed by LibraryId and bookmarks by Id in one lookup, and
            // entries with null or empty keys are dropped. Because master dimensions are
            // concatenated first, a key shared by a master dimension and a bookmark resolves to
            // the master dimension.
            var parentMetaByLibraryId = model.MasterDimensions
                .Select(md => new { LibraryId = md.LibraryId, md.MetaId })
                .Concat(model.Bookmarks.Select(b => new
                {
                    LibraryId = b.Id,
                    b.MetaId
                }))
                .Where(item => !string.IsNullOrEmpty(item.LibraryId))
                .ToLookup(item => item.LibraryId!, item => item.MetaId);

            foreach (var miscExpression in model.MiscExpressions)
            {
                // The expression's ObjectId is the key, so an ObjectId matching neither kind
                // leaves the expression without a parent.
                var parentMeta = parentMetaByLibraryId[miscExpression.ObjectId].FirstOrDefault();

                if (parentMeta is not null)
                {
                    AddBidirectionalRelationships(parentMeta, [miscExpression.MetaId]);
                }
            }
        }
    }

    /// <summary>
    /// Nulls are removed and the sequence is materialized once, so lazy inputs are not enumerated
    /// again. An empty result returns without touching the parent. Otherwise all children are
    /// appended to the parent's ChildMetaIds and the parent is added to each child's ParentMetaIds.
    /// </summary>
    private static void AddBidirectionalRelationships(MetaId meta, IEnumerable<MetaId> children)
    {
        var childList = children.Where(child => child != null).ToList();

        if (!childList.Any())
        {
            return;
        }

        meta.ChildMetaIds.AddRange(childList);

        foreach (MetaId child in childList)
        {
            child.ParentMetaIds.Add(meta);
        }
    }
}
