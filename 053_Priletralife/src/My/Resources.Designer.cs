namespace Priletra.life.My.Resources {
    /// <summary>
    /// Gap: the program's binary resources (licence file, placeholder picture, check images, eM@w
    /// style sheets), read like Strings from the assembly's "Priletra.life.Resources" resources
    /// with the members the callers use. The part ships none of these files, so each reads null:
    /// without the licence file no Office licence is set (MainModule.LoadComponentLicenses reports
    /// the licence error).
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Priletra.life.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static byte[] GetBytes(string name) {
            try {
                return (byte[])ResourceManager.GetObject(name);
            }
            catch (global::System.Resources.MissingManifestResourceException) {
                return null;
            }
        }

        public static byte[] Aspose_Total => GetBytes(nameof(Aspose_Total));
        public static byte[] UnknownUserPicturePng => GetBytes(nameof(UnknownUserPicturePng));
        public static byte[] Checked20 => GetBytes(nameof(Checked20));
        public static byte[] Unchecked20 => GetBytes(nameof(Unchecked20));
        public static byte[] Emaw_Styles_css => GetBytes(nameof(Emaw_Styles_css));
        public static byte[] Emaw_Styles_xslt => GetBytes(nameof(Emaw_Styles_xslt));
    }
}
