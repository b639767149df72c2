/*
 * Holds the state of the memberships list page: the loaded membership view models, the selection,
 * the fee attributes and payment terms, and which of three views is shown. The views are the
 * management list (both visibility flags collapsed), the stock list and the work list. Switching a
 * view or changing the reference date calls the parent page's RefreshData, so SetParentPage must
 * run before those setters are used. DuplicateSelectedEntry starts a two-step edit that ends in
 * AcceptDuplicatedEntry or RejectDuplicating, with BeforeSelectedEntry holding the original in
 * between. MitgliedschaftenManager runs the load query and pairs each membership with the member's
 * earlier memberships.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Components.Utilities;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using FilterfelderMitgliedschaften = Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften;


namespace Priletra.life
{
    public class MitgliedschaftenViewModel : ViewModelBase
    {
        #region Collections 

        /// <summary>
        /// Null until SetParentPage runs; the view flag setters and the Stichtag setter dereference
        /// it.
        /// </summary>
        internal MitgliedschaftenPage _ParentPage;

        public void SetParentPage(MitgliedschaftenPage Page)
        {
            _ParentPage = Page;
        }

        /// <summary>
        /// Starts as an empty collection, not null; the setter swaps the whole collection and
        /// raises the change so bindings pick up the new instance.
        /// </summary>
        ObservableCollection<MitgliedschaftViewModel> _Mitgliedschaften = new ObservableCollection<MitgliedschaftViewModel>();
        public ObservableCollection<MitgliedschaftViewModel> Mitgliedschaften
        {
            get { return _Mitgliedschaften; }
            set
            {
                _Mitgliedschaften = value;
                Changed(nameof(Mitgliedschaften));
            }
        }

        MitgliedschaftViewModel _SelectedEntry;
        public MitgliedschaftViewModel SelectedEntry
        {
            get
            {
                return _SelectedEntry;
            }
            set
            {
                _SelectedEntry = value;
                Changed(nameof(SelectedEntry));
            }
        }
        ObservableCollection<MitgliedschaftViewModel> _SelectedEntries = new ObservableCollection<MitgliedschaftViewModel>();
        public ObservableCollection<MitgliedschaftViewModel> SelectedEntries
        {
            get
            {
                return _SelectedEntries;
            }
            set
            {
                _SelectedEntries = value;
                Changed(nameof(SelectedEntries));
            }
        }

        bool _MultiEntryEdit;
        public bool MultiEntryEdit
        {
            get => _MultiEntryEdit;
            set
            {
                _MultiEntryEdit = value;
                Changed(nameof(MultiEntryEdit));
            }
        }

        ObservableCollection<string> _Beitragsmerkmale = new ObservableCollection<string>();
        public ObservableCollection<string> Beitragsmerkmale
        {
            get { return _Beitragsmerkmale; }
            set { _Beitragsmerkmale = value; Changed(nameof(Beitragsmerkmale)); }
        }

        /// <summary>
        /// The two flags are kept exclusive: making one Visible writes Collapsed straight into the
        /// other's backing field, bypassing that setter so only one refresh follows.
        /// </summary>
        Visibility _FilterlisteVisibility = Visibility.Collapsed;
        public Visibility FilterlisteVisibility
        {
            get => _FilterlisteVisibility;
            set
            {
                // Assigning the current value returns at once, so no refresh is repeated.
                if (value != _FilterlisteVisibility)
                {
                    _FilterlisteVisibility = value;

                    if (value == Visibility.Visible)
                    {
                        _BestandslisteVisibility = Visibility.Collapsed;
                    }

                    // UpdateView raises both flags and everything derived from them, which covers
                    // the other flag whose field changed without notification; the page reload
                    // follows.
                    UpdateView();
                    _ParentPage.RefreshData(null, true);
                }
            }
        }

        Visibility _BestandslisteVisibility = Visibility.Collapsed;
        public Visibility BestandslisteVisibility
        {
            get => _BestandslisteVisibility;
            set
            {
                if (value != _BestandslisteVisibility)
                {
                    _BestandslisteVisibility = value;

                    if (value == Visibility.Visible)
                    {
                        _FilterlisteVisibility = Visibility.Collapsed;
                    }

                    UpdateView();
                    _ParentPage.RefreshData(null, true);
                }
            }
        }

        bool _ViewSelectorIsOpen = false;
        public bool ViewSelectorIsOpen
        {
            get => _ViewSelectorIsOpen;
            set
            {
                _ViewSelectorIsOpen = value;
                Changed(nameof(ViewSelectorIsOpen));
            }
        }

        /// <summary>
        /// Closes the view selector and notifies every property that reads the two visibility
        /// flags.
        /// </summary>
        private void UpdateView()
        {
            ViewSelectorIsOpen = false;
            Changed(nameof(FilterlisteVisibility));
            Changed(nameof(BestandslisteVisibility));
            Changed(nameof(IsBestandsliste));
            Changed(nameof(IsFilterliste));
            Changed(nameof(IsDefaultliste));
            Changed(nameof(Title));
            Changed(nameof(ReferenceDateVisibility));
        }

        /// <summary>
        /// The reference date is shown for the stock and work lists and hidden for the management
        /// list.
        /// </summary>
        public Visibility ReferenceDateVisibility
        {
            get => (IsBestandsliste || IsFilterliste).ToVisibility();
        }

        /// <summary>
        /// As long as only Visible and Collapsed are assigned, the exclusive setters leave exactly
        /// one of these three predicates true.
        /// </summary>
        public bool IsBestandsliste
        {
            get => BestandslisteVisibility == Visibility.Visible && FilterlisteVisibility == Visibility.Collapsed;
        }

        public bool IsFilterliste
        {
            get => FilterlisteVisibility == Visibility.Visible && BestandslisteVisibility == Visibility.Collapsed;
        }

        public bool IsDefaultliste
        {
            get => BestandslisteVisibility == Visibility.Collapsed && FilterlisteVisibility == Visibility.Collapsed;
        }

        /// <summary>
        /// Any state that is neither the management nor the stock list falls to the last branch and
        /// is titled as the work list.
        /// </summary>
        public string Title
        {
            get
            {
                if (IsDefaultliste)
                {
                    return "Verwaltungsliste";
                }
                else if (IsBestandsliste)
                {
                    return "Bestandsliste";
                }
                else
                {
                    return "Arbeitsliste";
                }
            }
        }

        /// <summary>
        /// Starts at the current time of day, not midnight. Every assignment refreshes, even an
        /// unchanged value, but nothing happens while the page is loading.
        /// </summary>
        DateTime _Stichtag = DateTime.Now;
        public DateTime Stichtag
        {
            get => _Stichtag;
            set
            {
                _Stichtag = value;
                Changed(nameof(Stichtag));
                if (!_ParentPage.IsLoading)
                    _ParentPage.RefreshData(null, true);

            }
        }

        protected override bool ChangeTrackingEnabled => false;

        [Obsolete("Nicht mehr verwenden!")]
        public override void Refresh()
        {
            // Each membership view model refreshes before the base refresh of this model.
            foreach (MitgliedschaftViewModel i in Mitgliedschaften)
            {
                i.Refresh();
            }
            base.Refresh();
        }

        #endregion

        /// <summary>
        /// Requires a selected entry. The copy shares the member, payer, client and payment term
        /// objects with the original, gets empty remarks and IstAktiv true, and has no ID of its
        /// own. It is not added to Mitgliedschaften and becomes only the selection.
        /// </summary>
        internal void DuplicateSelectedEntry()
        {
            IsDuplicating = true;
            BeforeSelectedEntry = SelectedEntry;
            MitgliedschaftViewModel mitgliedschaftVM = new MitgliedschaftViewModel(BeforeSelectedEntry.Parent);
            // These are the same entity references the original view model holds, not copies.
            mitgliedschaftVM.DbEntryMitgliedFirma = BeforeSelectedEntry.DbEntryMitgliedFirma;
            mitgliedschaftVM.DbEntryMitgliedPerson = BeforeSelectedEntry.DbEntryMitgliedPerson;
            Priletra.life.data.EntityClasses.Mitgliedschaften mitgliedschaft = new Priletra.life.data.EntityClasses.Mitgliedschaften();
            mitgliedschaftVM.DbEntryMitgliedschaft = mitgliedschaft;
            mitgliedschaft.Beitragsintervall = BeforeSelectedEntry.DbEntryMitgliedschaft.Beitragsintervall;
            mitgliedschaft.Beitragsmerkmal = BeforeSelectedEntry.DbEntryMitgliedschaft.Beitragsmerkmal;
            mitgliedschaft.Bemerkungen = string.Empty;
            mitgliedschaft.BeziehungAbrechnung = BeforeSelectedEntry.DbEntryMitgliedschaft.BeziehungAbrechnung;
            mitgliedschaft.BeziehungAbrechnungID = BeforeSelectedEntry.DbEntryMitgliedschaft.BeziehungAbrechnungID;
            mitgliedschaft.Bildungsgutschein = BeforeSelectedEntry.DbEntryMitgliedschaft.Bildungsgutschein;
            mitgliedschaft.BildungsgutscheinNr = BeforeSelectedEntry.DbEntryMitgliedschaft.BildungsgutscheinNr;
            mitgliedschaft.BildungsgutscheinZusage = BeforeSelectedEntry.DbEntryMitgliedschaft.BildungsgutscheinZusage;
            mitgliedschaft.IstAktiv = true;
            mitgliedschaft.KostenträgerFirma = BeforeSelectedEntry.DbEntryMitgliedschaft.KostenträgerFirma;
            mitgliedschaft.KostenträgerFirmaID = BeforeSelectedEntry.DbEntryMitgliedschaft.KostenträgerFirmaID;
            mitgliedschaft.KostenträgerPerson = BeforeSelectedEntry.DbEntryMitgliedschaft.KostenträgerPerson;
            mitgliedschaft.KostenträgerPersonID = BeforeSelectedEntry.DbEntryMitgliedschaft.KostenträgerPersonID;
            mitgliedschaft.MandantKontakt = BeforeSelectedEntry.DbEntryMitgliedschaft.MandantKontakt;
            mitgliedschaft.MandantKontaktID = BeforeSelectedEntry.DbEntryMitgliedschaft.MandantKontaktID;
            mitgliedschaft.MitgliedFirma = BeforeSelectedEntry.DbEntryMitgliedschaft.MitgliedFirma;
            mitgliedschaft.MitgliedFirmaID = BeforeSelectedEntry.DbEntryMitgliedschaft.MitgliedFirmaID;
            mitgliedschaft.MitgliedPerson = BeforeSelectedEntry.DbEntryMitgliedschaft.MitgliedPerson;
            mitgliedschaft.MitgliedPersonID = BeforeSelectedEntry.DbEntryMitgliedschaft.MitgliedPersonID;
            mitgliedschaft.Mitgliedschaftsart = BeforeSelectedEntry.DbEntryMitgliedschaft.Mitgliedschaftsart;
            mitgliedschaft.MitgliedsnummerImport = BeforeSelectedEntry.DbEntryMitgliedschaft.MitgliedsnummerImport;
            mitgliedschaft.Zahlungsbedingung = BeforeSelectedEntry.DbEntryMitgliedschaft.Zahlungsbedingung;
            mitgliedschaft.ZahlungsbedingungID = BeforeSelectedEntry.DbEntryMitgliedschaft.ZahlungsbedingungID;
            // The copy starts at today's date without a time part and has no end.
            mitgliedschaft.Zeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType(DateTime.Now.Date, null);
            mitgliedschaft.Zusatzbeitrag = BeforeSelectedEntry.DbEntryMitgliedschaft.Zusatzbeitrag;
            mitgliedschaft.ZusatzbeitragBemerkung = BeforeSelectedEntry.DbEntryMitgliedschaft.ZusatzbeitragBemerkung;
            mitgliedschaft.ZusatzbeitragFaktor = BeforeSelectedEntry.DbEntryMitgliedschaft.ZusatzbeitragFaktor;
            // Each filter field entry is a new object with the same field and value, so the
            // original keeps its own rows.
            foreach (FilterfelderMitgliedschaften filterfelderMitgliedschaften in BeforeSelectedEntry.DbEntryFilterfelderMitgliedschaften)
            {
                mitgliedschaft.FilterfelderMitgliedschaften.Add(new FilterfelderMitgliedschaften 
                {
                    Filterfeld = filterfelderMitgliedschaften.Filterfeld,
                    FilterfeldID = filterfelderMitgliedschaften.FilterfeldID,
                    Eintrag = filterfelderMitgliedschaften.Eintrag
                });
            }
            // Selection now points to the copy while BeforeSelectedEntry keeps the original for
            // accept or reject.
            SelectedEntry = mitgliedschaftVM;
        } //DuplicateSelectedEntry

        internal void RejectDuplicating()
        {
            // Restores the original selection and drops the copy from the selection;
            // BeforeSelectedEntry is left set.
            SelectedEntry = BeforeSelectedEntry;
            IsDuplicating = false;
        }

        internal void AcceptDuplicatedEntry()
        {
            // Closes the original one day before the copy starts. Example: copy starts on day D,
            // original open-ended or ending D+30, so it now ends D-1; an original ending D-10
            // keeps its end. Throws if the copy has no start date.
            if (
                   (!BeforeSelectedEntry.DbEntryMitgliedschaft.Zeitraum.Bis.HasValue)
                || (BeforeSelectedEntry.DbEntryMitgliedschaft.Zeitraum.Bis.HasValue && BeforeSelectedEntry.DbEntryMitgliedschaft.Zeitraum.Bis.Value > SelectedEntry.DbEntryMitgliedschaft.Zeitraum.Von.Value.AddDays(-1))
                )
            {
                BeforeSelectedEntry.DbEntryMitgliedschaft.Zeitraum.Bis = SelectedEntry.DbEntryMitgliedschaft.Zeitraum.Von.Value.AddDays(-1);
            }
            // The original is deactivated whether or not its end date changed.
            BeforeSelectedEntry.DbEntryMitgliedschaft.IstAktiv = false;
            //Das gl. Beitragsmerkmal einer früheren Mitgliedschaft übernehmen
            if (SelectedEntry.FrühereMitgliedschaften == null)
            {
                SelectedEntry.FrühereMitgliedschaften = [BeforeSelectedEntry.DbEntryMitgliedschaft];
            }
            else
            {
                // Concat builds a new array with the original appended last, so earlier entries
                // keep their order.
                SelectedEntry.FrühereMitgliedschaften = SelectedEntry.FrühereMitgliedschaften.Concat([BeforeSelectedEntry.DbEntryMitgliedschaft]).ToArray();
            }
            // BeforeSelectedEntry is not cleared here.
            IsDuplicating = false;
        } //AcceptDuplicatedEntry

        private IEnumerable<RechnungenZahlungsbedingungen> _Zahlungsbedingungen;
        public IEnumerable<RechnungenZahlungsbedingungen> Zahlungsbedingungen
        {
            get { return _Zahlungsbedingungen; }
            set
            {
                _Zahlungsbedingungen = value;
                Changed(nameof(Zahlungsbedingungen));
            }
        }

        MitgliedschaftViewModel _BeforeSelectedEntry;
        public MitgliedschaftViewModel BeforeSelectedEntry
        {
            get { return _BeforeSelectedEntry; }
            set
            {
                _BeforeSelectedEntry = value;
                Changed(nameof(BeforeSelectedEntry));
            }
        }

        /// <summary>
        /// SelectionMode derives from this flag, so both changes are raised: true gives row
        /// multi-selection, false none.
        /// </summary>
        bool _AllowMultiSelection = true;
        public bool AllowMultiSelection
        {
            get { return _AllowMultiSelection; }
            set
            {
                _AllowMultiSelection = value;
                Changed(nameof(AllowMultiSelection));
                Changed(nameof(SelectionMode));
            }
        }

        public DevExpress.Xpf.Grid.MultiSelectMode SelectionMode
        {
            get => AllowMultiSelection ? DevExpress.Xpf.Grid.MultiSelectMode.Row : DevExpress.Xpf.Grid.MultiSelectMode.None; 
        }

        /// <summary>
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public bool IsDuplicating { get; set; }

        public CleverReachViewModel<MitgliedschaftViewModel> CleverReachVM { get; set; } = new CleverReachViewModel<MitgliedschaftViewModel>();
    }

    /// <summary>
    /// The memberships page's load; without WPF types, so it runs where the view models cannot.
    /// </summary>
    internal static class MitgliedschaftenManager
    {
        /// <summary>
        /// The page's load: reports the fee attributes in use (1) and the payment terms (2), and
        /// returns the client's memberships, none deleted, with member, payer, addresses, accounts
        /// and filter fields, each with the member's memberships that began earlier. The stock list
        /// takes those running on the reference date, the work list those of the filtered persons
        /// begun by then (PersonIDs), the management list all. Null when the worker is cancelled.
        /// </summary>
        internal static (Priletra.life.data.EntityClasses.Mitgliedschaften Mitgliedschaft, Priletra.life.data.EntityClasses.Mitgliedschaften[] Frühere)[] LoadMitgliedschaften(
            Priletra.life.data.QlDataContext db, System.ComponentModel.BackgroundWorker worker, int ClientId, bool Bestandsliste, DateTime Stichtag, int[] PersonIDs)
        {
            // A query that is not yet run. The progress reports, the list and the history each
            // send their own query from it, all limited to the client and to memberships not
            // deleted.
            var Alle = db.Mitgliedschaften.Where(x => x.MandantKontaktID == ClientId && x.TechDaten.Geloescht == false);
            // Null and empty fee attributes are left out and the rest are distinct and sorted; the
            // progress value 1 or 2 only tells the receiver which list arrives.
            worker.ReportProgress(1, Alle.Where(x => x.Beitragsmerkmal != null && x.Beitragsmerkmal != "").Select(x => x.Beitragsmerkmal).Distinct().OrderBy(x => x).ToArray());
            worker.ReportProgress(2, db.RechnungenZahlungsbedingungen.Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.Bezeichnung).ToArray());
            // Cancellation is checked only between steps, so a request made during a query takes
            // effect after that query ends.
            if (worker.CancellationPending) return null;

            var Liste = Alle;
            // The stock list takes precedence over PersonIDs. With reference day S, a membership
            // from S-5 ending on S is included and one ending S-1 is not. With no stock list and
            // null PersonIDs every membership stays; an empty PersonIDs array matches none.
            if (Bestandsliste)
                Liste = Liste.Where(x => x.Zeitraum.Von <= Stichtag && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Stichtag));
            else if (PersonIDs != null)
                Liste = Liste.Where(x => x.MitgliedPersonID != null && PersonIDs.Contains(x.MitgliedPersonID.Value) && x.Zeitraum.Von <= Stichtag);
            // Addresses are filtered to those not deleted, but bank accounts are loaded
            // unfiltered; these entities are tracked by db, unlike the history below.
            var Einträge = Liste.Include(x => x.MitgliedPerson).ThenInclude(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false)).Include(x => x.MitgliedPerson).ThenInclude(x => x.Bankverbindungen)
                .Include(x => x.MitgliedFirma).ThenInclude(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false)).Include(x => x.MitgliedFirma).ThenInclude(x => x.Bankverbindungen)
                .Include(x => x.KostenträgerPerson).ThenInclude(x => x.Bankverbindungen).Include(x => x.KostenträgerFirma).ThenInclude(x => x.Bankverbindungen)
                .Include(x => x.FilterfelderMitgliedschaften).OrderBy(x => x.ID).ToArray();
            if (worker.CancellationPending) return null;

            // Distinct member IDs of the listed entries limit the history query to their members.
            var Personen = Einträge.Where(x => x.MitgliedPersonID != null).Select(x => x.MitgliedPersonID.Value).Distinct().ToArray();
            var Firmen = Einträge.Where(x => x.MitgliedFirmaID != null).Select(x => x.MitgliedFirmaID.Value).Distinct().ToArray();
            // The history ignores the view filter and the reference date, so it holds all the
            // member's memberships; being untracked, its objects are separate instances from those
            // in Einträge.
            var Mitgliederverlauf = Alle.AsNoTracking().Where(x => (x.MitgliedPersonID != null && Personen.Contains(x.MitgliedPersonID.Value)) || (x.MitgliedFirmaID != null && Firmen.Contains(x.MitgliedFirmaID.Value))).ToArray();
            // Matching runs in memory: same person ID and same company ID (null equals null), not
            // the entry itself, strictly earlier start. Example: starts D1 < D2 < D3 give the D3
            // entry [D1, D2] and the D1 entry an empty array.
            return Einträge.Select(m => (m, Mitgliederverlauf.Where(x => x.ID != m.ID && x.MitgliedPersonID == m.MitgliedPersonID && x.MitgliedFirmaID == m.MitgliedFirmaID && x.Zeitraum.Von < m.Zeitraum.Von).OrderBy(x => x.Zeitraum.Von).ToArray())).ToArray();
        }
    }
}
