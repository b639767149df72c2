/*
 * Shows a wizard page that collects the password, and when needed the user name, for a key file,
 * then creates a new key file or authenticates against an existing one through the wizard's
 * security media. OnPanelActivate reads the media state into m_fCreate. That flag decides whether
 * the repeat box is shown and, at Next, whether _CreateKeyFile or _OpenKeyFile runs. The
 * passphrase flags decide whether the user-name fields are shown. Every text change re-evaluates
 * the Next button, and Enter moves focus through the visible fields before advancing. The hosting
 * wizard must be a FinWizardNewContactForm, because activation and Next both cast it to that type.
 */
using System;

namespace Galvira.FinTS.Forms
	{
	using System.Drawing;
	using System.Windows.Forms;
	using Galvira.SmartCard;
	using Galvira.FinTS.SmartCard;

	///////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets user to enter a passphrase
	/// </summary>
	public class FinWizardPassphrase : FinWizardPanel
		{
		private Label m_aPasswordLabel;
		private TextBox m_aPasswordTextBox;
		private Label m_aRepeatBodyTextLabel;
		private TextBox m_aRepeatTextBox;
		private Label m_aUserNameLabel;
		private Label m_aUserNameBodyTextLabel;
		private TextBox m_aUserNameTextBox;
		/// <summary>
		/// True when a new key file is to be created, which happens when the media state is
		/// FILE_MISSING. It is set on each activation and drives both the repeat box's visibility
		/// and the choice between create and open in OnPanelNext.
		/// </summary>
		private bool m_fCreate;

		/// <summary>
		/// Constructor
		/// </summary>
		public FinWizardPassphrase():
			base("Passwort für Schlüsseldatei", "Geben Sie hier das Passwort für die gewählte Schlüsseldatei ein.")
			{
			m_aPasswordLabel = new Label();
			m_aPasswordTextBox = new TextBox();
			m_aRepeatBodyTextLabel = new Label();
			m_aRepeatTextBox = new TextBox();
			m_aUserNameLabel = new Label();
			m_aUserNameBodyTextLabel = new Label();
			m_aUserNameTextBox = new TextBox();

			m_aPasswordLabel.Font = FinUI.SubHeadingTextFont;
			m_aPasswordLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aPasswordLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aPasswordLabel.Text = "Passwort";

			m_aPasswordTextBox.Font = FinUI.FormFont;
			m_aPasswordTextBox.ForeColor = FinUI.ControlForeColor;
			m_aPasswordTextBox.MaxLength = 256;
			m_aPasswordTextBox.PasswordChar = '●';
			m_aPasswordTextBox.Bounds = new Rectangle(48, 104, 404, 21);
			// Enter is handled in KeyPress to move focus or advance, while TextChanged keeps the
			// Next button in step with the current input.
			m_aPasswordTextBox.KeyPress += new KeyPressEventHandler(PasswordTextBox_KeyPress);
			m_aPasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);

			m_aRepeatBodyTextLabel.Font = FinUI.FormFont;
			m_aRepeatBodyTextLabel.ForeColor = FinUI.BodyTextColor;
			m_aRepeatBodyTextLabel.Bounds = new Rectangle(48, 128, 404, 32);
			m_aRepeatBodyTextLabel.Text =
				"Die Schlüsseldatei wird neu angelegt. Wiederholen Sie hier das oben gewählte Passwort mit dem die neue Schlüsseldatei geschützt werden soll.";

			m_aRepeatTextBox.Font = FinUI.FormFont;
			m_aRepeatTextBox.ForeColor = FinUI.ControlForeColor;
			m_aRepeatTextBox.MaxLength = 256;
			m_aRepeatTextBox.PasswordChar = '●';
			m_aRepeatTextBox.Bounds = new Rectangle(48, 160, 404, 20);
			m_aRepeatTextBox.KeyPress += new KeyPressEventHandler(RepeatTextBox_KeyPress);
			m_aRepeatTextBox.TextChanged += new System.EventHandler(this.RepeatTextBox_TextChanged);

			m_aUserNameLabel.Font = FinUI.SubHeadingTextFont;
			m_aUserNameLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aUserNameLabel.Bounds = new Rectangle(48, 192, 404, 24);
			m_aUserNameLabel.Text = "Benutzername der Schlüsseldatei";

			m_aUserNameBodyTextLabel.Font = FinUI.FormFont;
			m_aUserNameBodyTextLabel.ForeColor = FinUI.BodyTextColor;
			m_aUserNameBodyTextLabel.Bounds = new Rectangle(48, 216, 404, 32);
			m_aUserNameBodyTextLabel.Text = "Geben Sie hier den Benutzernamen für die gewählte Schlüsseldatei an.";

			m_aUserNameTextBox.Font = FinUI.FormFont;
			m_aUserNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserNameTextBox.MaxLength = 256;
			m_aUserNameTextBox.Bounds = new Rectangle(48, 248, 404, 20);
			m_aUserNameTextBox.TextChanged += new System.EventHandler(this.UserNameTextBox_TextChanged);
			m_aUserNameTextBox.KeyPress += new KeyPressEventHandler(this.UserNameTextBox_KeyPress);

			// Setting Parent adds each control to this panel's Controls collection; a control
			// without it is never displayed.
			m_aPasswordLabel.Parent = this;
			m_aPasswordTextBox.Parent = this;
			m_aRepeatBodyTextLabel.Parent = this;
			m_aRepeatTextBox.Parent = this;
			m_aUserNameLabel.Parent = this;
			m_aUserNameBodyTextLabel.Parent = this;
			m_aUserNameTextBox.Parent = this;
			}

		///////////////////////////////////////////////////////////////////////////

		internal override void OnPanelActivate(FinWizardForm aWiz)
			{
			var aNewFinWiz = (FinWizardNewContactForm) aWiz;

			// A state not listed here leaves m_fCreate at whatever the previous activation set.
			switch (aWiz.SecMedia.State)
				{
				case FinSecurityMediaState.FILE_MISSING:
					m_fCreate = true;
					break;
				case FinSecurityMediaState.FILE_EXISTS:
					m_fCreate = false;
					break;
				case FinSecurityMediaState.OPEN:
					// Media that is already open is cancelled and then treated as an existing
					// file, so Next authenticates again through _OpenKeyFile.
					aWiz.SecMedia.Cancel();
					m_fCreate = false;
					break;
				}
			
			// Visibility has to be settled first, because the user-name guess and
			// _UpdateNextButton both read the Visible properties.
			_UpdateRepeat();
			_UpdateUserName(aWiz);

			// The name is guessed only when the field is shown and still empty, so a name typed on
			// an earlier visit is kept.
			if (m_aUserNameTextBox.Visible == true && m_aUserNameTextBox.TextLength == 0)
				m_aUserNameTextBox.Text = FinSecurityMediaFST.GuessUserName(aNewFinWiz.KeyFileName);

			_UpdateNextButton();
			m_aPasswordTextBox.Select();
			}

		///////////////////////////////////////////////////////////////////////////

		internal override bool OnPanelNext(FinWizardForm aWiz)
			{
			var aNewFinWiz = (FinWizardNewContactForm) aWiz;

			// Both values are captured before the boxes are cleared, so on any failure below the
			// user must type both passwords again.
			string sPassword = m_aPasswordTextBox.Text;
			string sRepeatPassword = m_aRepeatTextBox.Text;

			// First check to make sure the repeat is equals.
			m_aPasswordTextBox.Text = null; // Clear before showing messages
			m_aRepeatTextBox.Text = null;   // Clear before showing messages

			// Equality is only checked when creating. For example, "abc" against "abd" has equal
			// lengths and passes the Next-button rule, but fails here.
			if (m_aRepeatTextBox.Visible == true && sPassword != sRepeatPassword)
				{
				MessageBox.Show("Die Passwortwiederholung stimmt nicht mit dem Passwort " +
					"überein. Bitte geben Sie das Passwort und die Passwortwiederholung erneut ein.", 
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aPasswordTextBox.Select();
				return false;
				}
			else if (sPassword == "" &&
				MessageBox.Show("Sie haben kein Passwort eingegeben! Klicken Sie auf [OK] um mit einem " +
					"leeren Passwort fortzufahren, klicken Sie auf [Abbrechen] um ein Passwort einzugeben.",
					aWiz.Text, MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
				// Reached when the password is empty and the user did not pick OK on the warning.
				// Cancel is the default button, so OK is needed to go on with an empty password.
				m_aPasswordTextBox.Select();
				return false;
				}

			// The user name is read even when its field is hidden and is passed to create or open
			// in either case.
			string sUserName = m_aUserNameTextBox.Text;
			if (m_aUserNameTextBox.Visible == true)
				{
				if (sUserName == "")
					{
					MessageBox.Show("Bitte geben Sie einen Benutzernamen ein.", 
						aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					m_aUserNameTextBox.Select();
					return false;
					}
				else if (sUserName.Length > 256)
					{
					// MaxLength only limits typing, not text assigned in code such as the guessed
					// name, so a longer value can still reach this point.
					MessageBox.Show("Der Benutzername kann nicht länger als 256 Zeichen sein.", 
						aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					m_aUserNameTextBox.SelectAll();
					m_aUserNameTextBox.Select();
					return false;
					}
				}

			bool fResult;
			if (m_fCreate == true)
				fResult = _CreateKeyFile(aNewFinWiz, sPassword, sUserName);
			else
				fResult = _OpenKeyFile(aNewFinWiz, sPassword, sUserName);
			
			// The wizard's UserName is updated only after a successful create or open, so a failed
			// attempt leaves the earlier value in place.
			if (fResult == true)
				aNewFinWiz.UserName = sUserName;

			return fResult;
			}

		///////////////////////////////////////////////////////////////////////////

		private void PasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
			{
			// Enter moves to the next visible field, and only from the last visible field does it
			// call WizardForm.Next.
			if (e.KeyChar == '\r')
				{
				if (m_aRepeatTextBox.Visible == true)
					{
					m_aRepeatTextBox.Select();
					e.Handled = true;
					}
				else if (m_aUserNameTextBox.Visible == true)
					{
					m_aUserNameTextBox.Select();
					e.Handled = true;
					}
				else
					{
					WizardForm.Next();
					e.Handled = true;
					}
				}
			}

		///////////////////////////////////////////////////////////////////////////

		private void PasswordTextBox_TextChanged(object sender, EventArgs e)
			{
			_UpdateNextButton();
			}

		///////////////////////////////////////////////////////////////////////////

		private void RepeatTextBox_KeyPress(object sender, KeyPressEventArgs e)
			{
			if (e.KeyChar == '\r')
				{
				if (m_aUserNameTextBox.Visible == true)
					{
					m_aUserNameTextBox.Select();
					e.Handled = true;
					}
				else if (m_aPasswordTextBox.TextLength == m_aRepeatTextBox.TextLength)
					{
					WizardForm.Next();
					e.Handled = true;
					}
				}
			}

		///////////////////////////////////////////////////////////////////////////

		private void RepeatTextBox_TextChanged(object sender, EventArgs e)
			{
			_UpdateNextButton();
			}

		///////////////////////////////////////////////////////////////////////////

		private void UserNameTextBox_TextChanged(object sender, EventArgs e)
			{
			_UpdateNextButton();
			}

		///////////////////////////////////////////////////////////////////////////

		private void UserNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
			{
			if (e.KeyChar == '\r')
				{
				WizardForm.Next();
				e.Handled = true;
				}
			}

		///////////////////////////////////////////////////////////////////////////

		private void _UpdateNextButton()
			{
			// Guards the case where no wizard form is available to update.
			FinWizardForm aWiz = WizardForm;
			if (aWiz == null)
				return;

			// Only lengths are compared here, and content is checked in OnPanelNext. An
			// 8-character password with a 7-character repeat disables Next, while two empty boxes
			// enable it and lead to the empty-password warning.
			if (m_aRepeatTextBox.Visible == true && 
				m_aPasswordTextBox.TextLength != m_aRepeatTextBox.TextLength)
				aWiz.NextEnabled = false;
			else if (m_aUserNameTextBox.Visible == true && m_aUserNameTextBox.TextLength == 0)
				aWiz.NextEnabled = false;
			else
				aWiz.NextEnabled = true;
			}

		///////////////////////////////////////////////////////////////////////////

		private void _UpdateRepeat()
			{
			if (m_fCreate == true)
				{
				m_aRepeatBodyTextLabel.Visible = true;
				m_aRepeatTextBox.Visible = true;
				}
			else
				{
				m_aRepeatBodyTextLabel.Visible = false;
				m_aRepeatTextBox.Visible = false;
				// The hidden repeat box is emptied so that old content does not reappear if a
				// later activation shows it again.
				m_aRepeatTextBox.Text = null;
				}
			}

		///////////////////////////////////////////////////////////////////////////

		private void _UpdateUserName(FinWizardForm aWiz)
			{
			// The user-name fields are shown only when the PROMPT_FOR_USERNAME bit is set in the
			// media's passphrase flags.
			bool fVisible =
				(aWiz.SecMedia.PassphraseFlags & FinPassphraseFlags.PROMPT_FOR_USERNAME) != 0;
			m_aUserNameLabel.Visible = fVisible;
			m_aUserNameBodyTextLabel.Visible = fVisible;
			m_aUserNameTextBox.Visible = fVisible;
			}

		///////////////////////////////////////////////////////////////////////////

		private bool _OpenKeyFile(FinWizardNewContactForm aWiz, string sPassword, string sUserName)
			{
			IFinSecurityMedia aSecMedia = aWiz.SecMedia;
			try
				{
				// Any result other than SUCCESS is shown with the message FinUtil builds for file
				// media, and returns false so the wizard stays on this page.
				FinAuthenticateResult eResult = aSecMedia.Authenticate(sUserName, sPassword);
				if (eResult != FinAuthenticateResult.SUCCESS)
					{
					MessageBox.Show(FinUtil.GetAuthenticateResultMessage(eResult, FinSecurityMediaType.FILE),
						aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					m_aPasswordTextBox.Select();
					return false;
					}
				}
			catch (Exception Exc)
				{
				// An exception during authentication is reported as an unreadable or incompatible
				// key file, apart from a non-success result.
				string sMessage = "Die Schlüsseldatei \"" + aWiz.KeyFileName +
					"\" konnte nicht gelesen oder verarbeitet werden. Möglicherweise ist " +
					"die Datei defekt, oder ihr Inhalt ist nicht kompatibel.";

				try
					{
					// The error log is written next to the key file with its extension changed, so
					// "bank.key" becomes "bank.err". If writing fails, the empty catch drops that
					// error and the message omits the log path.
					string sFileName = System.IO.Path.ChangeExtension(aWiz.KeyFileName,
						"err");
					System.IO.File.WriteAllText(sFileName, Exc.ToString());
					sMessage += " Ein Fehlerprotokoll wurde unter \"" +	sFileName + "\" gespeichert.";
					}
				catch { }

				MessageBox.Show(sMessage, aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				m_aPasswordTextBox.Select();
				return false;
				}
			return true;
			}

		///////////////////////////////////////////////////////////////////////////

		private bool _CreateKeyFile(FinWizardNewContactForm aWiz, string sPassword, string sUserName)
			{
			IFinSecurityMedia aSecMedia = aWiz.SecMedia;

			try
				{
				// Any exception from Create is reported as a failure to create the file, and the
				// exception details are discarded.
				aSecMedia.Create(aWiz.KeyFileName, sUserName, sPassword);
				}
			catch
				{
				MessageBox.Show("Die Schlüsseldatei \"" + aWiz.KeyFileName +
					"\" konnte nicht angelegt werden. Stellen Sie sicher, dass das Speichermedium " +
					"nicht schreibgeschützt ist und Sie die erforderlichen Systemrechte zum Anlegen " +
					"einer Datei besitzen.",
					aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				m_aPasswordTextBox.SelectAll();
				m_aPasswordTextBox.Select();
				return false;
				}
			return true;
			}
		}
	}
