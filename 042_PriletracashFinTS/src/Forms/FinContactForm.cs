/*
 * Shows a modal dialog for editing a FinContact's name, bank code, user and customer IDs,
 * communication address, security profile, FinTS version, SCA setting, TAN procedure, key or TAN
 * medium, secure PIN entry, and a read-only list of accounts. The constructor builds every control
 * once. ShowDialog(FinContact) stores the contact and reloads the TAN procedures before the fields
 * are filled, because _SelectProtocol picks an entry from that list. _SelectProtocol then enables
 * or disables controls according to PIN/TAN versus media type. Clicking OK runs _ReadOut, which
 * validates every field before writing anything back and closes the dialog only on success. The
 * contact and the profile array bound to the protocol combo are kept in fields shared by these
 * steps.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;

using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Galvira.FinTS;

#endregion
namespace Priletra.cash.FinTS.Forms
{
	/// <summary>
	/// The Contact Properties form, which allows the user to configure and edit FinTS contacts.
	/// </summary>
	public class FinContactForm : FormBase
	{
		// Default constructor
		public FinContactForm() : this(null)
		{
		}

		// Override constructor
		public FinContactForm(string sCaption)
		{
			// A null or empty caption falls back to the default German title.
			if (sCaption == null || sCaption == "")
			{
				sCaption = "FinTS Bankzugang";
			}

			_InitializeComponent(sCaption);
		}

		/// <summary>
		/// ShowDialog reads this value, so set it before that call to keep the Accounts tab hidden.
		/// </summary>
		public bool HideAccounts
		{
			get
			{
				return m_fHideAccounts;
			}

			set
			{
				m_fHideAccounts = value;
			}
		}


		// Initialize Constructor
		private void _InitializeComponent(string sCaption)
		{
			// Instantiate the "static" components in the form.
			m_aTabControl = new TabControl();
			m_aContactTabPage = new TabPage();
			m_aExtrasTabPage = new TabPage();
			m_aAcctsTabPage = new TabPage();
			m_aContactNameLabel = new Label();
			m_aContactNameTextBox = new TextBox();
			m_aUserSubHeader = new Label();
			m_aBankCodeLabel = new Label();
			m_aBankCodeTextBox = new TextBox();
			m_aUserLabel = new Label();
			m_aUserTextBox = new TextBox();
			m_aCustIDLabel = new Label();
			m_aCustIDTextBox = new TextBox();
			m_aOnlineSubHeader = new Label();
			m_aProtocolLabel = new Label();
			m_aProtocolComboBox = new ComboBox();
			m_aVersionLabel = new Label();
			m_aVersionComboBox = new ComboBox();
			m_aScaCheckBox = new CheckBox();
			m_aInternetLabel = new Label();
			m_aInternetTextBox = new TextBox();
			m_aTanProcLabel = new Label();
			m_aTanProcComboBox = new ComboBox();
			m_aKeyFileLabel = new Label();
			m_aKeyFileTextBox = new TextBox();
			m_aBrowseKeyFileButton = new Button();
			m_aCardSubHeader = new Label();
			m_aSecurePinCheckBox = new CheckBox();
			m_aAcctsListView = new ListView();
			m_aOKButton = new Button();
			m_aCancelButton = new Button();

			m_aTabControl.SuspendLayout();
			m_aContactTabPage.SuspendLayout();
			m_aExtrasTabPage.SuspendLayout();
			m_aAcctsTabPage.SuspendLayout();
			this.SuspendLayout();


			// Default Form Properties
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScaleDimensions = new SizeF(96f, 96f);

			// Constant size and anchor variables
			int nWidth = 464;
			int nHeight = 320;
			int nLeft = 16;
			int nLabelWidth = 144;
			int nCtrlLeft = nLeft + nLabelWidth + 16;
			int nCtrlWidth = nWidth - nCtrlLeft - 16;
			int nSubHeadWidth = nWidth - 32;

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.CommandPanelColor;

			FormBorderStyle = FormBorderStyle.Sizable;
			ControlBox = false;
			ShowInTaskbar = false;
			Text = sCaption;
			SizeGripStyle = SizeGripStyle.Hide;

			ClientSize = new Size(488, 384);
			MinimumSize = this.Size;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = m_aOKButton;
			CancelButton = m_aCancelButton;

			// UI Panel Properties
			m_aTabControl.Bounds = new Rectangle(8, 8, 472, 336);
			m_aTabControl.Anchor =
				AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_aTabControl.Parent = this;

			// UI Panel Properties
			m_aContactTabPage.Text = "Eigenschaften";
			m_aContactTabPage.BackColor = FinUI.FormFillColor;
			m_aContactTabPage.Bounds = new Rectangle(0, 0, nWidth, nHeight);
			m_aContactTabPage.Parent = m_aTabControl;

			// UI Panel Properties
			m_aExtrasTabPage.Text = "Extras";
			m_aExtrasTabPage.BackColor = FinUI.FormFillColor;
			m_aExtrasTabPage.Bounds = new Rectangle(0, 0, nWidth, nHeight);
			m_aExtrasTabPage.Parent = m_aTabControl;

			// UI Panel Properties
			m_aAcctsTabPage.Text = "Konten";
			m_aAcctsTabPage.BackColor = FinUI.FormFillColor;
			m_aAcctsTabPage.Bounds = new Rectangle(0, 0, nWidth, nHeight);
			m_aAcctsTabPage.Parent = m_aTabControl;	// Conditionally attached in ShowDialog().

			// Track runtime relative Y offsets related to static positions.
			int nCtrlTop = 16;

			// Label Properties
			m_aContactNameLabel.Font = FinUI.FormFont;
			m_aContactNameLabel.ForeColor = FinUI.LabelColor;
			m_aContactNameLabel.Text = "Bezeichnung:";
			m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aContactNameLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.MaxLength = 256;
			m_aContactNameTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aContactNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Section Header Properties
			nCtrlTop += 24;
			m_aUserSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aUserSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aUserSubHeader.Text = "Benutzerdaten";
			m_aUserSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aUserSubHeader.Bounds = new Rectangle(nLeft, nCtrlTop, nSubHeadWidth, 20);

			// Label Properties
			nCtrlTop += 24;
			m_aBankCodeLabel.Font = FinUI.FormFont;
			m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
			m_aBankCodeLabel.Text = "Bankleitzahl:";
			m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aBankCodeLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.MaxLength = 8;
			m_aBankCodeTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aBankCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aUserLabel.Font = FinUI.FormFont;
			m_aUserLabel.ForeColor = FinUI.LabelColor;
			m_aUserLabel.Text = "Benutzerkennung:";
			m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aUserLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserTextBox.MaxLength = 30;
			m_aUserTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aUserTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aCustIDLabel.Font = FinUI.FormFont;
			m_aCustIDLabel.ForeColor = FinUI.LabelColor;
			m_aCustIDLabel.Text = "Kunden-ID:";
			m_aCustIDLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aCustIDLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aCustIDTextBox.Font = FinUI.FormFont;
			m_aCustIDTextBox.ForeColor = FinUI.ControlForeColor;
			m_aCustIDTextBox.MaxLength = 30;
			m_aCustIDTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aCustIDTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Section Header Properties
			nCtrlTop += 24;
			m_aOnlineSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aOnlineSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aOnlineSubHeader.Text = "";
			m_aOnlineSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aOnlineSubHeader.Bounds = new Rectangle(nLeft, nCtrlTop, nSubHeadWidth, 20);

			// Label Properties
			nCtrlTop += 24;
			m_aProtocolLabel.Font = FinUI.FormFont;
			m_aProtocolLabel.ForeColor = FinUI.LabelColor;
			m_aProtocolLabel.Text = "Sicherheitsprofil:";
			m_aProtocolLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aProtocolLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// ComboBox Properties
			m_aProtocolComboBox.Font = FinUI.FormFont;
			m_aProtocolComboBox.ForeColor = FinUI.ControlForeColor;
			m_aProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aProtocolComboBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aProtocolComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aVersionLabel.Font = FinUI.FormFont;
			m_aVersionLabel.ForeColor = FinUI.LabelColor;
			m_aVersionLabel.Text = "Version:";
			m_aVersionLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aVersionLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// ComboBox Properties
			m_aVersionComboBox.Font = FinUI.FormFont;
			m_aVersionComboBox.ForeColor = FinUI.ControlForeColor;
			m_aVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aVersionComboBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aVersionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_aVersionComboBox.Items.Add("HBCI 2.0.1");
			m_aVersionComboBox.Items.Add("HBCI 2.1");
			m_aVersionComboBox.Items.Add("HBCI 2.2");
			m_aVersionComboBox.Items.Add("FinTS 3.0");

			nCtrlTop += 24;
			m_aScaCheckBox.Font = FinUI.FormFont;
			m_aScaCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aScaCheckBox.Text = "Starke Kundenauthentifizierung (SCA)";
			m_aScaCheckBox.FlatStyle = FlatStyle.System;
			m_aScaCheckBox.ThreeState = true;
			m_aScaCheckBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 24);
			m_aScaCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aInternetLabel.Font = FinUI.FormFont;
			m_aInternetLabel.ForeColor = FinUI.LabelColor;
			m_aInternetLabel.Text = "Internetadresse:";
			m_aInternetLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aInternetLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aInternetTextBox.Font = FinUI.FormFont;
			m_aInternetTextBox.ForeColor = FinUI.ControlForeColor;
			m_aInternetTextBox.MaxLength = 256;
			m_aInternetTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aInternetTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aTanProcLabel.Font = FinUI.FormFont;
			m_aTanProcLabel.ForeColor = FinUI.LabelColor;
			m_aTanProcLabel.Text = "TAN-Verfahren:";
			m_aTanProcLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aTanProcLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// ComboBox Properties
			m_aTanProcComboBox.Font = FinUI.FormFont;
			m_aTanProcComboBox.ForeColor = FinUI.ControlForeColor;
			m_aTanProcComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aTanProcComboBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth, 21);
			m_aTanProcComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Label Properties
			nCtrlTop += 24;
			m_aKeyFileLabel.Font = FinUI.FormFont;
			m_aKeyFileLabel.ForeColor = FinUI.LabelColor;
			m_aKeyFileLabel.Text = "Schlüsseldatei:";
			m_aKeyFileLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aKeyFileLabel.Bounds = new Rectangle(nLeft, nCtrlTop, nLabelWidth, 21);

			// TextBox Properties
			m_aKeyFileTextBox.Font = FinUI.FormFont;
			m_aKeyFileTextBox.ForeColor = FinUI.ControlForeColor;
			m_aKeyFileTextBox.MaxLength = 260;	// MAX_PATH
			m_aKeyFileTextBox.Bounds = new Rectangle(nCtrlLeft, nCtrlTop, nCtrlWidth - 32, 21);
			m_aKeyFileTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// Button Properties
			m_aBrowseKeyFileButton.ForeColor = FinUI.ControlForeColor;
			m_aBrowseKeyFileButton.FlatStyle = FlatStyle.System;
			m_aBrowseKeyFileButton.Text = "…";
			m_aBrowseKeyFileButton.Bounds = new Rectangle(nCtrlLeft + nCtrlWidth - 24, nCtrlTop, 24, 21);
			m_aBrowseKeyFileButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;


			// Section Header Properties
			m_aCardSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aCardSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aCardSubHeader.Text = "Chipkartenunterstützung";
			m_aCardSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aCardSubHeader.Bounds = new Rectangle(nLeft, 16, nSubHeadWidth, 20);

			// CheckBox Properties
			m_aSecurePinCheckBox.Font = FinUI.FormFont;
			m_aSecurePinCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aSecurePinCheckBox.Text = "Sichere PIN-Eingabe";
			m_aSecurePinCheckBox.FlatStyle = FlatStyle.System;
			m_aSecurePinCheckBox.Bounds = new Rectangle(nCtrlLeft, 16 + 24, nCtrlWidth, 24);
			m_aSecurePinCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;


			// ListView class property proto-settings
			m_aAcctsListView.Font = FinUI.FormFont;
			m_aAcctsListView.ForeColor = FinUI.ControlForeColor;
			m_aAcctsListView.BorderStyle = BorderStyle.None;
			m_aAcctsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_aAcctsListView.FullRowSelect = true;
			m_aAcctsListView.MultiSelect = false;
			m_aAcctsListView.Sorting = SortOrder.Ascending;
			m_aAcctsListView.View = View.Details;
			m_aAcctsListView.Dock = DockStyle.Fill;

			// ListView Column Proto-set
			m_aAcctsListView.Columns.Add("Kontonummer", 96, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("BLZ", 64, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kunden-ID", 96, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("IBAN", 160, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("BIC", 96, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kontobezeichnung", 128, HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kontoinhaber", 176, HorizontalAlignment.Left);


			// Button Properties
			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.ForeColor = FinUI.ControlForeColor;
			m_aOKButton.FlatStyle = FlatStyle.System;
			m_aOKButton.Text = "OK";
			m_aOKButton.Bounds = new Rectangle(488 - 96 - 96, 384 - 32, 88, 24);
			m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// Button Properties
			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.ForeColor = FinUI.ControlForeColor;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.Bounds = new Rectangle(488 - 96, 384 - 32, 88, 24);
			m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;


			// AddControl calls
			m_aContactNameLabel.Parent = m_aContactTabPage;
			m_aContactNameTextBox.Parent = m_aContactTabPage;
			m_aUserSubHeader.Parent = m_aContactTabPage;
			m_aBankCodeLabel.Parent = m_aContactTabPage;
			m_aBankCodeTextBox.Parent = m_aContactTabPage;
			m_aUserLabel.Parent = m_aContactTabPage;
			m_aUserTextBox.Parent = m_aContactTabPage;
			m_aCustIDLabel.Parent = m_aContactTabPage;
			m_aCustIDTextBox.Parent = m_aContactTabPage;
			m_aOnlineSubHeader.Parent = m_aContactTabPage;
			m_aProtocolLabel.Parent = m_aContactTabPage;
			m_aProtocolComboBox.Parent = m_aContactTabPage;
			m_aVersionLabel.Parent = m_aContactTabPage;
			m_aVersionComboBox.Parent = m_aContactTabPage;
			m_aScaCheckBox.Parent = m_aContactTabPage;
			m_aTanProcLabel.Parent = m_aContactTabPage;
			m_aTanProcComboBox.Parent = m_aContactTabPage;
			m_aInternetLabel.Parent = m_aContactTabPage;
			m_aInternetTextBox.Parent = m_aContactTabPage;
			m_aKeyFileLabel.Parent = m_aContactTabPage;
			m_aKeyFileTextBox.Parent = m_aContactTabPage;
			m_aBrowseKeyFileButton.Parent = m_aContactTabPage;
			m_aCardSubHeader.Parent = m_aExtrasTabPage;
			m_aSecurePinCheckBox.Parent = m_aExtrasTabPage;
			m_aAcctsListView.Parent = m_aAcctsTabPage;
			m_aOKButton.Parent = this;
			m_aCancelButton.Parent = this;


			// TabControl
			m_aTabControl.ResumeLayout(false);

			// Form 
			m_aContactTabPage.ResumeLayout(false);
			m_aExtrasTabPage.ResumeLayout(false);
			m_aAcctsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

			// Hook up event handlers
			m_aVersionComboBox.SelectedIndexChanged += VersionComboBox_SelectedIndexChanged;
			m_aBrowseKeyFileButton.Click += BrowseKeyFileButton_Click;
			m_aOKButton.Click += OKButton_Click;
		}


		// ShowDialog()
		public DialogResult ShowDialog(FinContact aContact)
		{
			// Track/Set member field
			m_aContact = aContact;

			// Reset the TAN procedure entries as early as possible, so SelectProtocol() can set the right one.
			_ResetTanProcs();

			// Populate form fields
			m_aContactNameTextBox.Text = aContact.ContactName;
			m_aBankCodeTextBox.Text = aContact.BankCode;
			m_aUserTextBox.Text = aContact.UserID;
			m_aCustIDTextBox.Text = aContact.DefaultCustID;
			m_aInternetTextBox.Text = aContact.CommAddress;

			// For PIN/TAN contacts the box holds the TAN medium name, and otherwise the security
			// media ID. For MediaFile contacts _SelectProtocol replaces this text with a fixed
			// notice.
			if (aContact.IsPinTan)
			{
				m_aKeyFileTextBox.Text = aContact.TanMediaName;
			}
			else
			{
				m_aKeyFileTextBox.Text = aContact.SecurityMediaID;
			}

			// Setting the version index afterwards raises VersionComboBox_SelectedIndexChanged
			// when the index changes. For a PIN/TAN contact at version 220 this leaves SCA
			// unchecked and disabled, and at 300 it keeps SCA enabled.
			_SelectProtocol(aContact);
			_SetFinTSVersion(aContact.FinTSVersion);

			// Secure PIN entry applies only to card media. In every other case it is disabled and
			// cleared, so _ReadOut leaves EnableSecurePinEntry untouched.
			if (aContact.SecurityMediaType == FinSecurityMediaType.Card)
			{
				m_aSecurePinCheckBox.Enabled = true;
				m_aSecurePinCheckBox.Checked = aContact.EnableSecurePinEntry;
			}
			else
			{
				m_aSecurePinCheckBox.Enabled = false;
				m_aSecurePinCheckBox.Checked = false;
			}

			
			// Conditionally display the Accounts TabPage and verify that it is available.
			if (m_fHideAccounts || aContact.UPD == null)
			{

				// Hiding the Accounts TabPage is equivalent to parenting it to a null.
				m_aAcctsTabPage.Parent = null;
			}
			else
			{
				// The list is cleared first so that calling ShowDialog again on the same instance
				// does not duplicate rows.
				m_aAcctsListView.Items.Clear();
				foreach (FinAcctInfo aFinAcctInfo in aContact.UPD)
				{

					ListView.ListViewItemCollection aList = m_aAcctsListView.Items;
					// Turning off UseItemStyleForSubItems keeps the bold font on the
					// account-number column only.
					ListViewItem aItem = new ListViewItem()
					{
						Text = aFinAcctInfo.AcctNo,
						Font = FinUI.FormBoldFont,
						UseItemStyleForSubItems = false
					};

					// Sub-items must be added in column order: BLZ, Kunden-ID, IBAN, BIC,
					// Kontobezeichnung, Kontoinhaber.
					aItem.SubItems.Add(aFinAcctInfo.BankCode);
					aItem.SubItems.Add(aFinAcctInfo.CustID);
					aItem.SubItems.Add(aFinAcctInfo.IBAN);
					aItem.SubItems.Add(aFinAcctInfo.BIC);
					aItem.SubItems.Add(aFinAcctInfo.AcctName);
					aItem.SubItems.Add(aFinAcctInfo.AcctHolderName);

					aList.Add(aItem);

				}
				// This re-attaches the tab if an earlier call on this instance detached it.
				m_aAcctsTabPage.Parent = m_aTabControl;
			}

			// Force the Contact Properties page open.
			m_aTabControl.SelectedIndex = 0;

			// Display form to user
			return ShowDialog();   // sets this.DialogResult appropriately.
		}


		/// <summary>
		/// Applies only to PIN/TAN contacts. A version of 300 or higher enables the SCA box; a
		/// lower version resets it to Unchecked and disables it, so _ReadOut then stores Auto.
		/// </summary>
		private void VersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_aContact.IsPinTan)
				return;
			if (_GetFinTSVersion() >= 300)
			{
				m_aScaCheckBox.Enabled = true;
			}
			else
			{
				m_aScaCheckBox.CheckState = CheckState.Unchecked;
				m_aScaCheckBox.Enabled = false;
			}
		}


		/// <summary>
		/// A null path means the browse was cancelled, and the text box is left unchanged.
		/// </summary>
		private void BrowseKeyFileButton_Click(object sender, EventArgs e)
		{
			string sPathname = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text, false);
			if (sPathname == null)
				return;

			m_aKeyFileTextBox.Text = sPathname;
		}


		// OK Button (Click)
		private void OKButton_Click(object sender, EventArgs e)
		{
			// Validate and store the input.
			if (_ReadOut() == false)
				return;

			// Setting DialogResult closes the modal form. The OK button has no DialogResult of its
			// own, so a failed validation keeps the dialog open.
			this.DialogResult = DialogResult.OK;
		}
		
		
		/// <summary>
		/// Derives the section header text and the enabled state of each control. For example,
		/// PIN/TAN at version 220 gives "HBCI+ PIN/TAN" with SCA disabled. For PIN/TAN the protocol
		/// combo is disabled, so _ReadOut keeps the existing security procedure.
		/// </summary>
		private void _SelectProtocol(FinContact aContact)
		{
			string sOnline = "FinTS";
			if (aContact.IsPinTan)
			{
				if (aContact.FinTSVersion >= 300)
				{
					sOnline = "FinTS PIN/TAN";
					// Required maps to Checked, NotRequired to Unchecked, and any other value to
					// Indeterminate. _ReadOut applies the reverse mapping.
					switch (aContact.StrongCustomerAuthentication)
					{
						case FinContactSCA.Required:
							m_aScaCheckBox.CheckState = CheckState.Checked;
							break;

						case FinContactSCA.NotRequired:
							m_aScaCheckBox.CheckState = CheckState.Unchecked;
							break;

						default:
							m_aScaCheckBox.CheckState = CheckState.Indeterminate;
							break;
					}
					m_aScaCheckBox.Enabled = true;
				}
				else
				{
					sOnline = "HBCI+ PIN/TAN";
					m_aScaCheckBox.CheckState = CheckState.Unchecked;
					m_aScaCheckBox.Enabled = false;
				}
				m_aTanProcComboBox.Enabled = true;
				// Depends on _ResetTanProcs having filled the combo already.
				_SetTanProc(aContact.SecurityFunction);

				m_aProtocolComboBox.Enabled = false;

				m_aKeyFileLabel.Text = "TAN-Medium:";
				m_aKeyFileTextBox.Enabled = true;
				m_aBrowseKeyFileButton.Enabled = false;
			}
			else
			{
				m_aScaCheckBox.CheckState = CheckState.Unchecked;
				m_aScaCheckBox.Enabled = false;
				m_aTanProcComboBox.Enabled = false;
				// Clearing the selection makes _GetTanProc return 0 for contacts that are not
				// PIN/TAN.
				m_aTanProcComboBox.SelectedIndex = -1;

				// A media type not listed here keeps the header "FinTS" and leaves the key
				// controls in whatever state an earlier call set.
				switch (aContact.SecurityMediaType)
				{
					case FinSecurityMediaType.KeyFile:
						sOnline = "HBCI Schlüsseldatei";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Schlüsseldatei:";
						m_aKeyFileTextBox.Enabled = true;
						m_aBrowseKeyFileButton.Enabled = true;
						break;

					case FinSecurityMediaType.Card:
						sOnline = "HBCI Chipkarte";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Chipkarte-ID:";
						m_aKeyFileTextBox.Enabled = false;
						m_aBrowseKeyFileButton.Enabled = false;
						break;

					case FinSecurityMediaType.MediaFile:
						sOnline = "HBCI RSA-Schlüssel";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Schlüssel:";
						// The text box is disabled, so _ReadOut never writes this notice back to
						// the contact.
						m_aKeyFileTextBox.Text = "In Zugangsdaten gespeichert";
						m_aKeyFileTextBox.Enabled = false;
						m_aBrowseKeyFileButton.Enabled = false;
						break;
				}
			}

			// Load legal protocol list and select appropriate item
			m_vProfiles = _DetermineAvailableProfiles(aContact);
			// _DetermineAvailableProfiles always includes the current profile, so IndexOf finds it
			// under the same default equality used by Contains.
			m_aProtocolComboBox.DataSource = m_vProfiles;
			m_aProtocolComboBox.SelectedIndex = Array.IndexOf(m_vProfiles, aContact.SecurityProfile);

			m_aOnlineSubHeader.Text = sOnline;
		}

		/// <summary>
		/// Maps 201, 210, 220 and 300 to indexes 0 to 3. Any other value clears the selection, and
		/// _GetFinTSVersion then returns 0.
		/// </summary>
		private void _SetFinTSVersion(int nFinTSVersion)
		{
			switch (nFinTSVersion)
			{
				case 201:
					m_aVersionComboBox.SelectedIndex = 0;
					break;

				case 210:
					m_aVersionComboBox.SelectedIndex = 1;
					break;

				case 220:
					m_aVersionComboBox.SelectedIndex = 2;
					break;

				case 300:
					m_aVersionComboBox.SelectedIndex = 3;
					break;

				default:
					m_aVersionComboBox.SelectedIndex = -1;	// None selected!
					break;
			}
		}

		/// <summary>
		/// Reverse of _SetFinTSVersion: no selection, index -1, yields 0.
		/// </summary>
		private int _GetFinTSVersion()
		{
			switch (m_aVersionComboBox.SelectedIndex)
			{
				case 0:
					return 201;

				case 1:
					return 210;

				case 2:
					return 220;

				case 3:
					return 300;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Linear search where the first item with a matching SecurityFunction is selected; if none
		/// matches, the selection is cleared. Every item must be a FinTanProcInfo for the cast to
		/// hold.
		/// </summary>
		private void _SetTanProc(int nSecFunc)
		{
			for (int nProc = 0; nProc < m_aTanProcComboBox.Items.Count; nProc++)
			{
				if (((FinTanProcInfo)m_aTanProcComboBox.Items[nProc]).SecurityFunction == nSecFunc)
				{
					m_aTanProcComboBox.SelectedIndex = nProc;
					return;
				}
			}

			m_aTanProcComboBox.SelectedIndex = -1;
		}

		private int _GetTanProc()
		{
			FinTanProcInfo aSel = (FinTanProcInfo)m_aTanProcComboBox.SelectedItem;
			if (aSel != null)
				return aSel.SecurityFunction;
			else
				return 0;
		}

		/// <summary>
		/// Reads m_aContact, so ShowDialog sets that field first. The list stays empty when there
		/// is no BPD, the contact is not PIN/TAN, or no allowed procedures come back.
		/// </summary>
		private void _ResetTanProcs()
		{
			m_aTanProcComboBox.Items.Clear();
			if (m_aContact.BPD == null || !m_aContact.IsPinTan)
				return;

			FinTanProcInfo[] vList = FinTanProcInfo.GetAllowedTanProcs(m_aContact);
			if (vList == null)
				return;

			m_aTanProcComboBox.Items.AddRange(vList);
		}


		/// <summary>
		/// Checks run in order. The first failure shows a message (except for the address check),
		/// focuses the field, and returns false before the contact is changed. The contact is
		/// updated only after every check passes.
		/// </summary>
		private bool _ReadOut()
		{
			string sContactName = m_aContactNameTextBox.Text.Trim();
			string sBankCode = m_aBankCodeTextBox.Text.Trim();
			string sUserID = m_aUserTextBox.Text.Trim();
			string sCustID = m_aCustIDTextBox.Text.Trim();

			string sCommAddr = m_aInternetTextBox.Text.Trim();

			string sKeyFilePath = m_aKeyFileTextBox.Text.Trim();


			if (sContactName == "")
			{
				MessageBox.Show
				(
					"Bitte geben Sie eine Bezeichnung für diesen Bankzugang ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aContactNameTextBox.Select();
				return false;
			}

			if (sContactName.IndexOfAny(g_vchInvalidChars) >= 0)
			{
				MessageBox.Show
				(
					"Die eingegebene Bezeichnung enthält nicht erlaubte Sonderzeichen. Bitte geben Sie eine Bezeichnung möglichst ohne Sonderzeichen ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}

			// Requires exactly eight digits after trimming: "1234567" fails on length, "1234567A"
			// fails on digits.
			if (sBankCode.Length != 8 || !FinUtil.IsDigits(sBankCode))
			{
				MessageBox.Show
				(
					"Die angegebene Bankleitzahl ist ungültig. Bitte geben Sie eine Bankleitzahl mit genau acht Ziffern ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aBankCodeTextBox.SelectAll();
				m_aBankCodeTextBox.Select();
				return false;
			}

			if (sUserID == "")
			{
				MessageBox.Show
				(
					"Bitte geben Sie eine Benutzerkennung, bzw. Anmeldekontonummer für diesen Bankzugang ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aUserTextBox.Select();
				return false;
			}

			if (sUserID.Length > 30)
			{
				MessageBox.Show
				(
					"Die Benutzerkennung kann nicht länger als 30 Zeichen sein. Bitte geben Sie eine kürzere Benutzerkennung ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aUserTextBox.SelectAll();
				m_aUserTextBox.Select();
				return false;
			}

			if (sCustID.Length > 30)
			{
				MessageBox.Show
				(
					"Die Kunden-ID kann nicht länger als 30 Zeichen sein. Bitte geben Sie eine kürzere Kunden-ID ein.",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information
				);

				m_aCustIDTextBox.SelectAll();
				m_aCustIDTextBox.Select();
				return false;
			}

			FinCommService aCommService = m_aContact.CommService;
			// No message is shown here on failure; the method only selects the address field.
			if (!FinAdmin.ValidateCommAddress(aCommService, sCommAddr))
			{
				m_aInternetTextBox.SelectAll();
				m_aInternetTextBox.Select();
				return false;
			}

			// File checks run only for key-file media whose path box is enabled.
			if (m_aKeyFileTextBox.Enabled)
			{
				if (m_aContact.SecurityMediaType == FinSecurityMediaType.KeyFile)
				{
					if (sKeyFilePath == "")
					{
						MessageBox.Show
						(
							"Bitte wählen Sie die Schlüsseldatei für diesen Bankzugang.",
							this.Text,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information
						);

						m_aKeyFileTextBox.SelectAll();
						m_aKeyFileTextBox.Select();
						return false;
					}

					char[] vchInvalid = Path.GetInvalidPathChars();
					if (sKeyFilePath.IndexOfAny(vchInvalid) >= 0)
					{
						MessageBox.Show
						(
							"In der Pfadangabe zur Schlüsseldatei sind ungültige Sonderzeichen enthalten. Bitte geben Sie einen gültigen Dateinamen ein.",
							this.Text,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information
						);

						m_aKeyFileTextBox.SelectAll();
						m_aKeyFileTextBox.Select();
						return false;
					}

					// A missing file and any exception during the check each ask for confirmation.
					// Button2 (Cancel) is the default, so pressing Enter keeps the dialog open.
					try
					{
						if (!File.Exists(sKeyFilePath))
						{
							if
							(
								MessageBox.Show
								(
									"Die gewählte Schlüsseldatei existiert nicht. Wollen Sie die Pfadangabe für die Schlüsseldatei dennoch übernehmen?",
									this.Text,
									MessageBoxButtons.OKCancel,
									MessageBoxIcon.Question,
									MessageBoxDefaultButton.Button2
								)
								!= DialogResult.OK
							)
							{
								m_aKeyFileTextBox.SelectAll();
								m_aKeyFileTextBox.Select();
								return false;
							}
						}
					}
					catch
					{
						if
						(
							MessageBox.Show
							(
								"Auf die gewählte Schlüsseldatei kann nicht zugegriffen werden. Wollen Sie die Pfadangabe für die Schlüsseldatei dennoch übernehmen?",
								this.Text,
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2
							)
							!= DialogResult.OK
						)
						{
							m_aKeyFileTextBox.SelectAll();
							m_aKeyFileTextBox.Select();
							return false;
						}
					}
				}
			}

			// Read before any contact property is changed.
			int nSecFunc = _GetTanProc();

			// Update FinContact
			m_aContact.ContactName = sContactName;
			m_aContact.BankCode = sBankCode;
			m_aContact.UserID = sUserID;
			// An empty customer ID is stored as null.
			m_aContact.DefaultCustID = (sCustID == "" ? null : sCustID);
			m_aContact.FinTSVersion = _GetFinTSVersion();

			if (m_aScaCheckBox.Enabled)
			{
				switch (m_aScaCheckBox.CheckState)
				{
					case CheckState.Unchecked:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.NotRequired;
						break;
					case CheckState.Checked:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.Required;
						break;
					default:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.Auto;
						break;
				}
			}
			else
			{
				// This ensures that AutoSCA is enabled when the user switches
				// from a PIN/TAN context to an HBCI+ context.
				m_aContact.StrongCustomerAuthentication = FinContactSCA.Auto;
			}

			if (m_aContact.SecurityFunction != nSecFunc)
			{
				m_aContact.SecurityFunction = nSecFunc;
			}

			m_aContact.SetCommService(aCommService, sCommAddr);
			// HTTPS gets the "MIM" filter function; every other service clears it with null.
			if (aCommService == FinCommService.HTTPS)
			{
				m_aContact.SetFilterFunction("MIM");
			}
			else
			{
				m_aContact.SetFilterFunction(null);
			}

			// For PIN/TAN an empty medium name becomes null. Card and MediaFile contacts have the
			// box disabled, so nothing is written.
			if (m_aKeyFileTextBox.Enabled)
			{
				if (m_aContact.SecurityMediaType == FinSecurityMediaType.KeyFile)
				{
					m_aContact.SecurityMediaID = sKeyFilePath;
				}
				else
				{
					if (m_aContact.IsPinTan)
					{
						m_aContact.TanMediaName = (sKeyFilePath == "") ? null : sKeyFilePath;
					}
				}
			}

			// The bounds check skips the update when nothing is selected (index -1).
			if (m_aProtocolComboBox.Enabled)
			{
				int nProtIdx = m_aProtocolComboBox.SelectedIndex;
				if (nProtIdx >=0 && nProtIdx < m_vProfiles.Length)
				{
					m_aContact.SecurityProcCode = m_vProfiles[nProtIdx].SecurityProcCode;
					m_aContact.SecurityProcVersion = m_vProfiles[nProtIdx].SecurityProcVersion;
				}
			}

			if (m_aSecurePinCheckBox.Enabled)
			{
				m_aContact.EnableSecurePinEntry = m_aSecurePinCheckBox.Checked;
			}

			return true;
		}

		/// <summary>
		/// When both sources exist the result is their intersection; when one is null it is the
		/// other; when both are null it is empty. The current profile is then appended. Example:
		/// BPD {A,B,C}, media {B,C,D}, current A gives {B,C,A}.
		/// </summary>
		private FinSecurityProfile[] _DetermineAvailableProfiles(FinContact aContact)
		{
			FinSecurityProfile[] vBpdProfiles = aContact.BPD?.SecurityMethodParam?.SecurityProfiles;
			FinSecurityProfile[] vMediaProfiles = aContact.SecurityMedia?.SecurityProfiles;

			// Available profiles specified by contact should be the intersect of BPD and Media
			List<FinSecurityProfile> aSecurityProfiles =
				vBpdProfiles == null || vMediaProfiles == null
					? vBpdProfiles == null
						? vMediaProfiles == null
							? new List<FinSecurityProfile>()
							: new List<FinSecurityProfile>(vMediaProfiles)
						: new List<FinSecurityProfile>(vBpdProfiles)
					: new List<FinSecurityProfile>(vBpdProfiles.Intersect(vMediaProfiles));

			// Ensure that the current profile is in the list, even if it seems invalid
			if (!aSecurityProfiles.Contains(aContact.SecurityProfile))
			{
				aSecurityProfiles.Add(aContact.SecurityProfile);
			}

			// Materialize the current list of profiles, and return as array
			return aSecurityProfiles.ToArray();
		}

		/// <summary>
		/// Characters rejected in a contact name.
		/// </summary>
		private static readonly char[] g_vchInvalidChars = new char[]
			{ '"', '<', '>', '|', '\\', '/', ';', ':', '*', '?',};

		// Member fields
		private FinContact m_aContact;
		private bool m_fHideAccounts;

		/// <summary>
		/// Bound to the protocol combo. _ReadOut indexes this array by the combo's selection, so
		/// both must come from the same _SelectProtocol call.
		/// </summary>
		private FinSecurityProfile[] m_vProfiles;


		private TabControl m_aTabControl;

		private TabPage m_aContactTabPage;
		private TabPage m_aExtrasTabPage;
		private TabPage m_aAcctsTabPage;

		private Label m_aContactNameLabel;
		private TextBox m_aContactNameTextBox;

		private Label m_aUserSubHeader;
		private Label m_aBankCodeLabel;
		private TextBox m_aBankCodeTextBox;
		private Label m_aUserLabel;
		private TextBox m_aUserTextBox;
		private Label m_aCustIDLabel;
		private TextBox m_aCustIDTextBox;

		private Label m_aOnlineSubHeader;
		private Label m_aProtocolLabel;
		private ComboBox m_aProtocolComboBox;

		private Label m_aVersionLabel;
		private ComboBox m_aVersionComboBox;
		private CheckBox m_aScaCheckBox;

		private Label m_aInternetLabel;
		private TextBox m_aInternetTextBox;

		private Label m_aTanProcLabel;
		private ComboBox m_aTanProcComboBox;

		private Label m_aKeyFileLabel;
		private TextBox m_aKeyFileTextBox;
		private Button m_aBrowseKeyFileButton;

		private Label m_aCardSubHeader;
		private CheckBox m_aSecurePinCheckBox;

		private ListView m_aAcctsListView;
		private Button m_aOKButton;
		private Button m_aCancelButton;
	}
}
