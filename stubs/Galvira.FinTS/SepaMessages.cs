// Stand-in for the Galvira FinTS banking library (not served here): SEPA payment initiation messages
// (pain.001 credit transfers, pain.008 direct debits) as Priletra.life's SEPA wizard builds, writes
// and reads them, the creditor identifier check (ISO 7064 mod 97-10 as the EPC defines it for SEPA
// creditor IDs), the German SEPA character set for names and the German IBAN calculation results.
// Own code written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Galvira.Sepa
{
    public enum SepaMessageType
    {
        Unknown,
        Pain001,
        Pain002,
        Pain008,
        Camt052,
        Camt053,
        Camt054,
    }

    /// <summary>The pain versions that can be written.</summary>
    public enum SepaWellKnownMessageInfos
    {
        Pain_001_001_03,
        Pain_001_001_09,
        Pain_008_001_02,
        Pain_008_001_08,
    }

    /// <summary>Batch booking of a payment information block; Default leaves the element out.</summary>
    public enum SepaTriState
    {
        Default,
        True,
        False,
    }

    /// <summary>A message version: its type and XML namespace.</summary>
    public class SepaMessageInfo
    {
        private SepaMessageInfo(SepaMessageType nType, string sVersion)
        {
            MessageType = nType;
            Version = sVersion;
        }

        public SepaMessageType MessageType { get; private set; }
        /// <summary>e.g. "pain.001.001.03".</summary>
        public string Version { get; private set; }
        public string XmlNamespace { get { return "urn:iso:std:iso:20022:tech:xsd:" + Version; } }
        /// <summary>The newer versions name the agent's BIC "BICFI" and wrap the execution date.</summary>
        internal bool IsNewVersion { get { return Version == "pain.001.001.09" || Version == "pain.008.001.08"; } }

        public static SepaMessageInfo Create(SepaWellKnownMessageInfos nInfo)
        {
            switch (nInfo)
            {
                case SepaWellKnownMessageInfos.Pain_001_001_03: return new SepaMessageInfo(SepaMessageType.Pain001, "pain.001.001.03");
                case SepaWellKnownMessageInfos.Pain_001_001_09: return new SepaMessageInfo(SepaMessageType.Pain001, "pain.001.001.09");
                case SepaWellKnownMessageInfos.Pain_008_001_02: return new SepaMessageInfo(SepaMessageType.Pain008, "pain.008.001.02");
                case SepaWellKnownMessageInfos.Pain_008_001_08: return new SepaMessageInfo(SepaMessageType.Pain008, "pain.008.001.08");
                default: throw new ArgumentOutOfRangeException(nameof(nInfo));
            }
        }

        /// <summary>Reads type and version from a document's namespace ("...:pain.008.001.02").</summary>
        internal static SepaMessageInfo FromNamespace(string sNamespace)
        {
            Match m = Regex.Match(sNamespace ?? "", @"(pain|camt)\.(\d{3})\.\d{3}\.\d{2}$");
            if (!m.Success)
                return new SepaMessageInfo(SepaMessageType.Unknown, sNamespace);
            SepaMessageType nType;
            switch (m.Groups[1].Value + m.Groups[2].Value)
            {
                case "pain001": nType = SepaMessageType.Pain001; break;
                case "pain002": nType = SepaMessageType.Pain002; break;
                case "pain008": nType = SepaMessageType.Pain008; break;
                case "camt052": nType = SepaMessageType.Camt052; break;
                case "camt053": nType = SepaMessageType.Camt053; break;
                case "camt054": nType = SepaMessageType.Camt054; break;
                default: nType = SepaMessageType.Unknown; break;
            }
            return new SepaMessageInfo(nType, m.Value);
        }

        public SepaPaymentInitiation NewMessage()
        {
            switch (MessageType)
            {
                case SepaMessageType.Pain001: return new SepaCreditTransferPaymentInitiation();
                case SepaMessageType.Pain008: return new SepaDirectDebitPaymentInitiation();
                default: throw new NotSupportedException("Nachrichtentyp " + Version + " wird nicht unterstützt.");
            }
        }
    }

    public class SepaOtherIdentification
    {
        public string Identification { get; set; }
        public string Issuer { get; set; }
        public string SchemeNameCode { get; set; }
        public string SchemeNameProprietary { get; set; }
    }

    /// <summary>A party (initiating party, debtor, creditor): its name and identifications.</summary>
    public class SepaPartyIdentification
    {
        public string Name { get; set; }
        public SepaBIC BIC { get; set; }
        public string CreditorSchemeIdentification { get; set; }
        public string EBICSPartnerId { get; set; }
        public SepaOtherIdentification OtherIdentification { get; set; }
    }

    public abstract class SepaPaymentInitiation
    {
        public string MessageIdentification { get; set; } = "MSG" + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        public DateTime CreationDateTime { get; set; } = DateTime.Now;
        public SepaPartyIdentification InitiatingParty { get; } = new SepaPartyIdentification();
        public List<SepaPaymentInformation> PaymentInformations { get; } = new List<SepaPaymentInformation>();

        public int NumberOfTransactions { get { return PaymentInformations.Sum(p => p.TransactionInformations.Count); } }
        public decimal ControlSum { get { return PaymentInformations.Sum(p => p.ControlSum); } }

        public abstract SepaPaymentInformation NewPaymentInformation();
    }

    public class SepaCreditTransferPaymentInitiation : SepaPaymentInitiation
    {
        public override SepaPaymentInformation NewPaymentInformation() { return new SepaCreditTransferPaymentInformation(); }
    }

    public class SepaDirectDebitPaymentInitiation : SepaPaymentInitiation
    {
        public override SepaPaymentInformation NewPaymentInformation() { return new SepaDirectDebitPaymentInformation(); }
    }

    public abstract class SepaPaymentInformation
    {
        public string PaymentInformationIdentification { get; set; } = "PMT" + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        public SepaTriState BatchBooking { get; set; }
        public List<SepaTransactionInformation> TransactionInformations { get; } = new List<SepaTransactionInformation>();
        public decimal ControlSum { get { return TransactionInformations.Sum(t => t.Amount); } }

        public abstract SepaTransactionInformation NewTransactionInformation();
    }

    public class SepaCreditTransferPaymentInformation : SepaPaymentInformation
    {
        public SepaPartyIdentification Debtor { get; } = new SepaPartyIdentification();
        public SepaIBAN DebtorAccountIBAN { get; set; }
        public SepaBIC DebtorAgentBIC { get; set; }
        public DateTime RequestedExecutionDate { get; set; }

        public override SepaTransactionInformation NewTransactionInformation() { return new SepaCreditTransferTransactionInformation(); }
    }

    public class SepaDirectDebitPaymentInformation : SepaPaymentInformation
    {
        public SepaPartyIdentification Creditor { get; } = new SepaPartyIdentification();
        public SepaIBAN CreditorAccountIBAN { get; set; }
        public SepaBIC CreditorAgentBIC { get; set; }
        /// <summary>CORE, COR1 or B2B.</summary>
        public string LocalInstrumentCode { get; set; } = "CORE";
        /// <summary>FRST, RCUR, OOFF or FNAL.</summary>
        public string SequenceType { get; set; } = "RCUR";
        public DateTime RequestedCollectionDate { get; set; }

        public override SepaTransactionInformation NewTransactionInformation() { return new SepaDirectDebitTransactionInformation(); }
    }

    public abstract class SepaTransactionInformation
    {
        public decimal Amount { get; set; }
        public string AmountCurrency { get; set; } = "EUR";
        public string EndToEndId { get; set; }
        public string RemittanceInformation { get; set; }
        public string PurposeCode { get; set; }

        /// <summary>The rules of the scheme the message can break: a positive amount of at most two
        /// decimals, the counterparty's name (at most 70 characters) and IBAN, an end-to-end id of at
        /// most 35 and a remittance text of at most 140 characters.</summary>
        public virtual bool IsValid
        {
            get
            {
                return Amount > 0 && decimal.Round(Amount, 2) == Amount
                    && !string.IsNullOrWhiteSpace(Counterparty.Name) && Counterparty.Name.Length <= 70
                    && CounterpartyIBAN != null
                    && (EndToEndId == null || EndToEndId.Length <= 35)
                    && (RemittanceInformation == null || RemittanceInformation.Length <= 140);
            }
        }

        internal abstract SepaPartyIdentification Counterparty { get; }
        internal abstract SepaIBAN CounterpartyIBAN { get; }
    }

    public class SepaCreditTransferTransactionInformation : SepaTransactionInformation
    {
        public SepaPartyIdentification Creditor { get; } = new SepaPartyIdentification();
        public SepaIBAN CreditorAccountIBAN { get; set; }
        public SepaBIC CreditorAgentBIC { get; set; }

        internal override SepaPartyIdentification Counterparty { get { return Creditor; } }
        internal override SepaIBAN CounterpartyIBAN { get { return CreditorAccountIBAN; } }
    }

    public class SepaDirectDebitTransactionInformation : SepaTransactionInformation
    {
        public SepaPartyIdentification Debtor { get; } = new SepaPartyIdentification();
        public SepaIBAN DebtorAccountIBAN { get; set; }
        public SepaBIC DebtorAgentBIC { get; set; }
        public string MandateIdentification { get; set; }
        public DateTime MandateDateOfSignature { get; set; }
        public string CreditorSchemeIdentification { get; set; }

        internal override SepaPartyIdentification Counterparty { get { return Debtor; } }
        internal override SepaIBAN CounterpartyIBAN { get { return DebtorAccountIBAN; } }

        public override bool IsValid
        {
            get
            {
                return base.IsValid && !string.IsNullOrWhiteSpace(MandateIdentification) && MandateIdentification.Length <= 35
                    && MandateDateOfSignature != default(DateTime) && !string.IsNullOrWhiteSpace(CreditorSchemeIdentification);
            }
        }
    }

    /// <summary>The SEPA creditor identifier: country, two check digits, a three-character business
    /// code and the national identifier (e.g. DE98ZZZ09999999999).</summary>
    public static class SepaCreditorID
    {
        /// <summary>The identifier in its plain form (no blanks, upper case); throws an
        /// ArgumentException for an identifier whose form or check digits are wrong.</summary>
        public static string Capture(string sText)
        {
            string s = Regex.Replace(sText ?? "", @"\s", "").ToUpperInvariant();
            if (!Regex.IsMatch(s, @"^[A-Z]{2}[0-9]{2}[A-Z0-9]{3}[A-Z0-9]{1,28}$"))
                throw new ArgumentException("Ungültige Gläubiger-Id: " + sText);
            // The business code (positions 5-7) is left out of the check.
            string sCheck = s.Substring(7) + s.Substring(0, 4);
            int nRest = 0;
            foreach (char c in sCheck)
            {
                int n = char.IsDigit(c) ? c - '0' : c - 'A' + 10;
                nRest = (n > 9 ? nRest * 100 + n : nRest * 10 + n) % 97;
            }
            if (nRest != 1)
                throw new ArgumentException("Ungültige Prüfziffer der Gläubiger-Id: " + sText);
            return s;
        }
    }

    public static class SepaUtil
    {
        private static readonly Regex g_rAllowed = new Regex(@"[^A-Za-z0-9ÄÖÜäöüß&*$%':?,\-(+.)/ ]", RegexOptions.Compiled);

        /// <summary>A name in the character set of the German SEPA scheme (the Latin letters, digits,
        /// umlauts, ß and ' : ? , - ( + . ) / &amp; * $ %): accents are dropped (é gives e), other
        /// characters left out, and the name cut to the 70 characters a SEPA name may hold. Null
        /// gives an empty name.</summary>
        public static string EnforceGermanName(string sName)
        {
            if (sName == null)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in sName)
            {
                if ("ÄÖÜäöüß".IndexOf(c) >= 0)
                {
                    sb.Append(c);
                    continue;
                }
                foreach (char d in c.ToString().Normalize(NormalizationForm.FormD))
                    if (CharUnicodeInfo.GetUnicodeCategory(d) != UnicodeCategory.NonSpacingMark)
                        sb.Append(d);
            }
            string s = Regex.Replace(g_rAllowed.Replace(sb.ToString(), ""), @"\s+", " ").Trim();
            return s.Length > 70 ? s.Substring(0, 70).TrimEnd() : s;
        }
    }

    public partial class SepaDocument
    {
        private SepaMessageInfo m_aInfo;
        private SepaPaymentInitiation m_aMessage;

        /// <summary>A document made from a message the caller built.</summary>
        public SepaDocument(SepaMessageInfo aInfo, SepaPaymentInitiation aMessage)
        {
            m_aInfo = aInfo;
            m_aMessage = aMessage;
            Xml = SepaPainXml.Write(aInfo, aMessage).ToString();
        }

        public SepaMessageType MessageType { get { return Info.MessageType; } }

        /// <summary>The payment initiation the document holds (pain.001 and pain.008); null for
        /// other message types.</summary>
        public SepaPaymentInitiation Message
        {
            get
            {
                if (m_aMessage == null && (MessageType == SepaMessageType.Pain001 || MessageType == SepaMessageType.Pain008))
                    m_aMessage = SepaPainXml.Read(XDocument.Parse(Xml), Info);
                return m_aMessage;
            }
        }

        private SepaMessageInfo Info
        {
            get { return m_aInfo ?? (m_aInfo = SepaMessageInfo.FromNamespace(XDocument.Parse(Xml).Root?.Name.NamespaceName)); }
        }

        /// <summary>Writes the document's XML (UTF-8) to the stream, leaving it open.</summary>
        public void WriteDocument(Stream aStream)
        {
            byte[] vb = new UTF8Encoding(false).GetBytes(Xml.StartsWith("<?xml") ? Xml : "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + Xml);
            aStream.Write(vb, 0, vb.Length);
        }

        /// <summary>Writes the document's XML to the file, replacing it.</summary>
        public void WriteDocument(string sPath)
        {
            using (FileStream aStream = File.Create(sPath)) WriteDocument(aStream);
        }
    }

    /// <summary>The pain.001/pain.008 XML layout.</summary>
    internal static class SepaPainXml
    {
        private static string Amount(decimal d) { return d.ToString("0.00", CultureInfo.InvariantCulture); }

        public static XDocument Write(SepaMessageInfo aInfo, SepaPaymentInitiation aMsg)
        {
            XNamespace ns = aInfo.XmlNamespace;
            string sBic = aInfo.IsNewVersion ? "BICFI" : "BIC";
            Func<string, SepaPartyIdentification, XElement> Party = (sName, p) => new XElement(ns + sName, new XElement(ns + "Nm", p.Name));
            Func<string, SepaIBAN, XElement> Acct = (sName, i) => new XElement(ns + sName, new XElement(ns + "Id", new XElement(ns + "IBAN", i?.IBAN)));
            Func<string, SepaBIC, XElement> Agent = (sName, b) => new XElement(ns + sName, new XElement(ns + "FinInstnId",
                b == null ? (object)new XElement(ns + "Othr", new XElement(ns + "Id", "NOTPROVIDED")) : new XElement(ns + sBic, b.BIC)));
            bool fCredit = aMsg is SepaCreditTransferPaymentInitiation;

            XElement aRoot = new XElement(ns + (fCredit ? "CstmrCdtTrfInitn" : "CstmrDrctDbtInitn"),
                new XElement(ns + "GrpHdr",
                    new XElement(ns + "MsgId", aMsg.MessageIdentification),
                    new XElement(ns + "CreDtTm", aMsg.CreationDateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)),
                    new XElement(ns + "NbOfTxs", aMsg.NumberOfTransactions),
                    new XElement(ns + "CtrlSum", Amount(aMsg.ControlSum)),
                    Party("InitgPty", aMsg.InitiatingParty)));

            foreach (SepaPaymentInformation p in aMsg.PaymentInformations)
            {
                XElement aPmt = new XElement(ns + "PmtInf",
                    new XElement(ns + "PmtInfId", p.PaymentInformationIdentification),
                    new XElement(ns + "PmtMtd", fCredit ? "TRF" : "DD"),
                    p.BatchBooking == SepaTriState.Default ? null : new XElement(ns + "BtchBookg", p.BatchBooking == SepaTriState.True ? "true" : "false"),
                    new XElement(ns + "NbOfTxs", p.TransactionInformations.Count),
                    new XElement(ns + "CtrlSum", Amount(p.ControlSum)));
                if (p is SepaCreditTransferPaymentInformation ct)
                {
                    string sDate = ct.RequestedExecutionDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    aPmt.Add(new XElement(ns + "PmtTpInf", new XElement(ns + "SvcLvl", new XElement(ns + "Cd", "SEPA"))),
                        new XElement(ns + "ReqdExctnDt", aInfo.IsNewVersion ? (object)new XElement(ns + "Dt", sDate) : sDate),
                        Party("Dbtr", ct.Debtor), Acct("DbtrAcct", ct.DebtorAccountIBAN), Agent("DbtrAgt", ct.DebtorAgentBIC),
                        new XElement(ns + "ChrgBr", "SLEV"));
                    foreach (SepaCreditTransferTransactionInformation t in ct.TransactionInformations)
                        aPmt.Add(new XElement(ns + "CdtTrfTxInf",
                            new XElement(ns + "PmtId", new XElement(ns + "EndToEndId", string.IsNullOrEmpty(t.EndToEndId) ? "NOTPROVIDED" : t.EndToEndId)),
                            new XElement(ns + "Amt", new XElement(ns + "InstdAmt", new XAttribute("Ccy", t.AmountCurrency), Amount(t.Amount))),
                            t.CreditorAgentBIC == null ? null : Agent("CdtrAgt", t.CreditorAgentBIC),
                            Party("Cdtr", t.Creditor), Acct("CdtrAcct", t.CreditorAccountIBAN),
                            string.IsNullOrEmpty(t.PurposeCode) ? null : new XElement(ns + "Purp", new XElement(ns + "Cd", t.PurposeCode)),
                            string.IsNullOrEmpty(t.RemittanceInformation) ? null : new XElement(ns + "RmtInf", new XElement(ns + "Ustrd", t.RemittanceInformation))));
                }
                else
                {
                    SepaDirectDebitPaymentInformation dd = (SepaDirectDebitPaymentInformation)p;
                    aPmt.Add(new XElement(ns + "PmtTpInf", new XElement(ns + "SvcLvl", new XElement(ns + "Cd", "SEPA")),
                            new XElement(ns + "LclInstrm", new XElement(ns + "Cd", dd.LocalInstrumentCode)),
                            new XElement(ns + "SeqTp", dd.SequenceType)),
                        new XElement(ns + "ReqdColltnDt", dd.RequestedCollectionDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                        Party("Cdtr", dd.Creditor), Acct("CdtrAcct", dd.CreditorAccountIBAN), Agent("CdtrAgt", dd.CreditorAgentBIC),
                        new XElement(ns + "ChrgBr", "SLEV"));
                    foreach (SepaDirectDebitTransactionInformation t in dd.TransactionInformations)
                        aPmt.Add(new XElement(ns + "DrctDbtTxInf",
                            new XElement(ns + "PmtId", new XElement(ns + "EndToEndId", string.IsNullOrEmpty(t.EndToEndId) ? "NOTPROVIDED" : t.EndToEndId)),
                            new XElement(ns + "InstdAmt", new XAttribute("Ccy", t.AmountCurrency), Amount(t.Amount)),
                            new XElement(ns + "DrctDbtTx",
                                new XElement(ns + "MndtRltdInf",
                                    new XElement(ns + "MndtId", t.MandateIdentification),
                                    new XElement(ns + "DtOfSgntr", t.MandateDateOfSignature.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))),
                                new XElement(ns + "CdtrSchmeId", new XElement(ns + "Id", new XElement(ns + "PrvtId", new XElement(ns + "Othr",
                                    new XElement(ns + "Id", t.CreditorSchemeIdentification),
                                    new XElement(ns + "SchmeNm", new XElement(ns + "Prtry", "SEPA"))))))),
                            Agent("DbtrAgt", t.DebtorAgentBIC),
                            Party("Dbtr", t.Debtor), Acct("DbtrAcct", t.DebtorAccountIBAN),
                            string.IsNullOrEmpty(t.PurposeCode) ? null : new XElement(ns + "Purp", new XElement(ns + "Cd", t.PurposeCode)),
                            string.IsNullOrEmpty(t.RemittanceInformation) ? null : new XElement(ns + "RmtInf", new XElement(ns + "Ustrd", t.RemittanceInformation))));
                }
                aRoot.Add(aPmt);
            }
            return new XDocument(new XDeclaration("1.0", "UTF-8", null), new XElement(ns + "Document", aRoot));
        }

        public static SepaPaymentInitiation Read(XDocument aDoc, SepaMessageInfo aInfo)
        {
            XNamespace ns = aInfo.XmlNamespace;
            Func<XElement, string, string> Text = (e, sPath) =>
            {
                foreach (string s in sPath.Split('/'))
                    e = e?.Element(ns + s);
                return e?.Value;
            };
            Func<XElement, string, SepaIBAN> Iban = (e, sName) => Text(e, sName + "/Id/IBAN") is string s ? new SepaIBAN(SepaIBAN.Capture(s)) : null;
            Func<XElement, string, SepaBIC> Bic = (e, sName) => (Text(e, sName + "/FinInstnId/BIC") ?? Text(e, sName + "/FinInstnId/BICFI")) is string s ? new SepaBIC(SepaBIC.Capture(s)) : null;
            Action<XElement, SepaPartyIdentification> Party = (e, p) =>
            {
                if (e == null)
                    return;
                p.Name = Text(e, "Nm");
                XElement aOthr = e.Element(ns + "Id")?.Element(ns + "OrgId")?.Element(ns + "Othr") ?? e.Element(ns + "Id")?.Element(ns + "PrvtId")?.Element(ns + "Othr");
                if (aOthr != null)
                    p.OtherIdentification = new SepaOtherIdentification
                    {
                        Identification = Text(aOthr, "Id"),
                        Issuer = Text(aOthr, "Issr"),
                        SchemeNameCode = Text(aOthr, "SchmeNm/Cd"),
                        SchemeNameProprietary = Text(aOthr, "SchmeNm/Prtry"),
                    };
                string sBic = Text(e, "Id/OrgId/BICOrBEI") ?? Text(e, "Id/OrgId/AnyBIC");
                if (sBic != null)
                    p.BIC = new SepaBIC(SepaBIC.Capture(sBic));
            };
            Func<XElement, decimal> Amount = e => decimal.Parse(e.Value, NumberStyles.Number, CultureInfo.InvariantCulture);

            bool fCredit = aInfo.MessageType == SepaMessageType.Pain001;
            XElement aRoot = aDoc.Root.Element(ns + (fCredit ? "CstmrCdtTrfInitn" : "CstmrDrctDbtInitn"))
                ?? throw new FormatException("Das Dokument enthält keine Zahlungsanweisung (" + aInfo.Version + ").");
            SepaPaymentInitiation aMsg = aInfo.NewMessage();
            XElement aHdr = aRoot.Element(ns + "GrpHdr");
            aMsg.MessageIdentification = Text(aHdr, "MsgId");
            if (Text(aHdr, "CreDtTm") is string sCreated)
                aMsg.CreationDateTime = DateTime.Parse(sCreated, CultureInfo.InvariantCulture);
            Party(aHdr?.Element(ns + "InitgPty"), aMsg.InitiatingParty);

            foreach (XElement e in aRoot.Elements(ns + "PmtInf"))
            {
                SepaPaymentInformation p = aMsg.NewPaymentInformation();
                p.PaymentInformationIdentification = Text(e, "PmtInfId");
                string sBatch = Text(e, "BtchBookg");
                p.BatchBooking = sBatch == null ? SepaTriState.Default : sBatch == "true" ? SepaTriState.True : SepaTriState.False;
                if (p is SepaCreditTransferPaymentInformation ct)
                {
                    string sDate = Text(e, "ReqdExctnDt/Dt") ?? Text(e, "ReqdExctnDt");
                    if (sDate != null)
                        ct.RequestedExecutionDate = DateTime.Parse(sDate, CultureInfo.InvariantCulture);
                    Party(e.Element(ns + "Dbtr"), ct.Debtor);
                    ct.DebtorAccountIBAN = Iban(e, "DbtrAcct");
                    ct.DebtorAgentBIC = Bic(e, "DbtrAgt");
                    foreach (XElement x in e.Elements(ns + "CdtTrfTxInf"))
                    {
                        SepaCreditTransferTransactionInformation t = (SepaCreditTransferTransactionInformation)ct.NewTransactionInformation();
                        XElement aAmt = x.Element(ns + "Amt")?.Element(ns + "InstdAmt");
                        t.Amount = Amount(aAmt);
                        t.AmountCurrency = (string)aAmt.Attribute("Ccy") ?? "EUR";
                        t.EndToEndId = Text(x, "PmtId/EndToEndId");
                        t.PurposeCode = Text(x, "Purp/Cd");
                        t.RemittanceInformation = Text(x, "RmtInf/Ustrd");
                        Party(x.Element(ns + "Cdtr"), t.Creditor);
                        t.CreditorAccountIBAN = Iban(x, "CdtrAcct");
                        t.CreditorAgentBIC = Bic(x, "CdtrAgt");
                        ct.TransactionInformations.Add(t);
                    }
                }
                else
                {
                    SepaDirectDebitPaymentInformation dd = (SepaDirectDebitPaymentInformation)p;
                    dd.LocalInstrumentCode = Text(e, "PmtTpInf/LclInstrm/Cd");
                    dd.SequenceType = Text(e, "PmtTpInf/SeqTp");
                    if (Text(e, "ReqdColltnDt") is string sDate)
                        dd.RequestedCollectionDate = DateTime.Parse(sDate, CultureInfo.InvariantCulture);
                    Party(e.Element(ns + "Cdtr"), dd.Creditor);
                    dd.CreditorAccountIBAN = Iban(e, "CdtrAcct");
                    dd.CreditorAgentBIC = Bic(e, "CdtrAgt");
                    string sCreditorId = Text(e, "CdtrSchmeId/Id/PrvtId/Othr/Id");
                    dd.Creditor.CreditorSchemeIdentification = sCreditorId;
                    foreach (XElement x in e.Elements(ns + "DrctDbtTxInf"))
                    {
                        SepaDirectDebitTransactionInformation t = (SepaDirectDebitTransactionInformation)dd.NewTransactionInformation();
                        XElement aAmt = x.Element(ns + "InstdAmt");
                        t.Amount = Amount(aAmt);
                        t.AmountCurrency = (string)aAmt.Attribute("Ccy") ?? "EUR";
                        t.EndToEndId = Text(x, "PmtId/EndToEndId");
                        t.PurposeCode = Text(x, "Purp/Cd");
                        t.RemittanceInformation = Text(x, "RmtInf/Ustrd");
                        t.MandateIdentification = Text(x, "DrctDbtTx/MndtRltdInf/MndtId");
                        if (Text(x, "DrctDbtTx/MndtRltdInf/DtOfSgntr") is string sSigned)
                            t.MandateDateOfSignature = DateTime.Parse(sSigned, CultureInfo.InvariantCulture);
                        t.CreditorSchemeIdentification = Text(x, "DrctDbtTx/CdtrSchmeId/Id/PrvtId/Othr/Id") ?? sCreditorId;
                        Party(x.Element(ns + "Dbtr"), t.Debtor);
                        t.DebtorAccountIBAN = Iban(x, "DbtrAcct");
                        t.DebtorAgentBIC = Bic(x, "DbtrAgt");
                        dd.TransactionInformations.Add(t);
                    }
                }
                aMsg.PaymentInformations.Add(p);
            }
            return aMsg;
        }
    }
}
