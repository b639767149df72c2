/*
 * Wraps a FinTS banking session for the host program. The constructor writes the product
 * registration number and version into FinDialog's static settings. The contact folder is loaded
 * from and saved to streams. The Add methods queue orders in Orders, a map from contact to account
 * to order list. ExecuteOrder then sends each contact's orders in one batch through
 * FinScriptSendOrder and hands the results of movement, balance, statement and distribution-list
 * orders back to their Account objects. NewOrder must run before any Add method, AllOrders or
 * ExecuteOrder, and ClearTrace before any trace call, because Orders and traceText start out null.
 */
using Priletra.cash.FinTS.Forms;
using Galvira.FinTS;
using Galvira.FinTS.Banks;
using Galvira.FinTS.Forms;
using Galvira.Sepa;
using Galvira.Swift;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
// Galvira.FinTS.Forms defines these names too; Admin uses its own copies.
using FinAdmin = Priletra.cash.FinTS.Forms.FinAdmin;
using FinAdminMainForm = Priletra.cash.FinTS.Forms.FinAdminMainForm;
using FinScript = Priletra.cash.FinTS.Forms.FinScript;
using FinScriptSendOrder = Priletra.cash.FinTS.Forms.FinScriptSendOrder;

namespace Priletra.cash.fints
{
    public class Admin

    {
        /// <summary>
        /// Collects trace text; it stays null until ClearTrace runs, so _TraceLine and GetTrace
        /// need ClearTrace to have been called first.
        /// </summary>
        private StringBuilder traceText;

        /// <summary>
        /// Static, so one owner window is shared by every Admin instance; it parents the admin
        /// dialog and each send in _SendOrders.
        /// </summary>
        public static IWin32Window Win32Window { get; set; }
        public ContactFolder ContactFolder = new ContactFolder();
        /// <summary>
        /// Queued orders grouped first by contact and then by the Account they were added for; null
        /// until NewOrder, after which each Add method creates missing levels on demand.
        /// </summary>
        public Dictionary<Galvira.FinTS.FinContact, Dictionary<Account, List<FinOrder>>> Orders;

        /// <summary>
        /// ProductVersion is first parsed as a whole; only if that fails is its leading run of
        /// digits and dots tried, and in both cases only major.minor is kept.
        /// </summary>
        public Admin(string FinTsRegNo, string ProductVersion)
        {

            FinDialog.ProductRegisterNo = FinTsRegNo;

            // Assign product version
            if (Version.TryParse(ProductVersion, out var result))
            {
                FinDialog.ProductVersion = result.ToString(2);
            }
            else
            {
                // The match is taken from the first character, so "3.4.5-beta", which fails the
                // first parse, yields "3.4.5" and then "3.4"; an input starting with a letter
                // gives an empty match, which does not parse and leads to the exception below.
                var rgx = @"[0-9|.]*";
                var m = Regex.Match(ProductVersion, rgx);
                if (!(m.Success && Version.TryParse(m.Value, out result)))
                {
                    throw new ArgumentException("The ProductVersion '" + ProductVersion + "' is not valid.");
                }

                FinDialog.ProductVersion = result.ToString(2);
            }
        }


        private void _TraceLine(string sText)
        {
            traceText.AppendLine(sText);
        }

        /// <summary>
        /// Replaces the folder's contacts with ones rebuilt from the list of XML strings read from
        /// the stream, the same format SaveContactFolder writes.
        /// </summary>
        public void LoadContactFolder(Stream SerializedFolder)
        {
            // The strings must be stored before DeserializeContacts runs, because that method
            // rebuilds Contacts from them.
            this.ContactFolder.SerializedContacts = Serialization.GetObject<List<string>>(SerializedFolder);
            this.ContactFolder.DeserializeContacts();
        }

        /// <summary>
        /// Regenerates the XML strings from the current contacts before writing, so edits made in
        /// the admin dialog are included in the returned stream.
        /// </summary>
        public MemoryStream SaveContactFolder()
        {
            this.ContactFolder.SerializeContacts();
            return Serialization.GetStream<List<string>>(this.ContactFolder.SerializedContacts);
        }
        /// <summary>
        /// Reloads the bank list from the embedded resource on each call, then shows the admin form
        /// modally over Win32Window; it returns true however the dialog was closed.
        /// </summary>
        public bool ShowAdminDialog()
        {
            // Reads the file with BankNames and URLs
            var aFinBanksFile = new FinBanksFile();
            aFinBanksFile.Read(new System.IO.MemoryStream(Properties.Resources.FinBanks));

            // Create a new FinAdmin form to work through
            var aFinAdmin = new FinAdmin(ContactFolder, aFinBanksFile);

            // DefaultCaption is static, so this caption applies to every FinAdmin form shown
            // afterwards.
            FinAdmin.DefaultCaption = "Bankzugänge verwalten";

            var frmAdmin = new FinAdminMainForm(aFinAdmin);
            frmAdmin.ShowDialog(Win32Window);
            
            return true;
        }

        /// <summary>
        /// Builds a new Account for each account listed in each contact's UPD; contacts whose UPD
        /// is null contribute nothing, so the list can be empty even when contacts exist.
        /// </summary>
        public List<Account> GetAccounts()
        {
            var lBanks=new List<Account>();
            // Update contact collection in folder
            foreach (var aContact in ContactFolder.Contacts)
            {
                if (aContact.UPD != null)
                {
                    // For each contact, add received accounts
                    var UPDAccts = aContact.UPD.AcctInfos;

                    foreach (FinAcctInfo aAcctInfo in UPDAccts)
                    {
                        // The two holder-name parts are joined with a space and trimmed, so "Club"
                        // and an empty second part give "Club" rather than "Club ".
                        lBanks.Add(new Account(aContact, aAcctInfo,
                            aAcctInfo.AcctNo, aAcctInfo.BankCode, aAcctInfo.IBAN, aAcctInfo.BIC,
                            (aAcctInfo.AcctHolderName1 + " " + aAcctInfo.AcctHolderName2).Trim(),
                            aAcctInfo.AcctName, aAcctInfo.Acct.Currency));
                    }
                }
            }
            return lBanks;

        }

        /// <summary>
        /// Flattens every queued order across contacts and accounts, in dictionary enumeration
        /// order.
        /// </summary>
        public IEnumerable<FinOrder> AllOrders()
        {
            return Orders.SelectMany(x => x.Value).SelectMany(y => y.Value);

        }

        /// <summary>
        /// Discards all queued orders, including ones already executed, by replacing the whole map.
        /// </summary>
        public void NewOrder()
        {
            Orders = new Dictionary<FinContact, Dictionary<Account, List<FinOrder>>>();

        }

        public string GetTrace()
        {
            return traceText.ToString();

        }
        /// <summary>
        /// Starts an empty trace and must run before _TraceLine or GetTrace.
        /// </summary>
        public void ClearTrace()
        {
            traceText = new StringBuilder();
        }

        /// <summary>
        /// Adds a order to displaz the list of all distributed account statements
        /// </summary>
        /// <param name="Account"></param>
        public void AddDistOrderListOrder(Account Account, bool AllAccounts)
        {
            var DistOrderListBuilder = new FinDistOrderListBuilder(Account.FinContact);
            // Both date bounds are left at the default SwiftDate and the last argument is 0.
            var order = DistOrderListBuilder.Build(Account.FinAccount.Acct, AllAccounts, default(SwiftDate), default(SwiftDate), 0);

            // Files the order under the account's contact, then the account itself; calling this
            // twice queues two orders rather than replacing the first, and the same pattern recurs
            // in every Add method.
            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
        }

        /// <summary>
        /// OrderId and File go to the builder unchanged; the result is queued but not read back by
        /// ExecuteOrder.
        /// </summary>
        public void AddDistSignatureOrder(Account Account, string OrderId, FinDistFileInfo File)
        {
            var DistOrderListBuilder = new FinDistSignatureOrderBuilder(Account.FinContact);
            var order = DistOrderListBuilder.Build(Account.FinAccount.Acct, OrderId, File);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
        }




        /// <summary>
        /// Adds a balance order for the account
        /// </summary>
        /// <param name="Account"></param>
        public void AddBalanceOrder(Account Account, bool AllAccounts)
        {
            // Credit-card accounts get a credit-card balance order built from the account number,
            // and AllAccounts is used only in the other branch.
            if (Account.AccountClass == AccountClasses.CreditCard)
            {
                var CreditCardBal = new FinCreditCardBalBuilder(Account.FinContact);
                var order = CreditCardBal.Build(Account.FinAccount.Acct, Account.FinAccount.AcctNo);

                if (!Orders.ContainsKey(Account.FinContact))
                    Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

                if (!Orders[Account.FinContact].ContainsKey(Account))
                    Orders[Account.FinContact].Add(Account, new List<FinOrder>());

                Orders[Account.FinContact][Account].Add(order);
            }

            else
            {
                var builder = new FinAcctBalBuilder(Account.FinContact);
                var order = builder.Build(Account.FinAccount.Acct, AllAccounts);

                if (!Orders.ContainsKey(Account.FinContact))
                    Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

                if (!Orders[Account.FinContact].ContainsKey(Account))
                    Orders[Account.FinContact].Add(Account, new List<FinOrder>());

                Orders[Account.FinContact][Account].Add(order);
            }
        }

        /// <summary>
        /// When IsAccountRelated is false the builder receives no account, yet the order is still
        /// filed under Account, whose contact sends it. The order is returned so the caller can
        /// inspect it after ExecuteOrder.
        /// </summary>
        public FinOrder AddCustomerMessageOrder(Account Account, bool IsAccountRelated, string Subject, string Message, string Recipient)
        {
            var builder = new FinCustMsgBuilder(Account.FinContact);
            var order = builder.Build(IsAccountRelated ? Account.FinAccount.Acct : null, Message, Subject, Recipient);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }

        /// <summary>
        /// Returns the queued order; ExecuteOrder passes no result from this order type back to the
        /// Account.
        /// </summary>
        public FinOrder AddSepaSingleRemittOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaSingRemittBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, SepaDocument);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }

        public FinOrder AddSepaMultiRemittOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaMultRemittBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, SepaDocument);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }

        public FinOrder AddSepaMultiDirectDebitOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaSubmitPostdatedMultDirDebBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, SepaDocument);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }

        public FinOrder AddSepaDirectDebitOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaSubmitPostdatedSingDirDebBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, SepaDocument);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }



        public FinOrder AddSepaReclassAccountListOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaReclassAcctListBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, 0, null);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }

        public FinOrder AddSepaReclassOrder(Account Account, SepaDocument SepaDocument)
        {
            var builder = new FinSepaReclassBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, SepaDocument);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
            return order;
        }



        /// <summary>
        /// A missing FromDate leaves a default SwiftDate as the lower bound, while a missing ToDate
        /// becomes the current local time, so two nulls queue movements up to now.
        /// </summary>
        public void AddMovementOrder(Account Account, DateTime? FromDate, DateTime? ToDate)
        {
            var aFromDate = new SwiftDate();
            var aToDate = new SwiftDate();

            if (FromDate.HasValue)
                aFromDate = new SwiftDate(FromDate.Value);

            if (ToDate.HasValue)
                aToDate = new SwiftDate(ToDate.Value);
            else
                aToDate = new SwiftDate(DateTime.Now);


            // Credit-card accounts use the credit-card movements builder, which also takes the
            // account number; both branches request the same date range.
            if (Account.AccountClass == AccountClasses.CreditCard)
            {
                var builder = new FinCreditCardMvmtsBuilder(Account.FinContact);
                var order = builder.Build(Account.FinAccount.Acct, Account.FinAccount.AcctNo, aFromDate, aToDate, 0, null);

                if (!Orders.ContainsKey(Account.FinContact))
                    Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

                if (!Orders[Account.FinContact].ContainsKey(Account))
                    Orders[Account.FinContact].Add(Account, new List<FinOrder>());

                Orders[Account.FinContact][Account].Add(order);
            }
            else
            {
                var builder = new FinAcctMvmtsSpecifiedPeriodBuilder(Account.FinContact);
                var order = builder.Build(Account.FinAccount.Acct, false, aFromDate, aToDate, 0, null);

                if (!Orders.ContainsKey(Account.FinContact))
                    Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

                if (!Orders[Account.FinContact].ContainsKey(Account))
                    Orders[Account.FinContact].Add(Account, new List<FinOrder>());

                Orders[Account.FinContact][Account].Add(order);
            }
        }


        /// <summary>
        /// Request of documents from credit card institute
        /// </summary>
        public void AddAccountCreditCardStatementOrder(Account Account, string CreditCardNumber, string StatementID)
        {
            // The card number and statement id are passed through unchanged; ExecuteOrder feeds
            // results back only for FinCreditCardStmtListOrder, not for this statement order.
            var builder = new FinCreditCardStmtBuilder(Account.FinContact);
            var order = builder.Build(Account.FinAccount.Acct, CreditCardNumber, StatementID, 0, null);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);

        }

        public void AddAccountStatementOrder(Account Account, StatementFormat Format, int No, int Year)
        {
            var builder = new FinAcctStmtBuilder(Account.FinContact);

            FinAcctStmtFormat f = 0;

            // Maps the caller's StatementFormat onto the FinTS enum; any value without a case here
            // becomes 0 and is passed to Build as is.
            switch (Format)
            {
                case StatementFormat.ISO8583:
                    f = FinAcctStmtFormat.ISO8583;
                    break;
                case StatementFormat.MT940:
                    f = FinAcctStmtFormat.MT940;
                    break;
                case StatementFormat.PDF:
                    f = FinAcctStmtFormat.PDF;
                    break;
                default:
                    f = 0;
                    break;
            }

            var order = builder.Build(Account.FinAccount.Acct, f, No, Year, 0, null);

            if (!Orders.ContainsKey(Account.FinContact))
                Orders.Add(Account.FinContact, new Dictionary<Account, List<FinOrder>>());

            if (!Orders[Account.FinContact].ContainsKey(Account))
                Orders[Account.FinContact].Add(Account, new List<FinOrder>());

            Orders[Account.FinContact][Account].Add(order);
        }


        /// <summary>
        /// Sends every queued order first, then walks Orders again and passes each order of a
        /// result-bearing type to the Account it was filed under; SEPA, customer-message and
        /// signature orders fall to the default case. It returns true whenever it finishes, so
        /// failures show up only as exceptions.
        /// </summary>
        public bool ExecuteOrder(bool AutoCloseDialog, IFinVerificationOfPayeeForm payeeVerification, string PIN = null)
        {
            _SendOrders(AutoCloseDialog, PIN, payeeVerification);

            var Accounts = GetAccounts();


            // Because results are routed by the Account key the order was added with, the same
            // Account object the caller passed in receives the update.
            foreach (var Contact in Orders)
            {
                foreach (var Account in Contact.Value)
                {
                    foreach (var Order in Account.Value)
                    {
                        // Each case hands the typed order to the matching Update method of the
                        // account; movements and balances have separate overloads for bank and
                        // credit-card orders.
                        switch (Order)
                        {
                            case FinAcctMvmtsSpecifiedPeriod _:
                                {
                                    if (Order is FinAcctMvmtsSpecifiedPeriod o)
                                        Account.Key.UpdateMovements(o);
                                    break;
                                }
                            case FinCreditCardMvmts _:
                                {
                                    if (Order is FinCreditCardMvmts o)
                                        Account.Key.UpdateMovements(o);
                                    break;
                                }
                            case FinAcctBal _:
                                {
                                    if (Order is FinAcctBal o)
                                        Account.Key.UpdateBalances(o);
                                    break;
                                }
                            case FinCreditCardBal _:
                                {
                                    if (Order is FinCreditCardBal o)
                                        Account.Key.UpdateBalances(o);
                                    break;
                                }
                            case FinAcctStmtOrder _:
                                {
                                    if (Order is FinAcctStmtOrder o)
                                        Account.Key.UpdateStatements(o);
                                    break;
                                }
                            case FinCreditCardStmtListOrder _:
                                {
                                    if (Order is FinCreditCardStmtListOrder o)
                                        Account.Key.UpdateStatements(o);
                                    break;
                                }
                            case FinDistOrderList _:
                                {
                                    if (Order is FinDistOrderList o)
                                        Account.Key.UpdateDistOrderList(o);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Sends one batch per contact, with the orders of all that contact's accounts flattened
        /// into one array.
        /// </summary>
        private void _SendOrders(bool AutoCloseDialog, string PIN,
            IFinVerificationOfPayeeForm payeeVerification)
        {
            string aUserdataPath = null;

            foreach (var PaymentRecipient in Orders)
            {
                FinContact Contact = PaymentRecipient.Key;
                var OrderList = PaymentRecipient.Value.SelectMany(x => x.Value).ToArray();
                // The same PIN, possibly null, is written onto every contact before its send.
                Contact.PIN = PIN;
                // AutoCloseDocket is a static setting, so it is set again before each send.
                FinScript.AutoCloseDocket=AutoCloseDialog;

                FinScriptSendOrder.Execute(Admin.Win32Window, Contact, OrderList, aUserdataPath, payeeVerification);
            }
        }
    
}
}
