/*
 * Wizard panel that, during a security profile change, picks the path for a new key file, creates
 * the file and stores a contact copied from the old one. OnPanelEnter proposes a name derived from
 * the old key file. Typing, Enter and the browse button all work on the same text box, and Next
 * stays enabled only while its trimmed text is not empty. OnPanelNext refuses an empty or existing
 * path and creates the media with the wizard's new profile and passphrase. It then hands the file
 * name, the media and a filled contact back to the FinWizardProfileChangeForm.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
	internal class FinWizardSelectNewKeyFile : FinWizardPanel
	{
		private Label m_aKeyFileLabel;
		private TextBox m_aKeyFileTextBox;
		private Button m_aKeyFileBrowseButton;

		public FinWizardSelectNewKeyFile() : base("Neue Schlüsseldatei erstellen", "Für den Sicherheitsprofilwechsel wird eine neue Schlüsseldatei erstellt. Wählen Sie hier den Namen und Speicherort der neuen Datei.")
		{
			m_aKeyFileLabel = new Label();
			m_aKeyFileTextBox = new TextBox();
			m_aKeyFileBrowseButton = new Button();

			m_aKeyFileLabel.Font				= FinUI.SubHeadingTextFont;
			m_aKeyFileLabel.ForeColor			= FinUI.SubHeadingTextColor;
			m_aKeyFileLabel.Bounds				= new Rectangle(48, 80, 404, 24);
			m_aKeyFileLabel.Text				= "Schlüsseldatei";
	
			m_aKeyFileTextBox.Font				= FinUI.FormFont;
			m_aKeyFileTextBox.ForeColor			= FinUI.ControlForeColor;
			m_aKeyFileTextBox.MaxLength			= 256;
			m_aKeyFileTextBox.Bounds			= new Rectangle(48, 104, 372, 21);
			m_aKeyFileTextBox.KeyPress			+= this.KeyFileTextBox_KeyPress;
			m_aKeyFileTextBox.TextChanged		+= this.KeyFileTextBox_TextChanged;

			m_aKeyFileBrowseButton.Font			= FinUI.FormFont;
			m_aKeyFileBrowseButton.ForeColor	= FinUI.ControlForeColor;
			m_aKeyFileBrowseButton.FlatStyle	= FlatStyle.Popup;
			m_aKeyFileBrowseButton.Bounds		= new Rectangle(428, 104, 24, 21);
			m_aKeyFileBrowseButton.Text			= "…";
			m_aKeyFileBrowseButton.Click		+= this.KeyFileBrowseButton_Click;

			m_aKeyFileLabel.Parent				= this;
			m_aKeyFileTextBox.Parent			= this;
			m_aKeyFileBrowseButton.Parent		= this;
		}

		internal override void OnPanelEnter(FinWizardForm aWiz)
		{
			// The cast ties this panel to the profile change wizard; hosted by any other wizard it
			// throws.
			FinWizardProfileChangeForm aCW = (FinWizardProfileChangeForm) aWiz;
			FinContact aContact = aCW.OldContact;
			
			// Only an old key file gives a path to derive a name from; for other media the text
			// box keeps whatever it already held.
			if (aContact.SecurityMediaType != FinSecurityMediaType.KeyFile)
				return;

			// Replaces the old file's extension with the new profile's lowercased procedure code
			// followed by its version, e.g. key.dat with code ABC and version 2 becomes key.abc2.
			m_aKeyFileTextBox.Text = Path.ChangeExtension(aContact.SecurityMediaID, "." + aCW.NewSecurityProfile.SecurityProcCode.ToLowerInvariant() + aCW.NewSecurityProfile.SecurityProcVersion.ToString());
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			this._UpdateNextButton();
			m_aKeyFileTextBox.SelectAll();
			m_aKeyFileTextBox.Select();
		}

		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardProfileChangeForm aCW = (FinWizardProfileChangeForm) aWiz;
			// Trimmed exactly as in _UpdateNextButton, so a blank-only entry counts as empty here
			// too.
			string aPath = m_aKeyFileTextBox.Text.Trim();

			if (aPath == "")
			{
				MessageBox.Show("Bitte geben Sie den Dateinamen für die neue Schlüsseldatei ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aKeyFileTextBox.Select();
				return false;
			}

			IFinSecurityMedia aSecMedia;

			try
			{
				// An existing file is never overwritten; the user must choose another name.
				if (File.Exists(aPath) == true)
				{
					MessageBox.Show("Eine Datei mit dem gewählten Dateinamen existiert bereits. Bitte wählen Sie einen neuen Dateinamen.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					m_aKeyFileTextBox.SelectAll();
					m_aKeyFileTextBox.Select();
					return false;
				}

				// The existence check and the creation share one try block, so any exception from
				// File.Exists, the constructor or Create ends in the same message and leaves
				// KeyFileName, SecMedia and Contact on the wizard untouched.
				aSecMedia = new FinSecurityMediaRDH2(aCW.NewSecurityProfile);

				aSecMedia.Create(aPath, null, aCW.Passphrase);
			}
			catch
			{
				MessageBox.Show("Die Schlüsseldatei \"" + aPath + "\" konnte nicht angelegt werden. Stellen Sie sicher, dass das Speichermedium nicht schreibgeschützt ist und Sie die erforderlichen Systemrechte zum Anlegen einer Datei besitzen.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_aKeyFileTextBox.SelectAll();
				m_aKeyFileTextBox.Select();
				return false;
			}
			
			FinContact aContact = aCW.OldContact;
			FinContact aNewContact = aSecMedia.CreateContact();

			aCW.KeyFileName = aPath;
			aCW.SecMedia = aSecMedia;

			// Bank, user and communication settings plus three indexed values carry over from the
			// old contact, while the security procedure code and version come from the new
			// profile.
			aNewContact.ContactName = aContact.ContactName;
			aNewContact.CountryCode = aContact.CountryCode;
			aNewContact.BankCode = aContact.BankCode;
			aNewContact.UserID = aContact.UserID;
			aNewContact.DefaultCustID = aContact.DefaultCustID;
			aNewContact["DefaultLanguage"] = aContact["DefaultLanguage"];
			aNewContact["DefaultResponseTimeout"] = aContact["DefaultResponseTimeout"];
			aNewContact["ProcPreparationVersion"] = aContact["ProcPreparationVersion"];
			aNewContact.SetCommService(aContact.CommService, aContact.CommAddress);
			aNewContact.SetFilterFunction(aContact.FilterFunction);
			aNewContact.FinTSVersion = 300;
			aNewContact.SecurityProcCode = aCW.NewSecurityProfile.SecurityProcCode;
			aNewContact.SecurityProcVersion = aCW.NewSecurityProfile.SecurityProcVersion;

			// The filled contact is written into the new media under index 0 and becomes the
			// wizard's contact; true is returned only on this path.
			aSecMedia.StoreContact(0, aNewContact);

			aCW.Contact = aNewContact;
			return true;
		}
		
		private void KeyFileTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only Enter advances the wizard; marking it handled keeps the text box from
			// processing the carriage return itself.
			if (e.KeyChar != '\r')
				return;

			WizardForm.Next();
			e.Handled = true;
		}

		private void KeyFileTextBox_TextChanged(object sender, EventArgs e)
		{
			this._UpdateNextButton();
		}

		private void KeyFileBrowseButton_Click(object sender, EventArgs e)
		{
			// The current trimmed text seeds the dialog; a null result leaves the text unchanged,
			// but the box is refocused either way.
			string aPath = FinAdmin.BrowseForKeyFile(m_aKeyFileTextBox.Text.Trim(), true);

			if (aPath != null)
				m_aKeyFileTextBox.Text = aPath; 

			m_aKeyFileTextBox.SelectAll();
			m_aKeyFileTextBox.Select();
		}

		private void _UpdateNextButton()
		{
			// Whitespace-only text disables Next, matching the empty check in OnPanelNext.
			WizardForm.NextEnabled = m_aKeyFileTextBox.Text.Trim() != "";
		}
	}
}
