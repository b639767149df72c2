/*
 * Wizard page that takes an eight-digit bank code, looks it up in the admin's bank database while
 * the user types, and writes the result into the wizard's contact. OnPanelEnter checks whether a
 * database exists and forces expert mode without one; OnPanelActivate fills the box from the
 * contact. BankCodeTextBox_TextChanged refreshes the bank name, info text, expert-mode checkbox
 * and the cached m_aBankInfo and m_aServerInfo on each change. OnPanelNext validates the code,
 * applies any replacement code from the server info, and hands the cached lookup results to the
 * wizard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms;

/// <summary>
/// FinWizardSelectBankCode allows the user to enter a bank code.
/// </summary>
public class FinWizardSelectBankCode : FinWizardPanel
{
    #region Members

    Label           m_aBankCodeHeadingLabel;
    TextBox         m_aBankCodeTextBox;
    Label           m_aBankNameLabel;
    Label           m_aBankCodeInfoBodyText;
    CheckBox        m_aExpertModeCheckBox;

    /// <summary>
    /// Can be null when the admin has no bank database; the lookup in BankCodeTextBox_TextChanged
    /// tests for null before use.
    /// </summary>
    Galvira.FinTS.Banks.FinBanksFile m_aBanksFile = default!;
    /// <summary>
    /// Lookup results for the current text; both are reset on every text change and stay null
    /// unless the trimmed code has eight characters and is found.
    /// </summary>
    Galvira.FinTS.Banks.FinBanksInfo? m_aBankInfo;
    Galvira.FinTS.Banks.FinBanksServer? m_aServerInfo;
    /// <summary>
    /// Bank code the contact had when the page was activated; OnPanelNext compares against it to
    /// detect a change.
    /// </summary>
    string              m_sInitialBankCode = default!;

    #endregion Members


    public FinWizardSelectBankCode() 
    : base("Bankleitzahl", "Geben Sie die Bankleitzahl des Kreditinstituts ein, für das der Bankzugang eingerichtet werden soll.")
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
	    m_aBankCodeTextBox.KeyPress += BankCodeTextBox_KeyPress;
	    m_aBankCodeTextBox.TextChanged += BankCodeTextBox_TextChanged;
    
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


    //--- FinWizardSelectBankCode ---
	
    // OnPanelEnter
    internal override void OnPanelEnter(FinWizardForm aWiz)
    {
	    var aNewWiz = (FinWizardNewContactForm) aWiz;

	    // Get the bank database.
	    m_aBanksFile = aWiz.Admin.BanksFile!;

	    // If there is no bank database, use only expert mode.
	    aNewWiz.ExpertMode = (m_aBanksFile == null);
    }


    // OnPanelActivate
    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
	    // Assigning Text below raises TextChanged when it differs from the current text, which
	    // repeats the lookup and may override the checkbox state set here.
	    m_aExpertModeCheckBox.Checked = ((FinWizardNewContactForm) aWiz).ExpertMode;
	    m_sInitialBankCode = aWiz.Contact.BankCode;
	    m_aBankCodeTextBox.Text = m_sInitialBankCode;
	    m_aBankCodeTextBox.SelectAll();
	    m_aBankCodeTextBox.Select();

	    _UpdateNextButton();
    }


    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
	    var aNewWiz = (FinWizardNewContactForm) aWiz;

	    string? sBankCode = Galvira.FinTS.FinUtil.TrimBankCode(m_aBankCodeTextBox.Text);
	
	    // Example: "1234567" (seven characters) or "1234567A" are rejected; only exactly eight
	    // digits after trimming pass.
	    if (sBankCode == null || sBankCode.Length != 8 || !Galvira.FinTS.FinUtil.IsDigits(sBankCode)) {
	        MessageBox.Show("Die angegebene Bankleitzahl ist ungültig. Bitte geben Sie eine Bankleitzahl mit genau acht Ziffern ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
	        m_aBankCodeTextBox.SelectAll();
	        m_aBankCodeTextBox.Select();
	        return false;
	    }

	    // Expert mode is forced when no server info was found for the code, whatever the checkbox
	    // shows.
	    bool bExpertMode = m_aExpertModeCheckBox.Checked || m_aServerInfo == null;

	    // If the server info from the bank database names a bank code to use,
	    // it replaces the bank code entered by the user.
	    if (m_aServerInfo != null && !bExpertMode) {
	        var aUseBankCode = m_aServerInfo.UseBankCode;
	        if (aUseBankCode != null && aUseBankCode != "")
		        sBankCode = aUseBankCode;
	    }

	    aWiz.Contact.CountryCode = "280";
	    aWiz.Contact.BankCode = sBankCode;
	    // ContactChanged is only ever set to true here, so a change recorded on an earlier pass is
	    // not cleared.
	    if (sBankCode != m_sInitialBankCode)
	        aNewWiz.ContactChanged = true;

	    // The cached lookup from the last text change is passed on, including server info that was
	    // found even when the user chose expert mode.
	    aWiz.BankInfo = m_aBankInfo;
	    aWiz.ServerInfo = m_aServerInfo;
	    aNewWiz.ExpertMode = bExpertMode;

	    return true;
    }


    void BankCodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
	    if (e.KeyChar != '\x0d') {	// RET
	        return;
        }

	    // Enter acts like the Next button, which leads to OnPanelNext's validation.
	    WizardForm.Next();
	    e.Handled = true;
    }


    void BankCodeTextBox_TextChanged(object? sender, EventArgs e)
    {
	    // Everything derived from the previous text is cleared first, so a code shorter than eight
	    // characters leaves no name, info text or cached lookup behind and re-enables the
	    // checkbox.
	    m_aBankNameLabel.Text = null;
	    m_aBankCodeInfoBodyText.Text = null;
	    m_aExpertModeCheckBox.Enabled = true;

	    m_aBankInfo = null;
	    m_aServerInfo = null;

	    string bankcode = Galvira.FinTS.FinUtil.TrimBankCode(m_aBankCodeTextBox.Text!);
	    // The lookup runs at length eight without checking for digits, so such a code with
	    // non-digits is looked up too and, if not found, forces expert mode.
	    if (bankcode.Length == 8) {
	        if (m_aBanksFile != null) {
		        m_aBankInfo = m_aBanksFile!.FindBank(bankcode);
		        if (m_aBankInfo != null) {
		            m_aBankNameLabel.Text = m_aBankInfo.BankName;
		            m_aServerInfo = m_aBankInfo.Server;
		        }
	        }

	        if (m_aServerInfo == null) {    // bank not found in database
		        m_aBankCodeInfoBodyText.Text = "Diese Bank wird höchstwahrscheinlich nicht unterstützt. Im Expertenmodus können Sie dennoch die Zugangsdaten, sofern bekannt, manuell eingeben.";
		        // Not found: expert mode is checked and the checkbox locked.
		        m_aExpertModeCheckBox.Checked = true;
		        m_aExpertModeCheckBox.Enabled = false;
	        } else {    // bank found in database
		        m_aBankCodeInfoBodyText.Text = "Die Zugangsdaten zu dieser Bank wurden in der Datenbank gefunden. Für die weitere Einrichtung sind nur wenige zusätzliche Informationen erforderlich.";
		        // Found: expert mode is unchecked, but the user may still turn it on.
		        m_aExpertModeCheckBox.Checked = false;
		        m_aExpertModeCheckBox.Enabled = true;
	        }
	    }

	    _UpdateNextButton();
    }


    void _UpdateNextButton()
    {
	    FinWizardForm? aWiz = this.WizardForm;
	    if (aWiz == null)
	        return;
	    string bankcode = Galvira.FinTS.FinUtil.TrimBankCode(m_aBankCodeTextBox.Text);
	    // Next is enabled only for exactly eight digits after trimming, the same rule OnPanelNext
	    // enforces.
	    aWiz.NextEnabled = (bankcode.Length == 8 && Galvira.FinTS.FinUtil.IsDigits(bankcode));
    }
}
