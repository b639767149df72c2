namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;

	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptInitUserKeys</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI process dialog which submits your
	/// new key-pairs to the remote bank. It is a mandatory step if you upgrade your
	/// HBCI contact to a new key-pair type (for HBCI key migration):
	/// <br/>
	/// <br/><b>DDV-Legacy-Schlüssel --> DDV-Enc+DDV-Sig-Schlüssel</b>
	/// <br/><b>DDV-Enc+DDV-Sig-Schlüssel --> RSA-Enc+RSA-Sig-Schlüssel</b>
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptInitUserKeys</b> is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptInitUserKeys : FinScript
	{
		/// <summary>
		/// Runs on the worker thread; exceptions are caught by the base class and turned into a
		/// failed result.
		/// </summary>
		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.InitUserKeys();
		}

		/// <summary>
		/// Blocks until the docket is closed; the returned script gives access to Result and Trace.
		/// </summary>
		public static FinScriptInitUserKeys Execute(IWin32Window aParentWindow, FinContact aContact)
		{
			if (aContact == null)
				throw new ArgumentNullException();

			FinScriptInitUserKeys aInitUserKeysScript = new FinScriptInitUserKeys();
			aInitUserKeysScript.StartScript(aParentWindow, "Kundenschlüssel einreichen...", aContact);
			return aInitUserKeysScript;
		}
	}
}
