// Stand-in for the Galvira FinTS banking library (not served here): SWIFT MT940 statements as the
// callers read them (fields :20:, :25:, :28C:, :60F/M:, :61:, :86:, :62F/M:), and text wrapping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galvira.Sepa;

namespace Galvira.Swift
{
    /// <summary>A date as SWIFT writes it (YYMMDD); default is the empty date.</summary>
    public struct SwiftDate
    {
        private readonly DateTime m_tDate;

        public SwiftDate(DateTime tDate) { m_tDate = tDate.Date; }

        public SwiftDate(int nYear, int nMonth, int nDay) { m_tDate = new DateTime(nYear, nMonth, nDay); }

        public bool IsEmpty { get { return m_tDate == default(DateTime); } }
        public bool IsNull { get { return IsEmpty; } }

        public DateTime ToDateTime() { return m_tDate; }

        /// <summary>YYMMDD, years 00-79 taken as 20xx.</summary>
        public static SwiftDate ParseYYMMDD(string s)
        {
            int y = int.Parse(s.Substring(0, 2), CultureInfo.InvariantCulture);
            return new SwiftDate(y < 80 ? 2000 + y : 1900 + y, int.Parse(s.Substring(2, 2), CultureInfo.InvariantCulture), int.Parse(s.Substring(4, 2), CultureInfo.InvariantCulture));
        }

        public override string ToString() { return IsEmpty ? "" : m_tDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
    }

    /// <summary>A balance field (:60F:, :62F: ...): mark, date, currency and amount.</summary>
    public class SwiftBalance
    {
        public string DebitCreditMark { get; set; }
        public SwiftDate Date { get; set; }
        public string Currency { get; set; }
        public decimal Value { get; set; }
        /// <summary>Signed amount: negative for debit balances.</summary>
        public decimal DecValue { get { return DebitCreditMark == "D" ? -Value : Value; } }
        public decimal Amount { get { return Value; } }
        /// <summary>C or D.</summary>
        public string DebitCreditFlag { get { return DebitCreditMark; } }

        internal static SwiftBalance Parse(string s)
        {
            return new SwiftBalance
            {
                DebitCreditMark = s.Substring(0, 1),
                Date = SwiftDate.ParseYYMMDD(s.Substring(1, 6)),
                Currency = s.Substring(7, 3),
                Value = SwiftStatementLine.ParseAmount(s.Substring(10)),
            };
        }
    }

    /// <summary>One booking: the :61: field and the :86: field after it (German ZKA layout with
    /// ?nn subfields).</summary>
    public partial class SwiftStatementLine
    {
        public SwiftDate ValueDate { get; set; }
        public SwiftDate EntryDate { get; set; }
        /// <summary>C, D, RC or RD.</summary>
        public string DebitCreditMark { get; set; }
        public decimal Value { get; set; }
        public string ZkaTranCode { get; set; }
        public string EntryText { get; set; }
        public string PrimaNotaNo { get; set; }
        public string[] PaymtPurpose { get; set; } = new string[0];
        /// <summary>The purpose lines joined, when they carry SEPA tags (EREF+, SVWZ+, ...); else null.</summary>
        public string SepaPaymtPurpose { get; set; }
        public string EndToEndId { get; set; }
        public string PayeePayerBankCode { get; set; }
        public string PayeePayerAcctNo { get; set; }
        /// <summary>?32 and ?33 of the :86: field.</summary>
        public string PayeePayerName { get; set; }
        /// <summary>?34: the text key extension.</summary>
        public string TextKeyExt { get; set; }
        /// <summary>The :61: transaction type (e.g. NTRF), the customer's and the bank's reference
        /// and the supplementary details on the field's second line.</summary>
        public string TranTypeIdCode { get; set; }
        public string OwnerRef { get; set; }
        public string BankRef { get; set; }
        public string SupplementaryDetails { get; set; }
        /// <summary>The statement's currency (the opening balance's).</summary>
        public string Currency { get; set; }
        /// <summary>SEPA purpose tags: CRED+, MREF+, ABWA+ (ultimate originator), ABWE+ (ultimate
        /// payee).</summary>
        public string CreditorId { get; set; }
        public string MandateId { get; set; }
        public string UltimateOriginatorName { get; set; }
        public string UltimatePayeePayerName { get; set; }
        /// <summary>D and RD book on the debit side (as the mark's "C" books on the credit side).</summary>
        public bool IsDebit { get { return DebitCreditMark != null && DebitCreditMark.Contains("D"); } }
        public bool IsReversal { get { return DebitCreditMark != null && DebitCreditMark.StartsWith("R"); } }
        /// <summary>Signed amount: negative on the debit side.</summary>
        public decimal DecValue { get { return IsDebit ? -Value : Value; } }

        private static readonly Regex g_r61 = new Regex(@"^(\d{6})(\d{4})?(RC|RD|C|D)([A-Z])?(\d+,\d*)([NFS][A-Z0-9]{3})([^/\r\n]{0,16})(?://([^\r\n]{0,16}))?", RegexOptions.Compiled);
        private static readonly Regex g_rSepaTag = new Regex(@"^[A-Z]{4}\+", RegexOptions.Compiled);

        internal static decimal ParseAmount(string s)
        {
            return decimal.Parse(s.Replace(',', '.').TrimEnd('.'), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads a :61: field value and the :86: value that follows it (or null).</summary>
        public static SwiftStatementLine Parse(string s61, string s86)
        {
            Match m = g_r61.Match(s61);
            if (!m.Success)
                throw new FormatException("Ungültiges Feld :61: \"" + s61 + "\"");
            SwiftStatementLine aLine = new SwiftStatementLine();
            aLine.ValueDate = SwiftDate.ParseYYMMDD(m.Groups[1].Value);
            aLine.EntryDate = aLine.ValueDate;
            if (m.Groups[2].Success)
            {
                DateTime v = aLine.ValueDate.ToDateTime();
                DateTime e = new DateTime(v.Year, int.Parse(m.Groups[2].Value.Substring(0, 2)), int.Parse(m.Groups[2].Value.Substring(2, 2)));
                // A booking in January for a December value date (or the reverse) crosses the year.
                if (e.Month == 1 && v.Month == 12) e = e.AddYears(1);
                else if (e.Month == 12 && v.Month == 1) e = e.AddYears(-1);
                aLine.EntryDate = new SwiftDate(e);
            }
            aLine.DebitCreditMark = m.Groups[3].Value;
            aLine.Value = ParseAmount(m.Groups[5].Value);
            aLine.TranTypeIdCode = m.Groups[6].Value;
            aLine.OwnerRef = m.Groups[7].Value;
            aLine.BankRef = m.Groups[8].Success ? m.Groups[8].Value : null;
            int nBreak = s61.IndexOf('\n');
            if (nBreak >= 0 && nBreak < s61.Length - 1)
                aLine.SupplementaryDetails = s61.Substring(nBreak + 1).Trim();
            if (s86 != null)
                aLine._Parse86(s86);
            return aLine;
        }

        private void _Parse86(string s86)
        {
            string s = s86.Replace("\r", "").Replace("\n", "");
            if (s.Length >= 3 && char.IsDigit(s[0]) && char.IsDigit(s[1]) && char.IsDigit(s[2]))
                ZkaTranCode = s.Substring(0, 3);
            if (s.Length <= 3 || s[3] != '?')
            {
                // Unstructured: the whole text is the purpose.
                PaymtPurpose = new[] { s.Length > 3 && ZkaTranCode != null ? s.Substring(3) : s };
                return;
            }
            List<string> vPurpose = new List<string>();
            foreach (string sField in s.Substring(4).Split('?'))
            {
                if (sField.Length < 2)
                    continue;
                int nCode;
                if (!int.TryParse(sField.Substring(0, 2), out nCode))
                    continue;
                string sValue = sField.Substring(2);
                if (nCode == 0) EntryText = sValue;
                else if (nCode == 10) PrimaNotaNo = sValue;
                else if ((nCode >= 20 && nCode <= 29) || (nCode >= 60 && nCode <= 63)) vPurpose.Add(sValue);
                else if (nCode == 30) PayeePayerBankCode = sValue;
                else if (nCode == 31) PayeePayerAcctNo = sValue;
                else if (nCode == 32 || nCode == 33) PayeePayerName += sValue;
                else if (nCode == 34) TextKeyExt = sValue;
            }
            PaymtPurpose = vPurpose.ToArray();
            if (vPurpose.Count > 0 && g_rSepaTag.IsMatch(vPurpose[0]))
            {
                SepaPaymtPurpose = string.Concat(vPurpose);
                EndToEndId = SepaTag("EREF");
                CreditorId = SepaTag("CRED");
                MandateId = SepaTag("MREF");
                UltimateOriginatorName = SepaTag("ABWA");
                UltimatePayeePayerName = SepaTag("ABWE");
            }
        }
    }

    public partial class SwiftStatementLine
    {
        private string SepaTag(string sTag)
        {
            Match e = Regex.Match(SepaPaymtPurpose, sTag + @"\+(.*?)(?=[A-Z]{4}\+|$)");
            return e.Success ? e.Groups[1].Value.Trim() : null;
        }
    }

    /// <summary>Gives the MT940 text of one or more messages field by field.</summary>
    public class SwiftStatementReader
    {
        private readonly string m_sText;

        public SwiftStatementReader(string sText) { m_sText = sText ?? ""; }

        public SwiftStatementReader(Stream aStream)
        {
            using (StreamReader r = new StreamReader(aStream, Encoding.GetEncoding("ISO-8859-1"), true, 1024, true))
                m_sText = r.ReadToEnd();
        }

        /// <summary>Fields as (tag, value) in order; a line "-" ends a message and is given as ("-", "").</summary>
        internal IEnumerable<KeyValuePair<string, string>> ReadFields()
        {
            string sTag = null;
            StringBuilder aValue = new StringBuilder();
            foreach (string sRaw in m_sText.Replace("\r\n", "\n").Split('\n'))
            {
                string sLine = sRaw.TrimEnd('\r');
                Match m = Regex.Match(sLine, @"^:(\d\d[A-Z]?):(.*)$");
                if (m.Success || sLine.Trim() == "-")
                {
                    if (sTag != null)
                        yield return new KeyValuePair<string, string>(sTag, aValue.ToString());
                    sTag = null;
                    aValue.Clear();
                    if (!m.Success)
                    {
                        yield return new KeyValuePair<string, string>("-", "");
                        continue;
                    }
                    sTag = m.Groups[1].Value;
                    aValue.Append(m.Groups[2].Value);
                }
                else if (sTag != null)
                {
                    // A continuation line; :86: text runs on without a break.
                    if (sTag != "86") aValue.Append('\n');
                    aValue.Append(sLine);
                }
            }
            if (sTag != null)
                yield return new KeyValuePair<string, string>(sTag, aValue.ToString());
        }
    }

    /// <summary>One MT940 (or MT942) message.</summary>
    public class Swift9xxBase
    {
        /// <summary>:28C: statement and sheet number; 0 and null where the bank gives none.</summary>
        public int StatementNumber { get; private set; }
        public int? SequenceNumber { get; private set; }
        /// <summary>:20: and :21:.</summary>
        public string TransactionReference { get; private set; }
        public string RelatedReference { get; private set; }
        /// <summary>:25: as written ("bank code/account number" or "BIC/IBAN"), and its parts.</summary>
        public string AccountIdentification { get; private set; }
        public string AccountBankCode { get; private set; }
        public string AccountNumber { get; private set; }
        public string AccountBIC { get; private set; }
        public string AccountIBAN { get; private set; }
        public SwiftBalance OpeningBalance { get; private set; }
        /// <summary>:62F:/:62M: and :64:.</summary>
        public SwiftBalance ClosingBalance { get; private set; }
        public SwiftBalance ClosingAvailableBalance { get; private set; }
        public ArrayList StatementLines { get; } = new ArrayList();

        public static Swift9xxBase[] ReadAllMessages(Stream aStream, int nMessageType)
        {
            return ReadAllMessages(new SwiftStatementReader(aStream), nMessageType);
        }

        public static Swift9xxBase[] ReadAllMessages(SwiftStatementReader aReader, int nMessageType)
        {
            List<Swift9xxBase> vMessages = new List<Swift9xxBase>();
            Swift9xxBase aMsg = null;
            string s61 = null;
            foreach (KeyValuePair<string, string> f in aReader.ReadFields())
            {
                if (s61 != null && f.Key != "86")
                {
                    aMsg.StatementLines.Add(SwiftStatementLine.Parse(s61, null));
                    s61 = null;
                }
                switch (f.Key)
                {
                    case "20":
                        aMsg = new SwiftStatement();
                        aMsg.TransactionReference = f.Value.Trim();
                        vMessages.Add(aMsg);
                        break;
                    case "-":
                        aMsg = null;
                        break;
                    default:
                        if (aMsg == null)
                            throw new FormatException("Feld :" + f.Key + ": ausserhalb einer Nachricht.");
                        switch (f.Key)
                        {
                            case "21": aMsg.RelatedReference = f.Value.Trim(); break;
                            case "25": aMsg._SetAccount(f.Value.Trim()); break;
                            case "28C":
                                string[] v = f.Value.Trim().Split('/');
                                int n;
                                aMsg.StatementNumber = int.TryParse(v[0], out n) ? n : 0;
                                aMsg.SequenceNumber = v.Length > 1 && int.TryParse(v[1], out n) ? n : (int?)null;
                                break;
                            case "60F": case "60M": aMsg.OpeningBalance = SwiftBalance.Parse(f.Value.Trim()); break;
                            case "62F": case "62M": aMsg.ClosingBalance = SwiftBalance.Parse(f.Value.Trim()); break;
                            case "64": aMsg.ClosingAvailableBalance = SwiftBalance.Parse(f.Value.Trim()); break;
                            case "61": s61 = f.Value; break;
                            case "86":
                                if (s61 != null)
                                {
                                    aMsg.StatementLines.Add(SwiftStatementLine.Parse(s61, f.Value));
                                    s61 = null;
                                }
                                break;
                        }
                        break;
                }
            }
            if (s61 != null)
                aMsg.StatementLines.Add(SwiftStatementLine.Parse(s61, null));
            foreach (Swift9xxBase m in vMessages)
                foreach (SwiftStatementLine l in m.StatementLines)
                    l.Currency = m.OpeningBalance?.Currency;
            return vMessages.ToArray();
        }

        private void _SetAccount(string s)
        {
            AccountIdentification = s;
            string[] v = s.Split('/');
            string sLeft = v[0].Trim(), sRight = v.Length > 1 ? v[1].Trim() : null;
            if (sRight == null)
            {
                if (SepaIBAN.IsValid(sLeft)) AccountIBAN = sLeft;
                else AccountNumber = sLeft;
            }
            else if (SepaIBAN.IsValid(sRight))
            {
                AccountIBAN = sRight;
                if (SepaBIC.IsValid(sLeft)) AccountBIC = sLeft;
            }
            else
            {
                AccountBankCode = sLeft;
                // The account number may carry the currency after it (e.g. 0532013000EUR).
                AccountNumber = Regex.Replace(sRight, "[A-Z]{3}$", "");
            }
        }
    }

    /// <summary>One MT940 statement as ReadAllMessages gives it.</summary>
    public class SwiftStatement : Swift9xxBase
    {
    }

    /// <summary>Splits a text into lines of at most the given width.</summary>
    public class SwiftTextLines
    {
        private readonly List<string> m_vLines = new List<string>();

        public SwiftTextLines(string sText, int nMaxLength, bool fWordWrap, bool fSkipEmptyLines)
        {
            foreach (string sPara in (sText ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string s = sPara;
                if (s.Trim().Length == 0)
                {
                    if (!fSkipEmptyLines) m_vLines.Add("");
                    continue;
                }
                while (s.Length > nMaxLength)
                {
                    int n = nMaxLength;
                    if (fWordWrap)
                    {
                        int nSpace = s.LastIndexOf(' ', nMaxLength);
                        if (nSpace > 0) n = nSpace;
                    }
                    m_vLines.Add(s.Substring(0, n).TrimEnd());
                    s = s.Substring(n).TrimStart();
                }
                m_vLines.Add(s);
            }
        }

        public int Count { get { return m_vLines.Count; } }
        public string this[int nIndex] { get { return m_vLines[nIndex]; } }
    }
}
