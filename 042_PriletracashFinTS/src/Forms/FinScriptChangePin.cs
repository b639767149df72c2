/*
 * Changes the online PIN by running ChangePin on FinScript's banking thread. StartScript returns
 * only after that thread has ended and the docket window has closed, so the object that Execute
 * returns already holds Result and Trace.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptChangePin: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.ChangePin();
        }

        public static FinScriptChangePin Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptChangePin();
            aScript.StartScript(aParentWindow, "Online-PIN ändern...", aContact);
            // return script object
            return aScript;
        }
    }
}
