/*
 * Reads every certificate in the local machine's personal store once during initialization, tests
 * each one for a usable private key and a TLS handshake, and renders the results as a table.
 * OnInitializedAsync fills certificates, certificateTestResults, serverCertSerialNumber and
 * errorMessage, then sets isLoaded. BuildRenderTree only reads those fields. On HTTPS requests,
 * the serial number of the certificate serving the current connection is captured so its row can
 * be marked with an arrow. An exception while loading is reduced to its message, which is shown
 * above the table.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Service;
using Ixlalix.UI.Resources.Pages.Admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Ixlalix.UI.Components.Admin;

public class SslCertificatesDisplay : ComponentBase
{
    #region Private fields

    /// <summary>
    /// Set at the end of OnInitializedAsync whether loading succeeded or threw, so a later call on
    /// the same instance skips the store scan and tests.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// Null until the store is read. BuildRenderTree draws the heading and table only when this is
    /// non-null, so a failure in store.Open leaves only the error message visible.
    /// </summary>
    private X509Certificate2Collection? certificates;
    /// <summary>
    /// One entry per certificate, in store order, appended as each test finishes. If a later test
    /// throws, the entries collected so far are still rendered.
    /// </summary>
    private readonly List<CertificateTestResult> certificateTestResults = new List<CertificateTestResult>();
    /// <summary>
    /// Starts empty and is rendered in its own div on every render; it is replaced by the exception
    /// message when loading fails.
    /// </summary>
    private string? errorMessage = string.Empty;
    /// <summary>
    /// Serial of the certificate on the current TLS connection. It stays null on plain HTTP or when
    /// no SslStream feature is present, so no row matches it.
    /// </summary>
    private string? serverCertSerialNumber;
    /// <summary>
    /// Built with an empty string; only its UserName is read, in the line under the heading.
    /// </summary>
    private readonly ServiceStatusData serviceStatusData = new ServiceStatusData(string.Empty);
    
    #endregion

    #region Properties

    [Inject] private IHttpContextAccessor HttpContextAccessor { get; set; } = null!;

    #endregion

    #region Function Block

    /// <summary>
    /// Compares the request scheme with "https". A null anywhere in the chain, such as no
    /// HttpContext, yields false. It is called both while loading and while rendering, so each call
    /// uses the HttpContext available at that moment.
    /// </summary>
    private bool IsSecureConnection()
    {
        var isHttps = HttpContextAccessor?.HttpContext?.Request?.Scheme == Uri.UriSchemeHttps;
        return isHttps;
    }
    
    protected override async Task OnInitializedAsync()
    {
        // Once loaded, the store is not reopened and results are not appended again, which would
        // otherwise duplicate every row.
        if (isLoaded)
            return;
        try
        {
            // Get certificate from the cert store directly, as we don't need them to be bound to the KestrelServer
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            // ReadOnly access is enough to enumerate the certificates and their private-key links;
            // the store is not written here.
            store.Open(OpenFlags.ReadOnly);
            this.certificates = store.Certificates;

            // Attempt to identify the certificate our server is bound to 
            // Note that the SslStream object contains the TLS layer configuration. 
            // The certificate is bound to this object, as the communication is
            // encrypted at TLS layer. HTTP/HTTPS traffic is above TLS.
            if (IsSecureConnection())
            {
                // When the connection exposes no SslStream feature, Get returns null and the
                // null-conditional chain leaves serverCertSerialNumber null instead of throwing.
                this.serverCertSerialNumber = this.HttpContextAccessor.HttpContext
                    ?.Features.Get<SslStream>()?.LocalCertificate?.GetSerialNumberString();
            }

            // Certificates are tested one at a time, and each handshake test is awaited before the
            // next starts, so load time grows with the number of certificates in the store.
            foreach (var certificate in certificates)
            {
                // Both checks run for every certificate, and the row counts as a success only when
                // both pass. Both messages are kept on separate lines; for example, a certificate
                // without a key shows "Key Access: There is no private key available." followed by
                // the SSL test text.
                var (keyAccessSuccess, keyAccessMessage) = CheckKeyAccess(certificate);
                var (sslTestSuccess, sslTestMessage) = await SslHandshakeTest.Test(certificate);
                certificateTestResults.Add(
                    new CertificateTestResult(certificate, keyAccessSuccess && sslTestSuccess, 
                        $"Key Access: {keyAccessMessage}{Environment.NewLine}SSL Test: {sslTestMessage}"));

            }
        }
        catch (Exception e)
        {
            // Only the message is kept. isLoaded is still set below, so the loading is not retried
            // on later calls.
            errorMessage = e.Message;
        }

        isLoaded = true;

    }

    /// <summary>
    /// A certificate with its combined pass flag and message, rendered as one table row.
    /// </summary>
    private sealed record CertificateTestResult(X509Certificate2 Certificate, bool IsSuccess, string Message);
    
    /// <summary>
    /// Scans every extension for enhanced key usage and returns true on the first usage whose OID
    /// string equals the fixed value. A certificate with no such extension, or whose usages don't
    /// include that value, returns false.
    /// </summary>
    private static bool CheckForServerAuthExt(X509Certificate2 cert)
    {
        foreach (var extension in cert.Extensions)
        {
            if (extension is X509EnhancedKeyUsageExtension ext)
            {
                foreach (var usage in ext.EnhancedKeyUsages)
                {
                    if (usage.Value == "1.3.6.1.5.5.7.3.1")
                        return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Returns (success, message) for whether the private key can actually be used to sign.
    /// HasPrivateKey only says a key is linked, while a real signature shows the running process
    /// can open it. RSA is tried first, then ECDSA, and any other key type fails before signing.
    /// </summary>
    private static (bool, string) CheckKeyAccess(X509Certificate2 cert)
    {
        if (!cert.HasPrivateKey)
        {
            return (false, "There is no private key available.");
        }
        
        try
        {
            // The cast to AsymmetricAlgorithm lets ?? choose between the RSA and ECDsa results,
            // and using disposes whichever key object was returned.
            using var privateKey = (AsymmetricAlgorithm?)cert.GetRSAPrivateKey()
                                   ?? cert.GetECDsaPrivateKey();

            if (privateKey == null)
                return (false, "Certificate supports neither RSA nor ECDSA.");

            // Use a simple probe to verify key accessibility
            var probe = new byte[] { 1, 2, 3, 4, 5 };
                
            // The probe bytes are arbitrary. Only whether SignData throws matters, and the
            // signature is discarded.
            switch (privateKey)
            {
                case RSA rsa:
                    rsa.SignData(probe, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    break;
                case ECDsa ecdsa:
                    ecdsa.SignData(probe, HashAlgorithmName.SHA256);
                    break;
                default:
                    throw new InvalidOperationException("Unsupported algorithm");
            }
            return (true, "Key Access Successful. Private key is accessible by KestrelServer.");
        }
        catch (CryptographicException ex)
        {
            // Only CryptographicException becomes a failed result here. Other exceptions propagate
            // to OnInitializedAsync, which stops testing the remaining certificates.
            return (false, $"CryptographicException: {ex.Message}. It's likely the certificate's private key is not accessible by KestrelServer. Possible consequence might be HTTPS is not available");
        } 
    }
    
    #endregion

    #region Build Renderer

    /// <summary>
    /// Sequence numbers belong to source positions, not to output elements, so the loop reuses 45
    /// to 76 for every row. Blazor's diffing matches updates by these numbers, so each one must
    /// stay constant at its position.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "font-family-sfumono");
        __builder.AddAttribute(2, "style", "border: 1px solid #8080808F; border-radius: 2px; padding: .2em;");
        __builder.OpenElement(3, "div");
        // Rendered even on success, where it is an empty div.
        __builder.AddContent(4, errorMessage);
        __builder.CloseElement();
        // certificates is assigned before the test loop, so a render that happens while tests are
        // still awaited shows the table with only the rows finished so far.
        if (certificates != null)
        {
            __builder.OpenElement(5, "h5");
            __builder.AddContent(6, PageServiceStatus.SslCert_Label_Heading);
            __builder.CloseElement();
            __builder.AddMarkupContent(7, "\n            ");
            __builder.OpenElement(8, "div");
            __builder.AddMarkupContent(9, "\n                ⮞\n                ");
            __builder.OpenElement(10, "span");
            __builder.AddContent(11, serviceStatusData.UserName);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(12, "table");
            __builder.AddAttribute(13, "style", "width: 100%");
            __builder.OpenElement(14, "thead");
            __builder.OpenElement(15, "tr");
            if (IsSecureConnection())
            {
                __builder.AddMarkupContent(16, "\n                    ");
            }

            __builder.OpenElement(17, "th");
            __builder.AddContent(18, PageServiceStatus.SslCert_Label_Subject);
            __builder.CloseElement();
            __builder.AddMarkupContent(19, "\n                ");
            __builder.OpenElement(20, "th");
            __builder.AddContent(21, PageServiceStatus.SslCert_Label_Valid);
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\n                ");
            __builder.OpenElement(23, "th");
            __builder.AddContent(24, PageServiceStatus.SslCert_Label_ServerAuth);
            __builder.CloseElement();
            __builder.AddMarkupContent(25, "\n                ");
            __builder.OpenElement(26, "th");
            __builder.AddContent(27, PageServiceStatus.SslCert_Label_Issuer);
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\n                ");
            __builder.OpenElement(29, "th");
            __builder.AddContent(30, PageServiceStatus.SslCert_Label_FriendlyName);
            __builder.CloseElement();
            __builder.AddMarkupContent(31, "\n                ");
            __builder.OpenElement(32, "th");
            __builder.AddContent(33, PageServiceStatus.SslCert_Label_Expiration);
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\n                ");
            __builder.OpenElement(35, "th");
            __builder.AddContent(36, PageServiceStatus.SslCert_Label_Thumbprint);
            __builder.CloseElement();
            __builder.AddMarkupContent(37, "\n                ");
            __builder.OpenElement(38, "th");
            __builder.AddContent(39, PageServiceStatus.SslCert_Label_SerialNumber);
            __builder.CloseElement();
            __builder.AddMarkupContent(40, "\n                ");
            __builder.OpenElement(41, "th");
            __builder.AddContent(42, PageServiceStatus.SslCert_Label_SslTestResult);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(43, "\n            ");
            __builder.OpenElement(44, "tbody");
            foreach (var certTestResult in this.certificateTestResults)
            {
                var cert = certTestResult.Certificate;
                __builder.OpenElement(45, "tr");
                // On HTTPS, each row gets an extra leading cell that shows an arrow only for the
                // certificate whose serial equals serverCertSerialNumber.
                if (IsSecureConnection())
                {
                    __builder.OpenElement(46, "td");
                    __builder.AddAttribute(47, "style", "color: #009933;");
                    // Wrapping in MarkupString makes the entity render as a character rather than
                    // as literal text.
                    __builder.AddContent(48, (MarkupString)((cert.SerialNumber == serverCertSerialNumber ? "&#x2B9E;" : string.Empty)));
                    __builder.CloseElement();
                }
                __builder.OpenElement(49, "td");
                __builder.AddContent(50, cert.Subject);
                __builder.CloseElement();
                __builder.AddMarkupContent(51, "\n                    ");
                __builder.OpenElement(52, "td");
                // Verify() validates the certificate chain each time the table renders and shows
                // True or False.
                __builder.AddContent(53, cert.Verify());
                __builder.CloseElement();
                __builder.AddMarkupContent(54, "\n                    ");
                __builder.OpenElement(55, "td");
                // Green when the fixed usage is present and red otherwise; the same check supplies
                // the cell text below.
                __builder.AddAttribute(56, "style", (CheckForServerAuthExt(cert) ? "color: #009933;" : "color: #ff0000;") + "text-align:center;");
                __builder.AddContent(57, CheckForServerAuthExt(cert));
                __builder.CloseElement();
                __builder.AddMarkupContent(58, "\n                    ");
                __builder.OpenElement(59, "td");
                __builder.AddContent(60, cert.IssuerName.Name);
                __builder.CloseElement();
                __builder.AddMarkupContent(61, "\n                    ");
                __builder.OpenElement(62, "td");
                __builder.AddContent(63, cert.FriendlyName);
                __builder.CloseElement();
                __builder.AddMarkupContent(64, "\n                    ");
                __builder.OpenElement(65, "td");
                __builder.AddContent(66, cert.GetExpirationDateString());
                __builder.CloseElement();
                __builder.AddMarkupContent(67, "\n                    ");
                __builder.OpenElement(68, "td");
                __builder.AddContent(69, cert.Thumbprint);
                __builder.CloseElement();
                __builder.AddMarkupContent(70, "\n                    ");
                __builder.OpenElement(71, "td");
                __builder.AddContent(72, cert.SerialNumber);
                __builder.CloseElement();
                __builder.AddMarkupContent(73, "\n                    ");
                __builder.OpenElement(74, "td");
                // The colour follows the combined flag, so the row is red if either the key probe
                // or the handshake failed; the message shows both parts.
                __builder.AddAttribute(75, "style", certTestResult.IsSuccess ? "color: #009933;" : "color: #ff0000;");
                __builder.AddContent(76, certTestResult.Message);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }
    #endregion
}
