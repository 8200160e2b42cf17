/*
 * Serves Scriban include templates from resources embedded in the executing assembly. GetPath
 * builds the resource path by putting a fixed prefix before the template name, and both Load and
 * LoadAsync read that path through GetTemplate.
 */
using System.Reflection;
using Ixlalix.Shared.Helpers;
using Scriban.Parsing;
using Scriban.Runtime;


namespace Ixlalix.Service.DocGenerator;

public class IncludeFromResourceLoader : ITemplateLoader
{
    public IncludeFromResourceLoader()
    {
    }

    public string GetPath(Scriban.TemplateContext context, SourceSpan callerSpan, string templateName) =>
        bg.wz(1819974998) + templateName;

    public string Load(Scriban.TemplateContext context, SourceSpan callerSpan, string templatePath)
    {
       return this.GetTemplate(templatePath);
    }

    /// <summary>
    /// Nothing is awaited, so the returned task is already complete and the resource is read
    /// synchronously on the caller's thread.
    /// </summary>
    public async ValueTask<string> LoadAsync(Scriban.TemplateContext context, SourceSpan callerSpan, string templatePath)
    {
        return this.GetTemplate(templatePath); 
    }
    private string GetTemplate (string templatePath)
    {
        var templateLoader = Assembly.GetExecutingAssembly();
        return Util.GetEmbeddedResourceString(templateLoader, templatePath);
    }
}
