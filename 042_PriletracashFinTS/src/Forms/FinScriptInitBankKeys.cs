/*
 * Fetches bank keys by running InitBankKeys on FinScript's banking thread. Execute returns only
 * after StartScript has finished and the docket has closed, so Result and Trace can be read right
 * away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptInitBankKeys: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.InitBankKeys();
        }

        public static FinScriptInitBankKeys Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptInitBankKeys();
            aScript.StartScript(aParentWindow, "Bankschlüssel abrufen...", aContact);
            // return script object
            return aScript;
        }

    }
}
