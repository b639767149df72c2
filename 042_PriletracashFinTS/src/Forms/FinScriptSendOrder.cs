/*
 * Sends one or more orders within a single banking dialog, on the banking thread that StartScript
 * starts. OnRunScript opens the dialog with the customer ID and sends each order in turn. It
 * answers Verification of Payee replies: code 7 asks the user and may send a confirmation, and
 * code 6 continues without asking. It then ends the dialog and returns the last result. Execute
 * stores the verification form in a static field that ConfirmVerificationOfPayee forwards to, so
 * the most recent Execute call decides which form every instance uses.
 */
using System;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Online;
using Galvira.FinTS.Forms;
using Galvira.Sepa.VerificationOfPayee;
namespace Priletra.cash.FinTS.Forms
{
    public class FinScriptSendOrder : FinScript, IFinVerificationOfPayeeForm
    {
        public FinScriptSendOrder(FinOrder aOrder, string sCustID)
        {
            if (aOrder == null)
                throw new ArgumentNullException();
            m_vOrders = new FinOrder[] { aOrder };
            m_sCustID = sCustID;
        }

        public FinScriptSendOrder(FinOrder[] vOrders, string sCustID)
        {
            if (vOrders == null)
                throw new ArgumentNullException();
            m_vOrders = vOrders;
            m_sCustID = sCustID;
        }

        protected override FinDialogResult OnRunScript(FinBanking aBanking)
        {
            // If the dialog cannot be opened, no order is sent and the failure result is returned;
            // FinScript then shows its error text in the docket.
            var aResult = aBanking.BeginDialog(m_sCustID);
            if (!aResult.IsSuccess)
                return aResult; // dialog initialization failure
            // Each step overwrites aResult, and a failing code does not stop the loop. The value
            // returned is therefore the result for the last order, or for its confirmation or
            // continue step.
            foreach (var aOrder in m_vOrders)
            {
                aResult = aBanking.SendOrder(aOrder, false);

                // The code is cast to int so it can be compared with the private constants.
                switch ((int)aResult.Code)
                {
                    case ResultCodeSuccess:
                        break;
                    case ResultCodeVopConfirm:       // IBAN Name Check response
                        {
                            // The confirmation reuses the VopID from the same result. If the user
                            // declines, aResult keeps the code-7 result.
                            if (ConfirmVerificationOfPayee(aBanking.Contact, aOrder, VopOption.ConfirmCheckResponse, aResult.VopResult))
                                aResult = aBanking.SendConfirmationOfPayee(aResult.VopID);

                            continue;
                        }
                    case ResultCodeVopContinue:       // VOP, but "this Verification of Payee cannot be persisted"
                        {
                            aResult = aBanking.SendContinue();
                            continue;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            // we are no longer ready for any kind of work
            aBanking.TermDialog();
            return aResult;
        }

        public static FinScriptSendOrder Execute(IWin32Window aParentWindow, 
                                                FinContact aContact, FinOrder aOrder, 
                                                string sCustID, 
                                                IFinVerificationOfPayeeForm PayeeVerification)
        {
            // The static field is set before the null checks and is shared by all instances,
            // including any script that is already running.
            payeeVerification = PayeeVerification;

            if (aContact == null || aOrder == null)
                throw new ArgumentNullException();
            var aScript = new FinScriptSendOrder(aOrder, sCustID);
            aScript.StartScript(aParentWindow, "Auftrag senden...", aContact);
            // return script object
            return aScript;
        }

        public static FinScriptSendOrder Execute(IWin32Window aParentWindow, 
                                                FinContact aContact, 
                                                FinOrder[] vOrders, 
                                                string sCustID, 
                                                IFinVerificationOfPayeeForm PayeeVerification)
        {
            payeeVerification = PayeeVerification;

            if (aContact == null || vOrders == null)
                throw new ArgumentNullException();
            var aScript = new FinScriptSendOrder(vOrders, sCustID);
            aScript.StartScript(aParentWindow, "Aufträge senden...", aContact);
            // return script object
            return aScript;
        }

        /// <summary>
        /// Called from OnRunScript, which FinScript runs on the banking thread, not on the docket
        /// window's thread.
        /// </summary>
        public bool ConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder, VopOption nVopOption, VopResult aVopResult)
        {
            return payeeVerification.ConfirmVerificationOfPayee(aContact, aOrder, nVopOption, aVopResult);
        }

        #region Data Members

        /// <summary>
        /// These values are compared with (int)aResult.Code in OnRunScript; any other code falls
        /// through to default and is left in aResult.
        /// </summary>
        private const int ResultCodeSuccess = 0;
        private const int ResultCodeVopContinue = 6;
        private const int ResultCodeVopConfirm = 7;

        private FinOrder[] m_vOrders;
        private string m_sCustID;
        #endregion
        private static IFinVerificationOfPayeeForm payeeVerification;
    }
}
