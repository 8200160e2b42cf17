/*
 * Lets an action bind a JSON body when the request sends none. Before model binding it swaps in a
 * "{}" body and keeps the original stream in HttpContext.Items; afterwards it puts the original
 * back.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Text;

namespace Ixlalix.Shared.Attributes
{
    /// <summary>
    /// Attribute that allows forms / api controller actions to be called, in cases where they don't provide a request body
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AllowEmptyJsonBodyAttribute : Attribute, IResourceFilter
    {
        private const string StreamOverride = "StreamOverride";

        public void OnResourceExecuting(ResourceExecutingContext context)
        {
            var req = context.HttpContext.Request;
            // Because && binds tighter than ||, this returns when a non-JSON content type is set
            // or the length is nonzero. A missing Content-Length counts as zero.
            if (!string.IsNullOrEmpty(req.ContentType) && !req.HasJsonContentType() || req.ContentLength.GetValueOrDefault() != 0)
                return;

            req.ContentType = "application/json";
            context.HttpContext.Items[StreamOverride] = req.Body;

            var empty = Encoding.UTF8.GetBytes("{}");
            req.Body = new MemoryStream(empty);
            req.ContentLength = empty.Length;
        }

        public void OnResourceExecuted(ResourceExecutedContext context)
        {
            if (context.HttpContext.Items.TryGetValue(StreamOverride, out var oldStream) && oldStream is Stream stream)
            {
                var req = context.HttpContext.Request;
                // Disposes the substitute MemoryStream before restoring the original stream;
                // nothing happens when no substitution was made.
                req.Body.Dispose();
                req.Body = stream;
            }
        }
    }
}
