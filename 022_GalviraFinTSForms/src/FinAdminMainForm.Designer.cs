using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms {
    public class FinAdminMainForm : Form {
        private FinAdmin m_aAdmin;
        private ContextMenuStrip m_aContextMenu = new();
        private ToolStripMenuItem m_aEditContactMenuItem = new();
        private ToolStripMenuItem m_aDeleteContactMenuItem = new();
        private ToolStripMenuItem m_aExportContactMenuItem = new();
        private ToolStripMenuItem m_aImportContactMenuItem = new();
        private ToolStripMenuItem m_aSyncContactMenuItem = new();
        private ToolStripMenuItem m_aCreateContactIniLetterMenuItem = new();
        private ToolStripMenuItem m_aRequestBankKeysMenuItem = new();
        private ToolStripMenuItem m_aSubmitUserKeysMenuItem = new();
        private ToolStripMenuItem m_aKeyChangeMenuItem = new();
        private ToolStripMenuItem m_aProfileChangeMenuItem = new();
        private ToolStripMenuItem m_aChangePinMenuItem = new();
        private ToolStripMenuItem m_aRevokePinBlockMenuItem = new();
        private ToolStripMenuItem m_aReadersMenuItem = new();
        private ImageList m_aImageList = new();
        private ImageList m_aStateImageList = new();
        private Label m_aHeadingLabel = new();
        private ListView m_aContactsListView = new();
        private Panel m_aCommandPanel = new();
        private PictureBox m_aNewContactPictureBox = new();
        private Label m_aNewContactLabel = new();
        private Label m_aNewContactBodyText = new();
        private PictureBox m_aSyncPictureBox = new();
        private Label m_aSyncLabel = new();
        private Label m_aSyncBodyText = new();

        private const string CONTACTFILEFILTER = "XML Bankzugang (*.xml)|*.xml|Alle Dateien (*.*)|*.*";

        private FinContact m_aSelectedContact = null;

        public FinAdminMainForm(FinAdmin aAdmin) {
            if (aAdmin == null)
                throw new ArgumentNullException();

            m_aAdmin = aAdmin;

            _InitializeComponent();

            if (m_aAdmin.HelpProvider == null) {
                HelpProvider aHelpProvider = new HelpProvider();
                aHelpProvider.HelpNamespace = "FinAdmin.chm";
                aHelpProvider.SetShowHelp(this,true);
                aHelpProvider.SetHelpKeyword(this,"FinAdminMainForm");
                m_aAdmin.HelpProvider = aHelpProvider;
            }

            _UpdateListView(null);
        }

        public FinAdminMainForm(IFinContactFolder aContactFolder,Banks.FinBanksFile aBanksFile,
                                Icon aIcon,string sCaption)
                                : this(new FinAdmin(aContactFolder,aBanksFile)) {
            Icon = aIcon;
            Text = sCaption;
        }

        public FinAdmin Admin {
            get {
                return m_aAdmin;
            }
        }

        #region INITIALIZATION

        private void _InitializeComponent() {
            m_aCommandPanel.SuspendLayout();
            SuspendLayout();

            // FinAdminMainForm

            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96F,96F);

            // m_aEditContactMenuItem

            ToolStripMenuItem aEditContactMenuItem = m_aEditContactMenuItem;
            aEditContactMenuItem.Text = "Bearbeiten";
            aEditContactMenuItem.Click += EditContactMenuItem_Click;

            // m_aDeleteContactMenuItem

            ToolStripMenuItem aDeleteContactMenuItem = m_aDeleteContactMenuItem;
            aDeleteContactMenuItem.Text = "Löschen";
            aDeleteContactMenuItem.Click += DeleteContactMenuItem_Click;

            // m_aExportContactMenuItem

            ToolStripMenuItem aExportContactMenuItem = m_aExportContactMenuItem;
            aExportContactMenuItem.Text = "Exportieren...";
            aExportContactMenuItem.Click += ExportContactMenuItem_Click;

            // m_aImportContactMenuItem

            ToolStripMenuItem aImportContactMenuItem = m_aImportContactMenuItem;
            aImportContactMenuItem.Text = "Importieren...";
            aImportContactMenuItem.Click += ImportContactMenuItem_Click;

            // m_aSyncContactMenuItem

            ToolStripMenuItem aSyncContactMenuItem = m_aSyncContactMenuItem;
            aSyncContactMenuItem.Text = "Synchronisieren";
            aSyncContactMenuItem.Click += SyncContactMenuItem_Click;

            // m_aCreateContactIniLetterMenuItem

            ToolStripMenuItem aCreateContactIniLetterMenuItem = m_aCreateContactIniLetterMenuItem;
            aCreateContactIniLetterMenuItem.Text = "Ini-Brief erstellen";
            aCreateContactIniLetterMenuItem.Click += CreateContactIniLetterMenuItem_Click;

            // m_aRequestBankKeysMenuItem

            ToolStripMenuItem aRequestBankKeysMenuItem = m_aRequestBankKeysMenuItem;
            aRequestBankKeysMenuItem.Text = "Öffentliche Bankschlüssel abrufen";
            aRequestBankKeysMenuItem.Click += RequestBankKeysMenuItem_Click;

            // m_aSubmitUserKeysMenuItem

            ToolStripMenuItem aSubmitUserKeysMenuItem = m_aSubmitUserKeysMenuItem;
            aSubmitUserKeysMenuItem.Text = "Öffentliche Kundenschlüssel übermitteln";
            aSubmitUserKeysMenuItem.Click += SubmitUserKeysMenuItem_Click;

            // m_aKeyChangeMenuItem

            ToolStripMenuItem aKeyChangeMenuItem = m_aKeyChangeMenuItem;
            aKeyChangeMenuItem.Text = "Schlüsseländerung";
            aKeyChangeMenuItem.Click += KeyChangeMenuItem_Click;

            // m_aProfileChangeMenuItem

            ToolStripMenuItem aProfileChangeMenuItem = m_aProfileChangeMenuItem;
            aProfileChangeMenuItem.Text = "Sicherheitsprofilwechsel...";
            aProfileChangeMenuItem.Click += ProfileChangeMenuItem_Click;

            // m_aChangePinMenuItem

            ToolStripMenuItem aChangePinMenuItem = m_aChangePinMenuItem;
            aChangePinMenuItem.Text = "PIN/Passwort ändern...";
            aChangePinMenuItem.Click += ChangePinMenuItem_Click;

            // m_aRevokePinBlockMenuItem

            ToolStripMenuItem aRevokePinBlockMenuItem = m_aRevokePinBlockMenuItem;
            aRevokePinBlockMenuItem.Text = "PIN-Sperre aufheben";
            aRevokePinBlockMenuItem.Click += RevokePinBlockMenuItem_Click;

            // m_aReadersMenuItem

            ToolStripMenuItem aReadersMenuItem = m_aReadersMenuItem;
            aReadersMenuItem.Text = "Chipkartenleser";
            aReadersMenuItem.Click += ReadersMenuItem_Click;

            // m_aContextMenu

            ContextMenuStrip aContextMenu = m_aContextMenu;

            aContextMenu.Opening += ContextMenu_Opening;
            aContextMenu.Items.Add(aEditContactMenuItem);
            aContextMenu.Items.Add(aDeleteContactMenuItem);
            aContextMenu.Items.Add(new ToolStripSeparator());
            aContextMenu.Items.Add(aExportContactMenuItem);
            aContextMenu.Items.Add(aImportContactMenuItem);
            aContextMenu.Items.Add(new ToolStripSeparator());
            aContextMenu.Items.Add(aSyncContactMenuItem);
            aContextMenu.Items.Add(aCreateContactIniLetterMenuItem);
            aContextMenu.Items.Add(new ToolStripSeparator());
            aContextMenu.Items.Add(aRequestBankKeysMenuItem);
            aContextMenu.Items.Add(aSubmitUserKeysMenuItem);
            aContextMenu.Items.Add(aKeyChangeMenuItem);
            aContextMenu.Items.Add(aProfileChangeMenuItem);
            aContextMenu.Items.Add(new ToolStripSeparator());
            aContextMenu.Items.Add(aChangePinMenuItem);
            aContextMenu.Items.Add(aRevokePinBlockMenuItem);
            aContextMenu.Items.Add(new ToolStripSeparator());
            aContextMenu.Items.Add(aReadersMenuItem);

            // m_aImageList

            ImageList aImageList = m_aImageList;

            aImageList.ColorDepth = ColorDepth.Depth32Bit;
            aImageList.ImageSize = SystemInformation.SmallIconSize;
            aImageList.Images.Add(FinUI.LoadSmallIconResource("TanList.ico"));
            aImageList.Images.Add(FinUI.LoadSmallIconResource("RdhFile.ico"));
            aImageList.Images.Add(FinUI.LoadSmallIconResource("HbciCard.ico"));
            aImageList.Images.Add(FinUI.LoadSmallIconResource("RdhKey.ico"));

            // m_aStateImageList

            ImageList aStateImageList = m_aStateImageList;

            aStateImageList.ColorDepth = ColorDepth.Depth32Bit;
            aStateImageList.ImageSize = SystemInformation.SmallIconSize;
            aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Success.ico"));
            aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Warning.ico"));
            aStateImageList.Images.Add(FinUI.LoadSmallIconResource("Critical.ico"));

            // m_aHeadingLabel

            Label aHeadingLabel = m_aHeadingLabel;

            aHeadingLabel.Font = FinUI.HeadingTextFont;
            aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
            aHeadingLabel.Text = "HBCI und FinTS Bankzugänge";
            aHeadingLabel.Bounds = new Rectangle(16,16,360,24);
            aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // m_aContactsListView

            ListView aContactsListView = m_aContactsListView;

            aContactsListView.Font = FinUI.FormFont;
            aContactsListView.ForeColor = FinUI.ControlForeColor;
            aContactsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            aContactsListView.View = View.Details;
            aContactsListView.MultiSelect = false;
            aContactsListView.FullRowSelect = true;
            aContactsListView.Sorting = SortOrder.Ascending;
            aContactsListView.ContextMenuStrip = m_aContextMenu;
            aContactsListView.SelectedIndexChanged += ContactsListView_SelectedIndexChanged;
            aContactsListView.ItemActivate += ContactsListView_ItemActivate;
            aContactsListView.SmallImageList = m_aImageList;
            aContactsListView.StateImageList = m_aStateImageList;
            aContactsListView.KeyDown += ContactsListView_KeyDown;
            aContactsListView.Bounds = new Rectangle(16,48,504,184);
            aContactsListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            aContactsListView.Columns.Add("Bankzugang",240,HorizontalAlignment.Left);
            aContactsListView.Columns.Add("BLZ",64,HorizontalAlignment.Left);
            aContactsListView.Columns.Add("Benutzerkennung",176,HorizontalAlignment.Left);

            // m_aCommandPanel

            Panel aCommandPanel = m_aCommandPanel;

            aCommandPanel.BackColor = FinUI.CommandPanelColor;
            aCommandPanel.Bounds = new Rectangle(0,246,536,136);
            aCommandPanel.Dock = DockStyle.Bottom;

            // m_aNewContactPictureBox

            PictureBox aNewContactPictureBox = m_aNewContactPictureBox;

            aNewContactPictureBox.BackColor = Color.Transparent;
            aNewContactPictureBox.Cursor = Cursors.Hand;
            aNewContactPictureBox.Image = FinUI.CommandLinkBullet;
            aNewContactPictureBox.Bounds = new Rectangle(16,16,32,56);
            aNewContactPictureBox.Click += NewContactPictureBox_Click;

            // m_aNewContactLabel

            Label aNewContactLabel = m_aNewContactLabel;

            aNewContactLabel.Font = FinUI.MainInstructionFont;
            aNewContactLabel.ForeColor = FinUI.MainInstructionColor;
            aNewContactLabel.Cursor = Cursors.Hand;
            aNewContactLabel.Text = "Neuen Bankzugang einrichten...";
            aNewContactLabel.Bounds = new Rectangle(48,16,472,24);
            aNewContactLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            aNewContactLabel.Click += NewContactLabel_Click;

            // m_aNewContactBodyText

            Label aNewContactBodyText = m_aNewContactBodyText;

            aNewContactBodyText.Font = FinUI.FormFont;
            aNewContactBodyText.ForeColor = FinUI.BodyTextColor;
            aNewContactBodyText.Cursor = Cursors.Hand;
            aNewContactBodyText.Text = "Klicken Sie hier um einen neuen Bankzugang für das Online-Banking mit HBCI oder FinTS einzurichten.";
            aNewContactBodyText.Bounds = new Rectangle(48,40,472,32);
            aNewContactBodyText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            aNewContactBodyText.Click += NewContactBodyText_Click;

            // m_aSyncPictureBox

            PictureBox aSyncPictureBox = m_aSyncPictureBox;

            aSyncPictureBox.BackColor = Color.Transparent;
            aSyncPictureBox.Cursor = Cursors.Hand;
            aSyncPictureBox.Image = FinUI.CommandLinkBullet;
            aSyncPictureBox.Bounds = new Rectangle(16,72,32,56);
            aSyncPictureBox.Click += SyncPictureBox_Click;

            // m_aSyncLabel

            Label aSyncLabel = m_aSyncLabel;

            aSyncLabel.Font = FinUI.MainInstructionFont;
            aSyncLabel.ForeColor = FinUI.MainInstructionColor;
            aSyncLabel.Cursor = Cursors.Hand;
            aSyncLabel.Text = "Bankzugang synchronisieren...";
            aSyncLabel.Bounds = new Rectangle(48,72,472,24);
            aSyncLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            aSyncLabel.Click += SyncLabel_Click;

            // m_aSyncBodyText

            Label aSyncBodyText = m_aSyncBodyText;

            aSyncBodyText.Font = FinUI.FormFont;
            aSyncBodyText.ForeColor = FinUI.BodyTextColor;
            aSyncBodyText.FlatStyle = FlatStyle.System;
            aSyncBodyText.Cursor = Cursors.Hand;
            aSyncBodyText.Text = "Klicken Sie hier um den oben gewählten Bankzugang zu synchronisieren. Alle mit einem Ausrufezeichen markierten Bankzugänge müssen noch synchronisiert werden!";
            aSyncBodyText.Bounds = new Rectangle(48,96,472,32);
            aSyncBodyText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            aSyncBodyText.Click += SyncBodyText_Click;

            Form aFinAdminMainForm = this;

            aFinAdminMainForm.BackColor = FinUI.FormFillColor;
            aFinAdminMainForm.ClientSize = new Size(536,382);
            aFinAdminMainForm.Font = FinUI.FormFont;
            aFinAdminMainForm.ForeColor = FinUI.FormTextColor;
            aFinAdminMainForm.Icon = new Icon(GetType(),"FinAdmin.ico");
            aFinAdminMainForm.MinimumSize = Size;
            aFinAdminMainForm.Text = FinAdmin.DefaultCaption;

            // Order of controls does matter!

            aFinAdminMainForm.Controls.Add(aHeadingLabel);
            aFinAdminMainForm.Controls.Add(aContactsListView);
            aFinAdminMainForm.Controls.Add(aCommandPanel);

            aCommandPanel.Controls.Add(aNewContactPictureBox);
            aCommandPanel.Controls.Add(aNewContactLabel);
            aCommandPanel.Controls.Add(aNewContactBodyText);
            aCommandPanel.Controls.Add(aSyncPictureBox);
            aCommandPanel.Controls.Add(aSyncLabel);
            aCommandPanel.Controls.Add(aSyncBodyText);

            aCommandPanel.ResumeLayout(false);
            aFinAdminMainForm.ResumeLayout(false);
        }

        #endregion

        #region CONTEXT MENU

        private void ContextMenu_Opening(object sender,CancelEventArgs e) {
            bool bUserSelected = (m_aSelectedContact != null);
            bool bRSA = (bUserSelected && m_aSelectedContact.IsRSA);

            // Enable commands based on selection

            m_aEditContactMenuItem.Enabled = bUserSelected;
            m_aDeleteContactMenuItem.Enabled = bUserSelected;
            m_aExportContactMenuItem.Enabled = bUserSelected;
            m_aSyncContactMenuItem.Enabled = bUserSelected;
            m_aCreateContactIniLetterMenuItem.Enabled = bRSA;
            m_aRequestBankKeysMenuItem.Enabled = bRSA;
            m_aSubmitUserKeysMenuItem.Enabled = bRSA;
            m_aKeyChangeMenuItem.Enabled = false;
            m_aProfileChangeMenuItem.Enabled = false;

            if (bUserSelected) {
                if (bRSA && m_aSelectedContact.IsSynchronised) {
                    IFinSecurityMedia aSecurityMedia = m_aSelectedContact.SecurityMedia;

                    if ((aSecurityMedia != null) &&
                        ((aSecurityMedia.Capabilities & FinSecurityMediaCapabilities.ChangeRSA) != 0))
                        m_aKeyChangeMenuItem.Enabled = true;

                    if ((m_aSelectedContact.SecurityProcVersion == 1) ||
                        (m_aSelectedContact.SecurityProcVersion == 2) ||
                        (m_aSelectedContact.SecurityProcVersion == 5) ||
                        (m_aSelectedContact.SecurityProcVersion == 10))
                        m_aProfileChangeMenuItem.Enabled = true;
                }

                bool bChangePinEnabled = false;

                if (m_aSelectedContact.IsRSA) {
                    IFinSecurityMedia aSecurityMedia = m_aSelectedContact.SecurityMedia;

                    if ((aSecurityMedia != null) &&
                        ((aSecurityMedia.PassphraseFlags & FinSecurityMediaPassphraseFlags.Change) != 0))
                        bChangePinEnabled =  true;
                }
                else if (m_aSelectedContact.IsPinTan && (m_aSelectedContact.BPD != null)) {
                    FinChangePinBuilder aBuilder = new FinChangePinBuilder(m_aSelectedContact);

                    bChangePinEnabled = aBuilder.IsSupported;
                }

                m_aChangePinMenuItem.Enabled = bChangePinEnabled;

                if (m_aSelectedContact.IsPinTan && (m_aSelectedContact.BPD != null)) {
                    FinRevokePinBlockBuilder aBuilder = new FinRevokePinBlockBuilder(m_aSelectedContact);

                    m_aRevokePinBlockMenuItem.Enabled = aBuilder.IsSupported;
                }
                else {
                    m_aRevokePinBlockMenuItem.Enabled = false;
                }
            }
            else {
                m_aChangePinMenuItem.Enabled = false;
                m_aRevokePinBlockMenuItem.Enabled = false;
            }
        }

        private void EditContactMenuItem_Click(object sender,EventArgs e) {
            _EditSelectedContact();
        }

        private void DeleteContactMenuItem_Click(object sender,EventArgs e) {
            _DeleteSelectedContact();
        }

        private void ExportContactMenuItem_Click(object sender,EventArgs e) {
            _ExportSelectedContact();
        }

        private void ImportContactMenuItem_Click(object sender,EventArgs e) {
            _ImportContact();
        }

        private void SyncContactMenuItem_Click(object sender,EventArgs e) {
            _SyncSelectedContact();
        }

        private void CreateContactIniLetterMenuItem_Click(object sender,EventArgs e) {
            _CreateIniLetter();
        }

        private void RequestBankKeysMenuItem_Click(object sender,EventArgs e) {
            _RequestBankKeys();
        }

        private void SubmitUserKeysMenuItem_Click(object sender,EventArgs e) {
            _SubmitUserKeys();
        }

        private void KeyChangeMenuItem_Click(object sender,EventArgs e) {
            _KeyChange();
        }

        private void ProfileChangeMenuItem_Click(object sender,EventArgs e) {
            _ProfileChange();
        }

        private void ChangePinMenuItem_Click(object sender,EventArgs e) {
            _ChangePin();
        }

        private void RevokePinBlockMenuItem_Click(object sender,EventArgs e) {
            _RevokePinBlock();
        }

        private void ContactsListView_SelectedIndexChanged(object sender,EventArgs e) {
            _UpdateSelectedContact();
        }

        private void ContactsListView_ItemActivate(object aSender,EventArgs e) {
            _EditSelectedContact();
        }

        private void ContactsListView_KeyDown(object sender,KeyEventArgs e) {
            switch(e.KeyCode) {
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
                    _UpdateListView(m_aSelectedContact);
                    e.Handled = true;
                    break;
            }
        }

        private void NewContactPictureBox_Click(object sender,EventArgs e) {
            _NewContact();
        }

        private void NewContactLabel_Click(object sender,EventArgs e) {
            _NewContact();
        }

        private void NewContactBodyText_Click(object sender,EventArgs e) {
            _NewContact();
        }

        private void SyncPictureBox_Click(object sender,EventArgs e) {
            _SyncSelectedContact();
        }

        private void SyncLabel_Click(object sender,EventArgs e) {
            _SyncSelectedContact();
        }

        private void SyncBodyText_Click(object sender,EventArgs e) {
            _SyncSelectedContact();
        }

        private void ReadersMenuItem_Click(object sender,EventArgs e) {
            FinSCardForm aSCardForm = new FinSCardForm(Icon,Text);

            aSCardForm.ShowDialog(this);
            aSCardForm.Dispose();
        }

        #endregion

        #region ACTIONS

        private void _UpdateListView(FinContact aSelectContact) {
            m_aContactsListView.BeginUpdate();
            m_aContactsListView.Items.Clear();

            Font aTextFont = new Font(m_aContactsListView.Font.Name,m_aContactsListView.Font.Size,FontStyle.Bold);
            int nSelectedItem = -1;

            foreach(FinContact aContact in m_aAdmin.ContactFolder) {
                ListViewItem aItem = new ListViewItem(aContact.ContactName);
                aItem.Tag = aContact;

                aItem.Font = aTextFont;
                aItem.UseItemStyleForSubItems = false;

                FinSecurityMediaType nMediaType = aContact.SecurityMediaType;
                string sMediaID = aContact.SecurityMediaID;
                int nImageIndex = 0;
                int nStateImageIndex = 0;

                switch(nMediaType) {
                    case FinSecurityMediaType.PinTan:
                        nImageIndex = 0;
                        break;
                    case FinSecurityMediaType.RDH:
                        nImageIndex = 1;
                        break;
                    case FinSecurityMediaType.HBCI:
                        nImageIndex = 2;
                        break;
                    case FinSecurityMediaType.RDHChipCard:
                        nImageIndex = 3;
                        break;
                    default:
                        nImageIndex = 0;
                        break;
                }

                if (!aContact.IsSynchronised)
                    nStateImageIndex = 1;

                if (nMediaType == FinSecurityMediaType.RDH) {
                    if ((sMediaID == null) || (sMediaID == "") || (!File.Exists(sMediaID)))
                        nStateImageIndex = 2;
                }

                aItem.ImageIndex = nImageIndex;
                aItem.StateImageIndex = nStateImageIndex;
                aItem.SubItems.Add(aContact.BankCode);
                aItem.SubItems.Add(aContact.UserID);

                m_aContactsListView.Items.Add(aItem);

                if (aContact == aSelectContact) {
                    aItem.Selected = true;
                    nSelectedItem = m_aContactsListView.Items.Count - 1;
                }
            }

            m_aContactsListView.EndUpdate();

            if (nSelectedItem >= 0)
                m_aContactsListView.EnsureVisible(nSelectedItem);

            _UpdateSelectedContact();
        }

        private void _NewContact() {
            FinContact aContact = m_aAdmin.NewContact(this);

            if (aContact != null)
                _UpdateListView(aContact);
        }

        private void _EditSelectedContact() {
            if ((m_aSelectedContact != null) &&
                (m_aAdmin.EditContact(this,m_aSelectedContact) == DialogResult.OK))
                _UpdateListView(m_aSelectedContact);
        }

        private void _DeleteSelectedContact() {
            if ((m_aSelectedContact != null) &&
                (m_aAdmin.DeleteContact(this,m_aSelectedContact) == DialogResult.OK))
                _UpdateListView(null);
        }

        private void _ExportSelectedContact() {
            if (m_aSelectedContact != null) {
                SaveFileDialog aFileDialog = new SaveFileDialog();

                aFileDialog.Filter = CONTACTFILEFILTER;

                if (aFileDialog.ShowDialog(this) == DialogResult.OK)
                    m_aSelectedContact.SaveAs(aFileDialog.FileName);
            }
        }

        private void _ImportContact() {
            OpenFileDialog aFileDialog = new OpenFileDialog();

            aFileDialog.Filter = CONTACTFILEFILTER;

            if (aFileDialog.ShowDialog(this) == DialogResult.OK) {
                FinContact aContact = m_aAdmin.ImportContact(aFileDialog.FileName);

                _UpdateListView(aContact);
            }
        }

        private void _SyncSelectedContact() {
            if (m_aSelectedContact != null) {
                m_aAdmin.SyncContact(this,m_aSelectedContact);

                _UpdateListView(m_aSelectedContact);
            }
        }

        private void _ChangePin() {
            if (m_aSelectedContact != null) {
                if (m_aSelectedContact.SecurityMediaType == FinSecurityMediaType.PinTan)
                    m_aAdmin.ChangeOnlinePin(this,m_aSelectedContact);
                else
                    m_aAdmin.ChangeMediaPin(this,m_aSelectedContact);
            }
        }

        private void _RevokePinBlock() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsPinTan)
                m_aAdmin.RevokePinBlock(this,m_aSelectedContact);
        }

        private void _SubmitUserKeys() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsRSA)
                m_aAdmin.SubmitUserKeys(this,m_aSelectedContact);
        }

        private void _KeyChange() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsRSA && m_aSelectedContact.IsSynchronised)
                m_aAdmin.KeyChange(this,m_aSelectedContact);
        }

        private void _ProfileChange() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsRSA && m_aSelectedContact.IsSynchronised) {
                FinContact aContact = m_aAdmin.ProfileChange(this,m_aSelectedContact);

                if (aContact != null)
                    _UpdateListView(aContact);
            }
        }

        private void _RequestBankKeys() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsRSA)
                m_aAdmin.RequestBankKeys(this,m_aSelectedContact);
        }

        private void _CreateIniLetter() {
            if ((m_aSelectedContact != null) && m_aSelectedContact.IsRSA)
                m_aAdmin.GenerateIniLetter(this,m_aSelectedContact);
        }

        private void _UpdateSelectedContact() {
            ListView.SelectedListViewItemCollection aSelectedItems = m_aContactsListView.SelectedItems;

            if (aSelectedItems.Count == 1) {
                ListViewItem aItem = aSelectedItems[0];

                m_aSelectedContact = (FinContact)(aItem.Tag);

                m_aSyncPictureBox.Enabled = true;
                m_aSyncLabel.Enabled = true;
                m_aSyncBodyText.Enabled = true;
            }
            else { // None or multiple
                m_aSelectedContact = null;

                m_aSyncPictureBox.Enabled = false;
                m_aSyncLabel.Enabled = false;
                m_aSyncBodyText.Enabled = false;
            }
        }

        #endregion
    }
}
