/*
 * Holds one mutable ApplicationState, created empty, and the local time at which the container was
 * built.
 */
using Ixlalix.Shared.Model.User;

namespace Ixlalix.UI.Service;

public class ApplicationStateContainer
{
    public ApplicationStateContainer()
    {
    }

    public ApplicationState ApplicationState { get; set; } = new();
    public DateTime InitTime { get; init; } = DateTime.Now;
}
