#nullable disable

using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Galvira.FinTS;
using Galvira.FinTS.Banks;
using Galvira.FinTS.Online;
using Priletra.cash.fints.Properties;

namespace Priletra.cash.FinTS.Forms;

/// <summary>
/// Implements the higher-level administrative functions for FinTS contacts and
/// security media.  This class can be used as an alternative to the various
/// controls implemented in this namespace to maintain individual bank contacts
/// and their security media in a C#/.NET application.  The graphical user interface
/// of this class is based on modal dialog boxes.
/// </summary>
public class FinAdmin
{
    private const string FINADMIN_DEFAULTCAPTION = "HBCI/FinTS Administrator";

    private IFinContactFolder m_aContactFolder;
    private FinBanksFile      m_aBanksFile;
    private HelpProvider      m_aHelpProvider;

    private static string g_sCaption      = FINADMIN_DEFAULTCAPTION;
    private static bool   g_fHideAccounts = false;

    /// <summary>
    /// Gets or sets the caption for message box dialogs shown by this
    /// class.
    /// </summary>
    public static string DefaultCaption
    {
        get
        {
            return g_sCaption;
        }
        set
        {
            // Null or empty restores the default caption, so message boxes always get a title.
            if (value == null || value == "")
                g_sCaption = FINADMIN_DEFAULTCAPTION;
            else
                g_sCaption = value;
        }
    }

    /// <summary>
    /// Gets or sets the flag that indicates whether the accounts list should
    /// be hidden in the contact dialog box.
    /// </summary>

    public static bool HideAccounts
    {
        get
        {
            return g_fHideAccounts;
        }
        set
        {
            g_fHideAccounts = value;
        }
    }

    /// <summary>
    /// Initialises the object and associates the class with a FinCO contact folder.
    /// </summary>
    /// <param name="aContactFolder">The contact folder with which the class is to be associated.</param>
    /// <exception cref="System.ArgumentNullException">Raised when aContactFolder is NULL.</exception>
    public FinAdmin(IFinContactFolder aContactFolder, FinBanksFile aBanksFile)
    {
        if (aContactFolder == null)
            throw new ArgumentNullException();
        m_aContactFolder = aContactFolder;

        // The banks file may be null; ProfileChange then returns null without offering a change.
        m_aBanksFile = aBanksFile;
    }

    /// <summary>
    /// Gets the contact folder that is assoicated with the class.  The contact
    /// folder represents the collection of currently defined contacts.
    /// </summary>
    public IFinContactFolder ContactFolder
    {
        get
        {
            return m_aContactFolder;
        }
    }

    /// <summary>
    /// Gets the number of contacts in the contact folder.
    /// </summary>
    public int ContactCount
    {
        get
        {
            int nCount = 0;
            // The folder exposes no count, so the contacts are counted by enumerating them, which
            // takes time in proportion to their number.
            foreach (FinContact aContact in m_aContactFolder)
                nCount++;
            return nCount;
        }
    }

    /// <summary>
    /// Gets the collection of information about banks in the banks file.
    /// This property may return NULL.
    /// </summary>
    public FinBanksFile BanksFile
    {
        get
        {
            return m_aBanksFile;
        }
    }

    /// <summary>
    /// With each FinAdmin implementation you may associate a Windows Forms
    /// HelpProvider component.  If a help provider is associated, the dialogs
    /// that are managed by FinAdmin show help for their help keyword.
    /// </summary>
    public HelpProvider HelpProvider
    {
        get
        {
            return m_aHelpProvider;
        }

        set
        {
            m_aHelpProvider = value;
        }
    }

    /// <summary>
    /// Synchronises a FinTS contact with the associated bank.  You may use this method to update
    /// account details such as ownerships registered with the bank.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object that represents the contact to be
    /// synchronised.</param>
    public void SyncContact(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        FinScriptSyncContact.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Deletes a FinTS contact.  This method displays a confirmation dialog box asking
    /// the user to confirm the operation before removing the contact.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object that represents the contact to be deleted.</param>
    /// <returns>Returns the result of the confirmation dialog box.</returns>
    public DialogResult DeleteContact(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        string sMsg = string.Format("Der gespeicherte Bankzugang \"{0}\" mit der BLZ {1} wird " +
                                    "vollständig gelöscht.", aContact.ContactName, aContact.BankCode);

        // For file-based media the message notes that the key file stays on disk; only the folder
        // entry is removed.
        if (aContact.SecurityMediaType == FinSecurityMediaType.File)
            sMsg = sMsg + string.Format(" Die Schlüsseldatei \"{0}\" "
                                        + "wird nicht gelöscht.", aContact.SecurityMediaID);

        // Cancel is the default button, so pressing Enter does not delete the contact.
        DialogResult nConfirm = MessageBox.Show(sMsg, g_sCaption,
                                     MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

        if (nConfirm == DialogResult.OK)
        {
            m_aContactFolder.Remove(aContact);
        }
        return nConfirm;
    }

    /// <summary>
    /// Displays the FinContactForm dialog box that allows viewing all details of the
    /// specified contact.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to be examined.</param>
    /// <returns>Returns [OK] if the user has dismissed the contact dialog box by clicking
    /// on [OK] and [Cancel] if the contact dialog box was dismissed by clicking on [Cancel].</returns>
    public DialogResult EditContact(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        FinContactForm aDlg = new FinContactForm();
        aDlg.HideAccounts = g_fHideAccounts;
        if (m_aHelpProvider != null)
        {
            m_aHelpProvider.SetShowHelp(aDlg, true);
            m_aHelpProvider.SetHelpKeyword(aDlg, "FinContactForm");
        }
        // The dialog result is passed on unchanged; the dialog is disposed before returning.
        DialogResult nOk = aDlg.ShowDialog(aContact);
        aDlg.Dispose();
        return nOk;
    }

    /// <summary>
    /// Displays the new contact wizard and synchronises the new contact with the bank
    /// after it has been added to the contact folder.
    /// </summary>
    /// <returns>Returns a new FinContact object or returns NULL if the wizard was
    /// cancelled.</returns>
    public FinContact NewContact(IWin32Window aParentWindow)
    {
        return NewContact(aParentWindow, true);
    }

    /// <summary>
    /// Displays a dialog forms that guides the used through various steps to establish
    /// a new contact instance, even if the proper security mechanism is not yet
    /// configured for the target bank system.  Once the user has successfully completed
    /// the dialog the new contact instance is automatically installed into the current
    /// contact folder.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="fSync">A flag that indicates whether the contact should be synchronised
    /// before returning.</param>
    /// <returns>Returns NULL if the operation is aborted and a FinContact object that represents
    /// the new contact instance had the operation been successful.</returns>
    public FinContact NewContact(IWin32Window aParentWindow, bool fSync)
    {
        FinContact aContact = null;

        // The wizard gets this instance, so it sees the same contact folder, banks file and help
        // settings.
        FinWizardNewContactForm aWizard = new FinWizardNewContactForm(this);
        if (m_aHelpProvider != null)
        {
            m_aHelpProvider.SetShowHelp(aWizard, true);
            m_aHelpProvider.SetHelpKeyword(aWizard, "FinWizardForm");
        }
        if (aWizard.ShowDialog() == DialogResult.OK)
        {
            aContact = aWizard.Contact;
            // No sync is offered while the bank still has to unlock the RSA keys from the ini
            // letter; the contact is added to the folder either way.
            AddContact(aParentWindow, aContact, fSync && !aWizard.IniWait);
            if (aWizard.IniWait)
                _ = MessageBox.Show("Die RSA-Schlüssel für Ihren neu angelegten Bankzugang " +
                                    "müssen noch von der Bank frei geschalten werden. Vergessen Sie nicht, " +
                                    "hierfür den erstellten Ini-Brief unterschrieben an Ihre Bank zu senden. " +
                                    "Erst nachdem die Bank Ihren Ini-Brief erhalten und den " +
                                    "RSA-Schlüssel frei geschalten hat, können Sie den Bankzugang " +
                                    "synchronisieren und somit die Einrichtung abschließen.", g_sCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        aWizard.Dispose();

        return aContact;
    }

    /// <summary>
    /// Adds the specified contact to the contact folder and optionally synchronises
    /// the contact with the bank.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact instance to be added to the contact folder.</param>
    /// <param name="fSync">A flag that synchronisation should be performed after adding the
    /// contact to the folder.</param>
    public void AddContact(IWin32Window aParentWindow, FinContact aContact, bool fSync)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        m_aContactFolder.Add(aContact);
        // The sync question is shown only for contacts that are not yet synchronised; declining it
        // leaves the contact added but unsynced.
        if (fSync && !aContact.IsSynchronised)
        {
            if (MessageBox.Show("Der neu angelegte Bankzugang wird jetzt online mit der Bank Synchronisiert. " +
                                 "Im Rahmen der Synchronisierung werden die Kontodaten von der Bank abgerufen.", g_sCaption,
                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                FinScriptSyncContact.Execute(aParentWindow, aContact);
        }
    }

    /// <summary>
    /// Adds the FinTS contact exported in the specified file to the associated contact folder.
    /// </summary>
    /// <param name="sContactFileName">A file name of the exported contact file.</param>
    /// <returns>Returns the imported contact object.</returns>
    public FinContact ImportContact(string sContactFileName)
    {
        FinContact aContact = new FinContact();
        // A load failure throws before Add, so the folder is left unchanged; the import adds no
        // duplicate-name check.
        aContact.Load(sContactFileName);
        m_aContactFolder.Add(aContact);
        return aContact;
    }

    /// <summary>
    /// Generates the Internet exchange (ini) RSA key letter for the specified contact instance.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact instance to which the key letter should apply.</param>
    public void GenerateIniLetter(
        IWin32Window aParentWindow,
        FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (!aContact.IsRSA)
            throw new InvalidOperationException();

        IFinSecurityMedia aSecMedia = aContact.SecurityMedia;
        if (aSecMedia == null)
        {
            MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren " +
                            "nicht korrekt konfiguriert.", g_sCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        try
        {
            // Authentication runs only when the medium is not already selected; an aborted login
            // returns silently, while other failures show the library's message text.
            if (aSecMedia.State != FinSecurityMediaState.Selected)
            {
                FinAuthenticateResult nAuth = _CreateCredentialManager(aParentWindow).AuthenticateContact(aContact);
                if (nAuth == FinAuthenticateResult.Abort)
                    return;
                else if (nAuth != FinAuthenticateResult.Ok)
                {
                    MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nAuth, aContact.SecurityMediaType),
                                    g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            GenerateIniLetter(aContact, aSecMedia);
        }
        finally
        {
            // The contact is released in every path, including early returns after a failed login,
            // so the medium does not stay open.
            aContact.Release();
        }
    }

    /// <summary>
    /// Generates the Internet exchange (ini) RSA key letter for the specified contact instance.
    /// </summary>
    /// <param name="aContact">A FinContact instance to which the key letter should apply.</param>
    /// <param name="aSecMedia">A IFinSecurityMedia instance that represents the security medium
    /// that holds the key that is to be associated with the ini letter.</param>
    public void GenerateIniLetter(FinContact aContact, IFinSecurityMedia aSecMedia)
    {
        if (aContact == null || aSecMedia == null)
            throw new ArgumentNullException();

        // The HTML template is read from the embedded resource on every call, so changing the
        // letter layout means changing that resource, not this code.
        StreamReader aRdr = new StreamReader(new MemoryStream(Resources.IniLetter));
        string sTemplate = aRdr.ReadToEnd();
        aRdr.Close();

        // Only the customer signature key (CUSSIG) is put on the letter; any key number and
        // version is accepted.
        FinSecureKey aKey = aSecMedia.ObtainKey
           (aContact, FinSecureKeyType.CUSSIG, FinSecureKey.KEYORD_ANY, FinSecureKey.KEYVER_ANY);
        if (aKey == null)
        {
            MessageBox.Show("Das Sicherheitsmedium enthält keinen öffentlichen Kundenschlüssel für den " +
                            "gewählten Bankzugang, für den ein Ini-Brief erstellt werden könnte.", g_sCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        string sIniLetter = GenerateIniLetter(sTemplate, aContact, aKey);

        // The letter always goes to the same fixed file name in the temp folder, overwriting any
        // earlier letter, and is then opened through the shell's default handler for .html files.
        string sFileName = Path.Combine(Path.GetTempPath(), "IniBrief.html");
        using (StreamWriter sw = new(sFileName, false, System.Text.Encoding.UTF8))
        {
            sw.Write(sIniLetter);
            sw.Close();
        }
        _ = Process.Start(new ProcessStartInfo(sFileName) { UseShellExecute = true });
    }

    /// <summary>
    /// This method generates the HTML text for the Internet exchange (ini) RSA key letter
    /// for the specified contact instance.
    /// </summary>
    /// <param name="aContact">A FinContact instance to which the key letter should apply.</param>
    /// <param name="aKey">A FinSecureKey instance that specifies the public key that is to be
    /// included in the ini letter.</param>
    /// <returns>Returns an HTML string containing the text and signature data for the
    /// RSA key exchange (INI) letter.</returns>
    public static string GenerateIniLetter(string sIniLetterTemplate, FinContact aContact,
                                           FinSecureKey aKey)
    {
        byte[] vbPublicExponent = aKey.GetPublicExponent();
        byte[] vbPublicModulus = aKey.GetPublicModulus();
        // The fingerprint uses the contact's own hash algorithm, so the letter shows the same
        // value the bank computes for this contact.
        byte[] vbFingerprint = aKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
        int nKeyVersion = aKey.KeyVersion;
        int nKeyNumber = aKey.KeyNumber;

        // Each Replace swaps every occurrence of a placeholder; a placeholder missing from the
        // template is simply left out, and the 4096 capacity is only a starting size.
        StringBuilder aIniLetter = new StringBuilder(4096);
        _ = aIniLetter.Append(sIniLetterTemplate);
        _ = aIniLetter.Replace("<%NAME%>", aContact.ContactName);
        // The timestamp uses the current culture's default format, so the letter's date layout
        // depends on the machine's regional settings.
        _ = aIniLetter.Replace("<%DATETIME%>", DateTime.Now.ToString());
        _ = aIniLetter.Replace("<%BANKCODE%>", aContact.BankCode);
        _ = aIniLetter.Replace("<%USERID%>", aContact.UserID);
        // Key number and version are zero-padded to three digits, for example 1 becomes "001".
        _ = aIniLetter.Replace("<%KEYNUMBER%>", nKeyNumber.ToString("D3"));
        _ = aIniLetter.Replace("<%KEYVERSION%>", nKeyVersion.ToString("D3"));

        _ = aIniLetter.Replace("<%SECPROFILE%>", aContact.SecurityProfile.ToString());

        // Exponent and modulus are printed 16 bytes per row, so a 256-byte modulus fills 16 rows
        // on the letter.
        _ = aIniLetter.Replace("<%EXPONENT%>", _ToHex(vbPublicExponent, 16));
        _ = aIniLetter.Replace("<%MODULUS%>", _ToHex(vbPublicModulus, 16));
        _ = aIniLetter.Replace("<%HASH%>", FormatFingerprint(vbFingerprint));

        return aIniLetter.ToString();
    }

    /// <summary>
    /// Changes the PIN or password of the security media of the specified contact
    /// instance.  The contact must use a security media.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to which the ChangePin operation applies.</param>
    public void ChangeMediaPin(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (aContact.SecurityMediaType == FinSecurityMediaType.None)
            throw new InvalidOperationException();

        IFinSecurityMedia aSecMedia = aContact.SecurityMedia;

        if (aSecMedia == null)
        {
            MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren " +
                            "nicht korrekt konfiguriert.", g_sCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // Bit 0x02 of the passphrase flags must be set for a change to be possible; bit 0x01,
        // checked below, marks a numeric-only PIN.
        int nFlags = (int)aSecMedia.PassphraseFlags;
        if ((nFlags & 0x02) == 0)
        {
            MessageBox.Show("Das Passwort für das Sicherheitsmedium des gewählten Bankzugangs " +
                            "kann nicht geändert werden.", g_sCaption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        string sOkMsg;
        try
        {
            FinAuthenticateResult nRc = aSecMedia.Select(aContact.SecurityMediaID);
            if (nRc != FinAuthenticateResult.Ok)
            {
                MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nRc, aContact.SecurityMediaType),
                                g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This card-PIN text is the default; the file and Softpin branches replace it with
            // their own wording.
            sOkMsg = @"Die Chipkarten-PIN wurde erfolgreich geändert.";
            // The secure route (for example a card reader's own keypad) is tried first; only a
            // Canceled result falls back to the dialog that asks for old and new PIN.
            FinAuthenticateResult aAuthResult = aSecMedia.ChangePassphraseSecure();
            if(aAuthResult == FinAuthenticateResult.Canceled)
            {
                FinChangePasswordForm aDlg = new FinChangePasswordForm("PIN/Passwort ändern", true);
                if (m_aHelpProvider != null)
                {
                    m_aHelpProvider.SetShowHelp(aDlg, true);
                    m_aHelpProvider.SetHelpKeyword(aDlg, "FinChangePasswordForm");
                }
                aDlg.PasswordMinLength = aSecMedia.PassphraseMinLength;
                aDlg.PasswordMaxLength = aSecMedia.PassphraseMaxLength;
                aDlg.PasswordNumeric = (((int)aSecMedia.PassphraseFlags & 0x01) != 0);

                switch (aContact.SecurityMediaType)
                {
                    case FinSecurityMediaType.File:
                        aDlg.Heading = "Passwort der Schlüsseldatei ändern";
                        aDlg.Prompt = "Geben Sie das alte Passwort und zwei mal das neue gewünschte Passwort " +
                                      "für die Schlüsseldatei ein und klicken Sie auf [OK].";
                        aDlg.OldPasswordLabel = "Altes Passwort:";
                        aDlg.NewPasswordLabel = "Neues Passwort:";
                        sOkMsg = @"Das Passwort der Schlüsseldatei wurde erfolgreich geändert.";
                        break;
                    case FinSecurityMediaType.Card:
                        aDlg.Heading = "Chipkarten-PIN ändern";
                        aDlg.Prompt = "Geben Sie die alte Chipkarten-PIN und zwei mal die neue gewünschte " +
                                      "Chipkarten-PIN ein und klicken Sie auf [OK].";
                        aDlg.OldPasswordLabel = "Alte Chipkarten-PIN:";
                        aDlg.NewPasswordLabel = "Neue Chipkarten-PIN:";
                        break;
                    case FinSecurityMediaType.Softpin:
                        aDlg.Heading = "Schlüsselpasswort ändern";
                        aDlg.Prompt = "Bitte geben Sie das alte Passwort und zwei mal das neue gewünschte " +
                                      "Passwort ein und klicken Sie auf [OK].";
                        aDlg.OldPasswordLabel = "Altes Passwort:";
                        aDlg.NewPasswordLabel = "Neues Passwort:";
                        sOkMsg = @"Das Passwort wurde erfolgreich geändert.";
                        break;
                    default:
                        // Only File, Card and Softpin are expected here; None was rejected on
                        // entry, so any other type means an unhandled media type.
                        throw new InvalidProgramException();
                }
                string sOldPin = null;
                string sNewPin = null;
                DialogResult nDlgResult = aDlg.ShowDialog(aContact);
                if (nDlgResult == DialogResult.OK)
                {
                    sOldPin = aDlg.OldPassword;
                    sNewPin = aDlg.NewPassword;
                }
                // The password fields are cleared before Dispose, whether or not the user pressed
                // OK, so the dialog does not keep the typed values.
                aDlg.OldPassword = null;
                aDlg.NewPassword = null;
                aDlg.Dispose();
                if (nDlgResult != DialogResult.OK)
                    return;
                aAuthResult = aSecMedia.ChangePassphrase(aContact["UserName"], sOldPin, sNewPin);
            }
            if (aAuthResult != FinAuthenticateResult.Ok)
            {
                MessageBox.Show(FinUtil.GetAuthenticateResultMessage(aAuthResult, aContact.SecurityMediaType),
                                g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }
        finally
        {
            // The medium is released after both success and failure; the success message is shown
            // only after release and only when no earlier return occurred.
            aSecMedia.Release();
        }
        _ = MessageBox.Show(sOkMsg, g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Changes the banking PIN for the specified contact instance.  This method is
    /// used in conjunction with Direct PIN/TAN Security only.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to which the ChangePin operation applies.</param>
    public void ChangeOnlinePin(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (aContact.SecurityMediaType != FinSecurityMediaType.None)
            throw new InvalidOperationException();

        FinScriptChangePin.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Sends a RevokePinBlock transaction to the bank system and updates the PIN
    /// status of the affected contact accordingly.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to which the RevokePinBlock operation applies.</param>
    public void RevokePinBlock(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (aContact.SecurityMediaType != FinSecurityMediaType.None)
            throw new InvalidOperationException();

        FinScriptRevokePinBlock.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Executes the TanGeneratorSync script to synchronize offline TAN generators or
    /// activate a new offline TAN generator.  The contact must not use a security media
    /// to execute this script.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to which the TanGeneratorSync operation applies.</param>
    public void TanGeneratorSync(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (aContact.SecurityMediaType != FinSecurityMediaType.None)
            throw new InvalidOperationException();

        FinScriptTanGeneratorSync.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Submits the customer signature keys to the bank.  This method does nothing
    /// for contacts that are not RSA based.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object that identifies the contact that is to be
    /// used for this operation.</param>
    public void SubmitUserKeys(IWin32Window aParentWindow, FinContact aContact)
    {
        // Unlike the other commands there is no null check; a null contact throws
        // NullReferenceException here.
        if (!aContact.IsRSA)
            return;

        FinScriptInitUserKeys.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Creates and submits a new user signature key to the bank and
    /// updates the specified contact instance accordingly.  This method does nothing
    /// for contacts that are not RSA based or not synchronised.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object that identifies the contact that is to be
    /// used for this operation.</param>
    public void KeyChange(IWin32Window aParentWindow, FinContact aContact)
    {
        if (!aContact.IsRSA || !aContact.IsSynchronised)
            return;

        FinScriptKeyChange.Execute(aParentWindow, aContact);
    }

    /// <summary>
    /// Allows the user to change the security profile for the specified contact instance.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object to which the profile change applies.</param>
    /// <returns>Returns a modified FinContact instance if the user completes and accepts the
    /// the profile change wizard.  Returns NULL if no profile change is performed.</returns>
    public FinContact ProfileChange(IWin32Window aParentWindow, FinContact aContact)
    {
        // Non-RSA or unsynchronised contacts, a missing banks file, or an unknown bank code all
        // return null without a message.
        if (!aContact.IsRSA || !aContact.IsSynchronised)
            return null;

        // Perform profile change:

        FinContact aConv = null;

        if (m_aBanksFile == null)
            return null;

        FinBanksServer aInfo = m_aBanksFile.FindServer(aContact.BankCode);
        if (aInfo == null)
            return null;

        // Only RDH-2 and RDH-10 are offered to the profile chooser, masked from the versions the
        // bank's server entry supports; the first profile returned is treated as the best one.
        FinSecurityProfile[] aProfiles =
            FinAdminUtil.GetProfiles(null, null,
                                    aInfo.RdhVersionSet & (FinBanksRdhVersionSet.Rdh2 | FinBanksRdhVersionSet.Rdh10));
        if (aProfiles == null || aProfiles.Length == 0)
            return null;
        FinSecurityProfile aProf = aProfiles[0];

        // If the contact already uses that procedure code and version, no wizard is shown and null
        // is returned.
        if (aProf.SecurityProcCode == aContact.SecurityProcCode &&
            aProf.SecurityProcVersion == aContact.SecurityProcVersion)
        {
            _ = MessageBox.Show(aParentWindow, "Der Bankzugang verwendet bereits das beste von der Bank " +
                                "unterstützte Sicherheitsprofil. Ein Wechsel des Sicherheitsprofils " +
                                "ist deshalb nicht möglich.", g_sCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return null;
        }

        FinWizardProfileChangeForm aDlg = new FinWizardProfileChangeForm(this);
        if (aDlg.ShowDialog(aContact, aProf) == DialogResult.OK)
            aConv = aDlg.Contact;
        aDlg.Dispose();

        // The wizard's contact is synchronised only after the user agrees; a cancelled sync still
        // returns the converted contact.
        if (aConv != null && !aConv.IsSynchronised)
            if (MessageBox.Show("Der geänderte Bankzugang muss jetzt noch online mit der Bank Synchronisiert werden.", g_sCaption,
                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                FinScriptSyncContact.Execute(aParentWindow, aConv);

        return aConv;
    }

    /// <summary>
    /// Sends a FinTS bank key initialisation request and updates the specified
    /// contact instance accordingly.
    /// </summary>
    /// <param name="aParentWindow">A user INTERFACE window that is to serve as the parent for
    /// any windows that may be diplayed during the process of obtaining the credentials for
    /// the pending operation.</param>
    /// <param name="aContact">A FinContact object refering to the contact to be used for this
    /// operation.</param>
    public void RequestBankKeys(IWin32Window aParentWindow, FinContact aContact)
    {
        FinCredentialManager aCredMgr = _CreateCredentialManager(aParentWindow);

        FinAuthenticateResult nAuth = aCredMgr.AuthenticateContact(aContact);
        if (nAuth == FinAuthenticateResult.Abort)
            return;
        else if (nAuth != FinAuthenticateResult.Ok)
        {
            _ = MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nAuth, aContact.SecurityMediaType),
                                g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        FinScriptInitBankKeys.Execute(aParentWindow, aContact);

        FinSecureKey aKey1 = aContact.GetBankKey(FinSecureKeyType.BNKIVS);
        FinSecureKey aKey2 = aContact.GetBankKey(FinSecureKeyType.BNKSIG);
        // A user check is needed unless the encryption key (BNKIVS) is active and the signature
        // key (BNKSIG) is either missing or active as well.
        if (!(aKey1 != null && aKey1.KeyState == FinSecureKeyState.Active &&
              (aKey2 == null || aKey2.KeyState == FinSecureKeyState.Active)))
        {
            // The signature key's hash is preferred over the encryption key's; with neither key
            // present no question is asked and nothing is activated or deleted.
            byte[] vbHash = null;
            if (aKey2 != null)
                vbHash = aKey2.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
            else if (aKey1 != null)
                vbHash = aKey1.ComputeFingerprint(aContact.FingerprintHashAlgorithm);

            if (vbHash != null)
            {
                string sHash = FormatFingerprint(vbHash);
                // Cancel is the default button, so pressing Enter discards the fetched bank keys
                // instead of accepting them.
                if (MessageBox.Show(aParentWindow, "Stimmt der folgende angezeigte Hash-Wert mit den " +
                                    "Angaben Ihrer Bank überein?\r\n\r\n" + sHash +
                                    "\r\n\r\nKlicken Sie auf [OK] wenn der angezeigte Hash-Wert korrekt " +
                                    "ist um diese Bankschlüssel zu akzeptieren. Klicken Sie auf " +
                                    "[Abbrechen] um die abgeholten Bankschlüssel zu verwerfen.",
                                    "HBCI Bankschlüssel", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    aContact.ActivateBankKeys();
                }
                else
                {
                    aContact.DeleteBankKeys();
                }
            }
        }

        // Release is not in a finally block, so an exception from the init script skips it.
        aContact.Release();
    }

    /// <summary>
    /// Suggests a new contact name for the specified partial name by appending a blank
    /// character and an incrementing decimal number as necessary.
    /// </summary>
    /// <param name="sBaseName">The partial contact name.</param>
    /// <returns>Returns the suggested name that is not used in the contact folder.</returns>
    public string SuggestNewContactName(string sBaseName)
    {
        string sName = sBaseName;
        // Numbering starts at 2 so the base name counts as the first: "Bank", then "Bank 2", "Bank
        // 3", and so on.
        int nCounter = 2;
        while (FindContactName(sName) != null)
        {
            sName = sBaseName + " " + nCounter.ToString();
            nCounter++;
        }
        return sName;
    }

    public FinContact FindContactName(string sContactName)
    {
        foreach (FinContact aContact in m_aContactFolder)
            if (string.Compare(aContact.ContactName, sContactName, true) == 0)
                return aContact;
        return null;
    }

    public static FinCommService DetectCommService(string sCommAddress)
    {
        string s, sl;

        s = sCommAddress.ToLowerInvariant();
        // Only addresses beginning with http: or https: (any case) are parsed as URIs; a parse
        // failure returns None instead of falling through to the host check.
        if (s.StartsWith("http:") || s.StartsWith("https:"))
        {
            try
            {
                Uri uri = new(sCommAddress);
                if (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
                    return FinCommService.Http;
            }
            catch
            {
                return FinCommService.None;
            }
        }

        // Anything else is treated as a host with an optional numeric port, which means a direct
        // TCP address.
        sl = sCommAddress;
        try
        {
            // If trailing is present we remove it for the check at this point:
            int nColon = sCommAddress.LastIndexOf(':');
            if (nColon >= 0)
            {
                // The text after the last colon must parse as an int, otherwise the catch returns
                // None; "bank.example:3000" checks "bank.example" as the host.
                _ = int.Parse(sCommAddress[(nColon + 1)..]);
                sl = sCommAddress[..nColon];
            }

            // Any host name or IP that Uri.CheckHostName recognises counts as a TCP address.
            UriHostNameType nType = Uri.CheckHostName(sl);
            if (nType == UriHostNameType.Unknown)
                return FinCommService.None;
            else
                return FinCommService.Itan;
        }
        catch
        {
            return FinCommService.None;
        }
    }

    public static bool ValidateCommAddress(FinCommService nCommService,
                                           string sCommAddress)
    {
        if (string.IsNullOrEmpty(sCommAddress))
        {
            _ = MessageBox.Show("Bitte geben Sie die Internetadresse des HBCI bzw. FinTS " +
                                "Banksystems ein.", g_sCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        FinCommService nActualCommService = DetectCommService(sCommAddress);
        if (nActualCommService == FinCommService.None)
        {
            _ = MessageBox.Show("Die eingegebene Internetadresse ist keine gültige Adressangabe.", g_sCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        // A detected service that differs from the required one is rejected only when Http or Itan
        // is required; any other required service accepts either detected kind. Http also needs an
        // https address.
        if (nCommService != nActualCommService || (nCommService == FinCommService.Http && !sCommAddress.ToLowerInvariant().StartsWith("https:")))
        {
            if (nCommService == FinCommService.Http)
            {
                _ = MessageBox.Show("Für das FinTS PIN/TAN-Sicherheitsverfahren ist eine " +
                                    "SSL gesicherte HTTP-Verbindung erforderlich. Bitte geben Sie " +
                                    "die HTTPS-Adresse des FinTS Banksystems ein.", g_sCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (nCommService == FinCommService.Itan)
            {
                _ = MessageBox.Show("Für das gewählte Sicherheitsverfahren ist eine direkte TCP-Verbindung " +
                                    "zum Banksystem erforderlich. Bitte geben Sie deshalb die TCP-Adresse " +
                                    "des Banksystems und keine URL ein.", g_sCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Formats a block of arbitrary binary data as hex digits in two rows.  This is
    /// typically used to format fingerprint data for use on ini-letters and for
    /// public display.
    /// </summary>
    /// <param name="vbFingerprint">The binary data to be formatted.</param>
    /// <returns>Returns the text that can be displayed in a label or text box.</returns>
    /// <exception cref="System.ArgumentNullException">Raised if vbFingerprint is NULL.</exception>
    public static string FormatFingerprint(byte[] vbFingerprint)
    {
        if (vbFingerprint == null)
            throw new ArgumentNullException();
        else
            return _ToHex(vbFingerprint, vbFingerprint.Length / 2);
    }

    /// <summary>
    /// Shows a Win32 windows file selector and returns the name of the selected file
    /// if the form was closed successfully.
    /// </summary>
    /// <param name="sFileName">The default file name to be suggested for browsing.</param>
    /// <param name="fCreate">True for a create file operation and false for open file.</param>
    /// <returns>Returns the selected file name or NULL if the operation is cancelled.</returns>
    public static string BrowseForKeyFile(string sFileName, bool fCreate)
    {
        FileDialog aDlg;

        if (fCreate)
        {
            aDlg = new SaveFileDialog();
            aDlg.Filter = FinAdminUtil.KEYFILE_SAFEDIALOGFILTER;
        }
        else
        {
            aDlg = new OpenFileDialog();
            // The open dialog also lists all files; FilterIndex 1 still picks the key-file filter
            // first.
            aDlg.Filter = FinAdminUtil.KEYFILE_OPENDIALOGFILTER + "|Alle Dateien (*.*)|*.*";
        }

        try
        {
            aDlg.FilterIndex = 1;
            aDlg.AddExtension = true;
            aDlg.DefaultExt = "rdh2";
            aDlg.Title = fCreate ? "Schlüsseldatei anlegen..." : "Schlüsseldatei wählen...";
            aDlg.FileName = sFileName;

            if (aDlg.ShowDialog() != DialogResult.OK)
                return null;
            else
            {
                // In create mode an existing file is deleted right away, so the caller gets a name
                // that is free to be created, even before anything is written.
                if (fCreate && File.Exists(aDlg.FileName))
                    File.Delete(aDlg.FileName);
                return aDlg.FileName;
            }
        }
        finally
        {
            aDlg.Dispose();
        }
    }

    public void InternalizeKeyFile(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();
        if (aContact.SecurityMediaType != FinSecurityMediaType.File)
            throw new ArgumentException();

        // Any open medium is released first so the key file can be read and authenticated afresh.
        aContact.Release();

        // Create a secure media:

        IFinSecurityMedia aSrcSecMedia = aContact.SecurityMedia;
        if (aSrcSecMedia == null)
        {
            _ = MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren " +
                                "nicht korrekt konfiguriert.", g_sCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        FinSecurityMediaVoid aMemSecMedia = null;
        try
        {
            // Authenticate the contact

            string sPin = _CreateCredentialManager(aParentWindow).GetPin(aContact);
            if (sPin == null)
                return;

            FinAuthenticateResult nRc = aContact.Authenticate(sPin);
            if (nRc != FinAuthenticateResult.Ok)
            {
                MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nRc, aContact.SecurityMediaType),
                                g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Create secure media and copy keys from current file to memory

            aMemSecMedia = new FinSecurityMediaVoid(aContact);
            // The in-memory medium is created with the same PIN, then the encryption (CUSIVS) and
            // signature (CUSSIG) keys are copied from the file medium; a missing key is skipped.
            aMemSecMedia.Create(null, null, sPin);
            FinSecureKey aKey1 = aSrcSecMedia.ObtainKey(aContact, FinSecureKeyType.CUSIVS, FinSecureKey.KEYORD_ANY, FinSecureKey.KEYVER_ANY);
            if (aKey1 != null)
                aMemSecMedia.StoreKey(aContact, aKey1);
            FinSecureKey aKey2 = aSrcSecMedia.ObtainKey(aContact, FinSecureKeyType.CUSSIG, FinSecureKey.KEYORD_ANY, FinSecureKey.KEYVER_ANY);
            if (aKey2 != null)
                aMemSecMedia.StoreKey(aContact, aKey2);
        }
        finally
        {
            if (aMemSecMedia != null)
                aMemSecMedia.Release();
            aContact.Release();
        }

        // Update contact object with new parameters

        aContact.SetSecurityMedia(FinSecurityMediaType.Softpin, null);
        aContact.SecurityMediaID = null;
    }

    private FinCredentialManager _CreateCredentialManager(IWin32Window aParentWindow)
    {
        FinCredentialForm aCredForm = new FinCredentialForm(aParentWindow);
        FinTanProcForm aTanForm = new FinTanProcForm(aParentWindow);

        // Each call builds a new manager with its own credential and TAN forms; the TAN form fills
        // two roles.
        FinCredentialManager aMgr = new FinCredentialManager(new FinBankingPinStore(), aCredForm,
                                                             aTanForm, aTanForm);

        return aMgr;
    }

    /// <summary>
    /// Writes each byte as two uppercase hex digits, with a line break after every nColumns bytes
    /// and a single blank between the others; nothing trails the last byte. Example: 4 bytes with
    /// nColumns 2 give "0A 1B", a newline, then "2C 3D". An empty array yields an empty string, and
    /// nColumns must not be 0, or the modulo throws DivideByZeroException.
    /// </summary>
    private static string _ToHex(byte[] vb, int nColumns)
    {
        StringBuilder sbFingerprint = new StringBuilder(256);
        for (int i = 0; i < vb.Length; i++)
        {
            _ = sbFingerprint.Append(vb[i].ToString("X2"));
            if (i + 1 < vb.Length)
                if ((i + 1) % nColumns == 0)
                    _ = sbFingerprint.Append(Environment.NewLine);
                else
                    _ = sbFingerprint.Append(' ');
        }
        return sbFingerprint.ToString();
    }
}
