// Stand-in for the Galvira FinTS banking library (not served here): only the members that 022/042 call.
// The callers name several members in more than one form (e.g. Ok/Success/SUCCESS); each form is kept
// as an alias of one value or one property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Galvira.FinTS
{
    public enum FinAuthenticateResult
    {
        Ok = 0, Success = Ok, SUCCESS = Ok,
        Cancelled = 1, Abort = Cancelled, Canceled = Cancelled,
        InsufficientParameter = 2,
        PassphraseNotSet = 3,
        PasswordChangeRequired = 4, PIN_CHANGE_REQUIRED = PasswordChangeRequired,
        SecureEntryUnavailable = 5, NO_SECURE_PIN_PAD = SecureEntryUnavailable,
        UsePinEntry = 6, SECCOS_SECURE_PIN_ONLY = UsePinEntry,
        BLOCKED_PIN = 9,
        WrongPassphrase = 7,
        Failed = 8,
    }

    public enum FinCommService
    {
        Unknown = 0, Null = Unknown, NULL = Unknown, None = Unknown,
        Tcp = 1, TCP = Tcp, FinTS_TCP = Tcp, Itan = Tcp,
        Http = 2, HTTP = Http, HTTPS = Http, FinTS_HTTP = Http,
        MimService = 3,
    }

    /// <summary>None is PIN/TAN (no medium), Keyfile an RDH key file, Chipcard an HBCI card,
    /// Encrypted the user keys kept in the contact itself.</summary>
    public enum FinSecurityMediaType
    {
        None = 0, PinTan = None, Default = None, NULL = None, Virtual = None,
        Keyfile = 1, KeyFile = Keyfile, File = Keyfile, FILE = Keyfile, RDH = Keyfile, RDHKeyFile = Keyfile, PinTanKeyFile = Keyfile,
        Chipcard = 2, ChipCard = Chipcard, Card = Chipcard, SmartCard = Chipcard, HBCI = Chipcard, HBCICard = Chipcard, CHIPKARTE = Chipcard, ZKA = Chipcard,
        Encrypted = 3, KeyPair = Encrypted, MediaFile = Encrypted, Softpin = Encrypted, SecureStore = Encrypted, RDHChipCard = Encrypted,
    }

    public enum FinContactSCA
    {
        Auto = 0,
        On = 1, Normal = On, Yes = On, Required = On,
        Off = 2, Disabled = Off, No = Off, NotRequired = Off,
    }

    public enum FinSecureKeyType
    {
        SigningPublic = 0, ClientSigning = SigningPublic, Auth = SigningPublic, AUTH = SigningPublic, CUSSIG = SigningPublic, KE2 = SigningPublic,
        EncryptionPublic = 1, ClientEncryption = EncryptionPublic, CIP = EncryptionPublic, CIPHER = EncryptionPublic, CUSIVS = EncryptionPublic, KE3 = EncryptionPublic,
        BankSigningPublic = 2, BankSignatureKey = BankSigningPublic, Bch = BankSigningPublic, BankSignature = BankSigningPublic, BNKSIG = BankSigningPublic, VERIFY = BankSigningPublic,
        BankEncryptionPublic = 3, BankEncryptionKey = BankEncryptionPublic, Crc = BankEncryptionPublic, BankCryption = BankEncryptionPublic, BNKIVS = BankEncryptionPublic, ENCRYPT = BankEncryptionPublic,
    }

    public enum FinSecureKeyState
    {
        Missing = 0, NULL = Missing,
        Created = 1, CREATED = Created,
        Uploaded = 2, Sent = Uploaded,
        Initialized = 3,
        Active = 4, Activated = Active, ACTIVE = Active, Signed = Active,
    }


    public enum FinDialogResultCode
    {
        Success = 0,
        ContinueLater = 1,
        VopConfirmationNeeded = 2,
        Error = 9000,
        Cancelled = 9001,
        CommunicationError = 9800,
        Exception = 9999,
    }

    /// <summary>Holds one bank access: its settings, keys and the accounts the bank reported.
    /// SaveXml/LoadXml and Load/SaveAs keep all of it as XML.</summary>
    public class FinContact
    {
        private readonly Dictionary<string, string> m_vProps = new Dictionary<string, string>();
        private readonly Dictionary<FinSecureKeyType, FinSecureKey> m_vBankKeys = new Dictionary<FinSecureKeyType, FinSecureKey>();

        public string this[string sName]
        {
            get { string s; return m_vProps.TryGetValue(sName, out s) ? s : null; }
            set { if (value == null) m_vProps.Remove(sName); else m_vProps[sName] = value; }
        }

        private int _Int(string sName) { int n; return int.TryParse(this[sName], out n) ? n : 0; }

        public string ContactName { get { return this["ContactName"]; } set { this["ContactName"] = value; } }
        public string BankCode { get { return this["BankCode"]; } set { this["BankCode"] = value; } }
        public string CountryCode { get { return this["CountryCode"]; } set { this["CountryCode"] = value; } }
        public string UserID { get { return this["UserID"]; } set { this["UserID"] = value; } }
        public string DefaultCustID { get { return this["DefaultCustID"]; } set { this["DefaultCustID"] = value; } }
        public string CommAddress { get { return this["CommAddress"]; } }
        public FinCommService CommService { get { return (FinCommService)_Int("CommService"); } }
        public string FilterFunction { get { return this["FilterFunction"]; } }
        public int FinTSVersion { get { return _Int("FinTSVersion"); } set { this["FinTSVersion"] = value.ToString(); } }
        public bool HaveFinTSVersion { get { return this["FinTSVersion"] != null; } }
        public string SecurityProcCode { get { return this["SecurityProcCode"]; } set { this["SecurityProcCode"] = value; } }
        public int SecurityProcVersion { get { return _Int("SecurityProcVersion"); } set { this["SecurityProcVersion"] = value.ToString(); } }
        public bool HaveSecurityProcCode { get { return this["SecurityProcCode"] != null; } }
        public bool HaveSecurityProcVersion { get { return this["SecurityProcVersion"] != null; } }
        public FinSecurityProfile SecurityProfile
        {
            // PIN/TAN contacts without a stored profile use the two-step PIN/TAN procedure (PIN, version 2).
            get { return SecurityProcCode != null ? new FinSecurityProfile(SecurityProcCode, SecurityProcVersion) : IsPinTan ? new FinSecurityProfile("PIN", 2) : null; }
            set { SecurityProcCode = value == null ? null : value.SecurityProcCode; this["SecurityProcVersion"] = value == null ? null : value.SecurityProcVersion.ToString(); }
        }
        public FinSecurityMediaType SecurityMediaType { get { return (FinSecurityMediaType)_Int("SecurityMediaType"); } }
        public string SecurityMediaID { get { return this["SecurityMediaID"]; } set { this["SecurityMediaID"] = value; } }
        public int SecurityFunction { get { return _Int("SecurityFunction"); } set { this["SecurityFunction"] = value.ToString(); } }
        public string TanMediaName { get { return this["TanMediaName"]; } set { this["TanMediaName"] = value; } }
        public int CustSysStat { get { return _Int("CustSysStat"); } set { this["CustSysStat"] = value.ToString(); } }
        public bool EnableSecurePinEntry { get { return this["EnableSecurePinEntry"] == "true"; } set { this["EnableSecurePinEntry"] = value ? "true" : "false"; } }
        public FinContactSCA StrongCustomerAuthentication { get { return (FinContactSCA)_Int("SCA"); } set { this["SCA"] = ((int)value).ToString(); } }
        public bool RequestSCA { get { return StrongCustomerAuthentication != FinContactSCA.Off; } set { StrongCustomerAuthentication = value ? FinContactSCA.On : FinContactSCA.Off; } }
        public string FingerprintHashAlgorithm { get { return SecurityProcVersion >= 5 ? "SHA256" : "RIPEMD160"; } }
        public bool IsPinTan { get { return SecurityMediaType == FinSecurityMediaType.None; } }
        public bool IsRSA { get { return !IsPinTan; } }
        /// <summary>Signs with a key file (RDH) rather than PIN/TAN or a chip card.</summary>
        public bool IsRDH { get { return SecurityMediaType == FinSecurityMediaType.Keyfile; } }
        /// <summary>True once the bank has sent its parameter data (BPD).</summary>
        public bool IsSynchronised { get { return BPD != null; } }
        /// <summary>The PIN used for the next dialog only; it is never stored.</summary>
        public string PIN { get; set; }

        public FinBPD BPD { get; set; }
        public FinUPD UPD { get; set; }

        public void SetCommService(FinCommService nCommService, string sCommAddress)
        {
            this["CommService"] = ((int)nCommService).ToString();
            this["CommAddress"] = sCommAddress;
        }

        public void SetFilterFunction(string sFilterFunction) { this["FilterFunction"] = sFilterFunction; }

        public void SetSecurityMedia(FinSecurityMediaType nType, string sMediaID)
        {
            this["SecurityMediaType"] = ((int)nType).ToString();
            SecurityMediaID = sMediaID;
            m_aSecurityMedia = null;
        }

        private IFinSecurityMedia m_aSecurityMedia;

        /// <summary>The medium that holds the user keys; null for PIN/TAN.</summary>
        public IFinSecurityMedia SecurityMedia
        {
            get
            {
                if (m_aSecurityMedia == null)
                {
                    switch (SecurityMediaType)
                    {
                        case FinSecurityMediaType.Keyfile:
                            m_aSecurityMedia = SecurityMediaID == null ? null : FinSecurityMediaKeyFile.SelectKeyFile(SecurityMediaID);
                            break;
                        case FinSecurityMediaType.Encrypted:
                            m_aSecurityMedia = new FinSecurityMediaVoid(this);
                            break;
                    }
                }
                return m_aSecurityMedia;
            }
        }

        public FinAuthenticateResult Authenticate(string sPassphrase)
        {
            IFinSecurityMedia aMedia = SecurityMedia;
            if (aMedia == null)
                return FinAuthenticateResult.Ok;
            return aMedia.Authenticate(this["UserName"], sPassphrase);
        }

        public void Release()
        {
            if (m_aSecurityMedia != null)
                m_aSecurityMedia.Release();
        }

        public FinSecureKey GetBankKey(FinSecureKeyType nType)
        {
            FinSecureKey aKey;
            return m_vBankKeys.TryGetValue(nType, out aKey) ? aKey : null;
        }

        internal void SetBankKey(FinSecureKey aKey) { m_vBankKeys[aKey.KeyType] = aKey; }

        public void ActivateBankKeys()
        {
            foreach (FinSecureKey aKey in m_vBankKeys.Values)
                aKey.KeyState = FinSecureKeyState.Active;
        }

        public void DeleteBankKeys() { m_vBankKeys.Clear(); }

        public string SaveXml()
        {
            XElement x = new XElement("FinContact");
            foreach (KeyValuePair<string, string> p in m_vProps)
                x.Add(new XElement("Prop", new XAttribute("Name", p.Key), p.Value));
            foreach (FinSecureKey aKey in m_vBankKeys.Values)
                x.Add(aKey.ToXml("BankKey"));
            if (BPD != null)
                x.Add(new XElement("BPD", new XAttribute("BankName", BPD.BankName ?? "")));
            if (UPD != null)
                x.Add(new XElement("UPD", UPD.AcctInfos.Select(a => a.ToXml())));
            return x.ToString(SaveOptions.DisableFormatting);
        }

        public void LoadXml(string sXml)
        {
            XElement x = XElement.Parse(sXml);
            m_vProps.Clear();
            m_vBankKeys.Clear();
            m_aSecurityMedia = null;
            foreach (XElement p in x.Elements("Prop"))
                m_vProps[(string)p.Attribute("Name")] = p.Value;
            foreach (XElement k in x.Elements("BankKey"))
                SetBankKey(FinSecureKey.FromXml(k));
            XElement b = x.Element("BPD");
            BPD = b == null ? null : new FinBPD { BankName = (string)b.Attribute("BankName") };
            XElement u = x.Element("UPD");
            UPD = u == null ? null : new FinUPD(u.Elements("Acct").Select(FinAcctInfo.FromXml));
        }

        public void SaveAs(string sFileName) { System.IO.File.WriteAllText(sFileName, SaveXml(), Encoding.UTF8); }

        public void Load(string sFileName) { LoadXml(System.IO.File.ReadAllText(sFileName, Encoding.UTF8)); }

        public override string ToString() { return ContactName ?? BankCode ?? ""; }
    }

    /// <summary>Bank parameter data, as far as the callers read it.</summary>
    public class FinBPD
    {
        public string BankName { get; set; }
        public List<FinTanProcInfo> TanProcs { get; } = new List<FinTanProcInfo>();
        public FinSecurityMethodParam SecurityMethodParam { get; set; }
        /// <summary>Segment codes of the orders the bank offers.</summary>
        public HashSet<string> SupportedOrders { get; } = new HashSet<string>();
    }

    /// <summary>User parameter data: the accounts the bank lists for the user.</summary>
    public class FinUPD : IEnumerable
    {
        public FinUPD(IEnumerable<FinAcctInfo> vAcctInfos) { AcctInfos = vAcctInfos.ToArray(); }
        public FinAcctInfo[] AcctInfos { get; private set; }
        public IEnumerator GetEnumerator() { return AcctInfos.GetEnumerator(); }
    }

    /// <summary>The bank's security methods (from its parameter data).</summary>
    public class FinSecurityMethodParam
    {
        public FinSecurityProfile[] SecurityProfiles { get; set; }
    }

    /// <summary>An account reference as used in orders.</summary>
    public class FinAcct
    {
        public string AcctNo { get; set; }
        public string SubAcctCharacteristic { get; set; }
        public string BankCode { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string Currency { get; set; }
        public string HolderName { get; set; }
    }

    public class FinAcctInfo
    {
        public FinAcct Acct { get; set; } = new FinAcct();
        public string AcctNo { get { return Acct.AcctNo; } }
        public string BankCode { get { return Acct.BankCode; } }
        public string IBAN { get { return Acct.IBAN; } }
        public string BIC { get { return Acct.BIC; } }
        public string CustID { get; set; }
        public string AcctName { get; set; }
        public string AcctHolderName1 { get; set; }
        public string AcctHolderName2 { get; set; }
        public string AcctHolderName { get { return ((AcctHolderName1 ?? "") + " " + (AcctHolderName2 ?? "")).Trim(); } }
        /// <summary>Account kind class (FinTS "Kontoart" / 10): 0 giro, 1 savings, ... 5 credit card, 9 other.</summary>
        public int AcctType { get; set; }
        public int AcctTypeClass { get { return AcctType / 10; } }

        internal XElement ToXml()
        {
            return new XElement("Acct",
                new XAttribute("AcctNo", Acct.AcctNo ?? ""), new XAttribute("BankCode", Acct.BankCode ?? ""),
                new XAttribute("IBAN", Acct.IBAN ?? ""), new XAttribute("BIC", Acct.BIC ?? ""),
                new XAttribute("Currency", Acct.Currency ?? ""), new XAttribute("CustID", CustID ?? ""),
                new XAttribute("AcctName", AcctName ?? ""), new XAttribute("Holder1", AcctHolderName1 ?? ""),
                new XAttribute("Holder2", AcctHolderName2 ?? ""), new XAttribute("AcctType", AcctType));
        }

        internal static FinAcctInfo FromXml(XElement x)
        {
            return new FinAcctInfo
            {
                Acct = new FinAcct
                {
                    AcctNo = (string)x.Attribute("AcctNo"), BankCode = (string)x.Attribute("BankCode"),
                    IBAN = (string)x.Attribute("IBAN"), BIC = (string)x.Attribute("BIC"), Currency = (string)x.Attribute("Currency"),
                },
                CustID = (string)x.Attribute("CustID"), AcctName = (string)x.Attribute("AcctName"),
                AcctHolderName1 = (string)x.Attribute("Holder1"), AcctHolderName2 = (string)x.Attribute("Holder2"),
                AcctType = (int)x.Attribute("AcctType"),
            };
        }
    }

    public class FinSecurityProfile
    {
        public FinSecurityProfile(string sSecurityProcCode, int nSecurityProcVersion)
        {
            SecurityProcCode = sSecurityProcCode;
            SecurityProcVersion = nSecurityProcVersion;
        }
        public string SecurityProcCode { get; private set; }
        public int SecurityProcVersion { get; private set; }
        public override bool Equals(object obj)
        {
            FinSecurityProfile p = obj as FinSecurityProfile;
            return p != null && p.SecurityProcCode == SecurityProcCode && p.SecurityProcVersion == SecurityProcVersion;
        }
        public override int GetHashCode() { return (SecurityProcCode ?? "").GetHashCode() ^ SecurityProcVersion; }
        public override string ToString() { return SecurityProcCode + "-" + SecurityProcVersion; }
    }

    /// <summary>An RSA key of the user or the bank.</summary>
    public class FinSecureKey
    {
        private readonly RSAParameters m_aParams;

        public FinSecureKey(FinSecureKeyType nType, RSAParameters aParams, int nKeyNumber, int nKeyVersion)
        {
            KeyType = nType;
            m_aParams = aParams;
            KeyNumber = nKeyNumber;
            KeyVersion = nKeyVersion;
        }

        /// <summary>Key number and version arguments that take any key.</summary>
        public const int KEYORD_ANY = 999;
        public const int KEYVER_ANY = 999;

        public FinSecureKeyType KeyType { get; private set; }
        public FinSecureKeyState KeyState { get; set; }
        public int KeyNumber { get; private set; }
        public int KeyVersion { get; private set; }
        public int KeyLength { get { return m_aParams.Modulus == null ? 0 : m_aParams.Modulus.Length * 8; } }
        public byte[] GetPublicExponent() { return m_aParams.Exponent; }
        public byte[] GetPublicModulus() { return m_aParams.Modulus; }

        /// <summary>Hash over exponent and modulus, each left-padded to the modulus length.</summary>
        public byte[] ComputeFingerprint(string sHashAlgorithm)
        {
            int n = m_aParams.Modulus.Length;
            byte[] vb = new byte[2 * n];
            Array.Copy(m_aParams.Exponent, 0, vb, n - m_aParams.Exponent.Length, m_aParams.Exponent.Length);
            Array.Copy(m_aParams.Modulus, 0, vb, n, n);
            using (HashAlgorithm h = SHA256.Create())
                return h.ComputeHash(vb);
        }

        internal XElement ToXml(string sName)
        {
            return new XElement(sName, new XAttribute("Type", (int)KeyType), new XAttribute("State", (int)KeyState),
                new XAttribute("Number", KeyNumber), new XAttribute("Version", KeyVersion),
                new XAttribute("Exp", Convert.ToBase64String(m_aParams.Exponent)), new XAttribute("Mod", Convert.ToBase64String(m_aParams.Modulus)));
        }

        internal static FinSecureKey FromXml(XElement x)
        {
            RSAParameters p = new RSAParameters { Exponent = Convert.FromBase64String((string)x.Attribute("Exp")), Modulus = Convert.FromBase64String((string)x.Attribute("Mod")) };
            return new FinSecureKey((FinSecureKeyType)(int)x.Attribute("Type"), p, (int)x.Attribute("Number"), (int)x.Attribute("Version"))
            { KeyState = (FinSecureKeyState)(int)x.Attribute("State") };
        }
    }



    public interface IFinTanProcForm
    {
        FinTanProcInfo GetTanProc(FinContact aContact, FinTanProcInfo[] vTanProcs);
    }

    public interface IFinTanMediaForm
    {
        FinTanMedia GetTanMedia(FinContact aContact, FinTanMedia[] vTanMedias);
    }


    public interface IFinContactFolder : IEnumerable
    {
        void Add(FinContact aContact);
        void Remove(FinContact aContact);
    }

    /// <summary>Asks the user for PIN and credentials through the given forms.</summary>
    public class FinCredentialManager
    {
        private readonly Online.FinBankingPinStore m_aPinStore;
        private readonly Online.IFinCredentialForm m_aCredentialForm;

        public FinCredentialManager(Online.FinBankingPinStore aPinStore, Online.IFinCredentialForm aCredentialForm,
            IFinTanProcForm aTanProcForm, IFinTanMediaForm aTanMediaForm)
        {
            m_aPinStore = aPinStore;
            m_aCredentialForm = aCredentialForm;
            TanProcForm = aTanProcForm;
            TanMediaForm = aTanMediaForm;
        }

        /// <summary>A manager with a known PIN (e.g. one stored in the settings); no form asks for it.</summary>
        public FinCredentialManager(string sPin) : this(null, null, null, null)
        {
            m_sPin = string.IsNullOrEmpty(sPin) ? null : sPin;
        }

        private readonly string m_sPin;

        public IFinTanProcForm TanProcForm { get; private set; }
        public IFinTanMediaForm TanMediaForm { get; private set; }

        /// <summary>The contact's PIN if set, else the stored one, else asks the user; null when cancelled.</summary>
        public string GetPin(FinContact aContact)
        {
            if (aContact.PIN != null)
                return aContact.PIN;
            if (m_sPin != null)
                return m_sPin;
            string sPin = m_aPinStore == null ? null : m_aPinStore.GetPin(aContact);
            if (sPin != null)
                return sPin;
            Online.FinCredential aCred = new Online.FinCredential
            {
                Heading = aContact.IsPinTan ? "PIN-Eingabe" : "Passwort-Eingabe",
                Prompt = "Bitte geben Sie die " + (aContact.IsPinTan ? "PIN" : "Passwort") + " für den Bankzugang \"" + aContact.ContactName + "\" ein.",
                SecretLabel = aContact.IsPinTan ? "PIN:" : "Passwort:",
                SecretMinLength = 1,
                Options = Online.FinCredentialFlags.SecretVisible | Online.FinCredentialFlags.SecretObscure,
            };
            if (m_aCredentialForm == null || !m_aCredentialForm.GetCredential(aContact, aCred))
                return null;
            return aCred.SecretValue;
        }

        public FinAuthenticateResult AuthenticateContact(FinContact aContact)
        {
            if (aContact.SecurityMedia == null)
                return FinAuthenticateResult.Ok;
            string sPin = GetPin(aContact);
            if (sPin == null)
                return FinAuthenticateResult.Cancelled;
            return aContact.Authenticate(sPin);
        }
    }

    /// <summary>A TAN procedure (security function) offered by the bank.</summary>
    public class FinTanProcInfo
    {
        public int SecurityFunction { get; set; }
        public string Name { get; set; }
        public override string ToString() { return SecurityFunction.ToString() + " " + Name; }

        /// <summary>The TAN procedures the bank allows the contact; none before the first sync.</summary>
        public static FinTanProcInfo[] GetAllowedTanProcs(FinContact aContact)
        {
            return aContact.BPD == null ? new FinTanProcInfo[0] : aContact.BPD.TanProcs.ToArray();
        }
    }

    public class FinTanMedia
    {
        public string MediaName { get; set; }
        public override string ToString() { return MediaName; }
    }

    public static class FinUtil
    {
        public static bool IsDigits(string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            foreach (char c in s)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }

        /// <summary>Removes blanks from a bank code as typed ("100 500 00" gives "10050000").</summary>
        public static string TrimBankCode(string sBankCode)
        {
            return sBankCode == null ? null : sBankCode.Replace(" ", "").Trim();
        }

        public static string GetAuthenticateResultMessage(FinAuthenticateResult nResult, FinSecurityMediaType nMediaType)
        {
            string sMedia = nMediaType == FinSecurityMediaType.Chipcard ? "Chipkarte" : nMediaType == FinSecurityMediaType.Keyfile ? "Schlüsseldatei" : "Zugang";
            switch (nResult)
            {
                case FinAuthenticateResult.Ok: return "Die Anmeldung war erfolgreich.";
                case FinAuthenticateResult.Cancelled: return "Die Anmeldung wurde abgebrochen.";
                case FinAuthenticateResult.WrongPassphrase: return "Das Passwort oder die PIN für " + sMedia + " ist falsch.";
                case FinAuthenticateResult.PassphraseNotSet: return "Für " + sMedia + " ist noch keine PIN gesetzt.";
                case FinAuthenticateResult.PasswordChangeRequired: return "Die PIN für " + sMedia + " muss geändert werden.";
                case FinAuthenticateResult.SecureEntryUnavailable: return "Die sichere PIN-Eingabe ist nicht verfügbar.";
                default: return "Die Anmeldung an " + sMedia + " ist fehlgeschlagen (" + nResult + ").";
            }
        }
    }

    public static class FinAdminUtil
    {
        public const string KEYFILE_OPENDIALOGFILTER = "Schlüsseldateien (*.rdh2;*.rdh)|*.rdh2;*.rdh";
        public const string KEYFILE_SAFEDIALOGFILTER = "Schlüsseldateien (*.rdh2)|*.rdh2";

        /// <summary>The RDH profiles (versions 1 to 10) that are in the version set; the highest comes first.</summary>
        public static FinSecurityProfile[] GetProfiles(IFinSecurityMedia aMedia, FinContact aContact, Banks.FinBanksRdhVersionSet nVersionSet)
        {
            List<FinSecurityProfile> v = new List<FinSecurityProfile>();
            for (int n = 10; n >= 1; n--)
                if (((int)nVersionSet & (1 << (n - 1))) != 0)
                    v.Add(new FinSecurityProfile("RDH", n));
            return v.ToArray();
        }
    }

    public class FinSecurityException : Exception
    {
        public FinSecurityException(string sMessage) : base(sMessage) { }
    }

    /// <summary>Another name the callers use for the passphrase flags.</summary>
    public static class FinPassphraseFlags
    {
        public const FinSecurityMediaPassphraseFlags PROMPT_FOR_USERNAME = FinSecurityMediaPassphraseFlags.PromptForUserName;
        public const FinSecurityMediaPassphraseFlags Username = FinSecurityMediaPassphraseFlags.PromptForUserName;
    }

    /// <summary>Licence token for the library. The licence check stays in force: the stand-in knows no valid token.</summary>
    public static class FinLicense
    {
        /// <summary>Refuses every token, as the library refuses an invalid licence.</summary>
        public static void SetLicenseToken(string sToken) => throw new InvalidOperationException("Galvira.FinTS: the licence token is not valid.");
    }
}

namespace Galvira.FinTS.Online
{
    [Flags]
    public enum FinCredentialFlags
    {
        None = 0,
        InputVisible = 1, InputEnabled = InputVisible,
        InputObscure = 64, InputSecure = InputObscure,
        SecretVisible = 2, SecretEnabled = SecretVisible,
        SecretObscure = 4, SecretSecure = SecretObscure,
        SaveVisible = 8, SaveExtend = SaveVisible,
        SaveChecked = 16, SaveEnabled = SaveChecked,
        Confirm = 32, InputConfirm = Confirm,
    }

    public class FinCredential
    {
        public string Heading { get; set; }
        public string Prompt { get; set; }
        public string InputLabel { get; set; }
        public string InputValue { get; set; }
        public int InputMinLength { get; set; }
        public int InputMaxLength { get; set; } = 30;
        public string SecretLabel { get; set; }
        public string SecretValue { get; set; }
        public int SecretMinLength { get; set; }
        public int SecretMaxLength { get; set; } = 30;
        public string SaveOption { get; set; }
        public FinCredentialFlags Options { get; set; }
        public string ChallengeHHDUC { get; set; }
        public string VersionHHDUC { get; set; }
        public byte[] ChallengeMatrixCode { get; set; }
    }

    public interface IFinCredentialForm
    {
        bool GetCredential(FinContact aContact, FinCredential aCredential);
        void ShowPromptAuthenticateSecure(FinContact aContact, string sPrompt);
        void HidePromptAuthenticateSecure(FinContact aContact, FinAuthenticateResult nResult);
    }

    public interface IFinDocket
    {
        void Append(string sSegmentType, int nStatusCode, string sMessageText);
    }
}
