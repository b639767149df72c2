/*
 * Turns a BAMF XML document into an HTML string for viewing. GenerateHtmlCode first looks for a
 * compiled XSL transform in MemoryCache.Default under the key "type|version". On a miss,
 * InitializeCachedTransformer picks an embedded stylesheet resource by type and version, compiles
 * it and caches it with a five-minute sliding expiration. The XML is then transformed into a
 * memory stream and read back as a string. InjectCssInHtmlString finally swaps the stylesheet's
 * external CSS import for the embedded CSS inlined into the head.
 */
using Version = System.Version;
using System;
using System.IO;
using System.Runtime;
using System.Runtime.Caching;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

using Raldero.bamf.inge;
using Raldero.Types.IO;

namespace Priletra.life {
    public static class IngeHtmlHelper {
        /// <summary>
        /// Stays null until the first call assigns the process-wide default MemoryCache, which
        /// every transform shares.
        /// </summary>
        private static ObjectCache TransformerCache = null;
        /// <summary>
        /// Öffentliche Methode - Erzeugt einen HtmlView  eines Bamf-XmlFiles dem übergebenen Typs.
        /// </summary>
        /// <param name="XmlStream"> Inhalt der Datei in Form eines Memory-streams.</param>
        /// <param name="Typ"> BAMF-Datentypen </param>
        /// <returns> HMTL-string (für einen Web-Brwoser-View</returns>
        internal static string GenerateHtmlCode(Stream XmlStream, BamfDatentypen Typ, Version Version) {


            if (TransformerCache == null)
                TransformerCache = MemoryCache.Default;

            // For example, type Kursbeginn with Version 2.1 gives the key "Kursbeginn|2.1".
            string CacheKey = $"{Typ}|{Version}";

            // The "as" cast yields null both for a key that was never cached and for an entry that
            // expired.
            var transForm = TransformerCache[CacheKey] as XslCompiledTransform;

            if (transForm == null)
                transForm = InitializeCachedTransformer(CacheKey, Typ, Version);

            // Rewinds the stream so that the reader starts at the beginning even if the caller has
            // already written or read it.
            XmlStream.Position = 0;
            XmlReader xmlreader = XmlReader.Create(XmlStream);

            MemoryStream ms = new MemoryStream();
            // Uses the stylesheet's own output settings, so the writer follows its xsl:output
            // declaration.
            XmlWriter writer = XmlWriter.Create(ms, transForm.OutputSettings);
            transForm.Transform(xmlreader, writer);
            // Rewinds the result stream so that the StreamReader reads the HTML from the start.
            ms.Position = 0;

            var reader = new StreamReader(ms);
            var html = reader.ReadToEnd();
            reader.Close();
            ms.Close();
            xmlreader.Close();
            return InjectCssInHtmlString(ref html);
        }

        /// <summary>
        /// Delegate - Erzeugt einen gecachten XSL-Transformer für einen methodisch übergebenen BAMF-Typen
        /// Cache Policy: Sliding Cache für 5 Minuten.
        /// </summary>
        /// <param name="CacheKey"> Eindeutige Schlüsselidentifikation eines XLS-Transformer = eine Paramateridentifkation eines Typs im 5-Minutenzeitraum.</param>
        /// <param name="Typ"> BAMF-Datentypen </param>
        /// <returns>XslCompiledTransform</returns>
        private static XslCompiledTransform InitializeCachedTransformer(string CacheKey, BamfDatentypen Typ, Version Version) {

            // Raw bytes of the embedded XSL stylesheet that is selected for the type and version.
            byte[] demformatresource;
            switch (Typ) {
                case BamfDatentypen.AnmeldungErstverfahren:
                    // The match compares exact strings: Version(2,0) gives "2.0", but
                    // Version(2,0,0) gives "2.0.0" and falls to the else branch. For the types
                    // that switch on it, Version must not be null.
                    if (Version.ToString() == "2.0")
                        demformatresource = My.Resources.Resources.AnmeldungErstverfahren_2_0;
                    else
                        demformatresource = My.Resources.Resources.AnmeldungErstverfahren_2_3;
                    break;
                case BamfDatentypen.AnmeldungWiederholverfahren:
                    if (Version.ToString() == "2.0")
                        demformatresource = My.Resources.Resources.AnmeldungWdhVerfahren_2_0;
                    else
                        demformatresource = My.Resources.Resources.AnmeldungWdhVerfahren_2_3;
                    break;
                case BamfDatentypen.Kursbeginn:
                    // Versions 2.0 to 2.2 map to their own stylesheets, and any other version
                    // string, such as "2.3" or "2.0.0", uses the 2.3 stylesheet.
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursbeginnMelden_2_0;
                            break;
                        case "2.1":
                            demformatresource = My.Resources.Resources.KursbeginnMelden_2_1;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursbeginnMelden_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursbeginnMelden_2_3;
                            break;
                    }
                    break;
                // Teilnehmerauskunft, Sprachtest, KursplanStornieren, KursplanAuskunft and
                // Kursortänderung have a single stylesheet each, so the version is ignored for
                // them.
                case BamfDatentypen.Teilnehmerauskunft:
                    demformatresource = My.Resources.Resources.TeilnehmerAuskunft_2_0;
                    break;
                case BamfDatentypen.Sprachtest:
                    demformatresource = My.Resources.Resources.SprachtestMelden_2_0;
                    break;
                case BamfDatentypen.KursplanErfassen:
                    // There is no 2.1 case here, so "2.1" falls through to the 2.3 stylesheet.
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursplanErfassen_2_0;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursplanErfassen_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursplanErfassen_2_3;
                            break;
                    }
                    break;
                case BamfDatentypen.KursplanAktualisieren:
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursplanAktualisieren_2_0;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursplanAktualisieren_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursplanAktualisieren_2_3;
                            break;
                    }
                    break;
                case BamfDatentypen.KursplanStornieren:
                    demformatresource = My.Resources.Resources.KursplanStornieren_2_0;
                    break;
                case BamfDatentypen.KursplanAuskunft:
                    demformatresource = My.Resources.Resources.KursplanAuskunft;
                    break;
                case BamfDatentypen.Kursabschnittsbeginn:
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursabschnittsbeginnMelden_2_0;
                            break;
                        case "2.1":
                            demformatresource = My.Resources.Resources.KursabschnittsbeginnMelden_2_1;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursabschnittsbeginnMelden_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursabschnittsbeginnMelden_2_3;
                            break;
                    }
                    break;
                case BamfDatentypen.Kursabschnittsaktualisierung:
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursabschnittAktualisieren_2_0;
                            break;
                        case "2.1":
                            demformatresource = My.Resources.Resources.KursabschnittAktualisieren_2_1;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursabschnittAktualisieren_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursabschnittAktualisieren_2_3;
                            break;
                    }
                    break;
                case BamfDatentypen.Kursortänderung:
                    demformatresource = My.Resources.Resources.KursortÄnderung_2_0;
                    break;
                case BamfDatentypen.Kursauskunft:
                    switch (Version.ToString()) {
                        case "2.0":
                            demformatresource = My.Resources.Resources.KursAuskunft_2_0;
                            break;
                        case "2.1":
                            demformatresource = My.Resources.Resources.KursAuskunft_2_1;
                            break;
                        case "2.2":
                            demformatresource = My.Resources.Resources.KursAuskunft_2_2;
                            break;
                        default:
                            demformatresource = My.Resources.Resources.KursAuskunft_2_3;
                            break;
                    }
                    break;
                case BamfDatentypen.LiDPruefungErfassen:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.LiDPruefungErfassen_2_3;
                    else
                        demformatresource = My.Resources.Resources.LiDPruefungErfassen_2_3;
                    break;
                case BamfDatentypen.LiDPruefungAktualisieren:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.LiDPruefungAktualisieren_2_3;
                    else
                        demformatresource = My.Resources.Resources.LiDPruefungAktualisieren_2_3;
                    break;
                case BamfDatentypen.LiDPruefungStornieren:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.LiDPruefungStornieren_2_3;
                    else
                        demformatresource = My.Resources.Resources.LiDPruefungStornieren_2_3;
                    break;
                case BamfDatentypen.LiDPruefungAuskunft:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.LiDPruefungAuskunft_2_3;
                    else
                        demformatresource = My.Resources.Resources.LiDPruefungAuskunft_2_3;
                    break;
                case BamfDatentypen.LiDPruefungTeilnehmendeMelden:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.LiDPruefungTeilnehmendeMelden_2_3;
                    else
                        demformatresource = My.Resources.Resources.LiDPruefungTeilnehmendeMelden_2_3;
                    break;
                case BamfDatentypen.AbrechnungAbschnittMelden:
                    if (Version.ToString() == "2.3")
                        demformatresource = My.Resources.Resources.AbrechnungAbschnittMeldenSchema_2_3;
                    else
                        demformatresource = My.Resources.Resources.AbrechnungAbschnittMeldenSchema_2_3;
                    break;
                default:
                    // An unsupported type throws before anything is compiled or cached.
                    throw new Exception($"BAMF-Typ {Typ} ist nicht für die Transformation erlaubt.");
            }

            // Sliding Expiration = 5 Minuten.
            var policy = new CacheItemPolicy { SlidingExpiration = new TimeSpan(0, 5, 0) };

            // Compiled once per cache key and then reused until five minutes pass without a
            // lookup.
            var transform = new XslCompiledTransform();

            // Load reads the whole stylesheet, and the using block disposes the reader.
            using (var reader = XmlReader.Create(new MemoryStream(demformatresource))) {
                transform.Load(reader);
                reader.Close();
            }

            // Set replaces any entry already stored under this key.
            TransformerCache.Set(CacheKey, transform, policy, null);

            return transform;
        }

        /// <summary>
        /// Delegate - Injeziert einen (sehr sehr) statischen HtmlInhalt in einen HTML-string (Hilfsmitteldelegate). 
        /// </summary>
        /// <param name="htmlCode"> HTML-XBrowser-Seite einer BAMF-xml-Datei </param>
        /// <returns>HtmlCode mit Priletra-Stylesheet </returns>
        internal static string InjectCssInHtmlString(ref string htmlCode) {
            // StringBuilder.Replace changes every occurrence, not only the first.
            var html = new StringBuilder(htmlCode);
            using (StreamReader csstreamreader = new StreamReader(new MemoryStream(My.Resources.Resources.Emaw_Styles_css))) {
                // Removes the stylesheet's import of the external CSS file; the match is exact,
                // including the two spaces, so any other spelling stays in the HTML.
                html.Replace("<style type=\"text/css\"><!--@import  url(\"Emaw-Styles.css\");--></style>", "");
                // Inlines the embedded CSS before each closing head tag, and HTML without a head
                // tag gets no CSS.
                html.Replace("</head>", "<style>" + csstreamreader.ReadToEnd() + "</style></head>");
                return html.ToString();
            }
        }

    }
}
