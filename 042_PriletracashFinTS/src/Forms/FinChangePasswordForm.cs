/*
 * Builds a Windows Forms dialog where the user types an old password and a new password twice for
 * a bank access. It can also show read-only contact details, which ShowDialog fills in. The
 * constructor creates every control in code, stacking rows down by a running vertical offset, so
 * the form's height depends on whether contact details are shown. Each text change, each length
 * setter and ShowDialog call _AcceptAble, which enables OK from field lengths alone. OK does not
 * close the form by itself: its click handler runs fuller checks with message boxes and sets
 * DialogResult to OK only when all of them pass, while Cancel closes through its own DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms
{
	/// <summary>
	/// FinChangePasswordForm enables a bank access password (PIN) be to changed. 
	/// </summary>
	public class FinChangePasswordForm : FormBase
	{
		#region Constructors (1) 

		/// <summary>
		/// FinChangePasswordForm is the initialize constructor for this class.
		/// </summary>
		public FinChangePasswordForm(string sCaption, bool fContactDetails)
		{
			this._InitializeComponent(sCaption, fContactDetails);
		}

		#endregion Constructors 

		#region Public Properties (9) 

		/// <summary>
		/// Gets or sets the text associated with the heading label.
		/// </summary>
		public string Heading
		{
			get { return this.m_aHeadingLabel.Text; }
			set { this.m_aHeadingLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the text associated with the prompt label.
		/// </summary>
		public string Prompt
		{
			get { return this.m_aPromptLabel.Text; }
			set { this.m_aPromptLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the minimum length of the password.
		/// </summary>
		public int PasswordMinLength
		{
			get { return this.m_nPasswordMinLength; }
			set 
			{ 
				// Accepts 0 through 256 inclusive; anything else throws before any state changes.
				if (value < 0 || value > 256) throw new System.ArgumentOutOfRangeException();
				
				// set new values
				m_nPasswordMinLength = value;
				
				// since we need to accommodate at least the minimum length, increase the
				// maximum length
				if (m_nPasswordMinLength > m_aOldPasswordTextBox.MaxLength)
				{
					// Only the old password box's MaxLength is compared, which relies on the
					// max-length setter keeping all three boxes equal; e.g. max 8 and min set to
					// 12 widens all three boxes to 12.
					this.m_aOldPasswordTextBox.MaxLength = m_nPasswordMinLength;
					this.m_aNewPasswordTextBox.MaxLength = m_nPasswordMinLength;
					this.m_aRepeatTextBox.MaxLength = m_nPasswordMinLength;
				}
				
				// tell the form to check its validity
				this._AcceptAble();
			}
		}

		/// <summary>
		/// Gets or sets the maximum length of the password.
		/// </summary>
		public int PasswordMaxLength
		{
			// The old password box's MaxLength stands for all three boxes, since both setters
			// write them together.
			get { return this.m_aOldPasswordTextBox.MaxLength; }
			set 
			{
				if (value < 0 || value > 256) throw new System.ArgumentOutOfRangeException();
				
				// set new values
				this.m_aOldPasswordTextBox.MaxLength = value;
				this.m_aNewPasswordTextBox.MaxLength = value;
				this.m_aRepeatTextBox.MaxLength = value;
				
				// the minimum length must not exceed the maximum length, so reduce it
				if (m_nPasswordMinLength > value)
				{
					// Keeps the two limits ordered: with min 6 and max set to 4, min drops to 4.
					m_nPasswordMinLength = value;
				}

				// tell the form to check its validity
				this._AcceptAble();
			}
		}

		/// <summary>
		/// Gets or sets whether the password is numeric.
		/// </summary>
		public bool PasswordNumeric
		{
			get { return this.m_fPasswordNumeric; }
			set { this.m_fPasswordNumeric = value; }
		}

		/// <summary>
		/// Gets or sets the label beside the old password field.
		/// </summary>
		public string OldPasswordLabel
		{
			get { return this.m_aOldPasswordLabel.Text; }
			set { this.m_aOldPasswordLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the label beside the new password field.
		/// </summary>
		public string NewPasswordLabel
		{
			get { return this.m_aNewPasswordLabel.Text; }
			set { this.m_aNewPasswordLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the old password that the user has enterred into the dialog.
		/// </summary>
		public string OldPassword
		{
			get { return this.m_aOldPasswordTextBox.Text; }
			set { this.m_aOldPasswordTextBox.Text = value; }
		}

		/// <summary>
		/// Gets or sets the new password that the user has enterred into the dialog.
		/// </summary>
		public string NewPassword
		{
			get { return this.m_aNewPasswordTextBox.Text; }
			set { this.m_aNewPasswordTextBox.Text = value; }
		}

		#endregion Public Properties 

		#region Public Methods (1) 

		/// <summary>
		/// Shows this dialog and configures it to work with the specified bank access contact.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog(Galvira.FinTS.FinContact aContact)
		{
			// A null contact clears the read-only boxes so values from an earlier showing do not
			// remain; these boxes are written even when they were never added to the form.
			if (aContact != null)
			{
				this.m_aContactNameTextBox.Text = aContact.ContactName;
				this.m_aBankCodeTextBox.Text = aContact.BankCode;
				this.m_aUserTextBox.Text = aContact.UserID;
			}
			else
			{
				this.m_aContactNameTextBox.Text = null;
				this.m_aBankCodeTextBox.Text = null;
				this.m_aUserTextBox.Text = null;
			}

			// Lengths or limits may have changed through the properties since the last text event,
			// so the OK state is recomputed before the form appears.
			this._AcceptAble();

			// Yields OK only when OKButton_Click assigned it; Cancel or Escape yields Cancel.
			return base.ShowDialog();
		}

		#endregion Public Methods 

		#region Private Methods (6) 

		/// <summary>
		/// Initializes the form instance.
		/// </summary>
		private void _InitializeComponent(string sCaption, bool fContactDetails)
		{
			// create controls
			this.m_aHeadingLabel = new System.Windows.Forms.Label();
			this.m_aPromptLabel = new System.Windows.Forms.Label();

			this.m_aContactNameLabel = new System.Windows.Forms.Label();
			this.m_aContactNameTextBox = new System.Windows.Forms.TextBox();
			this.m_aBankCodeLabel = new System.Windows.Forms.Label();
			this.m_aBankCodeTextBox = new System.Windows.Forms.TextBox();
			this.m_aUserLabel = new System.Windows.Forms.Label();
			this.m_aUserTextBox = new System.Windows.Forms.TextBox();

			this.m_aOldPasswordLabel = new System.Windows.Forms.Label();
			this.m_aOldPasswordTextBox = new System.Windows.Forms.TextBox();
			this.m_aNewPasswordLabel = new System.Windows.Forms.Label();
			this.m_aNewPasswordTextBox = new System.Windows.Forms.TextBox();
			this.m_aRepeatLabel = new System.Windows.Forms.Label();
			this.m_aRepeatTextBox = new System.Windows.Forms.TextBox();

			this.m_aPanel = new System.Windows.Forms.Panel();
			this.m_aOKButton = new System.Windows.Forms.Button();
			this.m_aCancelButton = new System.Windows.Forms.Button();

			// suspend layout procedure
			this.m_aPanel.SuspendLayout();
			this.SuspendLayout();

			// 
			// Form
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.FormFillColor;
			
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = sCaption;

			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;

			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			this.AcceptButton = m_aOKButton;
			this.CancelButton = m_aCancelButton;

			// 
			// m_aHeadingLabel
			//
			this.m_aHeadingLabel.Font = FinUI.HeadingTextFont;
			this.m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			this.m_aHeadingLabel.Text = "Passwort ändern";
			this.m_aHeadingLabel.Bounds = new Rectangle(16, 16, 384, 24);
			this.m_aHeadingLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			// 
			// m_aPromptLabel
			//
			this.m_aPromptLabel.Font = FinUI.FormFont;
			this.m_aPromptLabel.ForeColor = FinUI.BodyTextColor;
			this.m_aPromptLabel.Text = "Bitte geben Sie das alte und zwei mal das gewünschte neue Passwort für den angezeigten Bankzugang ein und klicken Sie auf [OK].";
			this.m_aPromptLabel.Bounds = new Rectangle(16, 48, 384, 56);
			this.m_aPromptLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			int nLabelOffset = 120;
			if (fContactDetails)
			{
				// 
				// m_aContactNameLabel
				//
				this.m_aContactNameLabel.Font = FinUI.FormFont;
				this.m_aContactNameLabel.ForeColor = FinUI.LabelColor;
				this.m_aContactNameLabel.Text = "Bankzugang:";
				this.m_aContactNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.m_aContactNameLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

				// 
				// m_aContactNameTextBox
				//
				this.m_aContactNameTextBox.Font = FinUI.FormFont;
				this.m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
				this.m_aContactNameTextBox.ReadOnly = true;
				this.m_aContactNameTextBox.Bounds = new Rectangle(160, nLabelOffset, 240, 21);
				this.m_aContactNameTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				this.m_aContactNameTextBox.TabIndex = 5;

				// 
				// m_aBankCodeLabel
				//
				nLabelOffset += 32;
				this.m_aBankCodeLabel.Font = FinUI.FormFont;
				this.m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
				this.m_aBankCodeLabel.Text = "Bankleitzahl:";
				this.m_aBankCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.m_aBankCodeLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

				// 
				// m_aBankCodeTextBox
				//
				this.m_aBankCodeTextBox.Font = FinUI.FormFont;
				this.m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
				this.m_aBankCodeTextBox.ReadOnly = true;
				this.m_aBankCodeTextBox.Bounds = new Rectangle(160, nLabelOffset, 240, 21);
				this.m_aBankCodeTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				this.m_aBankCodeTextBox.TabIndex = 6;

				// 
				// m_aUserLabel
				//
				nLabelOffset += 32;
				this.m_aUserLabel.Font = FinUI.FormFont;
				this.m_aUserLabel.ForeColor = FinUI.LabelColor;
				this.m_aUserLabel.Text = "Benutzerkennung:";
				this.m_aUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.m_aUserLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

				// 
				// m_aUserTextBox
				//
				this.m_aUserTextBox.Font = FinUI.FormFont;
				this.m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
				this.m_aUserTextBox.ReadOnly = true;
				this.m_aUserTextBox.Bounds = new Rectangle(160, 184, 240, 21);
				this.m_aUserTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				this.m_aUserTextBox.TabIndex = 7;

				nLabelOffset += 40;
			}

			// 
			// m_aOldPasswordLabel
			//
			this.m_aOldPasswordLabel.Font = FinUI.FormFont;
			this.m_aOldPasswordLabel.ForeColor = FinUI.LabelColor;
			this.m_aOldPasswordLabel.Text = "Altes Passwort:";
			this.m_aOldPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_aOldPasswordLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

			// 
			// m_aOldPasswordTextBox
			//
			this.m_aOldPasswordTextBox.Font = FinUI.FormFont;
			this.m_aOldPasswordTextBox.ForeColor = FinUI.ControlForeColor;
			this.m_aOldPasswordTextBox.PasswordChar = '●';
			this.m_aOldPasswordTextBox.Bounds = new Rectangle(160, nLabelOffset, 240, 21);
			this.m_aOldPasswordTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_aOldPasswordTextBox.TabIndex = 1;

			// 
			// m_aNewPasswordLabel
			//
			nLabelOffset += 32;
			this.m_aNewPasswordLabel.Font = FinUI.FormFont;
			this.m_aNewPasswordLabel.ForeColor = FinUI.LabelColor;
			this.m_aNewPasswordLabel.Text = "Neues Passwort:";
			this.m_aNewPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_aNewPasswordLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

			// 
			// m_aNewPasswordTextBox
			//
			this.m_aNewPasswordTextBox.Font = FinUI.FormFont;
			this.m_aNewPasswordTextBox.ForeColor = FinUI.ControlForeColor;
			this.m_aNewPasswordTextBox.PasswordChar = '●';
			this.m_aNewPasswordTextBox.Bounds = new Rectangle(160, nLabelOffset, 240, 21);
			this.m_aNewPasswordTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_aNewPasswordTextBox.TabIndex = 2;

			// 
			// m_aRepeatLabel
			//
			nLabelOffset += 32;
			this.m_aRepeatLabel.Font = FinUI.FormFont;
			this.m_aRepeatLabel.ForeColor = FinUI.LabelColor;
			this.m_aRepeatLabel.Text = "Wiederholung:";
			this.m_aRepeatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_aRepeatLabel.Bounds = new Rectangle(16, nLabelOffset, 128, 21);

			// 
			// m_aRepeatTextBox
			//
			this.m_aRepeatTextBox.Font = FinUI.FormFont;
			this.m_aRepeatTextBox.ForeColor = FinUI.ControlForeColor;
			this.m_aRepeatTextBox.PasswordChar = '●';
			this.m_aRepeatTextBox.Bounds = new Rectangle(160, nLabelOffset, 240, 21);
			this.m_aRepeatTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_aRepeatTextBox.TabIndex = 3;

			nLabelOffset += 38;
			this.ClientSize = new Size(416, nLabelOffset + 56);
			this.MinimumSize = this.Size;

			// 
			// m_aPanel
			//
			this.m_aPanel.BackColor = FinUI.CommandPanelColor;
			this.m_aPanel.Bounds = new Rectangle(0, nLabelOffset, 416, 56);
			this.m_aPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_aPanel.TabIndex = 4;

			//
			// m_aOKButton
			//
			this.m_aOKButton.Font = FinUI.FormFont;
			this.m_aOKButton.ForeColor = FinUI.ControlForeColor;
			this.m_aOKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_aOKButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_aOKButton.Text = "OK";
			this.m_aOKButton.Bounds = new Rectangle(200, 16, 88, 24);
			this.m_aOKButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);

			//
			// m_aCancelButton
			//
			this.m_aCancelButton.Font = FinUI.FormFont;
			this.m_aCancelButton.ForeColor = FinUI.ControlForeColor;
			this.m_aCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_aCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_aCancelButton.Text = "Abbrechen";
			this.m_aCancelButton.Bounds = new Rectangle(304, 16, 88, 24);
			this.m_aCancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);

			// assign parents
			this.m_aHeadingLabel.Parent = this;
			this.m_aPromptLabel.Parent = this;

			if (fContactDetails)
			{
				this.m_aContactNameLabel.Parent = this;
				this.m_aContactNameTextBox.Parent = this;
				this.m_aBankCodeLabel.Parent = this;
				this.m_aBankCodeTextBox.Parent = this;
				this.m_aUserLabel.Parent = this;
				this.m_aUserTextBox.Parent = this;
			}

			this.m_aOldPasswordLabel.Parent = this;
			this.m_aOldPasswordTextBox.Parent = this;
			this.m_aNewPasswordLabel.Parent = this;
			this.m_aNewPasswordTextBox.Parent = this;
			this.m_aRepeatLabel.Parent = this;
			this.m_aRepeatTextBox.Parent = this;

			this.m_aPanel.Parent = this;
			this.m_aOKButton.Parent = this.m_aPanel;
			this.m_aCancelButton.Parent = this.m_aPanel;

			// resume layout procedure
			this.m_aPanel.ResumeLayout(false);
			this.ResumeLayout(false);

			// wire-up event handlers
			this.m_aOldPasswordTextBox.TextChanged += new EventHandler(this.OldPasswordTextBox_TextChanged);
			this.m_aNewPasswordTextBox.TextChanged += new EventHandler(this.NewPasswordTextBox_TextChanged);
			this.m_aRepeatTextBox.TextChanged += new EventHandler(this.RepeatTextBox_TextChanged);

			this.m_aOKButton.Click += new EventHandler(this.OKButton_Click);
		}

		/// <summary>
		/// Called when the [OldPassword] control has named-text changed.
		/// </summary>
		private void OldPasswordTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Each of the three password boxes re-runs the same length check on every keystroke.
			this._AcceptAble();
		}

		/// <summary>
		/// Called when the [NewPassword] control has named-text changed.
		/// </summary>
		private void NewPasswordTextBox_TextChanged(object sender, System.EventArgs e)
		{
			this._AcceptAble();
		}

		/// <summary>
		/// Called when the [Repeat] control has named-text changed.
		/// </summary>
		private void RepeatTextBox_TextChanged(object sender, System.EventArgs e)
		{
			this._AcceptAble();
		}

		/// <summary>
		/// Called when the [OK] control has been clicked.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// While the minimum is above zero, _AcceptAble keeps OK disabled for an empty field,
			// so this and the next prompt appear only when the minimum is 0. Button2 (Cancel) is
			// the default, so pressing Enter returns focus to the field instead of accepting an
			// empty password.
			if (this.m_aOldPasswordTextBox.TextLength == 0) 
			{
				if (MessageBox.Show("Sie haben kein altes Passwort eingegeben!\r\n\r\nKlicken Sie auf [OK], wenn Sie mit einem leeren Passwort fortfahren wollen. Klicken Sie auf [Abbrechen] um ein Passwort einzugeben.", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
					this.m_aOldPasswordTextBox.Select();
					return;
				}
			}

			if (this.m_aNewPasswordTextBox.TextLength == 0) 
			{
				if (MessageBox.Show("Sie haben kein neues Passwort eingegeben!\r\n\r\nKlicken Sie auf [OK], wenn Sie mit einem leeren Passwort fortfahren wollen. Klicken Sie auf [Abbrechen] um ein Passwort einzugeben.", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
					this.m_aNewPasswordTextBox.Select();
					return;
				}
			}

			// _AcceptAble compares only lengths, so texts of equal length that differ reach this
			// point; both new fields are cleared so they are retyped together. This runs before
			// the minimum-length checks.
			if (this.m_aNewPasswordTextBox.Text != this.m_aRepeatTextBox.Text) 
			{
				MessageBox.Show("Das neue Passwort und die Wiederholung stimmen nicht überein!\r\n\r\nBitte geben Sie das neue Passwort in beide Felder exakt gleich ein.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_aNewPasswordTextBox.Text = null;
				this.m_aRepeatTextBox.Text = null;
				this.m_aNewPasswordTextBox.Select();
				return;
			}

			// check minimum lengths
			if (this.m_aOldPasswordTextBox.TextLength < this.m_nPasswordMinLength)
			{
				// SelectAll before Select leaves the old text highlighted, so the next keystroke
				// replaces it.
				MessageBox.Show("Das eingegebene alte Passwort ist zu kurz!\r\n\r\nBitte geben Sie ein Passwort mit mindestens " + this.m_nPasswordMinLength.ToString() + " Stellen ein.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_aOldPasswordTextBox.SelectAll();
				this.m_aOldPasswordTextBox.Select();
				return;
			}

			// Clears both new fields rather than only one, so the new password and its repeat stay
			// in step.
			if (this.m_aNewPasswordTextBox.TextLength < this.m_nPasswordMinLength)
			{
				MessageBox.Show("Das gewünschte neue Passwort ist zu kurz!\r\n\r\nBitte wählen Sie ein Passwort mit mindestens " + this.m_nPasswordMinLength.ToString() + " Stellen ein.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.m_aNewPasswordTextBox.Text = null;
				this.m_aRepeatTextBox.Text = null;
				this.m_aNewPasswordTextBox.Select();
				return;
			}

			// The OK button's own DialogResult is None, so this assignment is the only path that
			// closes the modal form with OK.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Enables OK when both old and new lengths reach the minimum and new and repeat lengths
		/// match. With min 4, old "1234", new "abcde" and repeat "abcdx" it gives 4&gt;=4, 5&gt;=4
		/// and 5==5, so OK is enabled and the click handler rejects the mismatch. With the default
		/// min 0 and all fields empty, OK is also enabled.
		/// </summary>
		private void _AcceptAble()
		{
			this.m_aOKButton.Enabled 
				= (this.m_aOldPasswordTextBox.TextLength >= this.m_nPasswordMinLength)
				&& (this.m_aNewPasswordTextBox.TextLength >= this.m_nPasswordMinLength)
				&& (this.m_aNewPasswordTextBox.TextLength == this.m_aRepeatTextBox.TextLength);
		}

		#endregion Private Methods 

		#region Private Fields (19) 

		/// <summary>
		/// Starts at 0 until PasswordMinLength is set; both _AcceptAble and OKButton_Click enforce
		/// this value.
		/// </summary>
		private int m_nPasswordMinLength;
		private bool m_fPasswordNumeric;
		private System.Windows.Forms.Label m_aHeadingLabel;
		private System.Windows.Forms.Label m_aPromptLabel;

		/// <summary>
		/// The contact controls are always created, but the constructor parents them to the form
		/// only when fContactDetails is true.
		/// </summary>
		private System.Windows.Forms.Label m_aContactNameLabel;
		private System.Windows.Forms.TextBox m_aContactNameTextBox;
		private System.Windows.Forms.Label m_aBankCodeLabel;
		private System.Windows.Forms.TextBox m_aBankCodeTextBox;
		private System.Windows.Forms.Label m_aUserLabel;
		private System.Windows.Forms.TextBox m_aUserTextBox;

		private System.Windows.Forms.Label m_aOldPasswordLabel;
		/// <summary>
		/// Its MaxLength acts as the shared maximum returned by PasswordMaxLength.
		/// </summary>
		private System.Windows.Forms.TextBox m_aOldPasswordTextBox;
		private System.Windows.Forms.Label m_aNewPasswordLabel;
		private System.Windows.Forms.TextBox m_aNewPasswordTextBox;
		private System.Windows.Forms.Label m_aRepeatLabel;
		private System.Windows.Forms.TextBox m_aRepeatTextBox;

		private System.Windows.Forms.Panel m_aPanel;
		private System.Windows.Forms.Button m_aOKButton;
		private System.Windows.Forms.Button m_aCancelButton;

		#endregion Private Fields 
	}
}
