using System;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS;
using Galvira.FinTS.Online;

namespace Priletra.cash.FinTS.Forms {

	/// <summary>
	/// 	Represents a Windows Forms dialog which lets the user select a
	/// TAN procedure from the list available for a given customer.
	/// </summary>
	/// <remarks>
	/// 	<para>
	/// 	A form must be created for the FinTS library to use when
	/// communicating with a financial institution. This form is used when
	/// the user connects to a PIN/TAN institution and the institution has
	/// not provided a TAN procedure for the user’s contact yet. The FinTS
	/// library will call this form back to ask the user to choose from a
	/// list of all the TAN procedures available for the user’s contact.
	/// </para>
	/// 	<para>
	/// 	Note that the list of available TAN procedures must be obtained by
	/// the form from the connection before the form can be displayed. See
	/// <see cref="FinConnection.GetTanProcedures">FinConnection.GetTanProcedures</see>.
	/// </para>
	/// </remarks>
	/// <seealso cref="FinConnection.GetTanProcedures">FinConnection.GetTanProcedures</seealso>
	public class FinTanProcForm : FormBase, IFinTanProcForm, IFinTanMediaForm {

		private Label m_aHeadingLabel;
		private Label m_aPromptLabel;
		private Label m_aContactNameLabel;
		private TextBox m_aContactNameTextBox;
		private Label m_aBankCodeLabel;
		private TextBox m_aBankCodeTextBox;
		private Label m_aUserLabel;
		private TextBox m_aUserTextBox;
		private ListBox m_aListBox;

		private Panel m_aPanel;
		private Button m_aOKButton;
		private Button m_aCancelButton;

		private IWin32Window m_aOwnerWindow;
		private FinContact m_aContact;
		private string m_sHeading;
		private string m_sPrompt;
		private object[] m_vObjects;
		private object m_aSelectedObject;




		/// <summary>
		/// 	Initializes a new instance of the FinTanProcForm class.
		/// </summary>
		/// <param name="aOwnerWindow">
		/// 	Specifies the parent window of this form. This is optional and
		/// may be set to null if no parent window is desired.
		/// </param>
		/// <seealso cref="FinTanProcForm"/>
		public FinTanProcForm(IWin32Window aOwnerWindow = null) : this("FinTS TAN-Verfahren", aOwnerWindow) {
		}



		/// <summary>
		/// 	Initializes a new instance of the FinTanProcForm class with a
		/// caption for the form’s title bar.
		/// </summary>
		/// <param name="sCaption">
		/// 	Specifies the title caption of the form. Commonly, this is the
		/// same text as that of the parent window.
		/// </param>
		/// <param name="aOwnerWindow">
		/// 	Specifies the parent window of this form. This is optional and
		/// may be set to null if no parent window is desired.
		/// </param>
		/// <seealso cref="FinTanProcForm"/>
		public FinTanProcForm(string sCaption, IWin32Window aOwnerWindow = null) {
			m_aOwnerWindow = aOwnerWindow;

			_InitializeComponent(sCaption);

			// Reading Handle forces the window handle now, which InvokeRequired and Invoke depend
			// on when called from other threads later.
			var aDummy = Handle; // pre-create window handle, must be done in primary UI thread
			}



		/// <summary>
		/// 	Gets the selected TAN procedure from the dialog which prompts
		/// the user to select a TAN procedure.
		/// </summary>
		/// <param name="aContact">
		/// 	The contact whose TAN procedure is to be selected.
		/// </param>
		/// <param name="vTanProcs">
		/// 	The array of TAN procedures from which the user may choose.
		/// </param>
		/// <returns>
		/// 	The TAN procedure chosen by the user.
		/// </returns>
		public FinTanProcInfo GetTanProc(FinContact aContact, FinTanProcInfo[] vTanProcs) {
			// A null contact is rejected before the list checks, so even an empty or single-entry
			// list throws when the contact is missing.
			if (aContact is null) throw new ArgumentNullException();

			// Null or empty list yields null without showing the dialog; the caller must handle
			// having no procedure.
			if (vTanProcs == null || vTanProcs.Length == 0) {
				return null;
				}

			// A single entry is returned as is, so the user is never asked to confirm the only
			// choice.
			if (vTanProcs.Length == 1) {
				return vTanProcs[0];
				}

			m_aContact = aContact;
			m_sHeading = "TAN Verfahren wählen";
			m_sPrompt = "Bitte wählen Sie aus der Liste das gewünschte TAN-Verfahren für den angezeigten Bankzugang aus.";
			m_vObjects = vTanProcs;
			m_aSelectedObject = null;
			// Preselects the procedure whose security function matches the contact's current one;
			// if none matches, nothing is preselected and OK starts disabled.
			foreach (FinTanProcInfo aInfo in vTanProcs) {
				if (aInfo.SecurityFunction == aContact.SecurityFunction) {
					m_aSelectedObject = aInfo;
					break;
					}
				}

			// The form's handle was created on the UI thread in the constructor, so Invoke can
			// marshal the modal dialog there from a background thread.
			if (InvokeRequired) { // may be invoked from a non-UI thread
				Invoke(new MethodInvoker(Delegate_GetSelection));
				}
			else {
				Delegate_GetSelection();
				}

			// The shared fields are cleared so the next call starts fresh; m_aSelectedObject is
			// kept because it holds the result returned below.
			m_aContact = null;
			m_sHeading = null;
			m_sPrompt = null;
			m_vObjects = null;

			return (FinTanProcInfo)m_aSelectedObject;
			}



		/// <summary>
		/// 	Gets the selected TAN media from the dialog which prompts
		/// the user to select a TAN medium.
		/// </summary>
		/// <param name="aContact">
		/// 	The contact whose TAN medium is to be selected.
		/// </param>
		/// <param name="vTanMedias">
		/// 	The array of TAN media from which the user may choose.
		/// </param>
		/// <returns>
		/// 	The TAN medium chosen by the user.
		/// </returns>
		public FinTanMedia GetTanMedia(FinContact aContact, FinTanMedia[] vTanMedias) {
			if (aContact is null) throw new ArgumentNullException();

			if (vTanMedias == null || vTanMedias.Length == 0) {
				return null;
				}

			if (vTanMedias.Length == 1) {
				return vTanMedias[0];
				}

			m_aContact = aContact;
			m_sHeading = "TAN Medium wählen";
			m_sPrompt = "Bitte wählen Sie aus der Liste das gewünschte TAN-Medium für den angezeigten Bankzugang aus.";
			m_vObjects = vTanMedias;
			// Unlike the procedure list, no medium is preselected, so the user must pick one
			// before OK is enabled.
			m_aSelectedObject = null;

			if (InvokeRequired) { // may be invoked from a non-UI thread
				Invoke(new MethodInvoker(Delegate_GetSelection));
				}
			else {
				Delegate_GetSelection();
				}

			m_aContact = null;
			m_sHeading = null;
			m_sPrompt = null;
			m_vObjects = null;

			return (FinTanMedia)m_aSelectedObject;
			}



		private void _InitializeComponent(string sCaption) {
			// Members.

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
			SuspendLayout();

			// Form.

			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScaleDimensions = new SizeF(96F, 96F);
#pragma warning disable IL2026 // Suppress warning that FormFont's property getter requires unreferenced code
			Font = FinUI.FormFont;
#pragma warning restore IL2026 // Suppress warning that FormFont's property getter requires unreferenced code
			ForeColor = FinUI.FormTextColor;
			BackColor = FinUI.FormFillColor;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			Text = sCaption;
			SizeGripStyle = SizeGripStyle.Hide;
			ClientSize = new Size(468, 388);
			MinimumSize = Size;
			MaximumSize = Size;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = m_aOKButton;
			CancelButton = m_aCancelButton;

			// m_aHeadingLabel.

#pragma warning disable IL2026 // Suppress warning that HeadingTextFont's property getter requires unreferenced code
			m_aHeadingLabel.Font = FinUI.HeadingTextFont;
#pragma warning restore IL2026 // Suppress warning that HeadingTextFont's property getter requires unreferenced code
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			m_aHeadingLabel.Bounds = new Rectangle(16, 16, 436, 24);
			m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// m_aPromptLabel.

			m_aPromptLabel.Font = FinUI.FormFont;
			m_aPromptLabel.ForeColor = FinUI.BodyTextColor;
			m_aPromptLabel.Bounds = new Rectangle(16, 48, 436, 56);
			m_aPromptLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// m_aContactNameLabel.

			m_aContactNameLabel.Font = FinUI.FormFont;
			m_aContactNameLabel.ForeColor = FinUI.LabelColor;
			m_aContactNameLabel.Text = "Bankzugang:";
			m_aContactNameLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aContactNameLabel.Bounds = new Rectangle(16, 120, 128, 21);

			// m_aContactNameTextBox.
			
			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.ReadOnly = true;
			m_aContactNameTextBox.Bounds = new Rectangle(160, 120, 292, 21);
			m_aContactNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// m_aBankCodeLabel.

			m_aBankCodeLabel.Font = FinUI.FormFont;
			m_aBankCodeLabel.ForeColor = FinUI.LabelColor;
			m_aBankCodeLabel.Text = "Bankleitzahl:";
			m_aBankCodeLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aBankCodeLabel.Bounds = new Rectangle(16, 152, 128, 21);

			// m_aBankCodeTextBox.
			
			m_aBankCodeTextBox.Font = FinUI.FormFont;
			m_aBankCodeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aBankCodeTextBox.ReadOnly = true;
			m_aBankCodeTextBox.Bounds = new Rectangle(160, 152, 292, 21);
			m_aBankCodeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// m_aUserLabel.

			m_aUserLabel.Font = FinUI.FormFont;
			m_aUserLabel.ForeColor = FinUI.LabelColor;
			m_aUserLabel.Text = "Benutzerkennung:";
			m_aUserLabel.TextAlign = ContentAlignment.MiddleRight;
			m_aUserLabel.Bounds = new Rectangle(16, 184, 128, 21);

			// m_aUserTextBox.
			
			m_aUserTextBox.Font = FinUI.FormFont;
			m_aUserTextBox.ForeColor = FinUI.ControlForeColor;
			m_aUserTextBox.ReadOnly = true;
			m_aUserTextBox.Bounds = new Rectangle(160, 184, 292, 21);
			m_aUserTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			// m_aListBox.
			
			m_aListBox.Font = FinUI.FormFont;
			m_aListBox.ForeColor = FinUI.ControlForeColor;
			m_aListBox.Bounds = new Rectangle(160, 224, 292, 92);
			m_aListBox.Sorted = true;

			// m_aPanel.

			m_aPanel.BackColor = FinUI.CommandPanelColor;
			m_aPanel.Bounds = new Rectangle(0, 332, 468, 56);
			m_aPanel.Dock = DockStyle.Bottom;

			// m_aOKButton.

			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.FlatStyle = FlatStyle.System; // Required for proper layout when font size is large!
			m_aOKButton.DialogResult = DialogResult.OK;
			m_aOKButton.Text = "OK";
			m_aOKButton.Bounds = new Rectangle(260, 16, 88, 24);
			m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// m_aCancelButton.

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.FlatStyle = FlatStyle.System; // Required for proper layout when font size is large!
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.Bounds = new Rectangle(364, 16, 88, 24);
			m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// Members.

			m_aHeadingLabel.Parent = this;
			m_aPromptLabel.Parent = this;
			m_aContactNameLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;
			m_aBankCodeLabel.Parent = this;
			m_aBankCodeTextBox.Parent = this;
			m_aUserLabel.Parent = this;
			m_aUserTextBox.Parent = this;
			m_aListBox.Parent = this;

			// Members.

			m_aPanel.Parent = this;
			m_aOKButton.Parent = m_aPanel;
			m_aCancelButton.Parent = m_aPanel;

			// Layout.

			m_aPanel.ResumeLayout(false);
			ResumeLayout(false);

			// Event wiring.

			m_aListBox.SelectedIndexChanged += new EventHandler(ListBox_SelectedIndexChanged);
			}



		private void ListBox_SelectedIndexChanged(object sender, EventArgs e) {
			_AcceptAble();
			}



		/// <summary>
		/// Runs on the UI thread and reads the fields the caller filled beforehand; m_aContact must
		/// not be null here.
		/// </summary>
		private void Delegate_GetSelection() {
			m_aHeadingLabel.Text = m_sHeading;
			m_aPromptLabel.Text = m_sPrompt;
			m_aContactNameTextBox.Text = m_aContact.ContactName;
			m_aBankCodeTextBox.Text = m_aContact.BankCode;
			m_aUserTextBox.Text = m_aContact.UserID;

			m_aListBox.Items.Clear();
			m_aListBox.Items.AddRange(m_vObjects);
			// Setting SelectedItem to null or to an item not in the list leaves no selection.
			m_aListBox.SelectedItem = m_aSelectedObject;
			_AcceptAble();
			ActiveControl = m_aListBox;

			DialogResult aResult;
			// With no owner the dialog shows in the taskbar so it can still be found behind other
			// windows.
			if (m_aOwnerWindow != null) {
				ShowInTaskbar = false;
				aResult = ShowDialog(m_aOwnerWindow);
				}
			else {
				ShowInTaskbar = true;
				aResult = base.ShowDialog();
				}
			IntPtr aDummy = Handle; // pre-create window handle, must be done in primary UI thread

			// On cancel m_aSelectedObject is cleared, so the caller receives null.
			if (aResult != DialogResult.OK) {
				m_aSelectedObject = null;
				return;
				}

			m_aSelectedObject = m_aListBox.SelectedItem;
			}



		/// <summary>
		/// OK stays disabled until an entry is selected, so an accepted dialog always has a
		/// selection.
		/// </summary>
		private void _AcceptAble() {
			m_aOKButton.Enabled = m_aListBox.SelectedIndex >= 0;
			}

		}
	}
