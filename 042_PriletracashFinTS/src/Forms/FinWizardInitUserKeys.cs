/*
 * Drives the wizard step that gets the user's cipher and authentication keys to the bank. One
 * clickable group runs FinScriptInitUserKeys to submit the keys, and a second group creates the
 * Ini-Brief through the wizard's admin object. Both keys are read from the wizard's security media
 * when the panel activates and again after each submit. _UpdateNextButton turns the two key states
 * into one of three layouts and decides whether Next is enabled. Creating the letter raises both
 * keys to ACTIVE, and OnPanelNext raises any key that is still not active and copies the wizard's
 * IniWait flag into the contact.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
	public class FinWizardInitUserKeys : FinWizardPanel
	{
		//------------------------------------------------------------------

		private Label        m_aInfoLabel;
		/// <summary>
		/// Each action is a group of three controls: picture box, link label and sub label. All
		/// three controls of a group lead to the same click handler.
		/// </summary>
		private PictureBox   m_aInitUserKeysPictureBox;
		private LinkLabel    m_aInitUserKeysLabel;
		private Label        m_aInitUserKeysSubLabel;
		private PictureBox   m_aIniLetterPictureBox;
		private LinkLabel    m_aIniLetterLabel;
		private Label        m_aIniLetterSubLabel;
		/// <summary>
		/// Cached keys, read with ObtainKey on activation and after a submit; either may be null
		/// when the media returns no key, which every reader checks first.
		/// </summary>
		private FinSecureKey m_aCipKey;
		private FinSecureKey m_aAuthKey;

		//------------------------------------------------------------------

		public FinWizardInitUserKeys() : base("RSA-Kundenschlüssel", "Um eine sichere Kommunikation mit dem Banksystem zu ermöglichen muss dieses über Ihre öffentlichen RSA-Schlüssel verfügen.")
		{
			// The controls are created and configured first, then attached to the panel at the end
			// of the constructor.
			m_aInitUserKeysPictureBox                = new PictureBox();
			m_aInitUserKeysLabel                     = new LinkLabel();
			m_aInitUserKeysSubLabel                  = new Label();
			m_aIniLetterPictureBox                   = new PictureBox();
			m_aIniLetterLabel                        = new LinkLabel();
			m_aIniLetterSubLabel                     = new Label();
			m_aInfoLabel                             = new Label();

			m_aInitUserKeysPictureBox.Cursor         = Cursors.Hand;
			// The 32x56 picture box at y=80 spans both the link label (80..104) and the sub label
			// (104..136), so the bullet or check image sits beside the whole group.
			m_aInitUserKeysPictureBox.Bounds         = new Rectangle(16,  80, 32, 56);
			// The picture box and sub label share InitUserKeys_Click directly; the link label goes
			// through a wrapper because LinkClicked has its own delegate type.
			m_aInitUserKeysPictureBox.Click         += new EventHandler(InitUserKeys_Click);

			m_aInitUserKeysLabel.Font                = FinUI.MainInstructionFont;
			m_aInitUserKeysLabel.ForeColor           = FinUI.MainInstructionColor;
			// All link colours equal the heading colour, so the link looks like a heading in every
			// visited or active state and only HoverUnderline marks it as clickable.
			m_aInitUserKeysLabel.LinkColor           = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.VisitedLinkColor    = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.ActiveLinkColor     = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkBehavior        = LinkBehavior.HoverUnderline;
			m_aInitUserKeysLabel.Bounds              = new Rectangle( 45,  80, 404, 24);
			m_aInitUserKeysLabel.Text                = "Kundenschlüssel einreichen";
			m_aInitUserKeysLabel.LinkClicked        += new LinkLabelLinkClickedEventHandler(InitUserKeysLabel_LinkClicked);

			m_aInitUserKeysSubLabel.Cursor           = Cursors.Hand;
			m_aInitUserKeysSubLabel.Font             = FinUI.FormFont;
			m_aInitUserKeysSubLabel.ForeColor        = FinUI.BodyTextColor;
			m_aInitUserKeysSubLabel.Bounds           = new Rectangle( 48, 104, 404, 32);
			m_aInitUserKeysSubLabel.Click           += new EventHandler(InitUserKeys_Click);

			m_aIniLetterPictureBox.Cursor            = Cursors.Hand;
			// The second group repeats the first layout 64 pixels lower (144..200).
			m_aIniLetterPictureBox.Bounds            = new Rectangle(16, 144, 32, 56);
			m_aIniLetterPictureBox.Click            += new EventHandler(IniLetter_Click);

			m_aIniLetterLabel.Font                   = FinUI.MainInstructionFont;
			m_aIniLetterLabel.ForeColor              = FinUI.MainInstructionColor;
			m_aIniLetterLabel.LinkColor              = FinUI.MainInstructionColor;
			m_aIniLetterLabel.VisitedLinkColor       = FinUI.MainInstructionColor;
			m_aIniLetterLabel.ActiveLinkColor        = FinUI.MainInstructionColor;
			m_aIniLetterLabel.LinkBehavior           = LinkBehavior.HoverUnderline;
			m_aIniLetterLabel.Bounds                 = new Rectangle( 45, 144, 404, 24);
			// This label gets no text here; _UpdateNextButton sets it, because its wording depends
			// on the key states.
			m_aIniLetterLabel.LinkClicked           += new LinkLabelLinkClickedEventHandler(IniLetterLabel_LinkClicked);

			m_aIniLetterSubLabel.Cursor              = Cursors.Hand;
			m_aIniLetterSubLabel.Font                = FinUI.FormFont;
			m_aIniLetterSubLabel.ForeColor           = FinUI.BodyTextColor;
			m_aIniLetterSubLabel.Bounds              = new Rectangle( 48, 168, 404, 32);
			m_aIniLetterSubLabel.Click              += new EventHandler(IniLetter_Click);

			m_aInfoLabel.Font                        = FinUI.FormBoldFont;
			m_aInfoLabel.ForeColor                   = FinUI.BodyTextColor;
			// The info label sits below both groups at y=264 and stays empty until the final
			// state.
			m_aInfoLabel.Bounds                      = new Rectangle( 48, 264, 404, 32);

			// Setting Parent adds each control to this panel's Controls.
			m_aInitUserKeysPictureBox.Parent         = this;
			m_aInitUserKeysLabel.Parent              = this;
			m_aInitUserKeysSubLabel.Parent           = this;

			m_aIniLetterPictureBox.Parent            = this;
			m_aIniLetterLabel.Parent                 = this;
			m_aIniLetterSubLabel.Parent              = this;

			m_aInfoLabel.Parent                      = this;
		}

		//------------------------------------------------------------------

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// These are the same ObtainKey arguments that InitUserKeys_Click and the wizard's
			// _ShallDoUserKeys use, so all three see the same pair of keys.
			m_aCipKey  = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.CIPHER, 999, 999);
			m_aAuthKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.AUTH, 999, 999);
			// The layout and the Next button are rebuilt from the freshly read keys.
			_UpdateNextButton();
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// The cast is needed because IniWait exists only on FinWizardNewContactForm.
			FinWizardNewContactForm aWizTmp = (FinWizardNewContactForm)aWiz;

			// With either key missing, nothing is changed on the media and false is returned.
			if (m_aCipKey == null || m_aAuthKey == null)
				return false;

			// Next is enabled only when neither key is NULL or CREATED; any key still short of
			// ACTIVE is raised here, and a key that is already active is left alone.
			if (m_aCipKey.KeyState != FinSecureKeyState.ACTIVE)
				aWiz.SecMedia.ElevateKey(aWiz.Contact, m_aCipKey, FinSecureKeyState.ACTIVE);

			if (m_aAuthKey.KeyState != FinSecureKeyState.ACTIVE)
				aWiz.SecMedia.ElevateKey(aWiz.Contact, m_aAuthKey, FinSecureKeyState.ACTIVE);

			// The contact stores the flag as the text "true" or "false", not as a bool.
			aWiz.Contact["IniWait"] = aWizTmp.IniWait ? "true" : "false";
			return true;
		}

		private void InitUserKeysLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// This forwards to the shared handler, so a link click behaves like a click on the
			// picture box or sub label.
			InitUserKeys_Click(sender, e);
		}

		private void InitUserKeys_Click(object sender, EventArgs e)
		{
			FinWizardForm aWiz = this.WizardForm;

			// After the submit script runs, both keys are read again so the layout reflects
			// whatever states the script left on the media.
			FinScriptInitUserKeys.Execute(aWiz, aWiz.Contact);

			m_aCipKey  = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.CIPHER, 999, 999);
			m_aAuthKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.AUTH, 999, 999);
			_UpdateNextButton();
		}

		private void IniLetterLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			IniLetter_Click(sender, e);
		}

		private void IniLetter_Click(object sender, EventArgs e)
		{
			// The letter needs both keys to exist and be past NULL; otherwise the click is
			// ignored.
			if (m_aCipKey == null || m_aCipKey.KeyState == FinSecureKeyState.NULL ||
				m_aAuthKey == null || m_aAuthKey.KeyState == FinSecureKeyState.NULL)
			{
				return;
			}

			FinWizardNewContactForm aWiz = (FinWizardNewContactForm)this.WizardForm;

			// The letter is generated before the keys are raised, so the CREATED check just below
			// still sees the states from before the letter.
			aWiz.Admin.GenerateIniLetter(aWiz.Contact, aWiz.SecMedia);

			// Example: cipher key CREATED and auth key ACTIVE sets IniWait true. This handler only
			// ever sets the flag, never clears it.
			if (m_aCipKey.KeyState == FinSecureKeyState.CREATED || m_aAuthKey.KeyState == FinSecureKeyState.CREATED)
				aWiz.IniWait = true;

			// Both keys are raised whatever their state, so the following refresh can leave the
			// CREATED layout for the completed one.
			aWiz.SecMedia.ElevateKey(aWiz.Contact, m_aCipKey, FinSecureKeyState.ACTIVE);
			aWiz.SecMedia.ElevateKey(aWiz.Contact, m_aAuthKey, FinSecureKeyState.ACTIVE);
			_UpdateNextButton();
		}

		//------------------------------------------------------------------

		private void _UpdateNextButton()
		{
			// WizardForm is the parent cast to FinWizardForm, so this method needs the panel to
			// sit inside the wizard form.
			FinWizardForm aWiz = this.WizardForm;

			// First state, keys absent or NULL: only the submit link is offered. Next stays
			// blocked until the keys have been submitted.
			if (m_aCipKey == null || m_aCipKey.KeyState == FinSecureKeyState.NULL ||
				m_aAuthKey == null || m_aAuthKey.KeyState == FinSecureKeyState.NULL)
			{
				m_aInitUserKeysPictureBox.Image     = FinUI.CommandLinkBullet;
				m_aInitUserKeysPictureBox.Enabled   = true;
				m_aInitUserKeysLabel.Enabled        = true;
				m_aInitUserKeysSubLabel.Enabled     = true;
				m_aInitUserKeysSubLabel.Text        = "Klicken Sie hier um Ihre öffentlichen RSA-Schlüssel online beim Banksystem einzureichen.";

				// The letter group is hidden until the keys exist.
				m_aIniLetterPictureBox.Visible      = false;
				m_aIniLetterLabel.Visible           = false;
				m_aIniLetterSubLabel.Visible        = false;

				m_aInfoLabel.Text                   = null;
				aWiz.NextEnabled = false;
				return;
			}

			// Second state: the keys have been submitted but at least one is still CREATED. The
			// submit group shows a check and is disabled, and the letter link is offered; Next
			// stays blocked.
			if (m_aCipKey.KeyState == FinSecureKeyState.CREATED || m_aAuthKey.KeyState == FinSecureKeyState.CREATED)
			{
				m_aInitUserKeysPictureBox.Image     = FinUI.CommandLinkCheck;
				m_aInitUserKeysPictureBox.Enabled   = false;
				m_aInitUserKeysLabel.Enabled        = false;
				m_aInitUserKeysSubLabel.Enabled     = false;
				m_aInitUserKeysSubLabel.Text        = "Ihre öffentlichen RSA-Schlüssel liegen im Banksystem vor.";

				m_aIniLetterPictureBox.Visible      = true;
				m_aIniLetterPictureBox.Enabled      = true;
				m_aIniLetterLabel.Visible           = true;
				m_aIniLetterLabel.Enabled           = true;
				m_aIniLetterSubLabel.Visible        = true;
				m_aIniLetterSubLabel.Enabled        = true;

				m_aIniLetterPictureBox.Image        = FinUI.CommandLinkBullet;
				m_aIniLetterLabel.ForeColor         = FinUI.MainInstructionColor;
				m_aIniLetterLabel.Text              = "Ini-Brief erstellen";
				m_aIniLetterSubLabel.Text           = "Klicken Sie hier um einen Ini-Brief für Ihre öffentlichen RSA-Schlüssel zu erstellen. Schicken Sie diesen unterschriebenen an Ihre Bank.";

				m_aInfoLabel.Text                   = null;
				aWiz.NextEnabled = false;
				return;
			}

			// Third state: both keys are past NULL and CREATED. ZKA media keep the submit link
			// enabled so the keys can be sent again; other media show it as done.
			if (aWiz.SecMedia is FinSecurityMediaZKA)
			{
				m_aInitUserKeysPictureBox.Image     = FinUI.CommandLinkBullet;
				m_aInitUserKeysPictureBox.Enabled   = true;
				m_aInitUserKeysLabel.Enabled        = true;
				m_aInitUserKeysSubLabel.Enabled     = true;
				m_aInitUserKeysSubLabel.Text        = "Senden Sie Ihre öffentlichen RSA-Schlüssel um sicher zu gehen, dass diese im Banksystem vorliegen.";
			}
			else
			{
				m_aInitUserKeysPictureBox.Image     = FinUI.CommandLinkCheck;
				m_aInitUserKeysPictureBox.Enabled   = false;
				m_aInitUserKeysLabel.Enabled        = false;
				m_aInitUserKeysSubLabel.Enabled     = false;
				m_aInitUserKeysSubLabel.Text        = "Ihre öffentlichen RSA-Schlüssel liegen im Banksystem vor.";
			}

			// The letter group shows a check but stays enabled, so the letter can be created
			// again.
			m_aIniLetterPictureBox.Visible          = true;
			m_aIniLetterPictureBox.Enabled          = true;
			m_aIniLetterLabel.Visible               = true;
			m_aIniLetterLabel.Enabled               = true;
			m_aIniLetterSubLabel.Visible            = true;
			m_aIniLetterSubLabel.Enabled            = true;

			m_aIniLetterPictureBox.Image            = FinUI.CommandLinkCheck;
			m_aIniLetterLabel.ForeColor             = FinUI.FormTextColor;
			m_aIniLetterLabel.Text                  = "Ini-Brief erstellt";
			m_aIniLetterSubLabel.Text               = "Der Ini-Brief wurde erstellt oder ist nicht erforderlich. Klicken Sie hier um den Ini-Brief erneut zu erstellen.";

			m_aInfoLabel.Text                       = "Die Übermittlung Ihrer RSA-Kundenschlüssel ist abgeschlossen. Klicken Sie jetzt auf [Weiter].";
			// This is the only branch that enables Next.
			aWiz.NextEnabled = true;
		}
	}
}
