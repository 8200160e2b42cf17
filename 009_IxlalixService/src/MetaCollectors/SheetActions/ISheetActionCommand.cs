/*
 * Describes an app change that can be executed against an IApp and undone.
 */
using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors.SheetActions;

public interface ISheetActionCommand
{
    string Description { get; }
    Task ExecuteAsync(IApp app);
    Task UndoAsync(IApp app);
}
