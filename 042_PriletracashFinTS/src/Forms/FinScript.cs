using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Galvira.FinTS;
using Galvira.FinTS.Online;
using System.Diagnostics;
#nullable disable
namespace Priletra.cash.FinTS.Forms
{
    /// <summary>
    /// Base for one banking operation: runs OnRunScript on a worker thread while the caller's
    /// thread keeps pumping messages for the progress window.
    /// </summary>
    public abstract class FinScript
    {
        #region Interface

        /// <summary>
        /// Process-wide setting; when true the progress window closes without waiting for the user
        /// to click close.
        /// </summary>
        public static bool AutoCloseDocket
        {
            get { return g_fAutoCloseDocket; }
            set { g_fAutoCloseDocket = value; }
        }


        /// <summary>
        /// Blocks until the operation has finished and the progress window is closed, then disposes
        /// the banking object and the window.
        /// </summary>
        public void StartScript(IWin32Window aParentWindow, string sDocketHeading, FinContact aContact)
        {
            if (sDocketHeading == null || aContact == null)
                throw new ArgumentNullException();

            Form aParentForm = null;
            if (aParentWindow != null)
                aParentForm = Control.FromHandle(aParentWindow.Handle) as Form;

            m_aDocket = new FinDocketForm();
            m_aResult = null;

            // The credential and TAN dialogs are given the progress window, presumably as their
            // owner window.
            var aCredentialForm = new FinCredentialForm(m_aDocket);
            var aTanProcForm = new FinTanProcForm(m_aDocket);
            var aCredentialManager = new FinCredentialManager(new FinBankingPinStore(), aCredentialForm, aTanProcForm, aTanProcForm);

            m_aBanking = new FinBanking(aContact, aCredentialManager, m_aDocket);

            m_sCapturedTrace = null;        // forget previously captured trace, if any, so Trace access doesn't throw

            m_aDocket.InitDocket(sDocketHeading);
            m_aDocket.ShowDocket(aParentWindow);
            if(aParentForm != null)
                aParentForm.Enabled = false;      // block the banking form from input during the transaction

            // Running the script on this thread would stop the message loop, so the window and
            // Invoke-based Append calls would hang.
            var aThread = new Thread(_ThreadStart);     // can't call script directly, else we block message loop
            m_fThreadActive = true;
            aThread.Start();

            // m_fThreadActive is a plain field set by another thread; this loop relies on it being
            // re-read on each pass.
            while (m_fThreadActive)         // loops as long as banking thread is running
            {
                Application.DoEvents();     // just sit & spin while pumping windows messages
                Thread.Sleep(20);           // makes me nervous, but seems necessary to keep other threads running
            }

            aThread.Join();

            // Already Closed or AutoCloseDocket set: skip waiting and close immediately below.
            if ((m_aDocket.State & FinDocketState.Visible) != 0 && ! g_fAutoCloseDocket)
            {
                // user interaction required
                if(m_aDocket.State != FinDocketState.Finished)
                    m_aDocket.Finish(Trace);        // force transition to finished state at end of script, with _Append() message
                while (m_aDocket.State != FinDocketState.Closed)    // should only exit when Close() on docket form is called
                {
                    Application.DoEvents();     // just sit & spin while pumping windows messages
                    Thread.Sleep(20);           // makes me nervous, but seems necessary to keep other threads running
                }
            }
            if(m_aDocket.State != FinDocketState.Closed)
                m_aDocket.Close();      // force closing of the docket form if still open

            if(aParentForm != null)
            {
                aParentForm.Enabled = true;   // unblock the banking form from input after the transaction
                aParentForm.Activate();
            }

            // save trace in case anyone cares about it later (TermDialog already called if finished )
            m_sCapturedTrace = m_aBanking.TraceText;

            m_aBanking.Dispose();       // free object resources & sockets
            m_aBanking = null;
            m_aDocket.Dispose();
            m_aDocket = null;
        }

        /// <summary>
        /// Returns the live log during a run and the captured copy afterwards; null before the
        /// first run.
        /// </summary>
        public string Trace
        {
            get
            {
                return m_aBanking?.TraceText ??m_sCapturedTrace;
            }
        }

        public void ClearTrace()
        {
            m_aBanking?.ClearTrace();
            m_sCapturedTrace = null;
        }
        public FinDialogResult Result
        {
            get { return m_aResult; }
        }

        #endregion

        #region Threading

        /// <summary>
        /// Every exception from the script becomes a failed result, so the UI thread is never left
        /// waiting.
        /// </summary>
        private void _ThreadStart()
        {
            // the banking thread just processes instructions
            try
            {
                m_aResult = OnRunScript(m_aBanking);
            
            }
            catch (Exception e)
            {
                m_aResult = new FinDialogResult(e);
            }
            // The failure is posted to the window before the dialog ends, so the user sees the
            // reason.
            if (!m_aResult.IsSuccess)
            {
                m_aDocket.Append(null, (int)m_aResult.Code, m_aResult.ErrorText);
            }
            m_aBanking.TermDialog();
            // Must be the last step; the UI thread joins and disposes the banking object once this
            // flag clears.
            m_fThreadActive = false;
        }

        /// <summary>
        /// Runs on the worker thread; UI work must go through the docket, not controls directly.
        /// </summary>
        protected abstract FinDialogResult OnRunScript(FinBanking aBanking);

        #endregion

        #region Data Members

        private FinDocketForm m_aDocket;
        private FinBanking m_aBanking;
        private bool m_fThreadActive;       // status of banking thread processing an operation on the account
        private string m_sCapturedTrace;    // argh, can't expose m_aBanking.TraceText after we're done because the IDisposable has deleted it
        private FinDialogResult m_aResult;

        // global script settings
        private static bool g_fAutoCloseDocket;

        #endregion
    }
}
