/*
 * Presents one participation record (a Teilnahmeverlauf) to a page and writes edits straight back
 * into that entity and its linked participant, debtor and measure data. Assigning DbEntry is the
 * entry point: it triggers Refresh, and most properties then read and write through DbEntry,
 * falling back to defaults, null or German placeholder texts when the entry or its Maßnahmedaten
 * is missing. IsLoading and DbEntry together decide which of the two visibility properties shows
 * the page content. The debtor and contact-person properties are linked, so changing the debtor
 * also clears the chosen contact. A named dialog service opens the section edit dialog with shared
 * OK and Cancel commands.
 */
namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    using Content.Auftrag.InGe.Managers;

    using Raldero.Components.Extensions;
    using static DevExpress.Mvvm.DialogServiceExtensions;

    using Priletra.life.data.EntityClasses;
    using Priletra.life.Resources;

    public class TeilnehmerMassnahmedatenPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        public ObservableCollection<Teilnahmeverlauf> Teilnahmeverläufe { get; set; } = [];
        /// <summary>
        /// Backing field for DbEntry; the null case drives every fallback value in this class.
        /// </summary>
        private Teilnahmeverlauf? _DbEntry;

        /// <summary>
        /// Candidate debtors for Auftraggeber, which looks up its current value in this collection
        /// by debtor ID.
        /// </summary>
        public ObservableCollection<AufträgeDebitorenViewModel> Debitoren { get; set; } = [];

        public ObservableCollection<TeilnehmerMassnahmedatenPageAbschnitteViewModel> Maßnahmeabschnitte { get; set; } = [];

        public ObservableCollection<FirmenAdressen> Standorte { get; set; } = [];

        /// <summary>
        /// Leaves DbEntry null, so the content stays hidden and getters return their fallbacks
        /// until an entry is assigned.
        /// </summary>
        public TeilnehmerMassnahmedatenPageViewModel() { }

        public TeilnehmerMassnahmedatenPageViewModel(Teilnahmeverlauf DbEntry)
        {
            // Goes through the property rather than the field so that Refresh also runs for an
            // entry passed to the constructor.
            this.DbEntry = DbEntry;
        }

        public Teilnahmeverlauf? DbEntry
        {
            get => _DbEntry;
            // Refresh runs on every assignment, including when the same entry is assigned again.
            set
            {
                _DbEntry = value;
                Refresh();
            }
        }

        /// <summary>
        /// Starts true, so both visibility properties below begin collapsed until loading is marked
        /// as finished.
        /// </summary>
        private bool _IsLoading = true;

        public bool IsLoading
        {
            get => _IsLoading;
            // Both visibility properties are computed from IsLoading, so each change must be
            // reported for them as well.
            set
            {
                _IsLoading = value;
                Changed(nameof(HasNoTeilnahmeverlaufVisibility));
                Changed(nameof(HasTeilnahmeverlaufVisibility));
            }
        }

        public string? HeaderCaption { get; set; }

        public string? ContentCaption { get; set; }

        /// <summary>
        /// Visible only once loading has finished and no entry exists; for example IsLoading false
        /// with DbEntry null gives Visible, while IsLoading true always gives Collapsed.
        /// </summary>
        public Visibility HasNoTeilnahmeverlaufVisibility => DbEntry != null || IsLoading ? Visibility.Collapsed : Visibility.Visible;
        /// <summary>
        /// Exact counterpart of the property above once loading is done; while loading, both are
        /// collapsed.
        /// </summary>
        public Visibility HasTeilnahmeverlaufVisibility => DbEntry != null && !IsLoading ? Visibility.Visible : Visibility.Collapsed;

        public string? MaßnahmeAnzeigeName => DbEntry?.Auftrag?.Anzeigename;

        public bool IstEmaw => DbEntry != null && DbEntry.EmawAktiv;

        /// <summary>
        /// The entity stores the status as an int and it is cast to the enum here; without an entry
        /// the status reads as Geplant, and the setter ignores writes.
        /// </summary>
        public Raldero.Types.Enums.Teilnahmestatus TnStatus
        {
            get => DbEntry == null
                ? Raldero.Types.Enums.Teilnahmestatus.Geplant
                : (Raldero.Types.Enums.Teilnahmestatus)DbEntry.Status;
            set
            {
                if (DbEntry == null || DbEntry.Status == (int)value)
                    return;
                DbEntry.Status = (int)value;
                Changed();
            }
        }

        public string? Bemerkungen
        {
            get => DbEntry?.Bemerkungen;
            set
            {
                if (DbEntry == null || DbEntry.Bemerkungen == value)
                    return;
                DbEntry.Bemerkungen = value;
                Changed();
            }
        }

        public string? Ausstiegsgrund
        {
            // The placeholder message is returned whenever the entry is missing or its participant
            // is not a Mitarbeiter, so the text box never shows null for those cases.
            get => DbEntry == null || DbEntry.Teilnehmer == null || DbEntry.Teilnehmer is not Mitarbeiter
                ? "Mitarbeiter konnten nicht geladen werden!"
                : ((Mitarbeiter)DbEntry.Teilnehmer).Ausstiegsgrund;
            // Writes only when the participant is a Mitarbeiter and the value actually differs;
            // otherwise nothing is stored and nothing is reported.
            set { if (DbEntry != null && DbEntry.Teilnehmer != null && DbEntry.Teilnehmer is Mitarbeiter m && m.Ausstiegsgrund != value) { m.Ausstiegsgrund = value; Changed(); } }
        }

        public bool IstLehrkraft
        {
            get => DbEntry != null && DbEntry.Teilnehmer != null && DbEntry.Teilnehmer is Mitarbeiter m && m.IstLehrkraft;
            set { if (DbEntry != null && DbEntry.Teilnehmer != null && DbEntry.Teilnehmer is Mitarbeiter m && m.IstLehrkraft != value) { m.IstLehrkraft = value; Changed(); } }
        }

        /// <summary>
        /// The test is false when the entry or its participant is null, which hides the
        /// employee-only fields.
        /// </summary>
        public Visibility MitarbeiterVisibility => (DbEntry?.Teilnehmer is Mitarbeiter).ToVisibility();

        public AufträgeDebitorenViewModel? Auftraggeber
        {
            // The value is a lookup in Debitoren, so it stays null until that collection holds a
            // view model with the entry's DebitorID.
            get => DbEntry?.Debitor == null
                ? null
                : Debitoren.Where(x => x.Debitor.ID == DbEntry.DebitorID.GetValueOrDefault()).FirstOrDefault();
            set
            {
                if (DbEntry != null)
                {
                    // The contact is cleared after the new debtor is set, so no contact person of
                    // the previous debtor stays attached; the clearing goes through
                    // AnsprechpartnerID, which also nulls the navigation property.
                    DbEntry.Debitor = value?.Debitor;
                    AnsprechpartnerID = null;
                    Changed();
                }
            }
        }

        /// <summary>
        /// Call after Debitoren has been filled or replaced, since the Auftraggeber getter only
        /// re-evaluates its lookup when a change is reported.
        /// </summary>
        public void RefreshAuftraggeber()
        {
            Changed(nameof(Auftraggeber));
            Changed(nameof(Ansprechpartner));
            Changed(nameof(AnsprechpartnerID));
        }

        public KontakteAnsprechpartner? Ansprechpartner
        {
            get => DbEntry?.DebitorAnsprechpartner;
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.DebitorAnsprechpartner = value;
                    // The ID is derived from this navigation property, so its change is reported
                    // too.
                    Changed(nameof(AnsprechpartnerID));
                    Changed();
                }
            }
        }
        public int? AnsprechpartnerID
        {
            get => DbEntry?.DebitorAnsprechpartnerID;
            // Keeps the foreign key and the navigation property in step: setting an ID with no
            // loaded contact resolves it from the current Auftraggeber, and setting null clears
            // the contact.
            set
            {
                if (DbEntry != null)
                {
                    DbEntry.DebitorAnsprechpartnerID = value;
                    if (DbEntry.DebitorAnsprechpartner == null && value.HasValue)
                        DbEntry.DebitorAnsprechpartner = Auftraggeber.Ansprechpartner.Single(x => x.ID == value.Value);
                    else if (!value.HasValue && DbEntry.DebitorAnsprechpartner != null)
                        DbEntry.DebitorAnsprechpartner = null;

                    Changed(nameof(AnsprechpartnerID));
                    Changed(nameof(Ansprechpartner));
                }
            }
        }

        public Priletra.life.data.ValueTypeClasses.ZeitraumType Förderzeitraum
        {
            // A fresh default ZeitraumType is returned when there is no entry, so bindings never
            // receive null; the same pattern holds for Teilnahmezeitraum.
            get => DbEntry == null ? new() : DbEntry.FoerderZeitraum;
            set { if (DbEntry != null && DbEntry.FoerderZeitraum != value) { DbEntry.FoerderZeitraum = value; Changed(); } }
        }
        public Priletra.life.data.ValueTypeClasses.ZeitraumType Teilnahmezeitraum
        {
            get => DbEntry == null ? new() : DbEntry.Zeitraum;
            set { if (DbEntry != null && DbEntry.Zeitraum != value) { DbEntry.Zeitraum = value; Changed(); } }
        }

        /// <summary>
        /// The Agh values read null without Maßnahmedaten, and their setters only write and report
        /// when the value differs.
        /// </summary>
        public decimal? AghBetragMAE { get => DbEntry?.Maßnahmedaten?.AghBetragMAE; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghBetragMAE != value) { DbEntry.Maßnahmedaten.AghBetragMAE = value; Changed(); } } }
        public decimal? AghFahrkosten { get => DbEntry?.Maßnahmedaten?.AghFahrkosten; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghFahrkosten != value) { DbEntry.Maßnahmedaten.AghFahrkosten = value; Changed(); } } }

        public int? AghEinsatzstelle { get => DbEntry?.Maßnahmedaten?.AghEinsatzstelle; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghEinsatzstelle != value) { DbEntry.Maßnahmedaten.AghEinsatzstelle = value; Changed(); } } }
        /// <summary>
        /// Text fields show a placeholder message instead of null when the entry or its
        /// Maßnahmedaten is missing.
        /// </summary>
        public string? AghEsBezeichnung { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "Einsatzstelle konnte nicht geladen werden" : DbEntry.Maßnahmedaten.AghEsBezeichnung; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghEsBezeichnung != value) { DbEntry.Maßnahmedaten.AghEsBezeichnung = value; Changed(); } } }
        public Priletra.life.data.ValueTypeClasses.AdressenType AghEsAdresse { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? new() : DbEntry.Maßnahmedaten.AghEsAdresse; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghEsAdresse != value) { DbEntry.Maßnahmedaten.AghEsAdresse = value; Changed(); } } }

        public string? AghBerufsbezeichnung { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "Berufsbezeichnung konnte nicht geladen werden" : DbEntry.Maßnahmedaten.AghBerufsbezeichnung; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghBerufsbezeichnung != value) { DbEntry.Maßnahmedaten.AghBerufsbezeichnung = value; Changed(); } } }
        public string? AghDkz { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "DKZ konnte nicht geladen werden" : DbEntry.Maßnahmedaten.AghDkz; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghDkz != value) { DbEntry.Maßnahmedaten.AghDkz = value; Changed(); } } }
        public Priletra.life.data.ValueTypeClasses.ZeitraumType AghDkzZeitraum { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? new() : DbEntry.Maßnahmedaten.AghDkzZeitraum; set { if (DbEntry != null && DbEntry.Maßnahmedaten != null && DbEntry.Maßnahmedaten.AghDkzZeitraum != value) { DbEntry.Maßnahmedaten.AghDkzZeitraum = value; Changed(); } } }

        /// <summary>
        /// Unlike the Agh setters, the Abh and Bae setters report a change whenever Maßnahmedaten
        /// exists, even if the value is unchanged.
        /// </summary>
        public string? AbhStundenGesamt { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "Gesamtstunden konnten nicht geladen werden" : DbEntry.Maßnahmedaten.AbhStundenGesamt; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhStundenGesamt = value; Changed(); } } }
        public string? AbhStundenFörderbereich { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "Förderbereichsstunden konnten nicht geladen werden" : DbEntry.Maßnahmedaten.AbhStundenFörderbereich; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhStundenFörderbereich = value; Changed(); } } }
        public string? AbhStundenLageVerteilung { get => DbEntry == null || DbEntry.Maßnahmedaten == null ? "Verteilungsstunden konnten nicht geladen werden" : DbEntry.Maßnahmedaten.AbhStundenLageVerteilung; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhStundenLageVerteilung = value; Changed(); } } }
        public bool? AbhSozPädBetreuung { get => DbEntry?.Maßnahmedaten?.AbhSozPädBetreuung; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhSozPädBetreuung = value; Changed(); } } }
        public bool? AbhBerufspraktischeInhalte { get => DbEntry?.Maßnahmedaten?.AbhBerufspraktischeInhalte; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhBerufspraktischeInhalte = value; Changed(); } } }
        public double? AbhSollstunden { get => DbEntry?.Maßnahmedaten?.AbhSollstunden; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.AbhSollstunden = value; Changed(); } } }
        public bool? BaeBvBabsolviert { get => DbEntry?.Maßnahmedaten?.BaeBvBabsolviert; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.BaeBvBabsolviert = value; Changed(); } } }
        public int? BaeBvBDauer { get => DbEntry?.Maßnahmedaten?.BaeBvBDauer; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.BaeBvBDauer = value; Changed(); } } }

        public Raldero.Types.Enums.BamfDtzAnmeldungStatus? DtzStatus
        {
            // The entity holds the status as a nullable int; a null value maps to a null enum in
            // both directions.
            get => (Raldero.Types.Enums.BamfDtzAnmeldungStatus?)DbEntry?.Maßnahmedaten?.DtzStatus;
            set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.DtzStatus = (int?)value; Changed(); } }
        }
        public DateTime? DtzAnmeldedatum { get => DbEntry?.Maßnahmedaten?.DtzAnmeldedatum; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.DtzAnmeldedatum = value; Changed(); } } }

        public string? DtzBogennummer
        {
            get => DbEntry?.Maßnahmedaten?.DtzBogennummer;
            set
            {
                if (DbEntry?.Maßnahmedaten != null)
                {
                    // The current number is copied into a local so the manager can decide by
                    // reference what to keep; only the value left in that local is written back,
                    // so a rejected input leaves the stored number as it was.
                    var oldValue = DbEntry.Maßnahmedaten.DtzBogennummer;
                    BamfSprachtestManager.TrySetBogennummer(ref oldValue, value);
                    DbEntry.Maßnahmedaten.DtzBogennummer = oldValue;
                }
                // A change is reported even when there are no Maßnahmedaten and nothing was
                // stored.
                Changed();
            }
        }

        public DateTime? DtzTestdatum { get => DbEntry?.Maßnahmedaten?.DtzTestdatum; set { if (DbEntry?.Maßnahmedaten != null) { DbEntry.Maßnahmedaten.DtzTestdatum = value; Changed(); } } }

        /// <summary>
        /// Local page state, not stored on the entry; it defaults to true.
        /// </summary>
        private bool _IstTeilnehmer = true;
        public bool IstTeilnehmer
        {
            get => _IstTeilnehmer;
            set
            {
                // The early return skips reporting a change when the value is unchanged, as in
                // ShowDeleted.
                if (_IstTeilnehmer == value)
                    return;
                _IstTeilnehmer = value;
                Changed();
            }
        }

        private bool _ShowDeleted = false;
        public bool ShowDeleted
        {
            get => _ShowDeleted;
            set
            {
                if (_ShowDeleted == value)
                    return;
                _ShowDeleted = value;
                Changed();
            }
        }

        public ObservableCollection<ZuständigkeitenViewModel> Zuständigkeiten { get; set; } = new ObservableCollection<ZuständigkeitenViewModel>();

        private bool _ZuständigkeitenIsReadOnly;
        public bool ZuständigkeitenIsReadOnly
        {
            get => _ZuständigkeitenIsReadOnly;
            set
            {
                // ZuständigkeitenIsEnabled is its negation, so both properties are reported.
                _ZuständigkeitenIsReadOnly = value;
                Changed();
                Changed(nameof(ZuständigkeitenIsEnabled));
            }
        }

        public bool ZuständigkeitenIsEnabled => !ZuständigkeitenIsReadOnly;

        private List<Zustaendigkeiten>? _Zuständigkeitsarten;
        /// <summary>
        /// Only replacing the whole list is reported; adding or removing items in place raises no
        /// notification, because List&lt;T&gt; is not observable.
        /// </summary>
        public List<Zustaendigkeiten>? Zuständigkeitsarten
        {
            get => _Zuständigkeitsarten;
            set
            {
                _Zuständigkeitsarten = value;
                Changed();
            }
        }

        private List<Zustaendigkeiten>? _SelectableZuständigkeitsarten;
        public List<Zustaendigkeiten>? SelectableZuständigkeitsarten
        {
            get => _SelectableZuständigkeitsarten;
            set
            {
                _SelectableZuständigkeitsarten = value;
                Changed();
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        #region static

        /// <summary>
        /// Static and shared by all instances; IsDefault makes it the button triggered by Enter in
        /// the DevExpress dialog.
        /// </summary>
        private static readonly DevExpress.Mvvm.UICommand OkDialogCommand = new()
        {
            Id = DevExpress.Mvvm.MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true,
        };

        /// <summary>
        /// IsCancel makes this the command chosen when the dialog is cancelled, for example with
        /// Escape.
        /// </summary>
        private static readonly DevExpress.Mvvm.UICommand CancelDialogCommand = new()
        {
            Id = DevExpress.Mvvm.MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false,
        };

        #endregion

        /// <summary>
        /// Looks up the dialog service registered under the name TnAbschnittEditDialog and shows
        /// tnEditModel in it with the save and cancel buttons; returns true only when OK was
        /// chosen, and false for Cancel or any other result.
        /// </summary>
        public bool StartAbschnittEditDialog(TnEditModel tnEditModel)
        {
            var result = GetDialogService("TnAbschnittEditDialog").ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Abschnitt bearbeiten", tnEditModel);

            switch (result.Id)
            {
                case DevExpress.Mvvm.MessageResult.OK:
                    return true;
                case DevExpress.Mvvm.MessageResult.Cancel:
                    return false;
                default:
                    return false;
            }
        }
    }
}
