/*
 * Shows a modal dialog that collects an input value and/or a secret for a bank contact, driven by
 * the option flags of a credential object, and writes the accepted values back into that
 * credential. GetCredential keeps its arguments in fields, moves onto the form's UI thread with
 * Invoke when needed, and Delegate_GetCredentials fills the controls, prepares an optional helper
 * window from the challenge data, shows the dialog and copies the results out. While the dialog is
 * open, _AcceptAble recomputes whether OK is enabled after each edit. A USB TAN device, when
 * supported, can fill in the secret and close the dialog through its event callbacks. A second
 * public pair shows and hides a small progress window in the same marshalled way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms
{
	public class FinCredentialForm : FormBase, Galvira.FinTS.Online.IFinCredentialForm
	{
		/// <summary>
		/// The first caption is shown whenever the USB device is ready to send; the second is shown
		/// while a transmission waits for the device.
		/// </summary>
		private const string TXT_CHIPTANBUTTON = "Senden an USB TAN-Generator";
		private const string TXT_CHIPTANBUSY = "Anzeige TAN-Generator beachten!";

		private Label m_aHeadingLabel;
		private TextBox m_aPromptTextBox;
		private Label m_aContactNameLabel;
		private TextBox m_aContactNameTextBox;
		private Label m_aBankCodeLabel;
		private TextBox m_aBankCodeTextBox;
		private Label m_aUserLabel;
		private TextBox m_aUserTextBox;
		private Label m_aInputLabel;
		private TextBox m_aInputTextBox;
		private Button m_aChipTanUSBButton;
		private Label m_aSecretLabel;
		private TextBox m_aSecretTextBox;
		private CheckBox m_aSaveCheckBox;
		private Panel m_aPanel;
		private Button m_aOKButton;
		private Button m_aCancelButton;

		/// <summary>
		/// Owner passed to ShowDialog and to the progress window; when it is null, the dialog is
		/// shown in the taskbar instead.
		/// </summary>
		private IWin32Window m_aOwnerWindow = null;
		/// <summary>
		/// Set by Delegate_GetCredentials only when the credential carries a challenge, placed
		/// beside the dialog in OnLoad and disposed in OnFormClosed.
		/// </summary>
		private Form m_aTanHelperForm = null;
		private Galvira.FinTS.FinChallengeHHDUC m_aChallengeHHD = null;
		/// <summary>
		/// Created lazily in Delegate_GetCredentials and disposed on every close, so each
		/// GetCredential call gets a new device object.
		/// </summary>
		private Galvira.FinTS.HHD.FinHHDUSB m_aChipTanUSB = null;
		private Form m_aPromptWindow = null;
		private Label m_aPromptLabel = null;
		private string m_sPrompt = null;
		/// <summary>
		/// These hold a public call's arguments only while that call runs, so the delegate methods
		/// executed on the UI thread can read them; the event handlers use m_aCredential while the
		/// modal dialog is open within that window of time.
		/// </summary>
		private Galvira.FinTS.FinContact m_aContact = null;
		private Galvira.FinTS.Online.FinCredential m_aCredential = null;
		/// <summary>
		/// Result of the last ShowDialog; GetCredential reports success only when it is OK.
		/// </summary>
		private DialogResult m_nResult;

		//--- Constructor ------------------------------------------------------

		/// <summary>
		///		Create FinCredentialForm instance.
		/// </summary>
		/// <param name="aOwnerWindow">
		///		Optional owner window for positioning.
		/// </param>
		public FinCredentialForm(IWin32Window aOwnerWindow = null)
			: this("FinTS Sicherheit", aOwnerWindow)
		{
		}

		/// <summary>
		///		Create FinCredentialForm instance.
		/// </summary>
		/// <param name="sCaption">
		///		Window title text.
		/// </param>
		/// <param name="aOwnerWindow">
		///		Optional owner window for positioning.
		/// </param>
		public FinCredentialForm(string sCaption, IWin32Window aOwnerWindow = null)
		{
			m_aOwnerWindow = aOwnerWindow;

			_InitializeComponent(sCaption);
			// This makes sure the form is created (fixes problem with invocation).
			IntPtr h = this.Handle;
		}

		/// <summary>
		///		Get credentials from user.
		/// </summary>
		public bool GetCredential(Galvira.FinTS.FinContact aContact, Galvira.FinTS.Online.FinCredential aCredential)
		{
			if (aContact == null || aCredential == null)
			{
				throw new ArgumentNullException();
			}

			// Resetting to None means that any path that never reaches ShowDialog makes the call
			// return false.
			m_nResult = DialogResult.None;
			m_aContact = aContact;
			m_aCredential = aCredential;

			// Invoke blocks until Delegate_GetCredentials returns, and that includes the whole
			// modal dialog, so the fields stay valid until the user closes it.
			if (this.InvokeRequired)
			{
				this.Invoke
				(
					new MethodInvoker(Delegate_GetCredentials)
				);
			}
			else
			{
				Delegate_GetCredentials();
			}

			// References are dropped once the call returns, so the form does not keep the contact
			// or the credential afterwards.
			m_aContact = null;
			m_aCredential = null;

			return (m_nResult == DialogResult.OK);
		}

		//--- Overrides --------------------------------------------------------

		/// <summary>
		///		Method that is invoked upon loading the form.
		/// </summary>
		/// <param name="e">
		///		The <see cref="System.EventArgs"/> that contains the event data.
		/// </param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Without a helper window there is nothing to place.
			if (m_aTanHelperForm == null)
			{
				return;
			}

			int nWidth = this.Width;
			int nTanFormWidth = m_aTanHelperForm.Width;
			Point aTanPos = this.DesktopLocation;

			// The helper goes right next to the dialog. If it would run past the working area, the
			// dialog is shifted left so both fit. Example: the right edge is 1920, the dialog is
			// 536 wide at X 1200, and the helper is 400 wide. 1736 + 400 exceeds 1920, so the
			// dialog moves to 984 and the helper to 1520.
			aTanPos.X += nWidth;
			Rectangle aScreen = Screen.GetWorkingArea(this);

			if (aTanPos.X + nTanFormWidth > aScreen.Right)
			{
				this.Left = aScreen.Right - nTanFormWidth - nWidth;
				aTanPos.X = aScreen.Right - nTanFormWidth;
			}

			m_aTanHelperForm.Location = aTanPos;
			// With the dialog as owner, the helper stays above it and closes together with it.
			m_aTanHelperForm.Show(this);
		}

		/// <summary>
		///		Method that is invoked upon closing the form.
		/// </summary>
		/// <param name="e">
		///		Event information.
		/// </param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Both objects are released on each close, so a reused form starts the next call
			// without a stale helper window or device.
			if (m_aTanHelperForm != null)
			{
				m_aTanHelperForm.Dispose();
				m_aTanHelperForm = null;
			}
			if (m_aChipTanUSB != null)
			{
				m_aChipTanUSB.Dispose();
				m_aChipTanUSB = null;
			}
			base.OnFormClosed(e);
		}

		//--- Methods ----------------------------------------------------------

		/// <summary>
		///		Create and initialize the form.
		/// </summary>
		private void _InitializeComponent(string sCaption)
		{
			//--- Create controls ----------------------------------------------

			m_aHeadingLabel = new Label();
			m_aPromptTextBox = new TextBox();
			m_aContactNameLabel = new Label();
			m_aContactNameTextBox = new TextBox();
			m_aBankCodeLabel = new Label();
			m_aBankCodeTextBox = new TextBox();
			m_aUserLabel = new Label();
			m_aUserTextBox = new TextBox();
			m_aInputLabel = new Label();
			m_aInputTextBox = new TextBox();
			m_aChipTanUSBButton = new Button();
			m_aSecretLabel = new Label();
			m_aSecretTextBox = new TextBox();
			m_aSaveCheckBox = new CheckBox();
			m_aPanel = new Panel();
			m_aOKButton = new Button();
			m_aCancelButton = new Button();

			//--- Init controls ------------------------------------------------

			m_aPanel.SuspendLayout();
			this.SuspendLayout();

			//--- Form Control

			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96, 96);

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.FormFillColor;

			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = sCaption;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.ClientSize = new Size(520, 800);
			this.MinimumSize = new Size(320, 400);
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = m_aOKButton;
			this.CancelButton = m_aCancelButton;

			//--- Dialog Heading Label Control

			int nControlTop = 16;

			m_aHeadingLabel.Font = FinUI.HeadingTextFont;
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			m_aHeadingLabel.Bounds = new Rectangle(16, nControlTop, 488, 24);
			m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			//--- Bank Domain Prompt Text Box Control

			nControlTop += 32;

			m_aPromptTextBox.ReadOnly = true;
			m_aPromptTextBox.Multiline = true;
			m_aPromptTextBox.WordWrap = true;
			m_aPromptTextBox.BorderStyle = BorderStyle.None;
			m_aPromptTextBox.Font = FinUI.FormFont;
			m_aPromptTextBox.ForeColor = FinUI.BodyTextColor;
			m_aPromptTextBox.BackColor = FinUI.FormFillColor;
			m_aPromptTextBox.Bounds = new Rectangle(16, nControlTop, 488, 120);
			m_aPromptTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

			//--- User Controls

			nControlTop += 128;

			//--- Contact Name Controls

			m_aContactNameLabel.Font = FinUI.FormFont;
			m_aContactNameLabel.ForeColor = FinUI.LabelColor;
			m_aContactNameLabel.Text = "Bankzugang:";
			m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aContactNameLabel.Bounds = new Rectangle(16, nControlTop, 128, 21);
			m_aContactNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.ReadOnly = true;
			m_aContactNameTextBox.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aContactNameTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			//--- Bank Code Controls

			nControlTop += 32;

			m_aBankCodeLabel.Font = FinUI.FormFont;
			m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
			m_aBankCodeLabel.Text = "Bankleitzahl:";
			m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aBankCodeLabel.Bounds = new Rectangle(16, nControlTop, 128, 21);
			m_aBankCodeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.ReadOnly = true;
			m_aBankCodeTextBox.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aBankCodeTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			//--- User ID Controls

			nControlTop += 32;

			m_aUserLabel.Font = FinUI.FormFont;
			m_aUserLabel.ForeColor = FinUI.LabelColor;
			m_aUserLabel.Text = "Benutzerkennung:";
			m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aUserLabel.Bounds = new Rectangle(16, nControlTop, 128, 21);
			m_aUserLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserTextBox.ReadOnly = true;
			m_aUserTextBox.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aUserTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			//--- Input Controls

			nControlTop += 40;

			m_aInputLabel.Font = FinUI.FormFont;
			m_aInputLabel.ForeColor = FinUI.LabelColor;
			m_aInputLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aInputLabel.Bounds = new Rectangle(16, nControlTop, 128, 21);
			m_aInputLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			m_aInputTextBox.Font = FinUI.FormFont;
			m_aInputTextBox.ForeColor = FinUI.ControlForeColor;
			m_aInputTextBox.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aInputTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			m_aChipTanUSBButton.Font = FinUI.FormFont;
			m_aChipTanUSBButton.FlatStyle = FlatStyle.System;
			m_aChipTanUSBButton.Text = TXT_CHIPTANBUTTON;
			m_aChipTanUSBButton.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aChipTanUSBButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_aChipTanUSBButton.Visible = false;

			//--- Secret Controls

			nControlTop += 32;

			m_aSecretLabel.Font = FinUI.FormFont;
			m_aSecretLabel.ForeColor = FinUI.LabelColor;
			m_aSecretLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aSecretLabel.Bounds = new Rectangle(16, nControlTop, 128, 21);
			m_aSecretLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			m_aSecretTextBox.Font = FinUI.FormFont;
			m_aSecretTextBox.ForeColor = FinUI.ControlForeColor;
			m_aSecretTextBox.Bounds = new Rectangle(160, nControlTop, 344, 21);
			m_aSecretTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			//--- Save Controls

			nControlTop += 40;

			m_aSaveCheckBox.Font = FinUI.FormFont;
			m_aSaveCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aSaveCheckBox.FlatStyle = FlatStyle.System;
			m_aSaveCheckBox.Bounds = new Rectangle(160, nControlTop, 344, 20);
			m_aSaveCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			//--- Command Panel Control

			nControlTop += 40;

			this.ClientSize = new Size(520, nControlTop + 56);
			m_aPanel.BackColor = FinUI.CommandPanelColor;
			m_aPanel.Bounds = new Rectangle(0, nControlTop, 520, 56);
			m_aPanel.Dock = DockStyle.Bottom;

			//--- Dialog OK Button Control

			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.FlatStyle = FlatStyle.System;
			m_aOKButton.DialogResult = DialogResult.None;
			m_aOKButton.Text = "OK";
			m_aOKButton.Bounds = new Rectangle(312, 16, 88, 24);
			m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			//--- Dialog Cancel Button Control

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.Bounds = new Rectangle(416, 16, 88, 24);
			m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			//--- Add controls -------------------------------------------------

			this.Controls.Add(m_aHeadingLabel);
			this.Controls.Add(m_aPromptTextBox);
			this.Controls.Add(m_aContactNameLabel);
			this.Controls.Add(m_aContactNameTextBox);
			this.Controls.Add(m_aBankCodeLabel);
			this.Controls.Add(m_aBankCodeTextBox);
			this.Controls.Add(m_aUserLabel);
			this.Controls.Add(m_aUserTextBox);
			this.Controls.Add(m_aInputLabel);
			this.Controls.Add(m_aInputTextBox);
			this.Controls.Add(m_aChipTanUSBButton);
			this.Controls.Add(m_aSecretLabel);
			this.Controls.Add(m_aSecretTextBox);
			this.Controls.Add(m_aSaveCheckBox);
			this.Controls.Add(m_aPanel);
			m_aPanel.Controls.Add(m_aOKButton);
			m_aPanel.Controls.Add(m_aCancelButton);

			//--- Deinit controls ----------------------------------------------

			m_aPanel.ResumeLayout(false);
			this.ResumeLayout(false);

			//--- Register handlers --------------------------------------------

			m_aInputTextBox.TextChanged += InputTextBox_TextChanged;
			m_aSecretTextBox.TextChanged += SecretTextBox_TextChanged;
			m_aOKButton.Click += OKButton_Click;
		}

		/// <summary>
		///		Method that is invoked when the content of the Input Text
		///		Box Control has changed.
		/// </summary>
		/// <param name="sender">
		///		The object where the event is handled.
		/// </param>
		/// <param name="e">
		///		The data for the event.
		/// </param>
		private void InputTextBox_TextChanged(object sender, EventArgs e)
		{
			// Edits in either box re-run the same completeness check on the OK button.
			_AcceptAble();
		}

		/// <summary>
		///		Method that is invoked when the content of the Secret Text
		///		Box Control has changed.
		/// </summary>
		/// <param name="sender">
		///		The object where the event is handled.
		/// </param>
		/// <param name="e">
		///		The data for the event.
		/// </param>
		private void SecretTextBox_TextChanged(object sender, EventArgs e)
		{
			_AcceptAble();
		}

		/// <summary>
		///		Method that handles the Click event of the OK Button Control.
		/// </summary>
		/// <param name="sender">
		///		The object that raised this event.
		/// </param>
		/// <param name="e">
		///		The event arguments.
		/// </param>
		private void OKButton_Click(object sender, EventArgs e)
		{
			// With InputConfirm set, both boxes must hold exactly the same text. On a mismatch,
			// both are cleared, focus returns to the input box and the dialog stays open.
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputConfirm) != 0)
			{
				if (m_aInputTextBox.Text != m_aSecretTextBox.Text)
				{
					MessageBox.Show
					(
						  "Die beiden Eingaben stimmen nicht überein! Bitte versuchen "
						+ "Sie es noch einmal und geben Sie in beide Eingabefelder genau "
						+ "das gleiche ein.",
						this.Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);

					m_aInputTextBox.Text = null;
					m_aSecretTextBox.Text = null;

					m_aInputTextBox.Select();

					return;
				}
			}

			// The OK button's own DialogResult is None, so the dialog closes with OK only through
			// this line or through the device finalize callback.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		///		Validate the current input and secret value form is
		///		complete.
		/// </summary>
		private void _AcceptAble()
		{
			// Each enabled check can only turn the result false. Example: InputMinLength 5 with
			// input "1234" disables OK. InputConfirm compares lengths only here; OKButton_Click
			// compares the contents.
			bool bAcceptAble = true;

			if (bAcceptAble && (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputEnabled) != 0)
			{
				bAcceptAble = (m_aInputTextBox.TextLength >= m_aCredential.InputMinLength);
			}
			if (bAcceptAble && (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SecretEnabled) != 0)
			{
				bAcceptAble = (m_aSecretTextBox.TextLength >= m_aCredential.SecretMinLength);
			}
			if (bAcceptAble && (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputConfirm) != 0)
			{
				bAcceptAble = (m_aInputTextBox.TextLength == m_aSecretTextBox.TextLength);
			}

			m_aOKButton.Enabled = bAcceptAble;
		}

		/// <summary>
		/// Must run on the UI thread. It returns only after the modal dialog has closed, and writes
		/// back into m_aCredential only on OK.
		/// </summary>
		private void Delegate_GetCredentials()
		{
			m_aHeadingLabel.Text = m_aCredential.Heading;
			m_aPromptTextBox.Text = m_aCredential.Prompt;

			m_aContactNameTextBox.Text = m_aContact.ContactName;
			m_aBankCodeTextBox.Text = m_aContact.BankCode;
			m_aUserTextBox.Text = m_aContact.UserID;

			m_aInputLabel.Text = m_aCredential.InputLabel;
			m_aInputTextBox.Text = m_aCredential.InputValue;
			m_aInputTextBox.MaxLength = m_aCredential.InputMaxLength;
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputEnabled) != 0)
			{
				m_aInputLabel.Visible = true;
				m_aInputTextBox.Visible = true;
			}
			else
			{
				m_aInputLabel.Visible = false;
				m_aInputTextBox.Visible = false;
			}
			// A PasswordChar of '\0' shows the text in plain form, so the box is masked only when
			// the matching Secure flag is set.
			m_aInputTextBox.PasswordChar = (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputSecure) != 0 ? '●' : '\0';

			m_aSecretLabel.Text = m_aCredential.SecretLabel;
			m_aSecretTextBox.Text = m_aCredential.SecretValue;
			m_aSecretTextBox.MaxLength = m_aCredential.SecretMaxLength;
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SecretEnabled) != 0)
			{
				m_aSecretLabel.Visible = true;
				m_aSecretTextBox.Visible = true;
			}
			else
			{
				m_aSecretLabel.Visible = false;
				m_aSecretTextBox.Visible = false;
			}
			m_aSecretTextBox.PasswordChar = (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SecretSecure) != 0 ? '●' : '\0';

			m_aSaveCheckBox.Text = m_aCredential.SaveOption;
			// The checkbox starts from SaveEnabled and is shown only with SaveExtend. Its state is
			// still written back on OK even when it is hidden.
			m_aSaveCheckBox.Checked = (m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SaveEnabled) != 0;
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SaveExtend) != 0)
			{
				m_aSaveCheckBox.Visible = true;
			}
			else
			{
				m_aSaveCheckBox.Visible = false;
			}

			// Evaluated after the preset values are in place, because these may already meet the
			// minimum lengths.
			_AcceptAble();

			// When the input box is hidden, focus goes to the secret box.
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputEnabled) != 0)
			{
				this.ActiveControl = m_aInputTextBox;
			}
			else
			{
				this.ActiveControl = m_aSecretTextBox;
			}

			// An HHDUC challenge takes precedence over a matrix code. With neither, no helper
			// window is shown.
			if ((m_aCredential.ChallengeHHDUC != null))
			{
				m_aChallengeHHD = Galvira.FinTS.FinChallengeHHDUC.FromString(m_aCredential.ChallengeHHDUC, m_aCredential.VersionHHDUC);
				if (m_aChipTanUSB == null)
				{
					m_aChipTanUSB = new Galvira.FinTS.HHD.FinHHDUSB();
					m_aChipTanUSB.ReceiveTAN += ChipTanUSB_ReceiveTAN;
					m_aChipTanUSB.ReceiveFinalize += ChipTanUSB_ReceiveFinalize;
					m_aChipTanUSB.ReceiveError += ChipTanUSB_ReceiveError;
				}

				m_aChipTanUSBButton.Enabled = true;
				m_aChipTanUSBButton.Text = TXT_CHIPTANBUTTON;
				// The send button appears only when the device object reports support.
				m_aChipTanUSBButton.Visible = m_aChipTanUSB.IsSupported;
				// This handler is detached before it is added, so it stays attached only once
				// across calls on the same instance.
				m_aChipTanUSBButton.Click -= ChipTanUSBButton_Click;
				m_aChipTanUSBButton.Click += ChipTanUSBButton_Click;

				// A new helper form is built on every call; the previous one was disposed when the
				// dialog last closed.
				FinTanBeamerForm aTanForm = new FinTanBeamerForm();
				aTanForm.ChallengeHHDUC = m_aChallengeHHD;
				m_aTanHelperForm = aTanForm;
			}
			else if (m_aCredential.ChallengeMatrixCode != null)
			{
				FinTanPhotoForm aTanForm = new FinTanPhotoForm();
				aTanForm.SetImageData(m_aCredential.ChallengeMatrixCode);
				m_aTanHelperForm = aTanForm;
			}

			if (m_aOwnerWindow != null)
			{
				this.ShowInTaskbar = false;
				m_nResult = this.ShowDialog(m_aOwnerWindow);
			}
			else
			{
				this.ShowInTaskbar = true;
				m_nResult = this.ShowDialog();
			}

			// Reading Handle makes sure a window handle exists again, so later Invoke calls on
			// this instance keep working.
			IntPtr h = this.Handle;
			// On cancel, nothing is written back and the credential keeps the values it came with.
			if (m_nResult != DialogResult.OK)
			{
				return;
			}
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.InputEnabled) != 0)
			{
				// Values are trimmed, and the boxes are cleared so the entered text does not stay
				// in the reusable form.
				m_aCredential.InputValue = m_aInputTextBox.Text.Trim();
				m_aInputTextBox.Text = null;
			}
			if ((m_aCredential.Options & Galvira.FinTS.Online.FinCredentialFlags.SecretEnabled) != 0)
			{
				m_aCredential.SecretValue = m_aSecretTextBox.Text.Trim();
				m_aSecretTextBox.Text = null;
			}
			// The save flag in Options is set or cleared to match the checkbox on every accepted
			// call.
			if (m_aSaveCheckBox.Checked)
			{
				m_aCredential.Options |= Galvira.FinTS.Online.FinCredentialFlags.SaveEnabled;
			}
			else
			{
				m_aCredential.Options &= ~Galvira.FinTS.Online.FinCredentialFlags.SaveEnabled;
			}
		}

		/// <summary>
		///		Show authentication in progress prompt.
		/// </summary>
		public void ShowPromptAuthenticateSecure(Galvira.FinTS.FinContact aContact, string sPrompt)
		{
			// Same marshalling pattern as GetCredential: the arguments live in fields only for the
			// duration of the call.
			if (aContact == null || sPrompt == null)
			{
				throw new ArgumentNullException();
			}

			m_aContact = aContact;
			m_sPrompt = sPrompt;

			if (this.InvokeRequired)
			{
				this.Invoke
				(
					new MethodInvoker(Delegate_ShowPromptAuthenticateSecure)
				);
			}
			else
			{
				Delegate_ShowPromptAuthenticateSecure();
			}

			m_aContact = null;
			m_sPrompt = null;
		}

		public void Delegate_ShowPromptAuthenticateSecure()
		{
			// The window is created and shown modeless only on the first call. Later calls just
			// replace the label text.
			if (m_aPromptWindow == null)
			{
				m_aPromptWindow = new Form();
				m_aPromptLabel = new Label();
				m_aPromptLabel.Dock = DockStyle.Fill;
				m_aPromptLabel.TextAlign = ContentAlignment.MiddleCenter;
				m_aPromptLabel.Parent = m_aPromptWindow;
				m_aPromptWindow.FormBorderStyle = FormBorderStyle.FixedDialog;
				m_aPromptWindow.ControlBox = false;
				m_aPromptWindow.ShowInTaskbar = false;
				m_aPromptWindow.MaximizeBox = false;
				m_aPromptWindow.MinimizeBox = false;
				m_aPromptWindow.ClientSize = new Size(320, 160);
				m_aPromptWindow.AutoScaleMode = AutoScaleMode.Dpi;
				m_aPromptWindow.AutoScaleDimensions = new SizeF(96, 96);
				m_aPromptWindow.StartPosition = FormStartPosition.CenterParent;
				m_aPromptWindow.Show(m_aOwnerWindow);
			}
			m_aPromptLabel.Text = m_sPrompt;
		}

		/// <summary>
		///		Hide authentication in progress prompt.
		/// </summary>
		public void HidePromptAuthenticateSecure(Galvira.FinTS.FinContact aContact, Galvira.FinTS.FinAuthenticateResult nResult)
		{
			if (aContact == null)
			{
				throw new ArgumentNullException();
			}
			m_aContact = aContact;

			if (this.InvokeRequired)
			{
				this.Invoke
				(
					new MethodInvoker(Delegate_HidePromptAuthenticateSecure)
				);
			}
			else
			{
				Delegate_HidePromptAuthenticateSecure();
			}

			m_aContact = null;
		}

		public void Delegate_HidePromptAuthenticateSecure()
		{
			// Hiding when no prompt window exists does nothing, so unmatched hide calls are
			// harmless.
			if (m_aPromptWindow == null)
			{
				return;
			}

			m_aPromptWindow.Hide();
			m_aPromptWindow.Dispose();
			m_aPromptWindow = null;

			// The label is disposed and nulled as well, so the next show call rebuilds both the
			// window and the label together.
			m_aPromptLabel.Dispose();
			m_aPromptLabel = null;
		}

		//--- Chip TAN USB device ----------------------------------------------

		/// <summary>
		///		Handle clicking on Chip TAN USB Button.
		/// </summary>
		private void ChipTanUSBButton_Click(object sender, EventArgs e)
		{
			// The device exists only after a challenge call has set it up.
			if (m_aChipTanUSB == null)
			{
				return;
			}

			try
			{
				Galvira.FinTS.HHD.FinHHDError nResult;
				nResult = m_aChipTanUSB.TransmitHHDUC(m_aChallengeHHD);

				// On success, the button is disabled until the device reports finalize or an
				// error; otherwise the device's error text is shown and the button stays usable.
				if (nResult == Galvira.FinTS.HHD.FinHHDError.None)
				{
					m_aChipTanUSBButton.Enabled = false;
					m_aChipTanUSBButton.Text = TXT_CHIPTANBUSY;
				}
				else
				{
					MessageBox.Show
					(
						this,
						Galvira.FinTS.HHD.FinHHD.GetErrorText(nResult, 0)
					);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		///		OnReceiveTan callback.
		/// </summary>
		private void ChipTanUSB_ReceiveTAN(object sender, Galvira.FinTS.HHD.FinHHDTanEventArgs e)
		{
			// Writing the TAN into the secret box also fires TextChanged and re-runs _AcceptAble
			// before the device is told to finalize.
			m_aSecretTextBox.Text = e.Tan;
			Galvira.FinTS.HHD.FinHHDError nResult;
			nResult = m_aChipTanUSB.FinalizeHHDUC(true);
		}

		/// <summary>
		///		OnReceiveFinalize callback.
		/// </summary>
		private void ChipTanUSB_ReceiveFinalize(object sender, Galvira.FinTS.HHD.FinHHDFinalizeEventArgs e)
		{
			// Closing with OK here makes Delegate_GetCredentials copy the received TAN into the
			// credential.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		///		OnReceiveError callback.
		/// </summary>
		private void ChipTanUSB_ReceiveError(object sender, Galvira.FinTS.HHD.FinHHDErrorEventArgs e)
		{
			// After an error, the button returns to its ready state so the user can send again.
			MessageBox.Show(this, e.ErrorText);
			m_aChipTanUSBButton.Enabled = true;
			m_aChipTanUSBButton.Text = TXT_CHIPTANBUTTON;
		}
	}
}
