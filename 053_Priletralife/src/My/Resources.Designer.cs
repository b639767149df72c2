namespace Priletra.life.My.Resources {
    /// <summary>
    /// Gap: the program's binary resources (licence file, placeholder picture, check images, eM@w
    /// and InGe style sheets), read from the assembly's "Priletra.life.Resources" resources
    /// (My/Resources.resx) with the members the callers use. The licence file is not shipped, so
    /// Aspose_Total reads null: no Office licence is set (MainModule.LoadComponentLicenses reports
    /// the licence error).
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceSet resourceSet;

        internal Resources() {
        }

        /// <summary>
        /// The one (neutral) resource set, read straight from the assembly: a ResourceManager would first read
        /// the assembly's attributes for its culture fallback, and with them load the WPF assemblies.
        /// </summary>
        private static byte[] GetBytes(string name) {
            resourceSet ??= new global::System.Resources.ResourceSet(typeof(Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.resources"));
            return (byte[])resourceSet.GetObject(name);
        }

        public static byte[] Aspose_Total => GetBytes(nameof(Aspose_Total));
        public static byte[] UnknownUserPicturePng => GetBytes(nameof(UnknownUserPicturePng));
        public static byte[] Checked20 => GetBytes(nameof(Checked20));
        public static byte[] Unchecked20 => GetBytes(nameof(Unchecked20));
        public static byte[] Emaw_Styles_css => GetBytes(nameof(Emaw_Styles_css));
        public static byte[] Emaw_Styles_xslt => GetBytes(nameof(Emaw_Styles_xslt));
        // the XSL style sheets that show the BAMF InGe messages of each type and version as HTML
        public static byte[] AbrechnungAbschnittMeldenSchema_2_3 => GetBytes(nameof(AbrechnungAbschnittMeldenSchema_2_3));
        public static byte[] AnmeldungErstverfahren_2_0 => GetBytes(nameof(AnmeldungErstverfahren_2_0));
        public static byte[] AnmeldungErstverfahren_2_3 => GetBytes(nameof(AnmeldungErstverfahren_2_3));
        public static byte[] AnmeldungWdhVerfahren_2_0 => GetBytes(nameof(AnmeldungWdhVerfahren_2_0));
        public static byte[] AnmeldungWdhVerfahren_2_3 => GetBytes(nameof(AnmeldungWdhVerfahren_2_3));
        public static byte[] KursAuskunft_2_0 => GetBytes(nameof(KursAuskunft_2_0));
        public static byte[] KursAuskunft_2_1 => GetBytes(nameof(KursAuskunft_2_1));
        public static byte[] KursAuskunft_2_2 => GetBytes(nameof(KursAuskunft_2_2));
        public static byte[] KursAuskunft_2_3 => GetBytes(nameof(KursAuskunft_2_3));
        public static byte[] KursabschnittAktualisieren_2_0 => GetBytes(nameof(KursabschnittAktualisieren_2_0));
        public static byte[] KursabschnittAktualisieren_2_1 => GetBytes(nameof(KursabschnittAktualisieren_2_1));
        public static byte[] KursabschnittAktualisieren_2_2 => GetBytes(nameof(KursabschnittAktualisieren_2_2));
        public static byte[] KursabschnittAktualisieren_2_3 => GetBytes(nameof(KursabschnittAktualisieren_2_3));
        public static byte[] KursabschnittsbeginnMelden_2_0 => GetBytes(nameof(KursabschnittsbeginnMelden_2_0));
        public static byte[] KursabschnittsbeginnMelden_2_1 => GetBytes(nameof(KursabschnittsbeginnMelden_2_1));
        public static byte[] KursabschnittsbeginnMelden_2_2 => GetBytes(nameof(KursabschnittsbeginnMelden_2_2));
        public static byte[] KursabschnittsbeginnMelden_2_3 => GetBytes(nameof(KursabschnittsbeginnMelden_2_3));
        public static byte[] KursbeginnMelden_2_0 => GetBytes(nameof(KursbeginnMelden_2_0));
        public static byte[] KursbeginnMelden_2_1 => GetBytes(nameof(KursbeginnMelden_2_1));
        public static byte[] KursbeginnMelden_2_2 => GetBytes(nameof(KursbeginnMelden_2_2));
        public static byte[] KursbeginnMelden_2_3 => GetBytes(nameof(KursbeginnMelden_2_3));
        public static byte[] KursortÄnderung_2_0 => GetBytes(nameof(KursortÄnderung_2_0));
        public static byte[] KursplanAktualisieren_2_0 => GetBytes(nameof(KursplanAktualisieren_2_0));
        public static byte[] KursplanAktualisieren_2_2 => GetBytes(nameof(KursplanAktualisieren_2_2));
        public static byte[] KursplanAktualisieren_2_3 => GetBytes(nameof(KursplanAktualisieren_2_3));
        public static byte[] KursplanAuskunft => GetBytes(nameof(KursplanAuskunft));
        public static byte[] KursplanErfassen_2_0 => GetBytes(nameof(KursplanErfassen_2_0));
        public static byte[] KursplanErfassen_2_2 => GetBytes(nameof(KursplanErfassen_2_2));
        public static byte[] KursplanErfassen_2_3 => GetBytes(nameof(KursplanErfassen_2_3));
        public static byte[] KursplanStornieren_2_0 => GetBytes(nameof(KursplanStornieren_2_0));
        public static byte[] LiDPruefungAktualisieren_2_3 => GetBytes(nameof(LiDPruefungAktualisieren_2_3));
        public static byte[] LiDPruefungAuskunft_2_3 => GetBytes(nameof(LiDPruefungAuskunft_2_3));
        public static byte[] LiDPruefungErfassen_2_3 => GetBytes(nameof(LiDPruefungErfassen_2_3));
        public static byte[] LiDPruefungStornieren_2_3 => GetBytes(nameof(LiDPruefungStornieren_2_3));
        public static byte[] LiDPruefungTeilnehmendeMelden_2_3 => GetBytes(nameof(LiDPruefungTeilnehmendeMelden_2_3));
        public static byte[] SprachtestMelden_2_0 => GetBytes(nameof(SprachtestMelden_2_0));
        public static byte[] TeilnehmerAuskunft_2_0 => GetBytes(nameof(TeilnehmerAuskunft_2_0));
    }
}
