/*
 * Adds a documentation entry for a participation and lets the user attach or edit a matching
 * Leistung before it is stored. CreateVeDataItemAsync must run first: it opens a new DataContext
 * and sets SelectedEntry, and both EditLeistung and UpdateItemAsync read those. EditLeistung
 * builds, loads or reuses a Leistung edit view model and shows it in a dialog until the user
 * confirms valid input or cancels. The outcome is stored on SelectedEntry as LinkedLeistung or
 * RelatedLeistung. UpdateItemAsync inserts the entry, saves, then writes the new entry ID into the
 * linked Leistung and saves again.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Aw;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.Logging;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;

namespace Priletra.life
{
    /// <summary>
    /// ViewModel für den EintragÜbernahme-Dialog.
    /// </summary>
    public class EintragÜbernahmeViewModel : Raldero.Components.UI.ViewModelBase
    {
        #region InnenLeben

        /// <summary>
        /// Replaced by a new context on each CreateVeDataItemAsync call. A Leistung loaded in
        /// EditLeistung is tracked by this same context, so RejectChanges and the later saves in
        /// UpdateItemAsync act on that instance.
        /// </summary>
        internal QlDataContext DataContext;

        /// <summary>
        /// Chooses the Leistungsart of a newly created Leistung in EditLeistung: true gives
        /// Qualifizierung, false gives Beratung.
        /// </summary>
        internal bool IstLBRAktiv;

        internal EintragEditWindowControl EditWindow;

        private EintragViewModel _selectedEntry;

        public EintragÜbernahmeViewModel()
        {
            // The command can run only while an entry is selected, because EditLeistung reads
            // SelectedEntry without a null check.
            LinkLeistungCommand = new RelayCommand(EditLeistung, _ => SelectedEntry != null);

        }
        protected override bool ChangeTrackingEnabled => false;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Der markierte Eintrag.
        /// </summary>
        public EintragViewModel SelectedEntry
        {
            get { return GetValue<EintragViewModel>(); }
            set
            {
                _selectedEntry = value;
                SetValue(value, OnSelectedEntryChanged);
            }
        }

        /// <summary>
        /// Gives the entry a back reference to this view model; a null selection sets nothing.
        /// </summary>
        void OnSelectedEntryChanged()
        {
            if (SelectedEntry != null)
                SelectedEntry.ParentÜbername = this;
        }

        /// <summary>
        /// UpdateItemAsync calls ApplyValues on this without a null check after a successful save,
        /// so it must be set before that call.
        /// </summary>
        public AnwesenheitAbgleichEditViewModel AnwesenheitAbgleichVm
        {
            get { return GetValue<AnwesenheitAbgleichEditViewModel>(); }
            set { SetValue(value); }
        }

        public bool IsCommonProjectType => !IsAsaFlex;

        /// <summary>
        /// Asks MainModule.TeilnehmerOperations whether the current order type is one of the two
        /// ASA flex types. EditLeistung does not use this; it works out its own flag from the
        /// loaded participation's order.
        /// </summary>
        public bool IsAsaFlex => MainModule.TeilnehmerOperations.IsAuftragstyp(Auftragstyp.MitgliedAsaFlex,
            Auftragstyp.MitgliedAsaFlexKlein);

        /// <summary>
        /// Command zum Bearbeiten der dem Eintrag zugehörigen Leistung.
        /// </summary>
        public RelayCommand LinkLeistungCommand { get; set; }

        #endregion

        #region Leistung bearbeiten

        /// <summary>
        /// Bearbeitet die dem Eintrag zugehörige Leistung.
        /// </summary>
        public async void EditLeistung(object parameter)
        {
            // Any exception below shows an error message and is then rethrown. Because the method
            // is async void, the rethrown exception does not return to the command that started
            // it.
            try
            {
                // The write right for the Leistungen page is checked before anything is loaded;
                // without it the method ends after the message.
                if (!MainModule.GetRightsManager().AllowSavePage(typeof(Content.Doku.Leistungserfassung.LeistungenPage),
                        Array.Empty<object>(),
                        Zuständigkeitart: PageRightZuständigkeitart.Teilnehmer))
                {
                    Msg.Show("Berechtigungen", "Keine Berechtigung",
                        $"Sie besitzen keine ausreichenden Berechtigungen, um einen Eintrag in der " +
                        $"Leistungserfassung zu erstellen. Sie benötigen mindestens Schreibberechtigung " +
                        $"im Programmbereich QUALIFIZIERUNG→Leistungen.",
                        MsgButtons.OK, MsgIcons.Forbidden, MsgResult.None, null);
                    return;
                }

                // Working times and the UE factor come from the entry's participation and are
                // passed to the edit view model in the new and loaded branches.
                var arbeitszeit = new ArbeitszeitenContainer(SelectedEntry.DbEntry.TeilnahmeverlaufID);
                int UeValue = MerkmaleManager.GetUeFaktorTnv(SelectedEntry.DbEntry.TeilnahmeverlaufID);
                var LeistungenVm = new LeistungenPageViewModel(Priletra.life.Content.Doku.LeistungenPageMode.SingleTn);
                // Loads the participation with Teilnehmer and order type. A missing row throws,
                // which the catch block reports.
                var CurrentTn = await DataContext.Teilnahmeverlauf.Include(x => x.Teilnehmer)
                    .Include(x => x.Auftrag).ThenInclude(x => x.Typ)
                    .SingleOrDefaultAsync(x => x.ID == SelectedEntry.TeilnahmeverlaufId)
                    ?? throw new ArgumentException($"Teilnahme-Id {SelectedEntry.TeilnahmeverlaufId} nicht vorhanden.");
                // Decides which view model the dialog shows, and whether groups are loaded or a
                // related ASA flex Leistung is prepared.
                bool isAsaFlex = AufträgeManager.GetAuftragstyp(CurrentTn.Auftrag.Typ) is Auftragstyp.MitgliedAsaFlex
                    or Auftragstyp.MitgliedAsaFlexKlein;

                await LeistungenVm.ResolveTnAbrechnungModus(CurrentTn);
                await LeistungenVm.LoadDataAsync();

                // Three cases follow. With no Leistung, a new one is built. With a Leistung ID but
                // nothing attached in memory, it is loaded from the database. Otherwise the
                // LinkedLeistung from an earlier pass is reused, so earlier unsaved edits are
                // kept.
                LeistungEditBaseViewModel EditLeistung;

                // Neuer Leistungseintrag wird zum Eintrag erstellt.
                if (!SelectedEntry.HasLeistung)
                {
                    // Neue Leistung erstellen.
                    var NewLeistung = new Leistungen
                    {
                        TeilnahmeverlaufID = SelectedEntry.DbEntry.TeilnahmeverlaufID,
                        Zeitraum = new ZeitraumType(SelectedEntry.Datum, SelectedEntry.Datum),
                        Bezeichnung = GenerateLeistungsbezeichnung(),
                        PersonID = MainModule.ActUser.UserId
                    };
                    // The new Leistung covers only the entry's date, is titled by
                    // GenerateLeistungsbezeichnung and starts with the current user as PersonID.
                    var leistungsVm = LeistungenVm.CurrentViewModel.CreateNewLeistungViewModel(CurrentTn,
                        IstLBRAktiv ? Leistungsart.Qualifizierung : Leistungsart.Beratung, LeistungenVm.CurrentViewModel.DefaultVmParameters,
                        NewLeistung);
                    EditLeistung = LeistungenVm.CurrentViewModel.CreateNewEditViewModel(leistungsVm, null);
                    EditLeistung.Leistung.GroupReferenceDate = SelectedEntry.Datum.Date;
                    EditLeistung.Leistung.ÜbernahmeArbeitszeiten = arbeitszeit;
                    EditLeistung.Leistung.ÜbernahmeUE = UeValue;
                    // Duration value and unit are copied from the entry's effort, and LbrAnzahlAbs
                    // starts at 1.
                    EditLeistung.Leistung.DauerEinheit = SelectedEntry.AufwandEinheit;
                    EditLeistung.Leistung.DauerWert = SelectedEntry.Aufwand;
                    EditLeistung.Leistung.LbrAnzahlAbs = 1;

                    // Gesprächspartner (Erbringer weiterer Leistungen) aus Eintrag übernehmen.
                    if (SelectedEntry.Eintragsart == Eintragstypen.Gespräch)
                    {
                        // Staff of the SB and free-text partners are skipped. For partners
                        // [Freitext, A, B], PersonId becomes A's QuelleId, replacing the current
                        // user, and both A and B are added as additional providers.
                        var PersonenInGespr = SelectedEntry.AdditionalGesprächspartner
                            .Where(x => x.Quelle != EintragGespächspartnerArt.Mitarbeiter_des_SB &&
                                        x.Quelle != EintragGespächspartnerArt.Freitext)
                            .ToArray();
                        if (PersonenInGespr.Any())
                            EditLeistung.Leistung.PersonId = PersonenInGespr.First().QuelleId;

                        foreach (var x in PersonenInGespr)
                        {
                            // Each provider is built from the partner's source ID, source kind and
                            // role, and uses the Leistung's default visibility check.
                            var LeistungErbringer = new LeistungserbringerViewModel(
                                new LeistungserbringerModel(
                                    x.QuelleId, x.Quelle, x.Role), EditLeistung.Leistung.EvaluateDefaultLeistungserbringerVisibility);
                            EditLeistung.Leistung.AdditionalLeistungserbringer.Add(LeistungErbringer);
                        }
                    }
                }
                // Leistungseintrag wird bearbeitet.
                else if (SelectedEntry.LinkedLeistung == null && SelectedEntry.RelatedLeistung == null)
                {
                    // Shows a busy notice while the stored Leistung is loaded; ClearBusy below
                    // ends it once the edit view model exists.
                    SetBusy("Leistung wird abgerufen...");

                    // Leistung des Eintrags laden.
                    var leistung = await DataContext.Leistungen
                        .Include(x => x.Teilnahmeverlauf)
                        .SingleOrDefaultAsync(x => x.ID == SelectedEntry.LeistungID.Value);
                    // A Leistung ID with no matching row throws, and the catch block reports it.
                    if (leistung == null)
                        throw new ArgumentNullException(nameof(SelectedEntry.LeistungID),
                            $"Die zugeordnete Leistung mit der ID {SelectedEntry.LeistungID} wurde nicht gefunden.");

                    // Prüfen ob frozen.
                    var isFrozen = LeistungenManager.Instance.GetFrozenTnEntries([leistung]).Any();

                    // ViewModel erzeugen, EditViewModel erzeugen.
                    var leistungsVm = LeistungenVm.CurrentViewModel.GetLeistungViewModel(leistung,
                        LeistungenVm.CurrentViewModel.DefaultVmParameters);

                    // The frozen state found by LeistungenManager is put on the edit view model.
                    EditLeistung = LeistungenVm.CurrentViewModel.CreateNewEditViewModel(leistungsVm, null);
                    EditLeistung.Leistung.IsFrozen = isFrozen;

                    EditLeistung.Leistung.ÜbernahmeArbeitszeiten = arbeitszeit;
                    EditLeistung.Leistung.ÜbernahmeUE = UeValue;

                    this.ClearBusy();

                    // For a soft-deleted Leistung, the user chooses between restoring and
                    // cancelling. Restoring clears the deleted flag only in memory; the change is
                    // written by a later save.
                    if (EditLeistung.Leistung.TechDaten.Geloescht)
                    {
                        var result = Msg.Show("Leistungserfassung", "Leistungserfassung",
                            $"Zu diesem Eintrag wurde bereits eine Leistung erfasst, die am {(EditLeistung.Leistung.TechDaten.GeloeschtDatum?.ToString("d"))} vom Benutzer {EditLeistung.Leistung.TechDaten.GeloeschtUser} gelöscht wurde.<br /><br />Wie möchten Sie fortfahren?",
                            new MsgCustomButtons(MsgButtons.OKCancel, "Wiederherstellen", "Abbrechen"),
                            MsgIcons.Question, MsgResult.Cancel, null);

                        if (result == MsgResult.Cancel)
                        {
                            // On cancel nothing is attached, so the entry is left without a
                            // Leistung.
                            SelectedEntry.LinkedLeistung = null;
                            return;
                        }

                        Log.Info($"Leistungserfassung, gelöschter Eintrag {SelectedEntry.LeistungID} reaktiviert.");
                        EditLeistung.Leistung.TechDaten.Geloescht = false;
                    }
                }
                else
                {
                    // Reuses the in-memory Leistung view model from a previous dialog pass instead
                    // of reading the database again.
                    EditLeistung = LeistungenVm.CurrentViewModel.CreateNewEditViewModel(SelectedEntry.LinkedLeistung, null);
                }

                // If AsaFlex create the relatedLeistungEditViewModel or take the existing one.
                AsaFlexLeistungEditViewModel relatedLeistungEditViewModel = null;

                // Only non ASA flex Leistungen load their assigned groups from the shared
                // DataContext.
                if (!isAsaFlex)
                {
                    // Load the assigned groups.
                    await EditLeistung.Leistung.LoadGroupsAsync(DataContext);
                }
                else
                {
                    // A related Leistung is created only when none exists yet and the Leistung has
                    // never been stored (ID 0).
                    bool createRelatedLeistung = SelectedEntry.RelatedLeistung == null
                                    && EditLeistung.Leistung.OriginalItem.ID == 0;
                    int TnvId = SelectedEntry.DbEntry.TeilnahmeverlaufID;

                    // Runs before OriginalItem is read below, so the related Leistung is built
                    // from the state after AcceptValues.
                    EditLeistung.Leistung.AcceptValues();

                    if (createRelatedLeistung)
                    {
                        // The related Leistung is created from OriginalItem alone, so the
                        // additional providers are copied over one by one afterward.
                        SelectedEntry.RelatedLeistung = await LeistungenManager.Instance.CreateTnSbbLeistungAsync(TnvId, EditLeistung.Leistung.OriginalItem);

                        // Additional Leistungserbringer merken
                        foreach (var item in EditLeistung.Leistung.AdditionalLeistungserbringer)
                        {
                            SelectedEntry.RelatedLeistung.AdditionalLeistungserbringer.Add(item);
                        }
                    }
                    else
                    {
                        // For a stored Leistung without a related view model, OriginalItem is
                        // wrapped in a person view model that carries the UE factor and is marked
                        // IsSbb.
                        if (SelectedEntry.RelatedLeistung == null)
                        {
                            SelectedEntry.RelatedLeistung = new AsaFlexLeistungPersonViewModel(
                                EditLeistung.Leistung.OriginalItem, new LeistungParameters(UeValue))
                            { IsSbb = true };
                        }
                    }
                    // The as cast yields null if RelatedLeistung is not an
                    // AsaFlexLeistungPersonViewModel.
                    relatedLeistungEditViewModel = new AsaFlexLeistungEditViewModel(SelectedEntry.RelatedLeistung as AsaFlexLeistungPersonViewModel);
                }

                // Dialog mit der Leistungsansicht aufrufen.
                while (true)
                {
                    // Leistung übernehmen.
                    if (GetDialogService("LeistungEditDialog").ShowDialog([OkDialogCommand, CancelDialogCommand],
                            SelectedEntry.IsNewLeistung ? "Leistung erfassen" : "Leistung bearbeiten",
                            isAsaFlex ? relatedLeistungEditViewModel : EditLeistung).Id is MessageResult.OK)
                    {
                        // In ASA flex mode the values edited in the dialog are written back into
                        // the Leistung's OriginalItem; the description check and change stamp
                        // below are skipped.
                        if (relatedLeistungEditViewModel != null)
                        {
                            // Take edited values into model read
                            relatedLeistungEditViewModel.Leistung.WriteValues(EditLeistung.Leistung
                                    .OriginalItem);
                        }
                        else
                        {
                            // Prompt if empty description
                            if (EditLeistung.Leistung.Art == Leistungsart.Beratung &&
                                string.IsNullOrEmpty(EditLeistung.Leistung.Bezeichnung))
                            {
                                // A Beratung without a description is rejected. continue reopens
                                // the dialog with the same view model, so the other input is kept.
                                Msg.Show("Leistungserfassung",
                                    "Fehlende Angaben",
                                    "Bei der Leistung wurde keine Bezeichnung angegeben. Diese Angabe ist eine Pflichtangabe.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.",
                                    MsgButtons.OK, MsgIcons.None, MsgResult.None, null);
                                continue;
                            }
                            // Set Änderungsdaten des Eintrags
                            EditLeistung.Leistung.TechDaten.GeaendertDatum = DateTime.Now;
                            // Marks the Leistung as changed now by the current user's acronym.
                            EditLeistung.Leistung.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        }

                        // On OK both modes attach the Leistung edit view model to the entry;
                        // UpdateItemAsync reads it from there.
                        SelectedEntry.LinkedLeistung = EditLeistung.Leistung;
                        return;
                    }

                    // Any result other than OK is handled below as a discard. In ASA flex mode
                    // only the related Leistung is dropped.
                    if (relatedLeistungEditViewModel != null)
                    {
                        SelectedEntry.RelatedLeistung = null;
                        return;
                    }

                    // Noch nicht vorhandene Leistung verwerfen und Entries ggfs. vom Kontext entfernen.
                    if (!SelectedEntry.IsNewLeistung)
                    {
                        // For a Leistung that already exists, its tracked edits in DataContext are
                        // rolled back. A new Leistung is left alone here.
                        DataContext.RejectChanges(EditLeistung.Leistung.OriginalItem);
                    }

                    // The entry ends up with no linked Leistung after a discard.
                    SelectedEntry.LinkedLeistung = null;
                    return;
                }
            }
            catch (Exception e)
            {
                // The caught exception is passed to the message box before it is rethrown.
                Msg.Show("Leistungserfassung", "Unbekannter Fehler",
                    "Beim Bearbeiten dieses Leistungseintrags ist ein Fehler aufgetreten. Die Fehleranalyse gibt Aufschluss zur Ursache des Fehlers.<br/><br/>Wenden Sie sich ggfs. an den Support.",
                    MsgButtons.OK, MsgIcons.NotOk, MsgResult.Yes, e);
                throw;
            }
        }

        /// <summary>
        /// Example: type string "Gespräch" and theme "Bewerbung" give "Dokumentation Gespräch zum
        /// Thema Bewerbung"; a blank theme gives just "Dokumentation Gespräch".
        /// </summary>
        private string GenerateLeistungsbezeichnung()
        {
            return "Dokumentation " + SelectedEntry.EintragsartString +
                    (string.IsNullOrWhiteSpace(SelectedEntry.Thema) ? string.Empty : $" zum Thema {SelectedEntry.Thema}");
        }

        /// <summary>
        /// Cached topic list, valid only for the entry type stored in ThemeListEntryType.
        /// </summary>
        private List<string> _ThemenList;
        private Eintragstypen ThemeListEntryType;
        public List<string> ThemenList
        {
            get
            {
                // The list is rebuilt when no list is cached or the selected entry's type differs
                // from the cached type.
                if ((_ThemenList == null) || (ThemeListEntryType != SelectedEntry.Eintragsart))
                {
                    _ThemenList = (List<string>)EinträgePageViewModel.GetThemeListQuery(SelectedEntry.Eintragsart, true);
                    ThemeListEntryType = SelectedEntry.Eintragsart;
                }
                return _ThemenList;
            }
        }
        /// <summary>
        /// Forces the next ThemenList read to query again, even for the same entry type.
        /// </summary>
        public void ClearThemenList() { _ThemenList = null; }
        #endregion

        #region ===== Implementation: Submit & Discard =====

        /// <summary>
        /// Prepares a new entry with today's date, the given theme and text, and the client's
        /// markings as categories. Afterward SelectedEntry is null if the write right is missing,
        /// so callers must check it before going on.
        /// </summary>
        internal async Task CreateVeDataItemAsync(int teilnahmeverlaufId, string thema 
            , string eintrag, IList<EntryBaseCategoryLinks> tagLinks = null)
        {
            DataContext = ConnectionManager.NewDataContext();
            var categories = await MainModule.Queries.GetMarkierungenForDoku(DataContext,
                IdentityManager.ClientId).ToArrayAsync();

            var con = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle
            {
                TeilnahmeverlaufID = teilnahmeverlaufId,
                Datum = DateTime.Now,
                Thema = thema,
                Eintrag = eintrag

            }, categories);
            
            // The entry gets the same working times and UE factor that EditLeistung passes to a
            // Leistung.
            con.ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(teilnahmeverlaufId);
            con.ÜbernahmeUE = MerkmaleManager.GetUeFaktorTnv(teilnahmeverlaufId);
            
            SelectedEntry = con;
            
            if (tagLinks != null)
            {
                foreach (var tagLink in tagLinks)
                {
                    // Only CategoryID is copied, so the new entry gets its own link objects
                    // instead of sharing the given ones.
                    var tagLinkClone = new EntryBaseCategoryLinks()
                    {
                        CategoryID = tagLink.CategoryID
                    };

                    SelectedEntry.TagLinks.Add(tagLinkClone);
                }
            }

            // The check runs after SelectedEntry is set, because it needs the entry type. On
            // denial the selection is cleared again.
            if (!PermissionManager.AllowSavePage<EintraegePage>(SelectedEntry.Eintragsart))
            {
                Msg.Show("Berechtigungen", "Zugriff verweigert",
                    $"Sie besitzen keine ausreichenden Berechtigungen, um den markierten " +
                    $"Eintrag in die {SelectedEntry.EintragsartString} zu übernehmen. Sie benötigen mindestens " +
                    $"Schreibberechtigung im Programmbereich {SelectedEntry.EintragsartString}.",
                    MsgButtons.OK, MsgIcons.Forbidden, MsgResult.None, null);
                SelectedEntry = null;
            }
        }

        internal async Task UpdateItemAsync()
        {
            // Categories must be written into the database row before it is added and saved.
            SelectedEntry.WriteCategories(SelectedEntry.DbEntry.Categories);

            #region Entry to DbEntry schreiben (oder DbEntry hinzufügen)

            // Adding marks the row as new, so each call inserts the entry rather than updating an
            // existing one.
            DataContext.EintraegeBase.Add(SelectedEntry.DbEntry);
            #endregion

            // The follow-up steps run only if the save wrote at least one row.
            var rowsAffected = await DataContext.SaveChangesAsync();
            if (rowsAffected > 0)
            {
                // The links controller gets the entry only after the save.
                await App.Host.Services.GetService<EntryLinksController>()
                    .UpdateItemAsync(SelectedEntry);

                //Mut erst nach dem Speichern ausführen, da evtl. MasterId vergeben wird!
                if (SelectedEntry.LinkedLeistung != null)
                {
                    // The entry's new ID is needed as the Leistung's source, so the Leistung can
                    // only be linked after the first save. A second save then stores that link.
                    DataContext.DetectChanges();
                    var Leistung = SelectedEntry.LinkedLeistung.OriginalItem;
                    // Quelle 0 and QuelleID point the Leistung at this entry, and the entry keeps
                    // the Leistung's ID in return.
                    Leistung.Quelle = 0;
                    Leistung.QuelleID = (int) SelectedEntry.DbEntry.ID;
                    SelectedEntry.LeistungID = SelectedEntry.LinkedLeistung.OriginalItem.ID;
                    rowsAffected += await DataContext.SaveChangesAsync();
                }

                // Attendance values are applied only after the entry and Leistung are saved.
                AnwesenheitAbgleichVm.ApplyValues();

                Msg.Show("Dokumentation", "Vorgang erfolgreich", "Der neue Eintrag wurde erfolgreich in der Verlaufs- und Erfolgskontrolle dieses Tn gespeichert.",
                    MsgButtons.OK, MsgIcons.Ok, MsgResult.Yes, null);
                // Marks the entries page so it is reloaded.
                BasePage.MustReload(typeof(EintraegePage));
            }
        }

        #endregion

        #region DialogService Commands

        /// <summary>
        /// Shared by every instance. The dialog loop in EditLeistung compares the returned command
        /// Id with MessageResult.OK.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new UICommand()
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true,
        };

        /// <summary>
        /// Any result other than OK, including this one, takes the discard path in EditLeistung.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false,
        };

        #endregion
    }
}
