/*
 * Shows and edits the Beziehungen rows that link an owner, a Firma or a person chosen through
 * BeziehungenViewParams, to another person or Kontakte entry. LoadData reads the owner and every
 * row naming it on either side into BeziehungViewModel items, and all these items share the Arten
 * dictionary and the action callback. Adding and editing happen in one modal dialog whose OK and
 * Cancel buttons check the item before closing it. Deletions are only queued, and SaveData later
 * applies removals, inserts and updates together. Beziehungsart records are written to the
 * database at once through ActionCommand while the dialog is open, so CurrentEditingItem must be
 * set for the dialog's whole lifetime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;

namespace Priletra.life.Content.ViewModels;

public class BeziehungenViewModel : NavigationAwareDataViewModelBase
{
    /// <summary>
    /// Key passed to GetDialogService by both AddItem and EditItem, so creating and editing open
    /// the same dialog.
    /// </summary>
    private const string EditDialogName = "EditBeziehungDialog";

    /// <summary>
    /// Used in LoadBeziehungen to format person and owner names; Kontakte entries show their
    /// Anzeigename instead.
    /// </summary>
    private const NameType.NameFormat BeziehungNameFormat = NameType.NameFormat.NachnameVorname;

    #region Fields

    /// <summary>
    /// Set from NavigationParameter in LoadData. OwnerType, OwnerId and the permission ids used by
    /// every later method come from here, so nothing that reads it may run before LoadData.
    /// </summary>
    private BeziehungenViewParams ReceivedParameters;

    /// <summary>
    /// Shared by the add and edit dialogs. Both buttons keep AllowCloseWindow false, so the dialog
    /// closes only when a handler calls Close itself after its checks.
    /// </summary>
    private readonly DevExpress.Mvvm.UICommand[] DialogCommands;

    /// <summary>
    /// IDs of stored rows taken out of the list. They stay in the database until SaveData removes
    /// them, and items with ID 0 are never queued.
    /// </summary>
    private readonly List<int> BeziehungenToDelete = [];

    /// <summary>
    /// Item bound to the open dialog. It is set just before ShowDialog and reset to null after it
    /// returns, and the dialog and Art handlers dereference it with ! during that window.
    /// </summary>
    private BeziehungViewModel? CurrentEditingItem;

    #endregion

    public BeziehungenViewModel()
    {
        // OK is the default button and Cancel is the cancel button. Each one only runs its
        // handler, and that handler decides whether the window closes.
        this.DialogCommands =
        [
            new UICommand
            {
                Id = MessageResult.OK,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true,
                AllowCloseWindow = false,
                Command = new RelayCommand(this.OnOkEditWindowClicked)
            },
            new UICommand
            {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false,
                AllowCloseWindow = false,
                Command = new RelayCommand(this.OnCloseEditWindowClick)
            }
        ];

        // ActionCommand takes an action name string. The same handler is also handed to each
        // BeziehungViewModel, so commands raised inside the dialog arrive here too.
        this.ActionCommand = new RelayCommand<string>(this.ActionCommandExecuted);
        this.EditCommand = new RelayCommand<BeziehungViewModel>(this.EditCommandExecuted);
        this.DeleteCommand = new RelayCommand<BeziehungViewModel>(this.DeleteCommandExecuted);
    }

    /// <summary>
    /// The permission checks need the navigation host in this type, and the cast throws if the host
    /// is of another type.
    /// </summary>
    private PermissionHamburgerMenuViewModelBase ParentVm
        => (PermissionHamburgerMenuViewModelBase)this.NavigationViewModel;


    #region Properties

    /// <summary>
    /// Holds a FirmenBase or PersonenBase read untracked in LoadDataAsync, or null when no row has
    /// OwnerId. AddItem casts it to the side-1 type.
    /// </summary>
    public CommonEntityBase Owner
    {
        get => this.GetValue<CommonEntityBase>();
        set => this.SetValue(value);
    }

    /// <summary>
    /// Replaced as a whole on load and after new rows are saved, so bindings must follow the
    /// property change rather than keep the old collection.
    /// </summary>
    public ObservableCollection<BeziehungViewModel> Beziehungen
    {
        get => this.GetValue<ObservableCollection<BeziehungViewModel>>();
        set => this.SetValue(value);
    }

    /// <summary>
    /// Beziehungsart entries keyed by ID. The same dictionary instance is passed to every
    /// BeziehungViewModel. The Art commands add or remove keys here and then raise GetArten on the
    /// editing item.
    /// </summary>
    public Dictionary<int, BeziehungenTyp.BezEdit> Arten
    {
        get => this.GetValue<Dictionary<int, BeziehungenTyp.BezEdit>>();
        set => this.SetValue(value);
    }

    #endregion

    public override bool LoadDataRequested(LoadEventMessage data)
        => true;

    public override void LoadData(LoadEventMessage data)
    {
        // LoadDataAsync is async void and is not awaited. Control returns here at its first await,
        // so ClearBusy can run while the owner and rows are still being read.
        this.SetBusy("Beziehungen werden abgerufen...");

        // The cast throws if the navigation parameter is not a BeziehungenViewParams.
        this.ReceivedParameters = (BeziehungenViewParams)this.NavigationParameter;

        this.LoadDataAsync();

        this.ClearBusy();
    }

    private async void LoadDataAsync()
    {
        // A context of its own serves this load and is disposed asynchronously when the method
        // ends.
        await using var db = ConnectionManager.NewDataContext(nameof(this.LoadDataAsync));

        // Rebuilt from the cached Listings.Beziehungsarten. ToDictionary throws if two entries
        // share an ID.
        this.Arten = Listings.Beziehungsarten.ToDictionary(x => x.ID);

        // The owner table depends on OwnerType. If no row has OwnerId, Owner becomes null and
        // LoadBeziehungen's fallback switch then takes its default branch.
        this.Owner = this.IsOwnerFirma()
            ? await db.FirmenBase.AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == this.ReceivedParameters.OwnerId)
            : await db.PersonenBase.AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == this.ReceivedParameters.OwnerId);

        // Items are built only after Owner is set, because each BeziehungViewModel receives the
        // owner, the shared Arten and the action callback.
        var loaded = this.LoadBeziehungen(db, this.Owner);
        this.Beziehungen = new ObservableCollection<BeziehungViewModel>(loaded.Select(x =>
                new BeziehungViewModel(this.Owner, x, this.Arten, this.ActionCommandExecuted)));
    }

    public override bool SaveDataRequested(SaveEventMessage data)
        => true;

    public override bool SaveData(SaveEventMessage data)
    {
        // All work uses one context and one SaveChanges call. Queued deletions are staged first,
        // then new and changed items.
        this.SetBusy("Beziehungen werden gespeichert...");

        using var db = ConnectionManager.NewDataContext(nameof(this.SaveData));

        // Each queued ID costs one query. An ID whose row no longer exists is skipped by the null
        // filter and does not fail the save.
        foreach (var dbItem in this.BeziehungenToDelete.Select(itemId =>
                     db.Beziehungen.FirstOrDefault(x => x.ID == itemId)).Where(dbItem => dbItem != null))
        {
            db.Beziehungen.Remove(dbItem!);
        }

        // The queue is emptied as soon as the removals are staged in the context.
        this.BeziehungenToDelete.Clear();

        // Only items reporting HasChanges are written. ToArray takes a snapshot because the loop
        // below may remove items from Beziehungen, and changing the collection during a live
        // enumeration would throw.
        var itemsToSave = this.Beziehungen.Where(x => x.HasChanges).ToArray();
        foreach (var item in itemsToSave)
        {
            Beziehungen? dbItem;
            // ID 0 marks an item never stored. Its values go into a new entity, which gets its key
            // on SaveChanges.
            if (item.ID == 0)
            {
                dbItem = new Beziehungen();
                item.WriteValues(dbItem);
                db.Beziehungen.Add(dbItem);
            }
            else
            {
                // The stored row is loaded with tracking in this context, so WriteValues changes
                // are detected as an update.
                dbItem = db.Beziehungen.FirstOrDefault(x => x.ID == item.ID);
                if (dbItem == null)
                {
                    // Dieser Fall sollte eigentlich nicht vorkommen, sollte aber - z.B. bei externen Aktualisierungen
                    // wie über einen Service o.ä. - doch vorkommen, daher beschränken wir uns hier darauf, die Beziehungen
                    // aus dieser Ansicht in diesem Fall zu entfernen, ohne einen Fehler auszulösen
                    this.Beziehungen.Remove(item);
                    continue;
                }

                item.WriteValues(dbItem);
            }
        }

        try
        {
            db.SaveChanges();

            // Nothing here copies generated keys back to the view models. If any item still has ID
            // 0, the whole list is rebuilt from the database, and the rebuilt items carry the
            // stored keys.
            if (this.Beziehungen.Any(x => x.ID == 0))
            {
                var loaded = this.LoadBeziehungen(db, this.Owner);
                this.Beziehungen = new ObservableCollection<BeziehungViewModel>(loaded.Select(x =>
                    new BeziehungViewModel(this.Owner, x, this.Arten, this.ActionCommandExecuted)));
            }

            this.ClearBusy();
            return true;
        }
        catch (RetryLimitExceededException retryLimitException)
        {
            // When the execution strategy gives up, its inner exception is rethrown in place of
            // the wrapper so the caller sees the database error. With no inner exception, the
            // wrapper itself is rethrown.
            if (retryLimitException.InnerException != null)
            {
                throw retryLimitException.InnerException;
            }

            throw;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Any OwnerType other than Firma is treated as a person owner.
    /// </summary>
    private bool IsOwnerFirma() => this.ReceivedParameters.OwnerType == BeziehungOwnerType.Firma;

    /// <summary>
    /// A row can name the owner on side 1 (Person1/Firma1) or on side 2 (Person2/Firma2), so two
    /// queries run. abfrage1 takes rows with the owner on side 1 and reads the other party from
    /// side 2, and abfrage2 is its mirror. Their results are concatenated and turned into
    /// BeziehungData with a display mode, a formatted name, the Fallbezeichnung and a Geschlecht
    /// value.
    /// </summary>
    private IEnumerable<BeziehungData> LoadBeziehungen(QlDataContext db, CommonEntityBase? owner)
    {
        var isOwnerFirma = this.IsOwnerFirma();

        // Rows whose Beziehungsart is marked Geloescht are hidden. Fall is included, rows are read
        // untracked and ordered by ID.
        IQueryable<Beziehungen> beziehungen1 = db.Beziehungen
            .AsNoTracking()
            .Include(nameof(Priletra.life.data.EntityClasses.Beziehungen.Fall))
            .Where(x =>
                !x.Beziehungsart.TechDaten.Geloescht
            )
            .OrderBy(x => x.ID);

        // Filters on the side-1 key column that matches the owner kind.
        beziehungen1 = isOwnerFirma
            ? beziehungen1.Where(x => x.Firma1ID == this.ReceivedParameters.OwnerId)
            : beziehungen1.Where(x => x.Person1ID == this.ReceivedParameters.OwnerId);

        // Tn, Ma, Mg and Ka each hold Person2's Name only when Person2 is of that type, and Kn
        // holds Firma2 only when it is a Kontakte. Geschlecht is read from Person2 only for a
        // person owner and only when Person2 is not the owner.
        var abfrage1 = beziehungen1.Select(bez => new
        {
            bez,
            Tn = bez.Person2 is Teilnehmer
                ? bez.Person2.Name
                : null,
            Ma = bez.Person2 is Mitarbeiter
                ? bez.Person2.Name
                : null,
            Mg = bez.Person2 is Mitglieder
                ? bez.Person2.Name
                : null,
            Ka = bez.Person2 is KontakteAnsprechpartner
                ? bez.Person2.Name
                : null,
            Kn = bez.Firma2 is Kontakte
                ? bez.Firma2
                : null,
            bez.Fall.Fallbezeichnung,
            Geschlecht = !isOwnerFirma && bez.Person2ID != this.ReceivedParameters.OwnerId
                ? (int?)bez.Person2.Geschlecht
                : null
        });

        // Same base query as beziehungen1, built again for the rows that have the owner on side 2.
        IQueryable<Beziehungen> beziehungen2 = db.Beziehungen
            .AsNoTracking()
            .Include(nameof(Priletra.life.data.EntityClasses.Beziehungen.Fall))
            .Where(x =>
                !x.Beziehungsart.TechDaten.Geloescht
            )
            .OrderBy(x => x.ID);

        beziehungen2 = isOwnerFirma
            ? beziehungen2.Where(x => x.Firma2ID == this.ReceivedParameters.OwnerId)
            : beziehungen2.Where(x => x.Person2ID == this.ReceivedParameters.OwnerId);

        // Mirror of abfrage1: the other party and its Geschlecht come from Person1 or Firma1.
        var abfrage2 = beziehungen2.Select(bez => new
        {
            bez,
            Tn = bez.Person1 is Teilnehmer
                ? bez.Person1.Name
                : null,
            Ma = bez.Person1 is Mitarbeiter
                ? bez.Person1.Name
                : null,
            Mg = bez.Person1 is Mitglieder
                ? bez.Person1.Name
                : null,
            Ka = bez.Person1 is KontakteAnsprechpartner
                ? bez.Person1.Name
                : null,
            Kn = bez.Firma1 is Kontakte
                ? bez.Firma1
                : null,
            bez.Fall.Fallbezeichnung,
            Geschlecht = !isOwnerFirma && bez.Person1ID != this.ReceivedParameters.OwnerId
                ? (int?)bez.Person1.Geschlecht
                : null

        });

        // ToArray runs abfrage1, then Concat enumerates abfrage2, so two database queries run and
        // side-1 rows come first. A row with the owner on both sides matches both filters and
        // yields two items.
        var loaded = abfrage1.ToArray().Concat(abfrage2).ToArray();
        var result = new List<BeziehungData>();
        // Mode and name come from the first of Kn, Tn, Ma, Mg and Ka that is not null, in that
        // order, so Kn wins even when a person name is also present.
        foreach (var ergebnis in loaded)
        {
            TextboxWithChoosing.ContentModes mode;
            string? value = null;
            int? geschlecht = ergebnis.Geschlecht;

            if (ergebnis.Kn != null)
            {
                mode = TextboxWithChoosing.ContentModes.Kontakt;
                // For a Kontakte, the queried Geschlecht is replaced by what
                // BeziehungViewModel.GetGeschlecht returns for that entry.
                geschlecht = (int?)BeziehungViewModel.GetGeschlecht(ergebnis.Kn);
                value = ergebnis.Kn.Anzeigename;
            }
            else
            {
                if (ergebnis.Tn != null)
                {
                    mode = TextboxWithChoosing.ContentModes.Teilnehmer;
                    value = ergebnis.Tn.ToString(BeziehungNameFormat);
                }
                else if (ergebnis.Ma != null)
                {
                    mode = TextboxWithChoosing.ContentModes.Mitarbeiter;
                    value = ergebnis.Ma.ToString(BeziehungNameFormat);
                }
                else if (ergebnis.Mg != null)
                {
                    mode = TextboxWithChoosing.ContentModes.Mitglieder;
                    value = ergebnis.Mg.ToString(BeziehungNameFormat);
                }
                else if (ergebnis.Ka != null)
                {
                    mode = TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;
                    value = ergebnis.Ka.ToString(BeziehungNameFormat);
                }
                else
                {
                    // When the other party matched none of the checked types, the owner's own type
                    // sets the mode and the owner's name is shown. A null owner, or one of another
                    // type, falls to default: Teilnehmer mode with no value.
                    switch (owner)
                    {
                        case Teilnehmer tn:
                            mode = TextboxWithChoosing.ContentModes.Teilnehmer;
                            value = tn.Name.ToString(BeziehungNameFormat);
                            break;
                        case Mitarbeiter mitarbeiter:
                            mode = TextboxWithChoosing.ContentModes.Mitarbeiter;
                            value = mitarbeiter.Name.ToString(BeziehungNameFormat);
                            break;
                        case Mitglieder mitglieder:
                            mode = TextboxWithChoosing.ContentModes.Mitglieder;
                            value = mitglieder.Name.ToString(BeziehungNameFormat);
                            break;
                        case KontakteAnsprechpartner ansprechpartner:
                            mode = TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;
                            value = ansprechpartner.Name.ToString(BeziehungNameFormat);
                            break;
                        case FirmenBase firma:
                            mode = TextboxWithChoosing.ContentModes.Kontakt;
                            value = firma.Name.ToString(BeziehungNameFormat);
                            break;
                        default:
                            mode = TextboxWithChoosing.ContentModes.Teilnehmer;
                            break;
                    }
                }
            }

            result.Add(new BeziehungData(ergebnis.bez, mode, value, ergebnis.Fallbezeichnung, geschlecht));
        }

        return result;
    }

    #region Item commands

    /// <summary>
    /// Gate for both dialog buttons. An open Beziehungsart edit (EditArt set) always blocks.
    /// Otherwise a chosen ArtID, or cancelling, allows the close. On OK without an ArtID, the user
    /// may drop the item; this method then closes the dialog itself and returns false, so the
    /// caller does not close it a second time.
    /// </summary>
    private bool CanCloseDialog(BeziehungViewModel beziehungVm, ICurrentDialogService currentDialogService, bool isCancelling = false)
    {
        if (beziehungVm.EditArt != null)
        {
            Msg.Show("Beziehungsarten", "Bearbeitung noch aktiv",
                "Schließen Sie bitte erst die Bearbeitung der Beziehungsart ab.", MsgButtons.OK,
                MsgIcons.Dialog_Warning, MsgResult.None);
            return false;
        }

        if (beziehungVm.ArtID.HasValue || isCancelling)
        {
            return true;
        }

        // doDelete is true for every result except No, and an answer of No keeps the dialog open
        // for choosing an Art.
        var doDelete = Msg.Show(
                this.CurrentEditingItem!.ID == 0
                    ? "Beziehung erstellen"
                    : "Beziehung bearbeiten",
                "Keine Beziehungsart festgelegt",
                "Es wurde keine Beziehungsart festgelegt. Beziehungen ohne das Festlegen einer Art können nicht " +
                $"gespeichert werden.{Environment.NewLine}{Environment.NewLine}Möchten Sie diese Beziehung " +
                $"stattdessen löschen?", MsgButtons.Yes_No, MsgIcons.Dialog_Question,
                MsgResult.None) != MsgResult.No;

        if (!doDelete)
        {
            return false;
        }

        // An item with ID 0 is only dropped from the list, and only stored IDs are queued for
        // SaveData.
        if (beziehungVm.ID != 0)
        {
            this.BeziehungenToDelete.Add(beziehungVm.ID);
        }

        this.Beziehungen.Remove(beziehungVm);
        currentDialogService.Close(MessageResult.Cancel);
        return false;

    }

    /// <summary>
    /// Closes with OK only after CanCloseDialog passes and both sides have a person or Firma, as an
    /// entity or as an ID. Example: Person1ID is set but Person2, Person2ID, Firma2 and Firma2ID
    /// are all null; the message is shown and the dialog stays open.
    /// </summary>
    private void OnOkEditWindowClicked(object? a)
    {
        var beziehungVm = this.CurrentEditingItem!;
        // The item was passed to ShowDialog as the dialog's view model, so the item supplies its
        // dialog service.
        var currentDialogService = beziehungVm.GetCurrentDialogService();

        if (!this.CanCloseDialog(beziehungVm, currentDialogService))
        {
            return;
        }

        if ((beziehungVm.Person1 == null && beziehungVm.Person1ID == null && beziehungVm.Firma1 == null &&
             beziehungVm.Firma1ID == null) ||
            (beziehungVm.Person2 == null && beziehungVm.Person2ID == null && beziehungVm.Firma2 == null &&
             beziehungVm.Firma2ID == null))
        {
            Msg.Show(
                this.CurrentEditingItem!.ID == 0
                    ? "Beziehung erstellen"
                    : "Beziehung bearbeiten",
                "Keine Person/Kontakt ausgewählt.",
                "Bitte wählen sie die Person bzw. den Kontakt aus, der mit dem aktuellen Teilnehmer in dieser " +
                "Beziehung steht.", MsgButtons.OK, MsgIcons.Dialog_Critical, MsgResult.None);
            return;
        }

        currentDialogService.Close(MessageResult.OK);
    }

    /// <summary>
    /// Cancel discards the edits. isCancelling stops a missing ArtID from blocking, but an open Art
    /// edit still blocks. After RestoreOriginalValues, the other party's entity is reloaded when
    /// only its ID is known, and UpdateNameGeschlecht refreshes the shown name and Geschlecht
    /// before the dialog closes.
    /// </summary>
    private void OnCloseEditWindowClick(object? a)
    {
        var beziehungVm = this.CurrentEditingItem!;
        var currentDialogService = beziehungVm.GetCurrentDialogService();

        if (!this.CanCloseDialog(beziehungVm, currentDialogService, true))
        {
            return;
        }

        // Restore original values then for existing db items
        beziehungVm.RestoreOriginalValues();

        // load names too, we need the values again to rebuild the binding here
        if (beziehungVm.IsNumber1)
        {
            // When IsNumber1 is true, the other party is on side 2. A person is looked up before a
            // Firma, each in its own short-lived context.
            if (beziehungVm.Person2 == null && beziehungVm.Person2ID.HasValue)
            {
                using var db = ConnectionManager.NewDataContext(nameof(this.OnCloseEditWindowClick));

                beziehungVm.Person2 = db.PersonenBase.AsNoTracking().SingleOrDefault(x =>
                    x.ID == beziehungVm.Person2ID);
            }
            else if (beziehungVm.Firma2 == null && beziehungVm.Firma2ID.HasValue)
            {
                using var db = ConnectionManager.NewDataContext(nameof(this.OnCloseEditWindowClick));

                beziehungVm.Firma2 = db.FirmenBase.AsNoTracking().SingleOrDefault(x =>
                    x.ID == beziehungVm.Firma2ID);
            }

            // Person2 takes priority over Firma2, and if both are null, null is passed.
            beziehungVm.UpdateNameGeschlecht(beziehungVm.Person2 ?? (object?)beziehungVm.Firma2);
        }
        else
        {
            // Mirror of the branch above for an item whose other party is on side 1.
            if (beziehungVm.Person1 == null && beziehungVm.Person1ID.HasValue)
            {
                using var db = ConnectionManager.NewDataContext(nameof(this.OnCloseEditWindowClick));

                beziehungVm.Person1 = db.PersonenBase.AsNoTracking().SingleOrDefault(x =>
                    x.ID == beziehungVm.Person1ID);
            }
            else if (beziehungVm.Firma1 == null && beziehungVm.Firma1ID.HasValue)
            {
                using var db = ConnectionManager.NewDataContext(nameof(this.OnCloseEditWindowClick));

                beziehungVm.Firma1 = db.FirmenBase.AsNoTracking().SingleOrDefault(x =>
                    x.ID == beziehungVm.Firma1ID);
            }

            beziehungVm.UpdateNameGeschlecht(beziehungVm.Person1 ?? (object?)beziehungVm.Firma1);
        }

        currentDialogService.Close(MessageResult.Cancel);
    }

    /// <summary>
    /// Builds an unsaved row with the owner on side 1 and opens the shared dialog on it. The item
    /// joins Beziehungen only on OK, so a cancelled dialog leaves nothing behind. The cast of Owner
    /// throws if it does not match OwnerType.
    /// </summary>
    private void AddItem()
    {
        Beziehungen neu;
        if (!this.IsOwnerFirma())
        {
            neu = new Beziehungen
            {
                Person1 = (PersonenBase)this.Owner,
                Person1ID = this.ReceivedParameters.OwnerId
            };
        }
        else
        {
            neu = new Beziehungen
            {
                Firma1 = (FirmenBase)this.Owner,
                Firma1ID = this.ReceivedParameters.OwnerId
            };
        }

        // Starts in Teilnehmer mode with no name, no Fallbezeichnung and no Geschlecht.
        var neuData = new BeziehungData(neu, TextboxWithChoosing.ContentModes.Teilnehmer, null, null);
        var neuVm = new BeziehungViewModel(this.Owner, neuData, this.Arten, this.ActionCommandExecuted);

        var dialogService = this.GetDialogService(BeziehungenViewModel.EditDialogName);

        // CurrentEditingItem is set only while the modal ShowDialog call runs, which is how the
        // button and Art handlers reach the item.
        this.CurrentEditingItem = neuVm;
        var result = dialogService.ShowDialog(this.DialogCommands, "Beziehung erstellen", neuVm);
        this.CurrentEditingItem = null;

        // If CanCloseDialog dropped the new item, it closed the dialog with Cancel, so the item is
        // not added here either.
        if (result.Id is not MessageResult.OK)
        {
            // User entered no valid data or cancelled
            return;
        }

        this.Beziehungen.Add(neuVm);
    }

    private void DeleteItem(BeziehungViewModel item)
    {
        // Only an explicit Yes deletes, and No is the default. A stored item is queued for
        // SaveData, while an item with ID 0 is only removed from the list.
        if (Msg.Show("Beziehung löschen", "Möchten sie die Beziehung wirklich löschen?",
                $"Sind Sie sicher, dass Sie die {item.Art} mit {item.Name} wirklich löschen möchten?",
                MsgButtons.Yes_No, MsgIcons.Dialog_Question, MsgResult.No) != MsgResult.Yes)
        {
            return;
        }

        if (item.ID != 0)
        {
            this.BeziehungenToDelete.Add(item.ID);
        }

        this.Beziehungen.Remove(item);
    }

    #endregion

    #region Commands

    public RelayCommand<string> ActionCommand
    {
        get => this.GetValue<RelayCommand<string>>();
        set => this.SetValue(value);
    }

    public RelayCommand<BeziehungViewModel> EditCommand
    {
        get => this.GetValue<RelayCommand<BeziehungViewModel>>();
        set => this.SetValue(value);
    }

    public RelayCommand<BeziehungViewModel> DeleteCommand
    {
        get => this.GetValue<RelayCommand<BeziehungViewModel>>();
        set => this.SetValue(value);
    }

    #endregion

    /// <summary>
    /// Dispatches on the action name. Add goes through ProtectView with write access. The three
    /// actions that change a Beziehungsart run only when ProtectCommand on EditArtPermissionId
    /// returns true. Cancelling an Art edit needs no check, and unknown names are ignored.
    /// </summary>
    private void ActionCommandExecuted(string actionName)
    {
        switch (actionName)
        {
            case "Add":
                PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, this.ReceivedParameters.ViewPermissionId,
                    this.ParentVm, this.AddItem);
                break;
            case "AddArt":
                if (PermissionManager.ProtectCommand(this.ReceivedParameters.ViewPermissionId,
                        this.ReceivedParameters.EditArtPermissionId, false))
                {
                    this.AddArtCommandExecuted();
                }

                break;
            case "SaveArt":
                if (PermissionManager.ProtectCommand(this.ReceivedParameters.ViewPermissionId,
                        this.ReceivedParameters.EditArtPermissionId, false))
                {
                    this.SaveArtCommandExecuted();
                }

                break;
            case "DeleteArt":
                if (PermissionManager.ProtectCommand(this.ReceivedParameters.ViewPermissionId,
                        this.ReceivedParameters.EditArtPermissionId, false))
                {
                    this.DeleteArtCommandExecuted();
                }

                break;
            case "CancelArtEditing":
                this.CancelArtCommandExecuted();
                break;
        }
    }

    /// <summary>
    /// A stored Beziehungsart (ID not 0) is reset to its saved values, and a new one is simply
    /// dropped. Either way, clearing EditArt ends the Art edit.
    /// </summary>
    private void CancelArtCommandExecuted()
    {
        var art = this.CurrentEditingItem!.EditArt!;

        if (art.ID != 0)
        {
            art.Reset();
        }

        this.CurrentEditingItem.EditArt = null;
    }

    /// <summary>
    /// Refuses while any other Beziehungen row uses the type; the current item's own row is
    /// excluded from the count, so a count of 2 means two other rows and nothing changes. After
    /// confirmation, the stored type is soft-deleted through TechDaten.DeletedNow.
    /// </summary>
    private void DeleteArtCommandExecuted()
    {
        var art = this.CurrentEditingItem!.EditArt!;

        using var db = ConnectionManager.NewDataContext(nameof(this.DeleteArtCommandExecuted));

        // Check if this type is used somewhere
        var count =
            db.Beziehungen.Count(
                x => x.BeziehungsartID == art.ID && x.ID != this.CurrentEditingItem!.ID);

        if (count > 0)
        {
            Msg.Show("Beziehungsart löschen", "Beziehungsart wird benutzt", $"Die Beziehungsart " +
                $"{this.CurrentEditingItem!.Art} wird bei {count} Beziehungen benutzt und kann daher nicht " +
                $"gelöscht werden.{Environment.NewLine}" +
                "Die Beziehungsart wurde bisher in keiner Beziehung benutzt und kann gefahrlos gelöscht werden.",
                MsgButtons.OK, MsgIcons.Dialog_Critical, MsgResult.None);
            return;
        }

        if (Msg.Show("Beziehungsart löschen", "Möchten Sie die gewählte Beziehungsart löschen?",
                "Die Beziehungsart '" + this.CurrentEditingItem!.Art + "' wird unwiderruflich gelöscht." +
                Environment.NewLine + "Diese Beziehungsart wurde bisher in keiner anderen " +
                $"Beziehung benutzt und kann gefahrlos gelöscht werden. Bitte beachten Sie, dass wenn Sie für die " +
                $"aktuelle Beziehung keine andere Beziehungsart auswählen, diese Beziehung ebenfalls gelöscht wird.",
                MsgButtons.OK_Cancel, MsgIcons.Info_32x32, MsgResult.Cancel) != MsgResult.OK)
        {
            return;
        }

        var dbart = db.Beziehungsarten.FirstOrDefault(x => x.ID == art.ID && !x.TechDaten.Geloescht);
        if (dbart != null)
        {
            dbart.TechDaten.DeletedNow();

            // Saving is retried in the same context for any answer except Cancel, including OK.
            // Cancel leaves Arten and the item unchanged.
            while (true)
            {
                try
                {
                    db.SaveChanges();
                    break;
                }
                catch (Exception ex)
                {
                    var result = Msg.Show("Beziehungsarten", "Fehler beim Löschen",
                        "Beim Löschen der Beziehungsart ist ein Fehler aufgetreten. Genauere Informationen entnehmen Sie " +
                        "den Details.", MsgButtons.OK_Cancel_Retry, MsgIcons.Dialog_Critical, MsgResult.Retry, ex);

                    if (result == MsgResult.Cancel)
                    {
                        return;
                    }
                }
            }
        }

        // The key is removed before GetArten is raised, so the item's list drops the type. With
        // ArtID null, CanCloseDialog will treat the Art as missing unless another one is chosen.
        this.Arten.Remove(art.ID);
        this.CurrentEditingItem.Changed("GetArten");

        this.CurrentEditingItem.EditArt = null;
        this.CurrentEditingItem.ArtID = null;

        // Clears the cached listing so the next LoadData reads the change.
        Listings.ClearCache(CachedListToClear.Beziehungsarten);
    }

    /// <summary>
    /// Checks Name and Bezeichnung1Männlich, then copies the edited fields onto the stored type,
    /// using a fresh context for each attempt. If the ID is missing, Single throws into the same
    /// retry prompt. Männlich fields are stored as an empty string when null, and Weiblich fields
    /// are copied as they are.
    /// </summary>
    private void SaveArtCommandExecuted()
    {
        var art = this.CurrentEditingItem!.EditArt!;

        if (string.IsNullOrWhiteSpace(art.Name))
        {
            Msg.Show("Beziehungsarten", "Bezeichnung fehlt",
                "Bitte geben Sie eine Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Dialog_Warning,
                MsgResult.None);
            return;
        }

        if (string.IsNullOrWhiteSpace(art.Bezeichnung1Männlich))
        {
            Msg.Show("Beziehungsarten", "Männlich/Neutrale Bezeichnung fehlt",
                "Bitte geben min. die erste neutrale Bezeichnung für die Beziehungsart ein.", MsgButtons.OK,
                MsgIcons.Dialog_Warning, MsgResult.None);
            return;
        }

        while (true)
        {
            try
            {
                using var db = ConnectionManager.NewDataContext(nameof(this.SaveArtCommandExecuted));

                var dbart = db.Beziehungsarten.Single(x => x.ID == art.ID);
                dbart.Name = art.Name;
                dbart.Bezeichnung1Männlich = art.Bezeichnung1Männlich ?? string.Empty;
                dbart.Bezeichnung2Männlich = art.Bezeichnung2Männlich ?? string.Empty;
                dbart.Bezeichnung1Weiblich = art.Bezeichnung1Weiblich;
                dbart.Bezeichnung2Weiblich = art.Bezeichnung2Weiblich;

                db.SaveChanges();
                // art.SaveChanges is only reached after the database write succeeds.
                art.SaveChanges();

                break;
            }
            catch (Exception ex)
            {
                var result = Msg.Show("Beziehungsarten", "Fehler beim Speichern",
                    "Beim Speichern der änderungen an der Beziehungsart ist ein Fehler aufgetreten, genauere" +
                    " Informationen entnehmen Sie der Details.", MsgButtons.OK_Cancel_Retry, MsgIcons.Dialog_Critical,
                    MsgResult.Retry, ex);

                // Any answer other than Cancel runs the whole attempt again.
                if (result is MsgResult.Cancel)
                {
                    return;
                }
            }
        }

        // Ends the Art edit, refreshes the item's type list and selects the saved type.
        this.CurrentEditingItem.EditArt = null;
        this.CurrentEditingItem.Changed("GetArten");
        this.CurrentEditingItem.ArtID = art.ID;
    }

    /// <summary>
    /// Uses the same checks as SaveArtCommandExecuted. The new type is added to the context once,
    /// and SaveChanges is retried in that same context until it succeeds or the user cancels.
    /// </summary>
    private void AddArtCommandExecuted()
    {
        var art = this.CurrentEditingItem!.EditArt!;

        if (string.IsNullOrWhiteSpace(art.Name))
        {
            Msg.Show("Beziehungsarten", "Bezeichnung fehlt",
                "Bitte geben Sie eine Bezeichnung für die Beziehungsart ein.", MsgButtons.OK, MsgIcons.Dialog_Warning,
                MsgResult.None);
            return;
        }

        if (string.IsNullOrWhiteSpace(art.Bezeichnung1Männlich))
        {
            Msg.Show("Beziehungsarten", "Männlich/Neutrale Bezeichnung fehlt",
                "Bitte geben min. die erste neutrale Bezeichnung für die Beziehungsart ein.", MsgButtons.OK,
                MsgIcons.Dialog_Warning, MsgResult.None);
            return;
        }

        var dbart = new Beziehungsarten
        {
            Name = art.Name,
            Bezeichnung1Männlich = art.Bezeichnung1Männlich ?? string.Empty,
            Bezeichnung1Weiblich = art.Bezeichnung1Weiblich,
            Bezeichnung2Männlich = art.Bezeichnung2Männlich ?? string.Empty,
            Bezeichnung2Weiblich = art.Bezeichnung2Weiblich
        };

        using var db = ConnectionManager.NewDataContext(nameof(this.AddArtCommandExecuted));
        db.Beziehungsarten.Add(dbart);

        while (true)
        {
            try
            {
                db.SaveChanges();

                // dbart.ID is the key produced by SaveChanges. Arten gets a CloneAndReset copy
                // under it, and the item then selects that ID.
                this.Arten.Add(dbart.ID, art.CloneAndReset(dbart.ID));
                this.CurrentEditingItem.Changed("GetArten");
                this.CurrentEditingItem.EditArt = null;
                this.CurrentEditingItem.ArtID = dbart.ID;

                Listings.ClearCache(CachedListToClear.Beziehungsarten);
                break;
            }
            catch (Exception ex)
            {
                var result = Msg.Show("Beziehungsarten", "Fehler beim Speichern",
                    "Beim Speichern der neuen Beziehungsart ist ein Fehler aufgetreten. Genauere Informationen " +
                    "entnehmen Sie den Details.", MsgButtons.OK_Cancel_Retry, MsgIcons.Dialog_Critical, MsgResult.Retry,
                    ex);

                if (result is MsgResult.Cancel)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Editing needs the same write access as adding, and the lambda delays EditItem until
    /// ProtectView allows it.
    /// </summary>
    private void EditCommandExecuted(BeziehungViewModel item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, this.ReceivedParameters.ViewPermissionId,
            this.ParentVm, () => this.EditItem(item));
    }

    /// <summary>
    /// The item is edited in place and the dialog result is ignored. After OK, SaveData picks up
    /// the changes through HasChanges. After Cancel, OnCloseEditWindowClick has already restored
    /// the original values.
    /// </summary>
    private void EditItem(BeziehungViewModel item)
    {
        var dialogService = this.GetDialogService(BeziehungenViewModel.EditDialogName);

        this.CurrentEditingItem = item;
        dialogService.ShowDialog(this.DialogCommands, "Beziehung bearbeiten", item);
        this.CurrentEditingItem = null;
    }

    /// <summary>
    /// Deleting is guarded by the same write-access check as adding and editing.
    /// </summary>
    private void DeleteCommandExecuted(BeziehungViewModel item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, this.ReceivedParameters.ViewPermissionId,
            this.ParentVm, () => this.DeleteItem(item));
    }
}
