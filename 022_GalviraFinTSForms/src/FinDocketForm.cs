/*
 * Shows the progress of a banking dialog as a list of icon-tagged lines, driven by a small state
 * machine. Callers go InitDocket, ShowDocket, any number of Append calls, then Finish, and each
 * entry point throws when called out of order or after the form closed. _SwitchToState is the one
 * place that changes m_nState and sets the buttons to match. Append may be called from a worker
 * thread and passes its arguments to the UI thread through three fields.
 */
namespace Galvira.FinTS.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;
	using Galvira.Swift;

	/// <summary>
	/// <b>DO NOT INSTANTIATE THIS CLASS!</b><br/>
	/// <br/>
	/// The <b>FinDocketForm</b> is a dialog window that acts as the default
	/// realization of the <see cref="Galvira.FinTS.Online.IFinDocket"/>
	/// interface. The form is successively filled with text lines as you
	/// execute an HBCI dialog.<br/>
	/// <br/>
	/// See <see cref="FinScript.StartScript"/> on how the
	/// <b>FinDocketForm</b> is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinDocketForm : Form, IFinDocket
	{
		public FinDocketForm()
			: this("FinTS Online-Banking")
		{
		}

		/// <summary>
		/// Builds the controls, then forces handle creation so that Invoke from a worker thread
		/// works even before ShowDocket.
		/// </summary>
		public FinDocketForm(string sCaption)
		{
			this._InitializeComponent(sCaption);

			// Touch the lazy window handle
			IntPtr handle = this.Handle;
		}

		/// <summary>
		/// The image keys added here are the ones _Append chooses from. All buttons keep
		/// DialogResult None, so a click only runs its handler and never closes the form by itself.
		/// </summary>
		private void _InitializeComponent(string sCaption)
		{
			ImageList aImageList = new ImageList();
			aImageList.ColorDepth = ColorDepth.Depth32Bit;
			aImageList.ImageSize = SystemInformation.SmallIconSize;
			aImageList.Images.Add("Success",  FinUI.LoadSmallIconResource("Success.ico"));
			aImageList.Images.Add("Info"   ,  FinUI.LoadSmallIconResource("Info.ico"   ));
			aImageList.Images.Add("Warning",  FinUI.LoadSmallIconResource("Warning.ico"));
			aImageList.Images.Add("Critical", FinUI.LoadSmallIconResource("Critical.ico"));
			aImageList.Images.Add("Bullet",   FinUI.LoadSmallIconResource("Bullet.ico"  ));

			m_aDocketListView = new ListView();
			m_aPanel          = new Panel();
			m_aTraceButton    = new Button();
			m_aFinishButton   = new Button();
			m_aCancelButton   = new Button();

			m_aPanel.SuspendLayout();
			this.SuspendLayout();
			this.AutoScaleMode       = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96.0F, 96.0F);

			this.Font            = FinUI.FormFont;
			this.ForeColor       = FinUI.FormTextColor;
			this.BackColor       = FinUI.FormFillColor;
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.ControlBox      = false;
			this.Icon            = new Icon(this.GetType(), "FinDocketForm.ico");
			this.Text            = sCaption;
			this.SizeGripStyle   = SizeGripStyle.Auto;
			this.ClientSize      = new Size(560, 320);
			this.MinimumSize     = new Size(240, 100);
			this.AcceptButton    = m_aFinishButton;
			this.CancelButton    = m_aCancelButton;
			this.StartPosition   = FormStartPosition.CenterParent;

			m_aFinishButton.DialogResult = DialogResult.None;
			m_aCancelButton.DialogResult = DialogResult.None;

			m_aDocketListView.Font           = FinUI.FormFont;
			m_aDocketListView.HeaderStyle    = ColumnHeaderStyle.None;
			m_aDocketListView.View           = View.Details;
			m_aDocketListView.SmallImageList = aImageList;
			m_aDocketListView.Bounds         = new Rectangle(16, 16, 528, 232);
			m_aDocketListView.Anchor         = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			m_aDocketListView.Columns.Add("", 528, HorizontalAlignment.Left);

			m_aPanel.BackColor       = FinUI.CommandPanelColor;
			m_aPanel.Bounds          = new Rectangle(0, 264, 560, 56);
			m_aPanel.Anchor          = AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;

			m_aTraceButton.Font      = FinUI.FormFont;
			m_aTraceButton.FlatStyle = FlatStyle.System;
			m_aTraceButton.Text      = "Protokoll";
			m_aTraceButton.Bounds    = new Rectangle(16, 16, 88, 24);
			m_aTraceButton.Anchor    = AnchorStyles.Bottom|AnchorStyles.Left;
			m_aTraceButton.Visible   = false;

			m_aFinishButton.Font     = FinUI.FormFont;
			m_aFinishButton.FlatStyle = FlatStyle.System;
			m_aFinishButton.Text     = "Schließen";
			m_aFinishButton.Bounds   = new Rectangle(352, 16, 88, 24);
			m_aFinishButton.Anchor   = AnchorStyles.Bottom|AnchorStyles.Right;

			m_aCancelButton.Font      = FinUI.FormFont;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.Text      = "Abbrechen";
			m_aCancelButton.Bounds    = new Rectangle(456, 16, 88, 24);
			m_aCancelButton.Anchor    = AnchorStyles.Bottom|AnchorStyles.Right;


			m_aDocketListView.Parent = this;
			m_aPanel.Parent          = this;
			m_aTraceButton.Parent    = m_aPanel;
			m_aFinishButton.Parent   = m_aPanel;
			m_aCancelButton.Parent   = m_aPanel;

			this.ResumeLayout(false);
			m_aPanel.ResumeLayout();

			m_aTraceButton.Click  += new EventHandler(TraceButton_Click);
			m_aFinishButton.Click += new EventHandler(FinishButton_Click);
			m_aCancelButton.Click += new EventHandler(CancelButton_Click);
		}


		public FinDocketState State
		{
			get { return m_nState; }
		}

		public void InitDocket(string sHeading)
		{
			// Closed is tested first so that use after closing reports ObjectDisposedException
			// rather than InvalidOperationException.
			if (m_nState == FinDocketState.Closed)
				throw new ObjectDisposedException("FinDocketForm");
			if (m_nState != FinDocketState.Null)
				throw new InvalidOperationException();
			
			this.Text = sHeading;
			this._SwitchToState(FinDocketState.Ready);
		}

		public void ShowDocket(IWin32Window aParentWindow)
		{
			if (m_nState == FinDocketState.Closed)
				throw new ObjectDisposedException("FinDocketForm");
			if (m_nState != FinDocketState.Ready)
				throw new InvalidOperationException();
			
			this._SwitchToState(FinDocketState.Running);
			
			if (aParentWindow != null)
				this.Show(aParentWindow);
			else
				this.Show();

			// Touch the lazy window handle
			IntPtr handle = this.Handle;
		}
		
		public void Finish(string sTrace = null)
		{
			if (m_nState == FinDocketState.Closed)
				throw new ObjectDisposedException("FinDocketForm");
			if ((m_nState & (FinDocketState.Running|FinDocketState.Cancelled)) == 0)
				throw new InvalidOperationException();

			// The trace is stored before the state switch so that the Finished case shows the
			// Protokoll button only when a trace was given.
			m_sTrace = sTrace;
			this._Append(null, 0, "Klicken Sie jetzt auf [Schließen]");
			this._SwitchToState(FinDocketState.Finished);
		}

		public void Append(string sSegmentType, int nStatusCode, string sMessageText)
		{
			if (m_nState == FinDocketState.Closed)
				throw new ObjectDisposedException("FinDocketForm");
			if ((m_nState & FinDocketState.Visible) == 0)
				throw new InvalidOperationException();
			
			// The state checks above run on the calling thread; Invoke blocks until
			// Delegate_Append has passed the stored fields to _Append on the UI thread.
			if (this.InvokeRequired) {
				m_sAppendSegmentType = sSegmentType;
				m_nAppendStatusCode = nStatusCode;
				m_sAppendStatusText = sMessageText;
				this.Invoke(new MethodInvoker(this.Delegate_Append));
			}
			else {
				this._Append(sSegmentType, nStatusCode, sMessageText);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// From here on, every public entry point throws ObjectDisposedException.
			this._SwitchToState(FinDocketState.Closed);
			base.OnClosed(e);
		}

		private void TraceButton_Click(Object sender, EventArgs e)
		{
			if (m_sTrace != null)
				FinTraceForm.ShowTrace(this, m_sTrace);
		}

		private void FinishButton_Click(Object aSender, EventArgs aEventArgs)
		{
			this.Close();
		}
		
		private void CancelButton_Click(Object aSender, EventArgs aEventArgs)
		{
			// Cancelling only changes the state and adds a message; the form stays open and
			// Schließen stays disabled until Finish is called.
			this._SwitchToState(FinDocketState.Cancelled);
			this._Append(null, 0, "Vorgang wird abgebrochen. Bitte warten...");
		}

		private void Delegate_Append()
		{
			this._Append(m_sAppendSegmentType, m_nAppendStatusCode, m_sAppendStatusText);
		}
		
		/// <summary>
		/// Picks an icon from the status code, and only the first row gets the icon and the code.
		/// For example, 9050 gives Warning and "9050 text", 20 gives Success and "0020 text", 10000
		/// or more gives Critical with no number, and zero or less gives Bullet.
		/// </summary>
		private void _Append(string sSegmentType, int nStatusCode, string sText)
		{
			String sImageKey = null;

			// HIKIM lines get the Info icon only for code 1000 and never show their code, because
			// it is zeroed here.
			if (sSegmentType == "HIKIM") {
				if (nStatusCode == 1000)
					sImageKey = "Info";
				nStatusCode = 0;
			}
			else if (nStatusCode >= 10000)
				sImageKey = "Critical";
			else if (nStatusCode >= 9000)
				sImageKey = "Warning";
			else if (nStatusCode >= 1000)
				sImageKey = "Info";
			else if (nStatusCode > 0)
				sImageKey = "Success";
			else
				sImageKey = "Bullet";

			SwiftTextLines aLines = new SwiftTextLines(sText, 80, true, true);
			for (int i=0; i<aLines.Count; i++) {
				String sLine = aLines[i];
				ListViewItem aItem;
				if (i == 0) {
					if (nStatusCode > 0 && nStatusCode < 10000)
						sLine = nStatusCode.ToString("D4") + " " + sLine;
					aItem = new ListViewItem(sLine, sImageKey);
				}
				else
					aItem = new ListViewItem(sLine);

				m_aDocketListView.Items.Add(aItem);
			}
			// A width of -1 makes the ListView size the column to its widest item.
			m_aDocketListView.Columns[0].Width =- 1;
			m_aDocketListView.EnsureVisible(m_aDocketListView.Items.Count - 1);
		}

		private void _SwitchToState(FinDocketState nNewState)
		{
			// Switching to the current state changes nothing and does not reactivate the window.
			if (nNewState != m_nState) {
				switch (nNewState) {
				case FinDocketState.Ready:
					m_aTraceButton.Visible  = false;
					m_aFinishButton.Enabled = false;
					m_aCancelButton.Enabled = true;
					break;

				case FinDocketState.Running:
					m_aTraceButton.Visible  = false;
					m_aFinishButton.Enabled = false;
					m_aCancelButton.Enabled = true;
					m_aDocketListView.Select();
					break;

				case FinDocketState.Cancelled:
					m_aTraceButton.Visible  = false;
					m_aFinishButton.Enabled = false;
					m_aCancelButton.Enabled = false;
					break;

				case FinDocketState.Finished:
					m_aTraceButton.Visible  = (m_sTrace != null);
					m_aFinishButton.Enabled = true;
					m_aCancelButton.Enabled = false;
					m_aFinishButton.Select();
					break;

				case FinDocketState.Closed:
					m_aTraceButton.Visible  = false;
					m_aFinishButton.Enabled = false;
					m_aCancelButton.Enabled = false;
					break;
				}
				m_nState = nNewState;
				
				if (m_nState != FinDocketState.Closed)
					this.Activate();
			}
		}


		private FinDocketState m_nState;
		private String m_sTrace;

		private String m_sAppendSegmentType;
		private int m_nAppendStatusCode;
		private String m_sAppendStatusText;

		private ListView m_aDocketListView;
		private Panel m_aPanel;
		private Button m_aTraceButton;
		private Button m_aFinishButton;
		private Button m_aCancelButton;
	}
}
