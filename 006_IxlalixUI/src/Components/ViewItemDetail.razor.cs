/*
 * Code-behind for a Blazor dialog that shows the properties of one or more meta items belonging to
 * a collector. On initialization it fetches each meta id's view from the analysis service in turn
 * and flattens it into a property list. It then loads the collector, which is needed to build
 * sheet links, and the raw metadata of the first id. Property values are rendered as HTML-encoded
 * markup. The dialog can open a nested instance of itself for other ids, held in a private array.
 */
using LazyCache;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Ixlalix.UI.Components
{
    public partial class ViewItemDetail
    {
        [Inject] private IAnalysisService AnalysisService { get; set; }
        [Inject] private ILogger<ViewItemDetail> Logger { get; set; }

        [CascadingParameter] public string CollectorId { get; set; }
        [Parameter] public IEnumerable<MetaIdViewModel> MetaIds { get; set; }
        [Parameter] public EventCallback OnClose { get; set; }
        [Parameter] public string Title { get; set; }
        /// <summary>
        /// Stacking level of the dialog; 0 gives "auto" positions, and higher values shift it right
        /// and down.
        /// </summary>
        [Parameter] public int Offset { get; set; } = 1;
        private const string DefaultHeight = "600px";
        private const string DefaultWidth = "900px";
        [Parameter] public string Height { get; set; } = DefaultHeight;
        [Parameter] public string Width { get; set; } = DefaultWidth;

        private bool IsLoaded;
        /// <summary>
        /// Holds one inner list per id that returned a view, so missing ids leave no entry and
        /// indexes may not line up with MetaIds.
        /// </summary>
        private List<List<MetaPropertyViewModel>> Detail = new List<List<MetaPropertyViewModel>>();
        private SfDialog dialogRef;
        private SfDialog rawDialogRef;
        private string metadataRaw;
        private CollectorViewModel collectorInfo;
        private ViewItemDetail nestedDialogRef;

        protected override async Task OnInitializedAsync()
        {
            foreach (var metaId in MetaIds)
            {
                var meta = await AnalysisService.GetViewSingle(CollectorId, metaId);
                if (meta != null)
                {
                    Detail.Add(meta.AsProperties().ToList());
                }
                else
                {
                    Logger.LogError($"No meta info found for meta id {metaId.Id}");
                }
            }

            collectorInfo = await AnalysisService.GetCollector(CollectorId);
            // Marked loaded before the raw metadata arrives, so metadataRaw may still be null
            // while content renders.
            IsLoaded = true;

            // The raw view uses only the first meta id.
            metadataRaw = await AnalysisService.GetMetaRaw(CollectorId, MetaIds.ElementAt(0).Id);
        }

        public void Show() => dialogRef?.ShowAsync();
        public void Hide() => dialogRef?.HideAsync();
        public bool IsOpen => dialogRef.Visible;

        /// <summary>
        /// The value is HTML-encoded. Code values are cut to 300 characters and wrapped in a span.
        /// A non-empty SheetId wraps the result in a link built from collectorInfo.
        /// </summary>
        private MarkupString GetValue(MetaPropertyViewModel p) => (MarkupString)((p.SheetId?.Length > 0 ? $"<a href={ViewUtil.GetSheetUrl(collectorInfo, p.SheetId)}>" : string.Empty)
        + (p.IsCode ? $"<span class=\"multiline-code\">" : string.Empty)
        + HttpUtility.HtmlEncode(p.IsCode ? Util.AbbreviateWithEllipsis(p.Value, 300) : p.Value)
        + (p.IsCode ? "</span>" : string.Empty)
        + (p.SheetId?.Length > 0 ? "</a>" : string.Empty)
        );
        private void CloseDialog()
        {
            OnClose.InvokeAsync();
        }

        private void ShowRawDialog()
        {
            rawDialogRef?.ShowAsync();
        }

        private string GetLeftPosition()
        {
            // Example: Offset 1 gives 0, Offset 3 gives 400.
            return Offset != 0 ? ((Offset - 1) * 200).ToString() : "auto";
        }

        private string GetTopPosition()
        {
            // Example: Offset 1 gives 190, Offset 2 gives 240.
            return Offset != 0 ? (140 + (Offset * 50)).ToString() : "auto";
        }

        private string GetPropertyLangLabel(string resourceKey)
        {
            var key = $"{resourceKey}Header";
            var label = MetaPropertyResources.ResourceManager.GetString(key);
            // A result equal to the composed key means no label, so null is returned instead.
            if (label == key)
                return null;
            return label;
        }

        private MetaPropertyViewModel GetSingleProperty(IEnumerable<MetaPropertyViewModel> details, string label)
        {
            // Returns the first property with that label, or null.
            return details.Where(x => x.Label == label).FirstOrDefault();
        }

        private MetaIdViewModel[] _metadIds;

        private MetaIdViewModel[] GetMetaIds() => _metadIds;
        private void SetMetaIds(MetaIdViewModel[] _metadIds) => this._metadIds = _metadIds;

        /// <summary>
        /// The ids are stored first so the nested dialog can read them through GetMetaIds when it
        /// shows.
        /// </summary>
        public void NestedShowItemDetail(MetaIdViewModel[] metadIds)
        {
            SetMetaIds(metadIds);
            nestedDialogRef?.Show();
        }

        public void NestedOnCloseItemDetail()
        {
            // Clears the stored ids once the nested dialog closes.
            SetMetaIds(null);
        }

    }
}
