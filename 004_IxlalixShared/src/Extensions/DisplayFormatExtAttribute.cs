/*
 * Extends the standard display-format attribute with a Code flag and a SheetId string.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.Extensions;

public class DisplayFormatExtAttribute: DisplayFormatAttribute
{
    public bool Code { get; set; }
    public string SheetId { get; set; }
}
