/*
 * Backs a form for a banking order with a payer, a payee, an amount, three purpose lines and two
 * flags. ActionCommand loads stored bank connections, maps them into KontoViewModel rows and opens
 * a grid selection dialog. The dialog callback copies the chosen row into the single foreign
 * ParticipiantViewModel kept in OwnAccounts, then assigns that entry to Debitor or Kreditor
 * depending on IsDirectDebit. The Kreditor setter removes that foreign entry again when an own
 * account is chosen. Validation attributes limit the amount and purpose fields, and two attribute
 * classes check BIC and IBAN strings through a helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;

using DevExpress.Xpf.Grid;

using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public class BankingOrderViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Holds the participant choices, including at most one entry with IsOwnAccount false,
        /// which both the dialog callback and the Kreditor setter locate with Single or
        /// SingleOrDefault.
        /// </summary>
        public ObservableCollection<ParticipiantViewModel> OwnAccounts { get; set; } = new();

        public BankingOrderViewModel() 
        {
            ActionCommand = new Raldero.Components.Commands.RelayCommand(ActionCommandExecuted, ActionCommandCanExecute);
        }
        public Raldero.Components.Commands.RelayCommand ActionCommand { get; set; }
        /// <summary>
        /// Always returns true, so the command is never disabled.
        /// </summary>
        private bool ActionCommandCanExecute(Object Args)
        {
            return true;
        }

        /// <summary>
        /// Runs the whole selection flow: it queries the accounts, builds the grid columns, then
        /// shows the dialog, whose callback fills the chosen participant.
        /// </summary>
        private async void ActionCommandExecuted(Object Args)
        {
            // Declared outside the using block so the dialog callback can still read the mapped
            // rows after the context is disposed.
            IEnumerable<KontoViewModel> Bankverbindungen = new List<KontoViewModel>();

            await using (var ctx = ConnectionManager.NewDataContext(nameof(ActionCommandExecuted)))
            {
                // Keeps rows that are not deleted and have an IBAN, and whose company or person
                // exists and is not deleted; it sorts by company display name, then by person last
                // name, and materializes without tracking.
                var accounts = await ctx.Bankverbindungen
                                    .Where(x => x.TechDaten.Geloescht == false && 
                                            x.Konto.IBAN != null &&
                                            ((x.FirmaID != null && x.Firma.TechDaten.Geloescht == false)  ||
                                             (x.PersonID != null && x.Person.TechDaten.Geloescht == false)))
                                    .OrderBy(x => x.Firma.Anzeigename)
                                    .ThenBy(x => x.Person.Name.Nachname)
                                    .Select(x => new { x.ID, x.Bezeichnung, x.Firma, x.Person, x.NutzungsartID, x.Konto }).AsNoTracking().ToArrayAsync();

                // Maps the rows in memory after the query has run, which is where the name
                // formatting call executes; a row with a company shows its display name, otherwise
                // the person's name in first-name-last-name order.
                Bankverbindungen = accounts.Select(y => new KontoViewModel
                {
                    ID = y.ID,
                    DisplayName = y.Firma != null ? y.Firma.Anzeigename : y.Person.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname),
                    Iban = y.Konto.IBAN,
                    Bic = y.Konto.SWIFT,
                    Bankname = y.Konto.Institut,
                    Inhaber = y.Konto.Inhaber,
                    SepaLastschriftMandant = y.Konto.SepaLastschriftmandat,
                    SepaLastschriftmandatDatum = y.Konto.SepaLastschriftmandatDatum,
                    Mandatsart = y.Konto.Mandatsart,
                    Ausführungsmodalität = y.Konto.Ausführungsmodalität,
                    Kontobezeichnung = y.Bezeichnung,
                    Nutzungsarten = y.NutzungsartID != null ? (Raldero.Types.Enums.BankverbindungNutzungsart?)y.NutzungsartID.GetValueOrDefault() : null
                }).ToArray();
            }

            // Each FieldName must match a member of KontoViewModel, because these columns and
            // Bankverbindungen are passed to the dialog together; the four usage columns and the
            // mandate column use the shared BoolColumnStyle resource.
            var gridcolumns = new List<GridColumn>();

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "DisplayName",
                Header = "Kontakt",
                HeaderToolTip = "Firma oder Person, zu der das Konto gehört.",
                Width = new GridColumnWidth(250d),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "Iban",
                Header = "Kontonummer",
                HeaderToolTip = "Internationale Kontonummer (IBAN)",
                Width = new GridColumnWidth(180d),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "Kontobezeichnung",
                Header = "Kontobezeichnung",
                HeaderToolTip = "Der Name, der dem Konto hinterlegt wurde",
                Width = new GridColumnWidth(150d),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "Inhaber",
                Header = "Kontoinhaber",
                HeaderToolTip = "Internationale Kontonummer (IBAN)",
                Width = new GridColumnWidth(200d),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "SepaLastschriftMandant",
                Header = "LM",
                HeaderToolTip = "SEPA-Lastschriftmandant erteilt ja/nein",
                Style = (Style)System.Windows.Application.Current.FindResource("BoolColumnStyle"),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "NutzungsartPrimär",
                Header = "PR",
                HeaderToolTip = "Nutzung als primäres Konto",
                Style = (Style)System.Windows.Application.Current.FindResource("BoolColumnStyle"),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "NutzungsartGutschriften",
                Header = "GS",
                HeaderToolTip = "Nutzung als Gutschriftkonto",
                Style = (Style)System.Windows.Application.Current.FindResource("BoolColumnStyle"),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "NutzungsartLastschriften",
                Header = "LS",
                HeaderToolTip = "Nutzung als Lastschriftkonto",
                Style = (Style)System.Windows.Application.Current.FindResource("BoolColumnStyle"),
            });

            gridcolumns.Add(new GridColumn()
            {
                FieldName = "NutzungsartSonst",
                Header = "SO",
                HeaderToolTip = "Nutzung als Konto für sonstige Geschäftsvorfälle",
                Style = (Style)System.Windows.Application.Current.FindResource("BoolColumnStyle"),
            });

            // Opens the dialog at a fixed 950 by 600 size, with the loaded rows and the column
            // list.
            Dialog.ShowSelectDialog<long[]>(typeof(ChooseListGridPage), "Konto auswählen", IDs =>
            {
                // SingleOrDefault throws if more than one foreign entry exists, so the collection
                // must never hold two; the code below only creates one when none is found.
                var bankAccount = OwnAccounts.SingleOrDefault(x => x.IsOwnAccount == false);
                if (bankAccount == null)
                { 
                    bankAccount = new  ParticipiantViewModel() {IsOwnAccount = false};
                    OwnAccounts.Add(bankAccount);
                }

                // Only the first returned ID is used; First throws if the dialog returns no IDs,
                // and Single throws unless exactly one loaded row has that ID.
                var account = Bankverbindungen.Single(x => x.ID == IDs.First());
                bankAccount.BankverbindungID = account.ID;
                bankAccount.Accountname = account.Kontobezeichnung;
                bankAccount.Bankname = account.Bankname;
                bankAccount.BIC = account.Bic;
                bankAccount.IBAN = account.Iban;
                // A blank or whitespace account holder falls back to the contact name, for example
                // Inhaber "" with company "Muster GmbH" gives "Muster GmbH".
                bankAccount.Name = string.IsNullOrWhiteSpace(account.Inhaber) ? account.DisplayName : account.Inhaber;

                // Raised by hand because changing fields of an item already in the collection does
                // not itself notify the OwnAccounts property.
                Changed(nameof(OwnAccounts));
                // IsDirectDebit is read when the dialog returns, not when the command starts, so
                // toggling it while the dialog is open changes the target.
                if (IsDirectDebit == true)
                    Debitor = bankAccount;
                else
                    Kreditor = bankAccount;
            }
            , new Raldero.Components.Dialogs.DialogSettings() { FixedWidth = 950, FixedHeight = 600 }
            , null
            , Bankverbindungen
            , gridcolumns
            );
        }

        private ParticipiantViewModel _Kreditor;
        /// <summary>
        /// Choosing an own account here drops any foreign entry from OwnAccounts, so a previously
        /// picked external account disappears from the choices; a null value or a foreign value
        /// leaves the collection unchanged.
        /// </summary>
        public ParticipiantViewModel Kreditor
        {
            get
            {
                return _Kreditor;
            }
            set
            {
                bool ForeignAccount(ParticipiantViewModel x) => x.IsOwnAccount == false;

                if (value != null && value.IsOwnAccount == true && OwnAccounts.Any(ForeignAccount))
                    OwnAccounts.Remove(OwnAccounts.Single(ForeignAccount));

                _Kreditor = value;
                Changed(nameof(Kreditor));
            }
        }

        private ParticipiantViewModel _Debitor;
        /// <summary>
        /// Set by the selection callback when IsDirectDebit is true; unlike Kreditor, its setter
        /// does not change OwnAccounts.
        /// </summary>
        public ParticipiantViewModel Debitor
        {
            get
            {
                return _Debitor;
            }
            set
            {
                _Debitor = value;
                Changed(nameof(Debitor));
            }
        }

        private decimal? _Ammount;
        /// <summary>
        /// A null amount fails Required; the Range check rejects 0 and negatives, while 0.01 is the
        /// smallest value that passes.
        /// </summary>
        [Required(ErrorMessage = "Der Betrag muss gefüllt werden. Geben Sie nur Zahlen und das Dezimaltrennzeichen ein.")]
        [Range(0.01, double.MaxValue, ErrorMessage = "Der Betrag muss größer als Null sein.")]
        public decimal? Ammount
        {
            get
            {
                return _Ammount;
            }
            set
            {
                _Ammount = value;
                Changed(nameof(Ammount));
            }
        }

        /// <summary>
        /// Starts Collapsed so no amount error shows before the user enters anything.
        /// </summary>
        private Visibility _AmmountErrorVisibility = Visibility.Collapsed;
        public Visibility AmmountErrorVisibility 
        { 
            get
            {
                return _AmmountErrorVisibility;
            } 
            set
            {
                _AmmountErrorVisibility = value;
                Changed(nameof(AmmountErrorVisibility));
            }
        }


        string _Purpose1;
        /// <summary>
        /// Each of the three purpose lines allows at most 35 characters.
        /// </summary>
        [MaxLength(35, ErrorMessage ="Geben Sie hier nicht mehr als 35 Zeichen ein.")]
        public string Purpose1
        {
            get
            {
                return _Purpose1;
            }
            set
            {
                _Purpose1 = value;
                Changed(nameof(Purpose1));
            }
        }

        string _Purpose2;
        [MaxLength(35, ErrorMessage = "Geben Sie hier nicht mehr als 35 Zeichen ein.")]
        public string Purpose2
        {
            get
            {
                return _Purpose2;
            }
            set
            {
                _Purpose2 = value;
                Changed(nameof(Purpose2));
            }
        }

        string _Purpose3;
        [MaxLength(35, ErrorMessage = "Geben Sie hier nicht mehr als 35 Zeichen ein.")]
        public string Purpose3
        {
            get
            {
                return _Purpose3;
            }
            set
            {
                _Purpose3 = value;
                Changed(nameof(Purpose3));
            }
        }

        private bool _IsReclass;
        public bool IsReclass
        {
            get
            {
                return _IsReclass;
            }
            set
            {
                _IsReclass = value;
                Changed(nameof(IsReclass));
            }
        }
        private bool _IsDirectDebit;
        /// <summary>
        /// Decides whether the account picked in the dialog becomes Debitor (true) or Kreditor
        /// (false).
        /// </summary>
        public bool IsDirectDebit
        {
            get
            {
                return _IsDirectDebit;
            }
            set
            {
                _IsDirectDebit = value;
                Changed(nameof(IsDirectDebit));
            }
        }

        /// <summary>
        /// Returns false unconditionally, turning off the base class's change tracking for this
        /// view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

    public class BicValidationAttribute : ValidationAttribute
    {
        public BicValidationAttribute() : base() { }

        /// <summary>
        /// A null value counts as valid, so the attribute only checks a value that is present;
        /// anything else is converted with ToString and passed to the helper's BIC check.
        /// </summary>
        public override bool IsValid(object value)
        {
            if (value is null) { return true; }
            return Priletra.cash.fints.Helper.BICisValid(value.ToString());
        }
    }

    public class IbanValidationAttribute : ValidationAttribute
    {
        public IbanValidationAttribute() : base() { }

        public override bool IsValid(object value)
        {
            // As with the BIC attribute, null passes, and any other value is checked as a string
            // by the helper's IBAN check.
            if (value is null) { return true; }
            return Priletra.cash.fints.Helper.IBANisValid(value.ToString());
        }
    }
}
