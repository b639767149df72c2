/*
 * Runs one banking dialog, supplied by a subclass through OnRunScript, on a worker thread while
 * the calling UI thread keeps the docket window responsive. StartScript builds the docket, the
 * credential and TAN forms and a FinBanking, disables the parent form, then calls DoEvents every
 * 20 ms until the worker clears its flag. Afterwards it waits for the user to close the docket
 * unless AutoCloseDocket is set. It then disposes everything but keeps the trace text, so Trace
 * and Result stay readable.
 */
namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using Galvira.FinTS.Online;

	/// <summary>
	/// <b>DO NOT DERIVE FROM THIS CLASS!</b><br/>
	/// <br/>
	/// The default-implemented abstract class <b>Galvira.FinTS</b>.<b>FinScript</b> executes
	/// HBCI dialogs in a progress window called <see cref="FinDocketForm"/>.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScriptInitBankKeys"/>,
	/// <see cref="Galvira.FinTS.Forms.FinScriptInitUserKeys"/>,
	/// <see cref="Galvira.FinTS.Forms.FinScriptKeyChange"/>,
	/// <see cref="Galvira.FinTS.Forms.FinScriptProfileChange"/>,
	/// <see cref="Galvira.FinTS.Forms.FinScriptRevokePinBlock"/> and
	/// <see cref="Galvira.FinTS.Forms.FinScriptChangePin"/>
	/// to see the
	/// available implementations. Each
	/// <b>FinScript</b>
	/// implementation represents an HBCI dialog of which there
	/// are many.
	/// </summary>
	public abstract class FinScript
	{
		/// <summary>
		/// Static, so it applies to every script in the process.
		/// </summary>
		public static bool AutoCloseDocket
		{
			get { return g_fAutoCloseDocket; }
			set { g_fAutoCloseDocket = value; }
		}

		public void StartScript(IWin32Window aParentWindow, String sDocketHeading, FinContact aContact)
		{
			if (sDocketHeading == null || aContact == null)
				throw new ArgumentNullException();

			// Control.FromHandle yields null for windows that are not WinForms controls, so such
			// parents are never disabled.
			Form aParentForm = null;
			if (aParentWindow != null)
				aParentForm = Control.FromHandle(aParentWindow.Handle) as Form;
			
			m_aDocket = new FinDocketForm();
			m_aResult = null;

			FinCredentialForm aCredentialForm
				= new FinCredentialForm(m_aDocket);

			FinTanProcForm    aTanProcForm
				= new FinTanProcForm(m_aDocket);

			FinCredentialManager aCredMgr
				= new FinCredentialManager(new FinBankingPinStore(), aCredentialForm, aTanProcForm, aTanProcForm);
	
			m_aBanking = new FinBanking(aContact, aCredMgr, m_aDocket);
			
			m_sCapturedTrace = null;

			m_aDocket.InitDocket(sDocketHeading);
			m_aDocket.ShowDocket(aParentWindow);
			if (aParentForm != null)
				aParentForm.Enabled = false;

			Thread aThread = new Thread(new ThreadStart(this._ThreadStart));
			m_fThreadActive = true;
			aThread.Start();

			while (m_fThreadActive) {
				Application.DoEvents();
				Thread.Sleep(20);
			}

			aThread.Join();
			aThread = null;

			// With AutoCloseDocket off, a docket that is still visible is finished with the trace,
			// and the loop waits until the user closes it.
			if ((m_aDocket.State & FinDocketState.Visible) != 0 && !g_fAutoCloseDocket) {
				if (m_aDocket.State != FinDocketState.Finished)
					m_aDocket.Finish(this.Trace);

				while (m_aDocket.State != FinDocketState.Closed) {
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}

			if (m_aDocket.State != FinDocketState.Closed)
				m_aDocket.Close();

			if (aParentForm != null) {
				aParentForm.Enabled = true;
				aParentForm.Activate();
			}

			// The trace is copied before disposal so that Trace still works afterwards.
			m_sCapturedTrace = m_aBanking.TraceText;
			m_aBanking.Dispose();
			m_aBanking = null;
			
			m_aDocket.Dispose();
			m_aDocket = null;
		}

		public String Trace
		{
			get { return m_aBanking?.TraceText ?? m_sCapturedTrace; }
		}

		public void ClearTrace()
		{
			if (m_aBanking != null)
				m_aBanking.ClearTrace();
			m_sCapturedTrace = null;
		}

		public FinDialogResult Result
		{
			get { return m_aResult; }
		}
		
		protected IFinDocket Docket
		{
			get { return m_aDocket; }
		}

		protected abstract FinDialogResult OnRunScript(FinBanking aBanking);

		/// <summary>
		/// Any exception from OnRunScript becomes a failed result. Failures are added to the docket
		/// through its thread-marshalling Append, and the dialog is ended before the flag lets
		/// StartScript go on.
		/// </summary>
		private void _ThreadStart()
		{
			try {
				m_aResult = this.OnRunScript(m_aBanking);
			}
			catch (Exception aException) {
				m_aResult = new FinDialogResult(aException);
			}
			if (!m_aResult.IsSuccess)
				m_aDocket.Append(null, (Int32)m_aResult.Code, m_aResult.ErrorText);
			m_aBanking.TermDialog();
			
			m_fThreadActive = false;
		}


		private FinDocketForm   m_aDocket;
		private FinBanking      m_aBanking;
		private bool            m_fThreadActive;

		private String          m_sCapturedTrace;
		private FinDialogResult m_aResult;

		private static bool   g_fAutoCloseDocket;
	}
}
