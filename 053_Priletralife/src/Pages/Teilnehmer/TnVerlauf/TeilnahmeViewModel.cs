/*
 * Edits one participation record and its time sections (Teilnahmeverlauf with
 * TeilnahmeverlaufsStufen) in a WPF view model. ReadValues copies the entity into bindable
 * properties and WriteValues copies them back. UpdateItem saves the header data, with a check that
 * the stored row has not been changed elsewhere since loading. The section commands (edit, change,
 * delete) each pass two permission checks and then open a dialog or wizard. After a write they
 * recompute the participation period and raise change notifications. SaveContextData is the shared
 * save path: it stamps changed entities, saves once, then flags dependent pages for reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Content.Auftrag.InGe;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.Content.Personen.Teilnahme.Models;
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using static Priletra.life.Enumerations.Listings;
using Permissions = Priletra.life.Managers.Permissions;
namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    public class TeilnahmeViewModel : SingleDbDataItemViewModel<Teilnahmeverlauf>
    {
        #region Private Felder

        /// <summary>
        /// Resolved in ReadValues from the programme's type id, and only when a programme is
        /// attached. It stays null when the programme has no type id, and then the
        /// IsAgh/IsAbh/IsBvb/IsBaeReha/IsIntk flags are not recomputed.
        /// </summary>
        private Managers.Auftrag.AuftragstypViewModel AuftragTyp;

        private Auftraege Auftrag;
        /// <summary>
        /// In-memory copy of the sections backing the Abschnitte property. It is replaced whole on
        /// delete and patched by index after an edit, so it can differ from the database until the
        /// view reloads.
        /// </summary>
        private TeilnahmeverlaufsStufen[] abschnitte;

        #endregion
        #region ViewModel-Eigenschaften

        public ObservableCollection<AufträgeDebitorenViewModel> Debitoren { get; set; } = new ObservableCollection<AufträgeDebitorenViewModel>();

		/// <summary>
		/// Remembers which debitor and contact-person ids have already been loaded. Setting the
		/// same id again then does not query the database again.
		/// </summary>
		private int? loadedDebitorId = null;
		private int? loadedDebitorApId = null;
		/// <summary>
		/// Serialises DebitorIdChanged and DebitorApIdChanged so their load-and-assign steps do not
		/// interleave.
		/// </summary>
		private readonly Lock locker = new Lock();
		
		public ObservableCollection<FirmenAdressen> Standorte { get; set; } = new ObservableCollection<FirmenAdressen>();
        private bool _IstTeilnehmer = true;
        #endregion
        public ObservableCollection<ZuständigkeitenViewModel> Zuständigkeiten { get; set; } = new ObservableCollection<ZuständigkeitenViewModel>();

        /// <summary>
        /// Convenience overload: takes the sections and the programme straight from the entity's
        /// navigation properties, so both must be loaded on DbEntry.
        /// </summary>
        public TeilnahmeViewModel(Teilnahmeverlauf DbEntry)
            : this(DbEntry, DbEntry.Qualifizierungsstufen.ToArray(), DbEntry.Auftrag)
        {
        }
		private bool _ShowDeleted = false;
		private bool _ZuständigkeitenIsReadOnly;
		private List<Zustaendigkeiten> _Zuständigkeitsarten;
		private List<Zustaendigkeiten> _SelectableZuständigkeitsarten;

		/// <summary>
		/// Commands are created before ResetChangeTracker, so the state at the end of construction
		/// counts as unchanged.
		/// </summary>
		public TeilnahmeViewModel(Teilnahmeverlauf DbEntry, TeilnahmeverlaufsStufen[] tnA, Auftraege auftrag) : base(DbEntry)
        {
            StartMnWizardCommand = new RelayCommand<String>(StartMnWizardCommandExecuted, StartMnWizardCommandCanExecute);

            StartMaWizardCommand = new RelayCommand<String>(StartMaWizardCommandExecuted, StartMaWizardCommandCanExecute); 
            abschnitte = tnA;
            Auftrag = auftrag;

            AbschnittEditCommand = new RelayCommand<TeilnahmeAbschnittModel>(AbschnittEditCommandExecuted, AbschnittEditCommandCanExecute); 

            AbschnittwechselCommand = new RelayCommand<TeilnahmeAbschnittModel>(AbschnittwechselCommandExecuted, AbschnittwechselCommandCanExecute);   

            AbschnittLöschenCommand = new RelayCommand<TeilnahmeAbschnittModel>(AbschnittLöschenCommandExecuted, AbschnittLöschenCommandCanExecute);

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            ResetChangeTracker();
        }

		#region ActionCommand

		/// <summary>
		/// Only the "ChangeEsAddress" argument enables the command. Any other string disables it,
		/// and Executed then ignores it.
		/// </summary>
		private bool ActionCommandCanExecute(string arg)
		{
			return arg == "ChangeEsAddress";
		}

		private void ActionCommandExecuted(string obj)
		{
			if (obj == "ChangeEsAddress")
			{
				StartChangeEsAddress();
				return;
			}
		}

		/// <summary>
		/// The user picks an address book entry as the placement site, and its name and address
		/// parts are copied into the measure data as a new AdressenType value. Cancelling the
		/// selection (null) leaves the data untouched. The notice reminds the user that the copy
		/// does not follow later edits in the address book.
		/// </summary>
		private void StartChangeEsAddress()
		{
			var adresse = Dialog.ShowSelectDialog<AdresseDataModel>(typeof(KontaktePage), "Einsatzort auswählen", KontaktePage.ModalModus.Adresse, false);

			if (adresse == null) return;

			MnDaten.AghEsBezeichnung = adresse.Anzeigename;
			MnDaten.AghEsAdresse = new data.ValueTypeClasses.AdressenType
			{
				Strasse = adresse.Strasse_HausNr,
				Zustellzusatz = adresse.AnschriftZustellzusatz,
				Postfach = adresse.AnschriftPostfach,
				Plz = adresse.AnschriftPlz,
				Ort = adresse.AnschriftOrt
			};
			Msg.Show("AGH-Daten", "Hinweis zur Einsatzstelle", "Beachten Sie, dass die Adressdaten aus dem Adressbuch kopiert wurden.<br/>Wenn sich die Adresse ändert, reicht es nicht aus, diese im Adressbuch zu ändern. Es müssen in einem solchen Fall die Einsatzorte in den Teilnahmedaten geändert werden.<br/>Für die Verwaltung der Einsatzstellen wird der Einsatz der Ressourcenverwaltung empfohlen.<br/><br/>Weitere Hinweise zu dem Thema finden Sie in der Hilfe unter dem Stichwort \"Ressourcen\".", MsgButtons.OK);

		}

		public RelayCommand<string> ActionCommand { get; private set; }

		#endregion
		#region StartMnWizardCommand

		private bool StartMnWizardCommandCanExecute(String arg)
		{
			return true;
		}

		/// <summary>
		/// Starts the participation wizard for the loaded entity. The left Ctrl key's state at
		/// execution time is passed along, with false as the third argument; the section-change
		/// command passes true instead.
		/// </summary>
		private void StartMnWizardCommandExecuted(String item)
		{
			Managers.TeilnahmeManager.TeilnahmeWizard(OriginalItem, Keyboard.IsKeyDown(Key.LeftCtrl), false);
		}

		public RelayCommand<String> StartMnWizardCommand
		{
			get { return GetValue<RelayCommand<String>>(); }
			private set { SetValue(value); }
		}

		#endregion

		#region StartMaWizardCommand

		private bool StartMaWizardCommandCanExecute(String arg)
		{
			return true;
		}

		/// <summary>
		/// async void: the awaited wizard runs after the command returns, and exceptions from it
		/// are not seen by the command infrastructure.
		/// </summary>
		private async void StartMaWizardCommandExecuted(String item)
		{
			await Managers.TeilnahmeManager.MitarbeiterWizard(OriginalItem, Keyboard.IsKeyDown(Key.LeftCtrl));
		}

		public RelayCommand<String> StartMaWizardCommand
		{
			get { return GetValue<RelayCommand<String>>(); }
			private set { SetValue(value); }
		}

		#endregion
		#region AbschnittEditCommand

		private bool AbschnittEditCommandCanExecute(TeilnahmeAbschnittModel item)
		{
			return true;
		}

		/// <summary>
		/// First the general write check, then a command-level check with two fixed identifiers;
		/// either one failing stops the edit silently.
		/// </summary>
		private void AbschnittEditCommandExecuted(TeilnahmeAbschnittModel item)
		{
			if (!HasWritePermission()) return;

			if (!Managers.Permissions.PermissionManager.ProtectCommand("600C8679-7CB1-4784-926D-1489D15C0E74", "96214636-9D86-4BC5-AED4-148A4FDBA6F6")) return;
			EditAbschnitt(item);
        }

		public RelayCommand<TeilnahmeAbschnittModel> AbschnittEditCommand
		{
			get { return GetValue<RelayCommand<TeilnahmeAbschnittModel>>(); }
			private set { SetValue(value); }
		}

        /// <summary>
        /// Runs only when the section belongs to the active registration; otherwise nothing
        /// happens. It loads the section list, the programme stages and the EMAW state into one
        /// data context. From these it builds a TnEditModel and shows the edit dialog. On OK it
        /// saves through that same context, refreshes the local section and recomputes the periods.
        /// </summary>
        private async void EditAbschnitt(TeilnahmeAbschnittModel tnA)
        {
			// Stays DateTime.MinValue if the guard below fails. Inside the guard it is replaced by
			// the database server's date at midnight, not the local clock.
			DateTime Time = DateTime.MinValue;
			var aktiveRegistrierung = MainModule.TeilnehmerOperations.GetActiveRegistration();
			var teilnahmeverlaufId = tnA?.TeilnahmeverlaufId;
			if (teilnahmeverlaufId == aktiveRegistrierung?.ID)
			{
				await using var db = ConnectionManager.NewDataContext(nameof(EditAbschnitt));

				// Picks the newest EMAW record of this registration (highest ID); emaw is null
				// when none exists.
				var emaw = await db.TeilnehmerEmawDaten.Where(ed => ed.RegistrierungID == Id).OrderByDescending(ed => ed.ID).FirstOrDefaultAsync();

				Time = db.ServerTime.Date;

				// Non-deleted sections ordered by real start, falling back to planned start. Only
				// the columns needed for the selection list are projected.
				var stufenDaten = await db.TeilnahmeverlaufsStufen.AsNoTracking().Where(x => x.TeilnahmeverlaufID == Id && x.TechDaten.Geloescht == false).OrderBy(x => x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von).Select(x => new
				{
					x.ID,
					x.AuftraegeStufenID,
					x.GeplanterZeitraum,
					x.RealerZeitraum,
					aZeitraum = x.Auftragsstufe.Zeitraum,
					x.Auftragsstufe.Bezeichnung,
					x.Auftragsstufe.Kuerzel,
					x.GrundKeineStufe,
				}).ToArrayAsync();

				// Label format: stage name, or the no-stage reason when there is no stage id,
				// followed by "(from-to)". Each date is real, else planned, else "keine Angabe".
				// The period falls back real → planned → the programme stage's own period; e.g.
				// only a planned start of 01.02 and a stage end of 30.06 gives 01.02–30.06.
				var stufenwechselStufen = stufenDaten.Select(x => new TnEditModel.StufenwechselStufe
				{
					ID = x.ID,
					AuftragsStufeID = x.AuftraegeStufenID,
					Bezeichnung = $"{(x.AuftraegeStufenID.HasValue ? x.Bezeichnung : x.GrundKeineStufe)} ({((x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von) is DateTime von ? von.ToShortDateString() : "keine Angabe")}-{((x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis) is DateTime bis ? bis.ToShortDateString() : "keine Angabe")})",
					Kürzel = x.Kuerzel,
					Zeitraum = new ZeitraumType{Von = x.RealerZeitraum.Von ?? x.GeplanterZeitraum.Von ?? x.aZeitraum?.Von, Bis = x.RealerZeitraum.Bis ?? x.GeplanterZeitraum.Bis ?? x.aZeitraum?.Bis}
				});

				// All non-deleted stages of the programme this participation belongs to, by start
				// date and then name.
				var stufenwechselStufenToAdd = await db.AuftraegeStufen.AsNoTracking().Where(x => x.Auftrag.Teilnahmeverlauf.Any(y => y.ID == Id) && x.TechDaten.Geloescht == false).OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Bezeichnung).Select(x => new
				{
					x.ID,
					x.Bezeichnung,
					x.Zeitraum,
					x.Kuerzel
				}).ToArrayAsync();

				// Existing sections (with ID) first, then programme stages (ID null, only
				// AuftragsStufeID). Later steps tell the two kinds apart by ID.HasValue.
				var stufenwechselStufen2 = stufenwechselStufen.Concat(stufenwechselStufenToAdd.Select(x => new TnEditModel.StufenwechselStufe
				{
					AuftragsStufeID = x.ID,
					Bezeichnung = $"{x.Bezeichnung} ({x.Zeitraum})",
					Kürzel = x.Kuerzel,
					Zeitraum = x.Zeitraum
				})).ToArray();

				// SingleOrDefault: more than one EMAW row for the programme throws; none gives
				// null, and the flags derived from it then become false.
				var auftragEmawDaten = await db.AuftraegeEmawDaten.SingleOrDefaultAsync(ed => ed.AuftragID == AuftragId);

				// Single throws if the programme's type id is not in Auftragstypen; with no
				// programme or no type id the type is Unbekannt.
				Raldero.Types.Enums.Auftragstyp Auftragstyp = Auftrag != null && Auftrag.TypID != null ? Managers.AufträgeManager.GetAuftragstyp(Auftragstypen.Single(x => x.ID == Auftrag.TypID)) : Raldero.Types.Enums.Auftragstyp.Unbekannt;
				// Without a programme the client id comes from the person, which is then cast to
				// Mitarbeiter.
				int mandantenId = Auftrag != null ? Auftrag.MandantenID : Person<Mitarbeiter>().MandantID;
				// The section that counts is chosen from the in-memory sections, not from
				// stufenDaten. The first query keeps non-deleted sections already started by Time
				// (or without a real start). It ranks those still running first, then by latest
				// real start, shortest real end, latest planned start and shortest planned end,
				// and takes one. The concatenated earliest-starting section is used only when that
				// yields nothing, since the outer Take(1) keeps the first candidate. Asa is true
				// if that section has a stage with Kuerzel "VP" and the other EMAW conditions
				// hold.
				bool Asa = IstEmaw && emaw != null && emaw.VerfahrenszweigNummer == "10" && emaw.Eintritt.Erledigt
					&& abschnitte.Where(x => !x.TechDaten.Geloescht && (!x.RealerZeitraum.Von.HasValue || x.RealerZeitraum.Von.Value <= Time))
						.OrderByDescending(x => !x.RealerZeitraum.Bis.HasValue || x.RealerZeitraum.Bis.Value >= Time)
						.ThenByDescending(x => x.RealerZeitraum.Von)
						.ThenBy(x => x.RealerZeitraum.Bis)
						.ThenByDescending(x => x.GeplanterZeitraum.Von)
						.ThenBy(x => x.GeplanterZeitraum.Bis)
						.Take(1)
						.Concat(abschnitte.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.RealerZeitraum.Von).Take(1))
						.Take(1)
						.Any(x => x.AuftraegeStufenID.HasValue && x.Auftragsstufe.Kuerzel == "VP");
				bool AsaPhaseI = Asa && !emaw.AsaPhase1Ende.Erledigt && emaw.AsaPhase1Ende.ID == null;
				// Loaded with tracking from db, as is EditTNVStufe, so changes made to these
				// entities before SaveContextData are written by its SaveChanges.
				var currentTn = await db.Teilnahmeverlauf.SingleAsync(s => s.ID == Id);

				// IsWaiting is true exactly when the stored status value is 4. Standorte lists the
				// non-deleted sites of the resolved client, by display name.
				TnEditModel tneditModel = new TnEditModel
				{
					AlteTNVStufe = null,
					EditTNVStufe = await db.TeilnahmeverlaufsStufen.SingleAsync(s => s.ID == tnA.Id),
					AlteTNV = currentTn,
					Geschlecht = ((Raldero.Types.Enums.Geschlecht?)Person<PersonenBase>().Geschlecht).GetValueOrDefault(Raldero.Types.Enums.Geschlecht.Unbekannt),
					IsWaiting = currentTn.Status == 4,
					IsAgh = currentTn.EmawAktiv && Auftragstyp == Raldero.Types.Enums.Auftragstyp.AGH_Arbeitsgelegenheit,
					IsAsa = Asa,
					IsAsaPhaseI = AsaPhaseI,
					HasAghAbrechnung = await db.AghAbrechnungenTn.AnyAsync(x => x.TeilnahmeverlaufID == currentTn.ID && x.TechDaten.Geloescht == false && x.Abrechnung.TechDaten.Geloescht == false),
					VerwendetStufen = Auftrag?.VerwendetStufen ?? false,
					Standorte = await db.FirmenAdressen.AsNoTracking()
                        .Where(standort => standort.FirmaId == mandantenId && standort.TechDaten.Geloescht == false).OrderBy(standort => standort.Anzeigename).Select(standort => new StandortModel { ID = standort.ID, Anzeigename = standort.Anzeigename, Anschrift = standort.Anschrift }).ToArrayAsync(),
					IsAdd = false,
					IsEdit = true,
					MitarbeiterVisibility = isMa.ToVisibility(),
				};

				// EMAW handling applies only when the participation has EMAW on and is not AGH.
				// Its value then comes from the programme's EMAW row, defaulting to false;
				// IsAutoAw is gated on IsEmaw in the same way.
				tneditModel.IsEmaw = currentTn.EmawAktiv && !tneditModel.IsAgh ? auftragEmawDaten?.EmawAktiv ?? false : false;
				tneditModel.IsAutoAw = tneditModel.IsEmaw ? auftragEmawDaten?.AutoSendAW ?? false : false;
				// An AGH exit is needed when the funding period is open or ends after the local
				// current time. The agency's acceptance must be done, and no exit confirmation,
				// early exit or non-start record may exist yet.
				tneditModel.NeedsAGHAustritt = tneditModel.IsAgh && (currentTn.FoerderZeitraum.Bis == null || DateTime.Now < currentTn.FoerderZeitraum.Bis.Value) && currentTn.Auftrag != null && emaw != null && emaw.ZusageAA.Erledigt && !emaw.AustrittBestätigung.Erledigt && emaw.AustrittVorzeitigTräger.ID == null && emaw.NichtantrittBestätigung.Erledigt == false && emaw.NichtantrittTräger.ID == null;
				// Contact feedback is needed in two cases. In the first, the contact registration
				// is done with no feedback and no registration id. In the second, for AGH only,
				// registration is done with neither acceptance nor rejection by the provider.
				tneditModel.NeedsRueckmeldungKontakt = currentTn != null && currentTn.EmawAktiv && currentTn.Auftrag != null && emaw != null && ((emaw.AnmeldungKontakt.Erledigt && emaw.RueckmeldungKontakt.ID == null && emaw.Anmeldung.ID == null) || (emaw.Anmeldung.Erledigt && emaw.ZusageTräger.ID == null && emaw.AbsageTräger.ID == null && tneditModel.IsAgh));
				tneditModel.CanSendRueckmeldungKontakt = currentTn != null && currentTn.EmawAktiv && currentTn.Auftrag != null && emaw != null && emaw.AnmeldungKontakt.Erledigt && emaw.RueckmeldungKontakt.ID == null && !tneditModel.IsAgh;
				tneditModel.NeedsEintrittNichtAntritt = currentTn != null && currentTn.EmawAktiv && currentTn.Auftrag != null && emaw != null && emaw.Anmeldung.Erledigt && emaw.Eintritt.ID == null && !tneditModel.IsAgh;
				// Label texts switch wording depending on whether the programme uses stages.
				tneditModel.TextBeginnNeueStufe = tneditModel.VerwendetStufen ? "Einstieg neuer Abschnitt:" : "Beginn des Abschnitts:";
				tneditModel.TextBezeichnung = tneditModel.VerwendetStufen ? "Abschnittsname (keine Vorgabe):" : "Abschnittsname:";
				tneditModel.TextEndeVorherigeStufe = tneditModel.VerwendetStufen ? "Ausstieg aus vorherigem Abschnitt:" : "Ende des vorherigen Abschnitts:";
				tneditModel.TextPlanEndeNeueStufe = tneditModel.VerwendetStufen ? "Geplanter Ausstieg aus dem Abschnitt:" : "Geplantes Ende des Abschnitts:";
				// Only programme stages (entries without a section ID) are offered as choices. The
				// list is null when the programme does not use stages.
				tneditModel.Stufen = tneditModel.VerwendetStufen ? stufenwechselStufen2.Where(x => !x.ID.HasValue).Select(x => new AuftragAbschnittModel { ID = x.AuftragsStufeID, Bezeichnung = x.Bezeichnung }).ToArray() : null;
				// For ASA, entries with Kürzel "AP" come first, then existing sections before
				// programme stages; otherwise the concatenated order is kept.
				tneditModel.StufenwechselStufen = tneditModel.IsAsa ? stufenwechselStufen2.OrderByDescending(x => x.Kürzel == "AP").ThenBy(x => !x.ID.HasValue).ToArray() : stufenwechselStufen2;
				// Pre-selects the earliest entry starting after the edited section ends (real end,
				// else planned). E.g. end 31.03 with starts 01.01, 01.04 and 01.07 gives 01.04.
				// With no end the comparison is false for all, so the earliest start wins.
				tneditModel.NeueStufe = (from x in tneditModel.StufenwechselStufen orderby x.Zeitraum.Von > (tnA?.RealerZeitraum?.Bis ?? tnA?.GeplanterZeitraum?.Bis) descending, x.Zeitraum.Von select x).FirstOrDefault();

				if (StartAbschnittEditDialog(tneditModel))
				{
					// Must run before UpdateAbschnitt, which rereads the section from the database
					// and would otherwise get the unsaved state.
					SaveContextData(db, this);

					UpdateAbschnitt(db, tnA);

					GenerateTnZeitraum();

					RaisePropertiesChanged("Abschnitte", "Förderzeitraum", "Teilnahmezeitraum");
				}
			}
        }

		/// <summary>
		/// Re-reads the edited section without tracking and swaps it into abschnitte at the same
		/// index. Single throws if the id is missing in either place.
		/// </summary>
		private void UpdateAbschnitt(QlDataContext db, TeilnahmeAbschnittModel tnA)
		{
            var x = db.TeilnahmeverlaufsStufen.AsNoTracking().Single(x => x.ID == tnA.Id);
			var y = abschnitte.Single(x => x.ID == tnA.Id);

			abschnitte[Array.IndexOf(abschnitte, y)] = x;
		}

		/// <summary>
		/// Recomputes the participation period on the loaded entity, then calls DetectChanges.
		/// Every added, modified or deleted entry is then visible to the state scan below.
		/// </summary>
		public static  void SaveContextData(QlDataContext db, TeilnahmeViewModel tn)
		{
			Managers.TeilnahmeManager.GenerateTnZeitraum(tn.OriginalItem, db, tn.isMa);

			var mustReloadZuständigkeiten = false;
			var mustBeLoadStruktur = false;
			var mustReloadTn = false;
            var mustUpdateDynGruppen = false;

			db.DetectChanges();

			// Per entity type: stamps the change time and sets reload flags. Urlaub rows with
			// Richtung -1 are removed instead of stamped. Filter field rows with a blank entry are
			// dropped: newly added ones are detached so they are never inserted, and existing ones
			// are deleted.
			foreach (var entry in db.GetObjectStateEntries(EntityState.Deleted, EntityState.Modified, EntityState.Added))
			{
				switch (entry.Entity)
				{
					case ZustaendigkeitenBase zuständigkeitBase:
						zuständigkeitBase.TechDaten.ChangedNow();
						// continue here moves to the next entry. Responsibility reloads are only
						// flagged for rows of the current user, and only when a rights manager
						// exists.
						if (zuständigkeitBase.MitarbeiterID == null) continue;
						if (zuständigkeitBase.MitarbeiterID != MainModule.ActUser.UserId) continue;
						if (MainWindow.PageManager.RightManager == null) continue;
						mustReloadZuständigkeiten = true;
						break;
					case Urlaub urlaub:
						if (urlaub.Richtung == -1)
							db.Urlaub.Remove(urlaub);
						else
							urlaub.TechDaten.ChangedNow();
						break;
					case Teilnahmeverlauf teilnahmeverlauf:
						teilnahmeverlauf.TechDaten.ChangedNow();
						mustReloadTn = true;
                        mustBeLoadStruktur = true;
						break;
					case TeilnehmerMaßnahmedaten maßnahmedaten:
						maßnahmedaten.Teilnahmeverlauf?.TechDaten.ChangedNow();
						mustBeLoadStruktur = true;
						BasePage.MustReload(typeof(BamfSprachtestMeldenPage));
						BasePage.MustReload(typeof(AGHMonatsabrechnungsPage));
                        BasePage.MustReload(typeof(TeilnehmerListen));
						break;
					case FilterfelderTn teilnehmerFilterfelder:
						teilnehmerFilterfelder.Teilnahmeverlauf?.TechDaten.ChangedNow();
                        teilnehmerFilterfelder.Person?.TechDaten.ChangedNow();

                        if (string.IsNullOrWhiteSpace(teilnehmerFilterfelder.Eintrag))
                        {
                            if (entry.State == EntityState.Added)
                                db.Detach(teilnehmerFilterfelder);
                            else
                            {
                                db.FilterfelderTn.Remove(teilnehmerFilterfelder);
                                mustUpdateDynGruppen = true;
                            }
                        }
                        else
                        {
							mustBeLoadStruktur = true;
							mustUpdateDynGruppen = true;
							mustReloadTn = true;
						}
							
						break;
				}
			}

			// One SaveChanges for everything; the reload and refresh steps below run only after it
			// succeeds.
			db.SaveChanges();

			if (mustReloadZuständigkeiten)
				((RightsGuard)MainWindow.PageManager.RightManager).MustReloadZuständigkeiten();

			// The person-type page is chosen by the first matching check (participant, case,
			// employee, member). The shared pages are flagged in every case.
			if (mustReloadTn)
			{
				if (tn.isTn)
					BasePage.MustReload(typeof(TeilnehmerPage));
				else if (tn.isFall)
					BasePage.MustReload(typeof(FällePage));
				else if (tn.isMa)
					BasePage.MustReload(typeof(MitarbeiterPage));
				else if (tn.IsMgl)
				{
					BasePage.MustReload(typeof(MitgliederPage));
					BasePage.MustReload(typeof(MitgliedschaftenPage));
				}

				BasePage.MustReload(typeof(TnPage));
				BasePage.MustReload(typeof(GruppenzuordnungPage));
				BasePage.MustReload(typeof(SdPersonPage));
				BasePage.MustReload(typeof(TeilnehmerListen));

			}
			if (mustBeLoadStruktur)
			{
				MainModule.TeilnehmerOperations.RefreshReg(tn.Id);
				MainModule.TeilnehmerOperations.RefreshTn(tn.Person<PersonenBase>().ID);
			}

            if (mustUpdateDynGruppen)
                DynGruppenSource.Singelton.UpdateDynamicGroups();
		}

		#region AbschnittwechselCommand

		private bool AbschnittwechselCommandCanExecute(TeilnahmeAbschnittModel item)
		{
			return true;
		}

		private void AbschnittwechselCommandExecuted(TeilnahmeAbschnittModel item)
		{
			if (!HasWritePermission()) return;

			if (!Managers.Permissions.PermissionManager.ProtectCommand("600C8679-7CB1-4784-926D-1489D15C0E74", "69064429-D19B-4A60-B0C5-76A9FA9860B2")) return;
			TeilnahmeManager.TeilnahmeWizard(OriginalItem, Keyboard.IsKeyDown(Key.LeftCtrl), true);
		}
		
		public RelayCommand<TeilnahmeAbschnittModel> AbschnittwechselCommand
		{
			get { return GetValue<RelayCommand<TeilnahmeAbschnittModel>>(); }
			private set { SetValue(value); }
		}

		#endregion

		#region AbschnittLöschenCommand

		private bool AbschnittLöschenCommandCanExecute(TeilnahmeAbschnittModel item)
		{
			return true;
		}

		private void AbschnittLöschenCommandExecuted(TeilnahmeAbschnittModel item)
		{
			if (!HasWritePermission()) return;

			if (!Managers.Permissions.PermissionManager.ProtectCommand("600C8679-7CB1-4784-926D-1489D15C0E74", "920F07E9-2AE3-4165-9294-8384BF723B80")) return;
			
            // Refuses when exactly one non-deleted section remains, so a participation keeps at
            // least one section.
            if (abschnitte.Count(x => !x.TechDaten.Geloescht) == 1)
			{
				Msg.Show("Teilnahme", "Vorgehensweise nicht möglich", "Der letzte Abschnitt darf nicht gelöscht werden.<br/><br/>Korrigieren Sie ggf. die Daten des Abschnitts.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK);
				return;
			}

			DeleteAbschnittByDialog(item);
		}

		/// <summary>
		/// Throws PermissionException when saving the participation page is not allowed. Otherwise
		/// the result is the write-access view check, and callers just return on false.
		/// </summary>
		private static bool HasWritePermission()
		{
			if (!Managers.Permissions.PermissionManager.AllowSavePage<TnPage>())
				throw new Managers.Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung um diese Aktion auszuführen.");
			return Managers.Permissions.PermissionManager.ProtectView(Managers.Permissions.AccessLevelPage.L02_WriteAccess, "600C8679-7CB1-4784-926D-1489D15C0E74");
		}

		/// <summary>
		/// On Yes the section is soft-deleted in the database and then removed entirely from the
		/// local array, so it disappears from Abschnitte even with ShowDeleted set.
		/// </summary>
		private async void DeleteAbschnittByDialog(TeilnahmeAbschnittModel item)
		{
			if (Msg.Show("Teilnahme", "Vorgehensweise bestätigen", "Möchten Sie den gewählten Abschnitt wirklich <u>löschen</u>?", MsgButtons.YesNo, MsgIcons.Question) ==
				MsgResult.Yes)
			{
				await DeleteAbschnittAsync(item);

				abschnitte = abschnitte.Where((x) => x.ID != item.Id).ToArray();
				RaisePropertyChanged("Abschnitte");

				GenerateTnZeitraum();
			}
		}

		private void GenerateTnZeitraum()
		{
			// Recomputed by the manager from the stored id, which reflects the already saved
			// deletion or edit.
			Teilnahmezeitraum = Managers.TeilnahmeManager.GenerateTnZeitraum(Id, isMa);
		}

		private async Task DeleteAbschnittAsync(TeilnahmeAbschnittModel item)
		{
			await using var db = ConnectionManager.NewDataContext(nameof(DeleteAbschnittAsync));

			(await db.TeilnahmeverlaufsStufen.SingleAsync(x => x.ID == item.Id)).TechDaten.DeletedNow();
			await db.SaveChangesAsync();
		}

		public RelayCommand<TeilnahmeAbschnittModel> AbschnittLöschenCommand
		{
			get { return GetValue<RelayCommand<TeilnahmeAbschnittModel>>(); }
			private set { SetValue(value); }
		}

		#endregion
		#endregion
		/// <summary>
		/// A null entry only clears HasTn and leaves all other properties as they were.
		/// </summary>
		public override void ReadValues(Teilnahmeverlauf DbEntry)
		{
			HasTn = DbEntry != null;

			if (DbEntry == null)
				return;

			Id = DbEntry.ID;
			AuftragId = DbEntry.AuftragID;
			MaßnahmeAnzeigeName = DbEntry.Auftrag?.Anzeigename;
			IstEmaw = DbEntry.EmawAktiv;
			TnStatus = (Teilnahmestatus)DbEntry.Status;
			Bemerkungen = DbEntry.Bemerkungen;
			TechDaten = DbEntry.TechDaten;
			Ausstiegsgrund = isMa ? Person<Mitarbeiter>().Ausstiegsgrund : null;
			IstLehrkraft = isMa && Person<Mitarbeiter>().IstLehrkraft;
            IstTeilnehmer = isTn;
			DebitorId = DbEntry.DebitorID;
			DebitorApId = DbEntry.DebitorAnsprechpartnerID;
			// A negative contact-person id is treated as no contact person.
			if (DebitorApId is < 0)
				DebitorApId = null;

			Förderzeitraum = new ZeitraumType(DbEntry.FoerderZeitraum);

			Teilnahmezeitraum = new ZeitraumType(DbEntry.Zeitraum);
			// Single throws if the programme's type id is not among the known Auftragstypen.
			if (DbEntry.Auftrag != null)
				AuftragTyp = DbEntry.Auftrag.TypID != null ? Auftragstypen.Single(x => x.ID == DbEntry.Auftrag.TypID) : null;
            
			Eigenschaften = Managers.TeilnahmeManager.GetEnhancedProperties(DbEntry);
			AuftraegeEnhancedProperties auftragEigenschaften = null;
			if (AuftragTyp != null)
			{
				auftragEigenschaften = Managers.AufträgeManager.GetEnhancedProperties(DbEntry.Auftrag);
				// An explicit flag in the programme's enhanced properties wins over the value
				// derived from the programme type; e.g. ZusatzAngabeAgh = false turns AGH off even
				// for an AGH type. IsBvb and IsIntk have no override and always follow the type.
				IsAgh = auftragEigenschaften.ZusatzAngabeAgh ?? Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.AGH_Arbeitsgelegenheit;
				IsAbh = auftragEigenschaften.ZusatzAngabeAbh ?? Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.Abholer;
				IsBvb = Managers.AufträgeManager.IsBvb(Managers.AufträgeManager.GetAuftragstyp(AuftragTyp));
				IsBaeReha = auftragEigenschaften.ZusatzAngabeBaeReha ?? (Managers.AufträgeManager.IsBae(Managers.AufträgeManager.GetAuftragstyp(AuftragTyp)) || Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.Bae_Reha);
                IsIntkDtz = auftragEigenschaften.ZusatzAngabeDtz ?? (Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.INtK_Tn || Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.Intk_Dtz);
                IsIntk = Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.INtK_Tn || Managers.AufträgeManager.GetAuftragstyp(AuftragTyp) == Raldero.Types.Enums.Auftragstyp.Intk_Dtz;
			}

			if (DbEntry.Maßnahmedaten != null)
				MnDaten = new TeilnahmeMnDatenViewModel(DbEntry.Maßnahmedaten);

			// Replaces the instance assigned earlier with a new TechDatenType built from the
			// entity's data, before the change tracker is reset.
			TechDaten = new TechDatenType(DbEntry.TechDaten);
			ResetChangeTracker();
			// Runs after ResetChangeTracker: a participation without a billing mode takes the
			// programme's default, unless that default is also Unbekannt.
			if (auftragEigenschaften != null && Eigenschaften.Abrechnungsmodus == TnAbrechnungModus.Unbekannt && auftragEigenschaften.StandardAbrechnungsmodus != TnAbrechnungModus.Unbekannt)
			{
				Eigenschaften.Abrechnungsmodus = auftragEigenschaften.StandardAbrechnungsmodus;
			}
		}

		/// <summary>
		/// Each field goes through WriteValue with the view value, the stored value and a setter.
		/// The periods are assigned as new ZeitraumType objects built from the view values, not as
		/// the view's own instances.
		/// </summary>
		public override void WriteValues(Teilnahmeverlauf Item)
		{
			WriteValue(
				(int)TnStatus,
				Item.Status,
				(v) => Item.Status = v);
			WriteValue(
				Bemerkungen,
				Item.Bemerkungen,
				(v) => Item.Bemerkungen = v);
			WriteValue(
				DebitorId,
				Item.DebitorID,
				(v) => Item.DebitorID = v);
			WriteValue(
				DebitorApId,
				Item.DebitorAnsprechpartnerID,
				(v) => Item.DebitorAnsprechpartnerID = v);
			WriteValue(
				Förderzeitraum,
				Item.FoerderZeitraum,
				(v) => Item.FoerderZeitraum = new ZeitraumType(v));
			WriteValue(
				Teilnahmezeitraum,
				Item.Zeitraum,
				(v) => Item.Zeitraum = new ZeitraumType(v));
			WriteValue(
				AuftragId,
				Item.AuftragID,
				(v) => Item.AuftragID = v);
			WriteValue(
				IstEmaw,
				Item.EmawAktiv,
				(v) => Item.EmawAktiv = v);
			// Teaching-staff flag and exit reason exist only on Mitarbeiter, so they are written
			// only for employee participations.
			if (isMa)
			{
				var ma = (Mitarbeiter)Item.Teilnehmer;

				WriteValue(
					IstLehrkraft,
					ma.IstLehrkraft,
					(v) => ma.IstLehrkraft = v);

				WriteValue(
					Ausstiegsgrund,
					ma.Ausstiegsgrund,
					(v) => ma.Ausstiegsgrund = v);
			}

			// The enhanced properties are stored as a serialised string on the entity.
			PropertyManager.SetPropertyString(Item, Eigenschaften);

			WriteTechDaten(Item.TechDaten, TechDaten);
		}

		#region PROPERTIES
		public TnEnhancedProperties Eigenschaften
		{
			get { return GetValue<TnEnhancedProperties>(); }
			set { SetValue(value); }
		}
		public bool IsIntkDtz
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
        public bool IsIntk
        {
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IsBaeReha
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IsBvb
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IsAbh
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IsAgh
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// These four flags come from the runtime type of the attached person. SaveContextData
		/// checks them in the order participant, case, employee, member.
		/// </summary>
		private bool isMa
		{
			get { return OriginalItem.Teilnehmer is Mitarbeiter; }
		}
		private bool isTn
		{
			get { return OriginalItem.Teilnehmer is data.EntityClasses.Teilnehmer; }
		}
		private bool isFall
		{
			get { return OriginalItem.Teilnehmer is Fälle; }
		}
		private bool IsMgl
		{
			get { return OriginalItem.Teilnehmer is Mitglieder; }
		}

		/// <summary>
		/// Direct cast: asking for a type the person is not throws InvalidCastException.
		/// </summary>
		private T Person<T>() where T : PersonenBase
		{
			return (T)OriginalItem.Teilnehmer;
		}

		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(); }
			set { SetValue(value); }
		}
		public TeilnahmeMnDatenViewModel MnDaten
		{
			get { return GetValue<TeilnahmeMnDatenViewModel>(); }
			set { SetValue(value); }
		}
		public SchuldatenViewModel Schulisch
		{
			get { return GetValue<SchuldatenViewModel>(); }
			set { SetValue(value); }
		}
		/// <summary>
		/// Setting it raises both visibility properties, which are derived from it, so the view
		/// updates the matching panels.
		/// </summary>
		public bool HasTn
		{
			get { return GetValue<bool>(); }
			set { SetValue(value, HasTnChanged); }
		}

		private void HasTnChanged()
		{
			RaisePropertiesChanged("HasNoTeilnahmeverlaufVisibility", "HasTeilnahmeverlaufVisibility");
		}

		public Visibility HasNoTeilnahmeverlaufVisibility
		{
			get { return HasTn.ToVisibilityReverse(); }
		}
		public Visibility HasTeilnahmeverlaufVisibility
		{
			get { return HasTn.ToVisibility(); }
		}
		public int Id
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}
		public int? AuftragId
		{
			get { return GetValue<int?>(); }
			set { SetValue(value); }
		}
		public string MaßnahmeAnzeigeName
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public bool IstEmaw
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public Teilnahmestatus TnStatus
		{
			get { return GetValue<Teilnahmestatus>(); }
			set { SetValue(value); }
		}
		public string Bemerkungen
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public string Ausstiegsgrund
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public bool IstLehrkraft
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public Visibility MitarbeiterVisibility
		{
			get { return isMa.ToVisibility(); }
		}

		[Raldero.Components.UI.ChangeTrackerExclude]
		public AufträgeDebitorenViewModel Auftraggeber
		{
			get { return GetValue<AufträgeDebitorenViewModel>(); }
			private set { SetValue(value); }
		}
		public int? DebitorId
		{
			get { return GetValue<int?>(); }
			set { SetValue(value, DebitorIdChanged); }
		}
		public int? DebitorApId
		{
			get { return GetValue<int?>(); }
			set { SetValue(value, DebitorApIdChanged); }
		}

		/// <summary>
		/// Runs when DebitorId is set. Null clears Auftraggeber. A different id loads the debitor
		/// (Single throws if it is missing) and clears DebitorApId, so a contact person from the
		/// previous debitor is not kept.
		/// </summary>
		private void DebitorIdChanged()
		{
			lock (locker)
			{
				if (DebitorId == null)
				{
					Auftraggeber = null;
					return;
				}

				if (loadedDebitorId != DebitorId)
				{
					loadedDebitorId = DebitorId;
					using var db = ConnectionManager.NewDataContext(nameof(DebitorIdChanged));
					Auftraggeber = new AufträgeDebitorenViewModel(db.AuftraegeDebitoren.AsNoTracking().Single(x => x.ID == loadedDebitorId));
					DebitorApId = null;
				}
			}
		}

		/// <summary>
		/// Loads the contact person with SingleOrDefault, so an unknown id gives a null
		/// Ansprechpartner. AnsprechpartnerID is set to the requested id either way.
		/// </summary>
		private void DebitorApIdChanged()
		{
			lock (locker)
			{
				if (DebitorApId == null)
				{
					Ansprechpartner = null;
					return;
				}

				if (loadedDebitorApId != DebitorApId)
				{
					loadedDebitorApId = DebitorApId;
					using var db = ConnectionManager.NewDataContext(nameof(DebitorApIdChanged));
					Ansprechpartner = db.KontakteAnsprechpartner.AsNoTracking().SingleOrDefault(x => x.ID == loadedDebitorApId);
					AnsprechpartnerID = loadedDebitorApId;
				}
			}
		}

		/// <summary>
		/// Only raises notifications for the three properties; nothing is reloaded from the
		/// database.
		/// </summary>
		public void RefreshAuftraggeber()
		{
			Changed("Auftraggeber");
			Changed("Ansprechpartner");
			Changed("AnsprechpartnerID");
		}

		public KontakteAnsprechpartner Ansprechpartner
		{
			get { return GetValue<KontakteAnsprechpartner>(); }
			private set { SetValue(value); }
		}
		public int? AnsprechpartnerID
		{
			get { return GetValue<int?>(); }
			set { SetValue(value); }
		}
		public ZeitraumType Förderzeitraum
		{
			get { return GetValue<ZeitraumType>(); }
			set { SetValue(value); }
		}
		public ZeitraumType Teilnahmezeitraum
		{
			get { return GetValue<ZeitraumType>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Built anew on every read from abschnitte in the manager's order; null when the manager
		/// returns null. A section's programme stage is looked up only when it has a stage id, and
		/// a missing match yields null.
		/// </summary>
		public IEnumerable<TeilnahmeAbschnittModel> Abschnitte
		{
			get
			{
				var sortierteAbschnitte = Managers.TeilnahmeManager.OrderAbschnitte(abschnitte);
				if (sortierteAbschnitte == null)
					return null;

				return sortierteAbschnitte.Select(x => new TeilnahmeAbschnittModel(x, Auftrag, x.AuftraegeStufenID.HasValue ? Auftrag.Stufen.SingleOrDefault(a => a.ID == x.AuftraegeStufenID) : null));
			}
		}

		/// <summary>
		/// Forwards to the measure data, which exists only when the entity had Maßnahmedaten in
		/// ReadValues.
		/// </summary>
		public decimal? AghBetragMAE
		{
			get { return MnDaten.AghBetragMAE; }
			set { MnDaten.AghBetragMAE = value; }
		}

		public bool IstTeilnehmer
		{
			get { return _IstTeilnehmer; }
			set
			{
				if (_IstTeilnehmer == value) return;
				_IstTeilnehmer = value;
				Changed("IstTeilnehmer");
			}
		}
		public bool ShowDeleted
		{
			get { return _ShowDeleted; }
			set
			{
				if (_ShowDeleted == value) return;
				_ShowDeleted = value;
				Changed("ShowDeleted");
			}
		}
		/// <summary>
		/// The setter raises notifications even when the value is unchanged, including for the
		/// derived ZuständigkeitenIsEnabled.
		/// </summary>
		public bool ZuständigkeitenIsReadOnly
		{
			get { return _ZuständigkeitenIsReadOnly; }
			set
			{
				_ZuständigkeitenIsReadOnly = value;
				Changed("ZuständigkeitenIsReadOnly");
				Changed("ZuständigkeitenIsEnabled");
			}
		}
		public bool ZuständigkeitenIsEnabled
		{
			get { return !ZuständigkeitenIsReadOnly; }
		}
		public List<Zustaendigkeiten> Zuständigkeitsarten
		{
			get { return _Zuständigkeitsarten; }
			set
			{
				_Zuständigkeitsarten = value;
				Changed("Zuständigkeitsarten");
			}
		}
		public List<Zustaendigkeiten> SelectableZuständigkeitsarten
		{
			get { return _SelectableZuständigkeitsarten; }
			set
			{
				_SelectableZuständigkeitsarten = value;
				Changed("SelectableZuständigkeitsarten");
			}
		}

		public override bool SupportsTechDaten
		{
			get { return true; }
		}
		#endregion

		/// <summary>
		/// Shows the registered "TnAbschnittEditDialog" with Save/Cancel buttons; true only when
		/// the dialog returns the OK command's id.
		/// </summary>
		public bool StartAbschnittEditDialog(TnEditModel tnEditModel)
		{
			var result = (MessageResult)GetDialogService("TnAbschnittEditDialog").ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Abschnitt bearbeiten", tnEditModel).Id;
			return result == MessageResult.OK;
		}

		/// <summary>
		/// Returns true without touching the database when neither the view, its enhanced
		/// properties nor the measure data report changes. MnDaten may be null here, which counts
		/// as no change.
		/// </summary>
		internal bool UpdateItem()
		{
			if (!HasChanges && !IsEigenschaftenChanged() && !(((Raldero.Components.UI.ViewModelBase)MnDaten)?.HasChanges ?? false))
				return true;

			using var db = ConnectionManager.NewDataContext(nameof(UpdateItem));

			var item = db.Teilnahmeverlauf.Include("Qualifizierungsstufen").Include("Maßnahmedaten").Include("Teilnehmer").Include("Auftrag").Single(x => x.ID == Id);

			// If the stored record changed later than the loaded one, nothing is written and the
			// unsaved edits in this view are kept; the user is told and false is returned.
			if (item.TechDaten.GeaendertDatum > TechDaten.GeaendertDatum)
			{
				Msg.Show("Teilnahme", "Speichern nicht möglich", "Die Teilnahme wurde zwischenzeitlich an anderer Stelle geändert.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK);
				return false;
			}

			WriteValues(item);

			if (MnDaten != null && item.Maßnahmedaten != null)
				MnDaten.WriteValues(item.Maßnahmedaten);

			var schulisch = Schulisch;
			if (schulisch != null && schulisch.HasChanges)
			{
				// School data is loaded for the participant id, or 0 when the entity has none, and
				// overwritten only when that view model reports changes.
				var schuldaten = BamfAnmeldedatenPage.LoadSchuldaten(db, item.TeilnehmerID.GetValueOrDefault(0));
				Schulisch.WriteValues(schuldaten);
			}

			// The period is recomputed on the tracked entity before SaveChanges, so the saved row
			// and the view agree.
			Teilnahmezeitraum = Managers.TeilnahmeManager.GenerateTnZeitraum(item, db, isMa);
			db.SaveChanges();
			// Moves the local change stamp forward, so the stored-versus-loaded date check above
			// does not block this view's next save.
			TechDaten.ChangedNow();
			return true;
		}

		/// <summary>
		/// Detects property changes by an ordinal comparison of the serialised text against the
		/// text stored in originalJsonText.
		/// </summary>
		private bool IsEigenschaftenChanged()
		{
			return string.CompareOrdinal(Eigenschaften.originalJsonText, PropertyManager.GetPropertyString(Eigenschaften)) != 0;
		}

		/// <summary>
		/// Shared by all instances; the dialog identifies the pressed button by Id, which
		/// StartAbschnittEditDialog compares with MessageResult.OK.
		/// </summary>
		private static readonly UICommand OkDialogCommand = new UICommand
		{
			Id = MessageResult.OK,
			Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
			IsCancel = false,
			IsDefault = true
		};

		private static readonly UICommand CancelDialogCommand = new UICommand
		{
			Id = MessageResult.Cancel,
			Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
			IsCancel = true,
			IsDefault = false
		};
	}
}
