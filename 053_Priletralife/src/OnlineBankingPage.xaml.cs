using System;
using static Priletra.common.MainClass;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using seltania.controlsWPF;
using Priletra.cash.fints;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Priletra.life.Types.SessionObjects;
using Priletra.Navigator;
using Priletra.Resources;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Galvira.FinTS;
using Galvira.FinTS.Forms;
using Galvira.FinTS.Online;
using Galvira.Sepa.VerificationOfPayee;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für OnlineBankingPage.xaml
    /// </summary>
    public partial class OnlineBankingPage : BasePage, IFinVerificationOfPayeeForm
    {
        /// <summary>
        /// Commands created with a text argument carry a pipe-separated name, title and description
        /// and the owning page type; GotoAccountCommand and EditCommand are created without one.
        /// </summary>
        public static RoutedCommand GotoAccountCommand = new RoutedCommand();
        public static RoutedCommand GetAccountStatementCommand = new RoutedCommand("GetAccountStatementCommand|Umsätze holen|Ermöglicht das Holen von Kontoumsätzen.", typeof(OnlineBankingPage));
        public static RoutedCommand GetOrderListCommand = new RoutedCommand("GetOrderListCommand|Ausstehende Aufträge|Ermöglicht es, ausstehende Aufträge zu holen, freizugeben und zu löschen.", typeof(OnlineBankingPage));
        public static RoutedCommand UpdateSaldoCommand = new RoutedCommand("UpdateSaldoCommand|Saldo aktualisieren|Ermöglicht das Holen und Aktualisieren des Kontosaldos.", typeof(OnlineBankingPage));
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand SepaCommand = new RoutedCommand("SepaCommand|Zahlungsverkehr|Ermöglicht es Sepa-Lastschriften und -Überweisungen zu generieren.", typeof(OnlineBankingPage));

        /// <summary>
        /// Page-wide state taken from the XAML resources in the constructor; it holds the account
        /// list, the selected account and the statement number and year fields that
        /// ElectronicBanking reads and resets.
        /// </summary>
        readonly OnlineBankingViewModel ViewModel;

        #region Konstruktor

        public OnlineBankingPage()
        {
            // Must run first so that EditWindow, PrintOptionWindow and the "ViewModel" resource
            // exist before the handlers are attached and FindResource is called.
            InitializeComponent();

            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            PrintOptionWindow.OkButtonClicked += PrintoptionWindow_OkButtonClicked;
            PrintOptionWindow.CloseButtonClicked += PrintoptionWindow_CloseButtonClicked;

            // The cast throws if the resource is missing or of another type, which would abort
            // page construction.
            ViewModel = (OnlineBankingViewModel)FindResource("ViewModel");
            ViewModel.SetParentPage(this);

            // Win32Window is static on Admin, so each newly constructed page replaces the value
            // with a wrapper around the current application main window.
            Priletra.cash.fints.Admin.Win32Window = new Wpf32Window(System.Windows.Application.Current.MainWindow);
        }

        #endregion

        #region Routed Commands
        #region Seite



        /// <summary>
        /// Both overloads return Keine regardless of page name, rights guard or change flag, so the
        /// page reports no rights responsibility.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Ermittelt die Rechtezuständigkeit der Seite
        /// </summary>
        /// <param name="ChangeRights"></param>
        /// <returns></returns>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }
        #endregion

        #region GotoAccountCommand

        void GotoAccountCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is cast twice; CanExecute guarantees it is a Bankverbindungen, so the
            // navigation passes its ID as the only argument and builds the tab title from
            // "Kontomanager " plus the account's Bezeichnung.
            MainModule.NavigateTo(typeof(KontomanagerPage), new object[] { ((Bankverbindungen)e.Parameter).ID }, "Kontomanager " + ((Bankverbindungen)e.Parameter).Bezeichnung);
        }

        void GotoAccountCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null parameter already fails the type test, so the command is enabled only for an
            // actual Bankverbindungen object.
            e.CanExecute = e.Parameter != null && e.Parameter is Bankverbindungen;
        }

        #endregion
        #region GetAccountStatementCommand

        /// <summary>
        /// With a Bankverbindungen parameter only that account is fetched; with any other parameter
        /// every account flagged IsOnlineKonto is used. The list is parked in EditWindow.Tag and
        /// read back by EditWindow_OkButtonClicked, which validates the statement number and year
        /// before calling ElectronicBanking with Kontoumsatzliste.
        /// </summary>
        void GetAccountStatementCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<Bankverbindungen> Entries = new List<Bankverbindungen>();
            if (e.Parameter is Bankverbindungen)
            {
                Entries.Add((Bankverbindungen)e.Parameter);
            }
            else
                Entries = ViewModel.Options.Bankverbindungen.Where(x => x.IsOnlineKonto).ToList();

            EditWindow.Tag = Entries;
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Add);
        }

        /// <summary>
        /// Enabled for a single online account, or without an account parameter when at least one
        /// loaded account is an online account; ViewModel is checked because CanExecute can be
        /// queried before the constructor assigns it.
        /// </summary>
        void GetAccountStatementCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is Bankverbindungen)
            {
                Bankverbindungen accnt = e.Parameter as Bankverbindungen;
                e.CanExecute = accnt != null && accnt.IsOnlineKonto;
            }
            else
                e.CanExecute = ViewModel != null && ViewModel.Options.Bankverbindungen.Any(x => x.IsOnlineKonto);

        }

        #endregion
        #region GetOrderListCommand

        /// <summary>
        /// Chooses accounts the same way as the statement command but runs ElectronicBanking
        /// directly with ListeAbrufen, which queries pending distributed orders and lets the user
        /// release them.
        /// </summary>
        void GetOrderListCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<Bankverbindungen> Entries = new List<Bankverbindungen>();
            if (e.Parameter is Bankverbindungen)
            {
                Entries.Add((Bankverbindungen)e.Parameter);
            }
            else
                Entries = ViewModel.Options.Bankverbindungen.Where(x => x.IsOnlineKonto).ToList();

            ElectronicBanking(this, db, ViewModel, Raldero.Types.Enums.ElectronicBankingOrders.ListeAbrufen, Entries);
        }

        void GetOrderListCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is Bankverbindungen)
            {
                Bankverbindungen accnt = e.Parameter as Bankverbindungen;
                e.CanExecute = accnt != null && accnt.IsOnlineKonto;
            }
            else
                e.CanExecute = ViewModel != null && ViewModel.Options.Bankverbindungen.Any(x => x.IsOnlineKonto);
        }

        #endregion
        #region UpdateSaldoCommand

        /// <summary>
        /// Collects the accounts like the other commands and runs ElectronicBanking with
        /// BenachrichtigungenAbrufen, which queues both a movement order and a balance order for
        /// each account.
        /// </summary>
        void UpdateSaldoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<Bankverbindungen> Entries = new List<Bankverbindungen>();
            if (e.Parameter is Bankverbindungen)
            {
                Entries.Add((Bankverbindungen)e.Parameter);
            }
            else
                Entries = ViewModel.Options.Bankverbindungen.Where(x => x.IsOnlineKonto).ToList();

            if (object.Equals(e.Parameter, "BankNotices"))
                ElectronicBanking(this, db, ViewModel, Raldero.Types.Enums.ElectronicBankingOrders.BenachrichtigungenAbrufen, Entries);
            else
                ElectronicBanking(this, db, ViewModel, Raldero.Types.Enums.ElectronicBankingOrders.BenachrichtigungenAbrufen, Entries);
        }

        void UpdateSaldoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is Bankverbindungen)
            {
                Bankverbindungen accnt = e.Parameter as Bankverbindungen;
                e.CanExecute = accnt != null && accnt.IsOnlineKonto;
            }
            else
                e.CanExecute = ViewModel != null && ViewModel.Options.Bankverbindungen.Any(x => x.IsOnlineKonto);
        }

        /// <summary>
        /// Casting to BasePage makes the call resolve to the shared implementation; at execution
        /// time the page is cast to IFinVerificationOfPayeeForm, which this page implements.
        /// </summary>
        internal static void ElectronicBanking(OnlineBankingPage ParentPage, QlDataContext db, OnlineBankingViewModel ViewModel, Raldero.Types.Enums.ElectronicBankingOrders OrderType, IEnumerable<Bankverbindungen> Entries, Action EndAction = null, List<KeyValuePair<Bankverbindungen, FinDistOrderInfo>> DistOrders = null)
        {
            ElectronicBanking((BasePage)ParentPage, db, ViewModel, OrderType, Entries, EndAction, DistOrders);
        }

        /// <summary>
        /// Same forwarding for the account manager page; the later cast to
        /// IFinVerificationOfPayeeForm throws InvalidCastException if the passed page does not
        /// implement that interface.
        /// </summary>
        internal static void ElectronicBanking(KontomanagerPage ParentPage, QlDataContext db, OnlineBankingViewModel ViewModel, Raldero.Types.Enums.ElectronicBankingOrders OrderType, IEnumerable<Bankverbindungen> Entries, Action EndAction = null, List<KeyValuePair<Bankverbindungen, FinDistOrderInfo>> DistOrders = null)
        {
            ElectronicBanking((BasePage)ParentPage, db, ViewModel, OrderType, Entries, EndAction, DistOrders);
        }

        /// <summary>
        /// Runs one banking dialog for all given accounts: it resolves each account against the
        /// contact folder, queues the orders for OrderType, executes them once, and then either
        /// walks pending orders (ListeAbrufen), reports a release (AuftragFreigeben) or integrates
        /// movements and balances in the background. EndAction runs only after a successful
        /// integration, and DistOrders is read only by AuftragFreigeben.
        /// </summary>
        internal static void ElectronicBanking(BasePage ParentPage, QlDataContext db, OnlineBankingViewModel ViewModel, Raldero.Types.Enums.ElectronicBankingOrders OrderType, IEnumerable<Bankverbindungen> Entries, Action EndAction = null, List<KeyValuePair<Bankverbindungen, FinDistOrderInfo>> DistOrders = null)
        {
            // An empty stored contact folder means no bank access has been set up; the else branch
            // then only shows a warning and queues nothing.
            if (!string.IsNullOrEmpty(App.ClientDbSettings.CashFinTsData))
            {
                bool ab_ersten_umsatz = false;
                // Holding left Ctrl when the command starts asks whether to fetch every movement
                // the bank holds; on OK the movement orders below get no start date instead of the
                // latest stored value date.
                if (Keyboard.IsKeyDown(Key.LeftCtrl))
                    ab_ersten_umsatz = Msg.Show("Online-Banking", "Umsätze abrufen", "Sie haben die STRG-Taste gehalten. Diese Funktion holt alle beim kontoführenden Institut verfügbaren Umsätze und gleicht diese mit denen in der Datenbank ab. Dies kann auch eine längere Zeit in Anspruch nehmen. Sollen wirklich alle Umsätze abgerufen werden?", MsgButtons.OKCancel, MsgIcons.Frage) == MsgResult.OK;

                // The Admin is built from the registration number and software version, and the
                // contact folder is decoded from the base64 setting; invalid base64 makes
                // Convert.FromBase64String throw FormatException before any order is queued.
                Admin admin = new Admin(App.ClientDbSettings.CashFinTsRegNo, App.Settings.SoftwareVersion);
                admin.LoadContactFolder(new MemoryStream(Convert.FromBase64String(App.ClientDbSettings.CashFinTsData)));
                // Filled by the background step and read later on the dispatcher thread once that
                // step has finished.
                List<AccountBalance> Balances = new List<AccountBalance>();

                List<Account> AllAccounts = admin.GetAccounts();

                // Starts a fresh order batch; every Add* call in the loop queues into it until
                // ExecuteOrder runs them.
                admin.NewOrder();

                foreach (Bankverbindungen Entry in Entries)
                {
                    // An account without a matching bank access throws here, aborting the whole
                    // run before anything is sent, even for accounts already queued.
                    Account acct = AllAccounts.FirstOrDefault(x => IsSameAccount(Entry, x));

                    if (acct == null)
                        throw new InvalidOperationException("Zum Konto '" + Entry.Bezeichnung + "' wurden keine Bankparameter gefunden.");

                    DateTime? valuta = null;
                    // The latest non-deleted value date is the start for fetching movements. A
                    // value date in the future is clamped to today, so for an account whose newest
                    // entry is dated next week the fetch starts today; an account without entries
                    // leaves valuta null.
                    lock (db)
                    {
                        if (db.BankverbindungenUmsätze.Any(x => x.BankverbindungID == Entry.ID && x.TechDaten.Geloescht == false))
                        {
                            valuta = db.BankverbindungenUmsätze.Where(y => y.BankverbindungID == Entry.ID && y.TechDaten.Geloescht == false).Max(y => y.Valuta);
                            if (valuta.HasValue)
                                if (valuta.Value > DateTime.Now.Date)
                                    valuta = DateTime.Now.Date;
                        }
                    }

                    switch (OrderType)
                    {
                        case Raldero.Types.Enums.ElectronicBankingOrders.ListeAbrufen:
                            admin.AddDistOrderListOrder(acct, false);
                            break;
                        case Raldero.Types.Enums.ElectronicBankingOrders.Kontoumsatzliste:
                            // LastStatement sets year and both numbers to 0, so the loop below
                            // runs once with number 0 and year 0.
                            if (ViewModel.LastStatement)
                            {
                                ViewModel.StatementYear = 0;
                                ViewModel.StatementNumberFrom = 0;
                                ViewModel.StatementNumberTo = 0;
                            }

                            // A missing upper number means a single statement; for From 3 and To 5
                            // the loop queues statements 3, 4 and 5.
                            if (!ViewModel.StatementNumberTo.HasValue)
                                ViewModel.StatementNumberTo = ViewModel.StatementNumberFrom;

                            for (int i = ViewModel.StatementNumberFrom; i <= ViewModel.StatementNumberTo.Value; i++)
                            {
                                // For Kontoklasse 5 a credit card statement order for the account
                                // number is queued on each pass instead, and the loop index is not
                                // used.
                                if (Entry.Konto.Kontoklasse == 5)
                                    admin.AddAccountCreditCardStatementOrder(acct, acct.FinAccount.AcctNo, "");
                                else
                                    admin.AddAccountStatementOrder(acct, StatementFormat.MT940, i, ViewModel.StatementYear);
                            }
                            break;
                        case Raldero.Types.Enums.ElectronicBankingOrders.KontostandAbrufen:
                            admin.AddBalanceOrder(acct, false);
                            break;
                        case Raldero.Types.Enums.ElectronicBankingOrders.UmsatzAbrufen:
                            // valuta is passed as the start date unless Ctrl was held, in which
                            // case the start is null.
                            admin.AddMovementOrder(acct, !ab_ersten_umsatz ? valuta : (DateTime?)null, null);
                            break;
                        case Raldero.Types.Enums.ElectronicBankingOrders.BenachrichtigungenAbrufen:
                            admin.AddMovementOrder(acct, !ab_ersten_umsatz ? valuta : (DateTime?)null, null);
                            admin.AddBalanceOrder(acct, false);
                            break;
                        case Raldero.Types.Enums.ElectronicBankingOrders.AuftragFreigeben:
                            // Only orders in DistOrders whose account IBAN equals this bank
                            // access's IBAN get a signature order, keyed by the order ID and file
                            // info chosen during the ListeAbrufen step; DistOrders must therefore
                            // be passed for this order type.
                            Account Acc = AllAccounts.FirstOrDefault(x => IsSameAccount(Entry, x));

                            foreach (var Do in DistOrders.Where(x => Acc.FinAccount.Acct.IBAN == x.Value.Account.IBAN))
                                admin.AddDistSignatureOrder(acct, Do.Value.OrderID, Do.Value.FileInfo);

                            break;
                    }
                }

                // A stored PIN is decrypted just before execution; if decryption throws, Pin stays
                // null and ExecuteOrder receives null.
                string Pin = null;
                if (!string.IsNullOrEmpty(App.ClientDbSettings.CashFinTsPin))
                {
                    ViewModel.SetBusy("PIN wird entschlüsselt...");
                    try
                    {
                        Pin = Priletra.Security.Crypto.Decrypt(App.ClientDbSettings.CashFinTsPin);
                    }
                    catch (Exception)
                    {
                    }
                }

                ViewModel.SetBusy("Warte auf Beendigung des Transaktionsdialogs...");
                // Clearing the trace first makes GetTrace, which the failure dialog below
                // attaches, hold only this run's dialog.
                admin.ClearTrace();
                // The result handling below reads the accounts' orders, movements and balances, so
                // it depends on this call having finished; payee verification questions come back
                // through ConfirmVerificationOfPayee of the parent page.
                admin.ExecuteOrder(false, (IFinVerificationOfPayeeForm)ParentPage, Pin);
                Pin = null; // clear
                ViewModel.ClearBusy();

                // Walks the pending orders of every account after the list fetch and asks per
                // order whether to release ("Freigeben") or ignore it.
                if (OrderType == Raldero.Types.Enums.ElectronicBankingOrders.ListeAbrufen)
                {
                    MainModule.ActivateSplashScreen("Aufträge werden aufbereitet...", true, true, SplashScreenPosition.CenterPage);
                    bool found = false;
                    // A list, not a dictionary: one connection may have several pending orders.
                    List<KeyValuePair<Bankverbindungen, FinDistOrderInfo>> Orders = new List<KeyValuePair<Bankverbindungen, FinDistOrderInfo>>();

                    foreach (Bankverbindungen Entry in Entries)
                    {
                        Account acct = AllAccounts.FirstOrDefault(x => IsSameAccount(Entry, x));
                        if (acct == null)
                            throw new InvalidOperationException("Zum Konto '" + Entry.Bezeichnung + "' wurden keine Bankparameter gefunden.");

                        // A null or empty result counts as no pending orders for this account.
                        IEnumerable<FinDistOrderInfo> dos = acct.GetOrders();
                        if (dos != null && dos.Any())
                        {
                            found = true;
                            foreach (FinDistOrderInfo Do in dos)
                            {
                                if (Msg.Show("Online-Banking", "Auftragsfreigabe",
                                    $"Es liegt ein Auftrag zum Konto <b>{Do.Account.IBAN}</b> ({Do.Account.HolderName}) vor.<br/><br/>{Do.FileInfo.OriginatorName} vom {Do.FileInfo.CreationTimestamp:d}<br/>{Do.FileInfo.NumberOfTransactions} Transaktionen<br/>{Do.FileInfo.ControlSum.Value} {Do.FileInfo.ControlSum.Currency}<br/><br/>Wie möchten Sie fortfahren?",
                                    new MsgCustomButtons(MsgButtons.OKCancel, "Freigeben", "Ignorieren"), MsgIcons.Frage) == MsgResult.OK)
                                    Orders.Add(new KeyValuePair<Bankverbindungen, FinDistOrderInfo>(Entry, Do));
                            }
                        }
                        // Clears the account's cached order information whether or not orders were
                        // found.
                        acct.ClearOrderInfos();
                    }
                    MainModule.DeactivateSplashScreen();

                    // With no orders at all an info is shown; if orders exist but all were ignored
                    // nothing else happens; otherwise a second ElectronicBanking run with
                    // AuftragFreigeben sends signatures for the chosen pairs over a newly built
                    // Admin.
                    if (!found)
                        Msg.Show("Online-Banking", "Auftragsinfo", "Es liegen keine ausstehende Aufträge vor");
                    else
                        if (Orders.Any())
                        ElectronicBanking(ParentPage, db, ViewModel, Raldero.Types.Enums.ElectronicBankingOrders.AuftragFreigeben, Entries, null, Orders);
                }
                else
                {
                    // A release run only shows a generic notice; the individual order results are
                    // not read in this branch.
                    if (OrderType == Raldero.Types.Enums.ElectronicBankingOrders.AuftragFreigeben)
                    {
                        Msg.Show("Online-Banking", "Auftragsinfo", "Die Aufträge wurden freigegeben, sofern kein Fehler vorlag.");
                    }
                    else
                    {
                        // Statement, movement, balance and notice runs integrate their data on a
                        // background thread and finish on the dispatcher; the splash screen stays
                        // up until the completion callback closes it.
                        MainModule.ActivateSplashScreen("Kontoumsätze werden übernommen...", true, true, SplashScreenPosition.CenterPage);

                        Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(Parameter =>
                        {
                            // Result is overwritten per account, so only the last account's
                            // integration result is returned; the completion step only tests
                            // whether it is an Exception.
                            SwiftIntegrateResult Result = new SwiftIntegrateResult();

                            foreach (Bankverbindungen Entry in Entries)
                            {
                                Account acct = AllAccounts.FirstOrDefault(x => IsSameAccount(Entry, x));

                                if (acct == null)
                                    throw new InvalidOperationException("Zum Konto '" + Entry.Bezeichnung + "' wurden keine Bankparameter gefunden.");

                                // Credit card accounts deliver card movements, materialised to an
                                // array; all other classes deliver regular movements. Both are
                                // integrated into the entry with the source tag "ONLINE".
                                if (acct.AccountClass == AccountClasses.CreditCard)
                                    Result = SepaWizardWindow.IntegrateNewMovements(acct.GetCreditCardMovements().ToArray(), Entry, "ONLINE");
                                else
                                    Result = SepaWizardWindow.IntegrateNewMovements(acct.GetMovements(), Entry, "ONLINE");

                                acct.ClearMovements(); // Clear Belegte Speicher
                                acct.ClearStatements();

                                // Balances are collected before the next account is handled and
                                // are applied only after the background step succeeds.
                                Balances.AddRange(acct.GetBalances());
                            }

                            return Result;
                        }, ResultObj =>
                        {
                            MainModule.DeactivateSplashScreen();

                            // The completion callback treats an Exception object as failure of the
                            // background step and shows it together with the Admin trace wrapped
                            // in a BankingTransactionException.
                            if (ResultObj is Exception)
                            {
                                Msg.Show("Online-Banking", "Datenabruf fehlgeschlagen", "Die Daten konnten nicht vom kontoführenden Institut abgerufen werden. Überprüfen Sie das Protokoll in der Fehleranalyse. Wenden Sie sich ggfs. an Ihr kontoführendes Institut oder den Support.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, new BankingTransactionException(admin.GetTrace(), ResultObj as Exception));
                            }
                            else
                            {
                                foreach (var Balance in Balances)
                                {
                                    // A balance is matched to an entry by IBAN, or for class 5 by
                                    // account number; the first matching entry is updated and
                                    // unmatched balances are dropped.
                                    var Bank = Entries.FirstOrDefault(x => x.Konto.IBAN == Balance.AccountNumber || (x.Konto.Kontoklasse == 5 && x.Konto.Nummer == Balance.AccountNumber));
                                    if (Bank != null)
                                    {
                                        Bank.LastSaldo = Balance.CurrentBalance;
                                        Bank.LastSaldoDate = Balance.CurrentBalanceDate;
                                    }
                                }
                                // Saves the page so that the updated LastSaldo values are
                                // persisted before the contact folder is written back.
                                ParentPage.SavePage(false, false);
                                // The Admin's contact folder is serialised back into the client
                                // setting and saved, so that state changed during this run is used
                                // by the next Admin; this happens only when the background step
                                // succeeded.
                                App.ClientDbSettings.CashFinTsData = Convert.ToBase64String(admin.SaveContactFolder().ToArray());
                                App.ClientDbSettings.Save();
                                EndAction?.Invoke();
                            }

                            // Runs on both success and failure, reloading the account list for the
                            // currently selected connection.
                            ParentPage.RefreshData(null, true);
                        }, null);
                    }
                }
            }
            else
            {
                Msg.Show("Online-Banking", "Keine Bankparameter eingerichtet", "Es sind bisher keine Bankkonten für das Online-Banking eingerichtet. Starten Sie die Aktion \"Bankzugänge verwalten\", um die Konten einzurichten.", MsgButtons.OK, MsgIcons.Warnung);
            }
        }

        /// <summary>
        /// Credit card and building savings accesses match by account number; any access with an
        /// IBAN also matches when it equals the entry's IBAN in plain or formatted form. An access
        /// of another class without an IBAN never matches.
        /// </summary>
        static bool IsSameAccount(Bankverbindungen Entry, Account Account)
        {
            return ((Account.AccountClass == AccountClasses.CreditCard && Account.Konto == Entry.Konto.Nummer) || (Account.AccountClass == AccountClasses.BuildingSaving && Account.Konto == Entry.Konto.Nummer)) ||
                (Account.IBAN != null && ((Account.IBAN == Entry.Konto.IBAN) || (Account.IBAN == Entry.Konto.FormattedIBAN)));
        }
        #endregion
        #region Sepa Command

        /// <summary>
        /// Wraps a single order in a one-element array and forwards it to the list overload.
        /// </summary>
        internal static void SendTransaktionen(IFinVerificationOfPayeeForm PayeeVerification, QlDataContext db, ViewModelBase ViewModel, Bankverbindungen SourceAccount, KontomanagerAuftragViewModel Auftrag)
        {
            SendTransaktionen(PayeeVerification, db, ViewModel, SourceAccount, new KontomanagerAuftragViewModel[] { Auftrag });
        }

        /// <summary>
        /// Validates the arguments, loads the contact folder and finds the bank accesses whose IBAN
        /// equals the source account's IBAN exactly; the formatted IBAN and the account number are
        /// not used here, unlike IsSameAccount.
        /// </summary>
        internal static void SendTransaktionen(IFinVerificationOfPayeeForm PayeeVerification, QlDataContext db, ViewModelBase ViewModel, Bankverbindungen SourceAccount, IEnumerable<KontomanagerAuftragViewModel> Aufträge)
        {
            if (db == null)
                throw new ArgumentNullException(nameof(db));
            if (ViewModel == null)
                throw new ArgumentNullException(nameof(ViewModel));
            if (SourceAccount == null)
                throw new ArgumentNullException(nameof(SourceAccount));
            if (Aufträge == null)
                throw new ArgumentNullException(nameof(Aufträge));

            ViewModel.SetBusy("Onlinebanking wird initialisiert...");
            Admin admin = new Admin(App.ClientDbSettings.CashFinTsRegNo, App.Settings.SoftwareVersion);
            admin.LoadContactFolder(new MemoryStream(Convert.FromBase64String(App.ClientDbSettings.CashFinTsData)));

            Account[] SourceAccounts = admin.GetAccounts().Where(x => x.IBAN == SourceAccount.Konto.IBAN).ToArray();

            // No access clears the busy state and throws; one access sends at once while the busy
            // text from above is still shown; several accesses open a selection dialog.
            switch (SourceAccounts.Length)
            {
                case 0:
                    ViewModel.ClearBusy();
                    throw new ArgumentNullException("Account", "Zu dem Quellkonto " + SourceAccount.Konto.IBAN + " existiert kein Bankzugang. ");
                case 1:
                    SendTransaktionen(PayeeVerification, admin, SourceAccounts.First(), db, ViewModel, SourceAccount, Aufträge);
                    break;
                default:
                    // Keys are the Account objects and values are the display texts, naming card
                    // or account, the IBAN or else the number, and whether the medium is PIN/TAN,
                    // a key file or something else.
                    Dictionary<object, object> Choices = new Dictionary<object, object>();
                    foreach (Account acct in SourceAccounts)
                        Choices.Add(acct, $"{(acct.AccountClass == AccountClasses.CreditCard ? "Kreditkarte" : "Konto")} {acct.IBAN ?? acct.Konto} mit {(acct.FinContact.IsPinTan ? "PIN/TAN - Verfahren" : acct.FinContact.IsRDH ? "Schlüsseldatei" : "anderem Zugangsmedium")}");

                    // Busy is cleared before the dialog so the user can choose; the selection
                    // callback sets it again and sends over the chosen access, while cancelling
                    // does nothing.
                    ViewModel.ClearBusy();

                    // The dialog grows with the number of choices: three accesses give a fixed
                    // height of 150 + 15 × 3 = 195 pixels, and the first access is preselected.
                    Dialog.ShowSelectDialog<Account>(typeof(ChooseListPage), "Bankzugang auswählen", ReturnValue =>
                    {
                        ViewModel.SetBusy("Transaktion läuft...");
                        SendTransaktionen(PayeeVerification, admin, ReturnValue, db, ViewModel, SourceAccount, Aufträge);
                    }, () => { }, new DialogSettings
                    {
                        FixedHeight = 150 + 15 * Choices.Count,
                        FixedWidth = 450,
                        Description = $"Es existieren {Choices.Count} Zugangsmedien für das Konto {SourceAccount.Konto.IBAN}. Wählen Sie das Medium aus, das Sie jetzt nutzen möchten.",
                        LoadActionMenu = false
                    }, (Account)Choices.First().Key, Choices);
                    break;
            }
        }

        /// <summary>
        /// Sends the orders' stored SEPA documents over the chosen bank access (debits or transfers,
        /// collective where the order is one) and stores each order's state and the dialog trace.
        /// </summary>
        static void SendTransaktionen(IFinVerificationOfPayeeForm PayeeVerification, Admin admin, Account Account, QlDataContext db, ViewModelBase ViewModel, Bankverbindungen SourceAccount, IEnumerable<KontomanagerAuftragViewModel> Aufträge)
        {
            // The three debit order types produce direct debit orders and all other types produce
            // transfers; IstSammler picks the collective variant. The returned order is kept in
            // RealOrder so its result can be read after ExecuteOrder, and the status is set to
            // Sending before anything is executed.
            admin.NewOrder();
            foreach (var Auftrag in Aufträge)
            {
                var Document = Galvira.Sepa.SepaDocument.NewDocument(new MemoryStream(Auftrag.DbEntry.SepaXml));
                bool Lastschrift = Auftrag.OrderType is Raldero.Types.Enums.ElectronicBankingOrders.Lastschrift or Raldero.Types.Enums.ElectronicBankingOrders.EinmaligerLastschrift or Raldero.Types.Enums.ElectronicBankingOrders.eLastschrift;
                Auftrag.RealOrder = Lastschrift
                    ? (Auftrag.DbEntry.IstSammler ? admin.AddSepaMultiDirectDebitOrder(Account, Document) : admin.AddSepaDirectDebitOrder(Account, Document))
                    : (Auftrag.DbEntry.IstSammler ? admin.AddSepaMultiRemittOrder(Account, Document) : admin.AddSepaSingleRemittOrder(Account, Document));
                Auftrag.Status = Raldero.Types.Enums.ElectronicBankingOrderStates.Sending;
            }

            // Same PIN handling as ElectronicBanking but without a busy message; a decryption
            // failure leaves Pin null.
            string Pin = null;
            if (!string.IsNullOrEmpty(App.ClientDbSettings.CashFinTsPin))
            {
                try
                {
                    Pin = Priletra.Security.Crypto.Decrypt(App.ClientDbSettings.CashFinTsPin);
                }
                catch (Exception)
                {
                }
            }

            ViewModel.SetBusy("Warte auf Beendigung des Transaktionsdialogs...");
            // Clearing the trace here means the trace stored below covers only this dialog.
            admin.ClearTrace();
            admin.ExecuteOrder(false, PayeeVerification, Pin);
            Pin = null;
            // The trace is captured once and the same UTF-8 bytes are stored on every order of the
            // batch.
            byte[] Trace = Encoding.UTF8.GetBytes(admin.GetTrace());
            foreach (var Auftrag in Aufträge)
            {
                // An order without a result, or with an unsuccessful one, is marked Error; only an
                // explicit success becomes Sent.
                Auftrag.Status = Auftrag.RealOrder.Result?.IsSuccess == true ? Raldero.Types.Enums.ElectronicBankingOrderStates.Sent : Raldero.Types.Enums.ElectronicBankingOrderStates.Error;
                Auftrag.DbEntry.Transaktionsprotokoll = Trace;
            }
            // Persists the statuses and traces of all orders in a single save before the busy
            // state is cleared.
            db.SaveChanges();
            ViewModel.ClearBusy();
        }
        #endregion
        #region EditCommand

        /// <summary>
        /// Without a parameter this opens the bank access administration and reconciles its
        /// accounts with the client's bank connections; with "BankNotices" it only opens and closes
        /// a dialog on the first contact.
        /// </summary>
        void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Admin admin = new Admin(App.ClientDbSettings.CashFinTsRegNo, App.Settings.SoftwareVersion);

            // When no contact folder is stored yet, an empty folder from the new Admin is
            // serialised into the setting; it is saved to disk only in the administration branch
            // below.
            if (!string.IsNullOrEmpty(App.ClientDbSettings.CashFinTsData))
                admin.LoadContactFolder(new MemoryStream(Convert.FromBase64String(App.ClientDbSettings.CashFinTsData)));
            else
                App.ClientDbSettings.CashFinTsData = Convert.ToBase64String(admin.SaveContactFolder().ToArray());

            if (object.Equals(e.Parameter, "BankNotices"))
            {
                string Pin = null;
                if (!string.IsNullOrEmpty(App.ClientDbSettings.CashFinTsPin))
                {
                    ViewModel.SetBusy("PIN wird entschlüsselt...");
                    try
                    {
                        Pin = Priletra.Security.Crypto.Decrypt(App.ClientDbSettings.CashFinTsPin);
                    }
                    catch (Exception)
                    {
                    }
                }
                // The decrypted PIN, or null if none is stored or decryption failed, is handed to
                // the credential manager used by the dialog.
                FinCredentialManager cm = new FinCredentialManager(Pin);

                // First throws InvalidOperationException when the contact folder has no contacts;
                // the using block disposes the banking object after the dialog ends.
                using (FinBanking banking = new FinBanking(admin.ContactFolder.Contacts.First(), cm))
                {
                    FinDialogResult result = banking.BeginDialog(null);

                    if (result.IsSuccess)
                    {
                        int c = banking.BankNotices.Count;
                    }

                    // The dialog is terminated whether or not BeginDialog succeeded.
                    banking.TermDialog();
                }
            }
            else
            {
                // After the administration dialog closes, the contact folder is saved before the
                // account list is read, so accesses added in the dialog are part of the
                // reconciliation.
                admin.ShowAdminDialog();
                App.ClientDbSettings.CashFinTsData = Convert.ToBase64String(admin.SaveContactFolder().ToArray());
                App.ClientDbSettings.Save();
                List<Account> Accounts = admin.GetAccounts();

                Bankverbindungen[] ConnectedAccounts;
                // Only non-deleted connections of the current client are compared, read under
                // dbLock.
                lock (dbLock) ConnectedAccounts = db.Bankverbindungen.Where(y => y.TechDaten.Geloescht == false && y.FirmaID == IdentityManager.ClientId).ToArray();

                int NeueKonten = 0;
                foreach (Account Account in Accounts)
                {
                    // Matching here uses the account number alone, not the IBAN.
                    Bankverbindungen Entry = ConnectedAccounts.FirstOrDefault(y => y.Konto.Nummer == Account.Konto);
                    if (Entry == null)
                    {
                        string Frage;
                        switch (Account.AccountClass)
                        {
                            case AccountClasses.CreditCard: Frage = $"Das Kreditkartenkonto \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.Portfolio: Frage = $"Das Wertpapierdepot \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.Savings: Frage = $"Das Sparkonto \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.BuildingSaving: Frage = $"Der Bausparvertrag \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.FixedtermDeposit: Frage = $"Das Festgeldkonto \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.FondsPortfolio: Frage = $"Das Fond-Depot \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.Giro: Frage = $"Das Konto \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.Insurance: Frage = $"Der Versicherungsvertrag \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            case AccountClasses.Other: Frage = $"Das sonstige Konto \"{Account.Name}\" mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                            default: Frage = $"Das Konto mit der Nummer {Account.Konto} wurde in den Bankverbindungen des aktuellen Mandanten nicht gefunden.<br/><br/>Soll das Konto übernommen werden?"; break;
                        }


                        // OK is the default answer; Cancel skips this bank account entirely, so
                        // nothing is created for it.
                        if (Msg.Show("Online-Banking", "Konto nicht vorhanden", Frage, MsgButtons.OKCancel, MsgIcons.Frage, MsgResult.OK) == MsgResult.Cancel)
                            continue;

                        // A new connection gets only the client ID at this point and is added to
                        // the database set and to the page list; its account fields are filled in
                        // below.
                        Entry = new Bankverbindungen { FirmaID = IdentityManager.ClientId };
                        lock (dbLock) db.Bankverbindungen.Add(Entry);
                        ViewModel.Options.Bankverbindungen.Add(Entry);
                        NeueKonten++;
                    }
                    else
                    {
                        // If all five fields already agree, the entry is rewritten with the same
                        // values without asking; if any differ and the user cancels, the entry is
                        // left unchanged.
                        if (Entry.Konto.IBAN != Account.IBAN || Entry.Konto.Nummer != Account.Konto || Entry.Konto.SWIFT != Account.BIC || Entry.Konto.Inhaber != Account.Inhaber || Entry.Konto.Kontoklasse != (int)Account.AccountClass)
                            if (Msg.Show("Online-Banking", "Kontowerte unterschiedlich", $"Beim Konto {Account.Konto} (\"{Entry.Bezeichnung}\") sind einer oder mehrere Werte (Konto-Nr., IBAN, BIC, Inhaber oder Kontoklasse) unterschiedlich zu den Informationen von der Bank.<br/><br/>Sollen die Werte korrigiert werden?", MsgButtons.OKCancel, MsgIcons.Frage, MsgResult.OK) == MsgResult.Cancel)
                                continue;
                    }

                    // An existing description is kept, and the bank's account name is used only
                    // when the description is empty.
                    if (String.IsNullOrEmpty(Entry.Bezeichnung))
                        Entry.Bezeichnung = Account.Name;
                    Entry.Konto.Nummer = Account.Konto;
                    Entry.Konto.Bankleitzahl = Account.BLZ;
                    Entry.Konto.IBAN = Account.IBAN;
                    Entry.Konto.SWIFT = Account.BIC;
                    Entry.Konto.Inhaber = Account.Inhaber;
                    Entry.Konto.Kontoklasse = (int)Account.AccountClass;
                    // Marking the connection as an online account is what makes it eligible for
                    // the statement, order list and balance commands.
                    Entry.IsOnlineKonto = true;
                    Entry.Currency = Account.Currency;
                }

                // One save under dbLock commits all new and corrected connections together.
                lock (dbLock) db.SaveChanges();

                // The summary is shown only when the bank returned at least one account;
                // NeueKonten selects the added-accounts text, and the icon switches to Information
                // when at least one account was added.
                if (Accounts.Any())
                {
                    ViewModel.ParentPage.RefreshData(null, true);
                    Msg.Show("Online-Banking", "Kontenabgleich abgeschlossen", "Die Konten des Mandanten wurden mit denen der Bank abgeglichen.<br/><br/>" + NeueKonten.SelectCase("", "Es wurde ein neues Konto hinzugefügt. Beachten Sie, dass Sie ggfs. Berechtigungen für dieses Konto vergeben müssen, um den Zugriff auf Umsätze und Salden zu regeln.", "Es wurden {} neue Konten hinzugefügt. Beachten Sie, dass Sie ggfs. Berechtigungen für diese Konten vergeben müssen, um den Zugriff auf Umsätze und Salden zu regeln."), MsgButtons.OK, NeueKonten > 0 ? MsgIcons.Information : MsgIcons.Info);
                }
            }
        }

        void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled while the statement dialog is in edit mode, so the administration cannot
            // run over an open statement request.
            e.CanExecute = ViewModel != null && !EditWindow.InEditMode;
        }
        #endregion
        #endregion

        #region Datenabruf

        #region ActivateActionMenu
        protected override void ActivateActionMenu()
        {
            // Adds the close entry and the edit and SEPA commands to the page's action menu.
            AddMenuItem(CloseAndSaveActionMenu, Strings.ActionMenuClosePageLink, Icons.Warten);
            AddMenuItem(EditCommand, Strings.DeFinancesOnlineBankingPageEditCommand, Icons.Datei);
            AddMenuItem(SepaCommand, Strings.DeFinancesOnlineBankingPageSepaCommand, Icons.PositionShowAll);
        }
        #endregion
        #region SepaCommand
        void SepaCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The page reloads only when the SEPA wizard's dialog returns true; false or null
            // leaves the data as it is.
            SepaWizardWindow sw = new SepaWizardWindow();
            if (sw.ShowDialog(false).GetValueOrDefault() == true)
                this.RefreshData(null, false);
        }

        void SepaCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Shows the busy indicator and empties the account list before the background load
            // refills it through LoadDataAsyncPartial.
            BusyIndicator.BusyContent = "Konten werden abgerufen...";
            BusyIndicator.IsBusy = true;

            ViewModel.Options.Bankverbindungen.Clear();
            Argument = ViewModel.Options.SelectedBankverbindungID;
            return true;
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Every refresh replaces the passed argument with the currently selected connection ID
            // before handing it to the base implementation.
            Argument = ViewModel.Options.SelectedBankverbindungID;
            return base.RefreshData(Argument, ForceRefresh);
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Renews the data context and refreshes the rights guard's account visibility first,
            // so that the ID list used below matches the current rights.
            RenewContext(worker);

            RightsGuard RG = ((RightsGuard)MainWindow.PageManager.RightManager);
            RG.KontenRefresh();
            IEnumerable<int> BvIds = RG.KontenWithOrWithoutEntryVisibility;

            lock (dbLock)
            {
                DateTime ReferenceDay = DateTime.Now.Date;
                // Keeps visible, non-deleted connections whose validity has no end date or ends
                // after today: an end date of today is excluded, while tomorrow is included.
                Bankverbindungen[] accnts = db.Bankverbindungen.Where(y => BvIds.Contains(y.ID) && y.TechDaten.Geloescht == false && (y.Gültigkeit.Bis.HasValue == false || y.Gültigkeit.Bis.Value > ReferenceDay)).ToArray();
                // Hands the accounts to the UI as a partial result tagged 1; the method itself
                // returns null because the data arrives only this way.
                base.PartialdataLoaded(accnts, 1);
            }

            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Only tag 1 carries data; each added account also raises a change notification for
            // "Saldo".
            switch (PercentageLoaded)
            {
                case 0: break;
                case 1:
                    {
                        foreach (var entry in (IEnumerable<Bankverbindungen>)PartialLoadedData)
                        {
                            ViewModel.Options.Bankverbindungen.Add(entry);
                            ViewModel.Changed("Saldo");
                        }
                        break;
                    }
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user is asked to retry or cancel with Abort as default: Abort
            // hides the busy indicator, Retry returns false, and any other answer returns true
            // without touching the indicator.
            if (Exception != null)
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Abort, Exception))
                {
                    case MsgResult.Abort: BusyIndicator.IsBusy = false; break;
                    case MsgResult.Retry: return false;
                }
            else
                if (!Canceled) BusyIndicator.IsBusy = false;

            return true;
        }
        #endregion

        #region Speichern
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Retries the save until it succeeds or the user decides: with Cancel set nothing is
            // written and true is returned, Ignore returns true, Abort returns false, and any
            // other answer runs the save again.
            while (true)
            {
                BusyIndicator.BusyContent = Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    if (Cancel == false)
                        lock (dbLock) db.SaveChanges();
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Abort, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
        }
        #endregion

        #region Fenster
        #region _Library
        static OnlineDokumentenBibliothek _Library = null;

        OnlineDokumentenBibliothek Library
        {
            get
            {
                if (_Library == null)
                    _Library = new OnlineDokumentenBibliothek
                    (
                        "Kontoauszügelib"
                      , MainModule.DbConnectionString
                      , "[intern] konto_(Kontoauszüge)"
                      , Raldero.Types.Enums.InterneBibliotheksarten.Kontoauszüge
                    );

                return _Library;
            }
        }
        #endregion
        #region Aufrufe
        private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            EditWindow.Close();
        }

        /// <summary>
        /// The account list comes from EditWindow.Tag, set by GetAccountStatementCommandExecuted.
        /// Unless the last statement is requested, the number must be at least 1 and the year at
        /// least 2000; a number of 0 or a year of 1999 shows a message and keeps the window open.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            List<Bankverbindungen> Entries = (List<Bankverbindungen>)EditWindow.Tag;

            if (!ViewModel.LastStatement)
                if (ViewModel.StatementNumberFrom <= 0 || ViewModel.StatementYear < 2000)
                {
                    Msg.Show("Kontoabruf", "Fehlende Angaben", "Geben Sie die Kontoauszugsnummer und das Jahr ein. Die Kontoauszugsnummer muss größer als Null und das Jahr größer als 2000 sein.");
                    return;
                }

            EditWindow.Close();

            // The window is closed first, and then the statement run starts with the entered
            // number range and year held in the ViewModel.
            ElectronicBanking(this, db, ViewModel, Raldero.Types.Enums.ElectronicBankingOrders.Kontoumsatzliste, Entries);
        }

        private void PrintoptionWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            PrintOptionWindow.Close();
        }

        private void PrintoptionWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
        }
        #endregion
        #endregion

        #region IFinVerificationOfPayeeForm Members

        /// <summary>
        /// Returns true if user confirms result, e.g. "execute transaction even if not verified".
        /// </summary>
        public bool ConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder,
            VopOption nVopOption, VopResult aVopResult)
        {
            // The static version holds the logic so it can be used without a page instance; this
            // member only satisfies the interface for ExecuteOrder.
            return GlobalConfirmVerificationOfPayee(aContact, aOrder, nVopOption, aVopResult);
        }

        /// <summary>
        /// Returns true if user confirms result, e.g. "execute transaction even if not verified".
        /// </summary>
        public static bool GlobalConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder,
            VopOption nVopOption, VopResult aVopResult)
        {
            // The first transaction result that is not verified decides the outcome. A
            // response without transaction results throws.
            if (aVopResult.HaveTransactionResults)
            {
                // Verified results are skipped, so when every transaction is verified the loop
                // ends and the method returns true.
                foreach (VopTransactionResult trans in aVopResult.TransactionResults)
                {
                    switch (trans.StatusCode)
                    {
                        // Success
                        case VopStatusCode.Verified:
                            break;

                        // Not Successful
                        case VopStatusCode.Close:
                            // For a close match the message shows the account IBAN, the amount
                            // with two decimals in the current culture, the name sent and the name
                            // held by the bank, with Cancel as the default; the order goes ahead
                            // only on OK.
                            return Msg.Show("Online-Banking: Empfängerüberprüfung", trans.Caption,
                                GetOrderTypeName(aOrder) +
                                " ist der Kontoinhaber nicht eindeutig verifizierbar." +
                                "<br/><br/>" +
                                $"<u>Gesendet bei Konto {aOrder.OrderAcct.IBAN} ({ aOrder.OrderAmount.Currency} { aOrder.OrderAmount.Value:N2})</u>" +
                                "<br/>" +
                                "<b>" + trans.OriginalCreditorName + "</b>" +
                                "<br/>" +
                                "<u>Bei der Bank hinterlegter Name</u>" +
                                "<br/>" +
                                "<b>" + trans.CorrectCreditorName + "</b>" +
                                "<br/><br/>" +
                                "<u>Hinweistext der Bank</u>" +
                                "<br/>" +
                                "<i>" + trans.Description + "</i>" +
                                "<br/><br/>" +
                                "Möchten Sie den Auftrag an den genannten Empfänger senden?", MsgButtons.OKCancel, MsgIcons.Warnung, MsgResult.Cancel) == MsgResult.OK;
                        // Not Successful
                        case VopStatusCode.Different:
                            // For a different name the dialog offers only an OK button, and the
                            // method returns true only if the dialog reports Retry.
                            return Msg.Show("Online-Banking: Empfängerüberprüfung", trans.Caption,
                                GetOrderTypeName(aOrder) +
                                " ist der Kontoinhaber nicht verifizierbar." +
                                "<br/><br/>" +
                                $"<u>Gesendet bei Konto {aOrder.OrderAcct.IBAN} ({ aOrder.OrderAmount.Currency} { aOrder.OrderAmount.Value:N2})</u>" +
                                "<br/>" +
                                "<b>" + trans.OriginalCreditorName + "</b>" +
                                "<br/><br/>" +
                                "<u>Hinweistext der Bank</u>" +
                                "<br/>" +
                                "<i>" + trans.Description + "</i>" +
                                "<br/><br/>" +
                                "Der Auftrag kann nicht gesendet werden. Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Error, MsgResult.Close) == MsgResult.Retry;
                        // Undetermined
                        case VopStatusCode.Undetermined:
                            // The undetermined case uses the same OK-only dialog and the same
                            // Retry comparison, without the name details.
                            return Msg.Show("Online-Banking: Empfängerüberprüfung", trans.Caption,
                                GetOrderTypeName(aOrder) +
                                " ist der Kontoinhaber nicht verifizierbar." +
                                "<br/><br/>" +
                                "Es liegt wahrscheinlich ein technisches Problem bei der Kommunikation zwischen der kontoführenden und der Empfängerbank vor." +
                                "<br/><br/>" +
                                "<u>Hinweistext der Bank</u>" +
                                "<br/>" +
                                "<i>" + trans.Description + "</i>" +
                                "<br/><br/>" +
                                "Der Auftrag kann nicht gesendet werden. Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Error, MsgResult.Close) == MsgResult.Retry;
                        // NotSupported
                        case VopStatusCode.NotSupported:
                            // A not-supported check offers Retry or Cancel with Retry as the
                            // default; Retry returns true and Cancel returns false.
                            return Msg.Show("Online-Banking: Empfängerüberprüfung", trans.Caption,
                                GetOrderTypeName(aOrder) +
                                " ist der Kontoinhaber nicht verifizierbar." +
                                "<br/><br/>" +
                                "Es liegt wahrscheinlich ein technisches Problem bei der Kommunikation zwischen der kontoführenden und der Empfängerbank vor." +
                                "<br/><br/>" +
                                "<u>Hinweistext der Bank</u>" +
                                "<br/>" +
                                "<i>" + trans.Description + "</i>" +
                                "<br/><br/>" +
                                "Sie können die Anfrage wiederholen oder den Vorgang abbrechen.", MsgButtons.RetryCancel, MsgIcons.Warnung, MsgResult.Retry) == MsgResult.Retry;
                        default:
                            // Any other status code throws, which ends the verification without an
                            // answer.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                return true;
            }

            throw new ArgumentOutOfRangeException("In der Antwort fehlen die Ergebnisse. Wenden Sie sich an den Support.");
        }

        private static string GetOrderTypeName(FinOrder Order)
        {
            // Maps the FinTS order codes to the German phrase that opens each verification
            // message; any other code yields "Bankauftrag".
            switch (Order.OrderType)
            {
                case "DKZDF": return "Für die Auftragsfreigabe";
                case "HKCCS": return "Bei der SEPA-Überweisung";
                case "HKCUM": return "Bei der SEPA-Umbuchung";
                case "HKDSW": return "Beim SEPA-Lastschrift-Widerspruch";
                case "HKDMC": return "Bei der Einreichung der SEPA-Dauereinzellastschrift";
                case "HKCDS": return "Bei der Einreichung der SEPA-Einzellastschrift";
                case "HKCDM": return "Bei der Einreichung der SEPA-Sammellastschrift";
                case "HKDME": return "Bei der Einreichung der terminierten SEPA-Sammellastschrift";
                default: return "Bankauftrag";
            }
        }

        #endregion
    }
}
