/*
 * Wizard page that collects the passphrase for a key file and, when the security medium asks for
 * one, a user name, then either creates the key file or authenticates against an existing one.
 * OnPanelActivate reads the medium state into m_fCreate. That flag decides whether the repeat box
 * is shown and whether OnPanelNext calls _CreateKeyFile or _OpenKeyFile. The text-change handlers
 * all go through _UpdateNextButton, which keeps the wizard's Next button in step with the visible
 * fields. Enter in each box moves focus to the next visible box, and at the last one calls
 * WizardForm.Next, which leads into OnPanelNext.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms;

/// <summary>
/// FinWizardPassphrase contains a control for entering a password, and
/// optional secondary text fields.
/// </summary>
public class FinWizardPassphrase : FinWizardPanel
{
    Label m_aPasswordLabel;
    TextBox m_aPasswordTextBox;

    Label m_aRepeatBodyTextLabel;
    TextBox m_aRepeatTextBox;

    Label m_aUserNameLabel;
    Label m_aUserNameBodyTextLabel;
    TextBox m_aUserNameTextBox;

    /// <summary>
    /// True when the key file is to be created rather than opened; set only in OnPanelActivate and
    /// read by _UpdateRepeat and OnPanelNext.
    /// </summary>
    bool m_fCreate;


    public
    FinWizardPassphrase() 
    : base("Passwort für Schlüsseldatei", "Geben Sie hier das Passwort für die gewählte Schlüsseldatei ein.")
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
	    // All controls share x = 48 and width 404 and stack downward, so hiding the repeat or
	    // user-name rows leaves the password row where it is.
	    m_aPasswordLabel.Bounds = new Rectangle(48, 80, 404, 24);
	    m_aPasswordLabel.Text = "Passwort";
    
	    m_aPasswordTextBox.Font = FinUI.FormFont;
	    m_aPasswordTextBox.ForeColor = FinUI.ControlForeColor;
	    // MaxLength limits only what the user types, not text assigned in code.
	    m_aPasswordTextBox.MaxLength = 256;
	    m_aPasswordTextBox.PasswordChar = '●';   //($25CFL)
	    m_aPasswordTextBox.Bounds = new Rectangle(48, 104, 404, 21);
	    m_aPasswordTextBox.KeyPress += PasswordTextBox_KeyPress;
	    m_aPasswordTextBox.TextChanged += PasswordTextBox_TextChanged;
    
	    m_aRepeatBodyTextLabel.Font = FinUI.FormFont;
	    m_aRepeatBodyTextLabel.ForeColor = FinUI.BodyTextColor;
	    m_aRepeatBodyTextLabel.Bounds = new Rectangle(48, 128, 404, 32);
	    m_aRepeatBodyTextLabel.Text = "Die Schlüsseldatei wird neu angelegt. Wiederholen Sie hier das oben gewählte Passwort mit dem die neue Schlüsseldatei geschützt werden soll.";
    
	    m_aRepeatTextBox.Font = FinUI.FormFont;
	    m_aRepeatTextBox.ForeColor = FinUI.ControlForeColor;
	    m_aRepeatTextBox.MaxLength = 256;
	    m_aRepeatTextBox.PasswordChar = '●';   //($25CFL)
	    m_aRepeatTextBox.Bounds = new Rectangle(48, 160, 404, 20);
	    m_aRepeatTextBox.KeyPress += RepeatTextBox_KeyPress;
	    m_aRepeatTextBox.TextChanged += RepeatTextBox_TextChanged;
    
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
	    m_aUserNameTextBox.TextChanged += UserNameTextBox_TextChanged;
	    m_aUserNameTextBox.KeyPress += UserNameTextBox_KeyPress;
    
	    // Setting Parent adds each control to this panel's Controls collection; before that none
	    // of them is displayed.
	    m_aPasswordLabel.Parent = this;
	    m_aPasswordTextBox.Parent = this;
	    m_aRepeatBodyTextLabel.Parent = this;
	    m_aRepeatTextBox.Parent = this;
	    m_aUserNameLabel.Parent = this;
	    m_aUserNameBodyTextLabel.Parent = this;
	    m_aUserNameTextBox.Parent = this;
    }


    internal override void
    OnPanelActivate(FinWizardForm aWiz)
    {
	    // The cast only succeeds when the hosting wizard is a FinWizardNewContactForm; any other
	    // FinWizardForm throws InvalidCastException here.
	    var aNewWiz = (FinWizardNewContactForm) aWiz;

	    // Determine Create/Open state.
	    switch (aWiz.SecMedia.State) {
	        case Galvira.FinTS.FinSecurityMediaState.Closed:
	            m_fCreate = true;
	            break;
	        case Galvira.FinTS.FinSecurityMediaState.Open:
	            m_fCreate = false;
	            break;
	        case Galvira.FinTS.FinSecurityMediaState.Cancel: {
                    aWiz.SecMedia.Cancel();
                    m_fCreate = false;
                    break;
                }
	    }

	    // Both visibility updates must run after m_fCreate is set and before the user-name guess
	    // and _UpdateNextButton, because those test the Visible flags.
	    _UpdateRepeat();
	    _UpdateUserName(aWiz);

	    // Make a guess at an initial user name based on the key file name.
	    if (m_aUserNameTextBox.Visible && m_aUserNameTextBox.TextLength == 0) {
	        m_aUserNameTextBox.Text = Galvira.FinTS.FinSecurityMediaFST.GuessUserName(aNewWiz.KeyFileName);
	    }

	    _UpdateNextButton();
	    m_aPasswordTextBox.Select();
    }


    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
	    var         aNewWiz = (FinWizardNewContactForm) aWiz;
	    var         password = m_aPasswordTextBox.Text;
	    var         verifypass = m_aRepeatTextBox.Text;
	    // Both password boxes are emptied before any check, so every failed attempt below makes
	    // the user type the passphrase again, and the text is also gone from the controls after
	    // success.
	    m_aPasswordTextBox.Text = null;
	    m_aRepeatTextBox.Text = null;
	    // Equality is enforced only in create mode, where the repeat box is visible.
	    if (m_aRepeatTextBox.Visible && password != verifypass) {
	        MessageBox.Show("Die Passwortwiederholung stimmt nicht mit dem Passwort überein. Bitte geben Sie das Passwort und die Passwortwiederholung erneut ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
	        m_aPasswordTextBox.Select();
	        return false;
	    }

	    // An empty password passes only after the user confirms the warning; Cancel is the default
	    // button, so pressing Enter in the dialog returns to the password box.
	    if (password == "")  { // allow passwortless security files
	        if (MessageBox.Show("Sie haben kein Passwort eingegeben! Klicken Sie auf [OK] um mit einem leeren Passwort fortzufahren, klicken Sie auf [Abbrechen] um ein Passwort einzugeben.", aWiz.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK) {
	            m_aPasswordTextBox.Select();
	            return false;
	        }
	    }

	    var username = m_aUserNameTextBox.Text;
	    if (m_aUserNameTextBox.Visible) {
	        if (username == "") {
	            MessageBox.Show("Bitte geben Sie einen Benutzernamen ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
	            m_aUserNameTextBox.Select();
	            return false;
	        } else if (username.Length > 256) {
	            MessageBox.Show("Der Benutzername kann nicht länger als 256 Zeichen sein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
	            m_aUserNameTextBox.SelectAll();
	            m_aUserNameTextBox.Select();
	            return false;
	        }
	    }

	    // The user name is passed even when its box is hidden, in which case it may be empty.
	    bool fResult = m_fCreate
	        ? _CreateKeyFile(aNewWiz, password, username)
	        : _OpenKeyFile(aNewWiz, password, username);

	    if (fResult) {
	        // The name is stored on the wizard only after the key file was created or opened.
	        aNewWiz.UserName = username;
	    }

	    return fResult;
    }


    #region Implementation


    void PasswordTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
	    // Carriage return is the character the Enter key produces.
	    if (e.KeyChar != '\x0d')        // RET
	        return;

	    // Enter moves focus to the next visible box; setting Handled keeps the TextBox from
	    // processing the Enter character itself.
	    if (m_aRepeatTextBox.Visible) {
	        m_aRepeatTextBox.Select();
	        e.Handled = true;
	        return;
	    }

	    if (m_aUserNameTextBox.Visible) {
	        m_aUserNameTextBox.Select();
	        e.Handled = true;
	        return;
	    }

	    // With no further box visible, Enter acts like the Next button.
	    WizardForm.Next();
	    e.Handled = true;
    }


    void PasswordTextBox_TextChanged(object? sender, EventArgs e)
    {
	    _UpdateNextButton();
    }


    void RepeatTextBox_KeyPress(object? sender, KeyPressEventArgs e)
    {
	    if (e.KeyChar != '\x0d')        // RET
	        return;

	    if (m_aUserNameTextBox.Visible) {
	        m_aUserNameTextBox.Select();
	        e.Handled = true;
	        return;
	    }

	    // Enter triggers Next from the repeat box only when both entries have the same length, the
	    // same rule _UpdateNextButton applies; otherwise the key is left unhandled.
	    if (m_aPasswordTextBox.TextLength != m_aRepeatTextBox.TextLength)
	        return;
    
	    WizardForm.Next();
	    e.Handled = true;
    }


    void RepeatTextBox_TextChanged(object? sender, EventArgs e)
    {
	    _UpdateNextButton();
    }


    void UserNameTextBox_TextChanged(object? sender, EventArgs e)
    {
	    _UpdateNextButton();
    }


    void UserNameTextBox_KeyPress(object? sender, KeyPressEventArgs e)
    {
	    if (e.KeyChar != '\x0d')        // RET
	        return;

	    WizardForm.Next();
	    e.Handled = true;
    }


    void _UpdateNextButton()
    {
	    // Without a hosting wizard there is no Next button to update.
	    FinWizardForm? aWiz = WizardForm;
	    if (aWiz == null)
	        return;

	    // Only lengths are compared here; content is compared in OnPanelNext. Example: password
	    // "abcd" and repeat "abc" give 4 != 3, so Next stays disabled; "abcd" and "abce" enable it
	    // and fail later with a message.
	    if (m_aRepeatTextBox.Visible && m_aPasswordTextBox.TextLength != m_aRepeatTextBox.TextLength) {
	        aWiz.NextEnabled = false;
	        return;
	    }

	    // An empty password does not disable Next; OnPanelNext handles that case with a
	    // confirmation.
	    if (m_aUserNameTextBox.Visible && m_aUserNameTextBox.TextLength == 0) {
	        aWiz.NextEnabled = false;
	        return;
	    }

	    aWiz.NextEnabled = true;
    }


    void _UpdateRepeat()
    {
	    if (m_fCreate) {
	        m_aRepeatBodyTextLabel.Visible = true;
	        m_aRepeatTextBox.Visible = true;
	    } else {
	        m_aRepeatBodyTextLabel.Visible = false;
	        m_aRepeatTextBox.Visible = false;
	        // Clearing the hidden box keeps stale repeat text from lingering into the open mode.
	        m_aRepeatTextBox.Text = null;
	    }
    }


    void _UpdateUserName(FinWizardForm aWiz)
    {
	    // The user-name row is shown only when the medium's PassphraseFlags include the Username
	    // bit.
	    bool f = (aWiz.SecMedia.PassphraseFlags & Galvira.FinTS.FinPassphraseFlags.Username) != 0;
	    m_aUserNameLabel.Visible = f;
	    m_aUserNameBodyTextLabel.Visible = f;
	    m_aUserNameTextBox.Visible = f;
    }


    bool _OpenKeyFile(FinWizardNewContactForm aWiz, string sPassword, string sUserName)
    {
	    Galvira.FinTS.IFinSecurityMedia aMedium = aWiz.SecMedia;
	    try {
	        // Any result other than Success shows the library's message for that result and keeps
	        // the user on this page.
	        Galvira.FinTS.FinAuthenticateResult r = aMedium.Authenticate(sUserName, sPassword);
	        if (r != Galvira.FinTS.FinAuthenticateResult.Success) {
	            MessageBox.Show(Galvira.FinTS.FinUtil.GetAuthenticateResultMessage(r, Galvira.FinTS.FinSecurityMediaType.KeyFile), aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
	            m_aPasswordTextBox.Select();
	            return false;
	        }
	    } catch (Exception x) {
	        string s = "Die Schlüsseldatei \"" + aWiz.KeyFileName + "\" konnte nicht gelesen oder verarbeitet werden. Möglicherweise ist die Datei defekt, oder ihr Inhalt ist nicht kompatibel.";
	        try {
	            var errorname = System.IO.Path.ChangeExtension(aWiz.KeyFileName, "err");
	            System.IO.File.WriteAllText(errorname, x.ToString());
	            s += " Ein Fehlerprotokoll wurde unter \"" + errorname + "\" gespeichert.";
	        } catch {
	        }

	        MessageBox.Show(s, aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
	        m_aPasswordTextBox.Select();
	        return false;
	    }

	    return true;
    }


    bool _CreateKeyFile(FinWizardNewContactForm aWiz, string sPassword, string sUserName)
    {
	    Galvira.FinTS.IFinSecurityMedia aMedium = aWiz.SecMedia;
	    try {
	        // Every exception from Create is reported with the same message about write protection
	        // and permissions, whatever its actual cause.
	        aMedium.Create(aWiz.KeyFileName, sUserName, sPassword);
	    } catch {
	        MessageBox.Show("Die Schlüsseldatei \"" + aWiz.KeyFileName + "\" konnte nicht angelegt werden. Stellen Sie sicher, dass das Speichermedium nicht schreibgeschützt ist und Sie die erforderlichen Systemrechte zum Anlegen einer Datei besitzen.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
	        // Selecting the password text lets the user overwrite it directly on retry.
	        m_aPasswordTextBox.SelectAll();
	        m_aPasswordTextBox.Select();
	        return false;
	    }
	    return true;
    }


    #endregion
}
