/*
 * Shows the contacts of a FinAdmin's contact folder in a list and passes each user command for a
 * contact to that FinAdmin. The constructor builds the controls, gives the admin a help provider
 * if it has none, and fills the list. List selection changes go through _UpdateSelectedContact
 * into m_aSelectedContact, which the single-contact commands and the context menu's enable logic
 * read. After a command that may change the folder or a contact's state, _UpdateListView rebuilds
 * every item from the folder, reselects the given contact and then refreshes m_aSelectedContact,
 * so the field always matches the rebuilt list.
 */
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Galvira.FinTS;
using Galvira.FinTS.Forms;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms {
/// <summary>
/// The FinAdmin given at construction is kept for the form's whole life and does the real work; the
/// form only decides which command is allowed and when to redraw.
/// </summary>
public class FinAdminMainForm : FormBase
{

    /// <summary>
    /// A null admin throws ArgumentNullException before any control is created.
    /// </summary>
    public FinAdminMainForm(FinAdmin aAdmin)
    {
        if (aAdmin == null)
        {
            throw new System.ArgumentNullException();
        }
        m_aAdmin = aAdmin;

        _InitializeComponent();
        // The help provider is created only when the admin has none, so an admin that already
        // carries one keeps it and this form is not registered with a new provider.
        if (m_aAdmin.HelpProvider == null)
        {
            HelpProvider aHelpProvider = new HelpProvider();
            aHelpProvider.HelpNamespace = "FinAdmin.chm";
            aHelpProvider.SetShowHelp(this, true);
            aHelpProvider.SetHelpKeyword(this, "FinAdminMainForm");
            m_aAdmin.HelpProvider = aHelpProvider;
        }
        // The initial fill selects nothing, which also leaves the sync links disabled through
        // _UpdateSelectedContact.
        _UpdateListView(null);
    }


    /// <summary>
    /// Icon and Text are set after the chained constructor has run, so they replace the default
    /// icon and FinAdmin.DefaultCaption set in _InitializeComponent.
    /// </summary>
    public FinAdminMainForm(IFinContactFolder aContactFolder, FinBanksFile aBanksFile,
        Icon aIcon, string sCaption) : this(new FinAdmin(aContactFolder, aBanksFile))
    {
        this.Icon = aIcon;
        this.Text = sCaption;
    }


    public FinAdmin Admin
    {
        get
        {
            return m_aAdmin;
        }
    }


    /// <summary>
    /// The position of each icon in m_aImageList must match the indexes chosen in _UpdateListView:
    /// 0 TanList, 1 RdhFile, 2 HbciCard, 3 RdhKey. The state icons are ordered 0 Success, 1
    /// Warning, 2 Critical. MinimumSize is taken after ClientSize is set, so the window cannot
    /// shrink below its designed layout. Event handlers are attached only after ResumeLayout, once
    /// all controls are parented.
    /// </summary>
    private void _InitializeComponent()
    {
        this.StartPosition = FormStartPosition.CenterScreen;
        this.SuspendLayout();
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);

        // 
        // m_aContextMenu
        // 
        m_aContextMenu = new ContextMenuStrip();

        // 
        // m_aEditContactMenuItem
        // 
        m_aEditContactMenuItem = new ToolStripButton();
        m_aEditContactMenuItem.Text = "Bearbeiten";

        // 
        // m_aDeleteContactMenuItem
        // 
        m_aDeleteContactMenuItem = new ToolStripButton();
        m_aDeleteContactMenuItem.Text = "Löschen";

        // 
        // m_aExportContactMenuItem
        // 
        m_aExportContactMenuItem = new ToolStripButton();
        m_aExportContactMenuItem.Text = "Exportieren...";

        // 
        // m_aImportContactMenuItem
        // 
        m_aImportContactMenuItem = new ToolStripButton();
        m_aImportContactMenuItem.Text = "Importieren...";

        // 
        // m_aSyncContactMenuItem
        // 
        m_aSyncContactMenuItem = new ToolStripButton();
        m_aSyncContactMenuItem.Text = "Synchronisieren";

        // 
        // m_aCreateContactIniLetterMenuItem
        // 
        m_aCreateContactIniLetterMenuItem = new ToolStripButton();
        m_aCreateContactIniLetterMenuItem.Text = "Ini-Brief erstellen";

        // 
        // m_aRequestBankKeysMenuItem
        // 
        m_aRequestBankKeysMenuItem = new ToolStripButton();
        m_aRequestBankKeysMenuItem.Text = "Öffentliche Bankschlüssel abrufen";

        // 
        // m_aSubmitUserKeysMenuItem
        // 
        m_aSubmitUserKeysMenuItem = new ToolStripButton();
        m_aSubmitUserKeysMenuItem.Text = "Öffentliche Kundenschlüssel übermitteln";

        // 
        // m_aKeyChangeMenuItem
        // 
        m_aKeyChangeMenuItem = new ToolStripButton();
        m_aKeyChangeMenuItem.Text = "Schlüsseländerung";

        // 
        // m_aProfileChangeMenuItem
        // 
        m_aProfileChangeMenuItem = new ToolStripButton();
        m_aProfileChangeMenuItem.Text = "Sicherheitsprofilwechsel...";

        // 
        // m_aChangePinMenuItem
        // 
        m_aChangePinMenuItem = new ToolStripButton();
        m_aChangePinMenuItem.Text = "PIN/Passwort ändern...";

        // 
        // m_aRevokePinBlockMenuItem
        // 
        m_aRevokePinBlockMenuItem = new ToolStripButton();
        m_aRevokePinBlockMenuItem.Text = "PIN-Sperre aufheben";

        // 
        // m_aReadersMenuItem
        // 
        m_aReadersMenuItem = new ToolStripButton();
        m_aReadersMenuItem.Text = "Chipkartenleser";

        m_aContextMenu.Items.Add(m_aEditContactMenuItem);
        m_aContextMenu.Items.Add(m_aDeleteContactMenuItem);
        m_aContextMenu.Items.Add("-");
        m_aContextMenu.Items.Add(m_aExportContactMenuItem);
        m_aContextMenu.Items.Add(m_aImportContactMenuItem);
        m_aContextMenu.Items.Add("-");
        m_aContextMenu.Items.Add(m_aSyncContactMenuItem);
        m_aContextMenu.Items.Add(m_aCreateContactIniLetterMenuItem);
        m_aContextMenu.Items.Add("-");
        m_aContextMenu.Items.Add(m_aRequestBankKeysMenuItem);
        m_aContextMenu.Items.Add(m_aSubmitUserKeysMenuItem);
        m_aContextMenu.Items.Add(m_aKeyChangeMenuItem);
        m_aContextMenu.Items.Add(m_aProfileChangeMenuItem);
        m_aContextMenu.Items.Add("-");
        m_aContextMenu.Items.Add(m_aChangePinMenuItem);
        m_aContextMenu.Items.Add(m_aRevokePinBlockMenuItem);
        m_aContextMenu.Items.Add("-");
        m_aContextMenu.Items.Add(m_aReadersMenuItem);

        // 
        // m_aImageList
        // 
        m_aImageList = new ImageList();
        m_aImageList.ColorDepth = ColorDepth.Depth32Bit;
        m_aImageList.ImageSize = SystemInformation.SmallIconSize;
        m_aImageList.Images.Add(FinUI.LoadSmallIconResource("TanList"));
        m_aImageList.Images.Add(FinUI.LoadSmallIconResource("RdhFile"));
        m_aImageList.Images.Add(FinUI.LoadSmallIconResource("HbciCard"));
        m_aImageList.Images.Add(FinUI.LoadSmallIconResource("RdhKey"));

        // 
        // m_aStateImageList
        // 
        m_aStateImageList = new ImageList();
        m_aStateImageList.ColorDepth = ColorDepth.Depth32Bit;
        m_aStateImageList.ImageSize = SystemInformation.SmallIconSize;
        m_aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Success"));
        m_aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Warning"));
        m_aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Critical"));



        // 
        // FinAdminMainForm
        // 
        this.Icon = FinUI.LoadSmallIconResource("FinAdmin");
        this.Text = FinAdmin.DefaultCaption;
        this.Font = FinUI.FormFont;
        this.BackColor = FinUI.FormFillColor;
        this.ForeColor = FinUI.FormTextColor;
        this.ClientSize = new System.Drawing.Size(536, 382);
        this.MinimumSize = this.Size;

        // 
        // m_aHeadingLabel
        // 
        m_aHeadingLabel = new Label();
        m_aHeadingLabel.Font = FinUI.HeadingTextFont;
        m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
        m_aHeadingLabel.Text = "HBCI und FinTS Bankzugänge";
        m_aHeadingLabel.Bounds = new System.Drawing.Rectangle(16, 16, 360, 24);
        m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        // 
        // m_aContactsListView
        // 
        m_aContactsListView = new ListView();
        m_aContactsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        m_aContactsListView.View = System.Windows.Forms.View.Details;
        m_aContactsListView.MultiSelect = false;
        m_aContactsListView.FullRowSelect = true;
        m_aContactsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
        m_aContactsListView.ContextMenuStrip = m_aContextMenu;
        m_aContactsListView.SmallImageList = m_aImageList;
        m_aContactsListView.StateImageList = m_aStateImageList;
        m_aContactsListView.Bounds = new System.Drawing.Rectangle(16, 48, 504, 184);
        m_aContactsListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

        // 
        // m_aBankNameColumnHeader
        // 
        m_aContactsListView.Columns.Add("Bankzugang", 240, System.Windows.Forms.HorizontalAlignment.Left);

        // 
        // m_aBankCodeColumnHeader
        // 
        m_aContactsListView.Columns.Add("BLZ", 64, HorizontalAlignment.Left);

        // 
        // m_aUserIDColumnHeader
        // 
        m_aContactsListView.Columns.Add("Benutzerkennung", 176, HorizontalAlignment.Left);

        // 
        // m_aCommandPanel
        // 
        m_aCommandPanel = new Panel();
        m_aCommandPanel.SuspendLayout();
        m_aCommandPanel.BackColor = FinUI.CommandPanelColor;
        m_aCommandPanel.Bounds = new System.Drawing.Rectangle(0, 246, 536, 136);
        m_aCommandPanel.Dock = System.Windows.Forms.DockStyle.Bottom;

        // 
        // m_aNewContactPictureBox
        // 
        m_aNewContactPictureBox = new PictureBox();
        m_aNewContactPictureBox.BackColor = System.Drawing.Color.Transparent;
        m_aNewContactPictureBox.Cursor = Cursors.Hand;
        m_aNewContactPictureBox.Image = FinUI.CommandLinkBullet;
        m_aNewContactPictureBox.Bounds = new System.Drawing.Rectangle(16, 16, 32, 56);

        // 
        // m_aNewContactLabel
        // 
        m_aNewContactLabel = new Label();
        m_aNewContactLabel.Font = FinUI.MainInstructionFont;
        m_aNewContactLabel.ForeColor = FinUI.MainInstructionColor;
        m_aNewContactLabel.Cursor = Cursors.Hand;
        m_aNewContactLabel.Text = "Neuen Bankzugang einrichten...";
        m_aNewContactLabel.Bounds = new System.Drawing.Rectangle(48, 16, 472, 24);
        m_aNewContactLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        // 
        // m_aNewContactBodyText
        // 
        m_aNewContactBodyText = new Label();
        m_aNewContactBodyText.Font = FinUI.FormFont;
        m_aNewContactBodyText.ForeColor = FinUI.BodyTextColor;
        m_aNewContactBodyText.Cursor = Cursors.Hand;
        m_aNewContactBodyText.Text = "Klicken Sie hier um einen neuen Bankzugang für das Online-Banking mit HBCI oder FinTS einzurichten.";
        m_aNewContactBodyText.Bounds = new System.Drawing.Rectangle(48, 40, 472, 32);
        m_aNewContactBodyText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        // 
        // m_aSyncPictureBox
        // 
        m_aSyncPictureBox = new PictureBox();
        m_aSyncPictureBox.BackColor = System.Drawing.Color.Transparent;
        m_aSyncPictureBox.Cursor = Cursors.Hand;
        m_aSyncPictureBox.Image = FinUI.CommandLinkBullet;
        m_aSyncPictureBox.Bounds = new System.Drawing.Rectangle(16, 72, 32, 56);

        // 
        // m_aSyncLabel
        // 
        m_aSyncLabel = new Label();
        m_aSyncLabel.Font = FinUI.MainInstructionFont;
        m_aSyncLabel.ForeColor = FinUI.MainInstructionColor;
        m_aSyncLabel.Cursor = Cursors.Hand;
        m_aSyncLabel.Text = "Bankzugang synchronisieren...";
        m_aSyncLabel.Bounds = new System.Drawing.Rectangle(48, 72, 472, 24);
        m_aSyncLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        // 
        // m_aSyncBodyText
        // 
        m_aSyncBodyText = new Label();
        m_aSyncBodyText.Font = FinUI.FormFont;
        m_aSyncBodyText.ForeColor = FinUI.BodyTextColor;
        m_aSyncBodyText.FlatStyle = FlatStyle.Standard;
        m_aSyncBodyText.Cursor = Cursors.Hand;
        m_aSyncBodyText.Text = "Klicken Sie hier um den oben gewählten Bankzugang zu synchronisieren. " +
            "Alle mit einem Ausrufezeichen markierten Bankzugänge müssen noch synchronisiert werden!";
        m_aSyncBodyText.Bounds = new System.Drawing.Rectangle(48, 96, 472, 32);
        m_aSyncBodyText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        m_aHeadingLabel.Parent = this;
        m_aContactsListView.Parent = this;
        m_aCommandPanel.Parent = this;
        m_aNewContactPictureBox.Parent = m_aCommandPanel;
        m_aNewContactLabel.Parent = m_aCommandPanel;
        m_aNewContactBodyText.Parent = m_aCommandPanel;
        m_aSyncPictureBox.Parent = m_aCommandPanel;
        m_aSyncLabel.Parent = m_aCommandPanel;
        m_aSyncBodyText.Parent = m_aCommandPanel;

        m_aCommandPanel.ResumeLayout(false);
        this.ResumeLayout(false);

        m_aContextMenu.Opened += new System.EventHandler(this.ContextMenu_Popup);
        m_aEditContactMenuItem.Click += new System.EventHandler(this.EditContactMenuItem_Click);
        m_aDeleteContactMenuItem.Click += new System.EventHandler(this.DeleteContactMenuItem_Click);
        m_aExportContactMenuItem.Click += new System.EventHandler(this.ExportContactMenuItem_Click);
        m_aImportContactMenuItem.Click += new System.EventHandler(this.ImportContactMenuItem_Click);
        m_aSyncContactMenuItem.Click += new System.EventHandler(this.SyncContactMenuItem_Click);
        m_aCreateContactIniLetterMenuItem.Click += new System.EventHandler(this.CreateContactIniLetterMenuItem_Click);
        m_aRequestBankKeysMenuItem.Click += new System.EventHandler(this.RequestBankKeysMenuItem_Click);
        m_aSubmitUserKeysMenuItem.Click += new System.EventHandler(this.SubmitUserKeysMenuItem_Click);
        m_aKeyChangeMenuItem.Click += new System.EventHandler(this.KeyChangeMenuItem_Click);
        m_aProfileChangeMenuItem.Click += new System.EventHandler(this.ProfileChangeMenuItem_Click);
        m_aChangePinMenuItem.Click += new System.EventHandler(this.ChangePinMenuItem_Click);
        m_aRevokePinBlockMenuItem.Click += new System.EventHandler(this.RevokePinBlockMenuItem_Click);
        m_aReadersMenuItem.Click += new System.EventHandler(this.ReadersMenuItem_Click);

        m_aContactsListView.SelectedIndexChanged += new System.EventHandler(this.ContactsListView_SelectedIndexChanged);
        m_aContactsListView.ItemActivate += new System.EventHandler(this.ContactsListView_ItemActivate);
        m_aContactsListView.KeyDown += new KeyEventHandler(this.ContactsListView_KeyDown);
        m_aNewContactPictureBox.Click += new System.EventHandler(this.NewContactPictureBox_Click);
        m_aNewContactLabel.Click += new System.EventHandler(this.NewContactLabel_Click);
        m_aNewContactBodyText.Click += new System.EventHandler(this.NewContactBodyText_Click);
        m_aSyncPictureBox.Click += new System.EventHandler(this.SyncPictureBox_Click);
        m_aSyncLabel.Click += new System.EventHandler(this.SyncLabel_Click);
        m_aSyncBodyText.Click += new System.EventHandler(this.SyncBodyText_Click);
    }


    /// <summary>
    /// Runs on each opening of the menu, so the enabled states follow the current selection. Edit,
    /// delete, export and sync need any selected contact. INI letter, bank keys and user keys need
    /// an RSA contact. Import and card readers are never changed here and stay enabled.
    /// </summary>
    private void ContextMenu_Popup(object sender, System.EventArgs e)
    {
        bool bEnabled = (m_aSelectedContact != null);
        bool bRSA = (bEnabled && m_aSelectedContact.IsRSA);

        m_aEditContactMenuItem.Enabled = bEnabled;
        m_aDeleteContactMenuItem.Enabled = bEnabled;
        m_aExportContactMenuItem.Enabled = bEnabled;
        m_aSyncContactMenuItem.Enabled = bEnabled;
        m_aCreateContactIniLetterMenuItem.Enabled = bRSA;
        m_aRequestBankKeysMenuItem.Enabled = bRSA;
        m_aSubmitUserKeysMenuItem.Enabled = bRSA;
        // Both items are reset to disabled first; otherwise a state enabled at an earlier opening
        // would survive for a contact that no longer qualifies.
        m_aKeyChangeMenuItem.Enabled = false;
        m_aProfileChangeMenuItem.Enabled = false;

        if (bEnabled)
        {
            // Enable key change command if supported by security medium.
            if (bRSA && m_aSelectedContact.IsSynchronised)
            {
                IFinSecurityMedia aSecMedia = m_aSelectedContact.SecurityMedia;
                // A null security medium, or one without the UserSignatureKeyChange capability
                // bit, leaves key change disabled.
                if ((aSecMedia != null) && (aSecMedia.Capabilities & FinSecurityMediaCapabilities.UserSignatureKeyChange) != 0)
                {
                    m_aKeyChangeMenuItem.Enabled = true;
                }
                // Only security procedure versions 1, 2, 5 and 10 allow the profile change; a
                // contact with version 3, for example, keeps it disabled.
                if (m_aSelectedContact.SecurityProcVersion == 1 || m_aSelectedContact.SecurityProcVersion == 2 ||
                    m_aSelectedContact.SecurityProcVersion == 5 || m_aSelectedContact.SecurityProcVersion == 10)
                {
                    m_aProfileChangeMenuItem.Enabled = true;
                }
            }

            // RSA contacts depend on the medium's ChangeSupported passphrase flag. PIN/TAN
            // contacts ask FinChangePinBuilder, but only when BPD is present. Any other contact
            // keeps the item disabled.
            bool bEnableChangePin = false;
            if (m_aSelectedContact.IsRSA)
            {
                IFinSecurityMedia aSecMedia = m_aSelectedContact.SecurityMedia;
                if ((aSecMedia != null) && (aSecMedia.PassphraseFlags & FinSecurityMediaPassphraseFlags.ChangeSupported) != 0)
                {
                    bEnableChangePin = true;
                }
            }
            else if (m_aSelectedContact.IsPinTan && m_aSelectedContact.BPD != null)
            {
                FinChangePinBuilder aChangePinBuilder = new FinChangePinBuilder(m_aSelectedContact);
                bEnableChangePin = aChangePinBuilder.IsSupported;
            }
            m_aChangePinMenuItem.Enabled = bEnableChangePin;

            // Uses the same BPD precondition as the PIN change, so a PIN/TAN contact without BPD
            // cannot revoke a PIN block.
            if (m_aSelectedContact.IsPinTan && m_aSelectedContact.BPD != null)
            {
                FinRevokePinBlockBuilder aRevokePinBlockBuilder = new FinRevokePinBlockBuilder(m_aSelectedContact);
                m_aRevokePinBlockMenuItem.Enabled = aRevokePinBlockBuilder.IsSupported;
            }
            else
            {
                m_aRevokePinBlockMenuItem.Enabled = false;
            }
        }
        else
        {
            // With no selection every contact command is off, including the two handled separately
            // above.
            m_aChangePinMenuItem.Enabled = false;
            m_aRevokePinBlockMenuItem.Enabled = false;
        }
    }


    /// <summary>
    /// The menu handlers only delegate. The null and type guards live in the private methods, so
    /// the menu, keyboard and link paths share them.
    /// </summary>
    private void EditContactMenuItem_Click(object sender, System.EventArgs e)
    {
        _EditSelectedContact();
    }


    private void DeleteContactMenuItem_Click(object sender, System.EventArgs e)
    {
        _DeleteSelectedContact();
    }


    private void ExportContactMenuItem_Click(object sender, System.EventArgs e)
    {
        _ExportSelectedContact();
    }


    private void ImportContactMenuItem_Click(object sender, System.EventArgs e)
    {
        _ImportContact();
    }


    private void SyncContactMenuItem_Click(object sender, System.EventArgs e)
    {
        _SyncSelectedContact();
    }


    private void CreateContactIniLetterMenuItem_Click(object sender, System.EventArgs e)
    {
        _CreateIniLetter();
    }


    private void RequestBankKeysMenuItem_Click(object sender, System.EventArgs e)
    {
        _RequestBankKeys();
    }


    private void SubmitUserKeysMenuItem_Click(object sender, System.EventArgs e)
    {
        _SubmitUserKeys();
    }


    private void KeyChangeMenuItem_Click(object sender, System.EventArgs e)
    {
        _KeyChange();
    }


    private void ProfileChangeMenuItem_Click(object sender, System.EventArgs e)
    {
        _ProfileChange();
    }


    private void ChangePinMenuItem_Click(object sender, System.EventArgs e)
    {
        _ChangePin();
    }


    private void RevokePinBlockMenuItem_Click(object sender, System.EventArgs e)
    {
        _RevokePinBlock();
    }


    private void ContactsListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        _UpdateSelectedContact();
    }


    /// <summary>
    /// ItemActivate fires on double click or Enter and opens the same edit path as F2.
    /// </summary>
    private void ContactsListView_ItemActivate(object aSender, System.EventArgs e)
    {
        _EditSelectedContact();
    }


    /// <summary>
    /// Only the four listed keys are marked Handled; every other key keeps its default list view
    /// behaviour.
    /// </summary>
    private void ContactsListView_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Delete:
                _DeleteSelectedContact();
                e.Handled = true;
                break;

            case Keys.F2:
                _EditSelectedContact();
                e.Handled = true;
                break;

            case Keys.F3:
                _SyncSelectedContact();
                e.Handled = true;
                break;

            case Keys.F5:
                // F5 reloads from the folder and keeps the current contact selected if it is still
                // there.
                _UpdateListView(m_aSelectedContact);
                e.Handled = true;
                break;
        }
    }


    /// <summary>
    /// The picture, title and body text form one clickable link; all three start the same action.
    /// </summary>
    private void NewContactPictureBox_Click(object sender, System.EventArgs e)
    {
        _NewContact();
    }


    private void NewContactLabel_Click(object sender, System.EventArgs e)
    {
        _NewContact();
    }


    private void NewContactBodyText_Click(object sender, System.EventArgs e)
    {
        _NewContact();
    }


    /// <summary>
    /// These links are disabled while nothing is selected, and _SyncSelectedContact also ignores a
    /// null selection.
    /// </summary>
    private void SyncPictureBox_Click(object sender, System.EventArgs e)
    {
        _SyncSelectedContact();
    }


    private void SyncLabel_Click(object sender, System.EventArgs e)
    {
        _SyncSelectedContact();
    }


    private void SyncBodyText_Click(object sender, System.EventArgs e)
    {
        _SyncSelectedContact();
    }


    private void ReadersMenuItem_Click(object sender, System.EventArgs e)
    {
        // The card reader dialog gets this form's icon and caption. It is disposed explicitly
        // after the modal call returns, because ShowDialog does not dispose it.
        Galvira.FinTS.Forms.FinSCardForm aSCardForm = new Galvira.FinTS.Forms.FinSCardForm(this.Icon, this.Text);
        aSCardForm.ShowDialog(this);
        aSCardForm.Dispose();
    }


    // ---------------- private methods ----------------


    // ListView management

    private void _UpdateListView(FinContact aSelectContact)
    {
        // Redraw is suspended while the list is cleared and rebuilt, so every item is recreated
        // from the current folder contents.
        m_aContactsListView.BeginUpdate();
        m_aContactsListView.Items.Clear();

        // One bold font is shared by all items. UseItemStyleForSubItems is false, so the bank code
        // and user ID columns keep the list's normal font.
        Font aFont = new Font(m_aContactsListView.Font.Name, m_aContactsListView.Font.Size, System.Drawing.FontStyle.Bold);
        int nIndex = -1;

        foreach (FinContact oContact in m_aAdmin.ContactFolder)
        {
            ListViewItem item = new ListViewItem(oContact.ContactName);
            item.Tag = oContact;
            item.Font = aFont;
            item.UseItemStyleForSubItems = false;

            // Get infos on security medium and select status icons
            //
            FinSecurityMediaType nMediaType = oContact.SecurityMediaType;
            string sMediumID = oContact.SecurityMediaID;
            int nSecurityStatus = 0;     // normal
            int nImageIndex;
            // Media types not listed here fall back to index 0, the same icon as PIN/TAN.
            switch (nMediaType)
            {
                case FinSecurityMediaType.PinTan:
                    nImageIndex = 0;
                    break;

                case FinSecurityMediaType.RDHKeyFile:
                    nImageIndex = 1;
                    break;

                case FinSecurityMediaType.HBCICard:
                    nImageIndex = 2;
                    break;

                case FinSecurityMediaType.SecureStore:
                    nImageIndex = 3;
                    break;

                default:
                    nImageIndex = 0;
                    break;
            }
            // The state icon follows the stronger finding. An unsynchronised contact shows 1, but
            // an RDH key file contact whose file is missing shows 2 even if it is also
            // unsynchronised.
            if (!oContact.IsSynchronised)
            {
                nSecurityStatus = 1;     // not synchronized
            }
            if (nMediaType == FinSecurityMediaType.RDHKeyFile)
            {
                // A null path, an empty path and a path with no file behind it all count as a
                // missing medium.
                if ((sMediumID == null) || (sMediumID == "") || (!File.Exists(sMediumID)))
                {
                    nSecurityStatus = 2; // error (medium missing)
                }
            }
            item.ImageIndex = nImageIndex;
            item.StateImageIndex = nSecurityStatus;

            item.SubItems.Add(oContact.BankCode);
            item.SubItems.Add(oContact.UserID);

            // Add item, check if contact should be selected and remember index
            //
            m_aContactsListView.Items.Add(item);
            // Passing null as aSelectContact leaves every rebuilt item unselected.
            if (oContact == aSelectContact)
            {
                item.Selected = true;
                nIndex = m_aContactsListView.Items.Count - 1;
            }
        }
        m_aContactsListView.EndUpdate();
        if (nIndex >= 0)
        {
            m_aContactsListView.EnsureVisible(nIndex);
        }
        // Selecting items in code is followed by this explicit call, so m_aSelectedContact and the
        // sync links match the new list; after a delete both become null and disabled.
        _UpdateSelectedContact();
    }


    // ContactFolder management

    private void _NewContact()
    {
        // NewContact returns null when nothing was created, and the list is then left as it was.
        FinContact aContact = m_aAdmin.NewContact(this);
        if (aContact == null)
        {
            return;
        }

        _UpdateListView(aContact);
    }


    private void _EditSelectedContact()
    {
        if (m_aSelectedContact == null)
        {
            return;
        }
        // Only an OK result triggers the reload; a cancelled edit keeps the list unchanged.
        if (m_aAdmin.EditContact(this, m_aSelectedContact) != DialogResult.OK)
        {
            return;
        }

        _UpdateListView(m_aSelectedContact);
    }


    private void _DeleteSelectedContact()
    {
        if (m_aSelectedContact == null)
        {
            return;
        }
        if (m_aAdmin.DeleteContact(this, m_aSelectedContact) != DialogResult.OK)
        {
            return;
        }

        // The deleted contact is gone from the folder, so the reload selects nothing.
        _UpdateListView(null);
    }


    /// <summary>
    /// The filter holds XML files first and all files second, shared by export and import.
    /// </summary>
    private const string CONTACTFILEFILTER = "XML Bankzugang (*.xml)|*.xml|Alle Dateien (*.*)|*.*";


    private void _ExportSelectedContact()
    {
        if (m_aSelectedContact == null)
        {
            return;
        }

        SaveFileDialog aSaveFileDialog = new SaveFileDialog();
        aSaveFileDialog.Filter = CONTACTFILEFILTER;
        if (aSaveFileDialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        // A cancelled save dialog returns before this call, so no file is written.
        m_aSelectedContact.SaveAs(aSaveFileDialog.FileName);
    }


    private void _ImportContact()
    {
        OpenFileDialog aOpenFileDialog = new OpenFileDialog();

        aOpenFileDialog.Filter = CONTACTFILEFILTER;
        if (aOpenFileDialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        // The contact returned by ImportContact becomes the selection. If it returns null, the
        // list is still reloaded with nothing selected.
        _UpdateListView(m_aAdmin.ImportContact(aOpenFileDialog.FileName));
    }


    private void _SyncSelectedContact()
    {
        if (m_aSelectedContact == null)
        {
            return;
        }

        // The result of SyncContact is not checked; the list is reloaded anyway so the sync state
        // icon reflects the contact's new status.
        m_aAdmin.SyncContact(this, m_aSelectedContact);
        _UpdateListView(m_aSelectedContact);
    }


    private void _ChangePin()
    {
        if (m_aSelectedContact == null)
        {
            return;
        }

        // PIN/TAN contacts change their online PIN through the admin's online path; every other
        // media type changes the PIN of its security medium.
        if (m_aSelectedContact.SecurityMediaType == FinSecurityMediaType.PinTan)
        {
            m_aAdmin.ChangeOnlinePin(this, m_aSelectedContact);
        }
        else
        {
            m_aAdmin.ChangeMediaPin(this, m_aSelectedContact);
        }
    }


    private void _RevokePinBlock()
    {
        // These guards repeat the menu's type conditions, so a call with a contact of the wrong
        // kind does nothing.
        if (m_aSelectedContact == null || !m_aSelectedContact.IsPinTan)
        {
            return;
        }

        m_aAdmin.RevokePinBlock(this, m_aSelectedContact);
    }


    private void _SubmitUserKeys()
    {
        if (m_aSelectedContact == null || !m_aSelectedContact.IsRSA)
        {
            return;
        }

        m_aAdmin.SubmitUserKeys(this, m_aSelectedContact);
    }


    private void _KeyChange()
    {
        if (m_aSelectedContact == null || !m_aSelectedContact.IsRSA || !m_aSelectedContact.IsSynchronised)
        {
            return;
        }

        m_aAdmin.KeyChange(this, m_aSelectedContact);
    }


    private void _ProfileChange()
    {
        if (m_aSelectedContact == null || !m_aSelectedContact.IsRSA || !m_aSelectedContact.IsSynchronised)
        {
            return;
        }

        // ProfileChange returns the contact to select afterwards, which may differ from the one
        // selected before; null means nothing changed and the list is left alone.
        FinContact aContact = m_aAdmin.ProfileChange(this, m_aSelectedContact);
        if (aContact == null)
        {
            return;
        }
        _UpdateListView(aContact);
    }


    private void _RequestBankKeys()
    {
        if (m_aSelectedContact == null || !m_aSelectedContact.IsRSA)
        {
            return;
        }

        m_aAdmin.RequestBankKeys(this, m_aSelectedContact);
    }


    private void _CreateIniLetter()
    {
        if (m_aSelectedContact == null || !m_aSelectedContact.IsRSA)
        {
            return;
        }

        m_aAdmin.GenerateIniLetter(this, m_aSelectedContact);
    }


    // Selection management

    private void _UpdateSelectedContact()
    {
        // MultiSelect is off, so the count is 0 or 1. The Tag holds the FinContact stored by
        // _UpdateListView.
        ListView.SelectedListViewItemCollection aItems = m_aContactsListView.SelectedItems;
        if (aItems.Count == 1)
        {
            m_aSelectedContact = (FinContact)aItems[0].Tag;
            m_aSyncPictureBox.Enabled = true;
            m_aSyncLabel.Enabled = true;
            m_aSyncBodyText.Enabled = true;
        }
        else
        {
            m_aSelectedContact = null;
            m_aSyncPictureBox.Enabled = false;
            m_aSyncLabel.Enabled = false;
            m_aSyncBodyText.Enabled = false;
        }
    }

    // member variables
    private FinAdmin m_aAdmin;

    private System.Windows.Forms.ContextMenuStrip m_aContextMenu;
    private System.Windows.Forms.ToolStripButton m_aEditContactMenuItem;
    private System.Windows.Forms.ToolStripButton m_aDeleteContactMenuItem;
    private System.Windows.Forms.ToolStripButton m_aExportContactMenuItem;
    private System.Windows.Forms.ToolStripButton m_aImportContactMenuItem;
    private System.Windows.Forms.ToolStripButton m_aSyncContactMenuItem;
    private System.Windows.Forms.ToolStripButton m_aCreateContactIniLetterMenuItem;
    private System.Windows.Forms.ToolStripButton m_aRequestBankKeysMenuItem;
    private System.Windows.Forms.ToolStripButton m_aSubmitUserKeysMenuItem;
    private System.Windows.Forms.ToolStripButton m_aKeyChangeMenuItem;
    private System.Windows.Forms.ToolStripButton m_aProfileChangeMenuItem;
    private System.Windows.Forms.ToolStripButton m_aChangePinMenuItem;
    private System.Windows.Forms.ToolStripButton m_aRevokePinBlockMenuItem;
    private System.Windows.Forms.ToolStripButton m_aReadersMenuItem;
    private System.Windows.Forms.ImageList m_aImageList;
    private System.Windows.Forms.ImageList m_aStateImageList;
    private System.Windows.Forms.Label m_aHeadingLabel;
    private System.Windows.Forms.ListView m_aContactsListView;
    private System.Windows.Forms.Panel m_aCommandPanel;
    private PictureBox m_aNewContactPictureBox;
    private Label m_aNewContactLabel;
    private Label m_aNewContactBodyText;
    private PictureBox m_aSyncPictureBox;
    private Label m_aSyncLabel;
    private Label m_aSyncBodyText;

    /// <summary>
    /// The contact the commands act on, or null when no list item is selected; only
    /// _UpdateSelectedContact assigns it.
    /// </summary>
    private FinContact m_aSelectedContact;
}

}
