/*
 * Three wizard pages built on FinWizardPanel. The first belongs to a profile-change wizard: it
 * proposes a name for the new key file based on the old one, creates an RDH2 security media file
 * there, builds a new contact from the old contact's settings, and hands the file name, media and
 * contact back to the wizard. The second belongs to a new-contact wizard: it records which
 * security medium the user clicked and jumps straight to that medium's page. The third lists PC/SC
 * card readers and the detected card applications, and records the chosen application and reader
 * on Next. The pages keep no shared state among themselves; they pass data only through properties
 * of the wizard form, which each page casts to a specific form type, so putting a page in another
 * wizard type throws InvalidCastException.
 */
namespace Galvira.FinTS.Forms;

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

#region FinWizardSelectNewKeyFile
/// <summary>
/// FinAdmin wizard page to specify a new HBCI key file.
/// </summary>
internal class FinWizardSelectNewKeyFile : FinWizardPanel
{
    private System.Windows.Forms.Label         m_aKeyFileLabel;       // 'Schlüsseldatei'
    private System.Windows.Forms.TextBox       m_aKeyFileTextBox;
    private System.Windows.Forms.Button        m_aKeyFileBrowseButton;

    /// <summary>
    /// Creates a wizard page that prompts the user for the file name and location of a new key file.
    /// </summary>
    public FinWizardSelectNewKeyFile()
        : base("Neue Schlüsseldatei erstellen", "Für den Sicherheitsprofilwechsel wird eine neue Schlüsseldatei erstellt. Wählen Sie hier den Namen und Speicherort der neuen Datei.")
    {
        this.m_aKeyFileLabel = new System.Windows.Forms.Label();
        this.m_aKeyFileTextBox = new System.Windows.Forms.TextBox();
        this.m_aKeyFileBrowseButton = new System.Windows.Forms.Button();

        m_aKeyFileLabel.Font = FinUI.SubHeadingTextFont;
        m_aKeyFileLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aKeyFileLabel.Bounds = new Rectangle(48, 80, 404, 24);
        m_aKeyFileLabel.Text = "Schlüsseldatei";

        m_aKeyFileTextBox.Font = FinUI.FormFont;
        m_aKeyFileTextBox.ForeColor = FinUI.ControlForeColor;
        // MaxLength only limits what the user types; text set in code, such as a proposed or
        // browsed path, can be longer.
        m_aKeyFileTextBox.MaxLength = 256;
        m_aKeyFileTextBox.Bounds = new Rectangle(48, 104, 372, 21);
        // Pressing Enter in the box acts like the Next button (see KeyFileTextBox_KeyPress).
        m_aKeyFileTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(KeyFileTextBox_KeyPress);
        // Every edit re-evaluates whether Next may be enabled, so the button tracks the box's
        // content.
        m_aKeyFileTextBox.TextChanged += new System.EventHandler(KeyFileTextBox_TextChanged);

        m_aKeyFileBrowseButton.Font = FinUI.FormFont;
        m_aKeyFileBrowseButton.ForeColor = FinUI.ControlForeColor;
        m_aKeyFileBrowseButton.FlatStyle = FlatStyle.System;
        // The button sits 8 pixels right of the text box (48 + 372 = 420, + 8 = 428) and ends at
        // 452, the same right edge as the label (48 + 404).
        m_aKeyFileBrowseButton.Bounds = new Rectangle(428, 104, 24, 21);
        m_aKeyFileBrowseButton.Text = "...";
        m_aKeyFileBrowseButton.Click += new System.EventHandler(KeyFileBrowseButton_Click);


        // Setting Parent adds each control to this panel's Controls collection, which is what
        // makes them visible on the page.
        m_aKeyFileLabel.Parent = this;
        m_aKeyFileTextBox.Parent = this;
        m_aKeyFileBrowseButton.Parent = this;
    }

    /// <summary>
    /// Pre-fills a proposed file name only when the old contact used a key file; for any other
    /// medium the text box keeps whatever it held before.
    /// </summary>
    internal override void OnPanelEnter(FinWizardForm aWiz)
    {
        FinWizardProfileChangeForm aChangeWiz = (FinWizardProfileChangeForm)aWiz;
        FinContact aOldContact = aChangeWiz.OldContact;

        // SecurityMediaID is treated as a file path here, because Path.ChangeExtension replaces
        // its last extension (or appends one if it has none). Example: "keys\konto.key" with code
        // "RDH" and version 2 becomes "keys\konto.rdh2".
        if (aOldContact.SecurityMediaType == FinSecurityMediaType.KeyFile)
        {
            // Generate a new file name for the new key file from the current key file.
            string aNewFileName = Path.ChangeExtension(aOldContact.SecurityMediaID,
                "." + aChangeWiz.NewSecurityProfile.SecurityProcCode.ToLowerInvariant() +
                aChangeWiz.NewSecurityProfile.SecurityProcVersion.ToString());
            m_aKeyFileTextBox.Text = aNewFileName;
        }
    }

    /// <summary>
    /// Refreshes Next from the current text, then selects all of it and focuses the box, so that
    /// typing replaces the proposed name at once.
    /// </summary>
    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        _UpdateNextButton();

        m_aKeyFileTextBox.SelectAll();
        m_aKeyFileTextBox.Select();
    }
    /// <summary>
    /// Returning false keeps the wizard on this page. The checks run in order: the trimmed name
    /// must be non-empty, must not name an existing file, and the file must be created without an
    /// exception. Only then are the file name, media and new contact published to the wizard.
    /// </summary>
    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
        FinWizardProfileChangeForm aChangeWiz = (FinWizardProfileChangeForm)aWiz;

        // The trimmed text is used both for the checks and as the stored path, so surrounding
        // spaces never reach the file system.
        string aNewFilePath = m_aKeyFileTextBox.Text.Trim();
        if (aNewFilePath == "")
        {
            _ = System.Windows.Forms.MessageBox.Show("Bitte geben Sie den Dateinamen für die neue Schlüsseldatei ein.",
                aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

            m_aKeyFileTextBox.Select();
            return false;
        }

        // Declared outside the try so it stays in scope afterwards; past the catch it always holds
        // media whose Create call returned normally.
        IFinSecurityMedia aSecMedia = null;

        try
        {
            // Make sure we're not overwriting an existing file.
            if (File.Exists(aNewFilePath))
            {
                // Each failure path re-selects the text so the user can type a replacement
                // directly.
                _ = System.Windows.Forms.MessageBox.Show("Eine Datei mit dem gewählten Dateinamen existiert bereits. Bitte wählen Sie einen neuen Dateinamen.",
                    aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

                m_aKeyFileTextBox.SelectAll();
                m_aKeyFileTextBox.Select();
                return false;
            }
            // Try to create the new key file.
            aSecMedia = new FinSecurityMediaRDH2(aChangeWiz.NewSecurityProfile);
            // The file is written with the wizard's passphrase and the new security profile given
            // to the media's constructor.
            aSecMedia.Create(aNewFilePath, null, aChangeWiz.Passphrase);
        }
        catch
        {
            // Any exception from the existence check, the media constructor or Create ends up here
            // and is reported as a failure to create the file.
            _ = System.Windows.Forms.MessageBox.Show("Die Schlüsseldatei \"" + aNewFilePath +
                "\" konnte nicht angelegt werden. Stellen Sie sicher, dass das Speichermedium nicht schreibgeschützt ist und Sie die erforderlichen Systemrechte zum Anlegen einer Datei besitzen.",
                aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

            m_aKeyFileTextBox.SelectAll();
            m_aKeyFileTextBox.Select();
            return false;
        }

        // Save the file name for the next wizard page to refer to.
        aChangeWiz.KeyFileName = aNewFilePath;

        // Store the newly created key file in the wizard for the following pages to operate on.
        aChangeWiz.SecMedia = aSecMedia;
        
        // Create a contact from the old one, as far as it's applicable.
        FinContact aOldContact = aChangeWiz.OldContact;
        // The contact is created by the new media rather than constructed directly; only the
        // fields below are copied from the old contact, and everything else keeps the media's
        // defaults.
        FinContact aNewContact = aSecMedia.CreateContact();
        
        aNewContact.ContactName = aOldContact.ContactName;
        aNewContact.CountryCode = aOldContact.CountryCode;
        aNewContact.BankCode = aOldContact.BankCode;
        aNewContact.UserID = aOldContact.UserID;
        aNewContact.DefaultCustID = aOldContact.DefaultCustID;
        // The indexer entries are copied by key as they are, with no check of their values.
        aNewContact["DefaultLanguage"] = aOldContact["DefaultLanguage"];
        aNewContact["DefaultResponseTimeout"] = aOldContact["DefaultResponseTimeout"];
        aNewContact["ProcPreparationVersion"] = aOldContact["ProcPreparationVersion"];
        aNewContact.SetCommService(aOldContact.CommService, aOldContact.CommAddress);
        aNewContact.SetFilterFunction(aOldContact.FilterFunction);
        
        //  This is what we want.
        aNewContact.FinTSVersion = 300;
        aNewContact.SecurityProcCode = aChangeWiz.NewSecurityProfile.SecurityProcCode;
        aNewContact.SecurityProcVersion = aChangeWiz.NewSecurityProfile.SecurityProcVersion;

        // Store the contact in the security media
        aSecMedia.StoreContact(0, aNewContact);
        // Store the newly created contact in the wizard for the following pages to operate on.
        aChangeWiz.Contact = aNewContact;
        
        return true;
    }

    /// <summary>
    /// '\r' is the Enter key. Marking it handled stops the text box from processing the character
    /// itself once the wizard has been asked to move on.
    /// </summary>
    private void KeyFileTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        if (e.KeyChar == '\r')
        {
            this.WizardForm.Next();
            e.Handled = true;
        }
    }
    private void KeyFileTextBox_TextChanged(object sender, System.EventArgs e)
    {
        _UpdateNextButton();
    }
    /// <summary>
    /// Opens the file browser seeded with the current trimmed text. A null result leaves the text
    /// unchanged, and either way the text is selected and focused again.
    /// </summary>
    private void KeyFileBrowseButton_Click(object sender, System.EventArgs e)
    {
        string aFilePath = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), true);
        if (aFilePath != null)
        {
            // Assigning Text raises TextChanged, so the Next button is updated without an explicit
            // call.
            m_aKeyFileTextBox.Text = aFilePath;
        }
        m_aKeyFileTextBox.SelectAll();
        m_aKeyFileTextBox.Select();
    }
    
    /// <summary>
    /// Whitespace-only text counts as empty, the same rule OnPanelNext applies before creating the
    /// file.
    /// </summary>
    private void _UpdateNextButton()
    {
        this.WizardForm.NextEnabled = m_aKeyFileTextBox.Text.Trim() != "";
    }
}
#endregion

#region FinWizardSelectSecurityMedia
/// <summary>
/// FinTS/HBCI security media selection wizard page.
/// </summary>
public class FinWizardSelectSecurityMedia : FinWizardPanel
{
    /// <summary>
    /// The page has three option rows (TAN, key file, smart card). Each row has a bullet image, a
    /// link label and a description label, and all three controls in a row lead to one click
    /// handler.
    /// </summary>
    private System.Windows.Forms.PictureBox    m_aPinTanPictureBox;
    private System.Windows.Forms.LinkLabel     m_aPinTanLinkLabel;
    private System.Windows.Forms.Label         m_aPinTanSubLabel;
    private System.Windows.Forms.PictureBox    m_aKeyFilePictureBox;
    private System.Windows.Forms.LinkLabel     m_aKeyFileLinkLabel;
    private System.Windows.Forms.Label         m_aKeyFileSubLabel;
    private System.Windows.Forms.PictureBox    m_aSmartCardPictureBox;
    private System.Windows.Forms.LinkLabel     m_aSmartCardLinkLabel;
    private System.Windows.Forms.Label         m_aSmartCardSubLabel;

    /// <summary>
    /// Creates a new FinWizardSelectSecurityMedia.
    /// </summary>
    public FinWizardSelectSecurityMedia()
        : base("Wählen Sie das Sicherheitsmedium", "Klicken Sie auf das gewünschte Sicherheitsmedium um die Einrichtung eines entsprechenden Bankzugangs zu beginnen.")
    {
        this.m_aPinTanPictureBox = new PictureBox();
        this.m_aPinTanLinkLabel = new LinkLabel();
        this.m_aPinTanSubLabel = new Label();
        this.m_aKeyFilePictureBox = new PictureBox();
        this.m_aKeyFileLinkLabel = new LinkLabel();
        this.m_aKeyFileSubLabel = new Label();
        this.m_aSmartCardPictureBox = new PictureBox();
        this.m_aSmartCardLinkLabel = new LinkLabel();
        this.m_aSmartCardSubLabel = new Label();

        // 'TAN-Verfahren'
        m_aPinTanPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aPinTanPictureBox.Image = FinUI.CommandLinkBullet;
        // Rows start at y = 80, 156 and 232, a step of 76 pixels. In each row the link label is at
        // y + 0, the description at y + 25, and the bullet spans the first 48 pixels.
        m_aPinTanPictureBox.Bounds = new Rectangle(16, 80, 32, 48);
        // The picture box and the description label use the plain Click event, while the link
        // label uses LinkClicked; all of them end in PinTan_Click.
        m_aPinTanPictureBox.Click += new EventHandler(PinTan_Click);

        m_aPinTanLinkLabel.Font = FinUI.MainInstructionFont;
        m_aPinTanLinkLabel.ForeColor = FinUI.MainInstructionColor;
        m_aPinTanLinkLabel.LinkColor = FinUI.MainInstructionColor;
        m_aPinTanLinkLabel.VisitedLinkColor = FinUI.MainInstructionColor;
        m_aPinTanLinkLabel.ActiveLinkColor = FinUI.MainInstructionColor;
        // Every link color is set to the instruction color, so the entry looks like a heading and
        // shows its link nature only by underlining on hover.
        m_aPinTanLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
        m_aPinTanLinkLabel.Bounds = new Rectangle(45, 80, 404, 22);
        m_aPinTanLinkLabel.Text = "TAN-Verfahren";
        m_aPinTanLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(PinTanLinkLabel_LinkClicked);

        m_aPinTanSubLabel.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aPinTanSubLabel.Font = FinUI.FormFont;
        m_aPinTanSubLabel.ForeColor = FinUI.BodyTextColor;
        m_aPinTanSubLabel.Bounds = new Rectangle(48, 105, 404, 48);
        m_aPinTanSubLabel.Text = "Bankzugang für ein beliebiges TAN-Verfahren wie zum Beispiel iTAN, chipTAN, mobileTAN und Sm@rt-TAN.";
        m_aPinTanSubLabel.Click += new EventHandler(PinTan_Click);

        // 'Schlüsseldatei (HBCI)'
        m_aKeyFilePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aKeyFilePictureBox.Image = FinUI.CommandLinkBullet;
        m_aKeyFilePictureBox.Bounds = new Rectangle(16, 156, 32, 48);
        m_aKeyFilePictureBox.Click += new EventHandler(KeyFile_Click);

        m_aKeyFileLinkLabel.Font = FinUI.MainInstructionFont;
        m_aKeyFileLinkLabel.ForeColor = FinUI.MainInstructionColor;
        m_aKeyFileLinkLabel.LinkColor = FinUI.MainInstructionColor;
        m_aKeyFileLinkLabel.VisitedLinkColor = FinUI.MainInstructionColor;
        m_aKeyFileLinkLabel.ActiveLinkColor = FinUI.MainInstructionColor;
        m_aKeyFileLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
        m_aKeyFileLinkLabel.Bounds = new Rectangle(45, 156, 404, 22);
        m_aKeyFileLinkLabel.Text = "Schlüsseldatei (HBCI)";
        m_aKeyFileLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(KeyFileLinkLabel_LinkClicked);

        m_aKeyFileSubLabel.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aKeyFileSubLabel.Font = FinUI.FormFont;
        m_aKeyFileSubLabel.ForeColor = FinUI.BodyTextColor;
        m_aKeyFileSubLabel.Bounds = new Rectangle(48, 181, 404, 48);
        m_aKeyFileSubLabel.Text = "Bankzugang für das HBCI Sicherheitsverfahren mit Schlüsseldatei.";
        m_aKeyFileSubLabel.Click += new EventHandler(KeyFile_Click);

        // 'Chipkarte (HBCI)'
        m_aSmartCardPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aSmartCardPictureBox.Image = FinUI.CommandLinkBullet;
        m_aSmartCardPictureBox.Bounds = new Rectangle(16, 232, 32, 48);
        m_aSmartCardPictureBox.Click += new EventHandler(SmartCard_Click);
        
        m_aSmartCardLinkLabel.Font = FinUI.MainInstructionFont;
        m_aSmartCardLinkLabel.ForeColor = FinUI.MainInstructionColor;
        m_aSmartCardLinkLabel.LinkColor = FinUI.MainInstructionColor;
        m_aSmartCardLinkLabel.VisitedLinkColor = FinUI.MainInstructionColor;
        m_aSmartCardLinkLabel.ActiveLinkColor = FinUI.MainInstructionColor;
        m_aSmartCardLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
        m_aSmartCardLinkLabel.Bounds = new Rectangle(45, 232, 404, 22);
        m_aSmartCardLinkLabel.Text = "Chipkarte (HBCI)";
        m_aSmartCardLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(SmartCardLinkLabel_LinkClicked);

        m_aSmartCardSubLabel.Cursor = System.Windows.Forms.Cursors.Hand;
        m_aSmartCardSubLabel.Font = FinUI.FormFont;
        m_aSmartCardSubLabel.ForeColor = FinUI.BodyTextColor;
        m_aSmartCardSubLabel.Bounds = new Rectangle(48, 257, 404, 48);
        m_aSmartCardSubLabel.Text = "Bankzugang für das HBCI Sicherheitsverfahren mit Chipkarte und Chipkartenleser. Kein chipTAN-Verfahren!";
        m_aSmartCardSubLabel.Click += new EventHandler(SmartCard_Click);


        m_aPinTanPictureBox.Parent = this;
        m_aPinTanLinkLabel.Parent = this;
        m_aPinTanSubLabel.Parent = this;
        m_aKeyFilePictureBox.Parent = this;
        m_aKeyFileLinkLabel.Parent = this;
        m_aKeyFileSubLabel.Parent = this;
        m_aSmartCardPictureBox.Parent = this;
        m_aSmartCardLinkLabel.Parent = this;
        m_aSmartCardSubLabel.Parent = this;
    }

    /// <summary>
    /// Next stays disabled on this page; the page is left only by clicking an option, which
    /// navigates directly.
    /// </summary>
    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        aWiz.NextEnabled = false;
    }

    /// <summary>
    /// Forwards to the shared click handler. LinkLabelLinkClickedEventArgs derives from EventArgs,
    /// so it can be passed through.
    /// </summary>
    private void PinTanLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        PinTan_Click(sender, e);
    }
    /// <summary>
    /// Only the TAN option assigns a fresh FinContact here. The key-file and smart-card options
    /// leave Contact as it is, and the smart card page sets it to null when it is activated.
    /// </summary>
    private void PinTan_Click(object sender, EventArgs e)
    {
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)WizardForm;
        aNewWiz.SecMediaType = FinSecurityMediaType.PinTan;
        aNewWiz.Contact = new FinContact();
        aNewWiz.NavigateTo(FinWizardType.PinTanApproach, true);
    }

    private void KeyFileLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        KeyFile_Click(sender, e);
    }
    private void KeyFile_Click(object sender, EventArgs e)
    {
        // The media type is written to the wizard before navigating, so the target page can read
        // it.
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)WizardForm;
        aNewWiz.SecMediaType = FinSecurityMediaType.KeyFile;
        aNewWiz.NavigateTo(FinWizardType.SelectKeyFile, true);
    }
    
    private void SmartCardLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SmartCard_Click(sender, e);
    }
    private void SmartCard_Click(object sender, EventArgs e)
    {
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)WizardForm;
        aNewWiz.SecMediaType = FinSecurityMediaType.SmartCard;
        aNewWiz.NavigateTo(FinWizardType.SelectSmartCard, true);
    }
}
#endregion

#region FinWizardSelectSmartCard
/// <summary>
/// FinAdmin wizard page to choose the HBCI/FinTS smart card.
/// </summary>
public class FinWizardSelectSmartCard : FinWizardPanel
{
    /// <summary>
    /// The card-application combo box drives the Next button, while the reader list is shown only
    /// for information.
    /// </summary>
    private System.Windows.Forms.Label             m_aAppLabel;       // 'Art der Chipkarte'
    private System.Windows.Forms.ComboBox          m_aAppComboBox;
    private System.Windows.Forms.Button            m_aAppRefreshButton;
    private System.Windows.Forms.Label             m_aAppDescriptionLabel;
    private System.Windows.Forms.Label             m_aReaderLabel;    // 'Verfügbare Chipkartenleser'
    private System.Windows.Forms.ListBox           m_aReaderListBox;

    /// <summary>
    /// Creates a new FinWizardSelectSmartCard.
    /// </summary>
    public FinWizardSelectSmartCard()
        : base("Chipkarte auswählen", "Wählen Sie jetzt die HBCI-Chipkarte mit der Sie den neuen Bankzugang einrichten wollen.")
    {
        this.m_aAppLabel = new System.Windows.Forms.Label();
        this.m_aAppComboBox = new System.Windows.Forms.ComboBox();
        this.m_aAppRefreshButton = new System.Windows.Forms.Button();
        this.m_aAppDescriptionLabel = new System.Windows.Forms.Label();
        this.m_aReaderLabel = new System.Windows.Forms.Label();
        this.m_aReaderListBox = new System.Windows.Forms.ListBox();

        m_aAppLabel.Font = FinUI.SubHeadingTextFont;
        m_aAppLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aAppLabel.Bounds = new Rectangle(48, 80, 404, 24);
        m_aAppLabel.Text = "Art der Chipkarte";

        m_aAppComboBox.Font = FinUI.FormFont;
        m_aAppComboBox.ForeColor = FinUI.ControlForeColor;
        // DropDownList allows only detected card applications to be chosen, never typed-in text.
        m_aAppComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        m_aAppComboBox.Bounds = new Rectangle(48, 104, 308, 22);
        m_aAppComboBox.SelectedIndexChanged += new System.EventHandler(AppComboBox_SelectedIndexChanged);

        m_aAppRefreshButton.Font = FinUI.FormFont;
        m_aAppRefreshButton.ForeColor = FinUI.ControlForeColor;
        m_aAppRefreshButton.FlatStyle = FlatStyle.System;
        m_aAppRefreshButton.Bounds = new Rectangle(372, 104, 80, 22);
        m_aAppRefreshButton.Text = "Suchen";
        m_aAppRefreshButton.Click += new System.EventHandler(AppRefreshButton_Click);

        m_aAppDescriptionLabel.Font = FinUI.FormFont;
        m_aAppDescriptionLabel.ForeColor = FinUI.BodyTextColor;
        m_aAppDescriptionLabel.Bounds = new Rectangle(48, 136, 404, 72);


        m_aReaderLabel.Font = FinUI.SubHeadingTextFont;
        m_aReaderLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aReaderLabel.Bounds = new Rectangle(48, 224, 404, 24);
        m_aReaderLabel.Text = "Verfügbare Chipkartenleser";

        m_aReaderListBox.Font = FinUI.FormFont;
        m_aReaderListBox.ForeColor = FinUI.ControlForeColor;
        m_aReaderListBox.BorderStyle = BorderStyle.None;
        // With IntegralHeight the 48-pixel box is shortened to a whole number of item rows, so no
        // row is cut off.
        m_aReaderListBox.IntegralHeight = true;
        // SelectionMode.None together with the missing border makes the reader list a display-only
        // list. Sorted keeps the reader names alphabetical however ListReaders adds them.
        m_aReaderListBox.SelectionMode = SelectionMode.None;
        m_aReaderListBox.Sorted = true;
        m_aReaderListBox.Bounds = new Rectangle(48, 248, 404, 48);


        m_aAppLabel.Parent = this;
        m_aAppComboBox.Parent = this;
        m_aAppRefreshButton.Parent = this;
        m_aAppDescriptionLabel.Parent = this;
        m_aReaderLabel.Parent = this;
        m_aReaderListBox.Parent = this;
    }

    /// <summary>
    /// Clears all card and contact state on the wizard each time the page is shown, so a choice
    /// from an earlier visit is not carried forward. It then fills the reader list before detecting
    /// card applications.
    /// </summary>
    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)aWiz;

        aNewWiz.CardApp = null;
        aNewWiz.CardReaderName = null;
        aNewWiz.Contact = null;
        aNewWiz.ContactIndex = 0;
        aNewWiz.ContactChanged = false;

        // Fill the card reader list.
        _FillReaderList();

        // Fill the list of card applications.
        string aMessage = _FillAppList();
        // A message is returned only when there is no single application to preselect. With
        // exactly one application, the selection triggers AppComboBox_SelectedIndexChanged, which
        // shows that application's description instead.
        if (aMessage != null)
        {
            m_aAppDescriptionLabel.Text = aMessage;
        }
    }
    /// <summary>
    /// Nothing is written to the wizard unless an application is selected; on success both the
    /// application and the name of the reader holding it are stored.
    /// </summary>
    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)aWiz;

        // SelectedItem is null when SelectedIndex is -1, for example after the list was refilled
        // with no selection.
        FinSecurityMediaDetectedSmartCardApp aSelectedCardApp = (FinSecurityMediaDetectedSmartCardApp)m_aAppComboBox.SelectedItem;
        if (aSelectedCardApp == null)
        {
            return false;
        }
        
        aNewWiz.CardApp = aSelectedCardApp.CardApp;
        aNewWiz.CardReaderName = aSelectedCardApp.CardReaderName;

        return true;
    }

    /// <summary>
    /// Shows the selected application's description, or clears the label when the selection is
    /// gone, and then updates Next to match.
    /// </summary>
    private void AppComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm)this.WizardForm;

        FinSecurityMediaDetectedSmartCardApp aSelectedCardApp = (FinSecurityMediaDetectedSmartCardApp)m_aAppComboBox.SelectedItem;
        if (aSelectedCardApp == null)
        {
            m_aAppDescriptionLabel.Text = null;
        }
        else
        {
            m_aAppDescriptionLabel.Text = aSelectedCardApp.CardApp.Description;
        }
        _Enable(aNewWiz);
    }
    /// <summary>
    /// Does the same detection as activation, but it also pops up any message and does not reset
    /// the wizard's card or contact fields.
    /// </summary>
    private void AppRefreshButton_Click(object sender, System.EventArgs e)
    {
        _FillReaderList();
        string aMessage = _FillAppList();
        if (aMessage != null)
        {
            m_aAppDescriptionLabel.Text = aMessage;

            _ = System.Windows.Forms.MessageBox.Show(aMessage, this.WizardForm.Text,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// SelectedIndex is -1 when nothing is selected, so Next is enabled exactly when an item is
    /// chosen.
    /// </summary>
    private void _Enable(FinWizardNewContactForm aNewWiz)
    {
        // A card application must be selected.
        aNewWiz.NextEnabled = (m_aAppComboBox.SelectedIndex >= 0);
    }

    /// <summary>
    /// Returns a message for the description label, or null when exactly one application was found
    /// and preselected. Example: two detected applications give the "mehrere" message with nothing
    /// selected, so Next stays disabled until the user picks one.
    /// </summary>
    private string _FillAppList()
    {
        FinSecurityMediaDetectedSmartCardApp[] aDetectedCardApps = FinSecurityMediaSmartCardFactory.DetectSmartCardApps();
        // A null result is handled separately from an empty array: null gets the no-reader message
        // and returns before the combo box is touched, while an empty array clears the list and
        // gets the insert-card message.
        if (aDetectedCardApps == null)
        {
            return "Es wurde kein PC/SC kompatibler Chipkartenleser gefunden. Bitte installieren Sie die neueste Treibersoftware des Chipkartenlesers. Diese finden Sie auf der Homepage des Herstellers.";
        }

        m_aAppComboBox.Items.Clear();
        m_aAppComboBox.Items.AddRange(aDetectedCardApps);
        string aMessage = null;
        if (aDetectedCardApps.Length == 0)
        {
            aMessage = "Es wurde keine HBCI-Chipkarte gefunden. Bitte legen Sie Ihre HBCI-Chipkarte in einen Chipkartenleser ein und klicken Sie dann auf [Suchen].";
        }
        else if (aDetectedCardApps.Length > 1)
        {
            aMessage = "Es wurden mehrere Chipkartenanwendungen gefunden. Bitte wählen Sie die einzurichtende Chipkartenanwendung aus.";
        }
        else
        {
            // Setting the index raises SelectedIndexChanged, which fills the description and
            // enables Next.
            m_aAppComboBox.SelectedIndex = 0;
        }
        return aMessage;
    }
    /// <summary>
    /// Clears the reader list, fills it through the resource manager, and returns the number of
    /// readers it reports. It returns 0 when no manager is available or when listing throws.
    /// </summary>
    private int _FillReaderList()
    {
        m_aReaderListBox.Items.Clear();

        // A null manager means the PC/SC subsystem could not be reached; the error is shown at
        // once and the list stays empty.
        Galvira.SmartCard.SCardResourceManager aResourceManager = FinSecurityMediaSmartCard.GetCardResourceManager();
        if (aResourceManager == null)
        {
            _ = System.Windows.Forms.MessageBox.Show("Das PC/SC Chipkartensubsystem auf diesem PC funktioniert nicht oder der PC/SC Dienst wurde nicht gestartet. Installieren Sie die Treibersoftware des Chipkartenlesers und stellen Sie sicher, dass der Chipkartenleser funktioniert bevor Sie mit der Einrichtung fortfahren.",
                WizardForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 0;
        }

        int aCount = 0;
        try
        {
            // ListReaders adds the names directly into the list box's item collection.
            aCount = aResourceManager.ListReaders(m_aReaderListBox.Items);
        }
        catch
        {
            // Fail silently if no card readers were found.
        }
        // Whenever a manager was obtained, its context is released and it is disposed, whether or
        // not listing succeeded.
        aResourceManager.ReleaseContext();
        aResourceManager.Dispose();
        aResourceManager = null;
        return aCount;
    }
}
#endregion
