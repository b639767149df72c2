namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;

	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptRevokePinBlock</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI dialog which removes
	/// the PIN blockade from a user after she restored her HBCI keys.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptRevokePinBlock</b> class is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptRevokePinBlock : FinScript
	{
		/// <summary>
		/// Runs on the worker thread; the result becomes Result, and a failure is also listed in
		/// the docket.
		/// </summary>
		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.RevokePinBlock();
		}

		/// <summary>
		/// Blocks until the docket is closed; the returned script holds Result and Trace.
		/// </summary>
		public static FinScriptRevokePinBlock Execute(IWin32Window aParentWindow, FinContact aContact)
		{
			if (aContact == null)
				throw new ArgumentNullException();

			FinScriptRevokePinBlock aRevokePinBlockScript = new FinScriptRevokePinBlock();
			aRevokePinBlockScript.StartScript(aParentWindow, "PIN-Sperre aufheben...", aContact);
			return aRevokePinBlockScript;
		}
	}
}
