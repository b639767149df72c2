/*
 * Collects the bank login user ID and an optional customer ID for a contact as one step of the
 * new-contact wizard. OnPanelActivate loads the contact's current values and remembers them. It
 * also adapts the labels, the advice text and the customer field's visibility to the bank's server
 * entry. OnPanelNext validates the trimmed input, writes it back to the contact, and marks the
 * contact changed only if either value differs from the remembered ones. Next stays enabled only
 * while the user field holds non-blank text, and Enter moves from the user field to the customer
 * field and then on to the next panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Galvira.FinTS;

namespace Galvira.FinTS.Forms
{
	/// <summary>
	/// This Wizard panel has user name and customer ID input.
	/// </summary>
	public class FinWizardSelectUser : FinWizardPanel
	{
		public FinWizardSelectUser()
			: base("Benutzeridentifizierung",
			"Für die Anmeldung am Banksystem ist eine eindeutige " +
			"Benutzeridentifizierung erforderlich. Die erforderlichen " +
			"Daten erhalten Sie im Zweifelsfall bei Ihrer Bank.")
		{
			this.m_aIntroBodyText = new Label();
			this.m_aUserLabel = new Label();
			this.m_aUserTextBox = new TextBox();
			this.m_aCustomerLabel = new Label();
			this.m_aCustomerTextBox = new TextBox();

			// Build class body

			int nTop = 80;

			m_aIntroBodyText.Font = FinUI.FormBoldFont;
			m_aIntroBodyText.ForeColor = FinUI.BodyTextColor;
			m_aIntroBodyText.Bounds = new Rectangle(48, nTop, 404, 96);
			nTop += 26 + 24 + 24 + 30;

			m_aUserLabel.Font = FinUI.SubHeadingTextFont;
			m_aUserLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aUserLabel.Bounds = new Rectangle(48, nTop, 404, 24);
			nTop += 24;

			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			// The same 30-character limit is checked again in OnPanelNext on the trimmed text.
			m_aUserTextBox.MaxLength = 30;
			m_aUserTextBox.Bounds = new Rectangle(48, nTop, 404, 20);
			// Only the user field drives the Next button state, since the customer ID may stay
			// empty.
			m_aUserTextBox.TextChanged +=
				new EventHandler(this.UserTextBox_TextChanged);
			m_aUserTextBox.KeyPress +=
				new KeyPressEventHandler(this.UserTextBox_KeyPress);
			nTop += 36;

			m_aCustomerLabel.Font = FinUI.SubHeadingTextFont;
			m_aCustomerLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aCustomerLabel.Bounds = new Rectangle(48, nTop, 404, 24);
			nTop += 24;

			m_aCustomerTextBox.Font = FinUI.FormFont;
			m_aCustomerTextBox.ForeColor = FinUI.ControlForeColor;
			m_aCustomerTextBox.MaxLength = 30;
			m_aCustomerTextBox.Bounds = new Rectangle(48, nTop, 404, 20);
			m_aCustomerTextBox.KeyPress +=
				new KeyPressEventHandler(this.CustomerTextBox_KeyPress);

			// Parent everything in the right order

			m_aIntroBodyText.Parent = this;
			m_aUserLabel.Parent = this;
			m_aUserTextBox.Parent = this;
			m_aCustomerLabel.Parent = this;
			m_aCustomerTextBox.Parent = this;
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// Remembered so OnPanelNext can tell whether either value was edited.
			m_sInitialUser = aWiz.Contact.UserID;
			m_sInitialCustomer = aWiz.Contact.DefaultCustID;

			m_aUserTextBox.Text = m_sInitialUser;
			m_aCustomerTextBox.Text = m_sInitialCustomer;

			// _UpdateUI runs before focusing, so labels and customer visibility match the
			// contact's bank before any typing starts.
			this._UpdateUI(aWiz);
			this._UpdateNextButton();

			// Selecting all text lets typing replace the prefilled user ID directly.
			m_aUserTextBox.SelectAll();
			m_aUserTextBox.Select();
		}


		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// The cast throws InvalidCastException if the hosting wizard is not a
			// FinWizardNewContactForm.
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;
			string sUser = m_aUserTextBox.Text.Trim();
			string sCust = m_aCustomerTextBox.Text.Trim();

			// Returning false keeps the wizard on this panel, and focus goes back to the field at
			// fault.
			if (sUser == "")
			{
				// Error: user field is empty

				MessageBox.Show(
					"Bitte geben Sie eine Benutzerkennung, bzw. Anmeldekontonummer " +
					"für diesen Bankzugang ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aUserTextBox.Select();

				return false;
			}

			if (sUser.Length > 30)
			{
				// Error: user field is much too big

				MessageBox.Show(
					"Die Benutzerkennung kann nicht länger als 30 Zeichen sein. " +
					"Bitte geben Sie eine kürzere Benutzerkennung ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aUserTextBox.SelectAll();
				m_aUserTextBox.Select();

				return false;
			}

			if (sCust.Length > 30)
			{
				// Error: customer field is much too big

				MessageBox.Show(
					"Die Kunden-ID kann nicht länger als 30 Zeichen sein. " +
					"Bitte geben Sie eine kürzere Kunden-ID ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aCustomerTextBox.SelectAll();
				m_aCustomerTextBox.Select();

				return false;
			}

			// An empty customer ID is stored as null, so the contact carries no customer ID rather
			// than an empty string.
			if (sCust == "")
			{
				sCust = null;
			}

			aWiz.Contact.UserID = sUser;
			aWiz.Contact.DefaultCustID = sCust;

			// Values are compared after trimming: a stored "abc" and an entry of " abc " both give
			// "abc", so no change is flagged.
			if (m_sInitialUser != sUser || m_sInitialCustomer != sCust)
			{
				aNewWiz.ContactChanged = true;
			}

			return true;
		}


		private void UserTextBox_TextChanged(object sender, EventArgs e)
		{
			this._UpdateNextButton();
		}


		private void UserTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter moves focus to the customer box when it is shown, and otherwise acts like
			// Next; Handled stops further processing of the key.
			if (e.KeyChar == '\r')
			{
				if (m_aCustomerTextBox.Visible)
				{
					m_aCustomerTextBox.Select();
				}
				else
				{
					this.WizardForm.Next();
				}

				e.Handled = true;
			}
		}


		private void CustomerTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				this.WizardForm.Next();
				e.Handled = true;
			}
		}


		/// <summary>
		/// Takes labels and advice from the bank's server entry, found by bank code, only for
		/// PIN/TAN contacts whose server is known; otherwise fixed German texts are used and the
		/// customer field is shown.
		/// </summary>
		private void _UpdateUI(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			Banks.FinBanksFile aBankFile = aWiz.Admin.BanksFile;
			Banks.FinBanksServer aServer = null;

			if (aBankFile != null)
			{
				aServer = aBankFile.FindServer(aWiz.Contact.BankCode);
			}

			if (aServer != null && aWiz.Contact.IsPinTan)
			{
				string sAdvice = aServer.Advice;
				string sUserLabel = aServer.UserLabel;
				string sCustLabel = aServer.CustLabel;

				m_aIntroBodyText.Text = sAdvice;

				if (sUserLabel != null)
				{
					m_aUserLabel.Text = sUserLabel;
				}
				else
				{
					m_aUserLabel.Text = "Benutzerkennung";
				}

				if (sCustLabel != null)
				{
					m_aCustomerLabel.Text = sCustLabel;
					_ShowCustomer(true);
				}
				else
				{
					// Without a bank-specific customer label, the field is shown only in expert
					// mode.
					m_aCustomerLabel.Text = "Kunden-ID";
					_ShowCustomer(aNewWiz.ExpertMode);
				}
			}
			else
			{
				m_aIntroBodyText.Text =
					"Einige Banken benötigen eine zusätzliche " +
					"Kunden-ID. Falls Sie von Ihrer Bank keine Kunden-ID erhalten " +
					"haben, lassen Sie dieses Feld einfach leer.";

				m_aUserLabel.Text = "Benutzerkennung";
				m_aCustomerLabel.Text = "Kunden-ID";

				_ShowCustomer(true);
			}
		}


		private void _UpdateNextButton()
		{
			// Whitespace-only input counts as empty, matching the trimmed check in OnPanelNext.
			WizardForm.NextEnabled = (m_aUserTextBox.Text.Trim() != "");
		}


		private void _ShowCustomer(bool fVisible)
		{
			m_aCustomerLabel.Visible = fVisible;
			m_aCustomerTextBox.Visible = fVisible;
		}


		private Label m_aIntroBodyText;
		private Label m_aUserLabel;
		private TextBox m_aUserTextBox;
		private Label m_aCustomerLabel;
		private TextBox m_aCustomerTextBox;
		private string m_sInitialUser;
		private string m_sInitialCustomer;
	}
}
