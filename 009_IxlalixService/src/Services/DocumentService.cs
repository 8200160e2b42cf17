/*
 * Renders a meta model as HTML. The configured report template folder and the template name pick a
 * .search.hbs file, and the model, turned into a view with the configured flag-level lookup, goes
 * to the document builder together with that file path.
 */
using Microsoft.Extensions.Logging;
using Ixlalix.Service.Mapping;
using Ixlalix.Shared.DocGenerator;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services
{
	public class DocumentService : IDocumentService
	{
		private readonly ILogger<IDocumentService> _logger;
		private readonly IIxlalixConfigurationService _ixlalixConfigurationService;

		public DocumentService(ILogger<IDocumentService> logger, IIxlalixConfigurationService ixlalixConfigurationService)
		{
			_logger = logger ?? throw new ArgumentException(nameof(logger));
			_ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException(nameof(ixlalixConfigurationService));
		}

		public async Task<string> GetHtml(MetaModel model, string template = "default")
		{
			string reportTemplatePath = _ixlalixConfigurationService.GetProjectConfiguration().ProjectProperties.ReportTemplatePath;

			// With the template "default", the path is the template folder, then the directory
			// separator, then default.search.hbs.
			string searchTemplatePath = reportTemplatePath + Path.DirectorySeparatorChar + template + ".search.hbs";

			return DocumentBuilder.GenerateHtml(model.ToView(_ixlalixConfigurationService.GetFlagLevelLookup()), searchTemplatePath);
		}
	}
}
