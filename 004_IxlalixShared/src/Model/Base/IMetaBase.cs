/*
 * Common contract for every meta item: a read-only MetaId and fingerprint, names, visibility, a
 * read-only location, a use counter, and the list of attached analysis flags.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended; 

namespace Ixlalix.Shared.Model.Base;

public interface IMetaBase
{
    MetaId MetaId { get; }

    int MetaFingerprint { get; }

    /// <summary>
    /// AutoGenerateField = false keeps MetaName out of automatically generated UI fields.
    /// </summary>
    [Display(AutoGenerateField = false)]
    string? MetaName { get; set; }

    string? CommonName { get; set; }

    MetaItemVisibility ItemVisibility { get; set; }
    
    string MetaLocation { get; }

    int UseCount { get; set; }

    /// <summary>
    /// A call without an argument passes value 1.
    /// </summary>
    void IncrementUseCount(int value = 1);

    IList<AnalysisFlag> Flags { get; }
}
