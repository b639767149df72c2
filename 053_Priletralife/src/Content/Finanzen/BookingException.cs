/*
 * Exception types for booking errors: BookingException is the general base, and
 * AccountNotExistException reports an account number that is missing from the current fiscal year.
 * Its message is built in the constructor from the BookingManager singleton, padding the number to
 * the configured account length and naming the year's Bezeichnung, so a current fiscal year must
 * be set when it is thrown.
 */
using System;

namespace Priletra.life.Content.Finanzen
{
    public class AccountNotExistException : BookingException
    {
        public AccountNotExistException(int Account)
            : base($"Das Konto {BookingManager.GetInstance().GetAccountNumber(Account)} existiert nicht im Wirtschaftsjahr {BookingManager.GetInstance().CurrentFiscalYear.Bezeichnung}.")
        {
            this.Account = Account;
        }
        public AccountNotExistException(int Account, Exception InnerException)
            : base($"Das Konto {BookingManager.GetInstance().GetAccountNumber(Account)} existiert nicht im Wirtschaftsjahr {BookingManager.GetInstance().CurrentFiscalYear.Bezeichnung}.", InnerException)
        {
            this.Account = Account;
        }
        public int Account { get; set; }
    }

    public class BookingException : Exception
    {
        public BookingException()
        {
        }
        public BookingException(string Message)
            : base(Message)
        {
        }
        public BookingException(string Message, Exception InnerException)
            : base(Message, InnerException)
        {
        }
    }
}
