namespace Priletra.cash.FinTS.Forms
{

	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using Priletra.cash.FinTS;
	using Galvira.FinTS;
	using Galvira.FinTS.Banks;

	/// <summary>
	/// Panel für die Abschlußseite des Eingaberassistenten für ein neues Bankzugang
	/// </summary>
	public class FinWizardFinish: FinWizardPanel
	{
		/// <summary>
		/// Characters rejected in the access name. They are checked only when Next is pressed, not
		/// while typing, so pasted text is caught too.
		/// </summary>
		private static readonly char[] g_vchInvalidChars =	{ '"', '<', '>', '|', '\\', '/', ';', ':', '*', '?' };

		private Label m_aContactNameLabel;
		private Label m_aContactNameSubLabel;
		private TextBox m_aContactNameTextBox;

		private Label m_aGoodByeLabel;

		/// <summary>
		/// Create new instance of FinWizardFinish.
		/// </summary>
		public FinWizardFinish():
			base("Bankzugang speichern", "Der Bankzugang und das Sicherheitsmedium sind vollständig eingerichtet. Der Bankzugang kann jetzt gespeichert werden.")
		{
			// init new object
			m_aContactNameLabel = new Label();
			m_aContactNameSubLabel = new Label();
			m_aContactNameTextBox = new TextBox();
			m_aGoodByeLabel = new Label();

			// init first line
			m_aContactNameLabel.Font = FinUI.SubHeadingTextFont;
			m_aContactNameLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aContactNameLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aContactNameLabel.Text = "Bezeichnung des Bankzugangs";

			m_aContactNameSubLabel.Font = FinUI.FormFont;
			m_aContactNameSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aContactNameSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
			m_aContactNameSubLabel.Text = "Geben Sie eine beliebige Bezeichnung an, unter der der Bankzugang gespeichert werden soll.";

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			// Matches the 256-character check in OnPanelNext. The text box caps typed input, and
			// the later check also covers text set by code.
			m_aContactNameTextBox.MaxLength = 256;
			m_aContactNameTextBox.Bounds = new Rectangle(48, 136, 404, 20);
			m_aContactNameTextBox.TextChanged += new EventHandler(ContactNameTextBox_TextChanged);
			m_aContactNameTextBox.KeyPress += new KeyPressEventHandler(ContactNameTextBox_KeyPress);
			m_aContactNameTextBox.LostFocus += new EventHandler(ContactNameTextBox_LostFocus);

			// init last lines
			m_aGoodByeLabel.Font = FinUI.FormBoldFont;
			m_aGoodByeLabel.ForeColor = FinUI.BodyTextColor;
			m_aGoodByeLabel.Bounds = new Rectangle(48, 264, 404, 32);
			m_aGoodByeLabel.Text = "Klicken Sie auf Fertig um den Bankzugang zu speichern und diesen Assistenten zu beenden.";

			// assign parent
			m_aContactNameLabel.Parent = this;
			m_aContactNameSubLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;

			m_aGoodByeLabel.Parent = this;

			// init own state
			PanelFinish = true;
		}

		/// <summary>
		/// Called, when panel becomes active.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		internal override void OnPanelEnter(FinWizardForm aWiz)
		{
			// The default name comes from the first non-null of: the contact's BankName entry, the
			// bank info's name, the file name of a file-based security medium, and finally a fixed
			// text.
			string sDefContactName = aWiz.Contact["BankName"];
			if (sDefContactName == null && aWiz.BankInfo != null)
			{
				sDefContactName = aWiz.BankInfo.BankName;
			}
			if (sDefContactName == null && aWiz.Contact.SecurityMediaType == FinSecurityMediaType.File)
			{
				sDefContactName = System.IO.Path.GetFileName(aWiz.Contact.SecurityMediaID);
			}
			if (sDefContactName == null)
			{
				sDefContactName = "Neuer Bankzugang";
			}

			// The chosen default is passed through SuggestNewContactName before it is shown.
			m_aContactNameTextBox.Text = aWiz.Admin.SuggestNewContactName(sDefContactName);
		}

		/// <summary>
		/// Called, when panel becomes active.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// Selecting all lets the user overwrite the suggested name by typing at once.
			m_aContactNameTextBox.SelectAll();
			m_aContactNameTextBox.Select();
			// _SwitchToState enables Next before it activates the panel. Running this afterwards
			// replaces that with the state of the text box.
			_UpdateNextButton();
		}

		/// <summary>
		/// Called, when Next button is about to be pressed.
		/// Return false to block navigation.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		/// <returns>navigate to next page?</returns>
		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			// check user info name
			string sContactName = m_aContactNameTextBox.Text.Trim();
			// Trimming first makes a name of only spaces count as empty.
			if (sContactName == "")
			{
				MessageBox.Show("Bitte geben Sie eine Bezeichnung für diesen Bankzugang ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.Select();
				return false;
			}
			if (sContactName.Length > 256)
			{
				MessageBox.Show("Bitte wählen Sie eine Bezeichnung mit maximal 256 Zeichen Länge.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.Select();
				return false;
			}
			if (sContactName.IndexOfAny(g_vchInvalidChars) >= 0)
			{
				MessageBox.Show("Die eingegebene Bezeichnung enthält nicht erlaubte Sonderzeichen. Bitte geben Sie eine Bezeichnung möglichst ohne Sonderzeichen ein.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}
			// Duplicates are checked against existing accesses. The contact gets its name only
			// after every check has passed.
			if (aWiz.Admin.FindContactName(sContactName) != null)
			{
				MessageBox.Show("Ein Bankzugang mit der eingegebenen Bezeichnung existiert bereits. Bitte wählen Sie eine andere Bezeichnung für diesen Bankzugang.", aWiz.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				m_aContactNameTextBox.SelectAll();
				m_aContactNameTextBox.Select();
				return false;
			}

			// set new name
			aWiz.Contact.ContactName = sContactName;

			return true;
		}

		private void ContactNameTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateNextButton();
		}

		private void ContactNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter?
			if (e.KeyChar != '\r')
			{
				return;
			}

			// and continue wizard
			WizardForm.Next();
			// Marking the key handled keeps Enter from being processed further by the text box.
			e.Handled = true;
		}

		private void ContactNameTextBox_LostFocus(object sender, EventArgs e)
		{
			// Trimming on focus loss makes the shown text match what OnPanelNext will store.
			m_aContactNameTextBox.Text = m_aContactNameTextBox.Text.Trim();
		}

		private void _UpdateNextButton()
		{
			// This tests only for non-empty text. A name of only spaces enables Next, but
			// OnPanelNext still rejects it.
			WizardForm.NextEnabled = m_aContactNameTextBox.TextLength > 0;
		}
	}

	/// <summary>
	/// Panel für die Abschlußseite des Eingaberassistenten für ein neues Bankzugang
	/// </summary>
	internal class FinWizardFinishProfileChange: FinWizardPanel
	{
		private Label m_aContactNameLabel;
		private TextBox m_aContactNameTextBox;

		private Label m_aGoodByeLabel;

		/// <summary>
		/// Create new instance of FinWizardFinish.
		/// </summary>
		public FinWizardFinishProfileChange():
			base("Neues Sicherheitsprofil ist aktiv", "Der Wechsel des Sicherheitsprofils ist abgeschlossen. Ihre alten Kundenschlüssel wurden gesperrt und werden nicht mehr benötigt.")
		{
			// init new object
			m_aContactNameLabel = new Label();
			m_aContactNameTextBox = new TextBox();
			m_aGoodByeLabel = new Label();

			// init first line
			m_aContactNameLabel.Font = FinUI.SubHeadingTextFont;
			m_aContactNameLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aContactNameLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aContactNameLabel.Text = "Name des Bankzugangs";

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.ReadOnly = true;
			m_aContactNameTextBox.Bounds = new Rectangle(48, 112, 404, 20);

			// init last lines
			m_aGoodByeLabel.Font = FinUI.FormBoldFont;
			m_aGoodByeLabel.ForeColor = FinUI.BodyTextColor;
			m_aGoodByeLabel.Bounds = new Rectangle(48, 164, 404, 32);
			m_aGoodByeLabel.Text = "Klicken Sie auf Fertig um diesen Wizard zu beenden.";

			// assign parent
			m_aContactNameLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;

			m_aGoodByeLabel.Parent = this;

			// init own state
			PanelFinish = true;
		}

		/// <summary>
		/// Called, when panel becomes active.
		/// </summary>
		/// <param name="aWiz">current wizard form</param>
		internal override void OnPanelEnter(FinWizardForm aWiz)
		{
			m_aContactNameTextBox.Text = aWiz.Contact.ContactName;
		}
	}

	/// <summary>
	/// Gemeinsame Oberklasse für Eingabeassistenten
	/// </summary>
	internal abstract class FinWizardForm: FormBase
	{
		// --- members --- //
		/// <summary>
		/// Zentrales Admin-Objekt
		/// </summary>
		internal FinAdmin Admin;
		/// <summary>
		/// Generische Bankinfo über Bank des Bankzugang
		/// </summary>
		internal FinBanksInfo BankInfo;
		/// <summary>
		/// Server-Info über Verbindung zur Bank
		/// </summary>
		internal FinBanksServer ServerInfo;
		/// <summary>
		/// Bankzugang, der bei Änderungsassistenten verändert wird
		/// </summary>
		internal FinContact Contact;
		/// <summary>
		/// zugreifendes Sicherheitsmedium
		/// </summary>
		internal IFinSecurityMedia SecMedia;


		/// <summary>
		/// aktuelle Seite
		/// </summary>
		private FinWizardPanel m_aCurrentPanel;
		/// <summary>
		/// aktueller Zustand
		/// </summary>
		private int m_nState;
		/// <summary>
		/// Stack mit Zustandsliste
		/// </summary>
		private Stack m_vStateStack;
		/// <summary>
		/// Collection mit FinWizardPages
		/// </summary>
		private Hashtable m_vWizardPanels;


		/// <summary>
		/// Creates the wizard panel for the given state.
		/// </summary>
		/// <param name="nState"></param>
		/// <returns></returns>
		protected abstract FinWizardPanel OnCreateWizardPanel(int nState);
		/// <summary>
		/// Determines the next state in current state.
		/// </summary>
		/// <param name="nState">current state</param>
		/// <param name="fNeverComeBack">will not come back to current state?</param>
		/// <returns>next state</returns>
		protected abstract int OnDetermineNextState(int nState, ref bool fNeverComeBack);

		/// <summary>
		/// Creates a new instance of FinWizardForm.
		/// </summary>
		protected FinWizardForm(FinAdmin aAdmin, string sCaption)
		{
			Admin = aAdmin;

			m_vStateStack = new Stack();
			m_vWizardPanels = new Hashtable();

			_InitializeComponent(sCaption);
		}

		private Button m_aBackButton;
		private Button m_aNextButton;
		private Button m_aCancelButton;

		/// <summary>
		/// Initialize components of WizardForm.
		/// </summary>
		/// <param name="sCaption">Window title</param>
		private void _InitializeComponent(string sCaption)
		{
			m_aBackButton = new Button();
			m_aNextButton = new Button();
			m_aCancelButton = new Button();

			SuspendLayout();

			// init base form
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScaleDimensions = new SizeF(96, 96);
			Font = FinUI.FormFont;
			ForeColor = FinUI.FormTextColor;
			BackColor = FinUI.CommandPanelColor;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			Text = sCaption;
			ClientSize = new Size(468, 368);
			MinimumSize = Size;
			MaximumSize = Size;
			StartPosition = FormStartPosition.CenterParent;
			CancelButton = m_aCancelButton;

			// init command buttons
			m_aBackButton.Font = FinUI.FormFont;
			m_aBackButton.ForeColor = FinUI.ControlForeColor;
			m_aBackButton.FlatStyle = FlatStyle.System;
			m_aBackButton.Text = "< Zurück";
			m_aBackButton.Bounds = new Rectangle(176, 328, 80, 24);
			m_aBackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			m_aNextButton.Font = FinUI.FormFont;
			m_aNextButton.ForeColor = FinUI.ControlForeColor;
			m_aNextButton.FlatStyle = FlatStyle.System;
			m_aNextButton.Text = "Weiter >";
			m_aNextButton.Bounds = new Rectangle(264, 328, 80, 24);
			m_aNextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.ForeColor = FinUI.ControlForeColor;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Bounds = new Rectangle(368, 328, 80, 24);
			m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// assign parent
			m_aBackButton.Parent = this;
			m_aNextButton.Parent = this;
			m_aCancelButton.Parent = this;

			ResumeLayout(false);

			m_aBackButton.Click += new System.EventHandler(BackButton_Click);
			m_aNextButton.Click += new System.EventHandler(NextButton_Click);
		}

		private void BackButton_Click(object sender, System.EventArgs e)
		{
			Back();
		}

		private void NextButton_Click(object sender, System.EventArgs e)
		{
			Next();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_Clear();
			// States start at 1. _Clear sets the state to 0 first, because _SwitchToState ignores
			// a switch to the current state.
			_SwitchToState(1);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			// The security medium is released whenever the form closes, whatever the dialog
			// result.
			if (SecMedia != null)
			{
				SecMedia.Release();
				SecMedia = null;
			}

			// Dropping the cached panels means the next load builds fresh panels and calls
			// OnPanelEnter again.
			_Clear();
		}

		/// <summary>
		/// Retrieve current state.
		/// </summary>
		internal int State
		{
			get { return m_nState; }
		}

		#region Button-Management-Methoden

		/// <summary>
		/// Enabled Zustand des Back-Buttons
		/// </summary>
		internal bool BackEnabled
		{
			get { return m_aBackButton.Enabled; }
			set { m_aBackButton.Enabled = value; }
		}

		/// <summary>
		/// Enabled Zustand des Next-Buttons
		/// </summary>
		internal bool NextEnabled
		{
			get { return m_aNextButton.Enabled; }
			set { m_aNextButton.Enabled = value; }
		}

		/// <summary>
		/// Select Next button.
		/// </summary>
		internal void SelectNextButton()
		{
			m_aNextButton.Select();
		}

		#endregion

		/// <summary>
		/// Remove all elements from back navigation stack.
		/// </summary>
		internal void ClearBackStack()
		{
			m_vStateStack.Clear();
		}

		/// <summary>
		/// Select next panel.
		/// </summary>
		/// <param name="nNewState">new state</param>
		/// <param name="fNeverComeBack">navigate relative to that state in future?</param>
		internal void NavigateTo(int nNewState, bool fNeverComeBack)
		{
			// store current state
			if (fNeverComeBack)
			{
				// clear stack before
				m_vStateStack.Clear();
			}
			else
			{
				// or push current state
				m_vStateStack.Push(m_nState);
			}

			// and switch to new state
			_SwitchToState(nNewState);
		}

		/// <summary>
		/// Switch to next state.
		/// </summary>
		internal void Next()
		{
			// notify current panel
			if (!m_aCurrentPanel.OnPanelNext(this))
			{
				// do not continue
				return;
			}

			// on finish
			if (m_aCurrentPanel.PanelFinish)
			{
				// close form
				DialogResult = DialogResult.OK;
				// On a finish panel, setting DialogResult closes the modal form. No next state is
				// asked for.
				return;
			}

			// ask for next state
			bool fNeverComeBack = false;
			// The subclass may set fNeverComeBack. If it stays false, the current state is pushed
			// so that Back can return to it.
			int nState = OnDetermineNextState(m_nState, ref fNeverComeBack);
			// abort?
			if (nState == 0)
			{
				// A next state of 0 leaves the wizard on the current page.
				return;
			}

			// go to new state
			NavigateTo(nState, fNeverComeBack);
		}

		/// <summary>
		/// Switch to previous state.
		/// </summary>
		internal void Back()
		{
			// ignore on global page
			if (m_vStateStack.Count <= 0)
			{
				// With an empty stack there is nothing to return to. The Back button is disabled
				// in that case as well.
				return;
			}

			// switch back to previous state
			_SwitchToState((int)m_vStateStack.Pop());
		}

		/// <summary>
		/// Clear all panels.
		/// </summary>
		private void _Clear()
		{
			// clear all
			m_aCurrentPanel = null;
			m_nState = 0;
			m_vStateStack.Clear();
			foreach (FinWizardPanel aPanel in m_vWizardPanels.Values)
			{
				aPanel.Dispose();
			}
			m_vWizardPanels.Clear();
		}

		/// <summary>
		/// Switch to given state.
		/// </summary>
		/// <param name="nNewState">new state</param>
		private void _SwitchToState(int nNewState)
		{
			// if current state?
			if (nNewState == m_nState)
			{
				// Switching to the current state does nothing, so the panel is not deactivated and
				// reactivated.
				return;
			}

			// notify current panel
			if (m_aCurrentPanel != null)
			{
				// The old panel is told of deactivation before it is hidden.
				m_aCurrentPanel.OnPanelDeactivate(this);
				m_aCurrentPanel.Visible = false;
				m_aCurrentPanel = null;
			}
			// now switch to do state
			m_aCurrentPanel = _GetWizardPanel(nNewState);
			m_nState = nNewState;

			// update controls
			m_aBackButton.Enabled = m_vStateStack.Count > 0;
			// Next is always re-enabled here. Panels that need it disabled do so in
			// OnPanelActivate, which runs last.
			m_aNextButton.Enabled = true;
			// A finish panel shows "Fertig", and Next then closes the form instead of navigating.
			m_aNextButton.Text = m_aCurrentPanel.PanelFinish ? "Fertig" : "Weiter >";

			// and after update, make panel visible
			m_aCurrentPanel.Visible = true;

			// last message to panel
			m_aCurrentPanel.OnPanelActivate(this);
		}

		/// <summary>
		/// Ensures panel for the given state exist.
		/// </summary>
		/// <param name="nState">state to activate</param>
		private FinWizardPanel _GetWizardPanel(int nState)
		{
			// search if available
			FinWizardPanel aPanel = (FinWizardPanel)m_vWizardPanels[nState];
			// Panels are cached per state. OnPanelEnter runs only when a panel is created, so
			// going Back keeps the user's edits and does not reapply defaults.
			if (aPanel == null)
			{
				// create panel
				aPanel = OnCreateWizardPanel(nState);

				aPanel.SuspendLayout();

				// DPI scaling is set while layout is suspended. PerformAutoScale runs after
				// parenting so the panel scales inside the form.
				aPanel.AutoScaleMode = AutoScaleMode.Dpi;
				aPanel.AutoScaleDimensions = new SizeF(96, 96);

				aPanel.ResumeLayout(true);

				// assign parent
				aPanel.Parent = this;

				aPanel.PerformAutoScale();

				// notify panel
				aPanel.OnPanelEnter(this);

				// and store in collection
				m_vWizardPanels.Add(nState, aPanel);
			}

			return aPanel;
		}
	}
}
