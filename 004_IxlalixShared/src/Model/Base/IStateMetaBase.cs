/*
 * State meta item that carries only a Name beyond IMetaBase.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IStateMetaBase : IMetaBase
{
    string Name { get; set; }
}
