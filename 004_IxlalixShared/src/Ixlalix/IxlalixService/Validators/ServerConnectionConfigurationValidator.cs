/*
 * Checks a server connection configuration with FluentValidation. Name is always required; Host is
 * required unless the connection is a desktop one. Every other credential or identifier field is
 * required only under the authentication mode that reads it, so a single validator covers NTLM,
 * certificate, header, Qlik login and QCS setups.
 */
using FluentValidation;

namespace Ixlalix.IxlalixService.Validators
{
    public class ServerConnectionConfigurationValidator : AbstractValidator<Ixlalix.Shared.Connection.ServerConnectionConfiguration>
    {
        public ServerConnectionConfigurationValidator() 
        {
            RuleFor(x => x.Name).NotEmpty().WithMessage(x => "Name is required");
            RuleFor(x => x.Host).NotEmpty().Unless(x=> x.IsDesktop).WithMessage(x => "Host is required");
            RuleFor(x => x.UserId).NotEmpty().When(x=> x.IsNtlm || x.IsCertificate).WithMessage(x => "Userid is required");
            RuleFor(x => x.Password).NotEmpty().When(x=>x.IsNtlm).WithMessage(x => "Password is required");
            RuleFor(x => x.UserDirectory).NotEmpty().When(x=> x.IsNtlm || x.IsCertificate).WithMessage(x => "User Directory is required");
            // Certificate-based and Qlik-login connections need a certificate path only when they
            // are not local host; a local-host connection may leave it empty.
            RuleFor(x => x.CertificatePath).NotEmpty().When(x => (x.IsCertificate || x.IsQlikLogin) && !x.IsLocalHost).WithMessage(x => "Certificate Path is required when Proxy Host is different than IXLALIX Host");
            RuleFor(x => x.QlikHeaderName).NotEmpty().When(x=>x.IsHeader).WithMessage(x => "Header Authentication Header Name");
            // QCS reads an API key under apikey auth and a client ID plus secret under oauth, so
            // only the matching fields are required.
            RuleFor(x => x.ApiKey).NotEmpty().When(x=>x.IsQcs && x.QcsAuthMethod == Ixlalix.Shared.Connection.QcsAuthMethod.apikey).WithMessage(x => "API Key is required");
            RuleFor(x => x.QcsClientId).NotEmpty().When(x => x.IsQcs && x.QcsAuthMethod == Ixlalix.Shared.Connection.QcsAuthMethod.oauth).WithMessage(x => "Client ID is required");
            RuleFor(x => x.QcsClientSecret).NotEmpty().When(x => x.IsQcs && x.QcsAuthMethod == Ixlalix.Shared.Connection.QcsAuthMethod.oauth).WithMessage(x => "Client Secret is required");
            RuleFor(x => x.WebIntegrationId).NotEmpty().When(x=> x.IsQcs && (x.UseForLogin || x.QcsImpersonateUser)).WithMessage(x => "Web Integration Id is required when using this connection For Login");
            // GreaterThan(99) sets the floor at 100: a batch size of 99 fails and 100 passes.
            RuleFor(x => x.ApplistBatchSize).GreaterThan(99).WithMessage(x=> "Minimum value of 100 required. Recommended normal value is 2000 or greater.");
        }
    }

}
