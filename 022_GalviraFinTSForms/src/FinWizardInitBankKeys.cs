/*
 * Shows a wizard page on which the user fetches the bank's public RSA keys and checks their
 * fingerprint against the bank's documents. Clicking the icon, the link or the sub-label runs
 * FinScriptInitBankKeys.Execute with the wizard's contact and then redraws the page.
 * _UpdateNextButton, called on each activation and after each fetch, computes a fingerprint from
 * whichever bank key exists, shows it, and enables Next; without any key it shows the fetch prompt
 * and disables Next. If the keys are already active, the page advances by itself, and accepting
 * the page activates the bank keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	public class FinWizardInitBankKeys: FinWizardPanel
	{
		private PictureBox m_aInitBankKeysPictureBox;
		private LinkLabel m_aInitBankKeysLabel;
		private Label m_aInitBankKeysSubLabel;
		private Label m_aHashValueLabel;
		private Label m_aHashValueSubLabel;
		private TextBox m_aHashValueTextBox;
		private Label m_aHashValueWarningLabel;

		public FinWizardInitBankKeys(): base("RSA-Bankschlüssel", "Um eine sichere Kommunikation mit dem Banksystem zu ermöglichen werden die öffentlichen RSA-Schlüssel der Bank benötigt.")
		{
			m_aInitBankKeysPictureBox = new PictureBox();
			m_aInitBankKeysLabel = new LinkLabel();
			m_aInitBankKeysSubLabel = new Label();
			m_aHashValueLabel = new Label();
			m_aHashValueSubLabel = new Label();
			m_aHashValueTextBox = new TextBox();
			m_aHashValueWarningLabel = new Label();

			m_aInitBankKeysPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			// The picture box and the sub-label share one click handler, and the link label
			// forwards to it, so the whole area acts as one command.
			m_aInitBankKeysPictureBox.Bounds = new System.Drawing.Rectangle(16, 80, 32, 56);
			m_aInitBankKeysPictureBox.Click += new System.EventHandler(this.InitBankKeys_Click);
			m_aInitBankKeysLabel.Font = FinUI.MainInstructionFont;
			m_aInitBankKeysLabel.ForeColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.LinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.ActiveLinkColor = FinUI.MainInstructionColor;
			m_aInitBankKeysLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			m_aInitBankKeysLabel.Bounds = new System.Drawing.Rectangle(45, 80, 404, 24);
			m_aInitBankKeysLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.InitBankKeysLabel_LinkClicked);
			m_aInitBankKeysSubLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			m_aInitBankKeysSubLabel.Font = FinUI.FormFont;
			m_aInitBankKeysSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aInitBankKeysSubLabel.Bounds = new System.Drawing.Rectangle(48, 104, 404, 32);
			m_aInitBankKeysSubLabel.Click += new System.EventHandler(this.InitBankKeys_Click);
			m_aHashValueLabel.Font = FinUI.SubHeadingTextFont;
			m_aHashValueLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aHashValueLabel.Bounds = new System.Drawing.Rectangle(48, 144, 404, 24);
			m_aHashValueLabel.Text = "Hash-Wert des Bankschlüssels";
			m_aHashValueSubLabel.Font = FinUI.FormFont;
			m_aHashValueSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aHashValueSubLabel.Bounds = new System.Drawing.Rectangle(48, 168, 404, 32);
			m_aHashValueSubLabel.Text = "Der angezeigte Hash-Wert muss mit den von Ihrer Bank erhaltenen Unterlagen übereinstimmen.";
			// 14 pt is only the starting size; _UpdateNextButton shrinks the font until the
			// fingerprint fits.
			m_aHashValueTextBox.Font = new Font("Lucida Console", 14.0f, FontStyle.Regular, GraphicsUnit.Point);
			m_aHashValueTextBox.ForeColor = FinUI.ControlForeColor;
			m_aHashValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			m_aHashValueTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			m_aHashValueTextBox.Multiline = true;
			m_aHashValueTextBox.ReadOnly = true;
			m_aHashValueTextBox.WordWrap = true;
			m_aHashValueTextBox.Bounds = new System.Drawing.Rectangle(48, 200, 404, 44);
			m_aHashValueWarningLabel.Font = FinUI.FormBoldFont;
			m_aHashValueWarningLabel.ForeColor = FinUI.BodyTextColor;
			m_aHashValueWarningLabel.Bounds = new System.Drawing.Rectangle(48, 264, 404, 32);

			m_aInitBankKeysPictureBox.Parent = this;
			m_aInitBankKeysLabel.Parent = this;
			m_aInitBankKeysSubLabel.Parent = this;
			m_aHashValueLabel.Parent = this;
			m_aHashValueSubLabel.Parent = this;
			m_aHashValueTextBox.Parent = this;
			m_aHashValueWarningLabel.Parent = this;
		}

		///////////////////////////////////////////////////////////////////////

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// Runs on every visit, and may call Next immediately when the keys are already active.
			_UpdateNextButton();
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinSecureKey aKeyId = aWiz.Contact.GetBankKey(FinSecureKeyType.BankSignatureKey);
			FinSecureKey aKeyDc = aWiz.Contact.GetBankKey(FinSecureKeyType.BankEncryptionKey);

			// At least one bank key is required; otherwise the wizard stays on this page.
			if (aKeyId == null && aKeyDc == null)
			{
				return false;
			}

			// Activation happens before the wizard moves on, because Next navigates only after
			// this method returns true.
			aWiz.Contact.ActivateBankKeys();

			return true;
		}

		///////////////////////////////////////////////////////////////////////

		private void InitBankKeysLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			InitBankKeys_Click(sender, e);
		}

		private void InitBankKeys_Click(object sender, System.EventArgs e)
		{
			FinWizardForm aWiz = this.WizardForm;
			// Without a wizard form there is no contact to fetch keys for, so the click is
			// ignored.
			if (aWiz == null)
			{
				return;
			}

			FinScriptInitBankKeys.Execute(aWiz, aWiz.Contact);

			// Redraws the page for whatever keys the fetch left on the contact, whether it
			// succeeded or not.
			_UpdateNextButton();
		}

		private void _UpdateNextButton()
		{
			FinWizardForm aWiz = this.WizardForm;
			if (aWiz == null)
			{
				return;
			}

			FinContact aCont = aWiz.Contact;
			FinSecureKey aKeyId = aCont.GetBankKey(FinSecureKeyType.BankSignatureKey);
			FinSecureKey aKeyDc = aCont.GetBankKey(FinSecureKeyType.BankEncryptionKey);

			byte[] vFingerprint = null;
			bool fKeysActive = false;
			// The encryption key's fingerprint is preferred; the signature key's is used only when
			// there is no encryption key.
			if (aKeyDc != null)
			{
				vFingerprint = aKeyDc.ComputeFingerprint(aCont.FingerprintHashAlgorithm);
			}
			else if (aKeyId != null)
			{
				vFingerprint = aKeyId.ComputeFingerprint(aCont.FingerprintHashAlgorithm);
			}

			if (vFingerprint != null)
			{
				m_aInitBankKeysPictureBox.Image = FinUI.CommandLinkCheck;
				m_aInitBankKeysLabel.ForeColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.LinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.VisitedLinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.ActiveLinkColor = FinUI.FormTextColor;
				m_aInitBankKeysLabel.Text = "Bankschlüssel liegen vor";
				m_aInitBankKeysSubLabel.Text = "Stimmt der angezeigte Hash-Wert nicht mit den Angaben Ihrer Bank überein? Klicken Sie hier um die aktuellen Bankschlüssel online abzurufen.";

				String sFingerprint = FinAdmin.FormatFingerprint(vFingerprint);
				m_aHashValueTextBox.Text = sFingerprint;
				// Tries sizes from 14 pt downward in 0.25 pt steps and keeps the first size at
				// which the text fits the box. At most 32 sizes are tried, the smallest being 6.25
				// pt, which is kept if nothing fits.
				for (float flSize = 14.0f; flSize > 6.0f; flSize -= 0.25f)
				{
					// update m_aHashValueTextBox.Font size and get preferred display size with new font
					m_aHashValueTextBox.Font = new Font("Lucida Console", flSize, FontStyle.Regular, GraphicsUnit.Point);
					// Passing the box's own size as the proposed size measures how the wrapped
					// multiline text would lay out within that width.
					Size aPreferredSize = m_aHashValueTextBox.GetPreferredSize(m_aHashValueTextBox.Size);

					// if text will fit in display size, break
					if (aPreferredSize.Height <= m_aHashValueTextBox.Height
					&& aPreferredSize.Width  <= m_aHashValueTextBox.Width)
					{
						break;
					}
				}

				m_aHashValueWarningLabel.Text = "Klicken Sie nur auf Weiter, wenn der angezeigte Hash-Wert korrekt ist! Brechen Sie andernfalls hier ab und wenden Sie sich an Ihre Bank.";

				aWiz.NextEnabled = true;

				// The signature key must exist and be active, and the encryption key must be
				// absent or active. For example, an active signature key with no encryption key
				// gives true, but an active encryption key with no signature key gives false.
				fKeysActive = (aKeyId != null && aKeyId.KeyState == FinSecureKeyState.Active
					&& (aKeyDc == null || aKeyDc.KeyState == FinSecureKeyState.Active));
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
				// Clearing these texts removes any fingerprint shown before the keys disappeared.
				m_aHashValueTextBox.Text = null;
				m_aHashValueWarningLabel.Text = null;

				aWiz.NextEnabled = false;
			}

			// Next runs the full path: OnPanelNext activates the keys, then the subclass chooses
			// the following state.
			if (fKeysActive)
			{
				// If the bank keys are already active just continue to the next form automatically.
				aWiz.Next();
			}
		}
	}
}
