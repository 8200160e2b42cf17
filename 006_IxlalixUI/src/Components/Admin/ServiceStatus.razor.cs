/*
 * Renders an admin status panel that shows a loading component until OnInitializedAsync has
 * gathered its data. Initialization reads per-service status, collection queue figures and host
 * properties from injected services, and over HTTPS it also reads the server certificate subject.
 * It then sets _isLoaded. The render then builds three sections: memory per service with the
 * loaded collection count, running and queued collections against their maximums, and web server
 * details. Those details are the listen URL, the certificate, the HTTP client timeout, the
 * authentication methods and the license tier. Only the first service call sits outside the try
 * block, so data after it may be missing while the panel still renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;
using System.Net.Security;
using Ixlalix.Shared.Helpers;
using PageServiceStatus = Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus;

namespace Ixlalix.UI.Components.Admin;

/// <summary>
/// This component displays various status information about the Ixlalix service and the UI
/// </summary>
public class ServiceStatus : ComponentBase
{
    /// <summary>
    /// Assigned before _isLoaded becomes true, which is why the render loop dereferences it with
    /// the null-forgiving operator.
    /// </summary>
    private IEnumerable<ServiceStatusData>? _serviceStatus;
    /// <summary>
    /// Stays null if GetCollectionsStatus throws, so the render reads it only through
    /// null-conditional access.
    /// </summary>
    private CollectionsStatusData? _collectionsStatusData;
    private bool _isLoaded;
    /// <summary>
    /// Also stays null if the collections call throws, because the assignment follows it inside the
    /// try block; the render uses ?. on it.
    /// </summary>
    private HostProperties _hostProperties;
    /// <summary>
    /// Set only when the request is HTTPS and an SslStream feature with a local certificate is
    /// present; otherwise the certificate row shows empty text.
    /// </summary>
    private string _currentCertificateSubject = string.Empty;

    [Inject] IWebHostEnvironment WebHostEnvironment { get; set; } = null!;
    [Inject] ILicenseAdminService licenseAdminService {get;set;}
    [Inject] IHttpContextAccessor httpContextAccessor {get;set;}
    [Inject] IHttpService httpService {get;set;} = null!;
    [Inject] IIxlalixConfigurationService confService {get;set;} = null!;
    [Inject] IAdminService service { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874728002), StringTable.bhg(-874729890));
        builder.AddAttribute(2, StringTable.bhg(-874726982), StringTable.bhg(-874729910));
        if (!_isLoaded)
        {
            // Sequence numbers are fixed per source position and must keep ascending across both
            // branches; the loop reuses 10–19 on every iteration, which the diffing algorithm
            // expects.
            builder.OpenComponent<LoadingMessage>(3);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(4, StringTable.bhg(-874729926));
            builder.AddContent(5, PageServiceStatus.ServiceStatus_Label_MemoryHeading);
            builder.CloseElement();
            builder.AddMarkupContent(6, StringTable.bhg(-874728531));
            builder.OpenElement(7, StringTable.bhg(-874729285));
            builder.AddAttribute(8, StringTable.bhg(-874726982), StringTable.bhg(-874729933));
            builder.OpenElement(9, StringTable.bhg(-874729472));
            // Emits one row per service: a label formatted with the service name, then the
            // working-set size through Formatter.ToMBString, with the version text nested in an
            // inner element.
            foreach (var status in _serviceStatus!)
            {
                builder.OpenElement(10, StringTable.bhg(-874728460));
                builder.OpenElement(11, StringTable.bhg(-874729961));
                builder.AddContent(12, Formatter.FormatString(PageServiceStatus.ServiceStatus_Label_WorkingSet, new object[] { status.ServiceName }));
                builder.CloseElement();
                builder.AddMarkupContent(13, StringTable.bhg(-874729069));
                builder.OpenElement(14, StringTable.bhg(-874728467));
                builder.AddAttribute(15, StringTable.bhg(-874726982), StringTable.bhg(-874729976));
                builder.AddContent(16, Formatter.ToMBString(status.WorkingSetSize, StringTable.bhg(-874731015)));
                builder.OpenElement(17, StringTable.bhg(-874726724));
                builder.AddAttribute(18, StringTable.bhg(-874726982), StringTable.bhg(-874731023));
                builder.AddContent(19, Formatter.FormatString(PageServiceStatus.ServiceStatus_Text_Version, new object[] { status.Version }));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(20, StringTable.bhg(-874728460));
            builder.OpenElement(21, StringTable.bhg(-874729961));
            builder.AddContent(22, PageServiceStatus.ServiceStatus_Label_LoadedCollections);
            builder.CloseElement();
            builder.AddMarkupContent(23, StringTable.bhg(-874729153));
            builder.OpenElement(24, StringTable.bhg(-874728467));
            builder.AddContent(25, _collectionsStatusData?.LoadedCollections);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, StringTable.bhg(-874729926));
            builder.AddContent(27, PageServiceStatus.ServiceStatus_Label_CollectionsQueueHeading);
            builder.CloseElement();
            builder.AddMarkupContent(28, StringTable.bhg(-874728531));
            builder.OpenElement(29, StringTable.bhg(-874729285));
            builder.AddAttribute(30, StringTable.bhg(-874726982), StringTable.bhg(-874729933));
            builder.OpenElement(31, StringTable.bhg(-874729472));
            builder.OpenElement(32, StringTable.bhg(-874728460));
            builder.OpenElement(33, StringTable.bhg(-874729961));
            builder.AddContent(34, PageServiceStatus.ServiceStatus_Label_RunningCollections);
            builder.CloseElement();
            builder.AddMarkupContent(35, StringTable.bhg(-874729153));
            builder.OpenElement(36, StringTable.bhg(-874728467));
            builder.AddAttribute(37, StringTable.bhg(-874726982), StringTable.bhg(-874729976));
            // Running count and maximum are joined by a table string; if _collectionsStatusData is
            // null, both sides interpolate as empty and only the separator remains.
            builder.AddContent(38, $"{_collectionsStatusData?.CurrentRunningCollections}{StringTable.bhg(-874731036)}{_collectionsStatusData?.MaxConcurrentCollections}");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(39, StringTable.bhg(-874728412));
            builder.OpenElement(40, StringTable.bhg(-874728460));
            builder.OpenElement(41, StringTable.bhg(-874729961));
            builder.AddContent(42, PageServiceStatus.ServiceStatus_Label_QueuedCollections);
            builder.CloseElement();
            builder.AddMarkupContent(43, StringTable.bhg(-874729153));
            builder.OpenElement(44, StringTable.bhg(-874728467));
            builder.AddAttribute(45, StringTable.bhg(-874726982), StringTable.bhg(-874729976));
            builder.AddContent(46, $"{_collectionsStatusData?.CurrentQueuedCollections}{StringTable.bhg(-874731036)}{_collectionsStatusData?.MaxQueuedCollections}");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(47, StringTable.bhg(-874729926));
            builder.AddContent(48, PageServiceStatus.ServiceStatus_Label_WebServerHeading);
            builder.CloseElement();
            builder.AddMarkupContent(49, StringTable.bhg(-874728531));
            builder.OpenElement(50, StringTable.bhg(-874729285));
            builder.AddAttribute(51, StringTable.bhg(-874726982), StringTable.bhg(-874729933));
            builder.OpenElement(52, StringTable.bhg(-874729472));
            // The environment-name row appears only when the host environment is Development.
            if (WebHostEnvironment.IsDevelopment())
            {
                builder.OpenElement(53, StringTable.bhg(-874728460));
                builder.AddMarkupContent(54, StringTable.bhg(-874731042));
                builder.OpenElement(55, StringTable.bhg(-874728467));
                builder.AddContent(56, WebHostEnvironment.EnvironmentName);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(57, StringTable.bhg(-874728460));
            builder.OpenElement(58, StringTable.bhg(-874729961));
            builder.AddContent(59, PageServiceStatus.ServiceStatus_Label_ListeningOn);
            builder.CloseElement();
            builder.AddMarkupContent(60, StringTable.bhg(-874729153));
            builder.OpenElement(61, StringTable.bhg(-874728467));
            builder.AddContent(62, _hostProperties?.ListenUrl);
            builder.CloseElement();
            builder.CloseElement();
            // Checked again at render time from the current request scheme, so the row can appear
            // with an empty subject if no certificate was found.
            if (IsSecureUi())
            {
                builder.OpenElement(63, StringTable.bhg(-874728460));
                builder.OpenElement(64, StringTable.bhg(-874729961));
                builder.AddContent(65, PageServiceStatus.ServiceStatus_Label_UsingHttpsCertificate);
                builder.CloseElement();
                builder.AddMarkupContent(66, StringTable.bhg(-874729069));
                builder.OpenElement(67, StringTable.bhg(-874728467));
                builder.AddContent(68, _currentCertificateSubject);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(69, StringTable.bhg(-874728460));
            builder.OpenElement(70, StringTable.bhg(-874729961));
            builder.AddContent(71, PageServiceStatus.ServiceStatus_Label_HttpClientTimeout);
            builder.CloseElement();
            builder.AddMarkupContent(72, StringTable.bhg(-874729153));
            builder.OpenElement(73, StringTable.bhg(-874728467));
            // Read live from the client that IHttpService returns on each render, shown as total
            // seconds.
            builder.AddContent(74, httpService.GetHttpClient().Timeout.TotalSeconds);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(75, StringTable.bhg(-874728412));
            builder.OpenElement(76, StringTable.bhg(-874728460));
            builder.OpenElement(77, StringTable.bhg(-874729961));
            builder.AddContent(78, PageServiceStatus.ServiceStatus_Label_IxlalixSecurity);
            builder.CloseElement();
            builder.AddMarkupContent(79, StringTable.bhg(-874729153));
            builder.OpenElement(80, StringTable.bhg(-874728467));
            // Joins the authentication-method list from GetAuthenticationMethods and the license
            // tier name, with table strings as separators.
            builder.AddContent(81, $"{PageServiceStatus.ServiceStatus_Label_IxlalixAuthenticationMethod}{StringTable.bhg(-874731093)}{GetAuthenticationMethods()}{StringTable.bhg(-874731101)}{PageServiceStatus.ServiceStatus_Label_License}{StringTable.bhg(-874731093)}{licenseAdminService.GetLicenseTierName()}");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private bool IsSecureUi()
    {
        // Each null-conditional step makes a missing HttpContext, request or scheme compare
        // unequal, so the result is false rather than an exception.
        return this.httpContextAccessor?.HttpContext?.Request?.Scheme == Uri.UriSchemeHttps;
    }

    private string GetAuthenticationMethods()
    {
        // Reads the configuration twice. The integrated-security label is added only when Windows
        // authentication is on, the none label is always added, and the last label only when its
        // flag is set. For example, Windows on with the last flag off gives the integrated label,
        // a space, the none label and a trailing space.
        return (this.confService.GetConfiguration().UseAuthenticationWindows ? $"{Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus.ServiceStatus_Label_AuthenticationIntegratedSecurity} " : string.Empty) +
               $"{Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus.ServiceStatus_Label_AuthenticationNone} " +
               (this.confService.GetConfiguration().UseAuthenticationQlik ? $"{Ixlalix.UI.Resources.Pages.Admin.PageServiceStatus.ServiceStatus_Label_AuthenticationQlik}" : string.Empty);
    }

    protected override async Task OnInitializedAsync()
    {
        // Sits outside the try, so a failure here propagates and _isLoaded is never set, leaving
        // the loading component shown.
        var serviceResponseData = await this.service.GetServiceStatusAsync();
        _serviceStatus = serviceResponseData;

        try
        {
            // Any exception from here to the end of the try is swallowed, keeping whatever fields
            // were already assigned.
            var collectionsStatusData = await this.service.GetCollectionsStatus();
            _collectionsStatusData = collectionsStatusData;
            _hostProperties = this.confService.HostProperties;

            if (IsSecureUi())
            {
                // LocalCertificate on the connection's SslStream is the certificate this server
                // presented; a missing feature, stream or certificate at any step yields an empty
                // string.
                _currentCertificateSubject = this.httpContextAccessor.HttpContext?.Features.Get<SslStream>()?.LocalCertificate?.Subject ?? string.Empty;
            }
        }
        catch (Exception)
        {
        }

        // Set after the try block regardless of its outcome, so the panel renders with whatever
        // data was gathered.
        _isLoaded = true;
    }
}
