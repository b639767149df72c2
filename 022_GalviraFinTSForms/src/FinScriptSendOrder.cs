/*
 * Runs one banking dialog that sends one or more orders in turn. It opens the dialog for the
 * customer ID and sends each order. While the bank answers ContinueLater it polls, and when the
 * bank asks for VoP confirmation it asks the VoP form. For HKIPZ and HKCUI orders it then polls
 * the instant-payment status. A result with IsUnrecoverableFailure stops the remaining orders.
 * Once the dialog is open it is ended with TermDialog and the last result is returned. The static
 * Execute overloads build the script and hand it to StartScript with a window title and the
 * contact.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Galvira.FinTS.Online;

namespace Galvira.FinTS.Forms;

public class FinScriptSendOrder : FinScript
{
    /// <summary>
    /// Orders are sent in array order within one dialog; the single-order constructor wraps its
    /// order in a one-element array so both paths share OnRunScript.
    /// </summary>
    private FinOrder[]                   m_vOrders;
    private string                       m_sCustID;
    private IFinVerificationOfPayeeForm  m_aVopForm;
    private bool                         m_fVopOptOutPreferred;

    public FinScriptSendOrder(FinOrder aOrder, string sCustID, IFinVerificationOfPayeeForm aVopForm, bool fVopOptOutPreferred)
    {
        if (aOrder == null)
            throw new ArgumentNullException(nameof(aOrder));

        m_vOrders = new FinOrder[1] { aOrder };
        m_sCustID = sCustID;
        // A null form is replaced by a FinVerificationOfPayeeForm built with a null argument, so
        // OnRunScript can call m_aVopForm without a null check.
        m_aVopForm = aVopForm ?? new FinVerificationOfPayeeForm(null);
        m_fVopOptOutPreferred = fVopOptOutPreferred;
    }

    public FinScriptSendOrder(FinOrder[] vOrders, string sCustID, IFinVerificationOfPayeeForm aVopForm, bool fVopOptOutPreferred)
    {
        if (vOrders == null)
            throw new ArgumentNullException();

        // The caller's array itself is stored, not a copy, so changes to it before the script runs
        // are seen by OnRunScript; an empty array sends nothing and just opens and ends the
        // dialog.
        m_vOrders = vOrders;
        m_sCustID = sCustID;
        m_aVopForm = aVopForm ?? new FinVerificationOfPayeeForm(null);
        m_fVopOptOutPreferred = fVopOptOutPreferred;
    }

    protected override FinDialogResult OnRunScript(FinBanking aBanking)
    {
        // If the dialog cannot be opened, its result is returned at once and TermDialog is not
        // called.
        FinDialogResult tResult = aBanking.BeginDialog(m_sCustID);

        if (!tResult.IsSuccess)
            return tResult;

        foreach (FinOrder aOrder in m_vOrders)
        {
            // m_fVopOptOutPreferred is passed with every order; the Execute overloads without it
            // pass true.
            tResult = aBanking.SendOrder(aOrder, m_fVopOptOutPreferred);

            if (tResult.IsUnrecoverableFailure)
                break;

            // The bank may answer ContinueLater repeatedly; each round waits the bank's
            // ContinueWaitSeconds and asks again, until the code changes.
            while (tResult.Code == FinDialogResultCode.ContinueLater)
            {
                int progressStatusCount = 0;
                int concludedStatusCount = 0;

                if (tResult.VopResult != null)
                {
                    progressStatusCount =
                        tResult.VopResult.StatusCount;
                    // Concluded means not Pending: with StatusCount 5 and 2 pending, this gives 3
                    // and the docket shows "3/5 VoP Ergebnisse ..."; with no VoP result or nothing
                    // concluded the generic waiting text is shown.
                    concludedStatusCount =
                        progressStatusCount - tResult.VopResult.GetStatusCount(Sepa.VerificationOfPayee.VopStatusCode.Pending);
                }
                if ((concludedStatusCount > 0) && (progressStatusCount > 0))
                    Docket.Append(null, 0, $"{concludedStatusCount}/{progressStatusCount} VoP Ergebnisse ...");
                else
                    Docket.Append(null, 0, "Warten auf VoP Ergebnis...");

                // The sleep blocks the thread running the script for the whole wait.
                Thread.Sleep(tResult.ContinueWaitSeconds * 1000);

                tResult = aBanking.SendContinue();
            }

            if (tResult.Code == FinDialogResultCode.VopConfirmationNeeded)
            {
                // aBanking must be a FinDialog here and at TermDialog. If the user declines, the
                // order is skipped and the loop moves to the next order; the unrecoverable-failure
                // check below is bypassed, and if this was the last order, its unconfirmed result
                // is what is returned.
                if (!m_aVopForm.ConfirmVerificationOfPayee(((FinDialog)aBanking).Contact, aOrder, tResult.VopOption, tResult.VopResult))
                    continue;

                tResult = aBanking.SendConfirmationOfPayee(tResult.VopID);
            }

            if (tResult.IsSuccess)
            {
                if (aOrder.OrderType == "HKIPZ" || aOrder.OrderType == "HKCUI")
                {
                    FinSepaInstPaymt aInstPaymt = (FinSepaInstPaymt)aOrder;
                    FinSepaInstPaymtStatusBuilder aStatusBuilder =
                        aInstPaymt.CreateStatusBuilder(((FinDialog)aBanking).Contact);

                    if (aStatusBuilder != null)
                    {
                        // The first wait is MinWaitingTime seconds capped at 10 s, e.g. 3 gives
                        // 3000 ms and 30 gives 10000 ms; every later round waits 1000 ms, for at
                        // most 20 status queries.
                        int nSeconds = Math.Min(aStatusBuilder.MinWaitingTime*1000, 10000);

                        for (int i = 0; i < 20; i++)
                        {
                            // MustQueryStatus is checked before each query, so the loop ends as
                            // soon as the payment no longer calls for a status query.
                            if (!aInstPaymt.MustQueryStatus)
                                break;

                            Thread.Sleep(nSeconds);
                            nSeconds = 1000;

                            // Each round builds a new status order from the payment and sends it
                            // in the same dialog; a non-success result ends polling and becomes
                            // the order's result.
                            FinSepaInstPaymt aOrderToSend = aStatusBuilder.Build(aInstPaymt);

                            tResult = aBanking.SendOrder(aOrderToSend);
                            if (!tResult.IsSuccess)
                                break;
                        }
                    }
                }
            }

            //- stop sending on severe error
            if (tResult.IsUnrecoverableFailure)
                break;
        }

        ((FinDialog)aBanking).TermDialog();
        return tResult;
    }

    /// <summary>
    /// The short overloads pass a null VoP form and prefer opt-out; StartScript receives the
    /// contact, and the script object is returned to the caller.
    /// </summary>
    public static FinScriptSendOrder Execute(IWin32Window aParentWindow, FinContact aContact, FinOrder aOrder, string sCustID)
    {
        return Execute(aParentWindow, aContact, aOrder, sCustID, null, true);
    }

    public static FinScriptSendOrder Execute(IWin32Window aParentWindow, FinContact aContact, FinOrder aOrder, string sCustID, IFinVerificationOfPayeeForm aVopForm, bool fVopOptOutPreferred)
    {
        if ((aContact == null) || (aOrder == null))
            throw new ArgumentNullException();

        FinScriptSendOrder aDlg = new FinScriptSendOrder(aOrder, sCustID, aVopForm, fVopOptOutPreferred);
        aDlg.StartScript(aParentWindow, "Auftrag senden...", aContact);
        return aDlg;
    }

    public static FinScriptSendOrder Execute(IWin32Window aParentWindow, FinContact aContact, FinOrder[] vOrders, string sCustID)
    {
        return Execute(aParentWindow, aContact, vOrders, sCustID, null, true);
    }

    public static FinScriptSendOrder Execute(IWin32Window aParentWindow, FinContact aContact, FinOrder[] vOrders, string sCustID, IFinVerificationOfPayeeForm aVopForm, bool fVopOptOutPreferred)
    {
        if ((aContact == null) || (vOrders == null))
            throw new ArgumentNullException();

        FinScriptSendOrder aDlg = new FinScriptSendOrder(vOrders, sCustID, aVopForm, fVopOptOutPreferred);
        aDlg.StartScript(aParentWindow, "Aufträge senden...", aContact);
        return aDlg;
    }
}
