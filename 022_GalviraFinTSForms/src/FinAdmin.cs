/*
 * Administers a folder of bank contacts through dialogs: it creates, imports, edits, deletes and
 * synchronises them, and it changes their PINs, keys and security profiles, mostly by running
 * script classes or modal forms and reporting failures in message boxes. Operations on security
 * media follow one pattern. A credential manager built for that call authenticates the user, the
 * work is done, and the contact or media is released in a finally block. A static caption and a
 * static hide-accounts flag are shared by all instances, and the caption titles most message
 * boxes. Static helpers classify communication addresses as HTTP or TCP and build INI letters by
 * filling an embedded HTML template with hex-formatted key data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using Galvira.Sepa;
using Galvira.FinTS;
using Galvira.FinTS.Banks;
using Galvira.FinTS.Online;

namespace Galvira.FinTS.Forms
{
	#region class FinAdmin

	public class FinAdmin
	{
		#region constructor

		/// <summary>
		/// The contact folder is required, but the banks file may be null; with no banks file,
		/// ProfileChange returns null without showing anything.
		/// </summary>
		public FinAdmin(IFinContactFolder aContactFolder, FinBanksFile aBanksFile)
		{
			if(aContactFolder == null)
				throw new ArgumentNullException();
			m_aContactFolder = aContactFolder;
			m_aBanksFile = aBanksFile;
		}
		#endregion

		#region properties

		public static string DefaultCaption
		{
			get
			{
				return g_sCaption;
			}
			set
			{
				// A null or empty value restores the default constant, so message boxes never get
				// an empty caption.
				if(value == null || value == "")
				{
					g_sCaption = FINADMIN_DEFAULTCAPTION;
					return;
				}
				g_sCaption = value;
			}
		}

		/// <summary>
		/// Copied into every FinContactForm that EditContact opens, so a change affects forms
		/// opened afterwards, not ones already shown.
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

		public IFinContactFolder ContactFolder
		{
			get
			{
				return m_aContactFolder;
			}
		}

		/// <summary>
		/// Counts by enumerating the whole folder on each call, so the cost grows with the number
		/// of contacts.
		/// </summary>
		public int ContactCount
		{
			get
			{
				int n = 0;
				foreach(FinContact aContact in this.m_aContactFolder)
					n++;
				return n;
			}
		}

		public FinBanksFile BanksFile
		{
			get
			{
				return m_aBanksFile;
			}
		}

		/// <summary>
		/// When set, each form created here gets help enabled, with a keyword equal to the form's
		/// class name.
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
		#endregion

		#region contact management

		public void SyncContact(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			FinScriptSyncContact.Execute(aParentWindow, aContact);
		}

		/// <summary>
		/// Returns the user's choice so callers can tell whether the contact was removed. The
		/// default button is Cancel, so pressing Enter does not delete. For keyfile contacts the
		/// message adds that the key file on disk is kept.
		/// </summary>
		public DialogResult DeleteContact(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			string sMessage = String.Format("Der gespeicherte Bankzugang \"{0}\" mit der BLZ {1} wird vollständig gelöscht.", aContact.ContactName, aContact.BankCode);
			if(aContact.SecurityMediaType == FinSecurityMediaType.Keyfile)
				sMessage += String.Format(" Die Schlüsseldatei \"{0}\" wird nicht gelöscht.", aContact.SecurityMediaID);
			DialogResult nResult = MessageBox.Show(sMessage, g_sCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			if(nResult == DialogResult.OK)
			{
				//delete the contact
				m_aContactFolder.Remove(aContact);
			}
			return nResult;
		}

		public DialogResult EditContact(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			FinContactForm aContactForm = new FinContactForm();
			aContactForm.HideAccounts = g_fHideAccounts;
			if(m_aHelpProvider != null)
			{
				m_aHelpProvider.SetShowHelp(aContactForm, true);
				m_aHelpProvider.SetHelpKeyword(aContactForm, "FinContactForm");
			}
			// The modal form is disposed explicitly after ShowDialog returns, so its window
			// resources are freed here and not left to finalization.
			DialogResult nResult = aContactForm.ShowDialog(aContact);
			aContactForm.Dispose();
			aContactForm = null;
			return nResult;
		}

		public FinContact NewContact(IWin32Window aParentWindow)
		{
			return NewContact(aParentWindow, true);
		}

		/// <summary>
		/// Returns null when the wizard is cancelled. If the wizard reports IniWait, the contact is
		/// still added, but synchronisation is suppressed, because the bank must first unlock the
		/// new RSA keys after receiving the signed INI letter.
		/// </summary>
		public FinContact NewContact(IWin32Window aParentWindow, bool fSync)
		{
			FinWizardNewContactForm aWizardForm = new FinWizardNewContactForm(this);
			if(m_aHelpProvider != null)
			{
				m_aHelpProvider.SetShowHelp(aWizardForm, true);
				m_aHelpProvider.SetHelpKeyword(aWizardForm, "FinWizardForm");
			}
			FinContact aContact = null;
			if(aWizardForm.ShowDialog() == DialogResult.OK)
			{
				aContact = aWizardForm.Contact;
				this.AddContact(aParentWindow, aContact, fSync && !aWizardForm.IniWait);
				if(aWizardForm.IniWait)
				{
					MessageBox.Show("Die RSA-Schlüssel für Ihren neu angelegten Bankzugang müssen noch von der Bank " +
						"frei geschalten werden. Vergessen Sie nicht, hierfür den erstellten Ini-Brief unterschrieben an " +
						"Ihre Bank zu senden. Erst nachdem die Bank Ihren Ini-Brief erhalten und den RSA-Schlüssel " +
						"frei geschalten hat, können Sie den Bankzugang synchronisieren und somit die Einrichtung abschließen.", 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			aWizardForm.Dispose();
			return aContact;
		}

		/// <summary>
		/// The contact is added before the sync prompt, so it stays in the folder whether or not
		/// the user agrees to synchronise. Contacts that are already synchronised are never
		/// prompted.
		/// </summary>
		public void AddContact(IWin32Window aParentWindow, FinContact aContact, bool fSync)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			m_aContactFolder.Add(aContact);
			if(fSync && !aContact.IsSynchronised)
			{
				if(MessageBox.Show("Der neu angelegte Bankzugang wird jetzt online mit der Bank " +
					"Synchronisiert. Im Rahmen der Synchronisierung werden die Kontodaten von der Bank abgerufen.", 
					g_sCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
						FinScriptSyncContact.Execute(aParentWindow, aContact);
			}
		}

		/// <summary>
		/// Load runs before Add, so a file that fails to load leaves the folder unchanged.
		/// </summary>
		public FinContact ImportContact(string sContactFileName)
		{
			FinContact aContact = new FinContact();
			aContact.Load(sContactFileName);
			m_aContactFolder.Add(aContact);
			return aContact;
		}

		/// <summary>
		/// Copies the public signing and encryption keys from a key file into a new void media
		/// protected by the same PIN, then switches the contact to the Encrypted media type and
		/// clears its media ID. Every early return happens inside the try block, so the contact is
		/// still released but keeps its keyfile settings. Only a full run reaches the switch at the
		/// end.
		/// </summary>
		public void InternalizeKeyFile(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(aContact.SecurityMediaType != FinSecurityMediaType.Keyfile)
				throw new ArgumentException();
			aContact.Release();
			IFinSecurityMedia aSecurityMedia = aContact.SecurityMedia;
			if(aSecurityMedia == null)
			{
				MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren nicht korrekt konfiguriert.", 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//encapsulate all the operations into a box that gets closed after we are finished
			FinSecurityMediaVoid aMediaBox = null;
			try
			{
				//authenticate with the user PIN
				FinCredentialManager aCredMgr = _CreateCredentialManager(aParentWindow);
				string sPin = aCredMgr.GetPin(aContact);
				// A null PIN ends the operation quietly without any message.
				if(sPin == null)
					return;
				FinAuthenticateResult nResult = aContact.Authenticate(sPin);
				if(nResult != FinAuthenticateResult.Ok)
				{
					MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, aContact.SecurityMediaType), 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				//get public keys from the sec profile and store them on a void sec profile
				aMediaBox = new FinSecurityMediaVoid(aContact);
				// The new box is protected by the PIN the user just authenticated with, so the
				// same PIN keeps working after the switch.
				aMediaBox.Create(null, null, sPin);
				// A key that is missing is simply skipped, so the box may end up with one key or
				// with none. The same key number and version arguments are used in
				// GenerateIniLetter.
				FinSecureKey aPublicKey = aSecurityMedia.ObtainKey(aContact, FinSecureKeyType.SigningPublic, 999, 999);
				if(aPublicKey != null)
					aMediaBox.StoreKey(aContact, aPublicKey);
				aPublicKey = aSecurityMedia.ObtainKey(aContact, FinSecureKeyType.EncryptionPublic, 999, 999);
				if(aPublicKey != null)
					aMediaBox.StoreKey(aContact, aPublicKey);
			}
			finally
			{
				if(aMediaBox != null)
					aMediaBox.Release();
				aContact.Release();
			}
			aContact.SetSecurityMedia(FinSecurityMediaType.Encrypted, null);
			aContact.SecurityMediaID = null;
		}

		/// <summary>
		/// Tries the media's own secure passphrase change first. Only when that reports
		/// InsufficientParameter does it ask for old and new values in a local form and call
		/// ChangePassphrase. Media without the HasPassphrase flag are refused before anything is
		/// selected. The finally block releases the media on every path after selection, including
		/// early returns.
		/// </summary>
		public void ChangeMediaPin(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(aContact.SecurityMediaType == FinSecurityMediaType.None)
				throw new InvalidOperationException();
			IFinSecurityMedia aSecurityMedia = aContact.SecurityMedia;
			if(aSecurityMedia == null)
			{
				MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren nicht korrekt konfiguriert.", 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if((aSecurityMedia.PassphraseFlags & FinSecurityMediaPassphraseFlags.HasPassphrase) == 0)
			{
				MessageBox.Show("Das Passwort für das Sicherheitsmedium des gewählten Bankzugangs kann nicht geändert werden.", 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string sMessage;
			try
			{
				//first check if the selected security profile uses a password/pin at all
				FinAuthenticateResult nResult = aSecurityMedia.Select(aContact.SecurityMediaID);
				if(nResult != FinAuthenticateResult.Ok)
				{
					MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, aContact.SecurityMediaType), 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// This chip card text is the default. Only the local-form path for keyfile or
				// encrypted media replaces it, so a successful secure change always reports this
				// text.
				sMessage = "Die Chipkarten-PIN wurde erfolgreich geändert.";
				nResult = aSecurityMedia.ChangePassphraseSecure();
				if(nResult == FinAuthenticateResult.InsufficientParameter)
				{
					//perform a local password change.
					FinChangePasswordForm aForm = new FinChangePasswordForm("PIN/Passwort ändern", true);
					if(m_aHelpProvider != null)
					{
						m_aHelpProvider.SetShowHelp(aForm, true);
						m_aHelpProvider.SetHelpKeyword(aForm, "FinChangePasswordForm");
					}
					// The form enforces the media's length limits and numeric-only rule, so
					// invalid input is rejected before it reaches ChangePassphrase.
					aForm.PasswordMinLength = aSecurityMedia.PassphraseMinLength;
					aForm.PasswordMaxLength = aSecurityMedia.PassphraseMaxLength;
					aForm.PasswordNumeric = (aSecurityMedia.PassphraseFlags & FinSecurityMediaPassphraseFlags.Numeric) != 0;
					switch(aContact.SecurityMediaType)
					{
						case FinSecurityMediaType.Chipcard:
							aForm.Heading = "Chipkarten-PIN ändern";
							aForm.Prompt = "Geben Sie die alte Chipkarten-PIN und zwei mal die neue gewünschte " +
								"Chipkarten-PIN ein und klicken Sie auf [OK].";
							aForm.OldPasswordLabel = "Alte Chipkarten-PIN:";
							aForm.NewPasswordLabel = "Neue Chipkarten-PIN:";
							break;
						case FinSecurityMediaType.Keyfile:
							aForm.Heading = "Passwort der Schlüsseldatei ändern";
							aForm.Prompt = "Geben Sie das alte Passwort und zwei mal das neue gewünschte " +
								"Passwort für die Schlüsseldatei ein und klicken Sie auf [OK].";
							aForm.OldPasswordLabel = "Altes Passwort:";
							aForm.NewPasswordLabel = "Neues Passwort:";
							sMessage = "Das Passwort der Schlüsseldatei wurde erfolgreich geändert.";
							break;
						case FinSecurityMediaType.Encrypted:
							aForm.Heading = "Schlüsselpasswort ändern";
							aForm.Prompt = "Bitte geben Sie das alte Passwort und zwei mal das neue gewünschte " +
								"Passwort ein und klicken Sie auf [OK].";
							aForm.OldPasswordLabel = "Altes Passwort:";
							aForm.NewPasswordLabel = "Neues Passwort:";
							sMessage = "Das Passwort wurde erfolgreich geändert.";
							break;
						default:
							// Within the local-change path, any media type other than the three
							// listed ends in an exception.
							throw new InvalidProgramException();
					}
					string sOldPin = null;
					string sNewPin = null;
					DialogResult nDialogResult = aForm.ShowDialog(aContact);
					if(nDialogResult == DialogResult.OK)
					{
						sOldPin = aForm.OldPassword;
						sNewPin = aForm.NewPassword;
					}
					// The password properties are cleared before Dispose so the form no longer
					// holds the entered values. On cancel this happens before the early return.
					aForm.OldPassword = null;
					aForm.NewPassword = null;
					aForm.Dispose();
					aForm = null;
					if(nDialogResult != DialogResult.OK)
						return;
					// The user name is read through the contact's string indexer and passed along
					// with the old and new values.
					nResult = aSecurityMedia.ChangePassphrase(aContact["UserName"], sOldPin, sNewPin);
				}
				if(nResult != FinAuthenticateResult.Ok)
				{
					MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, aContact.SecurityMediaType), 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			finally
			{
				aSecurityMedia.Release();
				aSecurityMedia = null;
			}
			MessageBox.Show(sMessage, g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// This method, RevokePinBlock and TanGeneratorSync accept only contacts whose media type
		/// is None; any other type throws InvalidOperationException before the script runs.
		/// </summary>
		public void ChangeOnlinePin(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(aContact.SecurityMediaType != FinSecurityMediaType.None)
				throw new InvalidOperationException();
			FinScriptChangePin.Execute(aParentWindow, aContact);
		}

		public void RevokePinBlock(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(aContact.SecurityMediaType != FinSecurityMediaType.None)
				throw new InvalidOperationException();
			FinScriptRevokePinBlock.Execute(aParentWindow, aContact);
		}
		
		public void TanGeneratorSync(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(aContact.SecurityMediaType != FinSecurityMediaType.None)
				throw new InvalidOperationException();
			FinScriptTanGeneratorSync.Execute(aParentWindow, aContact);
		}

		/// <summary>
		/// Does nothing for contacts that are not RSA.
		/// </summary>
		public void SubmitUserKeys(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact.IsRSA)
				FinScriptInitUserKeys.Execute(aParentWindow, aContact);
		}

		public void KeyChange(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact.IsRSA && aContact.IsSynchronised)
				FinScriptKeyChange.Execute(aParentWindow, aContact);
		}

		/// <summary>
		/// Returns null when the contact is not RSA or not synchronised, when there is no banks
		/// file or no server for the bank code, when no profile matches, when the contact already
		/// uses the first profile returned, or when the wizard is cancelled. Otherwise it returns
		/// the wizard's contact and offers to synchronise it.
		/// </summary>
		public FinContact ProfileChange(IWin32Window aParentWindow, FinContact aContact)
		{
			if(!aContact.IsRSA || !aContact.IsSynchronised)
				return null;
			FinContact aNewContact = null;
			if(m_aBanksFile == null)
				return null;
			FinBanksServer aBanksServer = m_aBanksFile.FindServer(aContact.BankCode);
			if(aBanksServer == null)
				return null;
			// The server's RDH version set is masked with a fixed bit mask before profiles are
			// listed. The first entry of the result is treated as the one to switch to.
			FinSecurityProfile[] aSecProfiles = FinAdminUtil.GetProfiles(null, null, aBanksServer.RdhVersionSet & (FinBanksRdhVersionSet)0x4203);
			if(aSecProfiles == null || aSecProfiles.Length == 0)
				return null;
			FinSecurityProfile aSecProfile = aSecProfiles[0];
			if(aSecProfile.SecurityProcCode == aContact.SecurityProcCode && aSecProfile.SecurityProcVersion == aContact.SecurityProcVersion)
			{
				MessageBox.Show(aParentWindow, "Der Bankzugang verwendet bereits das beste von der Bank " +
					"unterstützte Sicherheitsprofil. Ein Wechsel des Sicherheitsprofils ist deshalb nicht möglich.",
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return null;
			}
			FinWizardProfileChangeForm aWizardForm = new FinWizardProfileChangeForm(this);
			if(aWizardForm.ShowDialog(aContact, aSecProfile) == DialogResult.OK)
				aNewContact = aWizardForm.Contact;
			aWizardForm.Dispose();
			if(aNewContact != null && !aNewContact.IsSynchronised)
			{
				if(MessageBox.Show("Der geänderte Bankzugang muss jetzt noch online mit der Bank " +
					"Synchronisiert werden.", g_sCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) 
						== DialogResult.OK)
							FinScriptSyncContact.Execute(aParentWindow, aNewContact);
			}
			return aNewContact;
		}

		/// <summary>
		/// Authenticates first, and a cancelled login ends quietly. It then fetches the bank keys
		/// and asks the user to confirm a fingerprint unless the keys are already active. Example:
		/// an active signing key with no encryption key skips the prompt, while an active signing
		/// key with an inactive encryption key shows the encryption key's fingerprint.
		/// </summary>
		public void RequestBankKeys(IWin32Window aParentWindow, FinContact aContact)
		{
			FinAuthenticateResult nResult = _CreateCredentialManager(aParentWindow).AuthenticateContact(aContact);
			if(nResult == FinAuthenticateResult.Cancelled)
				return;
			if(nResult != FinAuthenticateResult.Ok)
			{
				MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, aContact.SecurityMediaType), 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//do a BPD only synchronisation
			FinScriptInitBankKeys.Execute(aParentWindow, aContact);
			//ask the user to confirm the fingerprint, but only if he has not
			//already confirmed it in e.g. his banking software
			FinSecureKey aSigningKey = aContact.GetBankKey(FinSecureKeyType.BankSigningPublic);
			FinSecureKey aCryptoKey = aContact.GetBankKey(FinSecureKeyType.BankEncryptionPublic);
			if(!(aSigningKey != null && aSigningKey.KeyState == FinSecureKeyState.Active
				&& (aCryptoKey == null || aCryptoKey.KeyState == FinSecureKeyState.Active)))
			{
				byte[] vbFingerprint = null;
				// The encryption key's fingerprint is preferred; the signing key's fingerprint is
				// shown only when there is no encryption key.
				if(aCryptoKey != null)
					vbFingerprint = aCryptoKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
				else if(aSigningKey != null)
					vbFingerprint = aSigningKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
				if(vbFingerprint != null)
				{
					string sFingerprint = FormatFingerprint(vbFingerprint);
					// The default button is Cancel. Confirming activates the fetched bank keys,
					// and cancelling deletes them, so unconfirmed keys are never left pending.
					if(MessageBox.Show(aParentWindow, "Stimmt der folgende angezeigte Hash-Wert mit den Angaben " +
						"Ihrer Bank überein?\r\n\r\n" + sFingerprint + "\r\n\r\nKlicken Sie auf [OK] wenn der angezeigte " +
							"Hash-Wert korrekt ist um diese Bankschlüssel zu akzeptieren. Klicken Sie auf " +
							"[Abbrechen] um die abgeholten Bankschlüssel zu verwerfen.", 
							"HBCI Bankschlüssel", MessageBoxButtons.OKCancel, MessageBoxIcon.None, 
						MessageBoxDefaultButton.Button2) 
						== DialogResult.OK)
					{
						aContact.ActivateBankKeys();
					}
					else
					{
						aContact.DeleteBankKeys();
					}
				}
			}
			aContact.Release();
		}

		/// <summary>
		/// Appends increasing numbers starting at 2 until the name is free. Example: if "Bank" and
		/// "Bank 2" exist, the result is "Bank 3"; a base name that is already free is returned
		/// unchanged.
		/// </summary>
		public string SuggestNewContactName(string sBaseName)
		{
			string sName = sBaseName;
			int n = 2;
			while(this.FindContactName(sName) != null)
			{
				sName = sBaseName + " " + n.ToString();
				n++;
			}
			return sName;
		}

		public FinContact FindContactName(string sContactName)
		{
			foreach(FinContact aContact in m_aContactFolder)
			{
				// The comparison ignores case, so "bank" matches "Bank". The first match in the
				// folder's enumeration order is returned.
				if(String.Compare(aContact.ContactName, sContactName, true) == 0)
					return aContact;
			}
			return null;
		}
		#endregion

		#region server comm service detection

		/// <summary>
		/// Returns Http for parseable http or https URLs. Returns Tcp for a valid host name or IP
		/// address with an optional numeric port, for example "host.example:3000". Returns Unknown
		/// otherwise, for example for "host.example:abc", where int.Parse throws. A null address
		/// throws before any check, so callers must pass a string.
		/// </summary>
		public static FinCommService DetectCommService(string sCommAddress)
		{
			string sAddressInv = sCommAddress.ToLowerInvariant();
			if(sAddressInv.StartsWith("http:") || sAddressInv.StartsWith("https:"))
			{
				try
				{
					Uri aUri = new Uri(sCommAddress);
					// If the address starts with http: but the parsed scheme somehow differs,
					// control falls through to the TCP check below.
					if(aUri.Scheme == Uri.UriSchemeHttps || aUri.Scheme == Uri.UriSchemeHttp)
						return FinCommService.Http;
				}
				catch
				{
					return FinCommService.Unknown;
				}
			}
			//NOTE: since URI-hostnames are a subset of the valid DNS-hostnames, 
			//we do not need to use the URI class in these cases
			try
			{
				// The last colon is treated as the port separator. The text after it must parse as
				// an integer, and the part before it must be a host name.
				int nPortPos = sCommAddress.LastIndexOf(':');
				if(nPortPos > -1)
				{
					//try if the string after ':' is a number
					//which would indicate a connection type of TCP
					int.Parse(sCommAddress.Substring(nPortPos+1));
					sCommAddress = sCommAddress.Substring(0, nPortPos);
				}
				//the remaining string must then be a DNS-class hostname
				if(Uri.CheckHostName(sCommAddress) != UriHostNameType.Unknown)
					return FinCommService.Tcp;
			}
			catch
			{
				return FinCommService.Unknown;
			}
			return FinCommService.Unknown;
		}

		public static bool ValidateCommAddress(FinCommService nCommService, string sCommAddress)
		{
			//first check if the entered URI is a correct DNS name or IP-address
			if(String.IsNullOrEmpty(sCommAddress))
			{
				MessageBox.Show("Bitte geben Sie die Internetadresse des HBCI bzw. FinTS Banksystems ein.", g_sCaption, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			FinCommService nDetectedCommService = DetectCommService(sCommAddress);
			if(nDetectedCommService == FinCommService.Unknown)
			{
				MessageBox.Show("Die eingegebene Internetadresse ist keine gültige Adressangabe.", g_sCaption, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			//now check if that adress is of the correct type
			if(nCommService != nDetectedCommService || (nCommService == FinCommService.Http && !sCommAddress.ToLowerInvariant().StartsWith("https:")))
			{
				if(nCommService == FinCommService.Http)
				{
					MessageBox.Show("Für das FinTS PIN/TAN-Sicherheitsverfahren ist eine SSL gesicherte HTTP-Verbindung erforderlich. Bitte geben Sie die HTTPS-Adresse des FinTS Banksystems ein.", 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
				else if(nCommService == FinCommService.Tcp)
				{
					MessageBox.Show("Für das gewählte Sicherheitsverfahren ist eine direkte TCP-Verbindung zum Banksystem erforderlich. Bitte geben Sie deshalb die TCP-Adresse des Banksystems und keine URL ein.", 
						g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			return true;
		}
		#endregion

		#region ini-letter support

		/// <summary>
		/// Generates the INI letter and displays it in the default HTML viewer installed.
		/// </summary>
		public void GenerateIniLetter(IWin32Window aParentWindow, FinContact aContact)
		{
			if(aContact == null)
				throw new ArgumentNullException();
			if(!aContact.IsRSA)
				throw new InvalidOperationException();
			IFinSecurityMedia aSecurityMedia = aContact.SecurityMedia;
			if(aSecurityMedia == null)
			{
				MessageBox.Show("Für den gewählten Bankzugang ist das Sicherheitsverfahren nicht korrekt konfiguriert.", 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			try
			{
				//if the security media is already active, then we don't need to authenticate ourself
				if(aSecurityMedia.State != FinSecurityMediaState.Active)
				{
					//authenticate
					FinAuthenticateResult nResult = _CreateCredentialManager(aParentWindow).AuthenticateContact(aContact);
					if(nResult == FinAuthenticateResult.Cancelled)
						return;
					if(nResult != FinAuthenticateResult.Ok)
					{
						MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, aContact.SecurityMediaType), 
							g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				GenerateIniLetter(aContact, aSecurityMedia);
			}
			finally
			{
				aContact.Release();
			}
		}

		/// <summary>
		/// Reads the template from an embedded UTF-8 resource, fills it with the contact's public
		/// encryption key and writes it to a fixed file name in the temp folder. It overwrites any
		/// earlier letter, then hands the file to ShowIniLetter. With no encryption key, only a
		/// warning is shown and no file is written.
		/// </summary>
		public void GenerateIniLetter(FinContact aContact, IFinSecurityMedia aSecMedia)
		{
			if(aContact == null || aSecMedia == null)
				throw new ArgumentNullException();
			//load the template
			StreamReader aTextReader = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Galvira.FinTS.Forms.IniLetter.htm"), Encoding.UTF8);
			string sIniLetter = aTextReader.ReadToEnd();
			aTextReader.Close();
			//search for the public encryption key of the contact
			FinSecureKey aKey = aSecMedia.ObtainKey(aContact, FinSecureKeyType.EncryptionPublic, 999, 999);
			if(aKey == null)
			{
				MessageBox.Show("Das Sicherheitsmedium enthält keinen öffentlichen Kundenschlüssel für den gewählten Bankzugang, für den ein Ini-Brief erstellt werden könnte.", 
					g_sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//generate the html doc
			sIniLetter = GenerateIniLetter(sIniLetter, aContact, aKey);
			// store the generated doc to the file system
			string sTempPath = Path.Combine(Path.GetTempPath(), "IniBrief.html");
			using(StreamWriter aTextWriter = new StreamWriter(sTempPath, false, Encoding.UTF8))
			{
				aTextWriter.Write(sIniLetter);
				aTextWriter.Close();
			}
			//call the system's shell to open the web browser and display the file
			ShowIniLetter(sTempPath);
		}

		/// <summary>
		/// Replaces each placeholder in the template. Key number and version are zero-padded to
		/// three digits, so 7 becomes "007". Exponent and modulus are hex with 16 bytes per line,
		/// and the date uses the current culture's format.
		/// </summary>
		public static string GenerateIniLetter(string sIniLetterTemplate, FinContact aContact, FinSecureKey aKey)
		{
			byte[] vbExp = aKey.GetPublicExponent();
			byte[] vbMod = aKey.GetPublicModulus();
			byte[] vbHash = aKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
			int nVersion = aKey.KeyVersion;
			int nKeyNumber = aKey.KeyNumber;
			//replace the parameters within the template
			StringBuilder aBuffer = new StringBuilder(4096);
			aBuffer.Append(sIniLetterTemplate);
			aBuffer.Replace("<%NAME%>", aContact.ContactName);
			aBuffer.Replace("<%DATETIME%>", DateTime.Now.ToString());
			aBuffer.Replace("<%BANKCODE%>", aContact.BankCode);
			aBuffer.Replace("<%USERID%>", aContact.UserID);
			aBuffer.Replace("<%KEYNUMBER%>", nKeyNumber.ToString("D3"));
			aBuffer.Replace("<%KEYVERSION%>", nVersion.ToString("D3"));
			aBuffer.Replace("<%SECPROFILE%>", aContact.SecurityProfile.ToString());
			aBuffer.Replace("<%EXPONENT%>", ToHex(vbExp, 16));
			aBuffer.Replace("<%MODULUS%>", ToHex(vbMod, 16));
			aBuffer.Replace("<%HASH%>", FinAdmin.FormatFingerprint(vbHash));
			return aBuffer.ToString();
		}
		#endregion

		#region helpers

		/// <summary>
		/// Opens the file through the shell's associated program and returns false on any exception
		/// instead of throwing; subclasses may override how the letter is shown.
		/// </summary>
		public virtual bool ShowIniLetter(string sFilePath)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo aStartInfo = new System.Diagnostics.ProcessStartInfo(sFilePath);
				aStartInfo.UseShellExecute = true;
				System.Diagnostics.Process.Start(aStartInfo);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Splits the hex into two lines of equal byte count. Example: a 20-byte hash gives two
		/// lines of 10 bytes, and a 32-byte hash gives two lines of 16. An odd length puts one
		/// extra byte on a third line.
		/// </summary>
		public static string FormatFingerprint(byte[] vbFingerprint)
		{
			if(vbFingerprint == null)
				throw new ArgumentNullException();
			return ToHex(vbFingerprint, vbFingerprint.Length/2);
		}

		/// <summary>
		/// Returns the chosen path, or null on cancel. In create mode an existing file at the
		/// chosen path is deleted after the user confirms the save dialog, so the caller can create
		/// the file fresh. Open mode adds an all-files filter, and the dialog is disposed on every
		/// path.
		/// </summary>
		public static string BrowseForKeyFile(string sFileName, bool fCreate)
		{
			FileDialog aDialog;
			if(fCreate)
			{
				aDialog = new SaveFileDialog();
				aDialog.Filter = FinAdminUtil.KEYFILE_SAFEDIALOGFILTER;
			}
			else
			{
				aDialog = new OpenFileDialog();
				aDialog.Filter = FinAdminUtil.KEYFILE_OPENDIALOGFILTER + "|Alle Dateien (*.*)|*.*";
			}
			try
			{
				aDialog.FilterIndex = 1;
				aDialog.AddExtension = true;
				aDialog.DefaultExt = "rdh2";
				aDialog.Title = fCreate?"Schlüsseldatei anlegen...":"Schlüsseldatei wählen...";
				aDialog.FileName = sFileName;
				if(aDialog.ShowDialog() == DialogResult.OK)
				{
					if(fCreate && File.Exists(aDialog.FileName))
						File.Delete(aDialog.FileName);
					return aDialog.FileName;
				}
				return null;
			}
			finally
			{
				aDialog.Dispose();
				aDialog = null;
			}
		}

		/// <summary>
		/// Builds a new credential manager with fresh forms and a new PIN store on each call. The
		/// same TAN form instance is passed for two constructor parameters.
		/// </summary>
		private FinCredentialManager _CreateCredentialManager(IWin32Window aParentWindow)
		{
			FinCredentialForm aCredentialForm = new FinCredentialForm(aParentWindow);
			FinTanProcForm aTanForm = new FinTanProcForm(aParentWindow);
			return new FinCredentialManager(new FinBankingPinStore(), 
				aCredentialForm, aTanForm, aTanForm);
		}

		/// <summary>
		/// Writes each byte as two uppercase hex digits, followed by a line break after every
		/// nColumns bytes and a space otherwise, with nothing after the last byte. Example: bytes
		/// 0A FF 01 with nColumns 2 give "0A FF", a new line, then "01". An empty array gives an
		/// empty string.
		/// </summary>
		private static string ToHex(byte[] vb, int nColumns)
		{
			StringBuilder aHex = new StringBuilder(256);
			for(int n=0; n<vb.Length; n++)
			{
				aHex.Append(vb[n].ToString("X2"));
				if(n+1 < vb.Length)
				{
					if((n+1) % nColumns == 0)
						aHex.Append(Environment.NewLine);
					else
						aHex.Append(' ');
				}
			}
			return aHex.ToString();
		}
		#endregion

		#region members

		/// <summary>
		/// The default value that DefaultCaption restores when it is given null or empty text.
		/// </summary>
		private const string FINADMIN_DEFAULTCAPTION	= "HBCI/FinTS Administrator";
		/// <summary>
		/// Static, so a caption set through one instance's property applies to all dialogs in the
		/// process.
		/// </summary>
		private static string g_sCaption				= "HBCI/FinTS Administrator";
		private static bool g_fHideAccounts				= false; //do we collect account data at all?

		/// <summary>
		/// Required by the constructor; all add, remove and lookup operations go through this
		/// folder.
		/// </summary>
		private IFinContactFolder			m_aContactFolder;
		/// <summary>
		/// May be null; it is used only by ProfileChange to find the bank's server.
		/// </summary>
		private FinBanksFile				m_aBanksFile;
		private HelpProvider				m_aHelpProvider;
		#endregion
	}
	#endregion
}
