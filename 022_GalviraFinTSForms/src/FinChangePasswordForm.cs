/*
 * Builds a modal dialog that asks for the old password and the new password twice, and can show
 * read-only contact fields above them. The minimum and maximum length properties keep each other
 * consistent and re-evaluate whether OK is enabled. That check also runs after every edit of the
 * three password boxes and just before ShowDialog(FinContact) displays the form. The OK button has
 * DialogResult None, so the form closes with OK only when OKButton_Click has passed all of its
 * checks. Cancel closes the dialog through CancelButton.
 */
namespace Galvira.FinTS.Forms
{
using System;
using System.Drawing;

using System.Windows.Forms;

  public class FinChangePasswordForm : Form
  {
    public FinChangePasswordForm(string sCaption, bool fContactDetails)
    {
      this._InitializeComponent(sCaption, fContactDetails);
    } // FinChangePasswordForm


    /// <summary>
    /// Rows are stacked by advancing y. With contact details, y goes 120, 152, 184 and then 224, so
    /// the old, new and repeat rows sit at 224, 256 and 288, y ends at 326 and the client height is
    /// 382. Without contact details the password rows sit at 120, 152 and 184, and the height is
    /// 278. The 56-pixel command panel is docked at the bottom. The contact controls are created in
    /// either case but are added to the form only when fContactDetails is set.
    /// </summary>
    private void _InitializeComponent(string sCaption, bool fContactDetails)
    {
      m_aHeadingLabel = new System.Windows.Forms.Label();
      m_aPromptLabel = new System.Windows.Forms.Label();
      m_aContactNameLabel = new System.Windows.Forms.Label();
      m_aContactNameTextBox = new System.Windows.Forms.TextBox();
      m_aBankCodeLabel = new System.Windows.Forms.Label();
      m_aBankCodeTextBox = new System.Windows.Forms.TextBox();
      m_aUserLabel = new System.Windows.Forms.Label();
      m_aUserTextBox = new System.Windows.Forms.TextBox();
      m_aOldPasswordLabel = new System.Windows.Forms.Label();
      m_aOldPasswordTextBox = new System.Windows.Forms.TextBox();
      m_aNewPasswordLabel = new System.Windows.Forms.Label();
      m_aNewPasswordTextBox = new System.Windows.Forms.TextBox();
      m_aRepeatLabel = new System.Windows.Forms.Label();
      m_aRepeatTextBox = new System.Windows.Forms.TextBox();
      m_aPanel = new System.Windows.Forms.Panel();
      m_aOKButton = new System.Windows.Forms.Button();
      m_aCancelButton = new System.Windows.Forms.Button();

      m_aPanel.SuspendLayout();
      this.SuspendLayout();

      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.Font = FinUI.FormFont;
      this.ForeColor = FinUI.FormTextColor;
      this.BackColor = FinUI.FormFillColor;
      this.FormBorderStyle = FormBorderStyle.Sizable;
      this.ControlBox = false;
      this.ShowInTaskbar = false;
      this.Text = sCaption;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.StartPosition = FormStartPosition.CenterParent;
      this.AcceptButton = m_aOKButton;
      this.CancelButton = m_aCancelButton;

      m_aHeadingLabel.Font = FinUI.HeadingTextFont;
      m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
      m_aHeadingLabel.Text = "Passwort ändern";
      m_aHeadingLabel.Bounds = new System.Drawing.Rectangle(16, 16, 384, 24);
      m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

      m_aPromptLabel.Font = FinUI.FormFont;
      m_aPromptLabel.ForeColor = FinUI.BodyTextColor;
      m_aPromptLabel.Text = "Bitte geben Sie das alte und zwei mal das gewünschte neue Passwort für den angezeigten Bankzugang ein und klicken Sie auf [OK].";
      m_aPromptLabel.Bounds = new System.Drawing.Rectangle(16, 48, 384, 56);
      m_aPromptLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

      int y = 120;
      if (fContactDetails)
      {
        m_aContactNameLabel.Font = FinUI.FormFont;
        m_aContactNameLabel.ForeColor = FinUI.LabelColor;
        m_aContactNameLabel.Text = "Bankzugang:";
        m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
        m_aContactNameLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);
        m_aContactNameTextBox.Font = FinUI.FormFont;
        m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
        m_aContactNameTextBox.ReadOnly = true;
        m_aContactNameTextBox.Bounds = new System.Drawing.Rectangle(160, y, 240, 21);
        m_aContactNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        m_aContactNameTextBox.TabIndex = 5;
        y += 32;
        m_aBankCodeLabel.Font = FinUI.FormFont;
        m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
        m_aBankCodeLabel.Text = "Bankleitzahl:";
        m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
        m_aBankCodeLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);
        m_aBankCodeTextBox.Font = FinUI.FormFont;
        m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
        m_aBankCodeTextBox.ReadOnly = true;
        m_aBankCodeTextBox.Bounds = new System.Drawing.Rectangle(160, y, 240, 21);
        m_aBankCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        m_aBankCodeTextBox.TabIndex = 6;
        y += 32;
        m_aUserLabel.Font = FinUI.FormFont;
        m_aUserLabel.ForeColor = FinUI.LabelColor;
        m_aUserLabel.Text = "Benutzerkennung:";
        m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
        m_aUserLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);
        m_aUserTextBox.Font = FinUI.FormFont;
        m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
        m_aUserTextBox.ReadOnly = true;
        m_aUserTextBox.Bounds = new System.Drawing.Rectangle(160, 184, 240, 21);
        m_aUserTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        m_aUserTextBox.TabIndex = 7;
        y += 40;
      }

      m_aOldPasswordLabel.Font = FinUI.FormFont;
      m_aOldPasswordLabel.ForeColor = FinUI.LabelColor;
      m_aOldPasswordLabel.Text = "Altes Passwort:";
      m_aOldPasswordLabel.TextAlign = ContentAlignment.MiddleRight;
      m_aOldPasswordLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);
      m_aOldPasswordTextBox.Font = FinUI.FormFont;
      m_aOldPasswordTextBox.ForeColor = FinUI.ControlForeColor;
      m_aOldPasswordTextBox.PasswordChar = '●';
      m_aOldPasswordTextBox.Bounds = new System.Drawing.Rectangle(160, y, 240, 21);
      m_aOldPasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_aOldPasswordTextBox.TabIndex = 1;
      y += 32;

      m_aNewPasswordLabel.Font = FinUI.FormFont;
      m_aNewPasswordLabel.ForeColor = FinUI.LabelColor;
      m_aNewPasswordLabel.Text = "Neues Passwort:";
      m_aNewPasswordLabel.TextAlign = ContentAlignment.MiddleRight;
      m_aNewPasswordLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);
      m_aNewPasswordTextBox.Font = FinUI.FormFont;
      m_aNewPasswordTextBox.ForeColor = FinUI.ControlForeColor;
      m_aNewPasswordTextBox.PasswordChar = '●';
      m_aNewPasswordTextBox.Bounds = new System.Drawing.Rectangle(160, y, 240, 21);
      m_aNewPasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_aNewPasswordTextBox.TabIndex = 2;
      y += 32;

      m_aRepeatLabel.Font = FinUI.FormFont;
      m_aRepeatLabel.ForeColor = FinUI.LabelColor;
      m_aRepeatLabel.Text = "Wiederholung:";
      m_aRepeatLabel.TextAlign = ContentAlignment.MiddleRight;
      m_aRepeatLabel.Bounds = new System.Drawing.Rectangle(16, y, 128, 21);

      m_aRepeatTextBox.Font = FinUI.FormFont;
      m_aRepeatTextBox.ForeColor = FinUI.ControlForeColor;
      m_aRepeatTextBox.PasswordChar = '●';
      m_aRepeatTextBox.Bounds = new System.Drawing.Rectangle(160, y, 240, 21);
      m_aRepeatTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_aRepeatTextBox.TabIndex = 3;
      y += 38;

      this.ClientSize = new System.Drawing.Size(416, y+56);
      this.MinimumSize = this.Size;

      m_aPanel.BackColor = FinUI.CommandPanelColor;
      m_aPanel.Bounds = new System.Drawing.Rectangle(0, y, 416, 56);
      m_aPanel.Dock = DockStyle.Bottom;
      m_aPanel.TabIndex = 4;

      m_aOKButton.Font = FinUI.FormFont;
      m_aOKButton.ForeColor = FinUI.ControlForeColor;
      m_aOKButton.FlatStyle = FlatStyle.System;
      m_aOKButton.DialogResult = DialogResult.None;
      m_aOKButton.Text = "OK";
      m_aOKButton.Bounds = new System.Drawing.Rectangle(200, 16, 88, 24);
      m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

      m_aCancelButton.Font = FinUI.FormFont;
      m_aCancelButton.ForeColor = FinUI.ControlForeColor;
      m_aCancelButton.FlatStyle = FlatStyle.System;
      m_aCancelButton.DialogResult = DialogResult.Cancel;
      m_aCancelButton.Text = "Abbrechen";
      m_aCancelButton.Bounds = new System.Drawing.Rectangle(304, 16, 88, 24);
      m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

      m_aHeadingLabel.Parent = this;
      m_aPromptLabel.Parent = this;

      if (fContactDetails)
      {
        m_aContactNameLabel.Parent = this;
        m_aContactNameTextBox.Parent = this;
        m_aBankCodeLabel.Parent = this;
        m_aBankCodeTextBox.Parent = this;
        m_aUserLabel.Parent = this;
        m_aUserTextBox.Parent = this;
      }

      m_aOldPasswordLabel.Parent = this;
      m_aOldPasswordTextBox.Parent = this;
      m_aNewPasswordLabel.Parent = this;
      m_aNewPasswordTextBox.Parent = this;
      m_aRepeatLabel.Parent = this;
      m_aRepeatTextBox.Parent = this;

      m_aPanel.Parent = this;

      m_aOKButton.Parent = m_aPanel;
      m_aCancelButton.Parent = m_aPanel;

      m_aPanel.ResumeLayout(false);
      this.ResumeLayout(false);

      m_aOldPasswordTextBox.TextChanged += new EventHandler(this.OldPasswordTextBox_TextChanged);
      m_aNewPasswordTextBox.TextChanged += new EventHandler(this.NewPasswordTextBox_TextChanged);
      m_aRepeatTextBox.TextChanged += new EventHandler(this.RepeatTextBox_TextChanged);
      m_aOKButton.Click += new EventHandler(this.OKButton_Click);
    } // _InitializeComponent


    public string Heading
    {
      get
      {
        return (m_aHeadingLabel.Text);
      }
      set
      {
        m_aHeadingLabel.Text = value;
      }
    } // Heading

    public string Prompt
    {
      get
      {
        return (m_aPromptLabel.Text);
      }
      set
      {
        m_aPromptLabel.Text = value;
      }
    } // Prompt


    /// <summary>
    /// Accepts 0 to 256. If the new minimum exceeds the current maximum, all three boxes' MaxLength
    /// is raised to it. For example, with a maximum of 5, setting 8 makes the maximum 8, so a
    /// minimum never exceeds what the boxes can hold.
    /// </summary>
    public int PasswordMinLength
    {
      get
      {
        return (m_nPasswordMinLength);
      }
      set
      {
        if (value < 0 || value > 256) throw new ArgumentOutOfRangeException();

        m_nPasswordMinLength = value;

        if (m_nPasswordMinLength > m_aOldPasswordTextBox.MaxLength)
        {
          m_aOldPasswordTextBox.MaxLength = m_nPasswordMinLength;
          m_aNewPasswordTextBox.MaxLength = m_nPasswordMinLength;
          m_aRepeatTextBox.MaxLength = m_nPasswordMinLength;
        } // if
        _AcceptAble();
      }
    } // PasswordMinLength


    /// <summary>
    /// Sets MaxLength on all three password boxes. A minimum above the new maximum is lowered to
    /// match, the counterpart of the rule in the PasswordMinLength setter.
    /// </summary>
    public int PasswordMaxLength
    {
      get
      {
        return (m_aOldPasswordTextBox.MaxLength);
      }
      set
      {
        if (value < 0 || value > 256) throw new ArgumentOutOfRangeException();

        m_aOldPasswordTextBox.MaxLength = value;
        m_aNewPasswordTextBox.MaxLength = value;
        m_aRepeatTextBox.MaxLength = value;

        if (m_nPasswordMinLength > value)
        {
          m_nPasswordMinLength = value;
        } // if

        _AcceptAble();
      }
    } // PasswordMaxLength


    public bool PasswordNumeric
    {
      get
      {
        return (m_fPasswordNumeric);
      }
      set
      {
        m_fPasswordNumeric = value;
      }
    } // PasswordNumeric


    public string OldPasswordLabel
    {
      get
      {
        return (m_aOldPasswordLabel.Text);
      }
      set
      {
        m_aOldPasswordLabel.Text = value;
      }
    } // OldPasswordLabel

    public string NewPasswordLabel
    {
      get
      {
        return (m_aNewPasswordLabel.Text);
      }
      set
      {
        m_aNewPasswordLabel.Text = value;
      }
    } // NewPasswordLabel


    public string OldPassword
    {
      get
      {
        return (m_aOldPasswordTextBox.Text);
      }
      set
      {
        m_aOldPasswordTextBox.Text = value;
      }
    } // OldPassword

    public string NewPassword
    {
      get
      {
        return (m_aNewPasswordTextBox.Text);
      }
      set
      {
        m_aNewPasswordTextBox.Text = value;
      }
    } // NewPassword


    /// <summary>
    /// A null contact clears the three contact boxes. The OK state is recomputed before showing, so
    /// lengths set earlier take effect even if no text changed afterwards.
    /// </summary>
    public DialogResult ShowDialog(FinContact aContact)
    {
      if (aContact != null)
      {
        m_aContactNameTextBox.Text = aContact.ContactName;
        m_aBankCodeTextBox.Text = aContact.BankCode;
        m_aUserTextBox.Text = aContact.UserID;
      }
      else
      {
        m_aContactNameTextBox.Text = null;
        m_aBankCodeTextBox.Text = null;
        m_aUserTextBox.Text = null;
      }

      _AcceptAble();
      return (base.ShowDialog());
    }


    // Events

    private void OldPasswordTextBox_TextChanged(System.Object sender, System.EventArgs e)
    {
      _AcceptAble();
    }

    private void NewPasswordTextBox_TextChanged(System.Object sender, System.EventArgs e)
    {
      _AcceptAble();
    }

    private void RepeatTextBox_TextChanged(System.Object sender, System.EventArgs e)
    {
      _AcceptAble();
    }

    /// <summary>
    /// The checks run in this order: confirm an empty old password, confirm an empty new password,
    /// compare new and repeat, then check the old and the new length against the minimum. Any
    /// failure returns with focus in the relevant box, and the dialog stays open.
    /// </summary>
    private void OKButton_Click(System.Object sender, System.EventArgs e)
    {
      if (m_aOldPasswordTextBox.TextLength == 0)
      {
        if (System.Windows.Forms.MessageBox.Show(
          "Sie haben kein altes Passwort eingegeben!\r\n" +
          "\r\n" +
          "Klicken Sie auf [OK], wenn Sie mit einem leeren Passwort fortfahren wollen. Klicken Sie auf [Abbrechen] um ein Passwort einzugeben.",
          base.Text,
          MessageBoxButtons.OKCancel,
          MessageBoxIcon.Warning,
          MessageBoxDefaultButton.Button2) != DialogResult.OK)
        {
          m_aOldPasswordTextBox.Select();
          return;
        }
      } // if

      if (m_aNewPasswordTextBox.TextLength == 0)
      {
        if (System.Windows.Forms.MessageBox.Show(
          "Sie haben kein neues Passwort eingegeben!\r\n" +
          "\r\n" +
          "Klicken Sie auf [OK], wenn Sie mit einem leeren Passwort fortfahren wollen. Klicken Sie auf [Abbrechen] um ein Passwort einzugeben.",
          base.Text,
          MessageBoxButtons.OKCancel,
          MessageBoxIcon.Warning,
          MessageBoxDefaultButton.Button2) != DialogResult.OK)
        {
          m_aNewPasswordTextBox.Select();
          return;
        }
      } // if

      if (m_aNewPasswordTextBox.Text != m_aRepeatTextBox.Text)
      {
        System.Windows.Forms.MessageBox.Show(
          "Das neue Passwort und die Wiederholung stimmen nicht überein!\r\n" +
          "\r\n" +
          "Bitte geben Sie das neue Passwort in beide Felder exakt gleich ein.",
          base.Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        // On a mismatch both new-password fields are emptied, so the new password has to be typed
        // twice again.
        m_aNewPasswordTextBox.Text = null;
        m_aRepeatTextBox.Text = null;
        m_aNewPasswordTextBox.Select();
        return;
      } // if

      if (m_aOldPasswordTextBox.TextLength < m_nPasswordMinLength)
      {
        System.Windows.Forms.MessageBox.Show(
          "Das eingegebene alte Passwort ist zu kurz!\r\n" +
          "\r\n" +
          "Bitte geben Sie ein Passwort mit mindestens " + m_nPasswordMinLength.ToString() + " Stellen ein.",
          base.Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        m_aOldPasswordTextBox.SelectAll();
        m_aOldPasswordTextBox.Select();
        return;
      } // if

      if (m_aNewPasswordTextBox.TextLength < m_nPasswordMinLength)
      {
        System.Windows.Forms.MessageBox.Show(
          "Das gewünschte neue Passwort ist zu kurz!\r\n" +
          "\r\n" +
          "Bitte wählen Sie ein Passwort mit mindestens " + m_nPasswordMinLength.ToString() + " Stellen ein.",
          base.Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        m_aNewPasswordTextBox.Text = null;
        m_aRepeatTextBox.Text = null;
        m_aNewPasswordTextBox.Select();
        return;
      } // if

      // This is the only place that sets OK; closing the form depends on it because the button
      // itself carries DialogResult None.
      base.DialogResult = DialogResult.OK;
    } // OKButton_Click

    /// <summary>
    /// Enables OK when both the old and the new password reach the minimum length and the repeat
    /// has the same length as the new password. The contents are compared only in OKButton_Click.
    /// With the default minimum of 0, equal new and repeat lengths are enough.
    /// </summary>
    private void _AcceptAble()
    {
      m_aOKButton.Enabled =
        m_aOldPasswordTextBox.TextLength  >= m_nPasswordMinLength &&
        m_aNewPasswordTextBox.TextLength  >= m_nPasswordMinLength &&
        m_aNewPasswordTextBox.TextLength == m_aRepeatTextBox.TextLength;
    } // _AcceptAble()

    private int m_nPasswordMinLength;
    private bool m_fPasswordNumeric;
    private System.Windows.Forms.Label m_aHeadingLabel;
    private System.Windows.Forms.Label m_aPromptLabel;
    private System.Windows.Forms.Label m_aContactNameLabel;
    private System.Windows.Forms.TextBox m_aContactNameTextBox;
    private System.Windows.Forms.Label m_aBankCodeLabel;
    private System.Windows.Forms.TextBox m_aBankCodeTextBox;
    private System.Windows.Forms.Label m_aUserLabel;
    private System.Windows.Forms.TextBox m_aUserTextBox;
    private System.Windows.Forms.Label m_aOldPasswordLabel;
    private System.Windows.Forms.TextBox m_aOldPasswordTextBox;
    private System.Windows.Forms.Label m_aNewPasswordLabel;
    private System.Windows.Forms.TextBox m_aNewPasswordTextBox;
    private System.Windows.Forms.Label m_aRepeatLabel;
    private System.Windows.Forms.TextBox m_aRepeatTextBox;

    private System.Windows.Forms.Panel m_aPanel;
    private System.Windows.Forms.Button m_aOKButton;
    private System.Windows.Forms.Button m_aCancelButton;
  } // class FinChangePasswordForm

} // namespace
