/*
 * Removes internal endpoints from a generated OpenAPI document unless the filter was built with
 * includeInternalApis set. For each API description that carries InternalApiAttribute, it deletes
 * the matching path entry. It then prunes tag definitions that no remaining operation references.
 */
using System.Linq;
using Microsoft.OpenApi;
using Ixlalix.Shared.Attributes;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixlalix.Shared.Filters
{
    public class ExcludeInternalApisFilter : IDocumentFilter
    {
        /// <summary>
        /// Fixed at construction; when true, Apply returns at once and leaves the document
        /// untouched.
        /// </summary>
        private readonly bool _includeInternalApis;

        public ExcludeInternalApisFilter(bool includeInternalApis) => _includeInternalApis = includeInternalApis;

        public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
        {
            if (_includeInternalApis)
            {
                return;
            }

            foreach (var apiDescription in context.ApiDescriptions)
            {
                var hasInternalAttribute = apiDescription.CustomAttributes()
                    .OfType<InternalApiAttribute>()
                    .Any();

                if (hasInternalAttribute)
                {
                    // Document paths start with a slash and the relative path does not, so
                    // "api/items/{id}/" becomes "/api/items/{id}"; a key with no match is simply
                    // not removed.
                    var key = "/" + apiDescription.RelativePath?.TrimEnd('/');
                    swaggerDoc.Paths.Remove(key);
                }
            }

            // Pruning runs after all removals, so tag usage is counted on the final set of paths.
            PruneOrphanedTags(swaggerDoc);
        }

        /// <summary>
        /// Removes tag definitions that no longer have any operations referencing them.
        /// Mutates swaggerDoc.Tags in place.
        /// </summary>
        private static void PruneOrphanedTags(OpenApiDocument swaggerDoc)
        {
            if (swaggerDoc.Tags == null || swaggerDoc.Tags.Count == 0)
            {
                return;
            }

            // Ordinal comparison, so names that differ only in case count as different tags.
            var referencedTagNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.Ordinal);

            foreach (var pathItem in swaggerDoc.Paths.Values)
            {
                if (pathItem?.Operations == null)
                {
                    continue;
                }

                foreach (var operation in pathItem.Operations.Values)
                {
                    if (operation?.Tags == null)
                    {
                        continue;
                    }

                    foreach (var tag in operation.Tags)
                    {
                        if (!string.IsNullOrEmpty(tag?.Name))
                        {
                            referencedTagNames.Add(tag.Name);
                        }
                    }
                }
            }

            // Orphans are collected into a list first, because removing from Tags while the Where
            // query still enumerates it would change the collection mid-iteration.
            var orphanedTags = swaggerDoc.Tags.Where(t => !referencedTagNames.Contains(t.Name)).ToList();

            foreach (var orphaned in orphanedTags)
            {
                swaggerDoc.Tags.Remove(orphaned);
            }
        }
    }
}
