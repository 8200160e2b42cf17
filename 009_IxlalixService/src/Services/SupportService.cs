/*
 * Builds a diagnostic zip in the temp folder and returns its path as a file-transfer response. The
 * zip holds text entries built in memory (product, license, service status, custom flag rules as
 * indented JSON, and a certificate dump), copies of the configuration files, and a selection of
 * log files. CreateEntryFromString and GetCertificates are helpers that feed text into the
 * archive. Any exception while building the zip is logged and turned into a fatal-error response
 * carrying the exception type and message.
 */
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Collections.Generic;
using Ixlalix.License.Persistence;
using Ixlalix.Service.Services.Communication;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Service;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services;

public class SupportService : ISupportService
{
    private readonly ILogger<SupportService> _logger;
    private readonly IIxlalixConfigurationService _ixlalixConfigurationService;
    private readonly JsonSerializerOptions _jsonSerializerOptions = new() { WriteIndented = true };

    public SupportService(
        ILogger<SupportService> logger,
        IIxlalixConfigurationService ixlalixConfigurationService)
    {
        _logger = logger ?? throw new ArgumentException(nameof(logger));
        _ixlalixConfigurationService = ixlalixConfigurationService ?? throw new ArgumentException(nameof(ixlalixConfigurationService));
    }

    private static string GetSupportPackagePath()
    {
        // GetTempPath ends with a directory separator, so plain concatenation works. Because the
        // name is fixed, every call reuses the same file.
        return Path.GetTempPath() + "IxlalixSupport.zip";
    }

    public CommandResponse GetSupportPackage()
    {
        try
        {
            var path = GetSupportPackagePath();
            // ZipFile.Open in Create mode refuses an existing file, so the previous package is
            // removed first.
            if (File.Exists(path))
                File.Delete(path);
            // The archive is written out when it is disposed at the end of the try block. The file
            // is therefore complete only after this method returns.
            using var archive = ZipFile.Open(path, ZipArchiveMode.Create);

            SupportService.CreateEntryFromString(@"IxlalixProduct.txt", ProductInfo.ToString(), archive);
            SupportService.CreateEntryFromString(@"License.txt", LicenseRepository.LoadLicense().ToString()!, archive);
            // The status text is semicolon-separated, so each field is put on its own line.
            SupportService.CreateEntryFromString(@"IxlalixServiceStatus.txt", new ServiceStatusData(ProductName.Engine).ToString().Replace(';', '\n'), archive);
            SupportService.CreateEntryFromString(@"CustomFlagRules.json", JsonSerializer.Serialize(_ixlalixConfigurationService.GetCustomFlagRules(), _jsonSerializerOptions), archive);
            SupportService.CreateEntryFromString(@"Certificates.txt", GetCertificates(), archive);

            // These two files are added unconditionally; if either is missing, the exception lands
            // in the catch. Only the project config is optional.
            archive.CreateEntryFromFile(ConfigurationRepository.ConfigFilePath, Path.GetFileName(ConfigurationRepository.ConfigFilePath));
            if (File.Exists(ConfigurationRepository.ProjectConfigFilePath))
                archive.CreateEntryFromFile(ConfigurationRepository.ProjectConfigFilePath, Path.GetFileName(ConfigurationRepository.ProjectConfigFilePath));
            archive.CreateEntryFromFile(ConnectionRepository.ConnectionConfigPath, Path.GetFileName(ConnectionRepository.ConnectionConfigPath));

            var logFolder = _ixlalixConfigurationService.GetConfiguration().LogFolder;
            var files = Directory.GetFiles(logFolder);
            // The newest matching application and engine logs by last write time are kept even
            // when they are older than yesterday. For example, if an engine log was last written
            // three days ago, it is still included.
            var applicationLogToday = files
                .Where(f => Path.GetFileName(f).StartsWith(@"IxlalixApplication") && Path.GetFileName(f).EndsWith(@".log"))
                .OrderByDescending(f => File.GetLastWriteTime(f)).FirstOrDefault();
            var engineLogToday = files
                .Where(f => Path.GetFileName(f).StartsWith(@"IxlalixEngine") && Path.GetFileName(f).EndsWith(@".log"))
                .OrderByDescending(f => File.GetLastWriteTime(f)).FirstOrDefault();
            foreach (var filePath in files)
            {
                var fileName = Path.GetFileName(filePath);
                // These fixed-name logs are always included, regardless of their date.
                if (fileName.IsOneOf("IxlalixEngine.log", "IxlalixService.log"))
                    archive.CreateEntryFromFileShared(filePath, @"Logs\" + fileName);
                else if (File.GetLastWriteTime(filePath).Date == DateTime.Today
                         || File.GetLastWriteTime(filePath).Date == DateTime.Today.AddDays(-1)
                         || filePath == applicationLogToday
                         || filePath == engineLogToday)
                    archive.CreateEntryFromFileShared(filePath, @"Logs\" + fileName);
            }
            return new CommandResponse(ResultTypes.FileTransfer, path);
        }
        catch (Exception e)
        {
            var message = "There was an error creating the support package: " + e.GetType().Name + @". The error was: " + e.Message;
            _logger.LogError(e, message, []);
            return new CommandResponse(ResultTypes.FatalError, message);
        }
    }

    /// <summary>
    /// On failure this returns the error text itself, so Certificates.txt still exists and the
    /// package build continues.
    /// </summary>
    private string GetCertificates()
    {
        try
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            var certificates = store.Certificates;
            var sb = new StringBuilder();
            foreach (var cert in certificates)
            {
                // The verbose form lists the full certificate details, and the separator line
                // divides one certificate from the next.
                sb.AppendLine(cert.ToString(true));
                sb.AppendLine(@"##########");
                sb.AppendLine();
            }
            return sb.ToString();
        }
        catch (Exception e)
        {
            var message = "There was an error reading installed certificates: " + e.GetType().Name + @". The error was: " + e.Message;
            _logger.LogError(e, message, []);
            return message;
        }
    }

    /// <summary>
    /// Disposal order closes the entry stream before the next CreateEntry call. This matters
    /// because a ZipArchive in Create mode allows only one open entry at a time.
    /// </summary>
    private static void CreateEntryFromString(string entryName, string content, ZipArchive archive)
    {
        var entry = archive.CreateEntry(entryName, CompressionLevel.Fastest);
        using var bytes = new MemoryStream(Encoding.UTF8.GetBytes(content));
        using var stream = entry.Open();
        bytes.CopyTo(stream);
    }
}
