/*
 * Shows a modal dialog that asks the user for FinTS credential values and, for TAN challenges,
 * opens a helper window with a flicker code or matrix image and can send the challenge to a USB
 * TAN generator. The public entry points store their arguments in fields, run the matching
 * Delegate_ method through Invoke when called off the UI thread, and clear the fields afterwards.
 * Delegate_GetCredentials sets up the controls from the FinCredential option flags, calls
 * ShowDialog, and on OK writes the trimmed inputs and the save choice back into the same
 * credential object. The helper form and USB device object are created per call and disposed in
 * OnClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS.Online;
using Galvira.FinTS.HHD;

namespace Galvira.FinTS.Forms
{
    /// <summary>
    /// Implements the standard FinTS credential form.
    /// </summary>
    public class FinCredentialForm : Form, IFinCredentialForm
    {
        #region Construction
        
        /// <summary>
        /// Main Constructor.
        /// </summary>
        public FinCredentialForm(IWin32Window aOwnerWindow = null)
            : this("FinTS Sicherheit", aOwnerWindow)
        {
        }
        
        /// <summary>
        /// Main Constructor.
        /// </summary>
        public FinCredentialForm(string sCaption, IWin32Window aOwnerWindow = null)
        {
            // Kept for ShowDialog and for the secure-prompt window, which both use it as owner
            // when it is not null.
            m_aOwnerWindow = aOwnerWindow;
            // The caption becomes the window title and is reused as the title of the mismatch
            // message box.
            _InitializeComponent(sCaption);

            // The following trick causes the window handle to get created early
            // which can avoid issues when show methods happen cross-threaded
            // prior to the window ever being shown.
            IntPtr handle = Handle;
        }
        #endregion

        #region IFinCredentialForm GetCredentials

        /// <summary>
        /// Implements IFinCredentialForm.
        /// </summary>
        public bool GetCredential(FinContact aContact, FinCredential aCredential)
        {
            // Both arguments are read on the UI thread by Delegate_GetCredentials, so they are
            // checked here before any marshalling.
            if (aContact == null || aCredential == null)
            {
                throw new ArgumentNullException();
            }
            // Reset so that an OK left over from an earlier call is not reported if this call
            // fails before ShowDialog sets a new result.
            m_nResult = DialogResult.None;
            // MethodInvoker takes no arguments, so the contact and credential are passed to the
            // delegate through these fields.
            m_aContact = aContact;
            m_aCredential = aCredential;
            // Invoke blocks until the delegate returns, and the delegate returns only after the
            // modal dialog closes, so m_nResult is final at the return below.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Delegate_GetCredentials));
            }
            else
            {
                Delegate_GetCredentials();
            }
            // Cleared so the form keeps no reference after the call; any entered values have
            // already been copied into aCredential.
            m_aCredential = null;
            m_aContact = null;

            // Cancel or any other close result gives false, and the credential is then left
            // unchanged.
            return m_nResult == DialogResult.OK;
        }
        #endregion
        
        #region FinCredentialForm OnLoad

        /// <summary>
        /// Overridden to position and show the TAN helper form.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // If a TAN helper form exists, then we want it to try to be on the right of this window.
            // This code only tries to adjust if the form will fit within the desktop screen dimensions.

            if (m_aTanHelperForm != null)
            {
                // Places the helper directly to the right of this form at the same top edge, and
                // shifts this form left when the pair would cross the right edge of the working
                // area.
                int nWidth = Width;
                int nTanWidth = m_aTanHelperForm.Width;
                Point pt = DesktopLocation;
                Point ptNew = new Point(pt.X + nWidth, pt.Y);
                Rectangle rcWorkingArea = Screen.GetWorkingArea(this);
                // Example: with a width of 520, a helper width of 300, a working-area right edge
                // of 1000 and this form at X=600, the sum 1120+300 exceeds 1000, so this form
                // moves to 1000-300-520=180 and the helper goes to 700.
                if (ptNew.X + nTanWidth > rcWorkingArea.Right)
                {
                    Left = rcWorkingArea.Right - nTanWidth - nWidth;
                    ptNew.X = rcWorkingArea.Right - nTanWidth;
                }
                m_aTanHelperForm.Location = ptNew;
                // Passing this form as owner keeps the helper above it.
                m_aTanHelperForm.Show(this);
            }
        }

        /// <summary>
        /// Overidden to clean up allocated objects.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // The fields are set to null so the next GetCredential creates a new helper and a new
            // USB object instead of reusing disposed ones.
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

            base.OnClosed(e);
        }
        #endregion

        #region FinCredentialForm InitializeComponent

        /// <summary>
        /// The send/error handlers switch the USB button between these two texts while a
        /// transmission is running.
        /// </summary>
        private const string TXT_CHIPTANBUTTON = "Senden an USB TAN-Generator";
        private const string TXT_CHIPTANBUSY   = "Anzeige TAN-Generator beachten!";

        private Label       m_aHeadingLabel;
        private TextBox     m_aPromptTextBox;

       	private Label       m_aContactNameLabel;
		private TextBox     m_aContactNameTextBox;
		private Label       m_aBankCodeLabel;
		private TextBox     m_aBankCodeTextBox;
		private Label       m_aUserLabel;
		private TextBox     m_aUserTextBox;
		private Label       m_aInputLabel;
		private TextBox     m_aInputTextBox;
        private Button      m_aChipTanUSBButton;
		private Label       m_aSecretLabel;
		private TextBox     m_aSecretTextBox;
    
        private CheckBox    m_aSaveCheckBox;
    
        private Panel       m_aPanel;
        private Button      m_aOKButton;
        private Button      m_aCancelButton;

        private IWin32Window m_aOwnerWindow;

        /// <summary>
        /// Set for each challenge in Delegate_GetCredentials, shown in OnLoad and disposed in
        /// OnClosed.
        /// </summary>
        private Form        m_aTanHelperForm;
        /// <summary>
        /// The parsed challenge is kept so a click on the USB button can send it to the device.
        /// </summary>
        private FinChallengeHHDUC m_aChallengeHHD;
        /// <summary>
        /// Created on the first HHDUC challenge and reused until OnClosed disposes it.
        /// </summary>
        private FinHHDUSB   m_aChipTanUSB;
        
        /// <summary>
        /// Lays out the controls from top to bottom with a running y; the heading, prompt, contact,
        /// bank code, user, input, secret and save rows move y from 16 to 48, 176, 208, 240, 280,
        /// 312, 352 and 392, so the client height becomes 448 with the 56-pixel button panel docked
        /// at the bottom. The USB button has the same bounds as the input box. The OK button keeps
        /// DialogResult None so that OKButton_Click decides whether the dialog closes.
        /// </summary>
        private void _InitializeComponent(string sCaption)
        {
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
            
            m_aPanel.SuspendLayout();
            SuspendLayout();

            // Initialize Form

            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96F, 96F);   // DPI 100%

            Font        = FinUI.FormFont;
            ForeColor   = FinUI.FormTextColor;
            BackColor   = FinUI.FormFillColor;

            FormBorderStyle = FormBorderStyle.Sizable;
            ControlBox      = false;
            ShowInTaskbar   = false;

            Text            = sCaption;
            SizeGripStyle   = SizeGripStyle.Hide;
            StartPosition   = FormStartPosition.CenterParent;

            ClientSize      = new Size(520, 800);
            MinimumSize     = new Size(320, 400);

            AcceptButton    = m_aOKButton;
            CancelButton    = m_aCancelButton;
            
            int y = 16;

            // Initialize label

            m_aHeadingLabel.Font        = FinUI.HeadingTextFont;
            m_aHeadingLabel.ForeColor   = FinUI.HeadingTextColor;

            m_aHeadingLabel.Bounds = new Rectangle(16, y, 488, 24);
            m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            y += 32;

            m_aPromptTextBox.ReadOnly = true;
            m_aPromptTextBox.Multiline = true;
            m_aPromptTextBox.WordWrap = true;
            m_aPromptTextBox.BorderStyle = BorderStyle.None;

            m_aPromptTextBox.Font       = FinUI.FormFont;
            m_aPromptTextBox.ForeColor  = FinUI.BodyTextColor;
            m_aPromptTextBox.BackColor  = FinUI.FormFillColor;

            m_aPromptTextBox.Bounds = new Rectangle(16, y, 488, 120);
            m_aPromptTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            y += 128;

            m_aContactNameLabel.Font        = FinUI.FormFont;
            m_aContactNameLabel.ForeColor   = FinUI.LabelColor;
            m_aContactNameLabel.Text        = "Bankzugang:";
            m_aContactNameLabel.TextAlign   = ContentAlignment.MiddleRight;

            m_aContactNameLabel.Bounds = new Rectangle(16, y, 128, 21);
            m_aContactNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_aContactNameTextBox.Font         = FinUI.FormFont;
            m_aContactNameTextBox.ForeColor    = FinUI.ControlForeColor;
            m_aContactNameTextBox.ReadOnly     = true;

            m_aContactNameTextBox.Bounds = new Rectangle(160, y, 344, 21);
            m_aContactNameTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            y += 32;

            m_aBankCodeLabel.Font       = FinUI.FormFont;
            m_aBankCodeLabel.ForeColor  = FinUI.LabelColor;
            m_aBankCodeLabel.Text       = "Bankleitzahl:";
            m_aBankCodeLabel.TextAlign  = ContentAlignment.MiddleRight;

            m_aBankCodeLabel.Bounds = new Rectangle(16, y, 128, 21);
            m_aBankCodeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_aBankCodeTextBox.Font        = FinUI.FormFont;
            m_aBankCodeTextBox.ForeColor   = FinUI.ControlForeColor;
            m_aBankCodeTextBox.ReadOnly    = true;

            m_aBankCodeTextBox.Bounds = new Rectangle(160, y, 344, 21);
            m_aBankCodeTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            y += 32;

            m_aUserLabel.Font       = FinUI.FormFont;
            m_aUserLabel.ForeColor  = FinUI.LabelColor;
            m_aUserLabel.Text       = "Benutzerkennung:";
            m_aUserLabel.TextAlign  = ContentAlignment.MiddleRight;

            m_aUserLabel.Bounds = new Rectangle(16, y, 128, 21);
            m_aUserLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_aUserTextBox.Font       = FinUI.FormFont;
            m_aUserTextBox.ForeColor  = FinUI.ControlForeColor;
            m_aUserTextBox.ReadOnly   = true;

            m_aUserTextBox.Bounds = new Rectangle(160, y, 344, 21);
            m_aUserTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            y += 40;

            m_aInputLabel.Font      = FinUI.FormFont;
            m_aInputLabel.ForeColor = FinUI.LabelColor;
            m_aInputLabel.TextAlign = ContentAlignment.MiddleRight;
            m_aInputLabel.Bounds = new Rectangle(16, y, 128, 21);
            m_aInputLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_aInputTextBox.Font        = FinUI.FormFont;
            m_aInputTextBox.ForeColor   = FinUI.ControlForeColor;

            m_aInputTextBox.Bounds = new Rectangle(160, y, 344, 21);
            m_aInputTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_aInputTextBox.TextChanged += new EventHandler(InputTextBox_TextChanged);

            m_aChipTanUSBButton.Font        = FinUI.FormFont;
            m_aChipTanUSBButton.FlatStyle   = FlatStyle.System;
            m_aChipTanUSBButton.Text        = TXT_CHIPTANBUTTON;
            
            m_aChipTanUSBButton.Bounds = new Rectangle(160, y, 344, 21);
            m_aChipTanUSBButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_aChipTanUSBButton.Visible = false;
            y += 32;

            m_aSecretLabel.Font      = FinUI.FormFont;
            m_aSecretLabel.ForeColor = FinUI.LabelColor;
            m_aSecretLabel.TextAlign = ContentAlignment.MiddleRight;
            m_aSecretLabel.Bounds = new Rectangle(16, y, 128, 21);
            m_aSecretLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            m_aSecretTextBox.Font        = FinUI.FormFont;
            m_aSecretTextBox.ForeColor   = FinUI.ControlForeColor;

            m_aSecretTextBox.Bounds = new Rectangle(160, y, 344, 21);
            m_aSecretTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_aSecretTextBox.TextChanged += new EventHandler(SecretTextBox_TextChanged);
            y += 40;

            m_aSaveCheckBox.Font        = FinUI.FormFont;
            m_aSaveCheckBox.ForeColor   = FinUI.ControlForeColor;
            m_aSaveCheckBox.FlatStyle   = FlatStyle.System;

            m_aSaveCheckBox.Bounds = new Rectangle(160, y, 344, 20);
            m_aSaveCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            y += 40;
            
            this.ClientSize = new Size(520, y + 56);

            m_aPanel.BackColor = FinUI.CommandPanelColor;
            m_aPanel.Bounds = new Rectangle(0, y, 520, 56);
            m_aPanel.Dock = DockStyle.Bottom;

            m_aOKButton.Font        = FinUI.FormFont;
            m_aOKButton.FlatStyle   = FlatStyle.System;
            m_aOKButton.DialogResult = DialogResult.None;
            m_aOKButton.Text        = "OK";
            
            m_aOKButton.Bounds = new Rectangle(312, 16, 88, 24);
            m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_aOKButton.Click += new EventHandler(OKButton_Click);

            m_aCancelButton.Font        = FinUI.FormFont;
            m_aCancelButton.FlatStyle   = FlatStyle.System;
            m_aCancelButton.DialogResult = DialogResult.Cancel;
            m_aCancelButton.Text = "Abbrechen";

            m_aCancelButton.Bounds = new Rectangle(416, 16, 88, 24);
            m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // Apply Layout
            m_aHeadingLabel.Parent = this;
            m_aPromptTextBox.Parent = this;

            m_aContactNameLabel.Parent   = this;
            m_aContactNameTextBox.Parent = this;

            m_aBankCodeLabel.Parent     = this;
            m_aBankCodeTextBox.Parent   = this;

            m_aUserLabel.Parent     = this;
            m_aUserTextBox.Parent   = this;

            m_aInputLabel.Parent        = this;
            m_aInputTextBox.Parent      = this;
            m_aChipTanUSBButton.Parent  = this;
            
            m_aSecretLabel.Parent     = this;
            m_aSecretTextBox.Parent   = this;
            
            m_aSaveCheckBox.Parent        = this;

            m_aPanel.Parent       = this;
            m_aOKButton.Parent     = m_aPanel;
            m_aCancelButton.Parent = m_aPanel;

            m_aPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Every edit re-checks whether OK may be enabled.
        /// </summary>
        private void InputTextBox_TextChanged(object sender, EventArgs e)
        {
            _AcceptAble();
        }

        private void SecretTextBox_TextChanged(object sender, EventArgs e)
        {
            _AcceptAble();
        }

        /// <summary>
        /// Under the Confirm flag the input and secret fields hold the same value typed twice.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // _AcceptAble compares only lengths, so the exact text comparison happens here; on a
            // mismatch both fields are cleared, focus returns to the input field and the dialog
            // stays open.
            if ((m_aCredential.Options & FinCredentialFlags.Confirm) != 0 &&
                m_aInputTextBox.Text != m_aSecretTextBox.Text)
            {
                MessageBox.Show("Die beiden Eingaben stimmen nicht überein! Bitte versuchen Sie es noch einmal und geben Sie in beide Eingabefelder genau das gleiche ein.", this.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_aInputTextBox.Text = null;
                m_aSecretTextBox.Text = null;
                m_aInputTextBox.Select();
            }
            else
            {
                // Setting DialogResult ends ShowDialog with OK.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Enables OK only when every applicable check passes; fields hidden by their flag are not
        /// checked. Example: with InputVisible and InputMinLength 5, typing "1234" keeps OK
        /// disabled and a fifth character enables it.
        /// </summary>
        private void _AcceptAble()
        {
            bool bAccept = true;
            
            if (bAccept && (m_aCredential.Options & FinCredentialFlags.InputVisible) != 0)
            {
                bAccept = (m_aInputTextBox.TextLength >= m_aCredential.InputMinLength);
            }
            
            if (bAccept && (m_aCredential.Options & FinCredentialFlags.SecretVisible) != 0)
            {
                bAccept = (m_aSecretTextBox.TextLength >= m_aCredential.SecretMinLength);
            }
            
            if (bAccept && (m_aCredential.Options & FinCredentialFlags.Confirm) != 0)
            {
                // Under Confirm only equal lengths are required here; OKButton_Click compares the
                // actual text.
                bAccept = (m_aInputTextBox.TextLength == m_aSecretTextBox.TextLength);
            }
            
            m_aOKButton.Enabled = bAccept;
        }
        
        #endregion

        #region FinCredentialForm Ask Interface
        /// <summary>
        /// Valid only while a public call is running; both the entry points and the Delegate_
        /// methods read and clear these.
        /// </summary>
        private FinContact       m_aContact;
        private FinCredential    m_aCredential;
        private DialogResult     m_nResult;

        /// <summary>
        /// Delegate function to marshal to the main UI thread.
        /// </summary>
        private void Delegate_GetCredentials()
        {
            m_aHeadingLabel.Text = m_aCredential.Heading;
            m_aPromptTextBox.Text = m_aCredential.Prompt;
            
            m_aContactNameTextBox.Text = m_aContact.ContactName;
            m_aBankCodeTextBox.Text = m_aContact.BankCode;
            m_aUserTextBox.Text = m_aContact.UserID;
            
            m_aInputLabel.Text = m_aCredential.InputLabel;
            // Setting Text already raises TextChanged, but before the flags below are applied,
            // which is why _AcceptAble runs again further down.
            m_aInputTextBox.Text = m_aCredential.InputValue;
            // The credential's maximum length limits what can be typed in the input box.
            m_aInputTextBox.MaxLength = m_aCredential.InputMaxLength;
            if ((m_aCredential.Options & FinCredentialFlags.InputVisible) != 0)
            {
                m_aInputLabel.Visible = true;
                m_aInputTextBox.Visible = true;
            }
            else
            {
                m_aInputLabel.Visible = false;
                m_aInputTextBox.Visible = false;
            }
            if ((m_aCredential.Options & FinCredentialFlags.InputObscure) != 0)
            {
                m_aInputTextBox.PasswordChar = '●';
            }
            else
            {
                // A zero PasswordChar shows the text in clear.
                m_aInputTextBox.PasswordChar = (char)0;
            }

            m_aSecretLabel.Text = m_aCredential.SecretLabel;
            m_aSecretTextBox.Text = m_aCredential.SecretValue;
            // The credential's maximum length limits what can be typed in the secret box.
            m_aSecretTextBox.MaxLength = m_aCredential.SecretMaxLength;
            if ((m_aCredential.Options & FinCredentialFlags.SecretVisible) != 0)
            {
                m_aSecretLabel.Visible = true;
                m_aSecretTextBox.Visible = true;
            }
            else
            {
                m_aSecretLabel.Visible = false;
                m_aSecretTextBox.Visible = false;
            }
            if ((m_aCredential.Options & FinCredentialFlags.SecretObscure) != 0)
            {
                m_aSecretTextBox.PasswordChar = '●';
            }
            else
            {
                m_aSecretTextBox.PasswordChar = (char)0;
            }

            m_aSaveCheckBox.Text = m_aCredential.SaveOption;
            if ((m_aCredential.Options & FinCredentialFlags.SaveChecked) != 0)
            {
                m_aSaveCheckBox.Checked = true;
            }
            else
            {
                m_aSaveCheckBox.Checked = false;
            }
            if ((m_aCredential.Options & FinCredentialFlags.SaveVisible) != 0)
            {
                m_aSaveCheckBox.Visible = true;
            }
            else
            {
                m_aSaveCheckBox.Visible = false;
            }

            // Sets the initial OK state now that the values and visibility have been applied.
            _AcceptAble();

            // Focus goes to the input field when it is shown, and otherwise to the secret field.
            if ((m_aCredential.Options & FinCredentialFlags.InputVisible) != 0)
            {
                ActiveControl = m_aInputTextBox;
            }
            else
            {
                ActiveControl = m_aSecretTextBox;
            }
            // When both are present, the HHDUC challenge wins over the matrix code.
            if (m_aCredential.ChallengeHHDUC != null)
            {
                // The challenge string is parsed with the credential's version value.
                m_aChallengeHHD = FinChallengeHHDUC.FromString(m_aCredential.ChallengeHHDUC, m_aCredential.VersionHHDUC);
                if (m_aChipTanUSB == null)
                {
                    m_aChipTanUSB = new FinHHDUSB();
                    m_aChipTanUSB.ReceiveTAN += new EventHandler<FinHHDTanEventArgs>(ChipTanUSB_ReceiveTAN);
                    m_aChipTanUSB.ReceiveFinalize += new EventHandler<FinHHDFinalizeEventArgs>(ChipTanUSB_ReceiveFinalize);
                    m_aChipTanUSB.ReceiveError += new EventHandler<FinHHDErrorEventArgs>(ChipTanUSB_ReceiveError);
                }
                // The button appears only when the device reports support, and is reset to its
                // idle text and state for this challenge.
                m_aChipTanUSBButton.Visible = m_aChipTanUSB.IsSupported;
                m_aChipTanUSBButton.Enabled = true;
                m_aChipTanUSBButton.Text = TXT_CHIPTANBUTTON;
                // The handler is removed before it is added, so a reused form keeps exactly one
                // subscription and one click sends the challenge once.
                m_aChipTanUSBButton.Click -= new EventHandler(ChipTanUSBButton_Click);
                // The handler is removed before it is added again so that one click sends the
                // challenge once.
                m_aChipTanUSBButton.Click += new EventHandler(ChipTanUSBButton_Click);

                // Show Flicker Image
                FinTanBeamerForm aTanBeamerForm = new FinTanBeamerForm();
                aTanBeamerForm.ChallengeHHDUC = m_aChallengeHHD;

                // OnLoad positions and shows this helper once the dialog loads.
                m_aTanHelperForm = aTanBeamerForm;
            }
            else if (m_aCredential.ChallengeMatrixCode != null)
            {
                FinTanPhotoForm aTanPhotoForm = new FinTanPhotoForm();
                aTanPhotoForm.SetImageData(m_aCredential.ChallengeMatrixCode);

                m_aTanHelperForm = aTanPhotoForm;
            }
            
            if (m_aOwnerWindow != null)
            {
                // We use ShowDialog for Desktop as we want to block other UI activity.
                ShowInTaskbar = false;
                // ShowDialog blocks here until OK, Cancel or a device finalize sets DialogResult.
                m_nResult = ShowDialog(m_aOwnerWindow);
            }
            else
            {
                // In this case, we need to use ShowDialog since we are not supplying an owner HWND.
                ShowInTaskbar = true;
                // Without an owner the dialog appears in the taskbar so the user can still find
                // it.
                m_nResult = ShowDialog();

            }

            IntPtr handle = Handle;
            
            // Values are copied back only on OK; for example " 123456 " is stored as "123456".
            if (m_nResult == DialogResult.OK)
            {
                if ((m_aCredential.Options & FinCredentialFlags.InputVisible) != 0)
                {
                    m_aCredential.InputValue = m_aInputTextBox.Text.Trim();
                    // The text box is emptied after its value is copied.
                    m_aInputTextBox.Text = null;
                }
                
                if ((m_aCredential.Options & FinCredentialFlags.SecretVisible) != 0)
                {
                    m_aCredential.SecretValue = m_aSecretTextBox.Text.Trim();
                    m_aSecretTextBox.Text = null;
                }
                // The save flag is written back in both directions, so unchecking clears a flag
                // that was set before.
                if (m_aSaveCheckBox.Checked == true)
                {
                    m_aCredential.Options |= FinCredentialFlags.SaveChecked;
                }
                else
                {
                    m_aCredential.Options &= ~FinCredentialFlags.SaveChecked;
                }
            }
        }
        #endregion

        #region FinCredentialForm ShowPromptAuthenticateSecure

        // This functionality is only appropriate for PC front-ends.

        private Form        m_aPromptWindow = null;
        /// <summary>
        /// Created by the first ShowPromptAuthenticateSecure call and disposed by
        /// HidePromptAuthenticateSecure.
        /// </summary>
        private Label       m_aPromptLabel;

        private string      m_sPrompt;

        /// <summary>
        /// Implements IFinCredentialForm.
        /// </summary>
        public void ShowPromptAuthenticateSecure(FinContact aContact, string sPrompt)
        {
            if (aContact == null || sPrompt == null)
            {
                throw new ArgumentNullException();
            }
            // Passed to the delegate through fields, as in GetCredential, and cleared after the
            // call.
            m_sPrompt = sPrompt;
            m_aContact = aContact;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Delegate_ShowPromptAuthenticateSecure));
            }
            else
            {
                Delegate_ShowPromptAuthenticateSecure();
            }
            m_aContact = null;
            m_sPrompt = null;
        }

        /// <summary>
        /// Delegate function to marshal to the main UI thread.
        /// </summary>
        public void Delegate_ShowPromptAuthenticateSecure()
        {
            // The window is built only once; later calls while it is open only replace the label
            // text.
            if (m_aPromptWindow == null)
            {
                m_aPromptWindow = new Form();
                m_aPromptLabel = new Label();
                m_aPromptLabel.Dock = DockStyle.Fill;
                m_aPromptLabel.TextAlign = ContentAlignment.MiddleCenter;
                m_aPromptLabel.Parent = m_aPromptWindow;

                m_aPromptWindow.FormBorderStyle = FormBorderStyle.FixedDialog;
                m_aPromptWindow.ControlBox      = false;
                m_aPromptWindow.ShowInTaskbar   = false;
                m_aPromptWindow.MaximizeBox     = false;
                m_aPromptWindow.MinimizeBox     = false;
            
                m_aPromptWindow.ClientSize = new Size(320, 160);
                m_aPromptWindow.AutoScaleMode = AutoScaleMode.Dpi;
                m_aPromptWindow.AutoScaleDimensions = new SizeF(96F, 96F);   // DPI 100%
                m_aPromptWindow.StartPosition = FormStartPosition.CenterParent;
                // Shown without blocking, unlike the credential dialog, so the calling thread can
                // continue and hide it later.
                m_aPromptWindow.Show(m_aOwnerWindow);
            }
            m_aPromptLabel.Text = m_sPrompt;
        }
        #endregion
        #region FinCredentialForm HidePromptAuthenticateSecure

        /// <summary>
        /// Implements IFinCredentialForm.
        /// </summary>
        public void HidePromptAuthenticateSecure(FinContact aContact, FinAuthenticateResult nResult)
        {
            if (aContact == null)
            {
                throw new ArgumentNullException();
            }
            m_aContact = aContact;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Delegate_HidePromptAuthenticateSecure));
            }
            else
            {
                Delegate_HidePromptAuthenticateSecure();
            }
            m_aContact = null;
        }

        /// <summary>
        /// Delegate function to marshal to the main UI thread.
        /// </summary>
        public void Delegate_HidePromptAuthenticateSecure()
        {
            // Calling this when no prompt window is open does nothing.
            if (m_aPromptWindow != null)
            {
                m_aPromptWindow.Hide();
                m_aPromptWindow.Dispose();
                // Both fields are reset to null so the next show call builds a new window.
                m_aPromptWindow = null;

                m_aPromptLabel.Dispose();
                m_aPromptLabel = null;
            }
        }
        #endregion
        #region FinCredentialForm HHDUC Event Handlers
        /// <summary>
        /// Sends the stored challenge to the device; on success the button is disabled with the
        /// busy text until the device reports an error or the dialog closes.
        /// </summary>
        private void ChipTanUSBButton_Click(object sender, EventArgs e)
        {
            if (m_aChipTanUSB != null)
            {
                try
                {
                    FinHHDError nError = m_aChipTanUSB.TransmitHHDUC(m_aChallengeHHD);
                    if (nError == FinHHDError.NoError)
                    {
                        m_aChipTanUSBButton.Enabled = false;
                        m_aChipTanUSBButton.Text = TXT_CHIPTANBUSY;
                    }
                    else
                    {
                        // The device error code is turned into text by FinHHD.GetErrorText, and
                        // the button stays enabled for another try.
                        MessageBox.Show(this, FinHHD.GetErrorText(nError, 0));
                    }
                }
                catch
                {
                    // Ignore errors.
                }
            }
        }

        /// <summary>
        /// The received TAN goes into the secret field, which raises TextChanged and re-checks OK,
        /// and the device exchange is then finalized.
        /// </summary>
        private void ChipTanUSB_ReceiveTAN(object sender, FinHHDTanEventArgs e)
        {
            m_aSecretTextBox.Text = e.Tan;
            m_aChipTanUSB.FinalizeHHDUC(true);
        }

        private void ChipTanUSB_ReceiveFinalize(object sender, FinHHDFinalizeEventArgs e)
        {
            // Closing with OK lets Delegate_GetCredentials copy the TAN from the secret field into
            // the credential.
            DialogResult = DialogResult.OK;
        }

        private void ChipTanUSB_ReceiveError(object sender, FinHHDErrorEventArgs e)
        {
            // The button is re-enabled with its send text so the user can retry.
            MessageBox.Show(this, e.ErrorText);
            m_aChipTanUSBButton.Enabled = true;
            m_aChipTanUSBButton.Text = TXT_CHIPTANBUTTON;
        }
        #endregion
    }
}
