/*
 * Process-wide singleton holding the active fiscal year and its booking batches, and creating
 * accounts, batches and bookings in the database. InitializeFiscalYearsAsync loads the client's
 * undeleted years and picks a default; assigning CurrentFiscalYear then refreshes the
 * account-number length and the batch list and raises a change event. Account lookups go through
 * GetAccount, which can create a missing account from the standard chart after asking the user for
 * a label, and CreateBooking validates or creates both accounts before inserting the row. Each
 * database step opens and disposes its own data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Raldero.Infrastructure.CustomEventArgs;
using Priletra.life.data.EntityClasses;
using seltania.controlsWPF;
using Priletra.life.data.TypedViewClasses;
using Raldero.Infrastructure.Core;
using Priletra.life.Enumerations;
using Raldero.Infrastructure.Extensions;
using System.Windows.Interop;
using Raldero.Components.UI;
using Priletra.life.data;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;
using Microsoft.EntityFrameworkCore;
using Ql.Shared;
using System.Security.Policy;
using System.Windows.Markup;
using Priletra.life.Content.Datenbasis;
using Raldero.Components.BaseClasses;
using Priletra.life.Panels;
using Priletra.life.Identity;





namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// The BookingManager class
    /// </summary>
    /// <remarks>
    /// Quickly manage your bookings.
    /// </remarks>
    public class BookingManager
    {
        /// <summary>
        /// Created under LockObject in GetInstance and reset to null by Clear.
        /// </summary>
        private static BookingManager _Instance;
        private static readonly Lock LockObject = new Lock();
        public IEnumerable<Wirtschaftsjahre> DbFiscalYears;
        public IEnumerable<Buchungsstapel> DbBookingBatches;
        private Wirtschaftsjahre _CurrentFiscalYear;
        private Buchungsstapel _CurrentBookingBatch;
        /// <summary>
        /// FE codes of a standard account for which CreateAccount looks up a matching tax type.
        /// </summary>
        private readonly int[] TaxFunctionExtensions = [1, 2, 70, 150, 160, 190];

        /// <summary>
        /// Raised with the old and new year on every assignment of CurrentFiscalYear, even when the
        /// same year is assigned again.
        /// </summary>
        private WeakEvent<PropertyValueChangedEventArgs> CurrentFiscalYearChanged = new WeakEvent<PropertyValueChangedEventArgs>();
        /// <summary>
        /// Raised by InitializeFiscalYearsAsync with null as old value and the freshly loaded array
        /// as new value.
        /// </summary>
        private WeakEvent<PropertyValueChangedEventArgs> FiscalYearsChanged = new WeakEvent<PropertyValueChangedEventArgs>();

        private BookingManager() { }

        public static BookingManager GetInstance()
        {
            // Double-checked: the outer test skips the lock once an instance exists, and the inner
            // test stops two threads that both saw null from creating two instances.
            if (_Instance == null)
                using (LockObject.EnterScope())
                {
                    if (_Instance == null)
                        _Instance = new BookingManager();
                }
            return _Instance;
        }

        public static void Clear()
        {
            // The info pane is cleared first; the next GetInstance builds a fresh manager with no
            // years loaded, so InitializeFiscalYearsAsync has to run again.
            CurrentFiscalYearInfoPane.ViewModel.Clear();
            using (LockObject.EnterScope())
            {
                _Instance = null;
            }
        }

        /// <summary>
        /// Digit count that GetAccountNumber pads account numbers to, taken from the current fiscal
        /// year.
        /// </summary>
        public int AccountLength { get; set; }

        /// <summary>
        /// Gets or sets the current fiscal year.
        /// </summary>
        public Wirtschaftsjahre CurrentFiscalYear
        {
            get { return _CurrentFiscalYear; }
            set
            {
                // The previous year is kept so the event can report both old and new value.
                var CurrentFiscalYear = _CurrentFiscalYear;
                _CurrentFiscalYear = value;
                // Length and batches are refreshed before subscribers are told; assigning null
                // stores it and then throws from InitializeBatches before the event is raised.
                InitializeAccounts();
                InitializeBatches();
                CurrentFiscalYearChanged.Raise(this, new PropertyValueChangedEventArgs(CurrentFiscalYear, value));
            }
        }

        public Buchungsstapel CurrentBookingBatch
        {
            get { return _CurrentBookingBatch; }
            set { _CurrentBookingBatch = value; }
        }

        private void InitializeAccounts()
        {
            // Falls back to 4 digits when no year is set or the year has no length.
            this.AccountLength = CurrentFiscalYear?.LängeSachkonten ?? 4;
        }

        public async Task ReinitializeFiscalYearsAsync()
        {
            await InitializeFiscalYearsAsync();
        }

        internal async Task InitializeFiscalYearsAsync()
        {
            await using (var db = ConnectionManager.NewDataContext("InitializeFiscalYearsAsync"))
            {
                // Only the current client's undeleted years, ordered by name, untracked and with
                // their chart of accounts; the array replaces any earlier list.
                DbFiscalYears = await db.Wirtschaftsjahre
                    .Include(x => x.Kontenrahmen)
                    .AsNoTracking()
                    .Where(w => w.MandantID == IdentityManager.ClientId && w.TechDaten.Geloescht == false)
                    .OrderBy(w => w.Bezeichnung)
                    .ToArrayAsync();

                // Picking the default year already reloads batches and raises
                // CurrentFiscalYearChanged, so both happen before FiscalYearsChanged listeners
                // run.
                SetDefaultFiscalYear();
                FiscalYearsChanged.Raise(this, new PropertyValueChangedEventArgs(null, DbFiscalYears));
            }
        }

        /// <summary>
        /// Sets the default fiscal year.
        /// </summary>
        private void SetDefaultFiscalYear()
        {
            if (DbFiscalYears.Any())
            {
                // Prefers the first year whose period covers now, Von inclusive and Bis exclusive;
                // otherwise the last by name order. With no years loaded nothing changes.
                if (DbFiscalYears.Any(w => w.Zeitraum.Von.Value <= DateTime.Now && w.Zeitraum.Bis.Value > DateTime.Now))
                {
                    CurrentFiscalYear = DbFiscalYears.FirstOrDefault(w => w.Zeitraum.Von.Value <= DateTime.Now && w.Zeitraum.Bis.Value > DateTime.Now);
                    return;
                }
                else
                {
                    CurrentFiscalYear = DbFiscalYears.Last();
                }
            }
        }

        /// <summary>
        /// Activates the given fiscal year.
        /// </summary>
        public void ActivateFiscalYear(Wirtschaftsjahre DbFiscalYear)
        {
            // Batches are dropped even when the check below throws; a valid year reloads them
            // through the CurrentFiscalYear setter.
            DbBookingBatches = null;
            if (!DbFiscalYears.Contains(DbFiscalYear))
                throw (new InvalidOperationException("The fiscal year is not from DbFiscalYears."));

            CurrentFiscalYear = DbFiscalYear;

        }

        public void ActivateFiscalYear(DateTime ReferenceDate)
        {
            // SingleOrDefault also throws when two loaded years both contain the date.
            var DbFiscalYear = DbFiscalYears.SingleOrDefault(x => x.Zeitraum.Contains(ReferenceDate));
            if (DbFiscalYear == null)
                throw (new InvalidOperationException("No fiscal year containing day " + ReferenceDate.ToShortDateString() + " exists."));

            ActivateFiscalYear(DbFiscalYear);
        }

        private void InitializeBatches()
        {
            if (CurrentFiscalYear == null)
                throw (new ArgumentNullException("CurrentFiscalYear", "Initialize fiscalyear first."));

            using (var db = ConnectionManager.NewDataContext("InitializeBatches"))
            {
                // Undeleted batches of the year, ordered by period start and then by ID so batches
                // starting on the same day keep a stable order.
                DbBookingBatches = db.Buchungsstapel.Where(w => w.WirtschaftsjahrID == CurrentFiscalYear.ID && w.TechDaten.Geloescht == false)
                                       .OrderBy(w => w.Zeitraum.Von)
                                       .ThenBy(w => w.ID)
                                       .ToArray();
            }
        }

        private void SetDefaultBookingBatch()
        {
            // First batch in load order whose period covers now, Bis exclusive; null when none
            // does.
            CurrentBookingBatch = DbBookingBatches.Where(w => w.Zeitraum.Von.Value <= DateTime.Now && w.Zeitraum.Bis.Value > DateTime.Now)
                                                    .FirstOrDefault();
        }

        internal BookingAccount GetAccount(int AccountNo, bool CreateAccountIfNotExist = true)
        {
            Konten dbAccount;
            using (var db = ConnectionManager.NewDataContext("GetAccount"))
            {
                // Re-reads after each creation; the loop ends when the account is found, creation
                // is off, no standard account covers the number, or the user cancels the prompt.
                // Example: 1820 missing but covered by a standard range prompts, creates it, then
                // reads the new row on the next pass.
                while ((dbAccount = db.Konten.AsNoTracking()
                        .Where(w => w.WirtschaftsjahrID == CurrentFiscalYear.ID && w.TechDaten.Geloescht == false && w.Konto == AccountNo)
                        .SingleOrDefault()) == null
                       && CreateAccountIfNotExist)
                {
                    var DefaultAccount = GetDefaultAccount(AccountNo);
                    if (DefaultAccount == null)
                        break;
                    // The suggested label is the standard account's label, or its purpose text
                    // when that label is empty.
                    var AccountName = string.IsNullOrEmpty(DefaultAccount.Beschriftung) ? DefaultAccount.Kontenzweck : DefaultAccount.Beschriftung;
                    if (!Input.Show("Kontobeschriftung",
                                    $"Das Konto {GetAccountNumber(AccountNo)} wurde bisher nicht beschriftet. Wenn Sie es verwenden wollen, geben Sie jetzt die Beschriftung ein:",
                                    ref AccountName,
                                    Input.InputTypes.Text))
                        break;
                    CreateAccount(AccountNo, AccountName, DefaultAccount);
                }
                // Null when the account is still missing after the loop.
                return dbAccount == null ? null : new BookingAccount(dbAccount);
            }
        }

        /// <summary>
        /// With AccountLength 4, 820 becomes 0820; numbers longer than the length are kept whole.
        /// </summary>
        public string GetAccountNumber(int Account)
        {
            // {0:D4}
            return String.Format($"{{0:D{this.AccountLength}}}", Account);
        }

        internal StandardkontenrahmenKonten GetDefaultAccount(int Account)
        {
            using (var db = ConnectionManager.NewDataContext("GetDefaultAccount"))
            {
                // First standard-chart entry of the year's chart whose KontoVon to KontoBis range,
                // both ends inclusive, contains the number; null when none does.
                return db.StandardkontenrahmenKonten
                    .AsNoTracking()
                    .Where(k => k.KontoVon <= Account && k.KontoBis >= Account && k.KontorahmenID == CurrentFiscalYear.KontenrahmenID)
                    .FirstOrDefault();
            }
        }

        internal BalanceType GetBalance(int AccountNo)
        {
            // Checked against the cached finance account list first, so an account unknown in the
            // year throws instead of giving a zero balance.
            if (Listings.GetFinanzKonten(CurrentFiscalYear.ID).SingleOrDefault(x => x.Konto == AccountNo) == null)
                throw (new InvalidOperationException($"Account {AccountNo} not exists in fiscalyear {CurrentFiscalYear.Bezeichnung}."));
            using (var db = ConnectionManager.NewDataContext("GetBalance"))
            {
                // Umsatz counts positive where the number is Konto and negative where it is
                // Gegenkonto, e.g. 100 booked as Konto and 30 as Gegenkonto give 70.
                return new BalanceType(
                    db.Buchungen.Where(b => b.WirtschaftsjahrID == CurrentFiscalYear.ID && (b.Konto == AccountNo == true || b.Gegenkonto == AccountNo) && b.TechDaten.Geloescht == false)
                              .OrderBy(b => b.ID)
                              .Sum(x => x.Umsatz * (x.Konto == AccountNo == true ? 1 : -1)));
            }
        }

        internal void CreateAccount(int Account, string Name)
        {
            // Looks up the standard account itself; the overload below throws when none covers the
            // number.
            CreateAccount(Account, Name, GetDefaultAccount(Account));
        }

        internal void CreateAccount(int Account, string Name, StandardkontenrahmenKonten DefaultAccount)
        {
            if (DefaultAccount == null)
                throw (new NullReferenceException("Account cannot be created if default account is not set."));
            using (var db = ConnectionManager.NewDataContext("CreateAccount"))
            {
                // Every field comes from the standard account except the label, where a non-empty
                // Name wins; IndividuelleBeschriftung marks a Name differing from the standard
                // label.
                var newAccount = new Konten()
                {
                    Konto = Account,
                    Beschriftung = string.IsNullOrEmpty(Name) ? DefaultAccount.Beschriftung : Name,
                    Kontenzweck = DefaultAccount.Kontenzweck,
                    FE = DefaultAccount.FE,
                    Funktion = DefaultAccount.Funktion,
                    HFTyp = DefaultAccount.HFTyp,
                    Zusatzfunktion = DefaultAccount.Zusatzfunktion,
                    Kontoart = 1,    // 1 = Konto
                    WirtschaftsjahrID = CurrentFiscalYear.ID,
                    IndividuelleBeschriftung = !(Name == DefaultAccount.Beschriftung),
                };
                if (DefaultAccount.FE != null && TaxFunctionExtensions.Contains((int)DefaultAccount.FE))
                {
                    // FE 1 maps to 0.19, FE 2 to 0.07, any other listed code to FE divided by
                    // 1000, e.g. 160 to 0.16; the first undeleted tax type of the client with that
                    // rate is attached, and none found leaves SteuerartID unset.
                    double TempSatz = DefaultAccount.FE == 1 ? 0.19
                                    : DefaultAccount.FE == 2 ? 0.07
                                    : DefaultAccount.FE.Value / 1000.0;
                    var Tax = db.Steuerarten
                                  .Where(st => st.Satz == TempSatz && st.MandantID == IdentityManager.ClientId && st.TechDaten.Geloescht == false)
                                  .Select(st => new { ID = st.ID, MandantID = st.MandantID })
                                  .FirstOrDefault();
                    if (Tax != null)
                        newAccount.SteuerartID = Tax.ID;
                }
                db.Konten.Add(newAccount);
                db.SaveChanges();
                // ReSharper disable once InvalidXmlDocComment
                /// Es muss mindestens der Cache für FinanzKonten geleert werden, Sonst hat alle Buchungen einer neuen Kontenplandatei das Konto vor der Erstlegung des Vorhandenen - also falsch.
                Listings.ClearCache(CachedListToClear.FinanzKonten);
                // The account pages are flagged for reload so they show the new account.
                BasePage.MustReload<KontenlistePage>();
                BasePage.MustReload<KontenPage>();
            }
        }





        /// <summary>
        /// Überprüft, ob alle [Accounts] im Kontenplan des aktiven Wirtschaftsjahres enthalten sind.
        /// </summary>
        internal bool IsAccountValid(params int[] Accounts)
        {
            // Stops at the first missing account, logs it and returns false; an empty argument
            // list returns true. Lookups here never create accounts.
            foreach (var AccountNo in Accounts)
            {
                if (GetAccount(AccountNo, false) == null)
                {
                    Log.Info($"Validierung Konto {AccountNo}: nicht vorhanden");
                    return false;
                }
            }
            return true;
        }

        internal BookingBatchViewModel CreateBatch(string Name, DateTime BookingPeriodFrom, DateTime BookingPeriodTo)
        {
            using (var db = ConnectionManager.NewDataContext("CreateBatch"))
            {
                // Every batch created here is marked as an import by its name prefix and starts in
                // the editable state.
                var newBatch = new Buchungsstapel
                {
                    Bezeichnung = "[Import] " + Name,
                    Status = (int)BookingBatchState.Edit,
                    WirtschaftsjahrID = CurrentFiscalYear.ID,
                    Zeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType(BookingPeriodFrom, BookingPeriodTo)
                };
                db.Buchungsstapel.Add(newBatch);
                db.SaveChanges();

                // The cached batch list is reset to null; it is read again the next time
                // CurrentFiscalYear is assigned.
                DbBookingBatches = null;

                return new BookingBatchViewModel(newBatch);
            }
        }

        internal BookingViewModel CreateBooking(BookingBatchViewModel batch, BookingViewModel booking, bool AutoCreateMissingAccounts = true)
        {
            // Validate Accounts
            if (!IsAccountValid(booking.Gegenkonto.Value))
            {
                // Gegenkonto is checked before Konto, and both must have values; a missing account
                // is created with the standard label, and CreateAccount throws when no standard
                // entry covers the number.
                if (AutoCreateMissingAccounts)
                {
                    CreateAccount(booking.Gegenkonto.Value, null);
                }
                else
                {
                    throw (new InvalidOperationException($"Account {booking.Gegenkonto} not valid for current fiscalyear."));
                }
            }
            if (!IsAccountValid(booking.Konto.Value))
            {
                if (AutoCreateMissingAccounts)
                {
                    CreateAccount(booking.Konto.Value, null);
                }
                else
                {
                    throw (new InvalidOperationException($"Account {booking.Konto} not valid for current fiscalyear."));
                }
            }

            // Booking is now valid
            using (var db = ConnectionManager.NewDataContext("CreateBooking"))
            {
                // WirtschaftsjahrID and BuchungsstapelID are copied from the booking rather than
                // from the current year or the batch argument; the currency becomes EUR when WKZ
                // is empty.
                var newBooking = new Buchungen
                {
                    Belegfeld1 = booking.Belegfeld1,
                    Belegfeld2 = booking.Belegfeld2,
                    WirtschaftsjahrID = booking.WirtschaftsjahrID,
                    BuchungsstapelID = booking.BuchungsstapelID,
                    Buchungstext = booking.Buchungstext,
                    Datum = booking.Datum,
                    Gegenkonto = booking.Gegenkonto,
                    Konto = booking.Konto,
                    Herkunft = booking.Herkunft,
                    HerkunftID = booking.HerkunftID,
                    BelegID = booking.BelegID,
                    FirmaID = booking.FirmaID,
                    Kostenstelle = booking.Kostenstelle,
                    Kostenträger = booking.Kostenträger,
                    PersonID = booking.PersonID,
                    SH = booking.SH,
                    Umsatz = booking.Umsatz,
                    WKZ = string.IsNullOrEmpty(booking.WKZ) ? "EUR" : booking.WKZ,
                    WKZBasisFaktor = booking.WKZBasisFaktor,
                };
                db.Buchungen.Add(newBooking);
                db.SaveChanges();

                var newBookingViewModel = new BookingViewModel(batch, newBooking);
                // The new view model is appended to the batch's Bookings, so callers see it
                // without reloading the batch.
                batch.Bookings.Add(newBookingViewModel);
                return newBookingViewModel;
            }
        }

        /// <summary>
        /// The handler receives old and new year on every assignment of CurrentFiscalYear.
        /// </summary>
        public void SubscribeCurrentFiscalYearChanged(EventHandler<PropertyValueChangedEventArgs> handler)
        {
            this.CurrentFiscalYearChanged.Subscribe(handler);
        }

        public void SubscribeFiscalYearsChanged(EventHandler<PropertyValueChangedEventArgs> handler)
        {
            this.FiscalYearsChanged.Subscribe(handler);
        }
    }
}
