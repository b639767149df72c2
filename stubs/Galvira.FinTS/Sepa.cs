// Stand-in for the Galvira FinTS banking library (not served here): IBAN/BIC checks (ISO 13616
// mod 97-10 and country lengths, ISO 9362), SEPA documents as the callers pass them on, and the
// Verification of Payee results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Galvira.Sepa
{
    public class SepaIBAN
    {
        // IBAN lengths of the SEPA countries (ISO 13616 registry).
        private static readonly Dictionary<string, int> g_vLengths = new Dictionary<string, int>
        {
            { "AD", 24 }, { "AT", 20 }, { "BE", 16 }, { "BG", 22 }, { "CH", 21 }, { "CY", 28 }, { "CZ", 24 },
            { "DE", 22 }, { "DK", 18 }, { "EE", 20 }, { "ES", 24 }, { "FI", 18 }, { "FR", 27 }, { "GB", 22 },
            { "GI", 23 }, { "GR", 27 }, { "HR", 21 }, { "HU", 28 }, { "IE", 22 }, { "IS", 26 }, { "IT", 27 },
            { "LI", 21 }, { "LT", 20 }, { "LU", 20 }, { "LV", 21 }, { "MC", 27 }, { "MT", 31 }, { "NL", 18 },
            { "NO", 15 }, { "PL", 28 }, { "PT", 25 }, { "RO", 24 }, { "SE", 24 }, { "SI", 19 }, { "SK", 24 },
            { "SM", 27 }, { "VA", 22 },
        };

        public SepaIBAN(string sIBAN)
        {
            if (!IsValid(sIBAN))
                throw new ArgumentException("Ungültige IBAN: " + sIBAN);
            IBAN = sIBAN;
        }

        public string IBAN { get; private set; }

        public override string ToString() { return IBAN; }

        /// <summary>Takes an IBAN as typed (blanks, lower case, "IBAN" in front) into its plain form.</summary>
        public static string Capture(string sText)
        {
            if (sText == null)
                return null;
            string s = Regex.Replace(sText, @"\s", "").ToUpperInvariant();
            if (s.StartsWith("IBAN"))
                s = s.Substring(4);
            return s;
        }

        public static string GetCountryCode(string sIBAN)
        {
            return sIBAN == null || sIBAN.Length < 2 ? null : sIBAN.Substring(0, 2);
        }

        /// <summary>Plain form only: country, check digits, BBAN; right length for known countries;
        /// mod 97 of the rearranged number is 1.</summary>
        public static bool IsValid(string sIBAN)
        {
            if (sIBAN == null || !Regex.IsMatch(sIBAN, @"^[A-Z]{2}[0-9]{2}[A-Z0-9]{11,30}$"))
                return false;
            int nLength;
            if (g_vLengths.TryGetValue(sIBAN.Substring(0, 2), out nLength) && sIBAN.Length != nLength)
                return false;
            string s = sIBAN.Substring(4) + sIBAN.Substring(0, 4);
            int nRest = 0;
            foreach (char c in s)
            {
                int n = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
                nRest = (n > 9 ? nRest * 100 + n : nRest * 10 + n) % 97;
            }
            return nRest == 1;
        }
    }

    public class SepaBIC
    {
        public SepaBIC(string sBIC)
        {
            if (!IsValid(sBIC))
                throw new ArgumentException("Ungültige BIC: " + sBIC);
            BIC = sBIC;
        }

        public string BIC { get; private set; }

        public override string ToString() { return BIC; }

        public static string Capture(string sText)
        {
            return sText == null ? null : Regex.Replace(sText, @"\s", "").ToUpperInvariant();
        }

        /// <summary>ISO 9362: 4 letters institute, 2 letters country, 2 letters/digits location,
        /// optional 3 letters/digits branch.</summary>
        public static bool IsValid(string sBIC)
        {
            return sBIC != null && Regex.IsMatch(sBIC, @"^[A-Z]{4}[A-Z]{2}[A-Z0-9]{2}([A-Z0-9]{3})?$");
        }
    }

    /// <summary>A SEPA document (pain XML) handed on to a SEPA order as it is.</summary>
    public partial class SepaDocument
    {
        public SepaDocument(string sXml) { Xml = sXml; }

        public string Xml { get; private set; }

        public static SepaDocument NewDocument(Stream aStream)
        {
            using (StreamReader r = new StreamReader(aStream, Encoding.UTF8, true, 1024, true))
                return new SepaDocument(r.ReadToEnd());
        }
    }
}

namespace Galvira.Sepa.VerificationOfPayee
{
    public enum VopOption
    {
        None = 0,
        ConfirmCheckResponse = 1,
    }

    public enum VopStatusCode
    {
        Success = 0,
        ClosestMatch = 1,
        Decline = 2,
        Unavailable = 3,
        NotApplicable = 4,
        Pending = 5,
        // the names 053's payee check reads: match, close match, no match, not possible, not offered
        Verified = Success,
        Close = ClosestMatch,
        Different = Decline,
        Undetermined = Unavailable,
        NotSupported = NotApplicable,
    }

    public class VopTransactionResult
    {
        public int OriginalTransactionIndex { get; set; }
        public VopStatusCode StatusCode { get; set; }
        public string Caption { get; set; }
        public string OriginalCreditorName { get; set; }
        public SepaIBAN OriginalCreditorAccountIBAN { get; set; }
        /// <summary>The name the payee's bank holds, sent back on a close match.</summary>
        public string CorrectCreditorName { get; set; }
        /// <summary>The bank's explanatory text.</summary>
        public string Description { get; set; }
    }

    public class VopResult
    {
        public string Narrative { get; set; }
        public List<VopTransactionResult> TransactionResults { get; } = new List<VopTransactionResult>();
        public int StatusCount { get { return TransactionResults.Count; } }
        public bool HaveTransactionResults { get { return TransactionResults.Count > 0; } }
        public int GetStatusCount(VopStatusCode nCode) { return TransactionResults.Count(t => t.StatusCode == nCode); }
    }
}
