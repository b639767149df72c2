/*
 * Asks for the bank server's communication address and stores it on the wizard's contact. On
 * activation the text box is filled with a suggestion from the wizard's server info: the HTTP
 * address for PIN/TAN contacts and the TCP address otherwise. If there is no suggestion, the
 * contact's current address is used instead. Next stays enabled only while the trimmed text is
 * non-empty, and Enter triggers Next. On Next the address is checked against the service chosen
 * from the security media type, then written with a matching filter function, and the contact is
 * flagged as changed if the address differs from the one captured at activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Galvira.FinTS.Forms;

public class FinWizardSelectCommAddress : FinWizardPanel
{
    Label m_aCommAddressLabel;
    Label m_aCommAddressSubLabel;
    TextBox m_aCommAddressTextBox;

    /// <summary>
    /// Contact's address as it was at activation, compared in OnPanelNext to decide ContactChanged.
    /// </summary>
    string m_sInitialCommAddress;

    public FinWizardSelectCommAddress()
        : base("HBCI/FinTS Banksystem", "Für den Verbindungsaufbau wird die Internetadresse des Banksystems benötigt.")
    {
        m_aCommAddressLabel = new Label();
        m_aCommAddressSubLabel = new Label();
        m_aCommAddressTextBox = new TextBox();

        //
        // m_aCommAddressLabel
        //
        m_aCommAddressLabel.Font = FinUI.SubHeadingTextFont;
        m_aCommAddressLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aCommAddressLabel.Bounds = new Rectangle(48, 80, 404, 24);
        m_aCommAddressLabel.Text = "Internetadresse des Banksystems";

        //
        // m_aCommAddressSubLabel
        //
        m_aCommAddressSubLabel.Font = FinUI.FormFont;
        m_aCommAddressSubLabel.ForeColor = FinUI.BodyTextColor;
        m_aCommAddressSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
        m_aCommAddressSubLabel.Text = "Bitte beachten Sie, dass die Internetadresse des Banksystems nicht die Internetadresse des Webauftritts der Bank ist!";

        //
        // m_aCommAddressTextBox
        // 
        m_aCommAddressTextBox.Font = FinUI.FormFont;
        m_aCommAddressTextBox.ForeColor = FinUI.ControlForeColor;
        m_aCommAddressTextBox.MaxLength = 256;
        m_aCommAddressTextBox.Bounds = new Rectangle(48, 136, 404, 20);
        m_aCommAddressTextBox.TextChanged += new EventHandler(CommAddressTextBox_TextChanged);
        m_aCommAddressTextBox.KeyPress += new KeyPressEventHandler(CommAddressTextBox_KeyPress);

        //
        // FinWizardSelectCommAddress
        //
        m_aCommAddressLabel.Parent = this;
        m_aCommAddressSubLabel.Parent = this;
        m_aCommAddressTextBox.Parent = this;
    }

    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        // Captured before the text box is overwritten, so a suggestion that differs from the
        // contact's address also counts as a change once accepted.
        m_sInitialCommAddress = aWiz.Contact.CommAddress;

        // A null suggestion (no server info, or no address of that kind) falls back to the
        // contact's own address.
        m_aCommAddressTextBox.Text =
            _SuggestCommAddress(aWiz, aWiz.Contact.IsPinTan)
            ?? m_sInitialCommAddress;
        // Selecting all text makes typing replace the suggestion instead of appending to it.
        m_aCommAddressTextBox.SelectAll();
        m_aCommAddressTextBox.Select();

        _UpdateNextButton(aWiz);
    }

    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
        FinWizardNewContactForm aNewContactForm = (FinWizardNewContactForm)aWiz;

        string sNewCommAddress = m_aCommAddressTextBox.Text.Trim();

        // Here the service follows the form's SecMediaType, while the suggestion above followed
        // the contact's IsPinTan flag.
        FinCommService eCommService = aNewContactForm.SecMediaType == FinSecurityMediaType.PinTan
                                                    ? FinCommService.FinTS_HTTP
                                                    : FinCommService.FinTS_TCP;

        // Returning false keeps the wizard on this page; the text is reselected so the user can
        // correct it directly.
        if (!FinAdmin.ValidateCommAddress(eCommService, sNewCommAddress))
        {
            m_aCommAddressTextBox.SelectAll();
            m_aCommAddressTextBox.Select();
            return false;
        }

        aWiz.Contact.SetCommService(eCommService, sNewCommAddress);

        // HTTP contacts get the "MIM" filter function; TCP contacts have it cleared with null.
        if (eCommService == FinCommService.FinTS_HTTP)
            aWiz.Contact.SetFilterFunction("MIM");
        else
            aWiz.Contact.SetFilterFunction(null);

        // The trimmed input is compared with the untrimmed initial value, so only whitespace
        // around the initial address also sets the flag.
        if (m_sInitialCommAddress != sNewCommAddress)
            aNewContactForm.ContactChanged = true;

        return true;
    }

    void CommAddressTextBox_TextChanged(object sender, EventArgs e)
    {
        _UpdateNextButton(WizardForm);
    }

    void CommAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter ('\r') acts like the Next button; marking it handled stops the text box from
        // processing the key any further.
        if (e.KeyChar == '\r')
        {
            WizardForm.Next();
            e.Handled = true;
        }
    }

    void _UpdateNextButton(FinWizardForm aWiz)
    {
        // Whitespace-only input counts as empty.
        aWiz.NextEnabled = !String.IsNullOrEmpty(m_aCommAddressTextBox.Text.Trim());
    }

    string _SuggestCommAddress(FinWizardForm aWiz, bool fPinTan)
    {
        string sAddress = null;

        Banks.FinBanksServer aBankServer = aWiz.ServerInfo;
        if (aBankServer != null)
            sAddress = fPinTan ? aBankServer.HttpCommAddress : aBankServer.TcpCommAddress;
        
        return sAddress;
    }
}
