/*
 * Turns a RechnungenSchnittstellenArt into the German label shown for an invoice's output type.
 * Convert first lets InvoiceManager adjust the value, returns fixed labels for four exact values,
 * and otherwise picks one helper by output medium in the order OhnePDF, Ohne, PDF, none, each
 * helper naming the e-invoice format and version; a (CII) or (UBL) suffix follows. Anything that
 * is not this enum gives an empty string, and ConvertBack is unsupported.
 */
using System.Globalization;
using System.Text;
using System.Windows.Data;

using Priletra.life.Managers;

using Raldero.Types.Enums;

namespace Priletra.life.Controls;

    /// <summary>
    ///     Wird verwendet um in XAML bzw. den ListView die Ausgabeart der einzelnen Rechnung auszugeben.
    /// </summary>
    public class InvoiceInterfaceEnumToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var targetString = new StringBuilder();

            if (value is RechnungenSchnittstellenArt arte)
            {
                // Passed by reference so the manager can replace the value; every check below uses
                // the possibly changed value.
                InvoiceManager.Instance.UpgradeInterfaceType(ref arte);

                // Exact comparisons come first, so these four labels apply only when no further
                // flag is combined with them.
                if (arte == RechnungenSchnittstellenArt.Keine)
                {
                    return "Kein Belegexport";
                }
                if (arte == RechnungenSchnittstellenArt.Ohne)
                {
                    return "Druckausgabe";
                }
                if (arte == RechnungenSchnittstellenArt.OhnePDF)
                {
                    return "Druck- und PDF-Ausgabe";
                }
                if (arte == RechnungenSchnittstellenArt.PDF)
                {
                    return "Ausgabe als PDF-Dokument";
                }
                // OhnePDF is tested before Ohne and PDF, so when its flag is present it decides
                // the medium. For example, a value with the Ohne, XRechnung, Version3_0 and UBL
                // flags that matches no exact case and fails the OhnePDF test ends as
                // "Druckausgabe und Ausgabe als E-Rechnung (XRechnung Version 3.0) (UBL)".
                if (arte.HasFlag(RechnungenSchnittstellenArt.OhnePDF))
                {
                    targetString.Append(GeneratePrintAndPDFText(arte));
                }

                else if (arte.HasFlag(RechnungenSchnittstellenArt.Ohne))
                {
                    targetString.Append(GeneratePrintText(arte));
                }

                else if (arte.HasFlag(RechnungenSchnittstellenArt.PDF))
                {
                    targetString.Append(GeneratePDFText(arte));
                }

                else
                {
                    targetString.Append(GenerateTypeTextOnly(arte));
                }

                // CII wins over UBL when both flags are set, and at most one suffix is appended.
                if (arte.HasFlag(RechnungenSchnittstellenArt.CII))
                {
                    targetString.Append(" (CII)");
                }
                else if (arte.HasFlag(RechnungenSchnittstellenArt.UBL))
                {
                    targetString.Append(" (UBL)");
                }

            }
            // Also reached for null or non-enum input, which yields an empty string.
            return targetString.ToString();
        }

        /// <summary>
        /// Used when no output medium flag is present; ZUGFeRD is checked before XRechnung here.
        /// </summary>
        private string GenerateTypeTextOnly(RechnungenSchnittstellenArt art)
        {
            if (art.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD))
            {
                return "Ausgabe als E-Rechnung (ZUGFeRD " + GenerateVersionText(art) + " ohne PDF)";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.XRechnung))
            {
                return "Ausgabe als E-Rechnung (XRechnung " + GenerateVersionText(art) + ")";
            }

            return "Unbekannter Wert";
        }

        /// <summary>
        /// Unlike GenerateTypeTextOnly, XRechnung is checked before ZUGFeRD, so a value carrying
        /// both is labelled as XRechnung.
        /// </summary>
        private string GeneratePDFText(RechnungenSchnittstellenArt art)
        {
            if (art.HasFlag(RechnungenSchnittstellenArt.XRechnung))
            {
                return "PDF-Ausgabe und Ausgabe als E-Rechnung (XRechnung " + GenerateVersionText(art) + ")";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD))
            {
                return "Ausgabe als E-Rechnung (PDF-Dokument mit eingebetteter ZUGFeRD " + GenerateVersionText(art) + " bzw. Factur-X-Datei)";
            }
            return "Unbekannt";
        }

        private static string GeneratePrintText(RechnungenSchnittstellenArt art)
        {
            if (art.HasFlag(RechnungenSchnittstellenArt.XRechnung))
            {
                return "Druckausgabe und Ausgabe als E-Rechnung (XRechnung " + GenerateVersionText(art) + ")";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD))
            {
                return "Druckausgabe und Ausgabe als E-Rechnung (ZUGFeRD " + GenerateVersionText(art) + " ohne PDF)";
            }
            return "Unbekannt";
        }


        /// <summary>
        /// Returns only the first matching version in the order 1.0, 1.2, 2.2, 2.3, 3.0, so a value
        /// with several version flags names just the earliest of them in that order.
        /// </summary>
        private static string GenerateVersionText(RechnungenSchnittstellenArt art)
        {
            if (art.HasFlag(RechnungenSchnittstellenArt.Version1_0))
            {
                return "Version 1.0";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.Version1_2))
            {
                return "Version 1.2";
            }
            if (art.HasFlag(RechnungenSchnittstellenArt.Version2_2))
            {
                return "Version 2.2";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.Version2_3))
            {
                return "Version 2.3";
            }

            if (art.HasFlag(RechnungenSchnittstellenArt.Version3_0))
            {
                return "Version 3.0";
            }

            return "Unbekannte Version";
        }
        /// <summary>
        /// Unlike GenerateVersionText, appends every matching version and has no fallback, so an
        /// XRechnung value with Version1_2 gives "Druck- und PDF-Ausgabe, sowie Ausgabe als
        /// E-Rechnung (XRechnung Version 1.2)" and one without a listed version closes the
        /// parenthesis right after the format name. With neither ZUGFeRD nor XRechnung the result
        /// is empty, leaving only a possible suffix from Convert.
        /// </summary>
        private static string GeneratePrintAndPDFText(RechnungenSchnittstellenArt art)
        {
            string targetText = string.Empty;
            if (art.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD))
            {
                targetText += "Druck und Ausgabe als PDF-Dokument mit eingebetteter E-Rechnung (ZUGFeRD";
                if (art.HasFlag(RechnungenSchnittstellenArt.Version1_0))
                {
                    targetText += " Version 1.0";
                }
                if (art.HasFlag(RechnungenSchnittstellenArt.Version2_2))
                {
                    targetText += " Version 2.0";
                }

                if (art.HasFlag(RechnungenSchnittstellenArt.Version2_3))
                {
                    targetText += " Version 2.3";
                }

                targetText += " bzw. Factur-X-Datei)";
            }
            else if (art.HasFlag(RechnungenSchnittstellenArt.XRechnung))
            {
                targetText += "Druck- und PDF-Ausgabe, sowie Ausgabe als E-Rechnung (XRechnung";

                if (art.HasFlag(RechnungenSchnittstellenArt.Version1_2))
                {
                    targetText += " Version 1.2";
                }
                if (art.HasFlag(RechnungenSchnittstellenArt.Version3_0))
                {
                    targetText += " Version 3.0";
                }
                targetText += ")";
            }
            return targetText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
