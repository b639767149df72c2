namespace Galvira.FinTS.Forms
{
	using System;
	using System.Windows.Forms;
	using Galvira.FinTS.Online;


	/// <summary>
	/// The <b>Galvira.FinTS.FinScriptProfileChange</b> class is an implementation of the
	/// abstract <see cref="Galvira.FinTS.Forms.FinScript"/>
	/// class. It executes an HBCI dialog which
	/// changes the client-server security profile
	/// by upgrading from a legacy security profile to a new profile version.
	/// This HBCI dialog moves your HBCI keys to the new profile version.
	/// You must ensure that the <see cref="FinContact.StandardKeyLength"/> and
    /// <see cref="FinContact.CheckValueLength"/> of the
	/// new profile version are configured correctly.
	/// <br/>
	/// <br/>
	/// See <see cref="Galvira.FinTS.Forms.FinScript.StartScript"/> on how the
	/// <b>FinScriptProfileChange</b> class is instantiated and work through HBCI dialogs.
	/// </summary>
	public class FinScriptProfileChange : FinScript
	{
		/// <summary>
		/// The new contact is kept and passed to the upgrade; the session itself is opened with the
		/// old contact.
		/// </summary>
		public FinScriptProfileChange(FinContact aNewContact)
		{
			if (aNewContact == null)
				throw new ArgumentNullException();
			m_aNewContact = aNewContact;
		}

		protected override FinDialogResult OnRunScript(FinBanking aBanking)
		{
			return aBanking.KeyUpgradeDialog(m_aNewContact);
		}

		/// <summary>
		/// Both contacts are checked here, because StartScript would only report a missing old
		/// contact after the new one was checked in the constructor.
		/// </summary>
		public static FinScriptProfileChange Execute(IWin32Window aParentWindow, FinContact aOldContact, FinContact aNewContact)
		{
			if (aOldContact == null || aNewContact == null)
				throw new ArgumentNullException();

			FinScriptProfileChange aProfileChangeScript = new FinScriptProfileChange(aNewContact);
			// The dialog runs under the old contact's profile, since the upgrade has to be
			// authorised with the current keys.
			aProfileChangeScript.StartScript(aParentWindow, "Sicherheitsprofilwechsel...", aOldContact);
			return aProfileChangeScript;
		}


		private FinContact m_aNewContact;
	}
}
