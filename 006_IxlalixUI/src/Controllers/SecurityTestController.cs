/*
 * Provides two standalone endpoints under `api/securitytest` for checking the HTTP security setup
 * rather than application features. `Get` returns a small JSON status object. `CspTest` serves a
 * static HTML page whose inline style, inline event handlers and inline script block let a browser
 * show, through its console and alerts, how the Content-Security-Policy header on that response
 * treats them. Neither action reads input or shared state.
 */
using Microsoft.AspNetCore.Mvc;

namespace Ixlalix.UI.Controllers;

/// <summary>
/// Controller for testing development security standard.
/// </summary>
/// <remarks>
/// This controller is used to test REST API standalong, i.e., not the fuctionality of IXLALIX.
/// </remarks>
[ApiController]
[Route("api/[controller]")]
public class SecurityTestController : ControllerBase
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public SecurityTestController()
    {
    }

    /// <summary>
    /// GET method to test security configuration.
    /// </summary>
    [HttpGet]
    public IActionResult Get()
    {
        // The anonymous object is serialized by the default JSON formatter, so property names come
        // out camelCase. That is why the test page's script reads `data.message`. The timestamp is
        // taken in UTC at request time.
        return Ok(new
        {
            Message = "Security headers configuration test",
            Timestamp = DateTime.UtcNow,
            SecurityFeatures = "CSRF protection enabled, security headers middleware active, HTTPS enforcement configured, Content Security Policy headers"
        });
    }

    /// <summary>
    /// GET method returning a page to test the Content Security Policy.
    /// </summary>
    [HttpGet("csp-test")]
    public IActionResult CspTest()
    {
        // Test page with inline scripts and styles to verify CSP is working
        string htmlContent = """
            <!DOCTYPE html>
            <html>
            <head>
                <title>CSP Test</title>
                <style>
                    body { font-family: Arial, sans-serif; margin: 20px; }
                    .test-section { margin: 20px 0; padding: 10px; border: 1px solid #ccc; }
                    button { padding: 10px; background: #007bff; color: white; border: none; cursor: pointer; }
                </style>
            </head>
            <body>
                <h1>Content Security Policy Test Page</h1>
                
                <div class="test-section">
                    <h2>Security Headers Test</h2>
                    <p>This page tests that Content Security Policy is properly configured.</p>
                    <button onclick="alert('Inline script executed - if you see this, CSP may need adjustment!')">
                        Test Inline Script
                    </button>
                    <button onclick="testFetch()">Test API Call</button>
                </div>
                
                <div class="test-section">
                    <h2>Expected Behavior</h2>
                    <p>With proper CSP configuration:</p>
                    <ul>
                        <li>Inline scripts should be blocked (CSP violation error in console)</li>
                        <li>External scripts should be blocked</li>
                        <li>API calls to the same origin should work</li>
                        <li>External API calls should be blocked</li>
                    </ul>
                </div>
                
                <script>
                    async function testFetch() {
                        try {
                            const response = await fetch('/api/v1/securitytest');
                            const data = await response.json();
                            alert('API call succeeded: ' + data.message);
                        } catch (error) {
                            alert('API call failed: ' + error.message);
                        }
                    }
                    
                    // This should be blocked by CSP
                    console.log('If you see this log, inline scripts are not blocked!');
                </script>
            </body>
            </html>
            """;

        // Serving the string with a `text/html` content type makes the browser render it as a
        // page. The browser then applies whatever security headers the response carries to the
        // inline markup and script above.
        return Content(htmlContent, "text/html");
    }
}
