/*
 * Runs KeyChangeDialog on FinScript's banking thread. Execute returns only after StartScript has
 * finished and the docket window has closed, so Result and Trace can be read from the object it
 * returns.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptKeyChange: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.KeyChangeDialog();
        }

        public static FinScriptKeyChange Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptKeyChange();
            aScript.StartScript(aParentWindow, "Schlüsseländerung...", aContact);
            // return script object
            return aScript;
        }

    }
}
