/*
 * Sanitizing and encoding operations for CSV, HTML, JavaScript, URLs, XSS and file names, each
 * taking and returning a string.
 */
namespace Ixlalix.Shared.Service;

public interface IDataSanitationService
{
    string CSVSanitizeData(string input);
    string HtmlEncode(string input);
    string JavaScriptEncode(string input);
    string UrlEncode(string input);
    string XSSSanitizeData(string input);
    string SanitizeFileName(string fileName);
}
