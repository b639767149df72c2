/*
 * Validation result for a certificate PIN check: a failure carries the cryptographic exception and
 * uses its message as error content, and a success carries the loaded certificate with no error
 * content.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Controls;

namespace Priletra.life.Content.Sicherheit.Zertifikate.Models
{
    internal class CertificatePinValidationResult : ValidationResult
    {
        public CertificatePinValidationResult(CryptographicException exception) : base(false, exception.Message)
        {
            Exception = exception;
        }

        public CertificatePinValidationResult(X509Certificate2 certificate) : base(true, null)
        {
            Certificate = certificate;
        }

        public X509Certificate2 Certificate { get; }
        public CryptographicException Exception { get; }
    }
}
