// Stand-in for the Galvira FinTS banking library (not served here): security media (key file, keys
// kept in the contact, smart card). The key file is the stand-in's own XML format, protected by a
// PBKDF2 hash of the passphrase; it is not the RDH-2 format of the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Galvira.FinTS
{
    public enum FinSecurityMediaState
    {
        FILE_MISSING = 0, Closed = FILE_MISSING,
        FILE_EXISTS = 1, Open = FILE_EXISTS,
        OPEN = 2, Active = OPEN, Cancel = OPEN, Selected = OPEN,
    }

    [Flags]
    public enum FinSecurityMediaCaps
    {
        None = 0,
        IsWritable = 1,
        UserKeys = 2,
        ChangeRSA = 4,
        MultipleContactStorage = 8,
        EraseContact = 16,
    }

    /// <summary>Other names the callers use for the capability flags.</summary>
    public static class FinSecurityMediaCapabilities
    {
        public const FinSecurityMediaCaps IsWritable = FinSecurityMediaCaps.IsWritable;
        public const FinSecurityMediaCaps UserKeys = FinSecurityMediaCaps.UserKeys;
        public const FinSecurityMediaCaps ChangeRSA = FinSecurityMediaCaps.ChangeRSA;
        public const FinSecurityMediaCaps MultipleContactStorage = FinSecurityMediaCaps.MultipleContactStorage;
        public const FinSecurityMediaCaps UserSignatureKeyChange = FinSecurityMediaCaps.ChangeRSA;
    }

    /// <summary>Another name the callers use for the capability flags.</summary>
    public static class FinSecurityMediaCapability
    {
        public const FinSecurityMediaCaps WRITE_CONTACT = FinSecurityMediaCaps.IsWritable;
        public const FinSecurityMediaCaps CREATE_KEYS = FinSecurityMediaCaps.UserKeys;
    }

    [Flags]
    public enum FinSecurityMediaPassphraseFlags
    {
        None = 0,
        HasPassphrase = 1,
        Change = 2, ChangeSupported = Change,
        Numeric = 4,
        PromptForUserName = 8,
    }

    public interface IFinSecurityMedia
    {
        FinSecurityMediaType SecurityMediaType { get; }
        FinSecurityMediaState State { get; }
        FinSecurityMediaCaps Capabilities { get; }
        FinSecurityMediaPassphraseFlags PassphraseFlags { get; }
        int PassphraseMinLength { get; }
        int PassphraseMaxLength { get; }
        int ContactCapacity { get; }
        FinSecurityProfile[] SecurityProfiles { get; }
        void Create(string sMediaID, string sUserName, string sPassphrase);
        FinAuthenticateResult Select(string sMediaID);
        FinAuthenticateResult Authenticate(string sUserName, string sPassphrase);
        FinAuthenticateResult AuthenticateSecure();
        FinAuthenticateResult InitPassphrase(string sUserName, string sPassphrase);
        FinAuthenticateResult ChangePassphrase(string sUserName, string sOldPassphrase, string sNewPassphrase);
        FinAuthenticateResult ChangePassphraseSecure();
        FinContact CreateContact();
        FinContact ObtainContact(int nIndex);
        void StoreContact(int nIndex, FinContact aContact);
        void EraseContact(int nIndex);
        FinSecureKey ObtainKey(FinContact aContact, FinSecureKeyType nType, int nKeyNumber, int nKeyVersion);
        void StoreKey(FinContact aContact, FinSecureKey aKey);
        void ElevateKey(FinContact aContact, FinSecureKey aKey, FinSecureKeyState nState);
        void Cancel();
        void Release();
    }

    /// <summary>Common work of the media that keep user keys in software.</summary>
    public abstract class FinSecurityMediaSoft : IFinSecurityMedia
    {
        protected readonly Dictionary<string, FinSecureKey> m_vKeys = new Dictionary<string, FinSecureKey>();
        protected string m_sPassHash;
        protected bool m_fOpen;

        public abstract FinSecurityMediaType SecurityMediaType { get; }
        public virtual FinSecurityMediaState State { get { return m_fOpen ? FinSecurityMediaState.OPEN : FinSecurityMediaState.FILE_EXISTS; } }
        public virtual FinSecurityMediaCaps Capabilities { get { return FinSecurityMediaCaps.IsWritable | FinSecurityMediaCaps.UserKeys | FinSecurityMediaCaps.ChangeRSA; } }
        public FinSecurityMediaPassphraseFlags PassphraseFlags { get { return FinSecurityMediaPassphraseFlags.HasPassphrase | FinSecurityMediaPassphraseFlags.Change; } }
        public int PassphraseMinLength { get { return 5; } }
        public int PassphraseMaxLength { get { return 64; } }
        public virtual int ContactCapacity { get { return 0; } }
        /// <summary>Software keys serve the RDH profiles 2 and 10.</summary>
        public FinSecurityProfile[] SecurityProfiles { get { return new[] { new FinSecurityProfile("RDH", 10), new FinSecurityProfile("RDH", 2) }; } }

        protected static string HashPassphrase(string sPassphrase, string sSalt)
        {
            using (Rfc2898DeriveBytes k = new Rfc2898DeriveBytes(sPassphrase ?? "", Encoding.UTF8.GetBytes(sSalt), 10000))
                return Convert.ToBase64String(k.GetBytes(32));
        }

        protected abstract string Salt { get; }
        protected virtual void Save() { }

        public virtual void Create(string sMediaID, string sUserName, string sPassphrase)
        {
            m_sPassHash = HashPassphrase(sPassphrase, Salt);
            m_fOpen = true;
            Save();
        }

        public virtual FinAuthenticateResult Select(string sMediaID) { return FinAuthenticateResult.Ok; }

        public FinAuthenticateResult Authenticate(string sUserName, string sPassphrase)
        {
            if (m_sPassHash == null)
                return FinAuthenticateResult.PassphraseNotSet;
            if (HashPassphrase(sPassphrase, Salt) != m_sPassHash)
                return FinAuthenticateResult.WrongPassphrase;
            m_fOpen = true;
            return FinAuthenticateResult.Ok;
        }

        public FinAuthenticateResult AuthenticateSecure() { return FinAuthenticateResult.SecureEntryUnavailable; }

        public FinAuthenticateResult InitPassphrase(string sUserName, string sPassphrase)
        {
            m_sPassHash = HashPassphrase(sPassphrase, Salt);
            Save();
            return FinAuthenticateResult.Ok;
        }

        public FinAuthenticateResult ChangePassphrase(string sUserName, string sOldPassphrase, string sNewPassphrase)
        {
            FinAuthenticateResult n = Authenticate(sUserName, sOldPassphrase);
            if (n != FinAuthenticateResult.Ok)
                return n;
            m_sPassHash = HashPassphrase(sNewPassphrase, Salt);
            Save();
            return FinAuthenticateResult.Ok;
        }

        /// <summary>No secure PIN pad here: the caller falls back to its own form.</summary>
        public FinAuthenticateResult ChangePassphraseSecure() { return FinAuthenticateResult.InsufficientParameter; }

        public virtual FinContact CreateContact()
        {
            FinContact aContact = new FinContact();
            aContact.SetSecurityMedia(SecurityMediaType, null);
            return aContact;
        }

        public virtual FinContact ObtainContact(int nIndex) { return CreateContact(); }
        public virtual void StoreContact(int nIndex, FinContact aContact) { Save(); }
        public virtual void EraseContact(int nIndex) { Save(); }

        private static string _Key(FinContact aContact, FinSecureKeyType nType)
        {
            return (aContact.BankCode ?? "") + "/" + (aContact.UserID ?? "") + "/" + (int)nType;
        }

        /// <summary>The user key of that kind; a missing signing or encryption key is made at once
        /// (2048 bit) and stays in state Missing until it is sent to the bank.</summary>
        public FinSecureKey ObtainKey(FinContact aContact, FinSecureKeyType nType, int nKeyNumber, int nKeyVersion)
        {
            FinSecureKey aKey;
            if (m_vKeys.TryGetValue(_Key(aContact, nType), out aKey))
                return aKey;
            if (nType != FinSecureKeyType.SigningPublic && nType != FinSecureKeyType.EncryptionPublic)
                return null;
            using (RSA r = RSA.Create())
            {
                r.KeySize = 2048;
                aKey = new FinSecureKey(nType, r.ExportParameters(false), 1, 1);
            }
            m_vKeys[_Key(aContact, nType)] = aKey;
            Save();
            return aKey;
        }

        public void StoreKey(FinContact aContact, FinSecureKey aKey)
        {
            m_vKeys[_Key(aContact, aKey.KeyType)] = aKey;
            Save();
        }

        public void ElevateKey(FinContact aContact, FinSecureKey aKey, FinSecureKeyState nState)
        {
            aKey.KeyState = nState;
            StoreKey(aContact, aKey);
        }

        public void Cancel() { m_fOpen = false; }
        public virtual void Release() { m_fOpen = false; }

        protected XElement KeysToXml()
        {
            XElement x = new XElement("Keys");
            foreach (KeyValuePair<string, FinSecureKey> p in m_vKeys)
                x.Add(new XElement("Key", new XAttribute("Id", p.Key), p.Value.ToXml("Value")));
            return x;
        }

        protected void KeysFromXml(XElement x)
        {
            m_vKeys.Clear();
            if (x != null)
                foreach (XElement k in x.Elements("Key"))
                    m_vKeys[(string)k.Attribute("Id")] = FinSecureKey.FromXml(k.Element("Value"));
        }
    }

    /// <summary>Key file medium: passphrase hash, contacts and keys in one file.</summary>
    public class FinSecurityMediaKeyFile : FinSecurityMediaSoft
    {
        protected string m_sFileName;
        protected readonly List<string> m_vContacts = new List<string>();

        public override FinSecurityMediaType SecurityMediaType { get { return FinSecurityMediaType.Keyfile; } }
        public override FinSecurityMediaState State
        {
            get { return m_fOpen ? FinSecurityMediaState.OPEN : (m_sFileName != null && File.Exists(m_sFileName)) ? FinSecurityMediaState.FILE_EXISTS : FinSecurityMediaState.FILE_MISSING; }
        }
        public override FinSecurityMediaCaps Capabilities { get { return base.Capabilities | FinSecurityMediaCaps.MultipleContactStorage | FinSecurityMediaCaps.EraseContact; } }
        public override int ContactCapacity { get { return m_vContacts.Count + 1; } }
        protected override string Salt { get { return Path.GetFileName(m_sFileName ?? ""); } }

        /// <summary>Opens an existing key file; null when there is none.</summary>
        public static IFinSecurityMedia SelectKeyFile(string sFileName)
        {
            if (!File.Exists(sFileName))
                return null;
            FinSecurityMediaRDH2 aMedia = new FinSecurityMediaRDH2();
            aMedia.Select(sFileName);
            return aMedia;
        }

        public override void Create(string sMediaID, string sUserName, string sPassphrase)
        {
            m_sFileName = sMediaID;
            m_vContacts.Clear();
            m_vKeys.Clear();
            base.Create(sMediaID, sUserName, sPassphrase);
        }

        public override FinAuthenticateResult Select(string sMediaID)
        {
            if (sMediaID == null || !File.Exists(sMediaID))
                return FinAuthenticateResult.Failed;
            m_sFileName = sMediaID;
            XElement x = XElement.Load(sMediaID);
            m_sPassHash = (string)x.Attribute("Pass");
            m_vContacts.Clear();
            m_vContacts.AddRange(x.Elements("Contact").Select(c => c.Value));
            KeysFromXml(x.Element("Keys"));
            return FinAuthenticateResult.Ok;
        }

        protected override void Save()
        {
            if (m_sFileName == null)
                return;
            new XElement("KeyFile", new XAttribute("Pass", m_sPassHash ?? ""),
                m_vContacts.Select(c => new XElement("Contact", c)), KeysToXml()).Save(m_sFileName);
        }

        public override FinContact CreateContact()
        {
            FinContact aContact = new FinContact();
            aContact.SetSecurityMedia(FinSecurityMediaType.Keyfile, m_sFileName);
            return aContact;
        }

        public override FinContact ObtainContact(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_vContacts.Count)
                return CreateContact();
            FinContact aContact = new FinContact();
            aContact.LoadXml(m_vContacts[nIndex]);
            return aContact;
        }

        public override void StoreContact(int nIndex, FinContact aContact)
        {
            if (nIndex < 0 || nIndex >= m_vContacts.Count)
                m_vContacts.Add(aContact.SaveXml());
            else
                m_vContacts[nIndex] = aContact.SaveXml();
            Save();
        }

        public override void EraseContact(int nIndex)
        {
            if (nIndex >= 0 && nIndex < m_vContacts.Count)
                m_vContacts.RemoveAt(nIndex);
            Save();
        }
    }

    public class FinSecurityMediaRDH2 : FinSecurityMediaKeyFile
    {
        public FinSecurityMediaRDH2() { }
        public FinSecurityMediaRDH2(FinSecurityProfile aProfile) { Profile = aProfile; }
        public FinSecurityProfile Profile { get; private set; }
    }

    /// <summary>User names are not kept in key files here; the file name stands for one.</summary>
    public static class FinSecurityMediaFST
    {
        public static string GuessUserName(string sKeyFileName)
        {
            return sKeyFileName == null ? null : Path.GetFileNameWithoutExtension(sKeyFileName);
        }
    }

    /// <summary>Keeps the public user keys and the passphrase hash inside the contact itself.</summary>
    public class FinSecurityMediaVoid : FinSecurityMediaSoft
    {
        private readonly FinContact m_aContact;

        public FinSecurityMediaVoid(FinContact aContact)
        {
            m_aContact = aContact;
            m_sPassHash = aContact["VoidPass"];
            string sKeys = aContact["VoidKeys"];
            if (sKeys != null)
                KeysFromXml(XElement.Parse(sKeys));
        }

        public override FinSecurityMediaType SecurityMediaType { get { return FinSecurityMediaType.Encrypted; } }
        protected override string Salt { get { return "void"; } }

        protected override void Save()
        {
            m_aContact["VoidPass"] = m_sPassHash;
            m_aContact["VoidKeys"] = KeysToXml().ToString(SaveOptions.DisableFormatting);
        }
    }

    /// <summary>Chip card media. The stand-in has no PC/SC access, so it detects no card.</summary>
    public class FinSecurityMediaSmartCard
    {
        public static Galvira.SmartCard.SCardResourceManager GetCardResourceManager()
        {
            return new Galvira.SmartCard.SCardResourceManager();
        }
    }

    public class FinSecurityMediaZKA : FinSecurityMediaSmartCard { }

    public class FinSecurityMediaSmartCardApp
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public override string ToString() { return Name; }
    }

    public class FinSecurityMediaDetectedSmartCardApp
    {
        public FinSecurityMediaSmartCardApp CardApp { get; set; }
        public string CardReaderName { get; set; }
        public override string ToString() { return CardReaderName; }
    }

    public static class FinSecurityMediaSmartCardFactory
    {
        public static FinSecurityMediaDetectedSmartCardApp[] DetectSmartCardApps()
        {
            List<string> vReaders = new List<string>();
            GetReaders(vReaders);
            return new FinSecurityMediaDetectedSmartCardApp[0];
        }

        public static IFinSecurityMedia SelectSmartCard(FinSecurityMediaSmartCardApp aCardApp, string sCardReaderName, out string sError)
        {
            sError = "Im Kartenleser \"" + sCardReaderName + "\" wurde keine Chipkarte gefunden.";
            return null;
        }

        internal static int GetReaders(List<string> vReaders)
        {
            Galvira.SmartCard.SCardResourceManager m = new Galvira.SmartCard.SCardResourceManager();
            try { return m.ListReaders(vReaders); }
            finally { m.Dispose(); }
        }
    }
}

namespace Galvira.FinTS.SmartCard
{
    /// <summary>The card applications a detected card is checked for.</summary>
    public static class FinSmartCardApps
    {
        public static readonly FinSecurityMediaSmartCardApp[] Known =
        {
            new FinSecurityMediaSmartCardApp { Name = "DDV", Description = "HBCI-Chipkarte (DDV)" },
            new FinSecurityMediaSmartCardApp { Name = "RDH", Description = "HBCI-Chipkarte (RDH)" },
        };
    }
}

namespace Galvira.SmartCard
{
    /// <summary>PC/SC resource manager. No PC/SC service is reachable from the stand-in, so it lists
    /// no readers.</summary>
    public class SCardResourceManager : IDisposable
    {
        public int ListReaders(System.Collections.IList vReaders) { return vReaders.Count; }
        public void ReleaseContext() { }
        public void Dispose() { }
    }
}
