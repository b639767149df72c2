// Stand-in for the Licenser classes of Xceed FileSystem, Zip and Compression 6.3: they hold the key the program sets.
namespace Xceed.FileSystem
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.Zip
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.Compression
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}

namespace Xceed.Compression.Formats
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
