namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;

	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptChangePin</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI dialog which changes
	/// a user's PIN number at a bank.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptChangePin</b> is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptChangePin : FinScript
	{
		/// <summary>
		/// Runs on the worker thread; any prompts go through the credential forms tied to the
		/// docket.
		/// </summary>
		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.ChangePin();
		}

		/// <summary>
		/// Blocks until the PIN-change dialog is closed; the returned script holds the Result and
		/// Trace.
		/// </summary>
		public static FinScriptChangePin Execute(IWin32Window aParentWindow, FinContact aContact)
		{
			if (aContact == null)
				throw new ArgumentNullException();

			FinScriptChangePin aLogoutBankingScript = new FinScriptChangePin();
			aLogoutBankingScript.StartScript(aParentWindow, "Online-PIN ändern...", aContact);
			return aLogoutBankingScript;
		}
	}
}
