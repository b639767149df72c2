/*
 * Runs a multi-step dialog in which each integer state shows one panel, created on first use by
 * the subclass and cached by state number. Next asks the current panel to accept its input, closes
 * the dialog with OK if that panel is the final one, and otherwise asks the subclass for the
 * following state. Back returns to earlier states through a stack of visited states. Loading
 * resets everything and opens state 1, and closing releases the security media and disposes every
 * cached panel. Panels read shared context such as Admin, Contact and SecMedia from the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	internal abstract class FinWizardForm: Form
	{
		internal FinAdmin Admin;
		internal Galvira.FinTS.Banks.FinBanksInfo BankInfo;
		internal Galvira.FinTS.Banks.FinBanksServer ServerInfo;
		internal FinContact Contact;
		internal IFinSecurityMedia SecMedia;

		private FinWizardPanel  m_aCurrentPanel;
		private int m_nState;
		/// <summary>
		/// Holds the states visited before the current one. When it is empty, the Back button is
		/// disabled.
		/// </summary>
		private Stack m_vStateStack;
		/// <summary>
		/// Panels stay cached, so revisiting a state shows the same instance with its entered
		/// values; only _Clear disposes them.
		/// </summary>
		private Hashtable m_vWizardPanels;
		private Button m_aBackButton;
		private Button m_aNextButton;
		private Button m_aCancelButton;

		///////////////////////////////////////////////////////////////////////

		protected FinWizardForm(FinAdmin aAdmin, string sCaption)
		{
			Admin = aAdmin;
			m_vStateStack = new Stack();
			m_vWizardPanels = new Hashtable();
			_InitializeComponent(sCaption);
		}

		private void _InitializeComponent(string sCaption)
		{
			m_aBackButton = new System.Windows.Forms.Button();
			m_aNextButton = new System.Windows.Forms.Button();
			m_aCancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.CommandPanelColor;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = sCaption;
			this.ClientSize = new System.Drawing.Size(468, 368);
			this.MinimumSize = Size;
			this.MaximumSize = Size;
			this.StartPosition = FormStartPosition.CenterParent;
			this.CancelButton = m_aCancelButton;

			m_aBackButton.Font = FinUI.FormFont;
			m_aBackButton.ForeColor = FinUI.ControlForeColor;
			m_aBackButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_aBackButton.Text = "< Zurück";
			m_aBackButton.Bounds = new System.Drawing.Rectangle(176, 328, 80, 24);
			m_aBackButton.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
			m_aNextButton.Font = FinUI.FormFont;
			m_aNextButton.ForeColor = FinUI.ControlForeColor;
			m_aNextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_aNextButton.Text = "Weiter >";
			m_aNextButton.Bounds = new System.Drawing.Rectangle(264, 328, 80, 24);
			m_aNextButton.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.ForeColor = FinUI.ControlForeColor;
			m_aCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_aCancelButton.Text = "Abbrechen";
			m_aCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			m_aCancelButton.Bounds = new System.Drawing.Rectangle(368, 328, 80, 24);
			m_aCancelButton.Anchor = AnchorStyles.Bottom|AnchorStyles.Right;
	
			m_aBackButton.Parent = this;
			m_aNextButton.Parent = this;
			m_aCancelButton.Parent = this;

			this.ResumeLayout(false);

			m_aBackButton.Click += new System.EventHandler(this.BackButton_Click);
			m_aNextButton.Click += new System.EventHandler(this.NextButton_Click);
		}

		private void BackButton_Click(object sender, System.EventArgs e)
		{
			Back();
		}

		private void NextButton_Click(object sender, System.EventArgs e)
		{
			Next();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// Resetting m_nState to the invalid value 0 first ensures that the switch to state 1
			// is not skipped by the same-state check.
			_Clear();
			_SwitchToState(s_nFirstState);
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);

			if (SecMedia != null)
			{
				SecMedia.Release();
				SecMedia = null;
			}

			_Clear();
		}

		///////////////////////////////////////////////////////////////////////
		// State management

		internal int State
		{
			get { return m_nState; }
		}

		internal bool BackEnabled
		{
			get { return m_aBackButton.Enabled; }
			set { m_aBackButton.Enabled = value; }
		}

		internal bool NextEnabled
		{
			get { return m_aNextButton.Enabled; }
			set { m_aNextButton.Enabled = value; }
		}

		internal void SelectNextButton()
		{
			m_aNextButton.Select();
		}

		internal void ClearBackStack()
		{
			m_vStateStack.Clear();
		}

		internal void NavigateTo(int nNewState, bool fNeverComeBack)
		{
			// Remember the current state if we are allowed to go back later.
			if (fNeverComeBack)
			{
				m_vStateStack.Clear();
			}
			else
			{
				m_vStateStack.Push(m_nState);
			}

			// Switch to the new state.
			_SwitchToState(nNewState);
		}

		internal void Next()
		{
			// Make sure the panel accepts new Next input.
			if (!m_aCurrentPanel.OnPanelNext(this))
			{
				return;
			}

			// The last panel closes the whole wizard.
			if (m_aCurrentPanel.PanelFinish)
			{
				// Setting DialogResult on a modally shown form closes it.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}

			// Compute the following state.
			bool fNeverComeBack = false;	// If set, the way back is cleared.
			int nNewState = OnDetermineNextState(m_nState, ref fNeverComeBack);
			// Returning s_nInvalidState keeps the wizard on the current panel.
			if (nNewState != s_nInvalidState)
			{
				NavigateTo(nNewState, fNeverComeBack);
			}
		}

		internal void Back()
		{
			if (m_vStateStack.Count > 0)
			{
				// The current state is not pushed, so going back discards the forward path.
				int nNewState = (int) m_vStateStack.Pop();
				_SwitchToState(nNewState);
			}
		}

		private void _Clear()
		{
			m_aCurrentPanel = null;
			m_nState = s_nInvalidState;
			m_vStateStack.Clear();
			foreach (FinWizardPanel aPanel in m_vWizardPanels.Values)
			{
				aPanel.Dispose();
			}
			m_vWizardPanels.Clear();
		}

		private void _SwitchToState(int nNewState)
		{
			// Switching to the current state does nothing; the panel is neither deactivated nor
			// reactivated.
			if (nNewState == m_nState)
			{
				return;
			}

			// Hide the old panel.
			if (m_aCurrentPanel != null)
			{
				m_aCurrentPanel.OnPanelDeactivate(this);
				m_aCurrentPanel.Visible = false;
				m_aCurrentPanel = null;
			}
			
			// Change the state.
			m_aCurrentPanel = _GetWizardPanel(nNewState);
			m_nState = nNewState;

			// Update the buttons and show the new panel.
			m_aBackButton.Enabled = m_vStateStack.Count > 0;
			m_aNextButton.Enabled = true;
			m_aNextButton.Text = m_aCurrentPanel.PanelFinish ? "Fertig" : "Weiter >";
			m_aCurrentPanel.Visible = true;
			// Activation runs after Next is re-enabled, so the panel may disable it again or even
			// call Next itself.
			m_aCurrentPanel.OnPanelActivate(this);
		}

		private FinWizardPanel _GetWizardPanel(int nState)
		{
			// Lookup the panel.
			FinWizardPanel aPanel = (FinWizardPanel) m_vWizardPanels[nState];
			if (aPanel == null)
			{
				// Create and initialize a new panel.
				aPanel = OnCreateWizardPanel(nState);
				aPanel.SuspendLayout();
				aPanel.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				aPanel.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
				aPanel.ResumeLayout();
				aPanel.Parent = this;
				aPanel.PerformAutoScale();
				// OnPanelEnter runs once per panel lifetime, while OnPanelActivate runs on every
				// visit.
				aPanel.OnPanelEnter(this);

				// Remember this panel
				m_vWizardPanels.Add(nState, aPanel);
			}

			// Return the panel.
			return aPanel;
		}

		///////////////////////////////////////////////////////////////////////
		// Virtual methods

		protected const int s_nInvalidState = 0;
		protected const int s_nFirstState = 1;

		protected abstract FinWizardPanel OnCreateWizardPanel(int nState);
		protected abstract int OnDetermineNextState(int nState, ref bool fNeverComeBack);
	}
}
