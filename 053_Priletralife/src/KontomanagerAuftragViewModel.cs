/*
 * Presents one stored bank transaction entry as an order for the account manager view. The entry
 * is fixed at construction, and assigning Parent runs Initialize. Initialize builds a fresh
 * BankingOrderViewModel, fills its own-account list from the parent's options and resolves debitor
 * and creditor through GetAccount. GetAccount serves accounts from that list and loads unknown
 * ones from the database, appending them so later lookups find them. The remaining properties map
 * the entry's integer codes, amount and purpose text to display values, splitting the amount into
 * debit and credit columns by order type.
 */
using Priletra.Controls;
using Priletra.life.data;
using Priletra.life.TSC;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Galvira.FinTS;

using Raldero.Components.UI;

namespace Priletra.life
{
    public class KontomanagerAuftragViewModel : ViewModelBase
    {
        #region fields

        private KontomanagerViewModel _Parent;
        /// <summary>
        /// Entry wrapped by this view model; only the second constructor sets it, so the
        /// parameterless one leaves it null.
        /// </summary>
        private readonly data.EntityClasses.Banktransaktionen _DbEntry;
        private BankingOrderViewModel _Order;

        #endregion

        #region constructors / destructors

        public KontomanagerAuftragViewModel()
            : base()
        {
        }

        public KontomanagerAuftragViewModel(data.EntityClasses.Banktransaktionen ReferencedDbEntry)
            : this()
        {
            _DbEntry = ReferencedDbEntry;
        }

        #endregion

        #region methods

        /// <summary>
        /// Called from the Parent setter, so Parent is already set when Parent.Options is read;
        /// every call replaces Order with a new instance, dropping any accounts added to the
        /// previous one.
        /// </summary>
        private void Initialize()
        {
            Order = new BankingOrderViewModel();
            // Own accounts come from every Bankverbindung in the parent's options; the display
            // name falls back to the company name when the account holder is blank or whitespace.
            foreach (var item in Parent.Options.Bankverbindungen.Select(x =>
                new ParticipiantViewModel
                {
                    Bankname = x.Konto.Institut,
                    BankverbindungID = x.ID,
                    BIC = x.Konto.SWIFT,
                    IBAN = x.Konto.IBAN,
                    Accountname = x.Bezeichnung,
                    Name = string.IsNullOrWhiteSpace(x.Konto.Inhaber)
                         ? x.Firma.ToName(NameType.NameFormat.FirmaName)
                         : x.Konto.Inhaber

                }).ToArray())
            {
                _Order.OwnAccounts.Add(item);
            }
            // Debitor is resolved before Kreditor; each lookup may append a database-loaded
            // account to OwnAccounts, and a null ID falls back to the currently selected
            // connection.
            _Order.Debitor = GetAccount(_DbEntry?.DebitorBankverbindungID);
            _Order.Kreditor = GetAccount(_DbEntry?.KreditorBankverbindungID);


            // OrderType reads the entry directly, so this step requires a referenced entry. Only
            // the three direct-debit types set IsDirectDebit; for all other types the flag is left
            // unchanged.
            switch (OrderType)
            {
                case ElectronicBankingOrders.Lastschrift:
                case ElectronicBankingOrders.EinmaligerLastschrift:
                case ElectronicBankingOrders.eLastschrift:
                    _Order.IsDirectDebit = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Resolves an account ID to a participant. With ID 5 already in OwnAccounts, the listed
        /// entry is returned. With a null ID, the own account matching the options' selected
        /// Bankverbindung is returned, both sides treating null as 0. An ID not in the list is
        /// loaded from the database.
        /// </summary>
        private ParticipiantViewModel GetAccount(int? KontoID)
        {
            if (!KontoID.HasValue || _Order.OwnAccounts.Any(x => x.BankverbindungID.Value == KontoID.Value))
            {
                // Reached either with a listed ID or with none; First throws
                // InvalidOperationException if nothing matches, for example when no own account
                // belongs to the selected connection.
                if (KontoID.HasValue && _Order.OwnAccounts.Any(x => x.BankverbindungID.Value == KontoID.Value))
                    return _Order.OwnAccounts.First(x => x.BankverbindungID.Value == KontoID.Value);
                else
                    return _Order.OwnAccounts.First(x => (x.BankverbindungID??0) == (Parent.Options.SelectedBankverbindung?.ID ?? 0));
            }
            else
            {
                // Short-lived context disposed after the one query; AsNoTracking keeps the loaded
                // entity out of the context's change tracker.
                using (var conn = ConnectionManager.NewDataContext("GetAccount"))
                {
                    // Single throws unless exactly one row has this ID. The name prefers the
                    // account holder, then the company's display name, then the person's formatted
                    // name.
                    var Account =( from x in conn.Bankverbindungen.AsNoTracking().Where(x => x.ID == KontoID)
                                                                                      .Include(x => x.Person)
                                                                                       .Include(x => x.Firma)
                                 select new ParticipiantViewModel
                                 {
                                     // Marked as not own, even though it is then stored in
                                     // OwnAccounts.
                                     IsOwnAccount = false,
                                     BankverbindungID = x.ID,
                                     Name = string.IsNullOrWhiteSpace(x.Konto.Inhaber)
                                          ? x.Firma != null ? x.Firma.Anzeigename
                                            : x.Person.Name.ToString(NameType.NameFormat.AnredeVornameNachname)
                                          : x.Konto.Inhaber,
                                     IBAN = x.Konto.IBAN,
                                     BIC = x.Konto.SWIFT,
                                     Bankname = x.Konto.Institut,
                                     Accountname = x.Bezeichnung,
                                 }
                           ).Single();
                    // Storing it lets the next GetAccount call with this ID take the first branch
                    // instead of querying again.
                    _Order.OwnAccounts.Add(Account);
                    return Account;
                }
            }
        }

        /// <summary>
        /// Copies only bank name, IBAN and BIC; the participant's name, IDs and account name are
        /// left as they were.
        /// </summary>
        private void ConvertBankverbindungToParticipiant(data.EntityClasses.Bankverbindungen Bankverbindung, ParticipiantViewModel Participiant)
        {
            Participiant.Bankname = Bankverbindung.Konto.Institut;
            Participiant.IBAN = Bankverbindung.Konto.IBAN;
            Participiant.BIC = Bankverbindung.Konto.SWIFT;
        }

        #endregion

        #region properties

        /// <summary>
        /// Assigning Parent has a side effect: each assignment reruns Initialize and rebuilds
        /// Order, which requires the parent's Options to be in place.
        /// </summary>
        internal KontomanagerViewModel Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
                Initialize();
            }
        }

        public data.EntityClasses.Banktransaktionen DbEntry
        {
            get
            {
                return _DbEntry;
            }
        }

        /// <summary>
        /// Stored as an integer on the entry; the getter casts without a range check, so an unknown
        /// code surfaces as an unnamed enum value.
        /// </summary>
        public ElectronicBankingOrders OrderType
        {
            get
            {
                return (ElectronicBankingOrders)_DbEntry.Auftragstyp;
            }
            set
            {
                _DbEntry.Auftragstyp = (int)value;
                Changed();
            }
        }

        /// <summary>
        /// Same integer mapping as OrderType, applied to the entry's Status column.
        /// </summary>
        public ElectronicBankingOrderStates Status
        {
            get
            {
                return (ElectronicBankingOrderStates)DbEntry.Status;
            }
            set
            {
                DbEntry.Status = (int)value;
                Changed();
            }
        }

        public decimal? Umsatz
        {
            get
            {
                // Sent amount of the entry, whatever the order type.
                return _DbEntry.BetragGesendet.Amount;
            }
        }

        public string Purpose
        {
            get
            {
                // A missing entry or missing purpose both yield null rather than an empty string.
                if (DbEntry?.Verwendungszweck == null)
                {
                    return null;
                }
                // Stored purpose lines are joined by the |&| marker; for example "Rent|&|May"
                // displays as two lines.
                return DbEntry.Verwendungszweck.Replace("|&|", Environment.NewLine);
            }
        }

        /// <summary>
        /// Debit column: the sent amount for the six transfer-type orders. This list and
        /// UmsatzHaben's are disjoint, so at most one column carries the amount; types in neither
        /// list, such as Lastschrift, leave both null.
        /// </summary>
        public decimal? UmsatzSoll
        {
            get
            {
                switch (OrderType)
                {
                    case ElectronicBankingOrders.Gutschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.Dauergutschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.Auslandsgutschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.SEPAGutschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.Electra:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.Terminfunktion:
                        return _DbEntry.BetragGesendet.Amount;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Credit column: the sent amount only for eLastschrift and SEPALastschrift.
        /// </summary>
        public decimal? UmsatzHaben
        {
            get
            {
                switch (OrderType)
                {
                    case ElectronicBankingOrders.eLastschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    case ElectronicBankingOrders.SEPALastschrift:
                        return _DbEntry.BetragGesendet.Amount;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Currency code is fixed and not read from the entry.
        /// </summary>
        public string WKZ
        {
            get
            {
                return "EUR";
            }
        }

        public BankingOrderViewModel Order
        {
            get
            {
                return _Order;
            }
            set
            {
                _Order = value;
                Changed();
            }
        }

        /// <summary>
        /// Unlike Order, these auto-properties raise no change notification.
        /// </summary>
        public FinOrder RealOrder { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Turns off the base class's change tracking for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;


        #endregion
    }
}
