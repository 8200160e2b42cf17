/*
 * Encrypts and decrypts strings with ASP.NET Core data protection. Its key ring is kept in the
 * configuration folder, and those keys are protected with a certificate embedded in the assembly.
 * A shared protector is created once when the class is first used, and Protect, Unprotect and
 * IsProtected all go through it. Only cryptographic failures are caught; they are logged and
 * turned into an empty string or false.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.DataProtection.Repositories;
using Microsoft.Extensions.Configuration;
using NLog;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Hosting;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Protection
{
    public class DataProtection
    {
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Built in the static initializer, so the config folder and certificate are read once. If
        /// creation throws, the type cannot be used at all.
        /// </summary>
        private static readonly IDataProtector? _dataProtector =
            DataProtectionProvider.Create(new DirectoryInfo(ConfigurationRepository.ConfigFolder), GetCertificate())
                .CreateProtector("ixlalix");

        public static X509Certificate2 GetCertificate()
        {
            try
            {
                // A missing resource gives a null stream whose Length throws. That and a wrong
                // password both end in the catch, which returns null.
                using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixlalix.Shared.Certs.DataProtection.pfx");
                using var memoryStream = new MemoryStream((int)stream.Length);
                stream.CopyTo(memoryStream);
                return new X509Certificate2(memoryStream.ToArray(), "CERTIFICATE_PASSWORD_PLACEHOLDER".ToCharArray(), X509KeyStorageFlags.DefaultKeySet);
            }
            catch (Exception ex)
            {
                _logger.Error("Error creating DataProtection Cert : " + ex.GetType().Name + " " + ex.Message);
                return null!;
            }
        }

        /// <summary>
        /// Builds a fresh protector on each call with the same purpose string "ixlalix", so it reads
        /// values from _dataProtector as well.
        /// </summary>
        public static IDataProtector GetDataProtector()
        {
            var directoryInfo = new DirectoryInfo(ConfigurationRepository.ConfigFolder);
            var dataProtectionProvider = DataProtectionProvider.Create(directoryInfo, GetCertificate());
            return dataProtectionProvider.CreateProtector("ixlalix");
        }

        public static string Unprotect(string value)
        {
            try
            {
                // A value not produced with this key ring and purpose fails with a
                // CryptographicException and yields an empty string.
                return _dataProtector?.Unprotect(value)!;
            }
            catch (CryptographicException e)
            {
                _logger.Error(e, "Error unprotecting value");
                return "";
            }
        }

        public static string Protect(string value)
        {
            try
            {
                return _dataProtector?.Protect(value)!;
            }
            catch (CryptographicException e)
            {
                _logger.Error(e, "Error protecting value");
                return "";
            }
        }

        public static bool IsProtected(string value)
        {
            try
            {
                // Decrypts only to test the value; the plaintext is discarded.
                _dataProtector?.Unprotect(value);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }
    }
}
