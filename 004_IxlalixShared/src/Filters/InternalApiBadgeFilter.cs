/*
 * Marks each operation whose action method carries InternalApiAttribute, inherited attributes
 * included, with an "x-badges" OpenAPI extension. The extension holds one badge named Internal
 * with a fixed color; all other operations are left untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi;
using Ixlalix.Shared.Attributes;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixlalix.Shared.Filters
{
    public class InternalApiBadgeFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            var hasInternalAttribute = context.MethodInfo
                .GetCustomAttributes(true)
                .OfType<InternalApiAttribute>()
                .Any();

            if (hasInternalAttribute)
            {
                // Extensions may be null on an operation, so the dictionary is created before use;
                // assigning by key replaces any earlier x-badges value.
                operation.Extensions ??= new Dictionary<string, IOpenApiExtension>();

                operation.Extensions["x-badges"] = new JsonNodeExtension(new System.Text.Json.Nodes.JsonArray
                    {
                        new System.Text.Json.Nodes.JsonObject
                        {
                            ["name"] = "Internal",
                            ["color"] = "#e67e22"
                        }
                    });
            }
        }
    }
}
