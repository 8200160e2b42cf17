/*
 * Persists a single license record as an encrypted file and reads it back with a machine-binding
 * check. Saving serializes the license to JSON and encrypts it with an ASP.NET Core data
 * protector. The protector's keys sit in the configured license folder and are protected with a
 * certificate loaded from an embedded resource. Loading decrypts the file, accepts either JSON or
 * a string format, and compares the stored fingerprint with one taken from the current machine.
 * The folder, path and protector are static and are set when the class is first used, and load
 * failures yield a default license.
 */
using Ixlalix.License.Shared.Model.License;
using Ixlalix.Shared.Persistence;
using NLog;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.DataProtection;

namespace Ixlalix.License.Persistence
{
    public static class LicenseRepository
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Read from configuration once; the protector's key directory and the license path both
        /// derive from it.
        /// </summary>
        private static readonly string _licenseFolder = ConfigurationRepository.GetConfiguration().LicenseFolder;
        public static string LicenseFolder => _licenseFolder;
        /// <summary>
        /// Keys are kept in the license folder and protected with the embedded certificate;
        /// changing the purpose "ixlalix" makes existing license files unreadable.
        /// </summary>
        static IDataProtector protector = DataProtectionProvider.Create(new DirectoryInfo(LicenseFolder), GetCertificate()).CreateProtector("ixlalix");
        private static readonly string _licensePath = Path.Combine(LicenseFolder, "ixlalix-license.lic");
        public static string LicensePath => _licensePath;
        /// <summary>
        /// Any failure is logged at debug level and swallowed, so callers get no indication that
        /// the save failed.
        /// </summary>
        public static void SaveLicense(IxlalixLicense license)
        {
            try
            {
                // Only protected ciphertext reaches disk, so the file can be read back only
                // through a protector with the same keys and purpose.
                SaveToFile(protector.Protect(JsonSerializer.Serialize(license, (JsonSerializerOptions)null)), LicensePath);
            }
            catch (Exception exc)
            {
                logger.Debug(exc, "Error saving license");
            }
        }

        /// <summary>
        /// Returns a default license when the file is missing or empty, or when decryption or
        /// parsing throws.
        /// </summary>
        public static IxlalixLicense LoadLicense()
        {
            try
            {
                // Passing false keeps a missing file or directory out of the error log; the method
                // then returns null.
                string licenseFileContent = LoadFromFile(LicensePath, false);
                if (!string.IsNullOrEmpty(licenseFileContent))
                {
                    IxlalixLicense license;
                    var protectedString = protector.Unprotect(licenseFileContent);
                    // A payload starting with '{' is treated as JSON; anything else goes to
                    // IxlalixLicense.FromString.
                    if (protectedString.StartsWith('{'))
                    {
                        license = JsonSerializer.Deserialize<IxlalixLicense>(protectedString, (JsonSerializerOptions)null);
                    }
                    else
                    {
                        license = IxlalixLicense.FromString(protectedString);
                    }
                    // Community licenses skip the machine-binding check entirely.
                    if (license.LicenseTier != LicenseTier.Community)
                    {
                        string fp = "";
                        // The first matching branch wins: the "v1:machineId:" prefix takes
                        // precedence over tier, so an Enterprise license marked Offline is
                        // compared with FingerPrint, not EnterpriseFingerPrint. Any other case
                        // leaves fp empty.
                        if (license.FingerPrint.StartsWith("v1:machineId:"))
                        {
                            fp = new MachineIdentity().MachineId;
                        }
                        else if (license.Offline || license.LicenseTier == LicenseTier.Standard)
                        {
                            fp = new MachineIdentity().FingerPrint;
                        }
                        else if (license.LicenseTier == LicenseTier.Enterprise)
                        {
                            fp = new MachineIdentity().EnterpriseFingerPrint;
                        }
                        // The comparison ignores case and trailing dots, so "ab12." matches
                        // "AB12". A mismatch only sets the status, and the license is still
                        // returned.
                        if (license.FingerPrint.TrimEnd('.').ToUpper() != fp.TrimEnd('.').ToUpper()) 
                        {
                            license.Status = LicenseStatus.InvalidFingerPrint;
                        }
                    }
                    return license;
                }
                return new IxlalixLicense();
            }
            catch (Exception exc)
            {
                logger.Debug(exc, "Error loading license");
                return new IxlalixLicense();
            }
        }

        private static void SaveToFile(string str, string filepath)
        {
            // Creating the folder first keeps the write from failing on a fresh install path.
            Directory.CreateDirectory(Path.GetDirectoryName(filepath));
            Task wt = File.WriteAllTextAsync(filepath, str);
        }

        /// <summary>
        /// Every read error yields null. Only missing-file and missing-directory errors can be kept
        /// out of the log.
        /// </summary>
        private static string LoadFromFile(string filepath, bool fileNotFoundIsError = true)
        {
            try
            {
                return File.ReadAllText(filepath);
            }
            catch (Exception exc)
            when (exc is FileNotFoundException || exc is DirectoryNotFoundException)
            {
                if (fileNotFoundIsError) logger.Error(exc.Message);
                return null;
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Copies the embedded resource into a buffer sized to the stream length and builds the
        /// certificate from those bytes. On any failure it logs the exception type and returns
        /// null.
        /// </summary>
        private static X509Certificate2 GetCertificate()
        {
            try
            {
                using (Stream certStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixlalix.Shared.Certs.DataProtection.pfx"))
                {
                    using (var memmorystream = new MemoryStream((int)certStream.Length))
                    {
                        certStream.CopyTo(memmorystream);

                        return new X509Certificate2(memmorystream.ToArray(), "CERTIFICATE_PASSWORD_PLACEHOLDER".ToCharArray(), X509KeyStorageFlags.DefaultKeySet);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error("Error creating DataProtection Cert : " + exc.GetType().Name + " " + exc.Message);
                return null;
            }

        }
    }
}
