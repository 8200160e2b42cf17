/*
 * Wraps a Qlik engine app so callers can fetch it (reopening with forceNew), read generic objects
 * and their properties by id, and check or expand expressions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Qlik.Engine;

namespace Ixlalix.Service.MetaCollectors;

public interface IAppWrapper
{
    Task<IApp> GetAppAsync(bool forceNew = false);
    Task<GenericObjectProperties> GetGenericObjectProperties(string objectId);
    Task<GenericObject> GetGenericObjectAsync(string objectId);
    Task<CheckExpressionResult> CheckExpressionAsync(string expression, IEnumerable<string>? labels = null);
    Task<string> ExpandExpressionAsync(string expression);
}
