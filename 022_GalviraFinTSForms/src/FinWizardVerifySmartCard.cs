/*
 * Wizard panel that asks for a smart card PIN, finds a card and authenticates it before the
 * new-contact wizard moves on. Activation releases any security media the wizard still holds and
 * resets its contact fields. Next, or Enter in the PIN box, selects a card and verifies it with
 * either the typed PIN or entry at the reader; on success the card goes to the wizard's SecMedia.
 * The secure-entry checkbox decides whether the text box is enabled. The Transport-PIN button
 * opens and releases its own card handle to change the PIN at the reader.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	public class FinWizardVerifySmartCard : FinWizardPanel
	{
		public FinWizardVerifySmartCard() : base("Chipkarte verifizieren", "Die PIN Ihrer Chipkarte ist erforderlich.")
		{
			// create controls
			m_aPinLabel = new Label();
			m_aPinBodyTextLabel = new Label();
			m_aPinTextBox = new TextBox();
			m_aTransportPinButton = new Button();
			m_aPinSecureEntryCheckBox = new CheckBox();

			m_aPinLabel.Font = FinUI.SubHeadingTextFont;
			m_aPinLabel.ForeColor = FinUI.SubHeadingTextColor;
			// Controls sit at fixed pixel bounds; the PIN box and the Transport-PIN button share
			// one row near y=160.
			m_aPinLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aPinLabel.Text = "Chipkarten-PIN";
			m_aPinBodyTextLabel.Font = FinUI.FormFont;
			m_aPinBodyTextLabel.ForeColor = FinUI.BodyTextColor;
			m_aPinBodyTextLabel.Bounds = new Rectangle(48, 104, 404, 56);
			m_aPinBodyTextLabel.Text = "Geben Sie die PIN der Chipkarte ein. Falls für Ihre Chipkarte noch keine PIN vergeben wurde, dann geben Sie die gewünschte PIN ein. Ist Ihre Chipkarte noch mit einer Transport-PIN gesichert, klicken Sie auf [Transport-PIN].";
			m_aPinTextBox.Font = FinUI.FormFont;
			m_aPinTextBox.ForeColor = FinUI.ControlForeColor;
			m_aPinTextBox.MaxLength = 256;
			m_aPinTextBox.UseSystemPasswordChar = true;
			m_aPinTextBox.Bounds = new Rectangle(48, 160, 252, 20);
			// Enter in the PIN box acts as the wizard's Next button.
			m_aPinTextBox.KeyPress += new KeyPressEventHandler(this.PinTextBox_KeyPress);
			m_aTransportPinButton.Font = FinUI.FormFont;
			m_aTransportPinButton.ForeColor = FinUI.ControlForeColor;
			m_aTransportPinButton.FlatStyle = FlatStyle.System;
			m_aTransportPinButton.Bounds = new Rectangle(332, 159, 120, 22);
			m_aTransportPinButton.Text = "Transport-PIN";
			m_aTransportPinButton.Click += new EventHandler(this.TransportPinButton_Click);
			m_aPinSecureEntryCheckBox.Font = FinUI.FormFont;
			m_aPinSecureEntryCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aPinSecureEntryCheckBox.FlatStyle = FlatStyle.System;
			m_aPinSecureEntryCheckBox.Text = "PIN am Chipkartenleser eingeben?";
			m_aPinSecureEntryCheckBox.Bounds = new Rectangle(48, 188, 404, 20);
			// Toggling secure entry enables or disables the PIN box and moves focus to match.
			m_aPinSecureEntryCheckBox.CheckedChanged += new EventHandler(this.PinSecureEntryCheckBox_CheckedChanged);

			// add controls to dialog
			m_aPinLabel.Parent = this;
			m_aPinBodyTextLabel.Parent = this;
			m_aPinTextBox.Parent = this;
			m_aTransportPinButton.Parent = this;
			m_aPinSecureEntryCheckBox.Parent = this;
		}

		/// <summary>
		/// Runs each time the panel is shown; releasing SecMedia first means a card handle from an
		/// earlier pass is not kept when the user returns to this step.
		/// </summary>
		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			FinWizardNewContactForm wizNewContact = (FinWizardNewContactForm)aWiz;

			if (wizNewContact.SecMedia != null)
			{
				wizNewContact.SecMedia.Release();
				wizNewContact.SecMedia = null;
			}

			// Resets contact state so later steps start fresh for whichever card is verified here.
			wizNewContact.Contact = null;
			wizNewContact.ContactIndex = 0;
			wizNewContact.ContactChanged = false;

			wizNewContact.NextEnabled = true;

			// Order matters: _EnablePinTextBox sets Enabled, which _SetPinEntryFocus then reads to
			// choose the focus target.
			_EnablePinTextBox();
			_SetPinEntryFocus();
		}

		/// <summary>
		/// Returns true only after a card is found and authenticated; each false return keeps the
		/// wizard on this panel.
		/// </summary>
		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// sPin stays null when secure entry is on, and that null later makes
			// EnableSecurePinEntry true.
			string sPin = null;
			if (m_aPinTextBox.Enabled)
			{
				sPin = m_aPinTextBox.Text;
				// The box is cleared at once, so the PIN does not stay in the control whatever the
				// outcome.
				m_aPinTextBox.Text = null;

				// An empty PIN is accepted only if the user confirms; the dialog's default button
				// is Cancel.
				if (sPin == "")
				{
					// no PIN entered
					if (MessageBox.Show("Sie haben keine PIN eingegeben! Klicken Sie auf [OK] um mit einer leeren PIN fortzufahren, klicken Sie auf [Abbrechen] um eine PIN einzugeben.", aWiz.Text,
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					{
						// cancel operation
						_SetPinEntryFocus();
						return false;
					}
				}
			}

			// Declared outside the try so every failure path can release the card before
			// returning.
			IFinSecurityMedia aCard = null;
			try
			{
				/////////////////////////////////
				// select smart card
				aCard = _SelectSmartCard();
				if (aCard == null)
				{
					// operation cancelled by user
					_SetPinEntryFocus();
					return false;
				}

				/////////////////////////////////
				// verify smart card
				if (!_VerifySmartCard(aCard, ref sPin))
				{
					// The card is released here because it is not handed to the wizard on failure.
					aCard.Release();
					aCard = null;

					_SetPinEntryFocus();
					return false;
				}
			}
			catch
			{
				// Any exception from selecting or verifying the card lands here.
				MessageBox.Show("Beim Zugriff auf die Chipkarte ist ein Fehler aufgetreten. Bitte prüfen Sie den korrekten Sitz der Chipkarte. Lassen Sie die Chipkarte bis zum Abschluss der Einrichtung im Chipkartenleser. Möglicherweise wird die Chipkartenvariante von diesem Programm nicht unterstützt.", aWiz.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Error);

				// If the failure came from _SelectSmartCard, aCard is still null, so nothing is
				// released and focus is not reset.
				if (aCard != null)
				{
					aCard.Release();
					aCard = null;

					_SetPinEntryFocus();
				}
				return false;
			}

			FinWizardNewContactForm wizNewContact = (FinWizardNewContactForm)aWiz;
			// Secure entry is enabled later when the PIN was entered at the reader (null) or when
			// FinUtil.IsDigits accepts the typed PIN.
			wizNewContact.EnableSecurePinEntry = (sPin == null || FinUtil.IsDigits(sPin));
			// The wizard now holds the card, which is why it is not released on this path.
			aWiz.SecMedia = aCard;
			return true;
		}

		private void PinTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				WizardForm.Next();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Uses its own card handle, separate from the one OnPanelNext keeps; the finally block
		/// releases it on every exit, including the early returns.
		/// </summary>
		private void TransportPinButton_Click(object sender, EventArgs e)
		{
			IFinSecurityMedia aCard = null;
			try
			{
				// select smart card
				aCard = _SelectSmartCard();
				if (aCard == null)
				{
					// operation cancelled by user
					return;
				}

				// Only FinSecurityMediaZKA cards may change the transport PIN here; other card
				// types are rejected before any PIN operation.
				if (!(aCard is FinSecurityMediaZKA))
				{
					// this is not a SECCOS card
					MessageBox.Show("Die eingelegte Chipkarte ist keine SECCOS Chipkarte. Eine Änderung der Transport-PIN ist nur bei SECCOS Chipkarten möglich.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// change smart card pin
				FinAuthenticateResult nResult = aCard.ChangePassphraseSecure();
				// Any result other than Success is turned into a message by
				// GetAuthenticateResultMessage.
				if (nResult == FinAuthenticateResult.Success)
				{
					// transport PIN changed
					MessageBox.Show("Die Transport-PIN wurde erfolgreich geändert!", WizardForm.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// transport PIN not changed
					MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, FinSecurityMediaType.SmartCard), WizardForm.Text,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return;
			}
			catch (Exception)
			{
				MessageBox.Show("Beim Zugriff auf die Chipkarte ist ein Fehler aufgetreten. Bitte prüfen Sie den korrekten Sitz der Chipkarte. Lassen Sie die Chipkarte bis zum Abschluss der Einrichtung im Chipkartenleser. Möglicherweise wird die Chipkartenvariante von diesem Programm nicht unterstützt.", WizardForm.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				if (aCard != null)
				{
					aCard.Release();
					aCard = null;
				}
			}
		}

		private void PinSecureEntryCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_EnablePinTextBox();
			_SetPinEntryFocus();
		}

		/// <summary>
		/// Returns null after warning the user when no card is found, so callers treat null as a
		/// cancel without showing a second message.
		/// </summary>
		private IFinSecurityMedia _SelectSmartCard()
		{
			string sCardError;
			FinWizardNewContactForm wizNewContact = (FinWizardNewContactForm)WizardForm;
			IFinSecurityMedia aCard = FinSecurityMediaSmartCardFactory.SelectSmartCard(wizNewContact.CardApp, wizNewContact.CardReaderName, out sCardError);
			if (aCard == null)
			{
				MessageBox.Show("Es wurde keine unterstützte HBCI Chipkarte gefunden. Bitte stellen Sie sicher, dass die einzurichtende Chipkarte eingelegt ist und der Chipkartentyp unterstützt wird.", WizardForm.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

            return aCard;
		}

		/// <summary>
		/// Authenticates at the reader's keypad when the checkbox is on, otherwise with sPin;
		/// returns true only on Success, which may come after initialising a card that has no PIN
		/// yet.
		/// </summary>
		private bool _VerifySmartCard(IFinSecurityMedia aCard, ref string sPin)
		{
			// This starting value is overwritten in both branches below.
			FinAuthenticateResult nResult = FinAuthenticateResult.SecureEntryUnavailable;
			if (m_aPinSecureEntryCheckBox.Checked)
			{
				nResult = aCard.AuthenticateSecure();
				switch (nResult)
				{
					case FinAuthenticateResult.SecureEntryUnavailable:
						// Unchecking the box re-enables the text box through CheckedChanged, so
						// the user can type the PIN on the next try.
						m_aPinSecureEntryCheckBox.Checked = false;
						MessageBox.Show("Eine PIN-Eingabe am Chipkartenleser ist leider nicht möglich. Bitte geben Sie die PIN in das Eingabefeld ein und klicken Sie dann auf [Weiter].", WizardForm.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;

					case FinAuthenticateResult.PassphraseNotSet:
						// A card without a PIN is initialised from a typed PIN, so the user is
						// switched to typed entry.
						m_aPinSecureEntryCheckBox.Checked = false;
						MessageBox.Show("Für Ihre Chipkarte wurde noch keine PIN vergeben. Bitte geben Sie die gewünschte PIN in das Eingabefeld ein und klicken Sie dann auf [Weiter].", WizardForm.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
				}
			}
			else
			{
				nResult = aCard.Authenticate(null, sPin);
			}

			// From here both branches share handling; for example a wrong PIN skips the special
			// cases below and reaches the generic error at the end.
			if (nResult == FinAuthenticateResult.Success)
			{
				// smart card verified
				return true;
			}

			if (nResult == FinAuthenticateResult.PassphraseNotSet)
			{
				// The prompt shows the PIN that will become the card's PIN; the result of
				// InitPassphrase is checked by the test further down.
				if (MessageBox.Show("Für Ihre Chipkarte wurde noch keine PIN vergeben. Klicken Sie auf [OK] um die Chipkarte jetzt mit der PIN \"" + sPin + "\" zu initialisieren.", WizardForm.Text,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
				{
					// cancel operation
					return false;
				}

				// initialize smart card pin
				nResult = aCard.InitPassphrase(null, sPin);
			}
			else if (nResult == FinAuthenticateResult.PasswordChangeRequired)
			{
				// The transport PIN must be changed first, which the Transport-PIN button handles.
				MessageBox.Show("Die PIN muss vor der ersten Verwendung geändert werden. Klicken Sie auf [Transport-PIN] um die PIN zu ändern.", WizardForm.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (nResult == FinAuthenticateResult.UsePinEntry)
			{
				MessageBox.Show("Bei Secoder 2 Chipkartenlesern muss die PIN am Chipkartenleser eingegeben werden.", WizardForm.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The reader requires keypad entry; checking the box disables the text box for the
				// retry.
				m_aPinSecureEntryCheckBox.Checked = true;
				return false;
			}

			// Catches both a failed InitPassphrase and any other non-success result from
			// authentication.
			if (nResult != FinAuthenticateResult.Success)
			{
				// smart card access denied
				MessageBox.Show(FinUtil.GetAuthenticateResultMessage(nResult, FinSecurityMediaType.SmartCard), WizardForm.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// smart card verified
			return true;
		}

		/// <summary>
		/// The text box is usable only when secure entry is off; disabling it also drops any typed
		/// text.
		/// </summary>
		private bool _EnablePinTextBox()
		{
			bool bEnable = !m_aPinSecureEntryCheckBox.Checked;
			m_aPinTextBox.Enabled = bEnable;
			if (!bEnable)
			{
				m_aPinTextBox.Text = null;
			}
			return bEnable;
		}

		/// <summary>
		/// Clears and focuses the PIN box; when the reader takes the PIN, it calls
		/// WizardForm.SelectNextButton and then focuses the checkbox.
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

		// Control members
		private Label m_aPinLabel;
		private Label m_aPinBodyTextLabel;
		private TextBox m_aPinTextBox;
		private Button m_aTransportPinButton;
		private CheckBox m_aPinSecureEntryCheckBox;
	}
}
