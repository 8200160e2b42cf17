/*
 * Renders a MetaModelView to HTML with a Scriban template read from templatePath. The model's
 * members and the static members of Formatter and ReportFormatter are exposed to the template
 * under their unchanged C# names.
 */
using System;
using System.IO;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.Helpers;
using Scriban;
using Scriban.Runtime;

namespace Ixlalix.Shared.DocGenerator;

public class DocumentBuilder
{
	public DocumentBuilder()
	{

	}

	public static string GenerateHtml(MetaModelView model, string templatePath)
	{
		
		try
		{
			var htmlTemplate = File.ReadAllText(templatePath);
			var template = Template.Parse(htmlTemplate);

			var context = new TemplateContext()
			{
				MemberRenamer = member => member.Name,
				TemplateLoader = new Ixlalix.Service.DocGenerator.IncludeFromDiskLoader(),
				LoopLimit = 50000
			};

			var scriptObject = new ScriptObject();
			scriptObject.Import(model, renamer: member => member.Name);
			scriptObject.Import(typeof(Formatter), renamer: member => member.Name);
			scriptObject.Import(typeof(ReportFormatter), renamer: member => member.Name);
			context.PushGlobal(scriptObject);

			var html = template.Render(context);
			return html;
		}
		catch (Exception ex)
		{

			// Failures never throw: callers get an error string built from the exception message,
			// with leading characters that appear in that uppercase text trimmed off.
			return $"Error generating HTML {ex.Message.AsSpan().TrimStart("ERROR GENERATING HTML".AsSpan())}";
		}


	}



}
