/*
 * A wizard page where the user enters the bank system's internet address for the contact being set
 * up. On activation the text box is filled with the contact's stored address, or with a suggestion
 * taken from the wizard's server info. Next stays enabled only while the trimmed text is
 * non-empty, and pressing Enter in the box advances the wizard. On Next the address is checked for
 * HTTPS (PIN/TAN media) or TCP and written to the contact together with a filter function. The
 * wizard is flagged as changed when the address differs from the one seen at activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms
{
    public class FinWizardSelectCommAddress : FinWizardPanel
    {
        private Label m_aCommAddressLabel;
        private Label m_aCommAddressSubLabel;
        private TextBox m_aCommAddressTextBox;
        /// <summary>
        /// The contact's address as it was when the page was activated, possibly null; OnPanelNext
        /// compares against it to decide whether the contact changed.
        /// </summary>
        private string m_sInitialCommAddress;
        public FinWizardSelectCommAddress()
        : base("HBCI/FinTS Banksystem", "Für den Verbindungsaufbau wird die Internetadresse des Banksystems benötigt.")
        {
            m_aCommAddressLabel = new Label();
            m_aCommAddressSubLabel = new Label();
            m_aCommAddressTextBox = new TextBox();

            m_aCommAddressLabel.Font = FinUI.SubHeadingTextFont;
            m_aCommAddressLabel.ForeColor = FinUI.SubHeadingTextColor;
            m_aCommAddressLabel.Bounds = new Rectangle(48, 80, 404, 24);
            m_aCommAddressLabel.Text = "Internetadresse des Banksystems";

            m_aCommAddressSubLabel.Font = FinUI.FormFont;
            m_aCommAddressSubLabel.ForeColor = FinUI.BodyTextColor;
            m_aCommAddressSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
            m_aCommAddressSubLabel.Text = "Bitte beachten Sie, dass die Internetadresse des Banksystems nicht die Internetadresse des Webauftritts der Bank ist!";

            m_aCommAddressTextBox.Font = FinUI.FormFont;
            m_aCommAddressTextBox.ForeColor = FinUI.ControlForeColor;
            m_aCommAddressTextBox.MaxLength = 256;
            m_aCommAddressTextBox.Bounds = new Rectangle(48, 136, 404, 20);
            // Every edit re-evaluates whether Next may be used.
            m_aCommAddressTextBox.TextChanged += new System.EventHandler(CommAddressTextBox_TextChanged);
            m_aCommAddressTextBox.KeyPress += new KeyPressEventHandler(CommAddressTextBox_KeyPress);

            m_aCommAddressLabel.Parent = this;
            m_aCommAddressSubLabel.Parent = this;
            m_aCommAddressTextBox.Parent = this;
        }
        internal override void OnPanelActivate(FinWizardForm aWiz)
        {
            m_sInitialCommAddress = aWiz.Contact.CommAddress;

            // Only a null stored address triggers a suggestion; an empty string is kept as it is.
            // A null suggestion leaves the box empty.
            m_aCommAddressTextBox.Text = m_sInitialCommAddress ?? _SuggestCommAddress(aWiz, aWiz.Contact.IsPinTan);
            // Selecting everything and focusing the box lets the user type over the prefilled
            // address.
            m_aCommAddressTextBox.SelectAll();
            m_aCommAddressTextBox.Select();

            // Called explicitly because setting Text to the value it already has raises no
            // TextChanged, and Next would keep a stale state.
            _UpdateNextButton();
        }
        internal override bool OnPanelNext(FinWizardForm aWiz)
        {
            FinWizardNewContactForm theWizard = (FinWizardNewContactForm)aWiz;

            string sCommAddress = m_aCommAddressTextBox.Text.Trim();
            // The transport follows the wizard's security media type: PIN/TAN uses HTTPS, every
            // other type uses TCP.
            FinCommService aCommService = (theWizard.SecMediaType == FinSecurityMediaType.PinTan ? FinCommService.HTTPS : FinCommService.TCP);
            // A rejected address leaves the text selected so it can be corrected, and false
            // signals that the page is not done.
            if (!FinAdmin.ValidateCommAddress(aCommService, sCommAddress))
            {
                m_aCommAddressTextBox.SelectAll();
                m_aCommAddressTextBox.Select();
                return false;
            }
            aWiz.Contact.SetCommService(aCommService, sCommAddress);
            // HTTPS contacts get the "MIM" filter function; TCP contacts have it cleared with
            // null.
            if (aCommService == FinCommService.HTTPS)
            {
                aWiz.Contact.SetFilterFunction("MIM");
            }
            else
            {
                aWiz.Contact.SetFilterFunction(null);
            }

            // A null initial address differs from any text, so accepting a suggested address
            // counts as a change. The flag is only ever set here, never reset.
            if (m_sInitialCommAddress != sCommAddress)
            {
                theWizard.ContactChanged = true;
            }
            return true;
        }
        private void CommAddressTextBox_TextChanged(object sender, System.EventArgs e)
        {
            _UpdateNextButton();
        }
        private void CommAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter (carriage return) advances; marking it handled stops the single-line box
            // from processing the key itself.
            if (e.KeyChar != '\r') return;
            WizardForm.Next();
            e.Handled = true;
        }
        private void _UpdateNextButton()
        {
            FinWizardForm aWiz = WizardForm;
            // No-op while the panel has no wizard form.
            if (aWiz == null) return;
            // Whitespace-only input counts as empty.
            aWiz.NextEnabled = (m_aCommAddressTextBox.Text.Trim() != "");
        }
        private string _SuggestCommAddress(FinWizardForm aWiz, bool fPinTan)
        {
            FinBanksFile aBanksFile = aWiz.Admin.BanksFile;
            FinBanksServer aServer = aWiz.ServerInfo;

            string sCommAddress = null;
            if (aServer != null)
            {
                sCommAddress = (fPinTan ? aServer.HttpCommAddress : aServer.TcpCommAddress);
            }

            if (sCommAddress == null)
            {
                sCommAddress = (fPinTan ? "https://" : null);
            }
            return sCommAddress;
        }
    }
}
