/*
 * Lets the user name an existing key file to open, or a new one to create, as the wizard's
 * security media. The text box is filled on entry from the form's KeyFileName, and OnPanelNext
 * writes that value back. Activation releases any security media the wizard already holds and
 * clears the contact, slot index and change flag, so later pages start from this file's state. On
 * Next, empty input is refused with a message. An existing file is opened through
 * FinSecurityMediaKeyFile.SelectKeyFile. A missing path gets a fresh FinSecurityMediaRDH2 object
 * for later creation. The browse button and the create link both call FinAdmin.BrowseForKeyFile,
 * passing false and true respectively.
 */
using System.IO;

namespace Galvira.FinTS.Forms;

using System;
using System.Drawing;
using System.Windows.Forms;

public class FinWizardSelectKeyFile : FinWizardPanel
{
    Label m_aKeyFileLabel;
    TextBox m_aKeyFileTextBox;
    Button m_aKeyFileBrowseButton;
    PictureBox m_aCreateKeyFilePictureBox;
    LinkLabel m_aCreateKeyFileLabel;
    Label m_aCreateKeyFileSubLabel;

    public FinWizardSelectKeyFile()
        : base("Schlüsseldatei auswählen", "Wählen Sie eine vorhandene Schlüsseldatei aus, oder legen Sie eine neue Schlüsseldatei an.")
    {
        m_aKeyFileLabel = new Label();
        m_aKeyFileTextBox = new TextBox();
        m_aKeyFileBrowseButton = new Button();
        m_aCreateKeyFilePictureBox = new PictureBox();
        m_aCreateKeyFileLabel = new LinkLabel();
        m_aCreateKeyFileSubLabel = new Label();

        //
        // m_aKeyFileLabel
        // 
        m_aKeyFileLabel.Font = FinUI.SubHeadingTextFont;
        m_aKeyFileLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aKeyFileLabel.Bounds = new Rectangle(48, 80, 404, 24);
        m_aKeyFileLabel.Text = "Schlüsseldatei";

        //
        // m_aKeyFileTextBox
        // 
        m_aKeyFileTextBox.Font = FinUI.FormFont;
        m_aKeyFileTextBox.ForeColor = FinUI.ControlForeColor;
        m_aKeyFileTextBox.MaxLength = 256;
        m_aKeyFileTextBox.Bounds = new Rectangle(48, 104, 372, 21);
        m_aKeyFileTextBox.KeyPress +=new KeyPressEventHandler(KeyFileTextBox_KeyPress);
        m_aKeyFileTextBox.TextChanged +=new EventHandler(KeyFileTextBox_TextChanged);

        // 
        // m_aKeyFileBrowseButton
        // 
        m_aKeyFileBrowseButton.Font = FinUI.FormFont;
        m_aKeyFileBrowseButton.ForeColor = FinUI.ControlForeColor;
        m_aKeyFileBrowseButton.FlatStyle = FlatStyle.System;
        m_aKeyFileBrowseButton.Bounds = new Rectangle(428, 104, 24, 21);
        m_aKeyFileBrowseButton.Text = "...";
        m_aKeyFileBrowseButton.Click += new EventHandler(KeyFileBrowseButton_Click);

        //
        // m_aCreateKeyFilePictureBox
        // 
        m_aCreateKeyFilePictureBox.Cursor = Cursors.Hand;
        m_aCreateKeyFilePictureBox.Image = FinUI.CommandLinkBullet;
        m_aCreateKeyFilePictureBox.Bounds = new Rectangle(16, 140, 32, 56);
        m_aCreateKeyFilePictureBox.Click += new EventHandler(CreateKeyFile_Click);

        //
        // m_aCreateKeyFileLabel
        // 
        m_aCreateKeyFileLabel.Font = FinUI.MainInstructionFont;
        m_aCreateKeyFileLabel.ForeColor = FinUI.MainInstructionColor;
        m_aCreateKeyFileLabel.LinkColor = FinUI.MainInstructionColor;
        m_aCreateKeyFileLabel.VisitedLinkColor = FinUI.MainInstructionColor;
        m_aCreateKeyFileLabel.ActiveLinkColor = FinUI.MainInstructionColor;
        m_aCreateKeyFileLabel.LinkBehavior = LinkBehavior.HoverUnderline;
        m_aCreateKeyFileLabel.Bounds = new Rectangle(45, 140, 404, 24);
        m_aCreateKeyFileLabel.Text = "Neue Schlüsseldatei anlegen";
        m_aCreateKeyFileLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(CreateKeyFileLabel_LinkClicked);

        //
        // m_aCreateKeyFileSubLabel
        // 
        m_aCreateKeyFileSubLabel.Cursor = Cursors.Hand;
        m_aCreateKeyFileSubLabel.Font = FinUI.FormFont;
        m_aCreateKeyFileSubLabel.ForeColor = FinUI.BodyTextColor;
        m_aCreateKeyFileSubLabel.Bounds = new Rectangle(48, 164, 404, 32);
        m_aCreateKeyFileSubLabel.Text = "Wenn Sie noch keine Schlüsseldatei haben, dann klicken Sie hier um eine neue Schlüsseldatei anzulegen.";
        m_aCreateKeyFileSubLabel.Click += new EventHandler(CreateKeyFile_Click);

        //
        // FinWizardSelectKeyFile
        //
        m_aKeyFileLabel.Parent = this;
        m_aKeyFileTextBox.Parent = this;
        m_aKeyFileBrowseButton.Parent = this;
        m_aCreateKeyFilePictureBox.Parent = this;
        m_aCreateKeyFileLabel.Parent = this;
        m_aCreateKeyFileSubLabel.Parent = this;
    }

    internal override void OnPanelEnter(FinWizardForm aWiz)
    {
        FinWizardNewContactForm wizContactForm = (FinWizardNewContactForm)aWiz;
        m_aKeyFileTextBox.Text = wizContactForm.KeyFileName;
    }

    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        FinWizardNewContactForm wizContactForm = (FinWizardNewContactForm)aWiz;

        // Release any current SecurityMedia object...
        if (aWiz.SecMedia != null)
        {
            aWiz.SecMedia.Release();
            aWiz.SecMedia = null;
        }

        // Reset any current contact selection...
        aWiz.Contact = null;

        // Reset any current contact selection...
        wizContactForm.ContactIndex = 0;
        wizContactForm.ContactChanged = false;

        // Validate if Next button can be enabled...
        _UpdateNextButton();

        m_aKeyFileTextBox.SelectAll();
        m_aKeyFileTextBox.Select();
    }

    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
        FinWizardNewContactForm wizContactForm = (FinWizardNewContactForm)aWiz;

        string sKeyFile = m_aKeyFileTextBox.Text.Trim();
        // Next is normally disabled for empty text, but Enter in the text box calls Next directly,
        // so this check still shows a message.
        if (sKeyFile == "")
        {
            MessageBox.Show("Bitte wählen Sie eine vorhandene Schlüsseldatei aus, oder geben Sie den Dateinamen einer neu anzulegenden Schlüsseldatei ein.",
                            aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            m_aKeyFileTextBox.Select();
            return false;
        }

        // Stored before the file is checked, so the name is kept even when opening fails and the
        // user returns to this page.
        wizContactForm.KeyFileName = sKeyFile;
        // The file's existence alone decides between opening an existing key file and creating a
        // new one.
        if (File.Exists(sKeyFile))
        {
            // Key File has been specified and exists - try to select it...
            return _SelectKeyFile(aWiz, sKeyFile);
        }
        else
        {
            // NEW KEY FILE must be made...
            aWiz.SecMedia = new FinSecurityMediaRDH2();
            return true;
        }
    }

    void KeyFileTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar == '\r')
        {
            WizardForm.Next();
            e.Handled = true;
        }
    }

    void KeyFileTextBox_TextChanged(object sender, EventArgs e)
    {
        _UpdateNextButton();
    }

    void KeyFileBrowseButton_Click(object sender, EventArgs e)
    {
        m_aKeyFileTextBox.Text = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), false);
        m_aKeyFileTextBox.SelectAll();
        m_aKeyFileTextBox.Select();
    }

    void CreateKeyFileLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The link label and the picture/sub-label share one create handler.
        CreateKeyFile_Click(sender, e);
    }

    void CreateKeyFile_Click(object sender, EventArgs e)
    {
        string sFilename = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), true);
        // A null result leaves the current text as it was.
        if (sFilename != null)
            m_aKeyFileTextBox.Text = sFilename;

        m_aKeyFileTextBox.SelectAll();
        m_aKeyFileTextBox.Select();
    }

    void _UpdateNextButton()
    {
        FinWizardForm aWiz = WizardForm;
        if (aWiz == null)
            return;

        // Whitespace-only text keeps Next disabled.
        aWiz.NextEnabled = m_aKeyFileTextBox.Text.Trim() != "";
    }

    bool _SelectKeyFile(FinWizardForm aWiz, string sKeyFilename)
    {
        IFinSecurityMedia aSecurityMedia = null;
        try
        {
            aSecurityMedia = FinSecurityMediaKeyFile.SelectKeyFile(sKeyFilename);
            // A null result means the file was read but its format is not supported, which gets a
            // different message from a read error.
            if (aSecurityMedia == null)
            {
                MessageBox.Show("Die Datei \""+sKeyFilename+"\" ist keine unterstützte HBCI oder RDH Schlüsseldatei.",
                                aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_aKeyFileTextBox.SelectAll();
                m_aKeyFileTextBox.Select();
                return false;
            }
        }
        catch (Exception exc)
        {
            string   sMessage = "Die Schlüsseldatei \"" + sKeyFilename + "\" konnte nicht gelesen oder verarbeitet werden."
                            + " Möglicherweise ist die Datei defekt, oder ihr Inhalt ist nicht kompatibel.";

            // Try to provide some extra info in case that error is really somehow unexpected...
            try
            {
                // The log is written next to the key file, e.g. "C:\keys\bank.key" becomes
                // "C:\keys\bank.err".
                string sErrorFile = Path.ChangeExtension(sKeyFilename, ".err");
                File.WriteAllText(sErrorFile, exc.ToString());
                sMessage += " Ein Fehlerprotokoll wurde unter \"" + sErrorFile + "\" gespeichert.";
            }
            catch {}

            MessageBox.Show(sMessage, aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_aKeyFileTextBox.SelectAll();
            m_aKeyFileTextBox.Select();
            return false;
        }

        // The wizard's media is replaced only after a successful open; every failure path returns
        // false before reaching here.
        aWiz.SecMedia = aSecurityMedia;
        return true;
    }
}
