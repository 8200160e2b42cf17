/*
 * Produces HTML for a MetaModel, using the template named "default" unless another is given.
 */
using System.Threading.Tasks;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.Services;

public interface IDocumentService
{
    Task<string> GetHtml(MetaModel model, string template = "default");
}
