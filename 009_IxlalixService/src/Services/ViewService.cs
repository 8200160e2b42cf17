/*
 * Turns a collected app meta model into flat view-model sequences for display and export, and
 * packs the export views into a zip of CSV files plus a generated documentation readme. GetView is
 * the central dispatcher: each ViewType maps to a projection of the model, and the zip builder
 * calls it once per CSV file. ExportViews gets the model from the collector list, builds the zip
 * in the system temp folder and reports the outcome as a CommandResponse instead of throwing.
 * GetFlagDetails and the link-table builder follow MetaId references to relate one meta item to
 * others. Apart from its injected services, the class holds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using CsvHelper;
using Microsoft.Extensions.Logging;
using Ixlalix.Service.DocGenerator;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.Model;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared;
using Ixlalix.Shared.CodeMeta;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Scriban;
using Scriban.Runtime;

namespace Ixlalix.Service.Services
{
    public class ViewService : IViewService
    {
        private readonly ILogger<ViewService>    _logger;
        /// <summary>
        /// Looked up by collector id in ExportViews to find the meta model to export.
        /// </summary>
        private readonly ICollectorList          _collectorList;
        /// <summary>
        /// Supplies the flag level lookup for analysis-flag views, read afresh on each such GetView
        /// call.
        /// </summary>
        private readonly IIxlalixConfigurationService _ixlalixConfigurationService;

        public ViewService(ILogger<ViewService> logger, ICollectorList collectorList, IIxlalixConfigurationService ixlalixConfigurationService)
        {
            _logger = logger;
            _collectorList           = collectorList;
            _ixlalixConfigurationService = ixlalixConfigurationService;
        }

        private static readonly string[] Sources = ["Load", "SetExpression", "ValueList", "ValueLoop"];

        /// <summary>
        /// Returns null for a null model or a ViewType with no case. Most branches are deferred
        /// LINQ queries, so the model is read only when the caller enumerates the result. Union
        /// drops views that compare equal across its source lists. MasterMeasures, MasterDimensions
        /// and SheetObjects return the model's own collections without a view mapping. Single
        /// objects such as AppInfo are wrapped in a one-element array. Fields, Functions and Tables
        /// exports are sorted by name, and TableFields by table, then field.
        /// </summary>
        public IEnumerable<object>? GetView(MetaModel? model, ViewType viewtype) =>
            model is null ? null : viewtype switch
            {
                ViewType.Actions                     => model.Actions.Select(x => x.ToView()),
                ViewType.AppInfo                     => [model.AppInfo.ToView()],
                ViewType.Bookmarks                   => model.Bookmarks.Select(x => x.ToView()),
                ViewType.CalcTimes                   => model.CalcTimes.Select(x => x.ToView()),
                ViewType.Dimensions                  => model.MasterDimensions.Select(x => x.ToView()).Union(model.VizObjectDimensions.Select(x => x.ToView())),
                ViewType.Expressions                 => model.MasterMeasures.Select(x => x.ToView()).Union(model.VizObjectExpressions.Select(x => x.ToView())).Union(model.SheetExpressions.Select(x => x.ToView())).Union(model.MiscExpressions.Select(x => x.ToView())),
                ViewType.CollectorErrors             => model.CollectorErrors.Select(x => x.ToView()),
                ViewType.AnalysisFlags               => GetAnalysisFlagsForView(model, _ixlalixConfigurationService.GetFlagLevelLookup()),
                ViewType.Extensions                  => model.Extensions.Select(x => x.ToView()),
                ViewType.Fields                      => model.Fields.Select(x => x.ToView()),
                ViewType.Functions                   => model.Functions.Select(x => x.ToView()),
                ViewType.Lineage                     => [model.Lineage.ToView()],
                ViewType.MasterMeasures              => model.MasterMeasures,
                ViewType.MasterDimensions            => model.MasterDimensions,
                ViewType.Memory                      => [model.Memory.ToView()],
                ViewType.SyntheticFieldDetails       => model.TableFields.Where(x => x.KeyType != Qlik.Engine.KeyType.NOT_KEY)
                                                            .Select(x => x.ToView()),
                ViewType.OverviewUsage               => [model.KpiView],
                ViewType.RibbonSummary               => GetRibonBucketCounts(model),
                ViewType.Tables                      => model.Tables.Select(x => x.ToView()),
                ViewType.TableFields                 => model.TableFields.Select(x => x.ToView()),
                ViewType.Script                      => [model.Script.ToView()],
                ViewType.Sheets                      => model.Sheets.Select(x => x.ToView(model.CollectorVersion)),
                ViewType.ScriptLog                   => [model.ScriptLogContent.ToView()],
                ViewType.SheetExpression             => model.SheetExpressions.Select(x => x.ToView()),
                ViewType.SheetObjects                => model.SheetObjects,
                ViewType.SynKeyDetails               => GetSynKeyFields(model),
                ViewType.Variables                   => model.Variables.Select(x => x.ToView()),
                ViewType.Vizobjects                  => GetVisualizations(model.VizObjects),
                ViewType.VizobjectsDeep              => model.VizObjects.Select(x => x.ToViewDeep()),
                ViewType.AppInfo_Export              => [model.AppInfo.ToExportView()],
                ViewType.Bookmarks_Export            => model.Bookmarks.Select(x => x.ToExportView()),
                ViewType.CalcTimes_Export            => model.CalcTimes.Select(x => x.ToExportView()),
                ViewType.Dimensions_Export           => model.MasterDimensions.Select(x => x.ToExportView()).Union(model.VizObjectDimensions.Select(x => x.ToExportView())),
                ViewType.Expressions_Export          => model.AllExpressions.Select(x => x.ToExportView()),
                ViewType.CollectorErrors_Export      => model.CollectorErrors.Select(x => x.ToExportView()),
                ViewType.Fields_Export               => model.Fields.Select(x => x.ToExportView()).OrderBy(x => x.Name),
                ViewType.Functions_Export            => model.Functions.Select(x => x.ToExportView()).OrderBy(x => x.Name),
                ViewType.AnalysisFlags_Export        => GetAnalysisFlagsForExport(model, _ixlalixConfigurationService.GetFlagLevelLookup()),
                ViewType.Lineage_Export              => model.Lineage.LineageMetas.Select(x => x.ToExportView()),
                ViewType.LinkTable_Export            => GetLinkTableForExport(model),
                ViewType.Script_Export               => model.Script.ToExportView(),
                ViewType.Sheets_Export               => model.Sheets.Select(x => x.ToExportView()),
                ViewType.SheetObjects_Export         => model.SheetObjects.Select(x => x.ToExportView()),
                ViewType.Tables_Export               => model.Tables.Select(x => x.ToExportView()).OrderBy(x => x.Name),
                ViewType.TableFields_Export          => model.TableFields.Select(x => x.ToExportView()).OrderBy(x => x.TableName).ThenBy(x => x.FieldName),
                ViewType.Variables_Export            => model.Variables.Select(x => x.ToExportView()),
                ViewType.Vizobjects_Export           => model.VizObjects.Select(x => x.ToExportView()),
                _                                    => null
            };

        /// <summary>
        /// Catches every exception, so the caller always gets a CommandResponse: NoNewData with the
        /// id when no model is found, FilesCreated with the zip path on success, and FilesFailed
        /// with the exception type and message otherwise, e.g. "IOException: ...".
        /// </summary>
        public CommandResponse ExportViews(String collectorId)
        {
            try
            {
                // Find Qlik Collector from List
                var model = this.GetMetaModelFromCollectorId(collectorId);

                if (model == null)
                {
                    return new CommandResponse(CommandStatus.NoNewData, collectorId);
                }

                // The same collector id always gives the same path in the temp folder, so a repeat
                // export replaces the earlier zip.
                string filePath = Path.GetTempPath() + "IXLALIX_Export_AppId_" + collectorId + ".zip";

                this.CreateZipOfCsvFilesThatContainIxlalixViewData(model, filePath, collectorId);

                return new CommandResponse(CommandStatus.FilesCreated, filePath);
            }
            catch (Exception e)
            {
                return new CommandResponse(CommandStatus.FilesFailed, e.GetType().Name+": " + e.Message);
            }
        }

        /// <summary>
        /// Writes one CSV per export view through the local CreateViewFile and adds each as an
        /// entry at the archive root, in the order listed below, then adds the readme. Every
        /// ViewType listed here has a non-null case in GetView, so WriteRecords always gets a
        /// sequence.
        /// </summary>
        internal void CreateZipOfCsvFilesThatContainIxlalixViewData(MetaModel model, string filePath, string collectorId)
        {
            // ZipArchiveMode.Create opens the file with FileMode.CreateNew, which throws if the
            // file already exists, so an earlier zip is removed first.
            if (File.Exists(filePath))
                File.Delete(filePath);
            using var archive = ZipFile.Open(filePath, ZipArchiveMode.Create);

            CreateViewFile(ViewType.AppInfo_Export, "AppInfo");
            CreateViewFile(ViewType.Bookmarks_Export, "Bookmarks");
            CreateViewFile(ViewType.CalcTimes_Export, "CalcTimes");
            CreateViewFile(ViewType.Dimensions_Export, "Dimensions");
            CreateViewFile(ViewType.Expressions_Export, "Expressions");
            CreateViewFile(ViewType.CollectorErrors_Export, "CollectorErrors");
            CreateViewFile(ViewType.Fields_Export, "Fields");
            CreateViewFile(ViewType.AnalysisFlags_Export, "Analysis");
            CreateViewFile(ViewType.Functions_Export, "Functions");
            CreateViewFile(ViewType.Lineage_Export, "Lineage");
            CreateViewFile(ViewType.LinkTable_Export, "PowerBIKeyTable");
            CreateViewFile(ViewType.Script_Export, "Script");
            CreateViewFile(ViewType.Tables_Export, "Tables");
            CreateViewFile(ViewType.TableFields_Export, "TableFields");
            CreateViewFile(ViewType.Sheets_Export, "Sheets");
            CreateViewFile(ViewType.SheetObjects_Export, "SheetObjects");
            CreateViewFile(ViewType.Variables_Export, "Variables");
            CreateViewFile(ViewType.Vizobjects_Export, "Vizobjects");

            // The readme goes last. A failure while building it is logged inside
            // AddIxlalixReadMeFile and does not stop the export, so the zip still holds all CSV
            // files.
            AddIxlalixReadMeFile(archive, "IXLALIX-Catalog_AppId_" + model.AppInfo.Title + "_" + collectorId);

            // Disposing writes the zip's central directory, so the file is complete before
            // ExportViews returns its path.
            archive.Dispose();

            // Local function that captures model, collectorId and archive. Each view is written to
            // a temp file, copied into the archive, then deleted, so only one temp CSV exists at a
            // time. Only the temp path gets '-' replacements; the entry keeps the raw name. For
            // example, a title "A:B" gives the entry "..._A:B_..." and the temp file
            // "..._A-B_...".
            void CreateViewFile(ViewType viewType, string csvFileNameWithoutSuffix)
            {
                // Characters not allowed in a file name (e.g. in the app title) are replaced with '-' in the temporary file name.
                var name     = $"IXLALIX_Export_AppId_{model.AppInfo.Title}_{collectorId}_{csvFileNameWithoutSuffix}.csv";
                var path     = Path.GetTempPath() + string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '-' : c));

                if (File.Exists(path))
                    File.Delete(path);

                // The CsvWriter is created with leaveOpen false, so disposing it also closes the
                // StreamWriter. The file must be closed before CreateEntryFromFile reads it.
                using (var ms = new StreamWriter(path))
                using (var cw = new CsvWriter(ms, CultureInfo.InvariantCulture, false))
                {
                    // InvariantCulture keeps numbers and dates in the same format on any host
                    // locale. The records are typed as object, so CsvHelper takes the columns from
                    // each record's runtime type.
                    cw.WriteRecords<object>(GetView(model, viewType));
                }

                archive.CreateEntryFromFile(path, name);

                // Deleted after the copy so the temp folder keeps no per-view CSVs.
                if (File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>
        /// Reads the XML documentation file and keeps only type entries under Ixlalix.Shared. Each
        /// type is grouped by the second-to-last segment of its name, with "View" and "Shared"
        /// removed. For example, T:Ixlalix.Shared.ViewModels.SheetViewModel goes to "Models.md".
        /// </summary>
        private void AddIxlalixReadMeFile(ZipArchive archive, string nameOfZippedFile)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Doc));

                serializer.UnknownElement += (sender, e) => { /* Do nothing. Just do not break because a HTML comment is misinterpreted by the parser. */ };
                serializer.UnknownAttribute += (sender, e) => { /* Do nothing. Just do not break because a HTML comment is misinterpreted by the parser. */ };

                var members = new List<ExportDocMember>();

                // The documentation file is read from the application base directory. If it is
                // missing, the reader throws, the outer catch logs the error and the readme is
                // skipped.
                using (StreamReader reader = new StreamReader(Path.Combine(AppContext.BaseDirectory, Constants.IxlalixDocumentationFileName))) 
                {
                    var dotNetDoc = (Doc)serializer.Deserialize(reader);

                    // The "T:" prefix in XML documentation ids marks type entries, so members such
                    // as methods and properties, and types outside Ixlalix.Shared, are left out.
                    foreach (Member metaMember in dotNetDoc.Members.Member.Where(x => x.Name.StartsWith("T:Ixlalix.Shared.")))
                    {
                        var splitMemberName = metaMember.Name.Split('.');
                        var FileName = splitMemberName.ElementAt(splitMemberName.Length - 2).Replace("View",string.Empty).Replace("Shared",string.Empty);

                        // Summary and Example stay null when the documentation entry has no such
                        // element.
                        var member = new ExportDocMember()
                        {
                            Name = splitMemberName.Last(),
                            Summary = metaMember.Summary?.ToString(),
                            Example = metaMember.Example?.Text,
                            OutputFile = FileName + ".md",
                        };

                        members.Add(member);
                    }

                    {
                        {
                            // For more details, see the following example:
                            // https://github.com/scriban/scriban/blob/master/doc/advanced.md#a-more-complete-example-of-a-shared-templatecontext-across-multiple-executions
                            var template = Template.Parse(GetViewDocumentationTemplateFromManifestResource());

                            // A fresh context is created on each call, so the globals pushed here
                            // do not carry over between exports.
                            var context  = new TemplateContext();

                            // Scriban's default renamer turns .NET member names into snake_case.
                            // Returning the name unchanged lets the template use names such as
                            // OutputFile exactly as declared.
                            context.MemberRenamer = member => member.Name;

                            context.TemplateLoader = new IncludeFromResourceLoader();

                            // Members are sorted by OutputFile, then Name, so the template sees
                            // all types of one output file together and in alphabetical order.
                            var dataForTemplate = new ScriptObject
                            {
                                ["members"] = members.OrderBy(x => x.OutputFile).ThenBy(x => x.Name),
                                ["version"] = ProductInfo.Version
                            };
                            // Pushing the object as a global makes members and version readable by
                            // name throughout the template.
                            context.PushGlobal(dataForTemplate);

                            {
                                // The readme sits in a folder named after the catalog, e.g.
                                // "IXLALIX-Catalog_AppId_Sales_42/" followed by the readme file
                                // name, apart from the CSVs at the archive root.
                                var entry        = archive.CreateEntry(nameOfZippedFile + "/" + Constants.IxlalixKpiCatalogReadMeFileName);
                                using var stream = entry.Open();
                                using var readme = new MemoryStream(Encoding.UTF8.GetBytes(template.Render(context)!));

                                readme.CopyTo(stream);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "IXLALIX Documentation could not be generated from dotNetDoc.xml. This can happen when the API has changed but the export/output has not yet been aligned with the API. Check for compile region reference names in dotNetDoc.xml.");
            }
        }

        /// <summary>
        /// Falls back to an empty string when the README.md resource cannot be read, so
        /// AddIxlalixReadMeFile still parses a template instead of failing at this step.
        /// </summary>
        private string GetViewDocumentationTemplateFromManifestResource()
        {
            try
            {
                return Util.GetEmbeddedResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "README.md");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "IXLALIX View Documentation could not be generated from 'README.md'. The view export will resume.");
                return string.Empty;
            }
        }

        /// <summary>
        /// The flag level lookup is passed to each flag's mapping. This method and the export
        /// variant below stay deferred until enumerated.
        /// </summary>
        private static IEnumerable<AnalysisFlagViewModel> GetAnalysisFlagsForView(MetaModel model, IReadOnlyDictionary<string, AnalysisFlagLevel> flagLevelLookup) => model.AnalysisFlags.Select(x => x.ToView(flagLevelLookup));

        private static IEnumerable<ExportAnalysisFlagViewModel> GetAnalysisFlagsForExport(MetaModel model, IReadOnlyDictionary<string, AnalysisFlagLevel> flagLevelLookup) => model.AnalysisFlags.Select(x => x.ToExportView(flagLevelLookup));

        /// <summary>
        /// Merges the per-item meta counts into one row per Bucket by summing both counts. For
        /// example, two entries in one bucket with filtered/total 3/5 and 2/4 give a single row of
        /// 5/9. Buckets keep the order of their first appearance, as GroupBy does.
        /// </summary>
        private static IEnumerable<MetaCountView> GetRibonBucketCounts(MetaModel model)
        {
            var res = model.GetMetaCounts()
                .Select(x => x.ToView())
                .GroupBy(view => view.Bucket)
                .Select(viewGroup => new MetaCountView
                {
                    Bucket = viewGroup.Key, 
                    FilteredCount = viewGroup.Sum(x => x.FilteredCount),
                    TotalCount = viewGroup.Sum(x => x.TotalCount)
                });

            return res;
        }

        /// <summary>
        /// Builds one row per synthetic table. The key name is the table's first field, or empty
        /// when that list is empty. The row lists the table's non-synthetic fields, plus every
        /// table in the model that holds a field with the key name. For example, fields [K, A, B]
        /// with only K synthetic give Fieldnames "A,B" and SourceTables naming each table that
        /// contains K.
        /// </summary>
        private static List<SynKeyFieldViewModel> GetSynKeyFields(MetaModel model)
        {
            List<SynKeyFieldViewModel> result = new List<SynKeyFieldViewModel>();

            var tablesWithSyntheticKeys = model.Tables.Where(x => x.IsSynthetic);
            foreach (var synTable in tablesWithSyntheticKeys)
            {
                var keyname = synTable.TableFields?.FirstOrDefault()?.FieldName ?? string.Empty;
                var fieldNames = string.Join(",", synTable.TableFields.Where(field => !field.IsSynthetic).Select(field => field.FieldName));
                var sourceTableNames = string.Join(",", model.TableFields.Where(tableField => tableField.FieldName == keyname).Select(tableField => tableField.TableName));

                result.Add(new SynKeyFieldViewModel { SynKeyName = keyname, Fieldnames = fieldNames, SourceTables = sourceTableNames });
            }

            return result;
        }

        /// <summary>
        /// Distinct uses the view model's own equality. Each remaining view then gets as children
        /// every object whose ParentObjectId equals its Id; objects with an empty parent id are
        /// never attached. Children also stay in the list as top-level items. Each view scans all
        /// of ado, so the cost grows with the square of the count.
        /// </summary>
        private static IEnumerable<VizObjectViewModel> GetVisualizations(IList<VizObjectMeta> ado)
        {
            // Remove duplicates
            var result = ado.Select(x => x.ToView()).Distinct().ToList();

            foreach (var view in result)
            {
                // Add children
                view.ChildVisualizations = ado.Where(v => !string.IsNullOrEmpty(v.ParentObjectId) && v.ParentObjectId == view.Id).Select(v => v.ToViewMini()).ToList();
            }

            return result;
        }

        public object? GetMeta(MetaModel model, Int32 id) => model.GetMeta(id);

        /// <summary>
        /// Returns the detail prebuilt by FlagDetailComposer when it has one for this flag.
        /// Otherwise it builds one property list per referenced meta item. An id that does not
        /// resolve to an AnalysisFlag is logged and yields an empty list instead of throwing.
        /// </summary>
        public IEnumerable<IEnumerable<MetaPropertyViewModel>> GetFlagDetails(MetaModel model, Int32 flagId)
        {
            List<List<MetaPropertyViewModel>> detail = FlagDetailComposer.GetDetailFor(flagId, model);
            if (detail != null) return detail;
            List<IEnumerable<MetaPropertyViewModel>> details = new List<IEnumerable<MetaPropertyViewModel>>();
            if (!(GetMeta(model, flagId) is AnalysisFlag analysisFlag))
            {
                _logger.LogError("No meta flag found for flag with id {FlagId}. Continuing without properties.", flagId);
                return details;
            }

            // A flag with a cohort walks every cohort member; a flag without one falls back to its
            // single RefMetaId. For example, an empty RefCohort gives one detail group and a
            // cohort of three gives three.
            List<MetaId> flagReferences = analysisFlag.RefCohort.Count <= 0 ? [analysisFlag.RefMetaId] : analysisFlag.RefCohort;

            foreach (var reference in flagReferences)
            {
                // Reference types with no case in the switch below map to null, which is still
                // passed to AsProperties.
                IMetaBaseViewModel? refView = MapMetaBaseToViewModel(reference.MetaEntity);
                details.Add(DetailComposer.AsProperties(refView, "FlagDetail")); // the group the view models give their flag-detail properties
            }
            return details;

            // Maps each listed meta type to its view model, the first matching case winning.
            // Sheets always use SheetType.Sheet, and any other type gives null.
            IMetaBaseViewModel? MapMetaBaseToViewModel(IMetaBase? m) =>
                m switch
                {
                    AppInfoMeta              appInfo              => appInfo.ToView(),
                    ActionMeta               action               => action.ToView(),
                    BookmarkMeta             bookmark             => bookmark.ToView(),
                    FieldMeta                field                => field.ToView(),
                    MasterDimensionMeta      masterDimension      => masterDimension.ToView(),
                    MasterMeasureMeta        masterMeasure        => masterMeasure.ToView(),
                    SheetMeta                sheet                => sheet.ToView(SheetType.Sheet),
                    TableMeta                tableTable           => tableTable.ToView(),
                    TableFieldMeta           tableField           => tableField.ToView(),
                    VariableMeta             variable             => variable.ToView(),
                    VizObjectMeta            viz                  => viz.ToView(),
                    VizObjectExpressionMeta  vizObjectExpression  => vizObjectExpression.ToView(),
                    VizObjectDimensionMeta   vizObjectDimension   => vizObjectDimension.ToView(),
                    _                        => null
                };
        }

        /// <summary>
        /// Null when the collector lookup returns null or the collector holds no model; ExportViews
        /// reports that as NoNewData.
        /// </summary>
        private MetaModel? GetMetaModelFromCollectorId(string collectorId) => _collectorList.Collector(collectorId)?.MetaModel;

        /// <summary>
        /// Flattens the MetaId tree into link rows lazily through yield, and only levels one and
        /// two produce rows. A child without children yields one row, and a child with children
        /// yields one row per grandchild. A top item with no children yields none. For example, top
        /// Sheet 5 with child Vizobject 7 (children Field 9 and Field 10) and child Bookmark 3
        /// gives the rows Sheet5/Viz7/Field9, Sheet5/Viz7/Field10 and Sheet5/Bookmark3. Deeper
        /// levels are not read.
        /// </summary>
        private IEnumerable<ExportLinkTableViewModel> GetLinkTableForExport(MetaModel model)
        {
            foreach (var top in model.MetaIds)
            {
                // Create a new LinkTableViewModel object and fill it with the MetaId properties
                // (Deduct from MetaId type what field to fill)
                var linkTable = new ExportLinkTableViewModel();
                FillLinkTable(linkTable, top);

                foreach (var childMetaId in top.ChildMetaIds)
                {
                    // Each child starts from a copy of the top row, so keys set by an earlier
                    // sibling do not carry over.
                    var childRow = linkTable.Copy();
                    FillLinkTable(childRow, childMetaId);

                    if (childMetaId.ChildMetaIds.Count > 0)
                    {
                        foreach (var childChildMetaId in childMetaId.ChildMetaIds)
                        {
                            // Each grandchild row is a fresh copy of the child row. Later fills
                            // then don't alter a row the caller already holds. Keys from the top
                            // and the child carry over into the copy.
                            var row = childRow.Copy();
                            FillLinkTable(row, childChildMetaId);
                            yield return row;
                        }
                        continue;
                    }
                    else
                    {
                        yield return childRow;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the one key column that matches the MetaId type string. The match is
        /// case-sensitive, and unknown types leave the row unchanged. Master and viz-object
        /// dimensions share Key_Dimension, and master measures and viz expressions share
        /// Key_Expression, so a later fill of the same kind overwrites the earlier key.
        /// </summary>
        private void FillLinkTable(ExportLinkTableViewModel linkTable, Ixlalix.Shared.Model.Base.MetaId childChildMetaId)
        {
            switch (childChildMetaId.Type)
            {
                case "Bookmark":
                    linkTable.Key_Bookmark = childChildMetaId.Id.ToString();
                    break;

                case "CalcTime":
                    linkTable.Key_Calctime = childChildMetaId.Id.ToString();
                    break;

                case "MasterDimension":
                case "VizObjectDimension":
                    linkTable.Key_Dimension = childChildMetaId.Id.ToString();
                    break;

                case "MasterMeasure":
                case "VizObjectExpression":
                    linkTable.Key_Expression = childChildMetaId.Id.ToString();
                    break;

                case "Field":
                    linkTable.Key_Field = childChildMetaId.Id.ToString();
                    break;

                case "Function":
                    linkTable.Key_Function = childChildMetaId.Id.ToString();
                    break;

                case "AnalysisFlag":
                    linkTable.Key_Flag = childChildMetaId.Id.ToString();
                    break;

                case "Table":
                    linkTable.Key_Table = childChildMetaId.Id.ToString();
                    break;

                case "TableField":
                    linkTable.Key_TableField = childChildMetaId.Id.ToString();
                    break;

                case "Sheet":
                    linkTable.Key_Sheet = childChildMetaId.Id.ToString();
                    break;

                case "Vizobject":
                    linkTable.Key_Vizobject = childChildMetaId.Id.ToString();
                    break;

                case "Variable":
                    linkTable.Key_Variable = childChildMetaId.Id.ToString();
                    break;
            }
        }
    }
}
