/*
 * Implements the wizard page that gets the contact's public RSA keys to the bank: first the keys
 * are submitted online, then an INI letter is produced for them. OnPanelActivate and each click
 * read the CIP and Auth key handles from the wizard's security medium into two fields. Every
 * action then calls _UpdateNextButton, which builds the page's look from the key states. Next is
 * enabled only when both keys are present and neither is in the Uploaded state. Generating the
 * letter records IniWait on the wizard and raises both keys to Initialized; OnPanelNext raises
 * them again if needed and copies IniWait into the contact.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.SmartCard;

namespace Galvira.FinTS.Forms
{
	// ------------------------------------------------------------------------
	// FinWizardInitUserKeys
	// ------------------------------------------------------------------------
	// InitUserKeys panel of the FinWizardNewContactForm wizard.
	// ------------------------------------------------------------------------
	/// <summary />
	public class FinWizardInitUserKeys : FinWizardPanel
	{
		/// <summary>
		/// Bottom status line. It holds text only in the final state of _UpdateNextButton and is
		/// cleared in the other two states.
		/// </summary>
		private System.Windows.Forms.Label       m_aInfoLabel;
		/// <summary>
		/// First command row (picture, link, sub-label): submit the keys online. Its picture and
		/// sub-label are clickable too.
		/// </summary>
		private System.Windows.Forms.PictureBox  m_aInitUserKeysPictureBox;
		private System.Windows.Forms.LinkLabel   m_aInitUserKeysLabel;
		private System.Windows.Forms.Label       m_aInitUserKeysSubLabel;
		/// <summary>
		/// Second command row: create the INI letter. It stays hidden until the keys have at least
		/// been uploaded.
		/// </summary>
		private System.Windows.Forms.PictureBox  m_aIniLetterPictureBox;
		private System.Windows.Forms.LinkLabel   m_aIniLetterLabel;
		private System.Windows.Forms.Label       m_aIniLetterSubLabel;

		/// <summary>
		/// Cached key handles, null until OnPanelActivate runs. They are read again after a
		/// submission and are the only input to the Missing/Uploaded checks on this page.
		/// </summary>
		private FinSecureKey                     m_aCipKey;
		private FinSecureKey                     m_aAuthKey;
		
		/// <summary>
		/// The base constructor draws the heading and intro text, so every control built here sits
		/// below y 72. The two rows start at y 80 and y 144, 64 pixels apart.
		/// </summary>
		public FinWizardInitUserKeys() : base( "RSA-Kundenschlüssel",
			"Um eine sichere Kommunikation mit dem Banksystem zu ermöglichen " + 
			"muss dieses über Ihre öffentlichen RSA-Schlüssel verfügen." )
		{
			m_aInitUserKeysPictureBox = new PictureBox();
			m_aInitUserKeysLabel      = new LinkLabel();
			m_aInitUserKeysSubLabel   = new Label();

			m_aIniLetterPictureBox = new PictureBox();
			m_aIniLetterLabel      = new LinkLabel();
			m_aIniLetterSubLabel   = new Label();

			m_aInfoLabel = new Label();

			// PictureBox 1
			m_aInitUserKeysPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			m_aInitUserKeysPictureBox.Bounds = new Rectangle( 16, 80, 32, 56 );
			// The picture, the link and the sub-label of a row all lead to the same handler, so a
			// click anywhere on the row acts the same.
			m_aInitUserKeysPictureBox.Click += new EventHandler( this.InitUserKeys_Click );

			// Label 1
			m_aInitUserKeysLabel.Font             = FinUI.MainInstructionFont;
			m_aInitUserKeysLabel.ForeColor        = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkColor        = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.ActiveLinkColor  = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkBehavior     = LinkBehavior.AlwaysUnderline;
			m_aInitUserKeysLabel.Bounds = new Rectangle( 45, 80, 404, 24 );
			m_aInitUserKeysLabel.Text = "Kundenschlüssel einreichen";
			// A LinkLabel raises LinkClicked rather than Click, so it needs its own handler that
			// forwards to InitUserKeys_Click.
			m_aInitUserKeysLabel.LinkClicked += new LinkLabelLinkClickedEventHandler( this.InitUserKeysLabel_LinkClicked );

			// Label 2
			m_aInitUserKeysSubLabel.Cursor    = System.Windows.Forms.Cursors.Hand;
			m_aInitUserKeysSubLabel.Font      = FinUI.FormFont;
			m_aInitUserKeysSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aInitUserKeysSubLabel.Bounds = new Rectangle( 48, 104, 404, 32 );
			m_aInitUserKeysSubLabel.Click += new EventHandler( this.InitUserKeys_Click );


			// PictureBox 2
			m_aIniLetterPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			m_aIniLetterPictureBox.Bounds = new Rectangle( 16, 144, 32, 56 );
			m_aIniLetterPictureBox.Click += new EventHandler( this.IniLetter_Click );

			// Label 1
			m_aIniLetterLabel.Font             = FinUI.MainInstructionFont;
			m_aIniLetterLabel.ForeColor        = FinUI.MainInstructionColor;
			m_aIniLetterLabel.LinkColor        = FinUI.MainInstructionColor;
			m_aIniLetterLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aIniLetterLabel.ActiveLinkColor  = FinUI.MainInstructionColor;
			m_aIniLetterLabel.LinkBehavior     = LinkBehavior.AlwaysUnderline;
			m_aIniLetterLabel.Bounds = new Rectangle( 45, 144, 404, 24 );
			// No Text is set here, because _UpdateNextButton writes either the "create" or the
			// "created" wording depending on the key states.
			m_aIniLetterLabel.LinkClicked += new LinkLabelLinkClickedEventHandler( this.IniLetterLabel_LinkClicked );

			// Label 2
			m_aIniLetterSubLabel.Cursor    = System.Windows.Forms.Cursors.Hand;
			m_aIniLetterSubLabel.Font      = FinUI.FormFont;
			m_aIniLetterSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aIniLetterSubLabel.Bounds = new Rectangle( 48, 168, 404, 32 );
			m_aIniLetterSubLabel.Click += new EventHandler( this.IniLetter_Click );

			// Label 3
			m_aInfoLabel.Font = FinUI.FormBoldFont;
			m_aInfoLabel.ForeColor = FinUI.BodyTextColor;
			// The status label sits lower (y 264) and uses the bold font, apart from both command
			// rows.
			m_aInfoLabel.Bounds = new Rectangle( 48, 264, 404, 32 );

			// Assigning Parent adds each control to this panel's Controls, and nothing is
			// displayed without it.
			m_aInitUserKeysPictureBox.Parent = this;
			m_aInitUserKeysLabel     .Parent = this;
			m_aInitUserKeysSubLabel  .Parent = this;

			m_aIniLetterPictureBox.Parent = this;
			m_aIniLetterLabel     .Parent = this;
			m_aIniLetterSubLabel  .Parent = this;

			m_aInfoLabel.Parent = this;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal override void OnPanelActivate( FinWizardForm aWiz )
		{
			// The keys are read again on each activation, so the page shows the medium's current
			// state even when the user comes back to it. A null result puts the page into the
			// "submit keys" state.
			m_aCipKey = aWiz.SecMedia.ObtainKey( aWiz.Contact, FinSecureKeyType.CIP, 999, 999 );
			m_aAuthKey = aWiz.SecMedia.ObtainKey( aWiz.Contact, FinSecureKeyType.Auth, 999, 999 );

			this._UpdateNextButton();
		}

		/// <summary />
		internal override bool OnPanelNext( FinWizardForm aWiz )
		{
			// The cast is needed to read IniWait, which only the new-contact wizard has.
			FinWizardNewContactForm wiz = (FinWizardNewContactForm)aWiz;
			// If either key handle is null, the method returns false without elevating a key or
			// writing IniWait.
			if( m_aCipKey == null || m_aAuthKey == null )
			{
				return false;
			}

			// Only keys that are not yet Initialized are elevated. This covers paths where Next
			// was reached without the INI-letter click raising the keys.
			if( m_aCipKey.KeyState != FinSecureKeyState.Initialized )
			{
				aWiz.SecMedia.ElevateKey( aWiz.Contact, m_aCipKey, FinSecureKeyState.Initialized );
			}
			if( m_aAuthKey.KeyState != FinSecureKeyState.Initialized )
			{
				aWiz.SecMedia.ElevateKey( aWiz.Contact, m_aAuthKey, FinSecureKeyState.Initialized );
			}

			// Stored as the string "true" or "false" in the contact's property bag. The value is
			// true only if IniLetter_Click saw an Uploaded key during this wizard run.
			aWiz.Contact["IniWait"] = (wiz.IniWait ? "true" : "false");
			
			return true;
		}


		private void InitUserKeysLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			// Forwards to the shared handler so the link behaves like a click on the picture or
			// the sub-label.
			this.InitUserKeys_Click( sender, e );
		}


		private void InitUserKeys_Click( object sender, EventArgs e )
		{
			// WizardForm is this panel's Parent cast to FinWizardForm, so it is only available
			// once the panel is placed in the wizard.
			FinWizardForm wiz = this.WizardForm;
			// The script runs first and the handles are fetched afterwards, so the states read
			// next reflect what the submission did.
			FinScriptInitUserKeys.Execute( wiz, wiz.Contact ); 

			m_aCipKey = wiz.SecMedia.ObtainKey( wiz.Contact, FinSecureKeyType.CIP, 999, 999 );
			m_aAuthKey = wiz.SecMedia.ObtainKey( wiz.Contact, FinSecureKeyType.Auth, 999, 999 );

			this._UpdateNextButton();
		}
		

		private void IniLetterLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			this.IniLetter_Click( sender, e );
		}


		private void IniLetter_Click( object sender, EventArgs e )
		{
			// Without both keys present, no letter can be created, and the click is ignored.
			// _UpdateNextButton hides this row in that state anyway.
			if( m_aCipKey == null || m_aCipKey.KeyState == FinSecureKeyState.Missing ||
			    m_aAuthKey == null || m_aAuthKey.KeyState == FinSecureKeyState.Missing )
			{
				return;
			}

			FinWizardNewContactForm wiz = (FinWizardNewContactForm)this.WizardForm;
			// The letter is generated before the keys are elevated, so the Uploaded test below
			// still sees the states from before generation.
			wiz.Admin.GenerateIniLetter( wiz.Contact, wiz.SecMedia );			

			// If either key was only Uploaded, the bank must still confirm the letter, so the
			// wizard's IniWait is set. It is never set back to false here; ShowDialog resets it.
			if( m_aCipKey.KeyState == FinSecureKeyState.Uploaded ||
			    m_aAuthKey.KeyState == FinSecureKeyState.Uploaded )
			{
				wiz.IniWait = true;
			}
			
			// Both keys are elevated without a state check, so the following _UpdateNextButton can
			// reach its final branch.
			wiz.SecMedia.ElevateKey( wiz.Contact, m_aCipKey, FinSecureKeyState.Initialized );
			wiz.SecMedia.ElevateKey( wiz.Contact, m_aAuthKey, FinSecureKeyState.Initialized );

			this._UpdateNextButton();
		}


		/// <summary>
		/// Picks one of three states in order. First, a null or Missing key means only "submit" is
		/// offered. Second, any Uploaded key means submission shows as done and the letter is
		/// pending. Third, both keys are done and Next is enabled. For example, CIP Initialized
		/// with Auth Uploaded falls into the second state.
		/// </summary>
		private void _UpdateNextButton()
		{
			FinWizardForm wiz = this.WizardForm;
			if( m_aCipKey == null || m_aCipKey.KeyState == FinSecureKeyState.Missing ||
			    m_aAuthKey == null || m_aAuthKey.KeyState == FinSecureKeyState.Missing )
			{
				// The bullet image marks an open step and the check image a finished one, both
				// here and in the later states.
				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkBullet;
				m_aInitUserKeysPictureBox.Enabled = true;
				m_aInitUserKeysLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Text = "Klicken Sie hier um Ihre öffentlichen RSA-Schlüssel online beim Banksystem einzureichen.";

				// The letter row is hidden, because a letter needs existing keys.
				m_aIniLetterPictureBox.Visible = false;
				m_aIniLetterLabel.Visible = false;
				m_aIniLetterSubLabel.Visible = false;

				m_aInfoLabel.Text = null;
				// Next stays disabled while a key handle is null or a key is Missing, because the
				// keys must be submitted first.
				wiz.NextEnabled = false;
			}
			else if( m_aCipKey.KeyState == FinSecureKeyState.Uploaded ||
			         m_aAuthKey.KeyState == FinSecureKeyState.Uploaded )
			{
				// Submission is shown as done and disabled, so the keys are not uploaded twice
				// before the letter exists.
				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkCheck;
				m_aInitUserKeysPictureBox.Enabled = false;
				m_aInitUserKeysLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Text = "Ihre öffentlichen RSA-Schlüssel liegen im Banksystem vor.";

				m_aIniLetterPictureBox.Visible = true;
				m_aIniLetterPictureBox.Enabled = true;
				m_aIniLetterLabel.Visible = true;
				m_aIniLetterLabel.Enabled = true;
				m_aIniLetterSubLabel.Visible = true;
				m_aIniLetterSubLabel.Enabled = true;
				m_aIniLetterPictureBox.Image = FinUI.CommandLinkBullet;
				// The letter title uses the instruction colour while it is the open step and
				// switches to the plain form text colour once finished.
				m_aIniLetterLabel.ForeColor = FinUI.MainInstructionColor;
				m_aIniLetterLabel.Text = "Ini-Brief erstellen";
				m_aIniLetterSubLabel.Text = "Klicken Sie hier um einen Ini-Brief für Ihre öffentlichen RSA-Schlüssel zu erstellen. Schicken Sie diesen unterschriebenen an Ihre Bank.";

				m_aInfoLabel.Text = null;
				// Next stays disabled until the letter has been generated and the keys elevated.
				wiz.NextEnabled = false;
			}
			else
			{
				// With a ZKA security medium the submit row stays active, so the keys can be sent
				// again to make sure the bank has them.
				if( wiz.SecMedia is FinSecurityMediaZKA )
				{
					m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkBullet;
					m_aInitUserKeysPictureBox.Enabled = true;
					m_aInitUserKeysLabel.Enabled = true;
					m_aInitUserKeysSubLabel.Enabled = true;
					m_aInitUserKeysSubLabel.Text = "Senden Sie Ihre öffentlichen RSA-Schlüssel um sicher zu gehen, dass diese im Banksystem vorliegen.";
				}
				else
				{
					m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkCheck;
					m_aInitUserKeysPictureBox.Enabled = false;
					m_aInitUserKeysLabel.Enabled = false;
					m_aInitUserKeysSubLabel.Enabled = false;
					m_aInitUserKeysSubLabel.Text = "Ihre öffentlichen RSA-Schlüssel liegen im Banksystem vor.";
				}

				m_aIniLetterPictureBox.Visible = true;
				m_aIniLetterPictureBox.Enabled = true;
				m_aIniLetterLabel.Visible = true;
				m_aIniLetterLabel.Enabled = true;
				m_aIniLetterSubLabel.Visible = true;
				m_aIniLetterSubLabel.Enabled = true;
				// The letter row is marked done even if no letter was generated in this session,
				// for example when keys were already Initialized on the medium. Its sub-label says
				// so and still lets the user create it again.
				m_aIniLetterPictureBox.Image = FinUI.CommandLinkCheck;
				m_aIniLetterLabel.ForeColor = FinUI.FormTextColor;
				m_aIniLetterLabel.Text = "Ini-Brief erstellt";
				m_aIniLetterSubLabel.Text = "Der Ini-Brief wurde erstellt oder ist nicht erforderlich. Klicken Sie hier um den Ini-Brief erneut zu erstellen.";

				m_aInfoLabel.Text = "Die Übermittlung Ihrer RSA-Kundenschlüssel ist abgeschlossen. Klicken Sie jetzt auf [Weiter].";
				// This is the only branch that enables Next.
				wiz.NextEnabled = true;
			}
		}
	}
}
