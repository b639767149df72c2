/*
 * Switches a bank access to another security profile. The old contact opens the banking session
 * through StartScript, and the new one is passed to KeyUpgradeDialog on the banking thread.
 * Execute returns after the docket closes, so Result and Trace can be read right away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptProfileChange: FinScript
    {
        public FinScriptProfileChange(FinContact aNewContact)
        {
            if (aNewContact == null)
                throw new ArgumentNullException();
            // The new contact is kept in a field because OnRunScript receives only the FinBanking
            // object, which was built from the old contact.
            m_aNewContact = aNewContact;
        }

        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.KeyUpgradeDialog(m_aNewContact);
        }

        public static FinScriptProfileChange Execute(IWin32Window aParentWindow, FinContact aOldContact, FinContact aNewContact)
        {
            if (aOldContact == null || aNewContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptProfileChange(aNewContact);
            aScript.StartScript(aParentWindow, "Sicherheitsprofilwechsel...", aOldContact);
            // return script object
            return aScript;
        }

        #region Data Members

        private FinContact m_aNewContact;

        #endregion
    }
}
