/*
 * Submits customer keys by running InitUserKeys on FinScript's banking thread. Execute returns
 * only after StartScript has finished and the docket has closed, so Result and Trace can be read
 * right away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptInitUserKeys: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.InitUserKeys();
        }

        public static FinScriptInitUserKeys Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptInitUserKeys();
            aScript.StartScript(aParentWindow, "Kundenschlüssel einreichen...", aContact);
            // return script object
            return aScript;
        }

    }
}
