/*
 * Describes a sheet with a title, optional description, show-condition expression, numeric rank,
 * state name, published and approved flags and an owner id; the Display attributes give labels for
 * four of these.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.Model.V2Object;

public class Sheet
{
    public string Id { get; set; } = "";
    public string Title { get; set; } = "";
    public string? Description { get; set; }
    
    [Display(Name = "Show Condition")]
    public string? ShowConditionExpression { get; set; }
    public float Rank { get; set; }
    
    [Display(Name = "State Name")]
    public string? StateName { get; set; }
    
    [Display(Name = "Published?")]
    public bool Published { get; set; }
    
    [Display(Name = "Approved?")]
    public bool Approved { get; set; }
    
    public string? OwnerId { get; set; }
}
