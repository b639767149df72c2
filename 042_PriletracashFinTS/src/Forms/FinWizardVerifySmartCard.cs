/*
 * A wizard page that opens a smart card for setting up a new contact. The user either types the
 * PIN into a masked box or ticks the checkbox to enter it on the card reader; the card is then
 * selected and authenticated. OnPanelActivate releases any card kept from an earlier pass and
 * resets the wizard's contact state. OnPanelNext selects and verifies the card and, on success,
 * stores it in the wizard's SecMedia, from where the next activation releases it. _VerifySmartCard
 * maps each authentication result to an action: continue, initialise an unset PIN, ask for a
 * transport-PIN change, or switch between keyboard and reader entry. The Transport-PIN button
 * opens a card only to call ChangePassphraseSecure and releases it in a finally block. Pressing
 * Enter in the PIN box calls the wizard's Next.
 */
namespace Priletra.cash.FinTS.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Galvira.FinTS;

    public class FinWizardVerifySmartCard : FinWizardPanel
    {
        Label m_aPinLabel;
        Label m_aPinBodyTextLabel;
        TextBox m_aPinTextBox;
        Button m_aTransportPinButton;
        CheckBox m_aPinSecureEntryCheckBox;

        /// <summary>
        /// Controls are placed at fixed pixel bounds. The PIN box and the Transport-PIN button
        /// share one row, with the checkbox below them.
        /// </summary>
        public FinWizardVerifySmartCard() : base("Chipkarte verifizieren", "Die PIN Ihrer Chipkarte ist erforderlich.")
        {
            m_aPinLabel = new Label();
            m_aPinBodyTextLabel = new Label();
            m_aPinTextBox = new TextBox();
            m_aTransportPinButton = new Button();
            m_aPinSecureEntryCheckBox = new CheckBox();

            m_aPinLabel.Font = FinUI.SubHeadingTextFont;
            m_aPinLabel.ForeColor = FinUI.SubHeadingTextColor;
            m_aPinLabel.Bounds = new Rectangle(48 /*left*/, 80 /*top*/, 404 /*width*/, 24 /*height*/);
            m_aPinLabel.Text = "Chipkarten-PIN";

            m_aPinBodyTextLabel.Font = FinUI.FormFont;
            m_aPinBodyTextLabel.ForeColor = FinUI.BodyTextColor;
            m_aPinBodyTextLabel.Bounds = new Rectangle(48 /*left*/, 104 /*top*/, 404 /*width*/, 56 /*height*/);
            m_aPinBodyTextLabel.Text = "Geben Sie die PIN der Chipkarte ein. Falls für Ihre Chipkarte noch keine PIN vergeben " +
                            "wurde, dann geben Sie die gewünschte PIN ein. Ist Ihre Chipkarte noch mit einer " +
                            "Transport-PIN gesichert, klicken Sie auf [Transport-PIN].";

            m_aPinTextBox.Font = FinUI.FormFont;
            m_aPinTextBox.ForeColor = FinUI.ControlForeColor;
            m_aPinTextBox.MaxLength = 256;
            m_aPinTextBox.UseSystemPasswordChar = true;
            m_aPinTextBox.Bounds = new Rectangle(48 /*left*/, 160 /*top*/, 252 /*width*/, 20 /*height*/);
            // Lets Enter in the PIN box trigger the wizard's Next instead of requiring a click.
            m_aPinTextBox.KeyPress += new KeyPressEventHandler(PinTextBox_KeyPress);

            m_aTransportPinButton.Font = FinUI.FormFont;
            m_aTransportPinButton.ForeColor = FinUI.ControlForeColor;
            m_aTransportPinButton.FlatStyle = FlatStyle.System;
            m_aTransportPinButton.Bounds = new Rectangle(332 /*left*/, 159 /*top*/, 120 /*width*/, 22 /*height*/);
            m_aTransportPinButton.Text = "Transport-PIN";
            m_aTransportPinButton.Click += new EventHandler(TransportPinButton_Click);

            m_aPinSecureEntryCheckBox.Font = FinUI.FormFont;
            m_aPinSecureEntryCheckBox.ForeColor = FinUI.ControlForeColor;
            m_aPinSecureEntryCheckBox.FlatStyle = FlatStyle.System;
            m_aPinSecureEntryCheckBox.Text = "PIN am Chipkartenleser eingeben?";
            m_aPinSecureEntryCheckBox.Bounds = new Rectangle(48 /*left*/, 188 /*top*/, 404 /*width*/, 20 /*height*/);
            // This fires both on user clicks and when _VerifySmartCard sets Checked in code, so
            // the text box state always follows the checkbox.
            m_aPinSecureEntryCheckBox.CheckedChanged += new EventHandler(PinSecureEntryCheckBox_CheckedChanged);

            m_aPinLabel.Parent = this;
            m_aPinBodyTextLabel.Parent = this;
            m_aPinTextBox.Parent = this;
            m_aTransportPinButton.Parent = this;
            m_aPinSecureEntryCheckBox.Parent = this;

        }

        /// <summary>
        /// On every activation, any card opened before is released and Contact, ContactIndex and
        /// ContactChanged are reset, so later pages start from the card verified now. Next stays
        /// enabled because pressing it is what runs verification.
        /// </summary>
        internal override void OnPanelActivate(FinWizardForm aWiz)
        {
            FinWizardNewContactForm w = (FinWizardNewContactForm)aWiz;
            if (w.SecMedia != null)
            {
                w.SecMedia.Release();
                w.SecMedia = null;
            }
            w.Contact = null;
            w.ContactIndex = 0;
            w.ContactChanged = false;
            w.NextEnabled = true;
            _EnablePinTextBox();
            _SetPinEntryFocus();
        }

        /// <summary>
        /// Returning false keeps the wizard on this page. Every false path has either shown a
        /// message or returned from a user's cancel.
        /// </summary>
        internal override bool OnPanelNext(FinWizardForm aWiz)
        {
            // Stays null when reader entry is selected. The null later counts toward enabling
            // secure PIN entry.
            string sPin = null;

            if (m_aPinTextBox.Enabled)
            {
                sPin = m_aPinTextBox.Text;
                // The box is emptied as soon as its text is read, on success and failure paths
                // alike, so a retry needs the PIN typed again.
                m_aPinTextBox.Text = null;

                // An empty PIN continues only after the user explicitly confirms it. Cancel is the
                // default button, so pressing Enter on the dialog returns to input.
                if (sPin == "" &&
                    MessageBox.Show("Sie haben keine PIN eingegeben! Klicken Sie auf [OK] um mit einer leeren PIN fortzufahren, " +
                                    "klicken Sie auf [Abbrechen] um eine PIN einzugeben.", aWiz.Text,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    _SetPinEntryFocus();
                    return false;
                }
            }

            IFinSecurityMedia aCard = null;
            try
            {
                // Chipkarte auswählen

                aCard = _SelectSmartCard();

                // _SelectSmartCard has already warned the user, so this path only restores focus.
                if (aCard == null)
                {_SetPinEntryFocus(); return false;}

                if (!_VerifySmartCard(aCard, ref sPin))
                {
                    // A card that failed verification is released here and not handed to the
                    // wizard.
                    aCard.Release(); aCard = null;
                    _SetPinEntryFocus();
                    return false;
                }
            }
            catch
            {
                // Any exception from selecting or verifying the card ends here, and a card that
                // had been opened is released.
                MessageBox.Show("Beim Zugriff auf die Chipkarte ist ein Fehler aufgetreten. Bitte prüfen Sie den korrekten Sitz der Chipkarte. " +
                                "Lassen Sie die Chipkarte bis zum Abschluss der Einrichtung im Chipkartenleser. " +
                                "Möglicherweise wird die Chipkartenvariante von diesem Programm nicht unterstützt.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (aCard != null)
                {
                    aCard.Release();
                    _SetPinEntryFocus();
                }
                return false;
            }

            FinWizardNewContactForm NewContactForm = (FinWizardNewContactForm)aWiz;
            // Secure PIN entry is enabled for the later steps when the PIN came from the reader
            // (null) or when FinUtil.IsDigits accepts the typed PIN.
            NewContactForm.EnableSecurePinEntry = sPin == null || FinUtil.IsDigits(sPin);

            // The wizard now holds the open card. OnPanelActivate releases it if this page is
            // shown again.
            aWiz.SecMedia = aCard;
            return true;    // Fortfahren
        }

        private void PinTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return sent by Enter. Setting Handled stops the text
            // box from processing the key further.
            if (e.KeyChar != (char)13)
                return;

            WizardForm.Next();
            e.Handled = true;
        }

        /// <summary>
        /// Opens a card only for the transport-PIN change and releases it in finally whatever the
        /// outcome, so the card is not left open when OnPanelNext selects it again.
        /// </summary>
        private void TransportPinButton_Click(object sender, EventArgs e)
        {
            IFinSecurityMedia aCard = null;
            try
            {
                // Chipkarte auswählen
                aCard = _SelectSmartCard();

                if (aCard == null)
                    return;

                // Nur SECCOS Chipkarten erlauben
                if (!(aCard is FinSecurityMediaZKA))
                    MessageBox.Show(
                        "Die eingelegte Chipkarte ist keine SECCOS Chipkarte. " +
                        "Eine Änderung der Transport-PIN ist nur bei SECCOS Chipkarten möglich.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    FinAuthenticateResult iRslt = aCard.ChangePassphraseSecure();

                    if (iRslt == FinAuthenticateResult.SUCCESS)
                        MessageBox.Show("Die Transport-PIN wurde erfolgreich geändert!", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(FinUtil.GetAuthenticateResultMessage(iRslt, FinSecurityMediaType.ZKA), WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                MessageBox.Show("Beim Zugriff auf die Chipkarte ist ein Fehler aufgetreten. Bitte prüfen Sie den korrekten Sitz der Chipkarte. " +
                                "Lassen Sie die Chipkarte bis zum Abschluss der Einrichtung im Chipkartenleser. " +
                                "Möglicherweise wird die Chipkartenvariante von diesem Programm nicht unterstützt.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (aCard != null)
                    aCard.Release();
            }
        }

        /// <summary>
        /// Re-evaluates whether the text box is usable and moves focus to match the new entry mode.
        /// </summary>
        private void PinSecureEntryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _EnablePinTextBox();
            _SetPinEntryFocus();
        }

        /// <summary>
        /// Uses the card application and reader name stored on the new-contact wizard. When the
        /// factory returns null, a generic warning is shown and null is passed back to the caller.
        /// </summary>
        private IFinSecurityMedia _SelectSmartCard()
        {
            string sErrorMessage = null;

            FinWizardNewContactForm NewContactForm = (FinWizardNewContactForm)WizardForm;

            IFinSecurityMedia aCard = FinSecurityMediaSmartCardFactory.SelectSmartCard(NewContactForm.CardApp,
                                                                                       NewContactForm.CardReaderName,
                                                                                       out sErrorMessage);

            if (aCard != null) return aCard;

            MessageBox.Show("Es wurde keine unterstützte HBCI Chipkarte gefunden. Bitte stellen Sie sicher, " +
                            "dass die einzurichtende Chipkarte eingelegt ist und der Chipkartentyp unterstützt wird.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return aCard;
        }

        /// <summary>
        /// Returns true only when authentication, or initialising an unset PIN, ends in SUCCESS.
        /// Otherwise it shows a message or returns after the user cancels.
        /// </summary>
        private bool _VerifySmartCard(IFinSecurityMedia aCard, ref string sPin)
        {
            FinAuthenticateResult iRslt;
            // Reader-side entry. Two results switch back to keyboard entry: a reader without a PIN
            // pad, and BLOCKED_PIN, which this code treats as no PIN set yet, where the new PIN
            // has to be typed into the box.
            if (m_aPinSecureEntryCheckBox.Checked)
            {
                iRslt = aCard.AuthenticateSecure();
                if (iRslt == FinAuthenticateResult.NO_SECURE_PIN_PAD)
                {
                    // Unticking fires CheckedChanged, which re-enables the text box for the next
                    // attempt.
                    m_aPinSecureEntryCheckBox.Checked = false;
                    MessageBox.Show(
                            "Eine PIN-Eingabe am Chipkartenleser ist leider nicht möglich. " +
                            "Bitte geben Sie die PIN in das Eingabefeld ein und klicken Sie dann auf [Weiter].", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (iRslt == FinAuthenticateResult.BLOCKED_PIN)
                {
                    m_aPinSecureEntryCheckBox.Checked = false;
                    MessageBox.Show(
                            "Für Ihre Chipkarte wurde noch keine PIN vergeben. " +
                            "Bitte geben Sie die gewünschte PIN in das Eingabefeld ein und klicken Sie dann auf [Weiter].", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
                iRslt = aCard.Authenticate(null, sPin);

            if (iRslt == FinAuthenticateResult.SUCCESS)
                return true;

            // Wenn keine PIN für die Chipkarte gesetzt ist, dann initialisiere jetzt den Security Download
            if (iRslt == FinAuthenticateResult.BLOCKED_PIN)
            {
                if (MessageBox.Show(
                        "Für Ihre Chipkarte wurde noch keine PIN vergeben. " +
                        "Klicken Sie auf [OK] um die Chipkarte jetzt mit der PIN \"" + sPin +
                        "\" zu initialisieren.", WizardForm.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return false;

                iRslt = aCard.InitPassphrase(null, sPin);
            }

            else if (iRslt == FinAuthenticateResult.PIN_CHANGE_REQUIRED)
            {
                MessageBox.Show(
                        "Die PIN muss vor der ersten Verwendung geändert werden. " +
                        "Klicken Sie auf [Transport-PIN] um die PIN zu ändern.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            else if (iRslt == FinAuthenticateResult.SECCOS_SECURE_PIN_ONLY)
            {
                MessageBox.Show(
                        "Bei Secoder 2 Chipkartenlesern muss die PIN am Chipkartenleser eingegeben werden.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_aPinSecureEntryCheckBox.Checked = true;
                return false;
            }

            if (iRslt == FinAuthenticateResult.SUCCESS)
                return true;

            // Covers every remaining result, including a failed InitPassphrase, using FinUtil's
            // message text for ZKA media.
            MessageBox.Show(FinUtil.GetAuthenticateResultMessage(iRslt, FinSecurityMediaType.ZKA), WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// The box is enabled exactly when reader entry is off, and disabling it also wipes any
        /// typed text.
        /// </summary>
        private bool _EnablePinTextBox()
        {
            bool bEnable = !m_aPinSecureEntryCheckBox.Checked;
            m_aPinTextBox.Enabled = bEnable;
            if (!bEnable) m_aPinTextBox.Text = null;
            return bEnable;
        }

        /// <summary>
        /// In keyboard mode the box is cleared and focused. In reader mode focus goes to the
        /// wizard's next button and then to the checkbox.
        /// </summary>
        private void _SetPinEntryFocus()
        {
            if (m_aPinTextBox.Enabled)
            {
                m_aPinTextBox.Text = null;
                m_aPinTextBox.Select();
            }
            else
            {
                WizardForm.SelectNextButton();
                m_aPinSecureEntryCheckBox.Select();
            }
        }
    }
}
