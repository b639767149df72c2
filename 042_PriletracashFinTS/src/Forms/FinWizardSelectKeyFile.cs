/*
 * A wizard page where the user names a key file to use as the security medium, either an existing
 * file or a new one to be created. OnPanelEnter preloads the wizard's stored file name, and
 * OnPanelActivate releases any medium opened earlier and resets the contact state. On Next, a file
 * that exists is opened through FinSecurityMediaKeyFile.SelectKeyFile, and its failures are
 * reported with a message and, when possible, an .err log beside the file. A name that doesn't
 * exist yet gets a fresh FinSecurityMediaRDH2 object. The browse button calls
 * FinAdmin.BrowseForKeyFile with false, and the create link, bullet and caption call it with true.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
    public class FinWizardSelectKeyFile : FinWizardPanel
    {
        private Label m_aKeyFileLabel;
        private TextBox m_aKeyFileTextBox;
        private Button m_aKeyFileBrowseButton;
        private PictureBox m_aCreateKeyFilePictureBox;
        private LinkLabel m_aCreateKeyFileLabel;
        private Label m_aCreateKeyFileSubLabel;
        public FinWizardSelectKeyFile()
        : base("Schlüsseldatei auswählen", "Wählen Sie eine vorhandene Schlüsseldatei aus, oder legen Sie eine neue Schlüsseldatei an.")
        {
            m_aKeyFileLabel = new Label();
            m_aKeyFileTextBox = new TextBox();
            m_aKeyFileBrowseButton = new Button();
            m_aCreateKeyFilePictureBox = new PictureBox();
            m_aCreateKeyFileLabel = new LinkLabel();
            m_aCreateKeyFileSubLabel = new Label();

            m_aKeyFileLabel.Font = FinUI.SubHeadingTextFont;
            m_aKeyFileLabel.ForeColor = FinUI.SubHeadingTextColor;
            m_aKeyFileLabel.Bounds = new Rectangle(48, 80, 404, 24);
            m_aKeyFileLabel.Text = "Schlüsseldatei";

            m_aKeyFileTextBox.Font = FinUI.FormFont;
            m_aKeyFileTextBox.ForeColor = FinUI.ControlForeColor;
            m_aKeyFileTextBox.MaxLength = 256;
            // The width is reduced by 32 to make room for the browse button: 48 + 372 ends at 420,
            // leaving 8 pixels before the button at 428.
            m_aKeyFileTextBox.Bounds = new Rectangle(48, 104, 404 - 32, 21);
            m_aKeyFileTextBox.KeyPress += new KeyPressEventHandler(KeyFileTextBox_KeyPress);
            m_aKeyFileTextBox.TextChanged += new System.EventHandler(KeyFileTextBox_TextChanged);

            m_aKeyFileBrowseButton.Font = FinUI.FormFont;
            m_aKeyFileBrowseButton.ForeColor = FinUI.ControlForeColor;
            m_aKeyFileBrowseButton.FlatStyle = FlatStyle.System;
            m_aKeyFileBrowseButton.Bounds = new Rectangle(428, 104, 24, 21);
            m_aKeyFileBrowseButton.Text = "…";
            m_aKeyFileBrowseButton.Click += new System.EventHandler(KeyFileBrowseButton_Click);

            // The bullet, the link and the caption all run CreateKeyFile_Click, so the whole block
            // acts as one command link.
            m_aCreateKeyFilePictureBox.Cursor = Cursors.Hand;
            m_aCreateKeyFilePictureBox.Image = FinUI.CommandLinkBullet;
            m_aCreateKeyFilePictureBox.Bounds = new Rectangle(16, 140, 32, 56);
            m_aCreateKeyFilePictureBox.Click += new System.EventHandler(CreateKeyFile_Click);

            m_aCreateKeyFileLabel.Font = FinUI.MainInstructionFont;
            m_aCreateKeyFileLabel.ForeColor = FinUI.MainInstructionColor;
            m_aCreateKeyFileLabel.LinkColor = FinUI.MainInstructionColor;
            m_aCreateKeyFileLabel.VisitedLinkColor = FinUI.MainInstructionColor;
            m_aCreateKeyFileLabel.ActiveLinkColor = FinUI.MainInstructionColor;
            m_aCreateKeyFileLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            m_aCreateKeyFileLabel.Bounds = new Rectangle(45, 140, 404, 24);
            m_aCreateKeyFileLabel.Text = "Neue Schlüsseldatei anlegen";
            m_aCreateKeyFileLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(CreateKeyFileLabel_LinkClicked);

            m_aCreateKeyFileSubLabel.Cursor = Cursors.Hand;
            m_aCreateKeyFileSubLabel.Font = FinUI.FormFont;
            m_aCreateKeyFileSubLabel.ForeColor = FinUI.BodyTextColor;
            m_aCreateKeyFileSubLabel.Bounds = new Rectangle(48, 164, 404, 32);
            m_aCreateKeyFileSubLabel.Text = "Wenn Sie noch keine Schlüsseldatei haben, dann klicken Sie hier um eine neue Schlüsseldatei anzulegen.";
            m_aCreateKeyFileSubLabel.Click += new System.EventHandler(CreateKeyFile_Click);

            m_aKeyFileLabel.Parent = this;
            m_aKeyFileTextBox.Parent = this;
            m_aKeyFileBrowseButton.Parent = this;
            m_aCreateKeyFilePictureBox.Parent = this;
            m_aCreateKeyFileLabel.Parent = this;
            m_aCreateKeyFileSubLabel.Parent = this;
        }
        internal override void OnPanelEnter(FinWizardForm aWiz)
        {
            // The box is preloaded from the wizard's KeyFileName, which OnPanelNext stores
            // whenever a non-empty name is submitted.
            m_aKeyFileTextBox.Text = ((FinWizardNewContactForm)aWiz).KeyFileName;
        }
        internal override void OnPanelActivate(FinWizardForm aWiz)
        {
            FinWizardNewContactForm theWizard = (FinWizardNewContactForm)aWiz;

            // Close previous security medium
            if (aWiz.SecMedia != null)
            {
                aWiz.SecMedia.Release();
                aWiz.SecMedia = null;
            }

            // Make sure new contact is not left over from previous runs of the wizard
            aWiz.Contact = null;

            theWizard.ContactIndex = 0;
            theWizard.ContactChanged = false;

            _UpdateNextButton();
            m_aKeyFileTextBox.SelectAll();
            m_aKeyFileTextBox.Select();
        }
        internal override bool OnPanelNext(FinWizardForm aWiz)
        {
            FinWizardNewContactForm theWizard = (FinWizardNewContactForm)aWiz;

            string sKeyFilename = m_aKeyFileTextBox.Text.Trim();
            // Whitespace-only input is treated as empty and answered with a hint instead of
            // proceeding.
            if (sKeyFilename == "")
            {
                MessageBox.Show("Bitte wählen Sie eine vorhandene Schlüsseldatei aus, oder geben Sie den Dateinamen einer neu anzulegenden Schlüsseldatei ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_aKeyFileTextBox.Select();
                return false;
            }
            // The name is saved even if opening fails below, so it is shown again the next time
            // the page is entered.
            theWizard.KeyFileName = sKeyFilename;

            bool fResult;
            // Only an existing file is read now; for a missing name, a new RDH2 medium object is
            // created, and the file itself is not written here.
            if (File.Exists(sKeyFilename))
            {
                fResult = _SelectKeyFile(aWiz, sKeyFilename);
            }
            else
            {
                aWiz.SecMedia = new FinSecurityMediaRDH2();
                fResult = true;
            }
            return fResult;
        }
        private void KeyFileTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r') return;
            WizardForm.Next();
            e.Handled = true;
        }
        private void KeyFileTextBox_TextChanged(object sender, System.EventArgs e)
        {
            _UpdateNextButton();
        }
        private void KeyFileBrowseButton_Click(object sender, System.EventArgs e)
        {
            // The browse result is assigned unchecked, unlike in CreateKeyFile_Click, which keeps
            // the current text when the call returns null.
            m_aKeyFileTextBox.Text = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), false);
            m_aKeyFileTextBox.SelectAll();
            m_aKeyFileTextBox.Select();
        }
        private void CreateKeyFileLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link and the other create controls share a single handler.
            CreateKeyFile_Click(sender, e);
        }
        private void CreateKeyFile_Click(object sender, System.EventArgs e)
        {
            string sKeyFilename = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), true);
            if (sKeyFilename != null)
            {
                m_aKeyFileTextBox.Text = sKeyFilename;
            }
            m_aKeyFileTextBox.SelectAll();
            m_aKeyFileTextBox.Select();
        }
        /// <summary>
        /// Next is enabled only while the trimmed file name is non-empty.
        /// </summary>
        private void _UpdateNextButton()
        {
            FinWizardForm aWiz = WizardForm;
            if (aWiz == null) return;
            aWiz.NextEnabled = (m_aKeyFileTextBox.Text.Trim() != "");
        }
        private bool _SelectKeyFile(FinWizardForm aWiz, string sKeyFilename)
        {
            // Open existing secure storage file
            IFinSecurityMedia aSecMedia;
            try
            {
                // A null result means the file is of an unsupported format; an exception means it
                // could not be read or processed.
                aSecMedia = FinSecurityMediaKeyFile.SelectKeyFile(sKeyFilename);
                if (aSecMedia == null)
                {
                    MessageBox.Show("Die Datei \"" + sKeyFilename + "\" ist keine unterstützte HBCI oder RDH Schlüsseldatei.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_aKeyFileTextBox.SelectAll();
                    m_aKeyFileTextBox.Select();
                    return false;
                }
            }
            catch (Exception e)
            {
                string sErrorText = "Die Schlüsseldatei \"" + sKeyFilename + "\" konnte nicht gelesen oder verarbeitet werden. Möglicherweise ist die Datei defekt, oder ihr Inhalt ist nicht kompatibel.";
                try
                {
                    // The log goes beside the key file with its extension replaced; for example,
                    // bank.rdh gives bank.err.
                    string sCrashFile = Path.ChangeExtension(sKeyFilename, "err");
                    File.WriteAllText(sCrashFile, e.ToString());
                    sErrorText += " Ein Fehlerprotokoll wurde unter \"" + sCrashFile + "\" gespeichert.";
                }
                catch
                {
                }
                MessageBox.Show(sErrorText, aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_aKeyFileTextBox.SelectAll();
                m_aKeyFileTextBox.Select();
                return false;
            }

            // The medium is set only on success, so after a failure SecMedia stays null as
            // OnPanelActivate left it.
            aWiz.SecMedia = aSecMedia;
            return true;
        }
    }
}
