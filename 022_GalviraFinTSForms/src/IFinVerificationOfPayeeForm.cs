using System.Windows.Forms;
using Galvira.Sepa.VerificationOfPayee;

namespace Galvira.FinTS.Forms
{
    /// <summary>
    /// IFinVerificationOfPayeeForm
    /// </summary>
    public interface IFinVerificationOfPayeeForm
    {
        /// <summary>
        /// Displays the verification of payee result to the user
        /// </summary>
        /// <param name="aContact">FinContact</param>
        /// <param name="aOrder">FinOrder</param>
        /// <param name="nVopOption">VopOption</param>
        /// <param name="aVopResult">VopResult</param>
        /// <returns>bool Action confirmed by user</returns>
        bool ConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder, VopOption nVopOption, VopResult aVopResult);
    }
}
