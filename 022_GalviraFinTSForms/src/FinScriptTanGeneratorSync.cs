/*
 * Runs a banking dialog script that synchronizes the TAN generator, started through Execute with a
 * progress title and the contact, and returns the script object.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS.Online;

namespace Galvira.FinTS.Forms;

public class FinScriptTanGeneratorSync : FinScript
{
    protected override FinDialogResult OnRunScript(FinBanking aBanking)
    {
        return aBanking.TanGeneratorSync();
    }

    public static FinScriptTanGeneratorSync Execute(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        FinScriptTanGeneratorSync aDlg = new FinScriptTanGeneratorSync();
        aDlg.StartScript(aParentWindow, "TAN-Generator synchronisieren...", aContact);
        return aDlg;
    }

}
