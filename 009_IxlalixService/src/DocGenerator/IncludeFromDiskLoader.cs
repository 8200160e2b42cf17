/*
 * Resolves Scriban include names to files in the report template folder of the default project
 * configuration and reads them as text. GetPath combines that folder with the included name, and
 * Scriban passes the returned path to Load or LoadAsync. The folder setting is read again on every
 * include.
 */
using Scriban;
using Scriban.Parsing;
using Scriban.Runtime;

namespace Ixlalix.Service.DocGenerator
{
    public class IncludeFromDiskLoader : ITemplateLoader
    {
        public IncludeFromDiskLoader()
        {
        }

        public string GetPath(TemplateContext context, SourceSpan callerSpan, string templateName)
        {
            // With ReportTemplatePath C:\Templates and include "header.sbn", the returned path is
            // C:\Templates\header.sbn.
            var  templateFilePath = Ixlalix.Shared.Persistence.ConfigurationRepository.GetDefaultProjectConfiguration().ProjectProperties.ReportTemplatePath;

            return Path.Combine(templateFilePath, templateName);
        }

        public string Load(TemplateContext context, SourceSpan callerSpan, string templatePath)
        {
            return File.ReadAllText(templatePath);
        }

        public async ValueTask<string> LoadAsync(TemplateContext context, SourceSpan callerSpan, string templatePath)
        {
            var result = await File.ReadAllTextAsync(templatePath);
            return result;
        }
    }
}
