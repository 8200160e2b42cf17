/*
 * Holds the base properties shared by meta item view models: an identifier, names, visibility,
 * flags and location. Display attributes keep the identifier, names, flag objects and location out
 * of generated fields and put Visibility in the FlagDetail group.
 */
using Ixlalix.Shared.Enums;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class MetaBaseViewModel : IMetaBaseViewModel
{
    /// <summary>
    /// Has no initializer, so it is null until assigned.
    /// </summary>
    [Display(AutoGenerateField = false)] public MetaIdViewModel MetaId { get; set; }
    [Display(AutoGenerateField = false)] public string? MetaName { get; set; }
    [Display(AutoGenerateField = false)] public string? CommonName { get; set; }
    [Display(AutoGenerateField = false)] public string? CommonTypeName { get; set; }
    [Display(Name = "Visibility", GroupName = "FlagDetail")] public MetaItemVisibility ItemVisibility { get; set; }
    [Display(Name = "Flags")] public string? FlagList { get; set; }

    /// <summary>
    /// Starts as an empty list, though the setter also accepts null.
    /// </summary>
    [Display(AutoGenerateField = false)] public IList<AnalysisFlagMiniViewModel>? Flags { get; set; } = [];
    [Display(AutoGenerateField = false)] public string? MetaLocation { get; set; }
}
