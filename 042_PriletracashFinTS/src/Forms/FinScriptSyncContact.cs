/*
 * Synchronises a bank access by running SyncContact on FinScript's banking thread. Execute returns
 * only after StartScript has finished and the docket has closed, so Result and Trace can be read
 * right away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptSyncContact: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.SyncContact();
        }

        public static FinScriptSyncContact Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptSyncContact();
            aScript.StartScript(aParentWindow, "Bankzugang synchronisieren...", aContact);
            // return script object
            return aScript;
        }

    }
}
