/*
 * Presents a modal dialog that loads the settings of one FinContact into controls, lets the user
 * edit them, and writes them back only when every check passes. ShowDialog(FinContact) stores the
 * contact, fills the TAN procedure list and the controls, and then runs the form modally.
 * _SelectProtocol decides which controls are enabled, and that enabled state later tells _ReadOut
 * which contact properties to write. The OK handler closes the dialog only when _ReadOut succeeds.
 * Changing the version combo re-evaluates the SCA checkbox for PIN/TAN contacts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Galvira.FinTS.Forms
{
	/// <summary>
	/// Dialog for editing the settings of an FinTS contact. Intended to be used
	/// together with an instance of the FinContact class.
	/// </summary>
	public class FinContactForm : Form
	{
		/// <summary>
		/// Passes null so the constructor below substitutes its default caption.
		/// </summary>
		public FinContactForm() : this(null)
		{
		}

		public FinContactForm(string sCaption)
		{
			// A null or empty caption falls back to the built-in German title.
			if (sCaption == null || sCaption == "")
			{
				sCaption = "FinTS Bankzugang";
			}

			_InitializeComponent(sCaption);
		}

		/// <summary>
		/// Gets or sets whether the list of bank accounts (if any) will be hidden
		/// in the dialog box. By default the list of accounts is shown.
		/// </summary>
		public bool HideAccounts
		{
			// Read only inside ShowDialog(FinContact), so a change takes effect on the next call.
			get {return m_fHideAccounts;}
			set {m_fHideAccounts = value;}
		}

		/// <summary>
		/// Builds every control in code, using a two-column grid. Labels start at nLeft 16 and are
		/// 144 wide. Inputs start at nDivLeft 16+144+16 = 176 and are nRight 464-176-16 = 272 wide.
		/// Each row moves nTop down by 24. nBottom (464-32 = 432) serves as the width of the
		/// sub-headers. MinimumSize is copied from the initial size, so the form can grow but not
		/// shrink. The Cancel button carries DialogResult.Cancel; OK has none, so closing on OK
		/// depends on OKButton_Click.
		/// </summary>
		private void _InitializeComponent(string sCaption)
		{
			// Initialize form layout

			this.m_aTabControl = new TabControl();
				this.m_aContactTabPage = new TabPage();
				this.m_aExtrasTabPage = new TabPage();
				this.m_aAcctsTabPage = new TabPage();

			// Initialize components on "Contact" tab page

			this.m_aContactNameLabel = new Label();
			this.m_aContactNameTextBox = new TextBox();
			this.m_aUserSubHeader = new Label();
			this.m_aBankCodeLabel = new Label();
			this.m_aBankCodeTextBox = new TextBox();
			this.m_aUserLabel = new Label();
			this.m_aUserTextBox = new TextBox();
			this.m_aCustIDLabel = new Label();
			this.m_aCustIDTextBox = new TextBox();
			this.m_aOnlineSubHeader = new Label();
			this.m_aProtocolLabel = new Label();
			this.m_aProtocolComboBox = new ComboBox();
			this.m_aVersionLabel = new Label();
			this.m_aVersionComboBox = new ComboBox();
				this.m_aScaCheckBox = new CheckBox();
			this.m_aInternetLabel = new Label();
			this.m_aInternetTextBox = new TextBox();
			this.m_aTanProcLabel = new Label();
			this.m_aTanProcComboBox = new ComboBox();
			this.m_aKeyFileLabel = new Label();
			this.m_aKeyFileTextBox = new TextBox();
			this.m_aBrowseKeyFileButton = new Button();

			// Initialize components on "Extras" tab page

			this.m_aCardSubHeader = new Label();
			this.m_aSecurePinCheckBox = new CheckBox();

			// Initialize components on "Accounts" tab page
			
			this.m_aAcctsListView = new ListView();

			// Initialize components on form itself
			
			this.m_aOKButton = new Button();
			this.m_aCancelButton = new Button();

			// Set up general form layout
			this.m_aTabControl.SuspendLayout();
			this.m_aContactTabPage.SuspendLayout();
			this.m_aExtrasTabPage.SuspendLayout();
			this.m_aAcctsTabPage.SuspendLayout();
			this.SuspendLayout();

			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96f,96f);

			// Set up tab page layout

			int nTabPageWidth = 464, nTabPageHeight = 320;
			int nLeft = 16, nDivLeft = nLeft + 144 + 16, nRight = nTabPageWidth - nDivLeft - 16, nBottom = nTabPageWidth - 32;

			// Set up form layout

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.CommandPanelColor;

			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = sCaption;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.ClientSize = new Size(488, 384);
			this.MinimumSize = this.Size;
			this.StartPosition = FormStartPosition.CenterParent;

			// Set up default buttons

			this.AcceptButton = m_aOKButton;
			this.CancelButton = m_aCancelButton;

			// Set up tab control

			m_aTabControl.Bounds = new Rectangle(8,8, 472,336);
			m_aTabControl.Anchor = AnchorStyles.Left | AnchorStyles.Top
				| AnchorStyles.Right | AnchorStyles.Bottom;
			m_aTabControl.Parent = this;

			// Set up "Contact" tab page

			m_aContactTabPage.Text = "Eigenschaften";
			m_aContactTabPage.BackColor = FinUI.FormFillColor;
			m_aContactTabPage.Bounds = new Rectangle(0,0, nTabPageWidth,nTabPageHeight);
			m_aContactTabPage.Parent = m_aTabControl;

			// Set up "Extras" tab page

			m_aExtrasTabPage.Text = "Extras";
			m_aExtrasTabPage.BackColor = FinUI.FormFillColor;
			m_aExtrasTabPage.Bounds = new Rectangle(0,0, nTabPageWidth,nTabPageHeight);
			m_aExtrasTabPage.Parent = m_aTabControl;

			// Set up "Accounts" tab page

			m_aAcctsTabPage.Text = "Konten";
			m_aAcctsTabPage.BackColor = FinUI.FormFillColor;
			m_aAcctsTabPage.Bounds = new Rectangle(0,0, nTabPageWidth,nTabPageHeight);
			m_aAcctsTabPage.Parent = m_aTabControl;

			// Build subcontrols on "Contact" tab page

			int nTop = 16;

			m_aContactNameLabel.Font = FinUI.FormFont;
			m_aContactNameLabel.ForeColor = FinUI.LabelColor;
			m_aContactNameLabel.Text = "Bezeichnung:";
			m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aContactNameLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.MaxLength = 256;
			m_aContactNameTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aContactNameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aUserSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aUserSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aUserSubHeader.Text = "Benutzerdaten";
			m_aUserSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aUserSubHeader.Bounds = new Rectangle(nLeft,nTop, nBottom,20);

						nTop += 24;

			m_aBankCodeLabel.Font = FinUI.FormFont;
			m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
			m_aBankCodeLabel.Text = "Bankleitzahl:";
			m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aBankCodeLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.MaxLength = 8;
			m_aBankCodeTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aBankCodeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aUserLabel.Font = FinUI.FormFont;
			m_aUserLabel.ForeColor = FinUI.LabelColor;
			m_aUserLabel.Text = "Benutzerkennung:";
			m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aUserLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserTextBox.MaxLength = 30;
			m_aUserTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aUserTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aCustIDLabel.Font = FinUI.FormFont;
			m_aCustIDLabel.ForeColor = FinUI.LabelColor;
			m_aCustIDLabel.Text = "Kunden-ID:";
			m_aCustIDLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aCustIDLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aCustIDTextBox.Font = FinUI.FormFont;
			m_aCustIDTextBox.ForeColor = FinUI.ControlForeColor;
			m_aCustIDTextBox.MaxLength = 30;
			m_aCustIDTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aCustIDTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aOnlineSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aOnlineSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aOnlineSubHeader.Text = "";	//Online-Banking
			m_aOnlineSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aOnlineSubHeader.Bounds = new Rectangle(nLeft,nTop, nBottom,20);

						nTop += 24;

			m_aProtocolLabel.Font = FinUI.FormFont;
			m_aProtocolLabel.ForeColor = FinUI.LabelColor;
			m_aProtocolLabel.Text = "Sicherheitsprofil:";
			m_aProtocolLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aProtocolLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aProtocolComboBox.Font = FinUI.FormFont;
			m_aProtocolComboBox.ForeColor = FinUI.ControlForeColor;
			m_aProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aProtocolComboBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aProtocolComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aVersionLabel.Font = FinUI.FormFont;
			m_aVersionLabel.ForeColor = FinUI.LabelColor;
			m_aVersionLabel.Text = "Version:";
			m_aVersionLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aVersionLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aVersionComboBox.Font = FinUI.FormFont;
			m_aVersionComboBox.ForeColor = FinUI.ControlForeColor;
			m_aVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aVersionComboBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aVersionComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			m_aVersionComboBox.Items.Add("HBCI 2.0.1");
			m_aVersionComboBox.Items.Add("HBCI 2.1");
			m_aVersionComboBox.Items.Add("HBCI 2.2");
			m_aVersionComboBox.Items.Add("FinTS 3.0");

						nTop += 24;

			m_aScaCheckBox.Font = FinUI.FormFont;
			m_aScaCheckBox.ForeColor = FinUI.ControlForeColor;
				m_aScaCheckBox.Text = "Starke Kundenauthentifizierung (SCA)";
			m_aScaCheckBox.FlatStyle = FlatStyle.System;
				m_aScaCheckBox.ThreeState = true;
			m_aScaCheckBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,24);
			m_aScaCheckBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aInternetLabel.Font = FinUI.FormFont;
			m_aInternetLabel.ForeColor = FinUI.LabelColor;
			m_aInternetLabel.Text = "Internetadresse:";
			m_aInternetLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aInternetLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aInternetTextBox.Font = FinUI.FormFont;
			m_aInternetTextBox.ForeColor = FinUI.ControlForeColor;
			m_aInternetTextBox.MaxLength = 256;
			m_aInternetTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aInternetTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aTanProcLabel.Font = FinUI.FormFont;
			m_aTanProcLabel.ForeColor = FinUI.LabelColor;
			m_aTanProcLabel.Text = "TAN-Verfahren:";
			m_aTanProcLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aTanProcLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aTanProcComboBox.Font = FinUI.FormFont;
			m_aTanProcComboBox.ForeColor = FinUI.ControlForeColor;
			m_aTanProcComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aTanProcComboBox.Bounds = new Rectangle(nDivLeft,nTop, nRight,21);
			m_aTanProcComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

						nTop += 24;

			m_aKeyFileLabel.Font = FinUI.FormFont;
			m_aKeyFileLabel.ForeColor = FinUI.LabelColor;
			m_aKeyFileLabel.Text = "Schlüsseldatei:";
			m_aKeyFileLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aKeyFileLabel.Bounds = new Rectangle(nLeft,nTop, nDivLeft - 16 - nLeft,21);

			m_aKeyFileTextBox.Font = FinUI.FormFont;
			m_aKeyFileTextBox.ForeColor = FinUI.ControlForeColor;
			m_aKeyFileTextBox.MaxLength = 260;
			m_aKeyFileTextBox.Bounds = new Rectangle(nDivLeft,nTop, nRight-32,21);
			m_aKeyFileTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

			m_aBrowseKeyFileButton.ForeColor = FinUI.ControlForeColor;
			m_aBrowseKeyFileButton.FlatStyle = FlatStyle.System;
			m_aBrowseKeyFileButton.Text = "...";
			m_aBrowseKeyFileButton.Bounds = new Rectangle(nDivLeft+nRight-24,nTop, 24,21);
			m_aBrowseKeyFileButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;

			m_aVersionComboBox.SelectedIndexChanged +=
				new EventHandler(this.VersionComboBox_SelectedIndexChanged);
			m_aBrowseKeyFileButton.Click +=
				new EventHandler(this.BrowseKeyFileButton_Click);

			// Build subcontrols on "Extras" tab page

			m_aCardSubHeader.Font = FinUI.SubHeadingTextFont;
			m_aCardSubHeader.ForeColor = FinUI.SubHeadingTextColor;
			m_aCardSubHeader.Text = "Chipkartenunterstützung";
			m_aCardSubHeader.TextAlign = ContentAlignment.MiddleLeft;
			m_aCardSubHeader.Bounds = new Rectangle(nLeft,16, nBottom,20);

			m_aSecurePinCheckBox.Font = FinUI.FormFont;
			m_aSecurePinCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aSecurePinCheckBox.Text = "Sichere PIN-Eingabe";
			m_aSecurePinCheckBox.FlatStyle = FlatStyle.System;
			m_aSecurePinCheckBox.Bounds = new Rectangle(nDivLeft,40, nRight,24);
			m_aSecurePinCheckBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

			// Build subcontrol on "Accounts" tab page
			
			m_aAcctsListView.Font = FinUI.FormFont;
			m_aAcctsListView.ForeColor = FinUI.ControlForeColor;

			m_aAcctsListView.BorderStyle = BorderStyle.None;
			m_aAcctsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_aAcctsListView.FullRowSelect = true;
			m_aAcctsListView.MultiSelect = false;
			m_aAcctsListView.Sorting = SortOrder.Ascending;
			m_aAcctsListView.View = View.Details;

			m_aAcctsListView.Dock = DockStyle.Fill;
			m_aAcctsListView.Columns.Add("Kontonummer", 96,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("BLZ", 64,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kunden-ID", 96,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("IBAN", 160,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("BIC", 96,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kontobezeichnung", 128,
				HorizontalAlignment.Left);
			m_aAcctsListView.Columns.Add("Kontoinhaber", 176,
				HorizontalAlignment.Left);

			// Build subcontrols on form
			
			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.ForeColor = FinUI.ControlForeColor;
			m_aOKButton.FlatStyle = FlatStyle.System;
			m_aOKButton.Text = "OK";
			m_aOKButton.Bounds = new Rectangle(296,352, 88,24);
			m_aOKButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			m_aOKButton.Click +=
				new EventHandler(this.OKButton_Click);

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.ForeColor = FinUI.ControlForeColor;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.Bounds = new Rectangle(392,352, 88,24);
			m_aCancelButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

			// Attach subcontrols to their parents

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

			// Finish general form layout

			this.m_aTabControl.ResumeLayout(false);
			this.m_aContactTabPage.ResumeLayout(false);
			this.m_aExtrasTabPage.ResumeLayout(false);
			this.m_aAcctsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the configuration dialog for the given FinTS contact object and
		/// returns the result as <see cref="DialogResult"/>. When the user confirms
		/// the dialog, the settings are stored in the contact object.
		/// </summary>
		public DialogResult ShowDialog(FinContact aContact)
		{
			// Must be set first, because _ResetTanProcs and the version change handler both read
			// m_aContact.
			m_aContact = aContact;
			// The TAN list has to be filled before _SelectProtocol, whose _SetTanProc call
			// searches these items for the contact's current procedure.
			_ResetTanProcs();

			m_aContactNameTextBox.Text = aContact.ContactName;
			m_aBankCodeTextBox.Text = aContact.BankCode;
			m_aUserTextBox.Text = aContact.UserID;
			m_aCustIDTextBox.Text = aContact.DefaultCustID;
			m_aInternetTextBox.Text = aContact.CommAddress;
			// One text box is reused: for PIN/TAN it holds the TAN medium name, and otherwise it
			// holds the security media ID.
			if (aContact.IsPinTan)
			{
				m_aKeyFileTextBox.Text = aContact.TanMediaName;
			}
			else
			{
				m_aKeyFileTextBox.Text = aContact.SecurityMediaID;
			}

			// This call runs after the text boxes are filled because for KeyPair media it
			// overwrites the key field with a fixed notice.
			_SelectProtocol(aContact);
			_SetFinTSVersion(aContact.FinTSVersion);
			// Only card media offers secure PIN entry; in any other case the box is disabled, so
			// _ReadOut leaves EnableSecurePinEntry unchanged.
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
			if (m_fHideAccounts || aContact.UPD == null)
			{
				// There should be no reason to show an empty Accounts tab, which may
				// confuse, so remove the tab in such a case.

				m_aAcctsTabPage.Parent = null;
			}
			else
			{
				// The list is cleared first, so a reused form shows only this contact's accounts.
				m_aAcctsListView.Items.Clear();
				foreach (FinAcctInfo aAcct in aContact.UPD)
				{
					ListViewItem aItem = new ListViewItem();
					aItem.Text = aAcct.AcctNo;
					aItem.Font = FinUI.FormBoldFont;
					// Without this, the bold font would apply to every column instead of only the
					// account number.
					aItem.UseItemStyleForSubItems = false;
					aItem.SubItems.Add(aAcct.BankCode);
					aItem.SubItems.Add(aAcct.CustID);
					aItem.SubItems.Add(aAcct.IBAN);
					aItem.SubItems.Add(aAcct.BIC);
					aItem.SubItems.Add(aAcct.AcctName);
					aItem.SubItems.Add(aAcct.AcctHolderName);
					m_aAcctsListView.Items.Add(aItem);
				}

				m_aAcctsTabPage.Parent = m_aTabControl;
			}

			m_aTabControl.SelectedIndex = 0;

			// Returns OK only after a successful _ReadOut in OKButton_Click, or Cancel from the
			// Cancel button.
			return this.ShowDialog();
		}

		/// <summary>
		/// Handles the event when the user selects another item in the
		/// HBCI version control.
		/// </summary>
		private void VersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Relies on m_aContact, which ShowDialog sets before it selects a version. For
			// example, picking "HBCI 2.2" yields 220, which is below 300, so SCA is cleared and
			// disabled. Non-PIN/TAN contacts are not affected.
			if (m_aContact.IsPinTan)
			{
				// Note: Only FinTS 3.0 allow Strong Customer Athentication (SCA)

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
		}

		/// <summary>
		/// Event handler for browsing key file name.
		/// </summary>
		private void BrowseKeyFileButton_Click(object sender, EventArgs e)
		{
			// A null result leaves the current path in place.
			string s = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text, false);

			if (s != null)
			{
				m_aKeyFileTextBox.Text = s;
			}
		}

		/// <summary>
		/// When validation fails, DialogResult stays unset and the form remains open with the
		/// offending field focused.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			if (_ReadOut())
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Sets the sub-heading, the SCA state, the TAN combo and the meaning of the key field for
		/// the contact's security type, then binds the profile list. The enabled flags set here
		/// decide later what _ReadOut stores.
		/// </summary>
		private void _SelectProtocol(FinContact aContact)
		{
			string sOLabel = "FinTS";
			if (aContact.IsPinTan)
			{
				if (aContact.FinTSVersion >= 300)
				{
					// FinTS PIN/TAN
					sOLabel = "FinTS PIN/TAN";

					// Maps On and Off to Checked and Unchecked; any other value shows as
					// Indeterminate.
					switch (aContact.StrongCustomerAuthentication)
					{
						case FinContactSCA.On:
							m_aScaCheckBox.CheckState = CheckState.Checked;
							break;
						case FinContactSCA.Off:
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
					// HBCI+ PIN/TAN
					sOLabel = "HBCI+ PIN/TAN";
					m_aScaCheckBox.CheckState = CheckState.Unchecked;
					m_aScaCheckBox.Enabled = false;
				}
				
				m_aTanProcComboBox.Enabled = true;
				_SetTanProc(aContact.SecurityFunction);
				// Disabled for PIN/TAN, so _ReadOut leaves SecurityProcCode and
				// SecurityProcVersion unchanged.
				m_aProtocolComboBox.Enabled = false;

				m_aKeyFileLabel.Text = "TAN-Medium:";

				m_aKeyFileTextBox.Enabled = true;	//Text enabled since TAN-Medium is optional
				m_aBrowseKeyFileButton.Enabled = false;
			}
			else
			{
				m_aScaCheckBox.CheckState = CheckState.Unchecked;
				m_aScaCheckBox.Enabled = false;

				m_aTanProcComboBox.Enabled = false;
				// With no selection, _GetTanProc returns 0, and _ReadOut then writes 0 to
				// SecurityFunction if it differs.
				m_aTanProcComboBox.SelectedIndex = -1;

				switch (aContact.SecurityMediaType)
				{
					case FinSecurityMediaType.File:

						// HBCI
						sOLabel = "HBCI Schlüsseldatei";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Schlüsseldatei:";

						m_aKeyFileTextBox.Enabled = true;
						m_aBrowseKeyFileButton.Enabled = true;

						break;

					case FinSecurityMediaType.Card:

						// HBCI Card
						sOLabel = "HBCI Chipkarte";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Chipkarte-ID:";

						m_aKeyFileTextBox.Enabled = false;
						m_aBrowseKeyFileButton.Enabled = false;

						break;

					case FinSecurityMediaType.KeyPair:

						// HBCI-300
						sOLabel = "HBCI RSA-Schlüssel";
						m_aProtocolComboBox.Enabled = true;

						m_aKeyFileLabel.Text = "Schlüssel:";

						// The field is disabled, so this notice is never written back to
						// SecurityMediaID.
						m_aKeyFileTextBox.Text = "In Zugangsdaten gespeichert";
						m_aKeyFileTextBox.Enabled = false;
						m_aBrowseKeyFileButton.Enabled = false;

						break;
				}
			}

		// Determine which security profiles are available for this contact

			m_vProfiles = _DetermineAvailableProfiles(aContact);

		// ComboBox "Sicherheitsmechanismus"

			m_aProtocolComboBox.DataSource = m_vProfiles;
			// _DetermineAvailableProfiles always includes the contact's own profile, so this index
			// is found in the bound array.
			m_aProtocolComboBox.SelectedIndex = Array.IndexOf(m_vProfiles, aContact.SecurityProfile);

		// Anzeige des Datenträgers (Schlüsseldatei/Chipkarte)

			m_aOnlineSubHeader.Text = sOLabel;
		}

		/// <summary>
		/// Positions match the order of the items added to the version combo. An unlisted value
		/// such as 250 clears the selection, and _GetFinTSVersion then reads it back as 0.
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
					m_aVersionComboBox.SelectedIndex = -1;
					break;
			}
		}

		/// <summary>
		/// Inverse of _SetFinTSVersion; with no selection it returns 0, and _ReadOut stores that
		/// value as the version.
		/// </summary>
		private int _GetFinTSVersion()
		{
			switch (m_aVersionComboBox.SelectedIndex)
			{
				case 0: return 201;		//HBCI 2.0.1
				case 1: return 210;		//HBCI 2.1
				case 2: return 220;		//HBCI 2.2
				case 3: return 300;		//FinTS 3.0
			}

			return 0;
		}

		/// <summary>
		/// Linear search by SecurityFunction; if nothing matches, the selection is cleared. Every
		/// item comes from _ResetTanProcs, so the cast holds.
		/// </summary>
		private void _SetTanProc(int nSecFunc)
		{
			for (int i = 0; i < m_aTanProcComboBox.Items.Count; i++)
			{
				if (((FinTanProcInfo)m_aTanProcComboBox.Items[i]).SecurityFunction == nSecFunc)
				{
					m_aTanProcComboBox.SelectedIndex = i;
					return;
				}
			}

			m_aTanProcComboBox.SelectedIndex = -1;
		}

		/// <summary>
		/// Returns 0 when no procedure is selected.
		/// </summary>
		private int _GetTanProc()
		{
			FinTanProcInfo aTanProc = (FinTanProcInfo)m_aTanProcComboBox.SelectedItem;
			if (aTanProc == null)
			{
				return 0;
			}

			return aTanProc.SecurityFunction;
		}

		private void _ResetTanProcs()
		{
			m_aTanProcComboBox.Items.Clear();

			// The list stays empty without BPD data or for contacts that are not PIN/TAN.
			if (m_aContact.BPD != null && m_aContact.IsPinTan)
			{
				// Compile list of available TAN procedures from BPD

				FinTanProcInfo[] vTanProcs = FinTanProcInfo.GetAllowedTanProcs(m_aContact);

				if (vTanProcs != null)
				{
					m_aTanProcComboBox.Items.AddRange(vTanProcs);
				}
			}
		}

		/// <summary>
		/// Checks the fields in screen order. The first failure shows a message, focuses that field
		/// and returns false. The contact is changed only after every check has passed, so a
		/// rejected entry never leaves it partly updated.
		/// </summary>
		private bool _ReadOut()
		{
			string sName = m_aContactNameTextBox.Text.Trim();
			string sBankCode = m_aBankCodeTextBox.Text.Trim();
			string sUserID = m_aUserTextBox.Text.Trim();
			string sCustID = m_aCustIDTextBox.Text.Trim();
			string sCommAddress = m_aInternetTextBox.Text.Trim();
			string sKeyFile = m_aKeyFileTextBox.Text.Trim();

			if (sName == "")
			{
				MessageBox.Show("Bitte geben Sie eine Bezeichnung für diesen Bankzugang ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.Select();
				return false;
			}

			// Rejects any character in g_vchInvalidChars; for example, "Giro/Alt" fails because of
			// the slash.
			if (sName.IndexOfAny(g_vchInvalidChars) >= 0)
			{
				MessageBox.Show("Die eingegebene Bezeichnung enthält nicht erlaubte "
					+ "Sonderzeichen. Bitte geben Sie eine Bezeichnung möglichst ohne "
					+ "Sonderzeichen ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}

			// "1234567" fails the length test and "1234567X" fails the digit test; only eight
			// digits pass.
			if (sBankCode.Length != 8 || !FinUtil.IsDigits(sBankCode))
			{
				MessageBox.Show("Die angegebene Bankleitzahl ist ungültig. Bitte geben Sie eine "
					+ "Bankleitzahl mit genau acht Ziffern ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aBankCodeTextBox.SelectAll();
				m_aBankCodeTextBox.Select();
				return false;
			}

			if (sUserID == "")
			{
				MessageBox.Show("Bitte geben Sie eine Benutzerkennung, bzw. Anmeldekontonummer für "
					+ "diesen Bankzugang ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aUserTextBox.Select();
				return false;
			}

			if (sUserID.Length > 30)
			{
				MessageBox.Show("Die Benutzerkennung kann nicht länger als 30 Zeichen sein. Bitte "
					+ "geben Sie eine kürzere Benutzerkennung ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aUserTextBox.SelectAll();
				m_aUserTextBox.Select();
				return false;
			}

			if (sCustID.Length > 30)
			{
				MessageBox.Show("Die Kunden-ID kann nicht länger als 30 Zeichen sein. Bitte "
					+ "geben Sie eine kürzere Kunden-ID ein.", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aCustIDTextBox.SelectAll();
				m_aCustIDTextBox.Select();
				return false;
			}

			FinCommService nCommService = m_aContact.CommService;

			// No message is shown here; a false result only selects the address field.
			if (!FinAdmin.ValidateCommAddress(nCommService, sCommAddress))
			{
				m_aInternetTextBox.SelectAll();
				m_aInternetTextBox.Select();
				return false;
			}

		// HBCI: Schlüsseldatei, HBCI via Chipkarte etc.

			if (m_aKeyFileTextBox.Enabled)
			{
				// Only file media needs a path; a PIN/TAN TAN medium may be left empty.
				if (m_aContact.SecurityMediaType == FinSecurityMediaType.File)
				{
					if (sKeyFile == "")
					{
						MessageBox.Show("Bitte wählen Sie die Schlüsseldatei für diesen Bankzugang.", this.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						m_aKeyFileTextBox.SelectAll();
						m_aKeyFileTextBox.Select();
						return false;
					}
					else
					{
						char[] vchInvalid = Path.GetInvalidPathChars();
						if (sKeyFile.IndexOfAny(vchInvalid) >= 0)
						{
							MessageBox.Show("In der Pfadangabe zur Schlüsseldatei sind ungültige "
								+ "Sonderzeichen enthalten. Bitte geben Sie "
								+ "einen gültigen Dateinamen ein.", this.Text,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							m_aKeyFileTextBox.SelectAll();
							m_aKeyFileTextBox.Select();
							return false;
						}

						try
						{
							// A missing or unreachable file is only a warning. Button2 is the
							// default, so pressing Enter cancels, and only OK keeps the path.
							if (!File.Exists(sKeyFile))
							{
								// Warn if file does not exists
								if (MessageBox.Show("Die gewählte Schlüsseldatei existiert nicht. "
									+ "Wollen Sie die Pfadangabe für die Schlüsseldatei "
									+ "dennoch übernehmen?", this.Text,
									MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
									MessageBoxDefaultButton.Button2) != DialogResult.OK)
								{
									m_aKeyFileTextBox.SelectAll();
									m_aKeyFileTextBox.Select();
									return false;
								}
							}
						}
						catch
						{
							// Warn if file can not be accessed
							if (MessageBox.Show("Auf die gewählte Schlüsseldatei kann nicht zugegriffen "
								+ "werden. Wollen Sie die Pfadangabe für die Schlüsseldatei "
								+ "dennoch übernehmen?", this.Text,
								MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2) != DialogResult.OK)
							{
								m_aKeyFileTextBox.SelectAll();
								m_aKeyFileTextBox.Select();
								return false;
							}
						}
					}
				}
			}

		// Read out TAN procedure

			int nTanProc = _GetTanProc();

		// Totally fine - now store the data in the contact object

			m_aContact.ContactName = sName;
			m_aContact.BankCode = sBankCode;
			m_aContact.UserID = sUserID;
			// An empty customer ID is stored as null.
			m_aContact.DefaultCustID = sCustID == "" ? null : sCustID;
			m_aContact.FinTSVersion = _GetFinTSVersion();
			// When the checkbox is disabled, Auto is stored whatever its visual state, and
			// Indeterminate also maps to Auto.
			if (m_aScaCheckBox.Enabled)
			{
				switch (m_aScaCheckBox.CheckState)
				{
					case CheckState.Unchecked:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.Off;
						break;
					case CheckState.Checked:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.On;
						break;
					default:
						m_aContact.StrongCustomerAuthentication = FinContactSCA.Auto;
						break;
				}
			}
			else
			{
				m_aContact.StrongCustomerAuthentication = FinContactSCA.Auto;
			}

			if (m_aContact.SecurityFunction != nTanProc)
			{
				m_aContact.SecurityFunction = nTanProc;
			}

			m_aContact.SetCommService(nCommService, sCommAddress);

			// A MimService channel gets the "MIM" filter, and any other service clears it.
			if (nCommService == FinCommService.MimService)
			{
				m_aContact.SetFilterFunction("MIM");
			}
			else
			{
				m_aContact.SetFilterFunction(null);
			}

			// Card and KeyPair media disable the key field, so their media IDs stay as they were.
			if (m_aKeyFileTextBox.Enabled)
			{
				if (m_aContact.SecurityMediaType == FinSecurityMediaType.File)
				{
					m_aContact.SecurityMediaID = sKeyFile;
				}
				else if (m_aContact.IsPinTan)
				{
					m_aContact.TanMediaName = sKeyFile == "" ? null : sKeyFile;
				}
			}

			if (m_aProtocolComboBox.Enabled)
			{
				int nIndex = m_aProtocolComboBox.SelectedIndex;
				// Guards against -1 (no selection); m_vProfiles is the same array bound to the
				// combo, so the index maps directly.
				if (nIndex >= 0 && nIndex < m_vProfiles.Length)
				{
					m_aContact.SecurityProcCode = m_vProfiles[nIndex].SecurityProcCode;
					m_aContact.SecurityProcVersion = m_vProfiles[nIndex].SecurityProcVersion;
				}
			}

			if (m_aSecurePinCheckBox.Enabled)
			{
				m_aContact.EnableSecurePinEntry = m_aSecurePinCheckBox.Checked;
			}

			return true;
		}

		/// <summary>
		/// Returns an array of <see cref="FinSecurityProfile"/> objects for the security
		/// protocols that are available on the communication channel and the security media.
		/// </summary>
		private FinSecurityProfile[] _DetermineAvailableProfiles(FinContact aContact)
		{
			// The null-conditional chain yields null when the BPD or its parameters are missing.
			FinSecurityProfile[] vBpdProfiles =
				aContact.BPD?.SecurityMethodParam?.SecurityProfiles;

			FinSecurityProfile[] vMediaProfiles = aContact.SecurityMedia?.SecurityProfiles;

			List<FinSecurityProfile> aProfiles;

			if (vBpdProfiles != null && vMediaProfiles != null)
			{
				// Intersect uses default equality, keeps BPD order and drops duplicates. For
				// example, BPD {A,B,C} and media {B,C,D} give {B,C}; a contact profile D is then
				// appended, giving {B,C,D}.
				aProfiles = new List<FinSecurityProfile>(
					vBpdProfiles.Intersect(vMediaProfiles));
			}
			else if (vBpdProfiles != null)
			{
				aProfiles = new List<FinSecurityProfile>(vBpdProfiles);
			}
			else if (vMediaProfiles != null)
			{
				aProfiles = new List<FinSecurityProfile>(vMediaProfiles);
			}
			else
			{
				aProfiles = new List<FinSecurityProfile>();
			}

			if (!aProfiles.Contains(aContact.SecurityProfile))
			{
				// Security profile currently set for contact must be kept available as choice
				// in the UI form and is considered valid even when not reported by the server
				// as is must give the option to revert to a configuration that is considered
				// working.

				aProfiles.Add(aContact.SecurityProfile);
			}

			return aProfiles.ToArray();
		}

	// [Members]

		private static readonly char[] g_vchInvalidChars = {'\"', '<', '>', '|', 
			'\\', '/', ';', ':', '*', '?'};

		/// <summary>
		/// Replaced on each ShowDialog call and used by the event handlers and _ReadOut.
		/// </summary>
		private FinContact m_aContact;
		private bool m_fHideAccounts;
		/// <summary>
		/// Mirrors the protocol combo's data source so that a combo index selects an array entry.
		/// </summary>
		private FinSecurityProfile[] m_vProfiles;

	// [Subcontrols]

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
		/// <summary>
		/// Three-state, so Indeterminate can stand for automatic SCA.
		/// </summary>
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
