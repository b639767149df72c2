/*
 * Wizard page that collects the user ID and an optional customer ID for a bank contact.
 * OnPanelActivate loads both values from the wizard's contact and keeps them as a baseline. It
 * also sets the labels and the customer field's visibility from the bank's server entry, and sets
 * the Next button. While the page is open, each edit of the user box re-evaluates Next, and Enter
 * moves on through the fields. OnPanelNext trims and checks the entries and writes them back to
 * the contact. It flags the contact as changed only when either value differs from the baseline.
 */
using System;
using System.Windows.Forms;
using Galvira.SmartCard;
using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms
{
	public class FinWizardSelectUser : FinWizardPanel
	{
		//
		// constructor
		//

		public	FinWizardSelectUser()
			: base("Benutzeridentifizierung", "Für die Anmeldung am Banksystem ist eine eindeutige Benutzeridentifizierung erforderlich. Die erforderlichen Daten erhalten Sie im Zweifelsfall bei Ihrer Bank.")
		{
			//
			// create controls
			//

			const int MARGIN = 48;
			const int VERT_GAP = 20;

			const int LABEL_HEIGHT = 24;

			const int TEXT_HEIGHT = 20;

			const int WIDTH = 404;

			// nY is a running top coordinate: each control is placed at nY, then nY moves past its
			// height plus any gap. For example, the intro label takes 4*24 = 96 pixels, so the
			// user label starts 104 lower.
			int nY = WIZ_TAB_INSET + VERT_GAP;

			m_aIntroBodyText = new Label();
			m_aIntroBodyText.Font = FinUI.FormBoldFont;
			m_aIntroBodyText.ForeColor = FinUI.BodyTextColor;
			m_aIntroBodyText.Bounds = RECT(MARGIN, nY, WIDTH, 4*LABEL_HEIGHT);

			nY += 4*LABEL_HEIGHT + 8;

			m_aUserLabel = new Label();
			m_aUserLabel.Font = FinUI.SubHeadingTextFont;
			m_aUserLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aUserLabel.Bounds = RECT(MARGIN, nY, WIDTH, LABEL_HEIGHT);

			nY += LABEL_HEIGHT;

			m_aUserTextBox = new TextBox();
			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			// Caps typed input at 30 characters, the same limit OnPanelNext checks.
			m_aUserTextBox.MaxLength = 30;
			m_aUserTextBox.Bounds = RECT(MARGIN, nY, WIDTH, TEXT_HEIGHT);
			// Only the user box drives the Next button; the customer ID is optional, so its edits
			// need no handler.
			m_aUserTextBox.TextChanged += new EventHandler(UserTextBox_TextChanged);
			m_aUserTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(UserTextBox_KeyPress);

			nY += TEXT_HEIGHT + 16;

			m_aCustomerLabel = new Label();
			m_aCustomerLabel.Font = FinUI.SubHeadingTextFont;
			m_aCustomerLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aCustomerLabel.Bounds = RECT(MARGIN, nY, WIDTH, LABEL_HEIGHT);

			nY += LABEL_HEIGHT;

			m_aCustomerTextBox = new TextBox();
			m_aCustomerTextBox.Font = FinUI.FormFont;
			m_aCustomerTextBox.ForeColor = FinUI.ControlForeColor;
			m_aCustomerTextBox.MaxLength = 30;
			m_aCustomerTextBox.Bounds = RECT(MARGIN, nY, WIDTH, TEXT_HEIGHT);
			m_aCustomerTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(CustomerTextBox_KeyPress);

			//
			// hook up controls
			//

			m_aIntroBodyText.Parent = this;

			m_aUserLabel.Parent = this;
			m_aUserTextBox.Parent = this;

			m_aCustomerLabel.Parent = this;
			m_aCustomerTextBox.Parent = this;
		}

		// panel overrides

		override internal void OnPanelActivate(FinWizardForm aWiz)
		{
			// grab current
			m_sInitialUser = aWiz.Contact.UserID;
			m_sInitialCustomer = aWiz.Contact.DefaultCustID;

			// display current
			m_aUserTextBox.Text = m_sInitialUser;
			m_aCustomerTextBox.Text = m_sInitialCustomer;

			// hook it up
			_UpdateUI(aWiz);
			// Called explicitly so Next reflects the loaded user ID even when assigning unchanged
			// text raised no TextChanged.
			_UpdateNextButton();

			// focus
			m_aUserTextBox.SelectAll();
			m_aUserTextBox.Select();
		}

		override internal bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			string sUser = m_aUserTextBox.Text.Trim();
			string sCustomer = m_aCustomerTextBox.Text.Trim();

			// Checks run on trimmed text, so spaces alone count as empty. Each failure shows a
			// message, focuses the offending box and keeps the wizard on this page.
			if (sUser == "")
			{
				MessageBox.Show("Bitte geben Sie eine Benutzerkennung, bzw. Anmeldekontonummer für diesen Bankzugang ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aUserTextBox.Select();
				return (false);
			}

			if (sUser.Length > 30)
			{
				MessageBox.Show("Die Benutzerkennung kann nicht länger als 30 Zeichen sein. Bitte geben Sie eine kürzere Benutzerkennung ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aUserTextBox.SelectAll();
				m_aUserTextBox.Select();
				return (false);
			}

			if (sCustomer.Length > 30)
			{
				MessageBox.Show("Die Kunden-ID kann nicht länger als 30 Zeichen sein. Bitte geben Sie eine kürzere Kunden-ID ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

				m_aCustomerTextBox.SelectAll();
				m_aCustomerTextBox.Select();
				return (false);
			}

			// A blank customer ID is stored as null, so a contact that had none (null) and a box
			// left blank compare equal below and do not mark the contact changed.
			if (sCustomer == "")
			{
				sCustomer = null;
			}

			// enter data
			aWiz.Contact.UserID = sUser;
			aWiz.Contact.DefaultCustID = sCustomer;

			// update flag
			if ((m_sInitialUser != sUser) || (m_sInitialCustomer != sCustomer))
			{
				aNewWiz.ContactChanged = true;
			}

			// done
			return (true);
		}

		//
		// event handlers
		//

		private void UserTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateNextButton();
		}

		private void UserTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// When the customer field is hidden, Enter in the user box advances the wizard
				// instead of moving focus.
				if (m_aCustomerTextBox.Visible)
				{
					m_aCustomerTextBox.Select();
				}
				else
				{
					// for convenience
					this.WizardForm.Next();
				}

				// Marks Enter as handled so the text box does no further processing of it.
				e.Handled = true;
			}
		}

		private void CustomerTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// for convenience
				this.WizardForm.Next();

				e.Handled = true;
			}
		}


		// helpers

		private void _UpdateUI(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			// The server entry is looked up by the contact's bank code. With no banks file or no
			// match, aServer stays null and the generic texts further down are used.
			FinBanksFile aFile = aWiz.Admin.BanksFile;
			FinBanksServer aServer = null;
			if (aFile != null)
			{
				aServer = aFile.FindServer(aWiz.Contact.BankCode);
			}

			if ((aServer != null) && (aWiz.Contact.IsPinTan))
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

				// A server-supplied customer label means the field is always shown; without one it
				// appears only in expert mode.
				if (sCustLabel != null)
				{
					m_aCustomerLabel.Text = sCustLabel;
					_ShowCustomer(true);
				}
				else
				{
					m_aCustomerLabel.Text = "Kunden-ID";
					_ShowCustomer(aNewWiz.ExpertMode);
				}
			}
			else
			{
				// Non-PIN/TAN contacts, and PIN/TAN contacts without a server entry, always see
				// the customer field with generic labels.
				m_aIntroBodyText.Text = "Einige Banken benötigen eine zusätzliche Kunden-ID. Falls Sie von Ihrer Bank keine Kunden-ID erhalten haben, lassen Sie dieses Feld einfach leer.";
				m_aUserLabel.Text = "Benutzerkennung";
				m_aCustomerLabel.Text = "Kunden-ID";
				_ShowCustomer(true);
			}
		}

		private void _UpdateNextButton()
		{
			// Next is enabled only when the user box holds more than whitespace; for example, "  "
			// disables it.
			WizardForm.NextEnabled = (m_aUserTextBox.Text.Trim() != "");
		}

		private void _ShowCustomer(bool fVisible)
		{
			m_aCustomerLabel.Visible = fVisible;
			m_aCustomerTextBox.Visible = fVisible;
		}

		//
		// members
		//

		private Label m_aIntroBodyText;

		private Label m_aUserLabel;
		private TextBox m_aUserTextBox;

		private Label m_aCustomerLabel;
		private TextBox m_aCustomerTextBox;

		/// <summary>
		/// Values loaded in OnPanelActivate, against which OnPanelNext compares the trimmed entries
		/// to decide on ContactChanged.
		/// </summary>
		private string m_sInitialUser;
		private string m_sInitialCustomer;

	}
}
