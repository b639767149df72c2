// Stand-in for Aspose.Zip.Saving: the compression and encryption settings a new zip archive is written with.
namespace Aspose.Zip.Saving
{
    public abstract class CompressionSettings { }

    public class DeflateCompressionSettings : CompressionSettings { }

    public class EnhancedDeflateCompressionSettings : CompressionSettings { }

    public class StoreCompressionSettings : CompressionSettings { }

    public enum EncryptionMethod { AES128, AES192, AES256 }

    public abstract class EncryptionSettings
    {
        public string Password { get; set; }
    }

    /// <summary>ZipCrypto, the traditional PKWARE encryption.</summary>
    public class TraditionalEncryptionSettings : EncryptionSettings
    {
        public TraditionalEncryptionSettings() { }

        public TraditionalEncryptionSettings(string password) { Password = password; }
    }

    public class AesEcryptionSettings : EncryptionSettings
    {
        public AesEcryptionSettings(string password, EncryptionMethod method)
        {
            Password = password;
            Method = method;
        }

        public EncryptionMethod Method { get; }
    }

    public class ArchiveEntrySettings
    {
        public ArchiveEntrySettings(CompressionSettings compressionSettings = null, EncryptionSettings encryptionSettings = null)
        {
            CompressionSettings = compressionSettings ?? new DeflateCompressionSettings();
            EncryptionSettings = encryptionSettings;
        }

        public CompressionSettings CompressionSettings { get; }

        public EncryptionSettings EncryptionSettings { get; }
    }

    public class ArchiveSaveOptions
    {
        public string ArchiveComment { get; set; }
    }
}
