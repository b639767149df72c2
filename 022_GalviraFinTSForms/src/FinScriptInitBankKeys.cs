namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;

	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptInitBankKeys</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI process dialog which queries
	/// a remote bank about its currently used key-pairs. The bank
	/// key-pairs are return in a <see cref="Galvira.FinTS.FinBankKeyPair"/>
	/// key collection. You should only continue executing a
	/// new HBCI dialog with this
	/// <see cref="Galvira.FinTS.FinBanking"/>
	/// instance if you are sure
	/// that the data received from the remote bank is authentic and not altered.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptInitBankKeys</b> is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptInitBankKeys : FinScript
	{
		/// <summary>
		/// Runs on the worker thread started by StartScript; the result becomes Result, and a
		/// failure is also listed in the docket.
		/// </summary>
		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.InitBankKeys();
		}

		/// <summary>
		/// Blocks until the docket is closed; inspect Result on the returned script before trusting
		/// the received bank keys.
		/// </summary>
		public static FinScriptInitBankKeys Execute(IWin32Window aParentWindow, FinContact aContact)
		{
			if (aContact == null)
				throw new ArgumentNullException();

			FinScriptInitBankKeys aInitBankKeysScript = new FinScriptInitBankKeys();
			aInitBankKeysScript.StartScript(aParentWindow, "Bankschlüssel abrufen...", aContact);
			return aInitBankKeysScript;
		}
	}
}
