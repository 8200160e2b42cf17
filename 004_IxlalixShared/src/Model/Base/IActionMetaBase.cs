/*
 * Action meta item on an object, adding a label, a type and an int sequence, plus bookmark, field
 * and variable strings.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IActionMetaBase : IMetaBase
{
    string ObjectId { get; set; }
    string ActionLabel { get; set; }      
    string ActionType { get; set; }  
    int ActionSeq { get; set; }             
    string Bookmark { get; set; }   
    string Field { get; set; }     
    string Variable { get; set; }  
}
