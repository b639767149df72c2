/*
 * First panel of the profile-change wizard: it checks the password of the current security medium.
 * When that succeeds, it stores the password as the passphrase the wizard uses for the new key
 * file. Next stays blocked until OldContact.Authenticate returns Success, and Enter in the
 * password box triggers Next.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	internal class FinWizardWelcomeProfileChange : FinWizardPanel
	{
		public FinWizardWelcomeProfileChange() : base("Wechsel des Sicherheitsprofils", "Mit dem Wechsel des Sicherheitsprofils werden eine neue Schlüsseldatei erstellt und neue Kundenschlüssel übermittelt. Ihre bisherigen Kundenschlüssel werden gesperrt.")
		{
			// create controls
			m_aPasswordLabel = new Label();
			m_aPasswordBodyText = new Label();
			m_aPasswordTextBox = new TextBox();

			m_aPasswordLabel.Font = FinUI.SubHeadingTextFont;
			m_aPasswordLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aPasswordLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aPasswordLabel.Text = "Passwort";
			m_aPasswordBodyText.Font = FinUI.FormFont;
			m_aPasswordBodyText.ForeColor = FinUI.BodyTextColor;
			m_aPasswordBodyText.Bounds = new Rectangle(48, 104, 404, 48);
			m_aPasswordBodyText.Text = "Geben Sie das Passwort für Ihr bisheriges Sicherheitsmedium  ein. Dieses Passwort wird auch für die neue Schlüsseldatei verwendet werden.";
			m_aPasswordTextBox.Font = FinUI.FormFont;
			m_aPasswordTextBox.ForeColor = FinUI.ControlForeColor;
			m_aPasswordTextBox.MaxLength = 256;
			// Masks input with a fixed bullet character rather than the system password character.
			m_aPasswordTextBox.PasswordChar = '●';
			m_aPasswordTextBox.Bounds = new Rectangle(48, 160, 404, 21);
			m_aPasswordTextBox.KeyPress += new KeyPressEventHandler(this.PasswordTextBox_KeyPress);

			// add controls to dialog
			m_aPasswordLabel.Parent = this;
			m_aPasswordBodyText.Parent = this;
			m_aPasswordTextBox.Parent = this;
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// Only sets focus; text typed earlier stays in the box when the user returns to this
			// panel.
			m_aPasswordTextBox.Select();
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardProfileChangeForm wizChangeProfile = (FinWizardProfileChangeForm)aWiz;

			// authenticate user
			string sPassphrase = m_aPasswordTextBox.Text;
			// The same string authenticates the old medium and is saved for the new one, so both
			// share a passphrase.
			FinAuthenticateResult nResult = wizChangeProfile.OldContact.Authenticate(sPassphrase);
			if (nResult != FinAuthenticateResult.Success)
			{
				// authentication failed
				MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, wizChangeProfile.OldContact.SecurityMediaType),
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Selecting the text lets the user overwrite the wrong password directly.
				m_aPasswordTextBox.SelectAll();
				m_aPasswordTextBox.Select();
				return false;
			}

            // set new passphrase
            wizChangeProfile.Passphrase = sPassphrase;

            // Reached only after successful authentication, so the stored passphrase is one the
            // old medium accepted.
            return true;
		}

		private void PasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the password box acts as the wizard's Next button.
			if (e.KeyChar == '\r')
			{
				WizardForm.Next();
				e.Handled = true;
			}
		}

		// Control members
		private Label m_aPasswordLabel;
		private Label m_aPasswordBodyText;
		private TextBox m_aPasswordTextBox;
	}
}
