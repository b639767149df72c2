/*
 * Runs the wizard that sets up a new bank contact. Steps share their choices through this form's
 * fields, each state number maps to one panel, and the current state picks the next. ShowDialog
 * resets those fields before showing the dialog. Once the security media is ready,
 * OnDetermineNextState loads or creates the contact, skips the comm address and version steps when
 * the server data can fill them in, stores a changed contact, and routes RSA contacts through bank
 * key and user key setup. The _ShallDo helpers both decide whether a step is shown and, as a side
 * effect, fill in contact fields and set ContactChanged.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms
{
	//----------------------------------------------------------------------

	internal class FinWizardNewContactForm : FinWizardForm
	{
		/// <summary>
		/// These fields are written and read by the step panels through casts of their wizard form.
		/// </summary>
		internal FinSecurityMediaType      SecMediaType;
		internal FinSecurityMediaSmartCardApp CardApp;
		internal string          CardReaderName;
		internal string          KeyFileName;
		internal string          UserName;
		internal bool            EnableSecurePinEntry;
		/// <summary>
		/// -1 means the contact has no stored slot yet, as set when CreateContact is used.
		/// </summary>
		internal int             ContactIndex;
		/// <summary>
		/// Set when a helper edits the contact; cleared after the store at state 10.
		/// </summary>
		internal bool            ContactChanged;
		/// <summary>
		/// Set by the user key step when a letter is created while a key is still CREATED.
		/// </summary>
		internal bool            IniWait;
		internal bool            ExpertMode;

		//------------------------------------------------------------------

		internal FinWizardNewContactForm(FinAdmin aAdmin) : base(aAdmin, "Neuer HBCI/FinTS Bankzugang...")
		{
		}

		/// <summary>
		/// Because this uses 'new' rather than override, the reset runs only when ShowDialog is
		/// called through a FinWizardNewContactForm reference.
		/// </summary>
		internal new DialogResult ShowDialog()
		{
			SecMediaType         = FinSecurityMediaType.NULL;
			KeyFileName          = null;
			UserName             = null;
			EnableSecurePinEntry = false;
			ContactIndex         = -1;
			ContactChanged       = false;
			IniWait              = false;
			ExpertMode           = false;

			return base.ShowDialog();
		}

		//------------------------------------------------------------------

		protected override FinWizardPanel OnCreateWizardPanel(int nState)
		{
			// A state number outside 1..13 yields null.
			FinWizardPanel aWizPan = null;

			switch (nState)
			{
				case  1:  aWizPan = new FinWizardSelectSecurityMedia();  break;
				case  2:  aWizPan = new FinWizardSelectSmartCard();      break;
				case  3:  aWizPan = new FinWizardVerifySmartCard();      break;
				case  4:  aWizPan = new FinWizardSelectKeyFile();        break;
				case  5:  aWizPan = new FinWizardPassphrase();           break;
				case  6:  aWizPan = new FinWizardSelectContactIndex();   break;
				case  7:  aWizPan = new FinWizardSelectBankCode();       break;
				case  8:  aWizPan = new FinWizardSelectUser();           break;
				case  9:  aWizPan = new FinWizardSelectCommAddress();    break;
				case 10:  aWizPan = new FinWizardSelectVersion();        break;
				case 11:  aWizPan = new FinWizardInitBankKeys();         break;
				// State 12 is the user key step, the one OnDetermineNextState enters with
				// fNeverComeBack set.
				case 12:  aWizPan = new FinWizardInitUserKeys();         break;
				case 13:  aWizPan = new FinWizardFinish();               break;
			}

			return aWizPan;
		}

		protected override int OnDetermineNextState(int nState, ref bool fNeverComeBack)
		{
			// A state with no case returns the value of FinWizardState.Null.
			FinWizardState eState = FinWizardState.Null;

			switch (nState)
			{
				case 0:
					eState = FinWizardState.SelectSecurityMedia;
					break;

				case 2:
					eState = FinWizardState.VerifySmartCard;
					break;

				// States 3 and 5 both end media setup, and the media's contact capacity picks the
				// path. Example: capacity 3 opens the index step, capacity 1 loads slot 0, and
				// capacity 0 creates a new contact that carries UserName.
				case 3:
				case 5:
				{
					int nContactCapacity = this.SecMedia.ContactCapacity;
					if (nContactCapacity > 1)
						eState = FinWizardState.SelectContactIndex;
					else if (nContactCapacity == 1)
					{
						this.ContactIndex      = 0;
						this.Contact           = this.SecMedia.ObtainContact(0);
						this.ContactChanged    = false;
						eState = FinWizardState.SelectBankCode;
					}
					else
					{
						this.ContactIndex      = -1;
						this.Contact           = this.SecMedia.CreateContact();
						this.Contact["UserName"] = this.UserName;
						this.ContactChanged    = false;
						eState = FinWizardState.SelectBankCode;
					}
					break;
				}

				case 4:
					eState = FinWizardState.Passphrase;
					break;

				case 6:
					eState = FinWizardState.SelectBankCode;
					break;

				case 7:
					eState = FinWizardState.SelectUser;
					break;

				// The goto chain skips ahead. Example: at state 8 with both helpers returning
				// false, control falls through the checks of case 9 and then runs the case 10
				// logic.
				case 8:
					if (!_ShallDoCommAddress())
						goto case 9;
					eState = FinWizardState.SelectCommAddress;
					break;

				case 9:
					if (!_ShallDoVersion())
						goto case 10;
					eState = FinWizardState.SelectVersion;
					break;

				case 10:
					// The contact is stored only when it was changed and the media reports
					// WRITE_CONTACT. A FinSecurityException is swallowed, and the flag is cleared
					// in either case.
					if (this.ContactChanged && this.SecMedia != null && ((this.SecMedia.Capabilities & FinSecurityMediaCapability.WRITE_CONTACT) != 0))
					{
						try
						{
							this.SecMedia.StoreContact(this.ContactIndex, this.Contact);
						}
						catch (FinSecurityException)
						{
						}
						this.ContactChanged = false;
					}

					// For RSA contacts, bank keys come first, then user keys. Entering the user
					// key step sets fNeverComeBack.
					if (this.Contact.IsRSA)
					{
						if (_ShallDoBankKeys())
							eState = FinWizardState.InitBankKeys;
						else if (_ShallDoUserKeys())
						{
							eState = FinWizardState.InitUserKeys;
							fNeverComeBack = true;
						}
						else
							eState = FinWizardState.Finish;
					}
					else
						eState = this.Contact.IsPinTan ? FinWizardState.Finish : FinWizardState.Finish;
					break;

				case 11:
					// PinTan contacts go straight from the bank key step to Finish.
					if (this.Contact.IsPinTan)
						eState = FinWizardState.Finish;
					else if (_ShallDoUserKeys())
					{
						eState = FinWizardState.InitUserKeys;
						fNeverComeBack = true;
					}
					else
						eState = FinWizardState.Finish;
					break;

				case 12:
					eState = FinWizardState.Finish;
					break;
			}

			return (int)eState;
		}

		//------------------------------------------------------------------

		private bool _ShallDoCommAddress()
		{
			// True means the step is shown. Expert mode, or no server info, always shows it.
			if (this.ExpertMode || this.ServerInfo == null)
				return true;

			FinCommService   eCommService  = this.Contact.CommService;
			string           sCommAddress  = this.Contact.CommAddress;
			string           sFilterFunct  = this.Contact.FilterFunction;

			FinCommService   eCommNew;
			string           sCommNew;
			string           sFilterNew;

			// A NULL media type targets HTTP with filter "MIM"; any other media type targets TCP
			// with no filter.
			if (this.SecMediaType == FinSecurityMediaType.NULL)
			{
				eCommNew    = FinCommService.HTTP;
				sCommNew    = this.ServerInfo.HttpCommAddress;
				sFilterNew  = "MIM";
			}
			else
			{
				eCommNew    = FinCommService.TCP;
				sCommNew    = this.ServerInfo.TcpCommAddress;
				sFilterNew  = null;
			}

			// A contact without a service or address takes the server's address and skips the
			// step; if the server has no address either, the step is shown.
			if (eCommService == FinCommService.NULL   ||
				sCommAddress == null || sCommAddress == "")
			{
				if (sCommNew != null && sCommNew != "")
				{
					this.Contact.SetCommService(eCommNew, sCommNew);
					this.Contact.SetFilterFunction(sFilterNew);

					this.ContactChanged = true;
					return false;
				}
				return true;
			}

			// The step is skipped when the server offers no address or the contact already matches
			// it in service, address and filter. Otherwise it is shown so the user can choose.
			if (sCommNew == null || sCommNew == "" ||
				eCommService == eCommNew         &&
				sCommAddress.Equals(sCommNew)    &&
				sFilterFunct  == sFilterNew)
			{
				return false;
			}

			return true;
		}

		private bool _ShallDoVersion()
		{
			if (this.ExpertMode || this.ServerInfo == null)
				return true;

			// A missing FinTS version is taken from the server.
			if (!this.Contact.HaveFinTSVersion)
			{
				this.Contact.FinTSVersion = this.ServerInfo.Version;
				this.ContactChanged = true;
			}

			// The step is skipped when both the procedure code and its version are set, or when
			// the media type is NULL.
			if (this.Contact.HaveSecurityProcCode && this.Contact.HaveSecurityProcVersion ||
				this.SecMediaType == FinSecurityMediaType.NULL)
			{
				return false;
			}

			// Below version 300, RDH version 1 is set directly.
			if (this.Contact.FinTSVersion < 300)
			{
				this.Contact.SecurityProcCode    = "RDH";
				this.Contact.SecurityProcVersion = 1;
				this.Contact.CustSysStat = 1;
				this.ContactChanged = true;
				return false;
			}

			FinBanksRdhVersionSet eVers = FinBanksRdhVersionSet.DEFAULT;
			if (this.ServerInfo != null && this.ServerInfo.RdhVersionSet != FinBanksRdhVersionSet.NULL)
				eVers = this.ServerInfo.RdhVersionSet;

			// Exactly one matching profile is adopted and the step is skipped. With 0 or 2 or more
			// profiles, or null, the step is shown.
			FinSecurityProfile[] aProfiles = FinAdminUtil.GetProfiles(this.SecMedia, this.Contact, eVers);

			if (aProfiles == null || aProfiles.Length != 1)
				return true;

			this.Contact.SecurityProcCode    = aProfiles[0].SecurityProcCode;
			this.Contact.SecurityProcVersion = aProfiles[0].SecurityProcVersion;
			this.Contact.CustSysStat = 1;
			this.ContactChanged = true;

			return false;
		}

		private bool _ShallDoBankKeys()
		{
			FinSecureKey aSigKey = this.Contact.GetBankKey(FinSecureKeyType.VERIFY);
			FinSecureKey aEncKey = this.Contact.GetBankKey(FinSecureKeyType.ENCRYPT);

			// Bank keys are needed when the verify key is missing, not ACTIVE, or numbered
			// differently from SecurityProcVersion (e.g. key 1 against version 2), or when an
			// encryption key exists but is not ACTIVE. A missing encryption key alone does not
			// trigger the step.
			return (aSigKey == null || aSigKey.KeyState != FinSecureKeyState.ACTIVE || aSigKey.KeyNumber != this.Contact.SecurityProcVersion ||
				(aEncKey != null && aEncKey.KeyState != FinSecureKeyState.ACTIVE));
		}

		private bool _ShallDoUserKeys()
		{
			// Media without CREATE_KEYS never get the user key step.
			if (this.SecMedia == null || ((this.SecMedia.Capabilities & FinSecurityMediaCapability.CREATE_KEYS) == 0))
				return false;

			FinSecureKey aCipKey  = this.SecMedia.ObtainKey(this.Contact, FinSecureKeyType.CIPHER, 999, 999);
			FinSecureKey aAuthKey = this.SecMedia.ObtainKey(this.Contact, FinSecureKeyType.AUTH, 999, 999);

			// A ZKA media on CHIPKARTE always gets the step, even with both keys ACTIVE; the panel
			// then offers sending the keys again.
			return (aCipKey == null || aCipKey.KeyState != FinSecureKeyState.ACTIVE ||
				aAuthKey == null || aAuthKey.KeyState != FinSecureKeyState.ACTIVE ||
				(this.SecMediaType == FinSecurityMediaType.CHIPKARTE && (this.SecMedia is FinSecurityMediaZKA)));
		}

		//------------------------------------------------------------------

		internal int SuggestFinTSVersion()
		{
			// A cipher key with KeyLength of 128 or more suggests 300. Otherwise the server's
			// version is used, or 300 when there is no server info. Example: KeyLength 96 with
			// server version 220 gives 220.
			if (this.SecMedia != null)
			{
				FinSecureKey aCipKey  = this.SecMedia.ObtainKey(this.Contact, FinSecureKeyType.CIPHER, 999, 999);

				if (aCipKey != null && aCipKey.KeyLength >= 128)
					return 300;
			}

			if (this.ServerInfo == null)
				return 300;

			return this.ServerInfo.Version;
		}
	}

	//======================================================================
}
