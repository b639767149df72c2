/*
 * A status window that shows the progress of one online banking transaction as a single-column
 * list of messages with icons, and steps through the FinDocketState values. The expected order is
 * InitDocket, then ShowDocket, then any number of Append calls, then Finish, and finally Close,
 * which OnFormClosed turns into the Closed state. Append may be called from another thread and is
 * marshalled to the window's own thread through Invoke. The public calls all change state through
 * _SwitchToState, which sets which buttons are usable and brings the window forward. Cancel does
 * not close the window; it only marks the state Cancelled, which Finish still accepts.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS.Online;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Priletra.cash.FinTS;
#nullable disable
namespace Priletra.cash.FinTS.Forms
{
    public class FinDocketForm : FormBase, IFinDocket
    {
        #region Interface

        public FinDocketForm()
            : this("FinTS Online-Banking")
        {
        }

        public FinDocketForm(string sCaption)
        {
            _InitializeComponent(sCaption);
            // Reading Handle creates the native window now, on the constructing thread. Append's
            // InvokeRequired and Invoke need that handle to exist before any other thread calls
            // in.
            IntPtr hHandle = Handle; // force creation of window handle
        }

        /// <summary>
        /// The image keys added here are the kind keys _Append passes to each ListViewItem. Both
        /// buttons keep DialogResult.None so that a click never closes the form by itself: Finish
        /// closes through its Click handler and Cancel only changes state. Because ControlBox is
        /// false, there is no title-bar close button. Enter triggers Finish and Escape triggers
        /// Cancel.
        /// </summary>
        private void _InitializeComponent(string sCaption)
        {
            var images = new ImageList() { ColorDepth = ColorDepth.Depth32Bit };
            images.ImageSize = SystemInformation.SmallIconSize;
            images.Images.Add("Success", FinUI.LoadSmallIconResource("Success"));
            images.Images.Add("Info", FinUI.LoadSmallIconResource("Info"));
            images.Images.Add("Warning", FinUI.LoadSmallIconResource("Warning"));
            images.Images.Add("Critical", FinUI.LoadSmallIconResource("Critical"));
            images.Images.Add("Bullet", FinUI.LoadSmallIconResource("Bullet"));

            this.m_aDocketListView = new System.Windows.Forms.ListView();
            this.m_aPanel = new System.Windows.Forms.Panel();
            this.m_aTraceButton = new System.Windows.Forms.Button();
            this.m_aFinishButton = new System.Windows.Forms.Button();
            this.m_aCancelButton = new System.Windows.Forms.Button();
            this.m_aPanel.SuspendLayout();
            this.SuspendLayout();

            // 
            // this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Font = FinUI.FormFont;
            this.ForeColor = FinUI.FormTextColor;
            this.BackColor = FinUI.FormFillColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.ControlBox = false;
            this.Icon = FinUI.LoadSmallIconResource("FinDocketForm");
            this.Text = sCaption;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
            this.ClientSize = new System.Drawing.Size(560, 320);
            this.MinimumSize = new System.Drawing.Size(240, 100);
            // button dialog results
            this.AcceptButton = m_aFinishButton;
            this.CancelButton = m_aCancelButton;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // completion button
            this.m_aFinishButton.DialogResult = System.Windows.Forms.DialogResult.None;
            // cancel button
            this.m_aCancelButton.DialogResult = System.Windows.Forms.DialogResult.None;     // no natural dialog result

            // 
            // m_aDocketListView
            // 
            this.m_aDocketListView.Font = FinUI.FormFont;
            this.m_aDocketListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_aDocketListView.View = System.Windows.Forms.View.Details;
            this.m_aDocketListView.SmallImageList = images;
            this.m_aDocketListView.Bounds = new System.Drawing.Rectangle(16, 16, 528, 232);
            this.m_aDocketListView.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            // columns
            this.m_aDocketListView.Columns.Add("", 528, System.Windows.Forms.HorizontalAlignment.Left);

            // 
            // m_aPanel
            // 
            this.m_aPanel.BackColor = FinUI.CommandPanelColor;
            this.m_aPanel.Bounds = new System.Drawing.Rectangle(0, 264, 560, 56);
            this.m_aPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;

            // 
            // m_aTraceButton
            // 
            this.m_aTraceButton.Font = FinUI.FormFont;
            this.m_aTraceButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_aTraceButton.Text = "Protokoll";
            this.m_aTraceButton.Bounds = new System.Drawing.Rectangle(16, 16, 88, 24);
            this.m_aTraceButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.m_aTraceButton.Visible = false;

            // 
            // m_aFinishButton
            // 
            this.m_aFinishButton.Font = FinUI.FormFont;
            this.m_aFinishButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_aFinishButton.Text = "Schließen";
            this.m_aFinishButton.Bounds = new System.Drawing.Rectangle(352, 16, 88, 24);
            this.m_aFinishButton.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;

            // 
            // m_aCancelButton
            // 
            this.m_aCancelButton.Font = FinUI.FormFont;
            this.m_aCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_aCancelButton.Text = "Abbrechen";
            this.m_aCancelButton.Bounds = new System.Drawing.Rectangle(456, 16, 88, 24);
            this.m_aCancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;


            // connect controls
            this.m_aDocketListView.Parent = this;
            this.m_aPanel.Parent = this;
            this.m_aTraceButton.Parent = m_aPanel;
            this.m_aFinishButton.Parent = m_aPanel;
            this.m_aCancelButton.Parent = m_aPanel;
            this.ResumeLayout(false);
            this.m_aPanel.ResumeLayout();
            // register events
            this.m_aTraceButton.Click += TraceButton_Click;
            this.m_aFinishButton.Click += FinishButton_Click;
            this.m_aCancelButton.Click += CancelButton_Click;
        }

        #endregion

        #region Control

        private ListView m_aDocketListView;
        private Panel m_aPanel;
        private Button m_aTraceButton;
        private Button m_aFinishButton;
        private Button m_aCancelButton;
        #endregion

        #region Properties

        /// <summary>
        /// FinScript reads this repeatedly while pumping messages, both to wait for Closed and to
        /// decide whether to call Finish.
        /// </summary>
        public FinDocketState State
        {
            get { return m_nState; }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Valid only once, from the Null state; a closed form throws ObjectDisposedException, and
        /// any other state throws InvalidOperationException. The heading replaces the caption given
        /// to the constructor.
        /// </summary>
        public void InitDocket(string sHeading)
        {
            if (m_nState == FinDocketState.Closed)
                throw new ObjectDisposedException("FinDocketForm");
            if (m_nState != FinDocketState.Null)
                throw new InvalidOperationException();
            Text = sHeading;
            _SwitchToState(FinDocketState.Ready);
        }

        /// <summary>
        /// Valid only from Ready. The state becomes Running before the window is shown. With a
        /// parent, Show makes it an owned, modeless window; without one, it is shown on its own.
        /// </summary>
        public void ShowDocket(IWin32Window aParentWindow)
        {
            if (m_nState == FinDocketState.Closed)
                throw new ObjectDisposedException("FinDocketForm");
            if (m_nState != FinDocketState.Ready)
                throw new InvalidOperationException();
            _SwitchToState(FinDocketState.Running);
            if(aParentWindow != null)
                Show(aParentWindow);
            else
                Show();
            IntPtr hHandle = Handle;    // make sure we have a window handle
        }

        /// <summary>
        /// Accepted when the state shares a bit with Running or Cancelled. The trace is stored
        /// before switching, because the Finished case of _SwitchToState shows the Protokoll button
        /// only when m_sTrace is not null. This method calls _Append and _SwitchToState directly;
        /// FinScript calls it on the window's thread after the banking thread has ended.
        /// </summary>
        public void Finish(string sTrace = null)
        {
            if (m_nState == FinDocketState.Closed)
                throw new ObjectDisposedException("FinDocketForm");
            if ((m_nState & (FinDocketState.Running | FinDocketState.Cancelled)) == 0)
                throw new InvalidOperationException();
            m_sTrace = sTrace;
            _Append(null, 0, "Klicken Sie jetzt auf [Schließen]");
            _SwitchToState(FinDocketState.Finished);
        }

        /// <summary>
        /// Accepted in any state that shares a bit with the Visible mask; Closed is rejected first
        /// with ObjectDisposedException.
        /// </summary>
        public void Append(string sSegmentType, int nStatusCode, string sMessageText)
        {
            if (m_nState == FinDocketState.Closed)
                throw new ObjectDisposedException("FinDocketForm");
            if ((m_nState & FinDocketState.Visible) == 0)
                throw new InvalidOperationException();
            if (InvokeRequired)
            {
                // transport arguments via member fields to pilfer the formal method delegate
                m_sAppendSegmentType = sSegmentType;
                m_nAppendStatusCode = nStatusCode;
                m_sAppendStatusText = sMessageText;
                // invoke the delegate method in the owner thread
                Invoke((MethodInvoker)Delegate_Append);
            }
            else
            {
                _Append(sSegmentType, nStatusCode, sMessageText);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The state becomes Closed however the form is closed, whether by the Finish button or by
        /// FinScript calling Close. This ends FinScript's wait loop. In this state _SwitchToState
        /// does not call Activate.
        /// </summary>
        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            // make sure we're in closed state afterwards
            _SwitchToState(FinDocketState.Closed);
            // continue base processing
            base.OnFormClosed(e);
        }

        #endregion

        #region Task Completion Hooks

        /// <summary>
        /// The button is only visible when a trace exists, but the null check still guards the
        /// handler.
        /// </summary>
        private void TraceButton_Click(object sender, EventArgs e)
        {
            if (m_sTrace == null)
                return;
            FinTraceForm.ShowTrace(this, m_sTrace);
        }

        private void FinishButton_Click(object aSender, EventArgs aEventArgs)
        {
            Close();
        }

        /// <summary>
        /// Both buttons are disabled and a notice is appended. The banking work itself keeps
        /// running, and Finish later accepts the Cancelled state.
        /// </summary>
        private void CancelButton_Click(object aSender, EventArgs aEventArgs)
        {
            _SwitchToState(FinDocketState.Cancelled);
            _Append(null, 0, "Vorgang wird abgebrochen. Bitte warten...");
            // we do not close the window here, we simply ignore the user's input back in the event loop
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Runs on the window's thread through Invoke and reads the arguments Append stored just
        /// before.
        /// </summary>
        private void Delegate_Append()
        {
            _Append(m_sAppendSegmentType, m_nAppendStatusCode, m_sAppendStatusText);
        }

        /// <summary>
        /// Icon choice examples: "HIKIM" with code 1000 gives Info and no number, since the code is
        /// reset to 0. "HIKIM" with any other code gets no icon. Code 9050 gives Warning and the
        /// first line "9050 text". Code 10003 gives Critical with no number. Code 20 gives Success
        /// and "0020 text". Code 0 gives Bullet.
        /// </summary>
        private void _Append(string sSegmentType, int nStatusCode, string sText)
        {
            // compute style letter
            string sKindKey = null;
            if(sSegmentType == "HIKIM")
            {
                if (nStatusCode == 1000)
                    sKindKey = "Info";    // a notification, not a warning
                nStatusCode = 0;    // indented part of multi-segment status
            }
            else
            {
                if (nStatusCode >= 10000)
                    sKindKey = "Critical";    // critical error (segment error, trust center error)
                else if (nStatusCode >= 9000)
                    sKindKey = "Warning";     // soft processing error
                else if (nStatusCode >= 1000)
                    sKindKey = "Info";        // success with notification
                else if (nStatusCode > 0)
                    sKindKey = "Success";     // success without notification
                else
                    sKindKey = "Bullet";      // informal bullet (no status code)
            }

            // wrap message into multiple lines
            var aLines = new Galvira.Swift.SwiftTextLines(sText, 80, true, true);
            // The text is split with a width of 80. Each wrapped line becomes its own list row,
            // and only the first row carries an icon and a status number.
            for (int i = 0; i < aLines.Count; i++)
            {
                string sLine = aLines[i];
                ListViewItem aItem;
                if (i == 0)     // first line
                {
                    // Numbers are only shown from 1 to 9999. D4 pads them to four digits, so 20
                    // becomes "0020".
                    if (nStatusCode > 0 && nStatusCode < 10000)
                        sLine = nStatusCode.ToString("D4") + " " + sLine;    // prepend prominent status number as first column
                    aItem = new ListViewItem(sLine, sKindKey);       // second column optionally shows style letter
                }
                else            // further lines are indented
                {
                    aItem = new ListViewItem(sLine);
                }
                m_aDocketListView.Items.Add(aItem);
            }

            // A width of -1 makes WinForms size the column to its longest item, so long lines stay
            // readable as items are added.
            m_aDocketListView.Columns[0].Width = -1;    // reflect column with automatically
            m_aDocketListView.EnsureVisible(m_aDocketListView.Items.Count - 1);     // scroll down so item is visible
        }

        /// <summary>
        /// Setting the same state again returns at once, with no button changes and no Activate.
        /// </summary>
        private void _SwitchToState(FinDocketState nNewState)
        {
            if (nNewState == m_nState)
                return;

            switch (nNewState)
            {
                case FinDocketState.Ready:
                    m_aTraceButton.Visible = false;
                    m_aFinishButton.Enabled = false;
                    m_aCancelButton.Enabled = true;
                    break;
                case FinDocketState.Running:
                    m_aTraceButton.Visible = false;
                    m_aFinishButton.Enabled = false;
                    m_aCancelButton.Enabled = true;
                    // make listview control capable of vertical scroll
                    m_aDocketListView.Select();
                    break;
                case FinDocketState.Cancelled:
                    m_aTraceButton.Visible = false;
                    m_aFinishButton.Enabled = false;
                    m_aCancelButton.Enabled = false;
                    break;
                case FinDocketState.Finished:
                    // The Protokoll button appears only if Finish received a trace.
                    m_aTraceButton.Visible = (m_sTrace != null);
                    m_aFinishButton.Enabled = true;
                    m_aCancelButton.Enabled = false;
                    m_aFinishButton.Select();
                    break;
                case FinDocketState.Closed:
                    m_aTraceButton.Visible = false;
                    m_aFinishButton.Enabled = false;
                    m_aCancelButton.Enabled = false;
                    break;
                default:
                    Debug.Assert(false);
                    break;
            }

            // progress into new state
            m_nState = nNewState;

            // bring to front
            if (m_nState != FinDocketState.Closed)
                Activate();
        }

        /// <summary>
        /// Starts at the enum's default value, which InitDocket compares against
        /// FinDocketState.Null.
        /// </summary>
        private FinDocketState m_nState;
        private string m_sTrace;
        /// <summary>
        /// These hold Append's arguments between Append and Delegate_Append when the call crosses
        /// threads.
        /// </summary>
        private string m_sAppendSegmentType;
        private int m_nAppendStatusCode;
        private string m_sAppendStatusText;

        #endregion
    }
}
