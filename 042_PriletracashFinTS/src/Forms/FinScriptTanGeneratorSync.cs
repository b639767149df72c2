/*
 * Synchronises a TAN generator by running TanGeneratorSync on FinScript's banking thread. Execute
 * returns only after StartScript has finished and the docket window has closed, so Result and
 * Trace can be read right away.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptTanGeneratorSync: FinScript
    {
        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            return aBanking.TanGeneratorSync();
        }

        public static FinScriptTanGeneratorSync Execute(IWin32Window aParentWindow, FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException();

            var aScript = new FinScriptTanGeneratorSync();
            aScript.StartScript(aParentWindow, "TAN-Generator synchronisieren...", aContact);

            // return script object
            return aScript;
        }

    }
}
