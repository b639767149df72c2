/*
 * Account caches what one bank account has fetched through the FinTS library: booked movements,
 * credit-card movements, balances, statement streams, credit-card statement infos and
 * FinDistOrderInfo entries. Each Update method takes a finished library order object and folds its
 * result into the matching list. Each Get method returns the live field itself, so callers see
 * later updates. Movements, statements and order infos accumulate across calls until the matching
 * Clear method runs, while every UpdateBalances call replaces the balances. Parsing statements
 * also appends to the movement list. AccountBalance is the plain record that UpdateBalances fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galvira.FinTS;
using Galvira.Sepa;
using Galvira.Swift;
using Priletra.cash.FinTS.Forms;

namespace Priletra.cash.fints
{
    #region Class Account

    public class Account
    {
        public FinContact FinContact;
        public FinAcctInfo FinAccount;

        public string Konto;
        public string BLZ;
        public string IBAN;
        public string BIC;
        public string Inhaber;
        public string Name;
        public string Currency;
        public AccountClasses AccountClass;
        /// <summary>
        /// Holds parsed MT 940 messages from both UpdateMovements(FinAcctMvmtsSpecifiedPeriod) and
        /// UpdateStatements(FinAcctStmtOrder). Entries are only appended and never deduplicated, so
        /// fetching an overlapping period twice without ClearMovements yields repeated messages.
        /// </summary>
        List<Galvira.Swift.Swift9xxBase> LastMovements = new List<Galvira.Swift.Swift9xxBase>();
        private List<FinCreditCardMvmt> LastCreditCardMovements = new List<FinCreditCardMvmt>();
        readonly List<AccountBalance> LastBalances = new List<AccountBalance>();
        /// <summary>
        /// Keyed by the statement's from and to dates joined with "/". The streams belong to this
        /// object until ClearStatements closes them. Dictionary.Add throws ArgumentException if the
        /// same period key arrives twice, for example when statements are loaded again without
        /// clearing.
        /// </summary>
        readonly Dictionary<string, Stream> LastStatements = new Dictionary<string, Stream>();
        readonly List<FinCreditCardStmtInfo> LastCreditCardStatements = new List<FinCreditCardStmtInfo>();
        readonly List<FinDistOrderInfo> LastOrderInfos = new List<FinDistOrderInfo>();

        public Account(FinContact FinContact, FinAcctInfo FinAccount, string Konto, string BLZ, string IBAN, string BIC, string Inhaber, string Name, string Currency)
        {
            this.FinContact = FinContact;
            this.FinAccount = FinAccount;
            this.Konto = Konto;
            this.BLZ = BLZ;
            this.IBAN = IBAN;
            this.BIC = BIC;
            this.Inhaber = Inhaber;
            this.Name = Name;
            this.Currency = Currency;
            // The library's numeric type class is cast straight to the enum, so a value with no
            // matching AccountClasses member is kept as an unnamed enum value.
            this.AccountClass = (AccountClasses)FinAccount.AcctTypeClass;
        }

        public List<Swift9xxBase> GetMovements()
        {
            return LastMovements;
        }
        public List<FinCreditCardMvmt> GetCreditCardMovements()
        {
            return LastCreditCardMovements;
        }
        /// <summary>
        /// Reads only the booked transactions. A null BookedTrans leaves the list unchanged, and
        /// any messages found are appended.
        /// </summary>
        public void UpdateMovements(FinAcctMvmtsSpecifiedPeriod AcctMvmts)
        {
            Swift9xxBase[] _msgArray = null;

            SwiftStatementReader BookedTrans = AcctMvmts.BookedTrans;    // Gebuchte Umsätze (MT 940)

            if (BookedTrans != null)
            {
                _msgArray = Swift9xxBase.ReadAllMessages(BookedTrans, 940);
            }

            if (_msgArray != null)
            {
                foreach (Swift9xxBase msg in _msgArray)
                {
                    LastMovements.Add(msg);
                }
            }
        }
        /// <summary>
        /// Appends to earlier credit-card movements. A null movement list from the order is
        /// ignored.
        /// </summary>
        public void UpdateMovements(FinCreditCardMvmts Order)
        {
            if(Order.CreditCardMvmts != null)
                LastCreditCardMovements.AddRange(Order.CreditCardMvmts);
        }
        public void ClearMovements()
        {
            LastMovements.Clear();
            LastCreditCardMovements.Clear();
        }
        public List<AccountBalance> GetBalances()
        {
            return LastBalances;
        }
        /// <summary>
        /// Replaces all balances with at most one entry, built from the card number and its
        /// balance. A null Balance leaves the list empty.
        /// </summary>
        public void UpdateBalances(FinCreditCardBal Order)
        {
            LastBalances.Clear();

            if(Order.Balance != null)
            {
                LastBalances.Add(new AccountBalance());
                LastBalances.Last().AccountNumber = Order.CreditCardNumber;
                LastBalances.Last().CurrentBalance = Order.Balance.DecValue;
                LastBalances.Last().CurrentBalanceDate = Order.Balance.Date.ToDateTime();
            }
        }
        /// <summary>
        /// Clears first, then adds one AccountBalance per balance the bank returned.
        /// </summary>
        public void UpdateBalances(FinAcctBal Order)
        {
            LastBalances.Clear();
            var orderBalances = Order.AcctBals;

            if (orderBalances != null)
            {
                foreach (var balance in orderBalances)
                {
                    LastBalances.Add(new AccountBalance());
                    // Falls back to the order account's IBAN when the balance entry carries none.
                    // If OrderAcct is null as well, the number becomes null.
                    LastBalances.Last().AccountNumber = String.IsNullOrEmpty(balance.Account.IBAN) ? Order.OrderAcct?.IBAN : balance.Account.IBAN;
                    LastBalances.Last().CurrentBalance = balance.CurrentBal.DecValue;
                    LastBalances.Last().CurrentBalanceDate = balance.CurrentBal.Date.ToDateTime();
                    // Without a balance that includes pending transactions, those fields keep
                    // their defaults of 0 and DateTime.MinValue.
                    if (balance.IncludingPendingTransBal != null)
                    {
                        LastBalances.Last().IncludingPendingTransactionsBalance = balance.IncludingPendingTransBal.DecValue;
                        LastBalances.Last().IncludingPendingTransactionsBalanceDate = balance.IncludingPendingTransBal.Date.ToDateTime();
                    }
                }
            }
        }
        public Dictionary<string, Stream> GetStatements()
        {
            return LastStatements;
        }
        public List<FinCreditCardStmtInfo> GetCreditCardStatements()
        {
            return LastCreditCardStatements;
        }

        /// <summary>
        /// Closes each stored stream before dropping it. LastMovements, which statements also fed,
        /// is left as it is.
        /// </summary>
        public void ClearStatements()
        {
            foreach (var pair in LastStatements)
            {
                if (pair.Value != null)
                    pair.Value.Close();
            }
            LastStatements.Clear();
            LastCreditCardStatements.Clear();
        }
        public void UpdateStatements(FinAcctStmtOrder Order)
        {
            // Alle Kontoauszüge im Speicher ablegen und die Umsätze (MT 940) auslesen
            foreach (FinAcctStmt stmt in Order.AcctStmts)
            {
                // Wraps the buffer's slice from Offset for Length bytes without copying it.
                MemoryStream memStm = new MemoryStream(stmt.StmtBuffer.Bytes, stmt.StmtBuffer.Offset,
                                                            stmt.StmtBuffer.Length);
                LastStatements.Add(stmt.FromDate.ToString() + "/" + stmt.ToDate.ToString(), memStm);

                // Makes sure parsing starts at the beginning of the slice.
                memStm.Position = 0;
                Swift9xxBase[] msgArray = Swift9xxBase.ReadAllMessages(memStm, 940);

                foreach (Swift9xxBase msg in msgArray)
                {
                    LastMovements.Add(msg);
                }
                // Rewinds after parsing so that readers of GetStatements start at the first byte
                // instead of the end.
                memStm.Position = 0;
            }
        }
        public void UpdateStatements(FinCreditCardStmtListOrder Order)
        {
            if (Order.CreditCardStmtInfos != null)
                LastCreditCardStatements.AddRange(Order.CreditCardStmtInfos);
        }
        public void UpdateDistOrderList(FinDistOrderList Order)
        {
            if (Order.OrderInfos != null)
                LastOrderInfos.AddRange(Order.OrderInfos);
        }
        public IEnumerable<FinDistOrderInfo> GetOrders()
        {
            return LastOrderInfos;
        }
        public void ClearOrderInfos()
        {
            LastOrderInfos.Clear();
        }
    }
    #endregion Class Account

    #region class AccountBalance

    /// <summary>
    /// Filled only by Account.UpdateBalances. The two pending-transaction fields are set only when
    /// the bank supplied such a balance.
    /// </summary>
    public class AccountBalance
    {
        public string AccountNumber;
        public decimal CurrentBalance;
        public DateTime CurrentBalanceDate;
        public decimal IncludingPendingTransactionsBalance;
        public DateTime IncludingPendingTransactionsBalanceDate; // describes the moment of time until pending transactions are included in the balance
    }
    #endregion class AccountBalance

}
