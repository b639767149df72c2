/*
 * Shows a wizard page where the user enters the bank code for a new contact. Each edit clears the
 * previous lookup and, for an 8-character code, looks the bank up in the admin's banks file. It
 * shows the bank name and a hint, and forces expert mode when no server entry is found.
 * OnPanelNext checks for exactly eight digits and may replace the code with the server entry's
 * UseBankCode. It then writes the country code, bank code, lookup results and expert mode to the
 * wizard. The hosting wizard must be a FinWizardNewContactForm.
 */
namespace Galvira.FinTS.Forms
	{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Galvira.FinTS.Banks;

	///////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// This panel is used to allow the user to enter the bank code
	/// </summary>
	public class FinWizardSelectBankCode : FinWizardPanel
		{
		private Label m_aBankCodeHeadingLabel;
		private TextBox m_aBankCodeTextBox;
		private Label m_aBankNameLabel;
		private Label m_aBankCodeInfoBodyText;
		private CheckBox m_aExpertModeCheckBox;
		/// <summary>
		/// Taken from the admin in OnPanelEnter. When it is null, lookups are skipped and expert
		/// mode starts switched on.
		/// </summary>
		private FinBanksFile m_aBanksFile;
		/// <summary>
		/// Holds the result of the latest lookup and is reset on every edit. When the server entry
		/// is null, OnPanelNext forces expert mode.
		/// </summary>
		private FinBanksInfo m_aBankInfo;
		private FinBanksServer m_aServerInfo;
		/// <summary>
		/// Holds the contact's bank code at activation, which OnPanelNext compares against to
		/// decide whether to flag the contact as changed.
		/// </summary>
		private string m_sInitialBankCode;

		/// <summary>
		/// Constructor
		/// </summary>
		public FinWizardSelectBankCode():
			base("Bankleitzahl", "Geben Sie die Bankleitzahl des Kreditinstituts ein, für das der Bankzugang eingerichtet werden soll.")
			{
			m_aBankCodeHeadingLabel = new Label();
			m_aBankCodeTextBox = new TextBox();
			m_aBankNameLabel = new Label();
			m_aBankCodeInfoBodyText = new Label();
			m_aExpertModeCheckBox = new CheckBox();

			m_aBankCodeHeadingLabel.Font = FinUI.SubHeadingTextFont;
			m_aBankCodeHeadingLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aBankCodeHeadingLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aBankCodeHeadingLabel.Text = "Bankleitzahl";

			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.MaxLength = 30;
			m_aBankCodeTextBox.Bounds = new Rectangle(48, 104, 404, 20);
			m_aBankCodeTextBox.KeyPress +=
				new KeyPressEventHandler(BankCodeTextBox_KeyPress);
			m_aBankCodeTextBox.TextChanged +=
				new EventHandler(BankCodeTextBox_TextChanged);

			m_aBankNameLabel.Font = FinUI.FormFont;
			m_aBankNameLabel.ForeColor = FinUI.LabelColor;
			m_aBankNameLabel.Bounds = new Rectangle(48, 132, 404, 16);

			m_aBankCodeInfoBodyText.Font = FinUI.FormFont;
			m_aBankCodeInfoBodyText.ForeColor = FinUI.BodyTextColor;
			m_aBankCodeInfoBodyText.Bounds = new Rectangle(48, 148, 404, 48);

			m_aExpertModeCheckBox.Font = FinUI.FormFont;
			m_aExpertModeCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aExpertModeCheckBox.Text = "Zugangsdaten im Expertenmodus selbst eingeben?";
			m_aExpertModeCheckBox.FlatStyle = FlatStyle.System;
			m_aExpertModeCheckBox.Bounds = new Rectangle(48, 196, 404, 20);

			m_aBankCodeHeadingLabel.Parent = this;
			m_aBankCodeTextBox.Parent = this;
			m_aBankNameLabel.Parent = this;
			m_aBankCodeInfoBodyText.Parent = this;
			m_aExpertModeCheckBox.Parent = this;
			}

		///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Enters this panel.
		/// </summary>
		internal override void OnPanelEnter(FinWizardForm aWiz)
			{
			var aNewFinWiz = (FinWizardNewContactForm) aWiz;
			m_aBanksFile = aWiz.Admin.BanksFile;
			aNewFinWiz.ExpertMode = (m_aBanksFile == null);
			}

		///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Activates this panel.
		/// </summary>
		internal override void OnPanelActivate(FinWizardForm aWiz)
			{
			var aNewFinWiz = (FinWizardNewContactForm) aWiz;
			// The checkbox is set first, but assigning the text below can raise TextChanged, and
			// its lookup may overwrite this checked state.
			m_aExpertModeCheckBox.Checked = aNewFinWiz.ExpertMode;

			m_sInitialBankCode = aWiz.Contact.BankCode;
			m_aBankCodeTextBox.Text = m_sInitialBankCode;
			m_aBankCodeTextBox.SelectAll();
			m_aBankCodeTextBox.Select();
			_UpdateNextButton();
			}

		///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Next button has been clicked.
		/// </summary>
		internal override bool OnPanelNext(FinWizardForm aWiz)
			{
			var aNewFinWiz = (FinWizardNewContactForm) aWiz;
			// TrimBankCode may return null, which is rejected below together with wrong lengths
			// and non-digit codes. For example, "1234567" fails on length and "1234567A" fails the
			// digit test.
			string sBankCode = FinUtil.TrimBankCode(m_aBankCodeTextBox.Text);

			if (sBankCode == null || 
				sBankCode.Length != 8 ||
				FinUtil.IsDigits(sBankCode) == false)
				{
				MessageBox.Show("Die angegebene Bankleitzahl ist ungültig. " +
					"Bitte geben Sie eine Bankleitzahl mit genau acht Ziffern ein.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aBankCodeTextBox.SelectAll();
				m_aBankCodeTextBox.Select();
				return false;
				}

			// Expert mode is forced when no server entry was found, even if the box was left
			// unchecked.
			bool fExpertMode = m_aExpertModeCheckBox.Checked || m_aServerInfo == null;

			if (m_aServerInfo != null && fExpertMode == false)
				{
				// Outside expert mode, a non-empty UseBankCode replaces the typed code. If
				// "12345678" is typed and the entry names "87654321", the contact gets "87654321",
				// and ContactChanged is judged against that value.
				string sUseBankCode = m_aServerInfo.UseBankCode;
				if (sUseBankCode != null && sUseBankCode != "")
					sBankCode = sUseBankCode;
				}

			aWiz.Contact.CountryCode = "280";
			aWiz.Contact.BankCode = sBankCode;
			// ContactChanged is only ever set to true here, never back to false.
			if (sBankCode != m_sInitialBankCode)
				aNewFinWiz.ContactChanged = true;
			aWiz.BankInfo = m_aBankInfo;
			aWiz.ServerInfo = m_aServerInfo;
			aNewFinWiz.ExpertMode = fExpertMode;
			return true;
			}

		///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Handle KeyPress for "Enter"
		/// </summary>
		private void BankCodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
			{
			if (e.KeyChar == '\r')
				{
				WizardForm.Next();
				e.Handled = true;
				}
			}

		///////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Handle text editing
		/// </summary>
		private void BankCodeTextBox_TextChanged(object sender, EventArgs e)
			{
			// Results from the previous lookup are cleared first, so bank info for an older code
			// never survives an edit.
			m_aBankNameLabel.Text = null;
			m_aBankCodeInfoBodyText.Text = null;
			m_aExpertModeCheckBox.Enabled = true;
			m_aBankInfo = null;
			m_aServerInfo = null;

			string sBankCode = FinUtil.TrimBankCode(m_aBankCodeTextBox.Text);
			// The lookup runs for any code of exactly 8 trimmed characters, including codes with
			// non-digits. The Next button stays disabled for those.
			if (sBankCode.Length == 8)
				{
				if (m_aBanksFile != null)
					{
					m_aBankInfo = m_aBanksFile.FindBank(sBankCode);
					if (m_aBankInfo != null)
						{
						m_aBankNameLabel.Text = m_aBankInfo.BankName;
						m_aServerInfo = m_aBankInfo.Server;
						}
					}

				// With no banks file, an unknown bank, or a bank without a server entry, expert
				// mode is forced on and the checkbox is locked.
				if (m_aServerInfo == null)
					{
					m_aBankCodeInfoBodyText.Text = 
						"Diese Bank wird höchstwahrscheinlich nicht unterstützt. " +
						"Im Expertenmodus können Sie dennoch die Zugangsdaten, " +
						"sofern bekannt, manuell eingeben.";
					m_aExpertModeCheckBox.Checked = true;
					m_aExpertModeCheckBox.Enabled = false;
					}
				else
					{
					m_aBankCodeInfoBodyText.Text =
						"Die Zugangsdaten zu dieser Bank wurden in der Datenbank gefunden. " +
						"Für die weitere Einrichtung sind nur wenige zusätzliche Informationen " +
						"erforderlich.";
					// A found server entry turns expert mode off but leaves the checkbox enabled,
					// so the user can still choose it.
					m_aExpertModeCheckBox.Checked = false;
					m_aExpertModeCheckBox.Enabled = true;
					}
				}
			_UpdateNextButton();
			}

		///////////////////////////////////////////////////////////////////////////

		private void _UpdateNextButton()
			{
			FinWizardForm aWiz = WizardForm;
			if (aWiz == null)
				return;
			string sBankCode = FinUtil.TrimBankCode(m_aBankCodeTextBox.Text);
			// This repeats the length and digit checks of OnPanelNext, so the Next button is
			// enabled only for exactly eight digits after trimming.
			aWiz.NextEnabled = sBankCode.Length == 8 &&
				FinUtil.IsDigits(sBankCode);
			}
		}
	}
