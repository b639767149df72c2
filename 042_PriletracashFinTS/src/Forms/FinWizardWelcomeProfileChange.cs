/*
 * The opening page of a security-profile change asks for the passphrase of the current security
 * medium and checks it against the wizard's OldContact before the wizard may continue. On success
 * the passphrase is stored in the wizard's Passphrase for the following steps. On failure the
 * library's message for the old medium's type is shown and the text is selected for retyping.
 * Pressing Enter in the box calls the wizard's Next.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;
namespace Priletra.cash.FinTS.Forms
{
    internal class FinWizardWelcomeProfileChange : FinWizardPanel
    {
        private Label m_aPasswordLabel;
        private Label m_aPasswordBodyText;
        private TextBox m_aPasswordTextBox;

        public FinWizardWelcomeProfileChange()
            : base("Wechsel des Sicherheitsprofils", "Mit dem Wechsel des Sicherheitsprofils werden eine neue Schlüsseldatei erstellt und neue Kundenschlüssel übermittelt. " +
                "Ihre bisherigen Kundenschlüssel werden gesperrt.")
        {
            m_aPasswordLabel = new Label();
            m_aPasswordBodyText = new Label();
            m_aPasswordTextBox = new TextBox();
            this.m_aPasswordLabel.Font = FinUI.SubHeadingTextFont;
            this.m_aPasswordLabel.ForeColor = FinUI.SubHeadingTextColor;
            this.m_aPasswordLabel.Bounds = new Rectangle(48 /*left*/, 80 /*top*/, 404 /*width*/, 24 /*height*/);
            this.m_aPasswordLabel.Text = "Passwort";
            this.m_aPasswordBodyText.Font = FinUI.FormFont;
            this.m_aPasswordBodyText.ForeColor = FinUI.BodyTextColor;
            this.m_aPasswordBodyText.Bounds = new Rectangle(48 /*left*/, 104 /*top*/, 404 /*width*/, 48 /*height*/);
            this.m_aPasswordBodyText.Text = "Geben Sie das Passwort für Ihr bisheriges Sicherheitsmedium " + " ein. Dieses Passwort wird auch für die neue Schlüsseldatei verwendet werden.";
            this.m_aPasswordTextBox.Font = FinUI.FormFont;
            this.m_aPasswordTextBox.ForeColor = FinUI.ControlForeColor;
            this.m_aPasswordTextBox.MaxLength = 256;
            // Masks input with a fixed glyph instead of the system password character.
            this.m_aPasswordTextBox.PasswordChar = '●';
            this.m_aPasswordTextBox.Bounds = new Rectangle(48 /*left*/, 160 /*top*/, 404 /*width*/, 21 /*height*/);
            this.m_aPasswordTextBox.KeyPress += new KeyPressEventHandler(this.PasswordTextBox_KeyPress);
            this.m_aPasswordLabel.Parent = this;
            this.m_aPasswordBodyText.Parent = this;
            this.m_aPasswordTextBox.Parent = this;
        }

        internal override void OnPanelActivate(FinWizardForm aWiz)
        {
            this.m_aPasswordTextBox.Select();
        }

        /// <summary>
        /// Returning false keeps the wizard on this page until OldContact.Authenticate reports
        /// SUCCESS.
        /// </summary>
        internal override bool OnPanelNext(FinWizardForm aWiz)
        {
            FinWizardProfileChangeForm ProfileChangefrom = (FinWizardProfileChangeForm)aWiz;

            string sPassphrase = this.m_aPasswordTextBox.Text;

            FinAuthenticateResult iRslt = ProfileChangefrom.OldContact.Authenticate(sPassphrase);
            if (iRslt != FinAuthenticateResult.SUCCESS)
            {
                MessageBox.Show(FinUtil.GetAuthenticateResultMessage(iRslt, ProfileChangefrom.OldContact.SecurityMediaType), aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Selecting all the text lets the next keystrokes replace the rejected passphrase.
                this.m_aPasswordTextBox.SelectAll();
                this.m_aPasswordTextBox.Select();
                return false;
            }
            // Stored only after a successful check, so later pages never receive a passphrase that
            // was rejected.
            ProfileChangefrom.Passphrase = sPassphrase;
            return true;
        }

        private void PasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter. Setting Handled stops the text box from processing the key
            // further.
            if (e.KeyChar != (char)13)
                return;

            this.WizardForm.Next();
            e.Handled = true;
        }
    }

}
