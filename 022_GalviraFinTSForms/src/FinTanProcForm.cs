/*
 * Shows a modal dialog that lets the user pick one TAN procedure or one TAN medium for a bank
 * contact. GetTanProc and GetTanMedia handle the trivial cases themselves. Otherwise they store
 * the contact, texts, candidates and preselection in fields and run Delegate_GetSelection on the
 * form's thread, through Invoke when needed. They then clear those fields and return what the
 * delegate left in m_aSelectedObject. Because Invoke waits for the delegate to finish, the result
 * is ready when the call returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS.Online;
using Galvira.FinTS.SmartCard;

namespace Galvira.FinTS.Forms
{
	public class FinTanProcForm : Form, IFinTanProcForm, IFinTanMediaForm
	{
		Label		m_aHeadingLabel;
		Label		m_aPromptLabel;

		Label		m_aContactNameLabel;
		TextBox		m_aContactNameTextBox;

		Label		m_aBankCodeLabel;
		TextBox		m_aBankCodeTextBox;

		Label		m_aUserLabel;
		TextBox		m_aUserTextBox;

		ListBox		m_aListBox;

		Panel		m_aPanel;

		Button		m_aOKButton;
		Button		m_aCancelButton;

		IWin32Window m_aOwnerWindow;

		FinContact		m_aContact;

		string			m_sHeading;
		string			m_sPrompt;

		object[]		m_vObjects;
		object			m_aSelectedObject;

		public FinTanProcForm(IWin32Window aOwnerWindow = null)
				: this("FinTS TAN-Verfahren", aOwnerWindow)
		{
		}

		public FinTanProcForm(string sCaption, IWin32Window aOwnerWindow = null)
		{
			m_aOwnerWindow = aOwnerWindow;

			_InitializeComponent(sCaption);

			// Reading Handle creates the window handle on the constructing thread; without it
			// InvokeRequired would report false on other threads and the dialog would be shown on
			// the calling thread instead.
			nint nHandle = this.Handle;
		}

		public FinTanProcInfo GetTanProc(FinContact aContact, FinTanProcInfo[] vTanProcs)
		{
			// The contact is checked before the list, so a null contact throws even when there are
			// no candidates; with none the result is null, with exactly one it is returned without
			// a dialog.
			if (aContact == null)
			{
				throw new ArgumentNullException();
			}

			if (vTanProcs == null || vTanProcs.Length == 0)
			{
				return null;
			}
			else if (vTanProcs.Length == 1)
			{
				return vTanProcs[0];
			}

			m_aContact = aContact;

			m_sHeading = "TAN Verfahren wählen";
			m_sPrompt = "Bitte wählen Sie aus der Liste das gewünschte TAN-Verfahren für den angezeigten Bankzugang aus.";

			m_vObjects = vTanProcs;
			m_aSelectedObject = null;

			// Preselects the first procedure whose SecurityFunction equals the contact's; with no
			// match nothing is selected and the OK button starts disabled.
			foreach (FinTanProcInfo aProcInfo in vTanProcs)
			{
				if (aProcInfo.SecurityFunction == aContact.SecurityFunction)
				{
					m_aSelectedObject = aProcInfo;
					break;
				}
			}

			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(Delegate_GetSelection));
			}
			else
			{
				Delegate_GetSelection();
			}

			m_aContact = null;
			m_sHeading = null;
			m_sPrompt = null;
			m_vObjects = null;

			return (FinTanProcInfo)m_aSelectedObject;
		}

		public FinTanMedia GetTanMedia(FinContact aContact, FinTanMedia[] vTanMedias)
		{
			if (aContact == null)
			{
				throw new ArgumentNullException();
			}

			if (vTanMedias == null || vTanMedias.Length == 0)
			{
				return null;
			}
			else if (vTanMedias.Length == 1)
			{
				return vTanMedias[0];
			}

			m_aContact = aContact;

			m_sHeading = "TAN Medium wählen";
			m_sPrompt = "Bitte wählen Sie aus der Liste das gewünschte TAN-Medium für den angezeigten Bankzugang aus.";

			m_vObjects = vTanMedias;
			m_aSelectedObject = null;

			// Unlike GetTanProc, no entry is preselected here, so the user must click one before
			// OK is enabled.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(Delegate_GetSelection));
			}
			else
			{
				Delegate_GetSelection();
			}

			m_aContact = null;
			m_sHeading = null;
			m_sPrompt = null;
			m_vObjects = null;

			return (FinTanMedia)m_aSelectedObject;
		}

		void _InitializeComponent(string sCaption)
		{
			m_aHeadingLabel = new Label();
			m_aPromptLabel = new Label();

			m_aContactNameLabel = new Label();
			m_aContactNameTextBox = new TextBox();

			m_aBankCodeLabel = new Label();
			m_aBankCodeTextBox = new TextBox();

			m_aUserLabel = new Label();
			m_aUserTextBox = new TextBox();

			m_aListBox = new ListBox();

			m_aPanel = new Panel();

			m_aOKButton = new Button();
			m_aCancelButton = new Button();


			m_aPanel.SuspendLayout();

			this.SuspendLayout();

			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96F, 96F);

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.FormFillColor;

			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = sCaption;

			this.SizeGripStyle = SizeGripStyle.Hide;
			this.ClientSize = new Size(468, 388);
			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;

			this.StartPosition = FormStartPosition.CenterParent;

			this.AcceptButton = m_aOKButton;
			this.CancelButton = m_aCancelButton;

			m_aHeadingLabel.Font = FinUI.HeadingTextFont;
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			m_aHeadingLabel.Bounds = new Rectangle(16, 16, 436, 24);
			m_aHeadingLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			m_aPromptLabel.Font = FinUI.FormFont;
			m_aPromptLabel.ForeColor = FinUI.BodyTextColor;
			m_aPromptLabel.Bounds = new Rectangle(16, 48, 436, 56);
			m_aPromptLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			m_aContactNameLabel.Font = FinUI.FormFont;
			m_aContactNameLabel.ForeColor = FinUI.LabelColor;
			m_aContactNameLabel.Text = "Bankzugang:";
			m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aContactNameLabel.Bounds = new Rectangle(16, 120, 128, 21);

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.ReadOnly = true;
			m_aContactNameTextBox.Bounds = new Rectangle(160, 120, 292, 21);
			m_aContactNameTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			m_aBankCodeLabel.Font = FinUI.FormFont;
			m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
			m_aBankCodeLabel.Text = "Bankleitzahl:";
			m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aBankCodeLabel.Bounds = new Rectangle(16, 152, 128, 21);

			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.ReadOnly = true;
			m_aBankCodeTextBox.Bounds = new Rectangle(160, 152, 292, 21);
			m_aBankCodeTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			m_aUserLabel.Font = FinUI.FormFont;
			m_aUserLabel.ForeColor = FinUI.LabelColor;
			m_aUserLabel.Text = "Benutzerkennung:";
			m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aUserLabel.Bounds = new Rectangle(16, 184, 128, 21);

			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserTextBox.ReadOnly = true;
			m_aUserTextBox.Bounds = new Rectangle(160, 184, 292, 21);
			m_aUserTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			m_aListBox.Font = FinUI.FormFont;
			m_aListBox.ForeColor = FinUI.ControlForeColor;
			m_aListBox.Bounds = new Rectangle(160, 224, 292, 92);
			m_aListBox.Sorted = true;

			m_aPanel.BackColor = FinUI.CommandPanelColor;
			m_aPanel.Bounds = new Rectangle(0, 332, 468, 56);
			m_aPanel.Dock = DockStyle.Bottom;

			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.FlatStyle = FlatStyle.System;
			m_aOKButton.DialogResult = DialogResult.OK;
			m_aOKButton.Text = "OK";
			m_aOKButton.Bounds = new Rectangle(260, 16, 88, 24);
			m_aOKButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.Bounds = new Rectangle(364, 16, 88, 24);
			m_aCancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);


			m_aHeadingLabel.Parent = this;
			m_aPromptLabel.Parent = this;

			m_aContactNameLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;

			m_aBankCodeLabel.Parent = this;
			m_aBankCodeTextBox.Parent = this;

			m_aUserLabel.Parent = this;
			m_aUserTextBox.Parent = this;

			m_aListBox.Parent = this;

			m_aPanel.Parent = this;

			m_aOKButton.Parent = m_aPanel;
			m_aCancelButton.Parent = m_aPanel;

			m_aPanel.ResumeLayout(false);

			this.ResumeLayout(false);

			m_aListBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
		}

		void ListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_AcceptAble();
		}

		void Delegate_GetSelection()
		{
			m_aHeadingLabel.Text = m_sHeading;
			m_aPromptLabel.Text = m_sPrompt;

			m_aContactNameTextBox.Text = m_aContact.ContactName;
			m_aBankCodeTextBox.Text = m_aContact.BankCode;
			m_aUserTextBox.Text = m_aContact.UserID;

			m_aListBox.Items.Clear();
			// The sorted list shows entries ordered by their display text, not array order;
			// SelectedItem matches by object, so the preselection and the returned item are
			// unaffected.
			m_aListBox.Items.AddRange(m_vObjects);
			m_aListBox.SelectedItem = m_aSelectedObject;

			_AcceptAble();

			this.ActiveControl = m_aListBox;

			DialogResult aResult;

			if (m_aOwnerWindow != null)
			{
				this.ShowInTaskbar = false;
				aResult = this.ShowDialog(m_aOwnerWindow);
			}
			else
			{
				this.ShowInTaskbar = true;
				aResult = this.ShowDialog();
			}

			nint nHandle = this.Handle;

			// On Cancel the selection is cleared, so the caller receives null.
			if (aResult == DialogResult.OK)
			{
				m_aSelectedObject = m_aListBox.SelectedItem;
			}
			else
			{
				m_aSelectedObject = null;
			}
		}

		void _AcceptAble()
		{
			bool bEnabled = m_aListBox.SelectedIndex >= 0;
			m_aOKButton.Enabled = bEnabled;
		}
	}
}
