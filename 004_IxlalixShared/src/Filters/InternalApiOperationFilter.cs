/*
 * Prepends Markdown warning banners to operation descriptions: one for methods carrying
 * InternalApiAttribute and one for ExperimentalApiAttribute. Both checks read the action method's
 * attributes, inherited ones included.
 */
using System.Linq;
using Microsoft.OpenApi;
using Ixlalix.Shared.Attributes;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixlalix.Shared.Filters
{
    public class InternalApiOperationFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            var hasInternalAttribute = context.MethodInfo.GetCustomAttributes(true)
                .OfType<InternalApiAttribute>()
                .Any();

            if (hasInternalAttribute)
            {
                // Add warning to the API description in Swagger/Swashbuckle
                operation.Description = "⚠️ **Internal API** — not intended for customer use. " + operation.Description;
            }

            var hasExperimentalAttribute = context.MethodInfo.GetCustomAttributes(true)
                .OfType<ExperimentalApiAttribute>()
                .Any();

            if (hasExperimentalAttribute)
            {
                // This runs after the internal banner and also prepends, so a method with both
                // attributes shows the experimental banner first; a null description yields only
                // the banners.
                operation.Description = "🧪 **Experimental** — subject to change without notice. " + operation.Description;
            }
        }
    }
}
