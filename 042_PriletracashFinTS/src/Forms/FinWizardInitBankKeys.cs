/*
 * Lets the user fetch the bank's public keys and shows a fingerprint of them, which the user
 * checks against the bank's papers before the wizard moves on. Clicking the picture, the heading
 * link or the sub-text all run the same key retrieval for the wizard's contact, then refresh the
 * page. The refresh in _UpdateNextButton owns all display state. It picks the key to fingerprint,
 * switches image and texts between a "fetch" look and a "keys present" look, enables Next only
 * when a fingerprint exists, and may advance the wizard by itself. Leaving the page through Next
 * activates the fetched keys on the contact.
 */
namespace Priletra.cash.FinTS.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Priletra.cash.FinTS;
	using Galvira.FinTS;

	/// <summary>
	/// Panel für das Abholen der Bankschlüssel
	/// </summary>
	public class FinWizardInitBankKeys: FinWizardPanel
	{
		/// <summary>
		/// Picture, link label and sub label act as one clickable command; their image and texts
		/// are filled in by _UpdateNextButton, not by the constructor.
		/// </summary>
		private PictureBox m_aInitBankKeysPictureBox;
		private LinkLabel m_aInitBankKeysLabel;
		private Label m_aInitBankKeysSubLabel;

		private Label m_aHashValueLabel;
		private Label m_aHashValueSubLabel;
		private TextBox m_aHashValueTextBox;
		/// <summary>
		/// Stays empty until a fingerprint is shown, then warns the user to continue only if the
		/// hash matches.
		/// </summary>
		private Label m_aHashValueWarningLabel;

		/// <summary>
		/// Creates a new instance of FinWizardInitBankKeys.
		/// </summary>
		public FinWizardInitBankKeys():
			base("RSA-Bankschlüssel", "Um eine sichere Kommunikation mit dem Banksystem zu ermöglichen werden die öffentlichen RSA-Schlüssel der Bank benötigt.")
		{
			// create new object instances
			m_aInitBankKeysPictureBox = new PictureBox();
			m_aInitBankKeysLabel = new LinkLabel();
			m_aInitBankKeysSubLabel = new Label();

			m_aHashValueLabel = new Label();
			m_aHashValueSubLabel = new Label();
			m_aHashValueTextBox = new TextBox();
			m_aHashValueWarningLabel = new Label();

			// init first element
			m_aInitBankKeysPictureBox.Cursor = Cursors.Hand;
			m_aInitBankKeysPictureBox.Bounds = new Rectangle(16, 80, 32, 56);
			m_aInitBankKeysPictureBox.Click += new EventHandler(InitBankKeys_Click);

			m_aInitBankKeysLabel.Font = FinUI.MainInstructionFont;
			m_aInitBankKeysLabel.ForeColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.LinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.ActiveLinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			m_aInitBankKeysLabel.Bounds = new Rectangle(45, 80, 404, 24);
			m_aInitBankKeysLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(InitBankKeysLabel_LinkClicked);

			m_aInitBankKeysSubLabel.Cursor = Cursors.Hand;
			m_aInitBankKeysSubLabel.Font = FinUI.FormFont;
			m_aInitBankKeysSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aInitBankKeysSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
			m_aInitBankKeysSubLabel.Click += new EventHandler(InitBankKeys_Click);

			// second line(s)
			m_aHashValueLabel.Font = FinUI.SubHeadingTextFont;
			m_aHashValueLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aHashValueLabel.Bounds = new Rectangle(48, 144, 404, 24);
			m_aHashValueLabel.Text = "Hash-Wert des Bankschlüssels";

			// third line
			m_aHashValueSubLabel.Font = FinUI.FormFont;
			m_aHashValueSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aHashValueSubLabel.Bounds = new Rectangle(48, 168, 404, 32);
			m_aHashValueSubLabel.Text = "Der angezeigte Hash-Wert muss mit den von Ihrer Bank erhaltenen Unterlagen übereinstimmen.";

			// Fixed-width font so the hex groups line up; 14 pt is only the starting size, which
			// _UpdateNextButton shrinks until the fingerprint fits.
			m_aHashValueTextBox.Font = new Font("Lucida Console", 14, FontStyle.Regular);
			m_aHashValueTextBox.ForeColor = FinUI.ControlForeColor;
			m_aHashValueTextBox.TextAlign = HorizontalAlignment.Center;
			m_aHashValueTextBox.CharacterCasing = CharacterCasing.Upper;
			m_aHashValueTextBox.Multiline = true;
			m_aHashValueTextBox.ReadOnly = true;
			m_aHashValueTextBox.WordWrap = true;
			m_aHashValueTextBox.Bounds = new Rectangle(48, 200, 404, 44);

			// last lines
			m_aHashValueWarningLabel.Font = FinUI.FormBoldFont;
			m_aHashValueWarningLabel.ForeColor = FinUI.BodyTextColor;
			m_aHashValueWarningLabel.Bounds = new Rectangle(48, 264, 404, 32);

			// assign parent to all controls
			m_aInitBankKeysPictureBox.Parent = this;
			m_aInitBankKeysLabel.Parent = this;
			m_aInitBankKeysSubLabel.Parent = this;

			m_aHashValueLabel.Parent = this;
			m_aHashValueSubLabel.Parent = this;
			m_aHashValueTextBox.Parent = this;
			m_aHashValueWarningLabel.Parent = this;
		}

		/// <summary>
		/// Called, when panel becomes active.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// update state of Label, PictureBox and Next button
			_UpdateNextButton();
		}

		/// <summary>
		/// Called, when Next button is about to be pressed.
		/// Return false to block navigation.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		/// <returns>navigate to next page?</returns>
		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// can be entered only, when bank keys are complete
			FinSecureKey aBankSigKey = aWiz.Contact.GetBankKey(FinSecureKeyType.BankSignature);
			FinSecureKey aBankCryKey = aWiz.Contact.GetBankKey(FinSecureKeyType.BankCryption);
			if (aBankSigKey == null && aBankCryKey == null)
			{
				// abort
				return false;
			}

			// activate bank keys
			aWiz.Contact.ActivateBankKeys();
			// Returning true lets the wizard form go on to determine the next state.
			return true;
		}

		private void InitBankKeysLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// do the same as for PictureBox/SubLabel
			InitBankKeys_Click(sender, e);
		}

		private void InitBankKeys_Click(object sender, EventArgs e)
		{
			// WizardForm can be null while the panel is not attached to a wizard; the click then
			// does nothing.
			FinWizardForm aWiz = WizardForm;
			if (aWiz == null)
			{
				return;
			}

			// initialisiere Bankschlüssel
			FinScriptInitBankKeys.Execute(aWiz, aWiz.Contact);

			// aktualisierte die bewegten Elemente
			_UpdateNextButton();
		}

		/// <summary>
		/// Recomputes the whole page from the contact's current bank keys and is called on
		/// activation and after each retrieval.
		/// </summary>
		private void _UpdateNextButton()
		{
			FinWizardForm aWiz = WizardForm;
			if (aWiz == null)
			{
				return;
			}
			FinContact aContact = aWiz.Contact;


			// ermittle Schlüsel
			FinSecureKey aBankSigKey = aContact.GetBankKey(FinSecureKeyType.BankSignature);
			FinSecureKey aBankCryKey = aContact.GetBankKey(FinSecureKeyType.BankCryption);

			// compute fingerprint
			byte[] cFingerprint = null;
			bool fAutoContinue = false;
			// The encryption key is preferred; the signature key is fingerprinted only when no
			// encryption key exists, in both cases with the contact's fingerprint hash algorithm.
			if (aBankCryKey != null)
			{
				cFingerprint = aBankCryKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
			}
			else if (aBankSigKey != null)
			{
				cFingerprint = aBankSigKey.ComputeFingerprint(aContact.FingerprintHashAlgorithm);
			}

			if (cFingerprint != null)
			{
				m_aInitBankKeysPictureBox.Image = FinUI.CommandLinkCheck;
				m_aInitBankKeysLabel.ForeColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.LinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.VisitedLinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.ActiveLinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.Text = "Bankschlüssel liegen vor";
				m_aInitBankKeysSubLabel.Text = "Stimmt der angezeigte Hash-Wert nicht mit den Angaben Ihrer Bank überein? Klicken Sie hier um die aktuellen Bankschlüssel online abzurufen.";

				// convert fingerprint to hex bytes
				m_aHashValueTextBox.Text = FinAdmin.FormatFingerprint(cFingerprint);
				// adapt the size of the Font to the required width/height
				for (float fTry = 14.00f; fTry > 6.00f; fTry -= 0.25f)
				{
					// Sizes are tried from 14 down in steps of 0.25, and the first one whose
					// preferred size fits the box's current width and height is kept. For example,
					// if 14 and 13.75 are too wide but 13.5 fits, the loop stops at 13.5. If none
					// fits, the font stays at 6.25, the last size tried.
					m_aHashValueTextBox.Font = new Font("Lucida Console", fTry, FontStyle.Regular);
					Size aNeededSize = m_aHashValueTextBox.GetPreferredSize(m_aHashValueTextBox.Size);
					if (aNeededSize.Height <= m_aHashValueTextBox.Height && aNeededSize.Width <= m_aHashValueTextBox.Width)
					{
						break;
					}
				}

				m_aHashValueWarningLabel.Text = "Klicken Sie nur auf Weiter, wenn der angezeigte Hash-Wert korrekt ist! Brechen Sie andernfalls hier ab und wenden Sie sich an Ihre Bank.";
				// Next is enabled whenever a fingerprint exists, whatever state the keys are in.
				aWiz.NextEnabled = true;

				// determine whether to continue automatically
				fAutoContinue =
					aBankSigKey != null && aBankSigKey.KeyState == FinSecureKeyState.Signed &&
					(aBankCryKey == null || aBankCryKey.KeyState == FinSecureKeyState.Signed);
			}
			else
			{
				m_aInitBankKeysPictureBox.Image = FinUI.CommandLinkBullet;
				m_aInitBankKeysLabel.ForeColor = FinUI.MainInstructionColor;
				m_aInitBankKeysLabel.LinkColor = FinUI.MainInstructionColor;
				m_aInitBankKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
				m_aInitBankKeysLabel.ActiveLinkColor = FinUI.MainInstructionColor;
				m_aInitBankKeysLabel.Text = "Bankschlüssel online abrufen";
				m_aInitBankKeysSubLabel.Text = "Klicken Sie hier um die öffentlichen RSA-Bankschlüssel online vom Banksystem abzurufen.";

				// Clearing hash and warning and disabling Next keeps the user on this page until
				// keys have been fetched.
				m_aHashValueTextBox.Text = null;
				m_aHashValueWarningLabel.Text = null;
				aWiz.NextEnabled = false;
			}

			// Auto-continue needs a signature key in Signed state, and an encryption key that is
			// either absent or also Signed. Next then runs OnPanelNext, which activates the keys
			// and moves on without the user confirming the hash.
			if (!fAutoContinue)
			{
				return;
			}

			// and continue wizard
			aWiz.Next();
		}
	}
}
