/*
 * Offers independent string-cleaning helpers for CSV cells, HTML, JavaScript string literals,
 * URLs, free text with script markup and file names. The only shared state is the injected logger,
 * so the methods can be called in any order. Null or empty input comes back unchanged, except in
 * SanitizeFileName, which returns an empty string. XSSSanitizeData logs the full raw input
 * whenever a pattern matches.
 */
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Ixlalix.Shared.Service;

public class DataSanitationService : IDataSanitationService
{
    /// <summary>
    /// Name of the audit-event field (machine and process details) that the service leaves out of
    /// the audit log text.
    /// </summary>
    public const string AUDIT_DATA_ID = "Environment";

    private readonly ILogger<DataSanitationService> _logger;

    public DataSanitationService(ILogger<DataSanitationService> logger)
    {
        _logger = logger ?? throw new ArgumentException(nameof(ILogger));
    }
    
    /// <summary>
    /// Prefixes a single quote when the value starts with a character a spreadsheet could read as a
    /// formula or control character, e.g. "=SUM(A1)" becomes "'=SUM(A1)" and "-5" becomes "'-5".
    /// </summary>
    public string CSVSanitizeData(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;

        var sanitized = input;
        
        if (sanitized.Length > 0)
        {
            var firstChar = sanitized[0];
            if (firstChar == '=' || firstChar == '+' || firstChar == '-' || firstChar == '@' || firstChar == '\t' || firstChar == '\r')
            {
                sanitized = "'" + sanitized;
                _logger?.LogWarning("CSV injection attempt detected and sanitized. Original input started with: {Character}", firstChar);
            }
        }

        // Runs after the prefix check so a leading tab is still detected first: "\tx" becomes
        // "'\tx" and then "' x".
        sanitized = sanitized.Replace("\r", " ").Replace("\t", " ");

        return sanitized;
    }

    public string HtmlEncode(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;
            
        var encoded = System.Web.HttpUtility.HtmlEncode(input);
        _logger?.LogDebug("HTML encoding applied to input of length: {Length}", input.Length);
        return encoded;
    }

    public string JavaScriptEncode(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;
            
        // Backslash is escaped first; done later, it would double the backslashes added by the
        // other steps, so a"b would come out as a\\"b instead of a\"b.
        var encoded = input
            .Replace("\\", "\\\\")
            .Replace("'", "\\'")
            .Replace("\"", "\\\"")
            .Replace("\n", "\\n")
            .Replace("\r", "\\r")
            .Replace("\t", "\\t")
            .Replace("<", "\\u003c")
            .Replace(">", "\\u003e")
            .Replace("&", "\\u0026")
            .Replace("/", "\\/");
            
        _logger?.LogDebug("JavaScript encoding applied to input of length: {Length}", input.Length);
        return encoded;
    }

    public string UrlEncode(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;
            
        // Percent-encodes characters outside the unreserved set, e.g. "a b&c" becomes "a%20b%26c".
        var encoded = Uri.EscapeDataString(input);
        _logger?.LogDebug("URL encoding applied to input of length: {Length}", input.Length);
        return encoded;
    }

    public string XSSSanitizeData(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;

        var sanitized = input;
        var regLines = new List<string>()
        {
            @"<script\b[^<]*(?:(?!<\/script>)<[^<]*)*<\/script>",
            @"javascript:",
            @"vbscript:",
            @"onload\s*=",
            @"onerror\s*=",
            @"onclick\s*=",
            @"onmouseover\s*="
        };

        // Each pattern is tested against the original input but removed from the running result,
        // e.g. "<img onerror=x>" loses "onerror=" and becomes "<img x>". A match that runs past
        // the 10-second limit throws RegexMatchTimeoutException.
        foreach (var regStr in regLines)
        {
            if (Regex.IsMatch(input, regStr, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(10)))
            {
                _logger?.LogWarning("Potential XSS attempt detected: {Input}", input);
                sanitized = Regex.Replace(sanitized, regStr, "", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(10));
            }    
        }

        if (sanitized != input)
        {
            _logger?.LogInformation("Input sanitized. Original length: {OriginalLength}, Sanitized length: {SanitizedLength}", 
                input.Length, sanitized.Length);
        }

        return sanitized;
    }

    public string SanitizeFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
            return "";

        // The invalid set comes from the current platform, so results can differ between operating
        // systems; the replacements below apply on every platform.
        foreach (var c in Path.GetInvalidFileNameChars())
        {
            fileName = fileName.Replace(c, '_');
        }

        fileName = fileName
            .Replace("\"", "_")
            .Replace("'", "_")
            .Replace("+", "_")
            .Replace("%", "_")
            .Replace("&", "_")
            .Replace(":", "_")
            .Replace(";", "_")
            .Replace("=", "_");

        // Keeps the first 96 characters and re-adds the extension, so a 120-character name ending
        // in ".csv" comes back as exactly 100 characters.
        if (fileName.Length > 100)
        {
            var extension = Path.GetExtension(fileName);
            fileName = fileName[..(96)] + extension; // Keep extension
        }

        return fileName;
    }

}
