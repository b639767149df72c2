/*
 * Runs a banking dialog script that synchronizes the contact, started through Execute with a
 * progress title and the contact, and returns the script object.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS.Online;

namespace Galvira.FinTS.Forms;

public class FinScriptSyncContact : FinScript
{
    protected override FinDialogResult OnRunScript(FinBanking aBanking)
    {
        return aBanking.SyncContact();
    }

    public static FinScriptSyncContact Execute(IWin32Window aParentWindow, FinContact aContact)
    {
        if (aContact == null)
            throw new ArgumentNullException();

        FinScriptSyncContact aDlg = new FinScriptSyncContact();
        aDlg.StartScript(aParentWindow, "Bankzugang synchronisieren...", aContact);
        return aDlg;
    }

}
