/*
 * Loads one order's configuration, eM@w data, numbers, debitors and competencies into bindable
 * properties and section view models, and writes them back on save. LoadData takes the page view
 * model from the navigation parameter and starts an asynchronous load that reads the order and its
 * non-deleted child rows. The load hands its results to LoadDataEnded, which fills the properties
 * and builds the four section view models. SaveData reopens a context, copies the properties and
 * sections onto tracked entities and saves them in one call. The isLoading and isSaving flags make
 * the matching Requested methods refuse a new load or save while one is running.
 */
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Managers;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Enums;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using static Priletra.life.Managers.AufträgeManager;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
   public class ConfigurationViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase
   {
      internal AuftraegeBearbeitenPageViewModel PageViewModel = null!;
      /// <summary>
      /// Key of the loaded order, set in LoadDataAsync; SaveData uses it to re-read the same row,
      /// so a load must have run before a save.
      /// </summary>
      internal int AuftragId;
      /// <summary>
      /// Type key of the order, copied at load alongside AuftragId.
      /// </summary>
      internal int? AuftragTypId;
      /// <summary>
      /// A new source is created for each load; LoadDataEnded checks it to drop results of a
      /// cancelled load.
      /// </summary>
      private CancellationTokenSource? LoadCancellationTokenSource;
      private CancellationTokenSource? SaveCancellationTokenSource;
      /// <summary>
      /// True from LoadData until LoadDataEnded runs; LoadDataRequested refuses a new load
      /// meanwhile.
      /// </summary>
      private bool isLoading;
      /// <summary>
      /// Set for the duration of SaveData and reset in its finally block, even when saving throws.
      /// </summary>
      private bool isSaving;

      public AuftragNachbarbeitungsArt Nachbearbeitungsmodus
      {
         get => GetValue<AuftragNachbarbeitungsArt>();
         set => SetValue(value);
      }

      public GründeTypen BeendigungsgründeType
      {
         get => GetValue<GründeTypen>();
         set => SetValue(value);
      }

      public GründeTypen VerbleibsgründeType
      {
         get => GetValue<GründeTypen>();
         set => SetValue(value);
      }

      public bool EmawAktiv
      {
         get => GetValue<bool>();
         // Passing EmawAktivChanged makes each change of the flag also update the eM@w section.
         set => SetValue(value, EmawAktivChanged);
      }

      private void EmawAktivChanged(bool value)
      {
         // EmawConfig is still null during the first load, because LoadDataEnded sets EmawAktiv
         // before it builds the section. So the first assignment is skipped here, and the section
         // takes its value from the loaded eM@w data instead.
         if (EmawConfig != null)
            EmawConfig.EmawAktiv = EmawAktiv;
      }

      public bool LbrAktiv
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public bool IngeAktiv
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public bool KursNetAktiv
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public bool UseOwnDocPath
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public string? DocPathTn
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public string? DocPathTemplates
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public string? DocPathOther
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public bool FreezeAwList
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public bool FreezeLeistungen
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public int FreezeAwListDay
      {
         get => GetValue<int>();
         set => SetValue(value);
      }

      public int FreezeLeistungenDay
      {
         get => GetValue<int>();
         set => SetValue(value);
      }

      public bool UseOwnKompetenzen
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      /// <summary>
      /// The section view models are replaced as a whole on each load; the private setters keep
      /// them owned by this class.
      /// </summary>
      public EmawConfigViewModel EmawConfig
      {
         get => GetValue<EmawConfigViewModel>();
         private set => SetValue(value);
      }

      public KursnetConfigViewModel KursnetConfig
      {
         get => GetValue<KursnetConfigViewModel>();
         private set => SetValue(value);
      }

      public CompetencyConfigViewModel CompetencyConfig
      {
         get => GetValue<CompetencyConfigViewModel>();
         private set => SetValue(value);
      }

      public DebitorConfigViewModel DebitorConfig
      {
         get => GetValue<DebitorConfigViewModel>();
         private set => SetValue(value);
      }

      /// <summary>
      /// Parsed from the order at load. SaveData writes the four extra indicators into this same
      /// object and serializes it back, so any other values it holds are written back as they are.
      /// </summary>
      public AuftraegeEnhancedProperties Properties
      {
         get => GetValue<AuftraegeEnhancedProperties>();
         private set => SetValue(value);
      }

      /// <summary>
      /// A stored value wins; otherwise LoadDataEnded derives a default from the order type.
      /// </summary>
      public bool? ZusatzAngabeAgh
      {
         get => GetValue<bool>();
         set => SetValue(value);
      } 

      public bool? ZusatzAngabeAbh
      {
         get => GetValue<bool>();
         set => SetValue(value);
      } 

      public bool? ZusatzAngabeBaeReha
      {
         get => GetValue<bool>();
         set => SetValue(value);
      } 

      public bool? ZusatzAngabeDtz
      {
         get => GetValue<bool>();
         set => SetValue(value);
      } 


      /// <summary>
      /// Turns on HasChanges tracking for this view model, which SaveDataRequested checks.
      /// </summary>
      protected override bool ChangeTrackingEnabled => true;

      public override void LoadData(LoadEventMessage data)
      {
         // The navigation parameter must be the order's page view model; any other type makes this
         // cast throw.
         var Auftrag = (AuftraegeBearbeitenPageViewModel)NavigationParameter!;

         LoadCancellationTokenSource = new();

         isLoading = true;
         // This call is not awaited. LoadDataAsync is async void, so LoadData returns at once and
         // LoadDataEnded runs later as its callback.
         LoadDataAsync(Auftrag, LoadDataEnded, LoadCancellationTokenSource.Token);
      }

      private async void LoadDataAsync(AuftraegeBearbeitenPageViewModel Auftrag, Action<Auftraege, AuftraegeEmawNummern[], AuftraegeDebitoren[], AufträgeKompetenzen[]> EndAction, CancellationToken CancelToken)
      {
         // Each load uses a fresh context that is disposed asynchronously when the method ends.
         // Queries use AsNoTracking because SaveData re-reads the rows in its own context.
         await using var db = ConnectionManager.NewDataContext();

         AuftragId = Auftrag.ActAuftrag.ID;
         AuftragTypId = Auftrag.ActAuftrag.TypID;

         // SingleAsync throws when no order, or more than one, has this key.
         var auftrag = await db.Auftraege.AsNoTracking()
            .Include(a => a.Typ)
            .Include(a => a.Konfig)
            .Include(a => a.EmawDaten)
            .Where(a => a.ID == Auftrag.ActAuftrag.ID)
            .SingleAsync(CancelToken);
         // Soft-deleted rows, marked by TechDaten.Geloescht, are left out of all three child
         // lists.
         var emawNummern = await db.AuftraegeEmawNummern.AsNoTracking()
            .Include(a => a.Verfahrenszweig)
            .Where(x => x.AuftragID == AuftragId && x.TechDaten.Geloescht == false)
            .ToArrayAsync(CancelToken);
         var debitoren = await db.AuftraegeDebitoren.AsNoTracking()
            .Where(x => x.AuftragID == AuftragId && x.TechDaten.Geloescht == false)
            .ToArrayAsync(CancelToken);
         // Competencies are ordered by Reihenfolge, so the section lists them in their stored
         // order.
         var kompetenzen = await db.AufträgeKompetenzen.AsNoTracking()
            .Where(x => x.AuftragID == AuftragId && x.TechDaten.Geloescht == false)
            .OrderBy(x => x.Reihenfolge)
            .ToArrayAsync(CancelToken);

         // A reason type of Nicht is shown as Bild. The entity is untracked, so this changes only
         // the values handed on; a later save writes Bild back.
         if (auftrag.Konfig.BeendigungsgründeType == (int)GründeTypen.Nicht)
            auftrag.Konfig.BeendigungsgründeType = (int)GründeTypen.Bild;
         if (auftrag.Konfig.VerbleibsgründeType == (int)GründeTypen.Nicht)
            auftrag.Konfig.VerbleibsgründeType = (int)GründeTypen.Bild;

         // All four results reach the callback together; if any query throws, the callback is
         // never called.
         EndAction(auftrag, emawNummern, debitoren, kompetenzen);
      }

      private void LoadDataEnded(Auftraege Auftrag, AuftraegeEmawNummern[] EmawNummern, AuftraegeDebitoren[] Debitoren, AufträgeKompetenzen[] Kompetenzen)
      {
         isLoading = false;
         // A cancelled load discards its results but still clears isLoading, so the next load can
         // start.
         if (LoadCancellationTokenSource!.IsCancellationRequested)
            return;

         // Null values in the stored configuration fall back to the enum or bool default.
         Nachbearbeitungsmodus = (AuftragNachbarbeitungsArt?)(Auftrag.Konfig.Nachbearbeitungsmodus) ?? default;
         BeendigungsgründeType = (GründeTypen)Auftrag.Konfig.BeendigungsgründeType;
         VerbleibsgründeType = (GründeTypen)Auftrag.Konfig.VerbleibsgründeType;
         EmawAktiv = Auftrag.Konfig.IsEmawActive ?? default;
         LbrAktiv = Auftrag.Konfig.IsLbrActive;
         IngeAktiv = Auftrag.Konfig.IsInGeActive ?? default;
         KursNetAktiv = Auftrag.Konfig.IsKursNetActive;
         UseOwnDocPath = Auftrag.Konfig.UseOwnDocPath;
         DocPathTn = Auftrag.Konfig.DocPathTN;
         DocPathTemplates = Auftrag.Konfig.DocPathTemplates;
         DocPathOther = Auftrag.Konfig.DocPathOther;
         FreezeAwList = Auftrag.Konfig.FreezeAWList;
         // The freeze days default to 9 and 5 when the stored value is null.
         FreezeAwListDay = Auftrag.Konfig.FreezeAWListDay ?? 9;
         FreezeLeistungen = Auftrag.Konfig.FreezeLeistungen;
         FreezeLeistungenDay = Auftrag.Konfig.FreezeLeistungenDay ?? 5;
         UseOwnKompetenzen = Auftrag.Konfig.UseOwnKompetenzen;


         Properties = AufträgeManager.GetEnhancedProperties(Auftrag);
         // Each indicator uses its stored value when present. For example, with no stored value,
         // an order of type Agh gets ZusatzAngabeAgh true and ZusatzAngabeAbh false.
         ZusatzAngabeAgh = Properties.ZusatzAngabeAgh ?? AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp.Agh;
         ZusatzAngabeAbh = Properties.ZusatzAngabeAbh ?? AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp.blfdAgh;
         ZusatzAngabeBaeReha = Properties.ZusatzAngabeBaeReha ?? 
            (AufträgeManager.IsBae(AufträgeManager.GetAuftragstyp(Auftrag.Typ)) || AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp.BbRehagartig);
         ZusatzAngabeDtz = Properties.ZusatzAngabeDtz ?? 
            (AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp.SonstBbR || AufträgeManager.GetAuftragstyp(Auftrag.Typ) == Auftragstyp.Kerb);

         // The sections are built last, after the flags are set, and each gets this view model as
         // its owner.
         EmawConfig = new EmawConfigViewModel(this, Auftrag.EmawDaten, EmawNummern);
         KursnetConfig = new KursnetConfigViewModel(this, Auftrag.Konfig);
         CompetencyConfig = new CompetencyConfigViewModel(this, Kompetenzen);
         DebitorConfig = new DebitorConfigViewModel(this, Debitoren);
      }

      public override bool LoadDataRequested(LoadEventMessage data)
      {
         // A load request is accepted only when no load is in flight.
         return !isLoading;
      }

      /// <summary>
      /// Writes the order's configuration, its extra indicators and its eM@w, KURSNET and
      /// competency sections back, the way LoadDataEnded read them; rows added in a section are
      /// inserted (their entity keeps the new key, so a later save updates them).
      /// </summary>
      public override bool SaveData(SaveEventMessage data)
      {
         isSaving = true;
         try
         {
            // This named context is separate from the load's and tracks what it reads, so
            // SaveChanges picks up the edits made below.
            using var db = ConnectionManager.NewDataContext(nameof(ConfigurationViewModel));
            // Single throws if the order no longer exists; the exception propagates after isSaving
            // is reset.
            var auftrag = db.Auftraege.Include(x => x.Konfig).Include(x => x.EmawDaten).Single(x => x.ID == AuftragId);
            var konfig = auftrag.Konfig!;
            konfig.Nachbearbeitungsmodus = (int)Nachbearbeitungsmodus;
            konfig.BeendigungsgründeType = (int)BeendigungsgründeType;
            konfig.VerbleibsgründeType = (int)VerbleibsgründeType;
            konfig.IsEmawActive = EmawAktiv;
            konfig.IsLbrActive = LbrAktiv;
            konfig.IsInGeActive = IngeAktiv;
            konfig.IsKursNetActive = KursNetAktiv;
            konfig.UseOwnDocPath = UseOwnDocPath;
            konfig.DocPathTN = DocPathTn;
            konfig.DocPathTemplates = DocPathTemplates;
            konfig.DocPathOther = DocPathOther;
            konfig.FreezeAWList = FreezeAwList;
            konfig.FreezeAWListDay = FreezeAwListDay;
            konfig.FreezeLeistungen = FreezeLeistungen;
            konfig.FreezeLeistungenDay = FreezeLeistungenDay;
            konfig.UseOwnKompetenzen = UseOwnKompetenzen;
            // The KURSNET section's profile is stored on the configuration row itself.
            konfig.KursNetProfileId = KursnetConfig.ProfileId;

            // An order without eM@w data gets a new record, which is saved with the order.
            var emaw = auftrag.EmawDaten ??= new AuftraegeEmawDaten();
            emaw.EmawAktiv = EmawConfig.EmawAktiv;
            emaw.AutoSendAW = EmawConfig.AutoSendAW;
            emaw.AutoSendFZ = EmawConfig.AutoSendFZ;
            emaw.Verfahrenszweig = EmawConfig.Verfahrenszweig;
            // A row with ID 0 is new and is added; any other row is loaded by key and overwritten
            // with the view model's values.
            foreach (var nummer in EmawConfig.Numbers)
               nummer.WriteValues(nummer.Model.ID == 0 ? db.AuftraegeEmawNummern.Add(nummer.Model).Entity : db.AuftraegeEmawNummern.Single(x => x.ID == nummer.Model.ID));
            // Competencies follow the same add-or-update rule by ID as the eM@w numbers.
            foreach (var kompetenz in CompetencyConfig.Items)
               kompetenz.WriteValues(kompetenz.Model.ID == 0 ? db.AufträgeKompetenzen.Add(kompetenz.Model).Entity : db.AufträgeKompetenzen.Single(x => x.ID == kompetenz.Model.ID));

            Properties.ZusatzAngabeAgh = ZusatzAngabeAgh;
            Properties.ZusatzAngabeAbh = ZusatzAngabeAbh;
            Properties.ZusatzAngabeBaeReha = ZusatzAngabeBaeReha;
            Properties.ZusatzAngabeDtz = ZusatzAngabeDtz;
            // Serializes Properties into the order's property string, so it is written by the same
            // SaveChanges.
            PropertyManager.SetPropertyString<Auftraege, AuftraegeEnhancedProperties>(auftrag, Properties);

            // A single SaveChanges writes the configuration, eM@w data, numbers, competencies and
            // properties together.
            db.SaveChanges();
            return true;
         }
         finally
         {
            isSaving = false;
         }
      }

      public override bool SaveDataRequested(SaveEventMessage data)
      {
         // Saving is offered only while no save is running and when this view or one of its
         // sections reports changes (a row added to the EMAW numbers or the competencies counts).
         // The debitor section saves each row itself.
         return !isSaving && (HasChanges || EmawConfig.HasChanges || KursnetConfig.HasChanges
            || EmawConfig.Numbers.Any(x => x.HasChanges || x.Model.ID == 0) || CompetencyConfig.Items.Any(x => x.HasChanges || x.Model.ID == 0));
      }
   }
}
