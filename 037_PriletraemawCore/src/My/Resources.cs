using System.IO;

namespace Priletra.emaw.Core.My.Resources
{
    /// <summary>
    /// Written for this project: the eM@w schemas embedded from src/Schemas (see the comment at
    /// the top of each .xsd), handed out as bytes.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] emaw_v2_11 => Get("emaw_v2_11.xsd");
        internal static byte[] emaw_v2_12 => Get("emaw_v2_12.xsd");
        internal static byte[] emaw_v2_14 => Get("emaw_v2_14.xsd");
        internal static byte[] emaw_v2_15 => Get("emaw_v2_15.xsd");
        internal static byte[] emaw_v2_16 => Get("emaw_v2_16.xsd");
        internal static byte[] emaw_v2_18 => Get("emaw_v2_18.xsd");
        internal static byte[] emawquit_v1_00 => Get("emawquit_v1_00.xsd");

        private static byte[] Get(string Name)
        {
            using var Stream = typeof(Resources).Assembly.GetManifestResourceStream("Priletra.emaw.Core.Schemas." + Name);
            using var Bytes = new MemoryStream();
            Stream.CopyTo(Bytes);
            return Bytes.ToArray();
        }
    }
}
