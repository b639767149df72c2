using System.IO;

namespace Priletra.openQcat.Properties {
    /// <summary>
    /// The embedded resources of this assembly: Systematik is the KURSNET classification
    /// (KURSNET/Systematik.xml, an openQCAT catalogue of classification groups).
    /// </summary>
    internal class Resources {
        internal static byte[] Systematik {
            get {
                using(Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Priletra.openQcat.KURSNET.Systematik.xml"))
                using(MemoryStream buffer = new MemoryStream()) {
                    stream.CopyTo(buffer);
                    return buffer.ToArray();
                }
            }
        }
    }
}
