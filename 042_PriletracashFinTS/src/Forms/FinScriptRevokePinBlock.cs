/*
 * Lifts a PIN block by running RevokePinBlock on FinScript's banking thread. Execute returns only
 * after StartScript has finished and the docket has closed, so Result and Trace can be read right
 * away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptRevokePinBlock: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.RevokePinBlock();
        }

        public static FinScriptRevokePinBlock Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptRevokePinBlock();
            aScript.StartScript(aParentWindow, "PIN-Sperre aufheben...", aContact);
            // return script object
            return aScript;
        }

    }
}
