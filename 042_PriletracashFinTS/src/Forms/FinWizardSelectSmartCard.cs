/*
 * Wizard panel that detects HBCI smart card applications and the available PC/SC readers, lets the
 * user pick one application, and passes it, with its reader name, to the FinWizardNewContactForm.
 * Activation clears the card and contact state stored on the wizard, then refills the reader list
 * and the application combo box. The Suchen button repeats both fills and also shows any returned
 * hint in a message box. _FillAppList returns null only after selecting the single application it
 * found. That selection then drives the description label and the Next button through the combo
 * box's SelectedIndexChanged handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Galvira.FinTS;
using Galvira.SmartCard;

namespace Priletra.cash.FinTS.Forms
{
	public class FinWizardSelectSmartCard : FinWizardPanel
	{
		private Label m_aAppLabel;
		private ComboBox m_aAppComboBox;
		private Button m_aAppRefreshButton;
		private Label m_aAppDescriptionLabel;
		private Label m_aReaderLabel;
		private ListBox m_aReaderListBox;

		public FinWizardSelectSmartCard() : base("Chipkarte auswählen", "Wählen Sie jetzt die HBCI-Chipkarte mit der Sie den neuen Bankzugang einrichten wollen.")
		{
			m_aAppLabel = new Label();
			m_aAppComboBox = new ComboBox();
			m_aAppRefreshButton = new Button();
			m_aAppDescriptionLabel = new Label();

			m_aReaderLabel = new Label();
			m_aReaderListBox = new ListBox();

			m_aAppLabel.Font					= FinUI.SubHeadingTextFont;
			m_aAppLabel.ForeColor				= FinUI.SubHeadingTextColor;
			m_aAppLabel.Bounds					= new Rectangle(48, 80, 404, 24);
			m_aAppLabel.Text					= "Art der Chipkarte";

			m_aAppComboBox.Font					= FinUI.FormFont;
			m_aAppComboBox.ForeColor			= FinUI.ControlForeColor;
			m_aAppComboBox.DropDownStyle		= ComboBoxStyle.DropDownList;
			m_aAppComboBox.Bounds				= new Rectangle(48, 104, 308, 22);
			m_aAppComboBox.SelectedIndexChanged	+= this.AppComboBox_SelectedIndexChanged;

			m_aAppRefreshButton.Font				= FinUI.FormFont;
			m_aAppRefreshButton.ForeColor		= FinUI.ControlForeColor;
			m_aAppRefreshButton.FlatStyle		= FlatStyle.Popup;
			m_aAppRefreshButton.Bounds			= new Rectangle(372, 104, 80, 22);
			m_aAppRefreshButton.Text			= "Suchen";
			m_aAppRefreshButton.Click			+= this.AppRefreshButton_Click;

			m_aAppDescriptionLabel.Font			= FinUI.FormFont;
			m_aAppDescriptionLabel.ForeColor	= FinUI.BodyTextColor;
			m_aAppDescriptionLabel.Bounds		= new Rectangle(48, 136, 404, 72);

			m_aReaderLabel.Font					= FinUI.SubHeadingTextFont;
			m_aReaderLabel.ForeColor			= FinUI.SubHeadingTextColor;
			m_aReaderLabel.Bounds				= new Rectangle(48, 224, 404, 24);
			m_aReaderLabel.Text					= "Verfügbare Chipkartenleser";

			m_aReaderListBox.Font				= FinUI.FormFont;
			m_aReaderListBox.ForeColor			= FinUI.ControlForeColor;
			m_aReaderListBox.BorderStyle		= BorderStyle.None;
			// The reader list only informs: IntegralHeight keeps whole rows visible and
			// SelectionMode.None blocks any selection.
			m_aReaderListBox.IntegralHeight		= true;
			m_aReaderListBox.SelectionMode		= SelectionMode.None;
			m_aReaderListBox.Sorted				= true;
			m_aReaderListBox.Bounds				= new Rectangle(48, 248, 404, 48);

			m_aAppLabel.Parent					= this;
			m_aAppComboBox.Parent				= this;
			m_aAppRefreshButton.Parent			= this;
			m_aAppDescriptionLabel.Parent		= this;
			m_aReaderLabel.Parent				= this;
			m_aReaderListBox.Parent				= this;
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			// Each activation clears the card, reader and contact choices and resets the contact
			// index to 0, so coming back to this panel starts over.
			aNewWiz.CardApp = null;
			aNewWiz.CardReaderName = null;
			aNewWiz.Contact = null;
			aNewWiz.ContactIndex = 0;
			aNewWiz.ContactChanged = false;

			this._FillReaderList();
			string aAppFilter = this._FillAppList();
			// A null result means one application was found and selected, and the selection
			// handler has already written its description.
			if (aAppFilter == null)
				return;

			m_aAppDescriptionLabel.Text = aAppFilter;
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;
			FinSecurityMediaDetectedSmartCardApp aCardApp = (FinSecurityMediaDetectedSmartCardApp) m_aAppComboBox.SelectedItem;

			// Without a selected application OnPanelNext returns false.
			if (aCardApp == null)
				return false;

			// Only the card application and its reader name are kept; the detected wrapper object
			// itself is not stored.
			aNewWiz.CardApp = aCardApp.CardApp;
			aNewWiz.CardReaderName = aCardApp.CardReaderName;
			return true;
		}

		private void AppComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) WizardForm;

			FinSecurityMediaDetectedSmartCardApp aCardApp = (FinSecurityMediaDetectedSmartCardApp) m_aAppComboBox.SelectedItem;

			if (aCardApp == null)
				m_aAppDescriptionLabel.Text = null;
			else
				m_aAppDescriptionLabel.Text = aCardApp.CardApp.Description;

			// Next follows the selection: enabled for any index 0 or above, disabled when nothing
			// is selected.
			_Enable(aNewWiz);
		}

		private void AppRefreshButton_Click(object sender, EventArgs e)
		{
			this._FillReaderList();
			string aNoAppMsg = this._FillAppList();
			if (aNoAppMsg == null)
				return;

			m_aAppDescriptionLabel.Text = aNoAppMsg;
			MessageBox.Show(aNoAppMsg, WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		private void _Enable(FinWizardNewContactForm aNewWiz)
		{
			aNewWiz.NextEnabled = m_aAppComboBox.SelectedIndex >= 0;
		}

		private string _FillAppList()
		{
			FinSecurityMediaDetectedSmartCardApp[] aCardApps = FinSecurityMediaSmartCardFactory.DetectSmartCardApps();

			// A null array is reported as no PC/SC reader; in that case the combo box keeps its
			// previous items.
			if (aCardApps == null)
				return "Es wurde kein PC/SC kompatibler Chipkartenleser gefunden. Bitte installieren Sie die neueste Treibersoftware des Chipkartenlesers. Diese finden Sie auf der Homepage des Herstellers.";

			m_aAppComboBox.Items.Clear();
			m_aAppComboBox.Items.AddRange(aCardApps);

			string aRetVal = null;

			// Zero or several applications both leave the combo box without a selection and return
			// a hint; exactly one is selected at once, e.g. a single detected card gives
			// SelectedIndex 0 and a null return.
			if (aCardApps.Length == 0)
				aRetVal = "Es wurde keine HBCI-Chipkarte gefunden. Bitte legen Sie Ihre HBCI-Chipkarte in einen Chipkartenleser ein und klicken Sie dann auf [Suchen].";
			else if (aCardApps.Length > 1)
				aRetVal = "Es wurden mehrere Chipkartenanwendungen gefunden. Bitte wählen Sie die einzurichtende Chipkartenanwendung aus.";
			else
			{
				m_aAppComboBox.SelectedIndex = 0;
			}

			return aRetVal;
		}

		private int _FillReaderList()
		{
		    m_aReaderListBox.Items.Clear();

			// A null manager means the PC/SC subsystem is not usable; the user gets an error, the
			// list stays empty and the count is 0.
			SCardResourceManager aManager = FinSecurityMediaSmartCard.GetCardResourceManager();
			if (aManager == null)
			{
				MessageBox.Show("Das PC/SC Chipkartensubsystem auf diesem PC funktioniert nicht oder der PC/SC Dienst wurde nicht gestartet. Installieren Sie die Treibersoftware des Chipkartenlesers und stellen Sie sicher, dass der Chipkartenleser funktioniert bevor Sie mit der Einrichtung fortfahren.", WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}

			int aReaderCount = 0;
			try
			{
				// ListReaders fills the list box items directly; any exception is swallowed and
				// leaves the count at 0.
				aReaderCount = aManager.ListReaders(m_aReaderListBox.Items);
			}
			catch
			{
			}

			// Since the catch swallows every exception, the context is released and the manager
			// disposed whenever one was obtained.
			aManager.ReleaseContext();
			aManager.Dispose();
			return aReaderCount;
		}
	}
}
