/*
 * View-model counterpart of IMetaBase, using MetaIdViewModel and AnalysisFlagMiniViewModel. It has
 * no fingerprint, use count or increment method, and MetaLocation is nullable here.
 */
using Ixlalix.Shared.Enums;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public interface IMetaBaseViewModel
{
    MetaIdViewModel MetaId { get; }
    [Display(AutoGenerateField = false)]
    string? MetaName { get; set; }
    string? CommonName { get; set; }
    string? MetaLocation { get; }
    public MetaItemVisibility ItemVisibility { get; set; }
    IList<AnalysisFlagMiniViewModel> Flags { get; }
}
