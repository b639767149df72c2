// Stand-in for DevExpress Spreadsheet (DevExpress.Spreadsheet), not served here. Plain and
// compile-only: the encryption settings Priletra.life's spreadsheet page saves with.
namespace DevExpress.Spreadsheet
{
    public enum EncryptionType
    {
        Compatible,
        Strong
    }

    public class EncryptionSettings
    {
        public EncryptionSettings() { }
        public EncryptionSettings(string password, EncryptionType type) { Password = password; Type = type; }
        public string Password { get; set; }
        public EncryptionType Type { get; set; }
    }
}
