/*
 * Static helpers for the FinTS layer. SetLicense feeds an embedded license resource to FinLicense,
 * and two methods validate IBAN and BIC through the Galvira.Sepa types. The others turn a
 * SwiftStatementLine into display text: purpose text with SEPA tag markers stripped, and an
 * upper-case booking label. The two purpose methods share the same extraction steps, and only
 * GetPurposeText adds spacing before "DATUM".
 */
using Priletra.cash.fints.Properties;
using Galvira.FinTS;
using Galvira.Sepa;
using Galvira.Swift;
using System.Text;

namespace Priletra.cash.fints
{
    public class Helper
    {
        /// <summary>
        /// Reads the whole FinLicense byte resource as text, which StreamReader decodes using
        /// byte-order-mark detection or UTF-8, and passes that text as the token.
        /// </summary>
        public static void SetLicense()
        {
            using MemoryStream LicenseFileStream = new(Resources.FinLicense);

            LicenseFileStream.Position = 0L;

            StreamReader LicenseSR = new(LicenseFileStream);

            FinLicense.SetLicenseToken(LicenseSR.ReadToEnd());
        }

        /// <summary>
        /// Validates the value returned by SepaIBAN.Capture for the input, not the raw string.
        /// </summary>
        public static bool IBANisValid(string IBAN)
        {
            return (SepaIBAN.IsValid(SepaIBAN.Capture(IBAN)));
        }

        public static bool BICisValid(string BIC)
        {
            return (SepaBIC.IsValid(BIC));
        }

        /// <summary>
        /// Uses the SEPA purpose when it is non-empty and otherwise the legacy purpose lines, then
        /// inserts a space before "DATUM" when that word does not open the text.
        /// </summary>
        public static string GetPurposeText(SwiftStatementLine StatementLine)
        {
            string PurpText;

            if (string.IsNullOrEmpty(StatementLine.SepaPaymtPurpose))
            {
                // AppendLine puts a line break after every line, including the last, so this
                // branch always ends with a newline when PaymtPurpose has entries.
                StringBuilder PaymtPurpBuilder = new();
                foreach (string Zeile in StatementLine.PaymtPurpose)
                    PaymtPurpBuilder.AppendLine(Zeile);

                PurpText = PaymtPurpBuilder.ToString();
            }
            else
            {
                PurpText = StatementLine.SepaPaymtPurpose;
                // till Moved to SEPA 5 SEPA remittance purpose was tagged. Till we get 
                // better knowledge of Bankingstructure SEPA5, we simply remove this tagging.
                string[] TagGroupToRemove = ["IBAN+", "BIC+", "EREF+", "KREF+", "MREF+", "CRED+", "DEBT+", "ABWA+", "ABWS+", "CAMT+", "OAMT+"];
                // Splitting on the markers drops the markers themselves and joins the remaining
                // pieces with nothing in between. For example, "EREF+123KREF+abc" becomes
                // "123abc".
                string[] Feldliste = PurpText.Split(TagGroupToRemove, StringSplitOptions.RemoveEmptyEntries);
                PurpText = string.Join(string.Empty, Feldliste);
           }

            // IndexOf finds only the first occurrence, so when the text starts with "DATUM"
            // nothing is changed. Otherwise every "DATUM" gets a leading space, and the following
            // Replace merges the resulting double spaces. For example, "XDATUM 01" becomes "X
            // DATUM 01", and "X DATUM" goes through "X  DATUM" back to "X DATUM".
            if (PurpText.Contains("DATUM") && PurpText.IndexOf("DATUM") > 0)
            {
                PurpText = PurpText.Replace("DATUM", " DATUM");
                PurpText = PurpText.Replace("  ", " ");
            }
            return PurpText;
        }


        /// <summary>
        /// Same extraction and tag stripping as GetPurposeText, but without the "DATUM" spacing
        /// step.
        /// </summary>
        public static string GetPreviousPurposeText(SwiftStatementLine StatementLine)
        {
            string PurpText;

            if (string.IsNullOrEmpty(StatementLine.SepaPaymtPurpose))
            {
                StringBuilder PaymtPurpBuilder = new();
                foreach (string Zeile in StatementLine.PaymtPurpose)
                    PaymtPurpBuilder.AppendLine(Zeile);

                PurpText = PaymtPurpBuilder.ToString();
            }
            else
            {
                PurpText = StatementLine.SepaPaymtPurpose;
                string[] TagGroupToRemove = ["IBAN+", "BIC+", "EREF+", "KREF+", "MREF+", "CRED+", "DEBT+", "ABWA+", "ABWS+", "CAMT+", "OAMT+"];
                string[] Feldliste = PurpText.Split(TagGroupToRemove, StringSplitOptions.RemoveEmptyEntries);
                PurpText = string.Join(string.Empty, Feldliste);
            }

            return PurpText;
        }

        /// <summary>
        /// Starts from EntryText, or from a label chosen by ZkaTranCode when EntryText is null. It
        /// then repairs two known spellings, turns ASCII umlaut digraphs into umlauts, and returns
        /// the text in upper case.
        /// </summary>
        public static string GetEntryText(SwiftStatementLine StatementLine)
        {
            string QueueText = StatementLine.EntryText;
            if (QueueText == null)
            {
                // Only codes 004, 005, 008, 013, 020, 051 and 052 have their own label, and any
                // other code, including null, gets "Sonstige Buchung". QueueText is therefore
                // non-null from here on.
                switch (StatementLine.ZkaTranCode)
                {
                    case "004": QueueText = "Lastschrift"; break;
                    case "005": QueueText = "Lastschrift"; break;
                    case "008": QueueText = "Dauerauftrag"; break;
                    case "013": QueueText = "EU-Standardüberweisung"; break;
                    case "020": QueueText = "Überweisung"; break;
                    case "051": QueueText = "Überweisungsgutschrift"; break;
                    case "052": QueueText = "Dauerauftragsgutschrift"; break;
                    default: QueueText = "Sonstige Buchung"; break;
                }
            }
            // Repairs a text missing its leading "Ü". Any text starting with "R" and ending in
            // "belastung" is replaced as a whole by "Rückbelastung".
            if (QueueText == "berweisung")
                QueueText = "Überweisung";
            if (QueueText.EndsWith("belastung") && QueueText.StartsWith("R"))
                QueueText = "Rückbelastung";

            // The first nine replacements turn digraphs into umlauts, and the last six restore
            // "aue" and "eue" sequences that the first step broke. For example, "Steuer" becomes
            // "Steür" after "ue", and "eü" turns it back into "Steuer".
            QueueText = QueueText.Replace("UE", "Ü")
                                 .Replace("Ue", "Ü")
                                 .Replace("ue", "ü")
                                 .Replace("OE", "Ö")
                                 .Replace("Oe", "Ö")
                                 .Replace("oe", "ö")
                                 .Replace("AE", "Ä")
                                 .Replace("Ae", "Ä")
                                 .Replace("ae", "ä")
                                 .Replace("AÜ", "AUE")
                                 .Replace("Aü", "Aue")
                                 .Replace("aü", "aue")
                                 .Replace("EÜ", "EUE")
                                 .Replace("Eü", "Eue")
                                 .Replace("eü", "eue");
            if (QueueText == "DAÜRAUFTRAG")
                QueueText = "DAUERAUFTRAG";
            // Upper-casing happens last, so umlauts produced above also come out in capitals, for
            // example "Überweisung" becomes "ÜBERWEISUNG".
            return QueueText.ToUpper();
        }
    }
}
