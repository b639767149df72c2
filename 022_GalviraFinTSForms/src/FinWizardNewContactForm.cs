/*
 * Runs the multi-page wizard that sets up a new bank contact on a security medium. Panels read and
 * write the internal fields, and ShowDialog clears them before each run. OnCreateWizardPanel maps
 * each state number to a new panel, and OnDetermineNextState is the state machine that picks the
 * next page. The private _ShallDo helpers decide whether the optional pages are shown. When a page
 * is skipped, they fill in the contact from the server recommendation and set ContactChanged, and
 * that change is written back to the medium when the SelectVersion state is left.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.SmartCard;
using Galvira.FinTS.Banks;

namespace Galvira.FinTS.Forms
{
	// ------------------------------------------------------------------------
	// FinWizardNewContactForm
	// ------------------------------------------------------------------------
	// Wizard that can be used to completely manage the process of creating
	// a new customer contact.  This is sufficient for software installation
	// and is also suitible for customer end-user applications.
	// ------------------------------------------------------------------------
	/// <summary />
	internal class FinWizardNewContactForm : FinWizardForm
	{
		// Data reullted to User Input...
		internal FinSecurityMediaType     SecMediaType;

		/// <summary>
		/// Smart-card application, card reader and key file chosen on the media pages. ShowDialog
		/// resets KeyFileName but not CardApp or CardReaderName.
		/// </summary>
		internal FinSecurityMediaSmartCardApp
		                                  CardApp;
		internal string                   CardReaderName;
		internal string                   KeyFileName;
		/// <summary>
		/// Copied into a newly created contact when the medium holds no contacts.
		/// </summary>
		internal string                   UserName;
		internal bool                     EnableSecurePinEntry;
		/// <summary>
		/// Slot of the contact on the medium. -1 means a contact created in memory rather than
		/// loaded from a slot; it is passed to StoreContact as is.
		/// </summary>
		internal int                      ContactIndex;
		/// <summary>
		/// Set whenever the wizard changes the contact. When SelectVersion is left, this flag
		/// decides whether the contact is stored on the medium.
		/// </summary>
		internal bool                     ContactChanged;

		// Data related to Key Initialization...
		internal bool                     IniWait;

		// Data related to Profile Selection...
		internal bool                     ExpertMode;


		// --------------------------------------------------------------------
		/// <summary />
		internal FinWizardNewContactForm( FinAdmin aAdmin ) : base( aAdmin, 
			"Neuer HBCI/FinTS Bankzugang..." )
		{
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal new System.Windows.Forms.DialogResult ShowDialog()
		{
			// All selections are reset, so values from an earlier run of the same form do not
			// carry into a new one.
			this.SecMediaType = FinSecurityMediaType.Default;
			this.KeyFileName = null;
			this.UserName = null;
			this.EnableSecurePinEntry = false;
			this.ContactIndex = -1; 
			this.ContactChanged = false;
			this.IniWait = false;
			this.ExpertMode = false;

			return base.ShowDialog();
		}


		// --------------------------------------------------------------------
		/// <summary />
		protected override FinWizardPanel OnCreateWizardPanel( int nState )
		{
			// States without a case, such as Null, yield a null panel.
			FinWizardPanel aPanel = null;

			switch( (FinWizardState)nState )
			{
			case FinWizardState.SelectSecurityMedia:
				aPanel = new FinWizardSelectSecurityMedia();
				break;

			case FinWizardState.SelectSmartCard:
				aPanel = new FinWizardSelectSmartCard();
				break;

			case FinWizardState.VerifySmartCard:
				aPanel = new FinWizardVerifySmartCard();
				break;

			case FinWizardState.SelectKeyFile:
				aPanel = new FinWizardSelectKeyFile();
				break;

			case FinWizardState.Passphrase:
				aPanel = new FinWizardPassphrase();
				break;

			case FinWizardState.SelectContactIndex:
				aPanel = new FinWizardSelectContactIndex();
				break;

			case FinWizardState.SelectBankCode:
				aPanel = new FinWizardSelectBankCode();
				break;

			case FinWizardState.SelectUser:
				aPanel = new FinWizardSelectUser();
				break;

			case FinWizardState.SelectCommAddress:
				aPanel = new FinWizardSelectCommAddress();
				break;

			case FinWizardState.SelectVersion:
				aPanel = new FinWizardSelectVersion();
				break;

			case FinWizardState.InitBankKeys:
				aPanel = new FinWizardInitBankKeys();
				break;

			case FinWizardState.InitUserKeys:
				aPanel = new FinWizardInitUserKeys();
				break;

			case FinWizardState.Finish:
				aPanel = new FinWizardFinish();
				break;
			}

			return aPanel;
		}


		// --------------------------------------------------------------------
		/// <summary />
		protected override int OnDetermineNextState( int nState, ref bool fNeverComeBack )
		{
			// Finish and any state without a case leave Null as the result.
			FinWizardState ns = FinWizardState.Null;
			switch( (FinWizardState)nState )
			{
			case FinWizardState.Null:
				ns = FinWizardState.SelectSecurityMedia;
				break;

			case FinWizardState.SelectSmartCard:
				ns = FinWizardState.VerifySmartCard;
				break;

			case FinWizardState.SelectKeyFile:
				ns = FinWizardState.Passphrase;
				break;

			case FinWizardState.VerifySmartCard:
			case FinWizardState.Passphrase:
				// The number of contacts the medium can hold decides the route. More than one
				// leads to the slot-selection page. Exactly one loads slot 0 directly. Zero
				// creates a new contact in memory with the name entered earlier.
				int capacity = this.SecMedia.ContactCapacity;
				if( capacity > 1 )
				{
					// Multi-contact security medium:
					ns = FinWizardState.SelectContactIndex;
				}
				else if( capacity == 1 )
				{
					// One-contact security medium:
					this.ContactIndex = 0;
					// A contact that was just loaded counts as unchanged, so nothing is written
					// back unless a later step edits it.
					this.Contact = this.SecMedia.ObtainContact( 0 );
					this.ContactChanged = false;
					ns = FinWizardState.SelectBankCode;
				}
				else
				{
					// Zero-contact security medium:
					this.ContactIndex = -1;
					this.Contact = this.SecMedia.CreateContact();
					this.Contact["UserName"] = this.UserName;
					this.ContactChanged = false;
					ns = FinWizardState.SelectBankCode;
				}
				break;

			case FinWizardState.SelectContactIndex:
				ns = FinWizardState.SelectBankCode;
				break;

			case FinWizardState.SelectBankCode:
				ns = FinWizardState.SelectUser;
				break;

			case FinWizardState.SelectUser:
				// If the address page is not needed, goto jumps to the SelectCommAddress case, so
				// the version page is judged at once. With both pages skipped, control goes
				// straight on to the key or finish decision.
				if( !this._ShallDoCommAddress() )
				{
					goto case FinWizardState.SelectCommAddress;
				}
				else
				{
					ns = FinWizardState.SelectCommAddress;
				}
				break;

			case FinWizardState.SelectCommAddress:
				// The helper may already have filled in the version and profile, and the
				// SelectVersion case then stores them.
				if( !this._ShallDoVersion() )
				{
					goto case FinWizardState.SelectVersion;
				}
				else
				{
					ns = FinWizardState.SelectVersion;
				}
				break;

			case FinWizardState.SelectVersion:
				// Update changed contact:
				if( this.ContactChanged &&
				    this.SecMedia != null &&
				   (this.SecMedia.Capabilities & FinSecurityMediaCapabilities.IsWritable) != 0 )
				{
					try
					{
						// When the medium is writable, the contact is written to ContactIndex. A
						// FinSecurityException from the store stops nothing and the wizard goes
						// on.
						this.SecMedia.StoreContact( this.ContactIndex, this.Contact );
					}
					catch( FinSecurityException )
					{
					}
					// The flag is cleared after the attempt, so passing this state again does not
					// store again unless something changed in between.
					this.ContactChanged = false;
				}

				// Only RSA contacts go through the key pages; other contacts go straight to
				// Finish.
				if( this.Contact.IsRSA )
				{
					if( this._ShallDoBankKeys() )
					{
						ns = FinWizardState.InitBankKeys;
					}
					else if( this._ShallDoUserKeys() )
					{
						ns = FinWizardState.InitUserKeys;
						// fNeverComeBack is set on every path that enters InitUserKeys.
						fNeverComeBack = true;
					}
					else
					{
						ns = FinWizardState.Finish;
					}
				}
				else
				{
					ns = FinWizardState.Finish;
				}
				break;

			case FinWizardState.InitBankKeys:
				// A PIN/TAN contact needs no user keys, so it finishes after the bank-key page.
				if( this.Contact.IsPinTan )
				{
					ns = FinWizardState.Finish;
				}
				else if( this._ShallDoUserKeys() )
				{
					ns = FinWizardState.InitUserKeys;
					fNeverComeBack = true;
				}
				else
				{
					ns = FinWizardState.Finish;
				}
				break;

			case FinWizardState.InitUserKeys:
				ns = FinWizardState.Finish;
				break;

			case FinWizardState.Finish:
				break;
			}

			return (int)ns;
		}


		// --------------------------------------------------------------------
		private bool _ShallDoCommAddress()
		{
			// Returns true when the address page must be shown. Expert mode or missing server info
			// always shows it.
			if( this.ExpertMode || this.ServerInfo == null )
			{
				return true;
			}

			FinCommService cs = this.Contact.CommService;
			string sca = this.Contact.CommAddress;
			string ff = this.Contact.FilterFunction;

			FinCommService rscs;
			string rsca, rsff;
			// The recommendation depends on the medium. A virtual medium gets HTTPS, the server's
			// HTTP address and filter "MIM"; any other medium gets TCP, the TCP address and no
			// filter.
			if( this.SecMediaType == FinSecurityMediaType.Virtual )
			{
				rscs = FinCommService.HTTPS;

				rsca = this.ServerInfo.HttpCommAddress;
				rsff = "MIM";
			}
			else
			{
				rscs = FinCommService.TCP;

				rsca = this.ServerInfo.TcpCommAddress;
				rsff = null;
			}

			// An empty address is filled from the recommendation without asking. An existing
			// address is shown only when it differs from the recommendation. For example, a
			// contact with TCP, the server's TCP address and a null filter matches, so the page is
			// skipped.
			if( cs == FinCommService.Null || String.IsNullOrEmpty(sca) )
			{
				// SCA Null: Assign recommendation if available...
				if( String.IsNullOrEmpty(rsca) )
				{
					// No recommendation: Just go on with the next wizard page...
					return true;
				}
				else
				{
					// Assign recommendation...
					this.Contact.SetCommService( rscs, rsca );
					// The filter is set too, so a virtual contact also gets "MIM" and a TCP
					// contact gets a null filter.
					this.Contact.SetFilterFunction( rsff );
					this.ContactChanged = true;

					// Do not show this page, because there where's nothing
					// to ask...
					return false;
				}
			}
			else	// SCA != Null
			{
				// SCA not Null: Nothing to recommend here...
				if( String.IsNullOrEmpty(rsca) )
				{
					// Do not show this page, because there where's nothing
					// to ask...
					return false;
				}
				else
				{
					// Ask if different from recommendation...
					if( cs != rscs || sca != rsca || ff != rsff )	// rsff may be null!
					{
						// Different: Show user and ask if changes shall be
						//            acceppted or ignored...
						return true;
					}
					else
					{
						// The same: Just ignore the recommendation and
						//           continue to the next page...
						return false;
					}
				}
			}
		}


		// --------------------------------------------------------------------
		private bool _ShallDoVersion()
		{
			// Returns true when the version/profile page must be shown. Even when the page is
			// skipped, it may write the version and security profile into the contact.
			if( this.ExpertMode || this.ServerInfo == null )
			{
				return true;
			}

			// Check if FinTS/HBCI have been specified...
			if( !this.Contact.HaveFinTSVersion )
			{
				// A missing FinTS version is taken from the server, so the version tests below
				// compare a set value.
				this.Contact.FinTSVersion = this.ServerInfo.Version;
				this.ContactChanged = true;
			}

			// When both the security procedure code and its version are already present, there is
			// nothing to ask.
			if( this.Contact.HaveSecurityProcCode && this.Contact.HaveSecurityProcVersion )
			{
				return false;
			}

			if( this.SecMediaType != FinSecurityMediaType.Virtual )
			{
				// Versions below 300 always get RDH version 1 and skip the page. 300 or higher
				// goes on to the profile lookup.
				if( this.Contact.FinTSVersion < 300 )
				{
					this.Contact.SecurityProcCode = "RDH";
					this.Contact.SecurityProcVersion = 1;
					this.Contact.CustSysStat = 1;
					this.ContactChanged = true;

					return false;
				}
				else
				{
					// Every RDH version set is allowed unless the server names one.
					FinBanksRdhVersionSet vcsets = FinBanksRdhVersionSet.All;
					if( this.ServerInfo != null && this.ServerInfo.RdhVersionSet != FinBanksRdhVersionSet.Null )
					{
						vcsets = this.ServerInfo.RdhVersionSet;
					}

					FinSecurityProfile[] profiles = FinAdminUtil.GetProfiles( this.SecMedia, this.Contact, vcsets );

					// With exactly one matching profile it is applied and the page is skipped.
					// None or several profiles make the user choose.
					if( profiles != null && profiles.Length == 1 )
					{
						this.Contact.SecurityProcCode = profiles[0].SecurityProcCode;
						this.Contact.SecurityProcVersion = profiles[0].SecurityProcVersion;
						this.Contact.CustSysStat = 1;
						this.ContactChanged = true;

						return false;
					}
					else
					{
						return true;
					}
				}
			}
			else
			{
				// A virtual medium never shows this page.
				return false;
			}
		}


		// --------------------------------------------------------------------
		private bool _ShallDoBankKeys()
		{
			// Returns true when the bank-key page is needed. That is the case when the CRC key is
			// missing or not Initialized, when its number differs from SecurityProcVersion, or
			// when a BCH key exists but is not Initialized. A missing BCH key alone does not need
			// the page. For example, SecurityProcVersion 2 with a CRC key numbered 1 returns true.
			FinSecureKey crc = this.Contact.GetBankKey( FinSecureKeyType.Crc );
			FinSecureKey bch = this.Contact.GetBankKey( FinSecureKeyType.Bch );
			if( crc == null || crc.KeyState != FinSecureKeyState.Initialized ||
			    crc.KeyNumber != this.Contact.SecurityProcVersion ||    // Note: RDH version = Key Number!
			    (bch != null && bch.KeyState != FinSecureKeyState.Initialized) )
			{
				return true;
			}

			return false;
		}


		// --------------------------------------------------------------------
		private bool _ShallDoUserKeys()
		{
			// Without a medium, or with a medium lacking the UserKeys capability, the user-key
			// page is never shown.
			if( this.SecMedia == null )
			{
				return false;
			}
			if( (this.SecMedia.Capabilities & FinSecurityMediaCapabilities.UserKeys) == 0 )
			{
				return false;
			}
			// Uses the same ObtainKey arguments as the InitUserKeys panel, so both check the same
			// two keys.
			FinSecureKey cip = this.SecMedia.ObtainKey( this.Contact, FinSecureKeyType.CIP, 999, 999 );
			FinSecureKey auth = this.SecMedia.ObtainKey( this.Contact, FinSecureKeyType.Auth, 999, 999 );
			if( cip == null || cip.KeyState != FinSecureKeyState.Initialized ||
			    auth == null || auth.KeyState != FinSecureKeyState.Initialized )
			{
				return true;
			}

			// UserKeys wichtig bei ZKA-SmartCard !
			if( this.SecMediaType == FinSecurityMediaType.SmartCard &&
			    this.SecMedia is FinSecurityMediaZKA )
			{
				// A ZKA smart card always shows the page, even when both keys are Initialized.
				return true;
			}

			return false;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal int SuggestFinTSVersion()
		{
			// A CIP key with KeyLength of at least 128 suggests 300. Otherwise the server's
			// version is used, and 300 when there is no server info.
			if( this.SecMedia != null )
			{
				FinSecureKey cip = this.SecMedia.ObtainKey( this.Contact, FinSecureKeyType.CIP, 999, 999 );
				if( cip != null && cip.KeyLength >= 128 )
				{
					return 300;
				}
			}

			if( this.ServerInfo != null )
			{
				return this.ServerInfo.Version;
			}

			return 300;
		}

	}
}
