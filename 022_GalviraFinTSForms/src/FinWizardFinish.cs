/*
 * Final wizard page that asks for a display name for the new bank contact and saves it on the
 * contact once the name passes validation. OnPanelEnter proposes a name, and OnPanelActivate
 * focuses and selects it. Typing keeps Next enabled only while the box is non-empty, and Enter
 * triggers the wizard's Next. OnPanelNext trims the text and rejects empty, too long,
 * forbidden-character or duplicate names, each with a message. Only when all checks pass does it
 * write ContactName and let the wizard finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Galvira.FinTS.Forms
{
	/////////////////////////////////////////////////////////////////////
	// FinWizardFinish
	/////////////////////////////////////////////////////////////////////

	public class FinWizardFinish : FinWizardPanel
	{
		public				FinWizardFinish()
			:base("Bankzugang speichern", 
			"Der Bankzugang und das Sicherheitsmedium sind vollständig eingerichtet. " +
			"Der Bankzugang kann jetzt gespeichert werden.")
		{
			m_aContactNameLabel = new Label();
			m_aContactNameSubLabel = new Label();
			m_aContactNameTextBox = new TextBox();

			m_aGoodByeLabel = new Label();

			m_aContactNameLabel.Font = FinUI.SubHeadingTextFont;
			m_aContactNameLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aContactNameLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aContactNameLabel.Text = "Bezeichnung des Bankzugangs";

			m_aContactNameSubLabel.Font = FinUI.FormFont;
			m_aContactNameSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aContactNameSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
			m_aContactNameSubLabel.Text = "Geben Sie eine beliebige Bezeichnung an, unter der der Bankzugang gespeichert werden soll.";

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.MaxLength = 256;
			m_aContactNameTextBox.Bounds = new Rectangle(48, 136, 404, 20);
			m_aContactNameTextBox.TextChanged += new EventHandler(ContactNameTextBox_TextChanged);
			m_aContactNameTextBox.KeyPress += new KeyPressEventHandler(ContactNameTextBox_KeyPress);
			m_aContactNameTextBox.LostFocus += new EventHandler(ContactNameTextBox_LostFocus);
			
			m_aGoodByeLabel.Font = FinUI.FormBoldFont;
			m_aGoodByeLabel.ForeColor = FinUI.BodyTextColor;
			m_aGoodByeLabel.Bounds = new Rectangle(48, 264, 404, 32);
			m_aGoodByeLabel.Text = "Klicken Sie auf Fertig um den Bankzugang zu speichern und diesen Assistenten zu beenden.";
			
			m_aContactNameLabel.Parent = this;
			m_aContactNameSubLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;

			m_aGoodByeLabel.Parent = this;

			// Marks this panel as the wizard's last page.
			PanelFinish = true;
		}

		internal override void OnPanelEnter(FinWizardForm aWiz)
		{
			// set contact name
			string sContactName = aWiz.Contact["BankName"];
			// Fallback order: the contact's "BankName" value, then the bank info's name, then the
			// key file name for PinTanKeyFile media, and finally "Neuer Bankzugang". The result
			// goes through SuggestNewContactName before it is shown.
			if (sContactName == null && aWiz.BankInfo != null) {
				sContactName = aWiz.BankInfo.BankName;
			}
			if (sContactName == null && aWiz.Contact.SecurityMediaType == FinSecurityMediaType.PinTanKeyFile) {
				sContactName = Path.GetFileName(aWiz.Contact.SecurityMediaID);
			}
			if (sContactName == null) {
				sContactName = "Neuer Bankzugang";
			}

			m_aContactNameTextBox.Text = aWiz.Admin.SuggestNewContactName(sContactName);
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// set focus to ContactName edit box and select all text
			m_aContactNameTextBox.SelectAll();
			// SelectAll marks the text, and Select gives the box focus, so typing replaces the
			// suggested name.
			m_aContactNameTextBox.Select();

			// update button
			_UpdateNextButton();
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// validate Contact Name
			string sContactName = m_aContactNameTextBox.Text.Trim();

			if (sContactName == "") {
				MessageBox.Show("Bitte geben Sie eine Bezeichnung für diesen Bankzugang ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aContactNameTextBox.Select();
				return false;
			}

			// MaxLength limits only typing, not text set from code, so the length is checked again
			// here.
			if (sContactName.Length > 256) {
				MessageBox.Show("Bitte wählen Sie eine Bezeichnung mit maximal 256 Zeichen Länge.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aContactNameTextBox.Select();
				return false;
			}

			if (sContactName.IndexOfAny(g_vchInvalidChars) >= 0) {
				MessageBox.Show("Die eingegebene Bezeichnung enthält nicht erlaubte Sonderzeichen. " +
					"Bitte geben Sie eine Bezeichnung möglichst ohne Sonderzeichen ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}

			// Any existing contact with the same trimmed name blocks saving; ContactName is
			// assigned only after every check has passed.
			if (aWiz.Admin.FindContactName(sContactName) != null) {
				MessageBox.Show("Ein Bankzugang mit der eingegebenen Bezeichnung existiert bereits. " +
					"Bitte wählen Sie eine andere Bezeichnung für diesen Bankzugang.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}

			aWiz.Contact.ContactName = sContactName;
			return true;
		}

	#region Event Handlers

		private void ContactNameTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateNextButton();
		}

		private void ContactNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter advances the wizard. Setting Handled stops the key from reaching the
			// single-line box, which would otherwise beep.
			if (e.KeyChar == '\r') {
				WizardForm.Next();
				e.Handled = true;
			}
		}

		private void ContactNameTextBox_LostFocus(object sender, EventArgs e)
		{
			// trim
			m_aContactNameTextBox.Text = m_aContactNameTextBox.Text.Trim();
		}

	#endregion


		private void _UpdateNextButton()
		{
			// Counts raw characters, so whitespace alone enables Next. For example, "  " has
			// TextLength 2, but OnPanelNext trims it to "" and shows the empty-name message.
			WizardForm.NextEnabled = (m_aContactNameTextBox.TextLength > 0);
		}

	#region Private Fields

		private Label					m_aContactNameLabel;
		private Label					m_aContactNameSubLabel;
		private TextBox					m_aContactNameTextBox;

		private Label					m_aGoodByeLabel;

		/// <summary>
		/// Names containing any of these characters are rejected by OnPanelNext.
		/// </summary>
		static char[]					g_vchInvalidChars = { '"', '<', '>', '|', '\\', '/', ';', ':', '*', '?' };

	#endregion
	}
}
