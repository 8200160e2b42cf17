/*
 * Projects a collector run for display: request details, the run's timeline, collection and
 * analysis phases, and status flags. Size and count properties read through KpiView, which starts
 * as a new instance so those getters work on a fresh object. CollectorAppMetaView holds a separate
 * set of app metrics that is assigned on its own. The step lists record each stage with its start
 * time, end time and item count.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using static Ixlalix.Shared.Model.Meta.Collector;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// Collector run projection: scalars from request status, <see cref="KpiView"/>,
    /// and <see cref="CollectorAppMetaView"/>; calc-time/scope options and step collections.
    /// </summary>
    public class CollectorViewModel
    {
        [Display(GroupName = "Detail")]
        public string Id { get; set; }

        [Display(GroupName = "Detail")]
        public string UserName { get; set; }

        [Display(GroupName = "Detail")]
        public string RequestSource { get; set; }

        //A Requested, InProgress, Failed or completed
        [Display(GroupName = "Detail")]
        public string Status { get; set; }

        //User entered description
        [Display(GroupName = "Detail")]
        public string Description { get; set; }

        [Display(GroupName = "Detail")]
        public bool CollectCalcTime { get; set; }

        [Display(GroupName = "Detail")]
        public string CollectCalcTimeSheetsString { get; set; }

        [Display(GroupName = "Detail")]
        public bool IncludeDisabledProperties { get; set; }

        [Display(GroupName = "Detail")]
        public string Bookmark { get; set; }

        [Display(GroupName = "Detail")]
        public bool ApplySheetActions { get; set; }

        [Display(GroupName = "Detail")]
        public string AppId { get; set; }

        [Display(GroupName = "Detail")]
        public string AppName { get; set; }
        
        [Display(GroupName = "Detail")]
        [DisplayFormatExt(Code = true)]
        public string CurrentSelections { get; set; }
        
        [Display(GroupName = "Detail")]
        public string CollectionServer { get; set; }

        [Display(GroupName = "Detail")]
        public string SpaceOrStream { get; set; }

        [Display(GroupName = "Detail")]
        [DisplayFormatExt(Code = true)]
        public string HubUrl { get; set; }

        [Display(GroupName = "Detail")]
        public string QlikEngineVersion { get; set; }

        /// <summary>
        /// Has no Display attribute, so it sits outside the Detail group, unlike the fields around
        /// it.
        /// </summary>
        public QlikPlatform QlikPlatform { get; set; }

        [Display(GroupName = "Detail")]
        public string ConnectionUserId { get; set; }

        [Display(GroupName = "Detail")]
        public bool CollectorIsLicensed { get; set; }

        // Timeline

        public DateTime CreatedDateTime { get; set; }

        public DateTime LastStartDateTime { get; set; }

        // Collected App Meta Data

        [Display(GroupName = "Detail")]
        public string CollectorVersion { get; set; }

        [Display(GroupName = "Detail")]
        public DateTime CollectionStart { get; set; }

        [Display(GroupName = "Detail")]
        public DateTime CollectionEnd { get; set; }

        [Display(GroupName = "Detail")]
        public CollectionScope CollectionScope { get; set; }

        [Display(GroupName = "Detail")]
        public int CollectorTaskLimit { get; set; }

        [Display(GroupName = "Detail")]
        public string ErrorMessage { get; set; }


        public int UnProcessedPersonalSheets { get; set; }

        //CalcTime run
        public DateTime CalcTimeStart { get; set; }

        public DateTime CalcTimeEnd { get; set; }

        [Display(GroupName = "Detail")]
        public string AnalysisVersion { get; set; }

        [Display(GroupName = "Detail")]
        public DateTime AnalysisStart { get; set; }

        [Display(GroupName = "Detail")]
        public DateTime AnalysisEnd { get; set; }

        //Completed at DateTime UTC
        public DateTime CompletedDateTime { get; set; }

        /// <summary>
        /// Stored as a fraction, so 0.42 renders as 42% under P0, and a value of 42 would show as
        /// 4,200%.
        /// </summary>
        [DisplayFormat(DataFormatString = "P0")]  // Display as percentage.
        public decimal Progress { get; set; }

        public bool ModelIsLoaded { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        public CollectorAppMetaView CollectorAppMeta { get; set; }

        [Display(GroupName = "Detail")]
        public int FlagCount { get; set; }

        /// <summary>
        /// The analysis-flag kinds present on this run's meta with their counts.
        /// </summary>
        public System.Collections.Generic.List<Model.Meta.Collector.FlagTypeCount> FlagTypeCounts { get; set; }

        /// <summary>
        /// Shown with group separators and no decimals under N0, for example 1234567 as 1,234,567.
        /// </summary>
        [Display(GroupName = "Detail")]
        [DisplayFormat(DataFormatString = "N0")]
        public long CollectionSize { get; set; }

        /// <summary>
        /// These properties store nothing: each read goes to the current KpiView instance.
        /// StaticByteSize maps to its DataModelSize.
        /// </summary>
        public long StaticByteSize => KpiView.DataModelSize;
        public long ReloadPeakMemoryBytes => KpiView.ReloadPeakMemoryBytes;

        public int TableCount => KpiView.TableCount;

        public long RowCount => KpiView.RowCount;

        public int FieldCount => KpiView.FieldCount;

        public long TotalCalcTime => KpiView.TotalCalcTime;

        /// <summary>
        /// Sums the published and unpublished counts on every read, so 5 published and 3
        /// unpublished give 8.
        /// </summary>
        public int SheetCount => KpiView.PublishedSheetCount + KpiView.UnPublishedSheetCount;

        public int VizCount => KpiView.PublishedVizCount + KpiView.UnPublishedVizCount;

        public bool AppIsPublished => KpiView.Published;

        /// <summary>
        /// Initialized so that the forwarding getters above do not dereference null on a new
        /// instance. If it is set to null, those getters throw.
        /// </summary>
        public KpiViewModel KpiView { get; set; } = new();

        // Collector and Analysis lifecycle status indicators
        public bool IsCollecting { get; set; }
        /// <summary>
        /// Each lifecycle flag is set independently, and nothing here keeps them mutually
        /// exclusive.
        /// </summary>
        public bool IsInProcess { get; set; }
        public bool IsLoaded { get; set; }
        public bool IsCompleted { get; set; }
        public bool IsError { get; set; }
        public bool IsReady { get; set; }

        public DateTime LastAnalysisReference { get; set; }

        [Display(GroupName = "Detail")]
        public bool IsImported { get; set; }

        /// <summary>
        /// Both step lists have no initializer, so they are null until assigned, unlike KpiView.
        /// </summary>
        public List<CollectorStepViewModel> CollectorSteps { get; set; }

        public List<CollectorStepViewModel> AnalyzerSteps { get; set; }
    }

    /// <summary>
    /// A plain snapshot of app metrics. CollectorViewModel's size and count getters read KpiView,
    /// not this, so updating this does not change them.
    /// </summary>
    public class CollectorAppMetaView
    {
        public long StaticByteSize { get; set; }
        public long ReloadPeakMemoryBytes { get; set; }
        public int TableCount { get; set; }
        public long RowCount { get; set; }
        public int FieldCount { get; set; }
        public int CalcTime { get; set; }
        public int PublishedSheetCount { get; set; }
        public int UnPublishedSheetCount { get; set; }
        public int PublishedVizCount { get; set; }
        public int UnPublishedVizCount { get; set; }
        public bool Published { get; set; }
    }

    public class CollectorStepViewModel
    {
        public string StepName { get; set; } = "";

        /// <summary>
        /// Both times default to DateTime.MinValue, so Duration is zero until they are set. If only
        /// StartTime is set, EndTime minus StartTime is a large negative span.
        /// </summary>
        public DateTime StartTime { get; set; } = DateTime.MinValue;
        public DateTime EndTime { get; set; } = DateTime.MinValue;
        public TimeSpan Duration => EndTime - StartTime;

        public int TotalItems { get; set; }
    }
}
