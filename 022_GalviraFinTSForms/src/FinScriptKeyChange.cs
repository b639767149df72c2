namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;

	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptKeyChange</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI dialog which changes
	/// all your HBCI keys (and the bank's HBCI keys) if they
	/// are about to expire.
	/// <br/>
	/// <br/>
	/// HBCI keys usually have a limited validity period of 1-2 years. The
	/// remote bank service will reject your transactions when the keys expire,
	/// consequently you need to perform key changes before the expiry date.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptKeyChange</b> class is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptKeyChange : FinScript
	{
		/// <summary>
		/// Runs on the worker thread; the base class reports an unsuccessful result in the docket
		/// before the dialog ends.
		/// </summary>
		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.KeyChangeDialog();
		}

		/// <summary>
		/// Blocks until the key-change dialog is closed; check Result on the returned script.
		/// </summary>
		public static FinScriptKeyChange Execute(IWin32Window aParentWindow, FinContact aContact)
		{
			if (aContact == null)
				throw new ArgumentNullException();

			FinScriptKeyChange aKeyChangeScript = new FinScriptKeyChange();
			aKeyChangeScript.StartScript(aParentWindow, "Schlüsseländerung...", aContact);
			return aKeyChangeScript;
		}
	}
}
