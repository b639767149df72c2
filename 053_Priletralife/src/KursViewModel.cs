/*
 * Edits one course record in a WPF page. Setting DbEntry loads the extra settings from its
 * serialized Eigenschaften field into bindable properties, and WriteAdditionalProperties writes
 * them back. Course-book entries are fetched on a worker thread and grouped into day view models
 * in KwDateEntries. Their layout depends on KursbuchViewMode, and VisibleDays exposes what is
 * shown. Adding or editing an entry goes through a modal dialog loop that validates the input,
 * moves the entry to its day and saves it through the entry view model. A lock is held while an
 * existing entry is edited. The class also syncs order participants and applies one set of values
 * to several selected registrations.
 */
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Pages.Daten_und_Listen.KurseUnterrichte.ViewModels;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Priletra.life.ViewModels;
using Priletra.life.Zeiterfassung;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.Threading;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using qdb = Priletra.life.data;
using ent = Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
 public partial class KursViewModel : ViewModelBase, ISupportsProductSelection
 {
  /// <summary>
  /// Becomes the Thema of each course-book entry that StartAddKursbucheintrag creates itself.
  /// </summary>
  public const string DefaultThemeText = "Neuer Eintrag";

  /// <summary>
  /// These two buttons are passed to ShowDialog in EditKursbucheintragByDialog. The Id of the
  /// returned command decides whether the input is validated (OK) or the dialog flow ends (anything
  /// else).
  /// </summary>
  internal readonly UICommand OkDialogCommand;
  internal readonly UICommand CancelDialogCommand;

  private readonly KursePrintSettingsViewModel _PrintSettings;

  private static readonly System.Threading.Lock SynObject = new System.Threading.Lock();

  /// <summary>
  /// The owning page. ActionCommandExecuted, OnSelectedAuftragUnterrichtChanged and
  /// ConfirmKursbucheintragDialog call into it, so it has to be assigned before any of these run.
  /// </summary>
  public KurseUnterrichtePage Parent;

  /// <summary>
  /// Starts with no course record, so ReadAdditionalProperties has not run yet and Properties stays
  /// unset until DbEntry is first assigned.
  /// </summary>
  public KursViewModel()
  {
   _DbEntry = null;

   ActionCommand = new RelayCommand<String>(ActionCommandExecuted, ActionCommandCanExecute);

   OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
   CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

   // The print settings get this instance, so they see the same course data.
   _PrintSettings = new KursePrintSettingsViewModel(this);
  }

  public KursePrintSettingsViewModel PrintSettings
  {
   get { return _PrintSettings; }
  }


  private qdb.EntityClasses.Unterrichte _DbEntry;
  /// <summary>
  /// Assigning a record, including null, re-raises the properties derived from it. It then re-reads
  /// the extra settings, so every setting shown always belongs to the current record.
  /// </summary>
  public qdb.EntityClasses.Unterrichte DbEntry
  {
   get { return _DbEntry; }
   set
   {
    _DbEntry = value;
    Changed(nameof(DbEntry));
    Changed(nameof(IsInEditMode));
    Changed(nameof(LehrplanVisibility));
    Changed(nameof(ProduktId));

    ReadAdditionalProperties(value);
   }
  }

  public Ansichtstypen View { get; set; } = Ansichtstypen.AlleEinträge;



  public RelayCommand<String> ActionCommand { get; private set; }
  /// <summary>
  /// Only ADDAUFTRAGUNTERRICHT is enabled. DELAUFTRAGUNTERRICHT and unknown or null parameters
  /// report false, so the bound control stays disabled for them.
  /// </summary>
  private bool ActionCommandCanExecute(String Parameter)
  {
   if (Parameter == null) return false;

   switch (Parameter.ToString())
   {
    case "ADDAUFTRAGUNTERRICHT":
     return true;
    case "DELAUFTRAGUNTERRICHT":
     return false;
    default:
     return false;
   }
  }
  private void ActionCommandExecuted(String Parameter)
  {
   switch (Parameter.ToString())
   {
    case "ADDAUFTRAGUNTERRICHT":
     // AuftragID.Value throws InvalidOperationException when no order is set. Assigning through
     // DbEntry also resets the extra settings from the empty Eigenschaften of the new record.
     DbEntry = new Unterrichte() { Bezeichnung = "Auftragskursdaten", AuftragID = AuftragID.Value };
     // Runs after the new record is in place, so the page finishes its setup against the new
     // course.
     Parent.FinalizeUnterrichtInitialization();
     break;
    case "DELAUFTRAGUNTERRICHT":
     break;
    default:
     // Any parameter other than the two known ones ends here with an exception.
     throw new ArgumentException("KursViewModel::ActionCommandExecuted - Parameter " + Parameter + " not supported");
   }
  }

  public ObservableCollection<Unterrichte> AuftragUnterrichte { get; set; } = new ObservableCollection<Unterrichte>();

  private Unterrichte _SelectedAuftragUnterricht;
  public Unterrichte SelectedAuftragUnterricht
  {
   get { return _SelectedAuftragUnterricht; }
   set
   {
    // Records whether there was no previous selection. The first non-null selection after null
    // only stores the value and does not switch DbEntry. Later non-null changes do switch it, and
    // setting null never does.
    bool JustSet = _SelectedAuftragUnterricht == null;
    _SelectedAuftragUnterricht = value;
    Changed(nameof(SelectedAuftragUnterricht));

    if (!JustSet && value != null)
    {
     OnSelectedAuftragUnterrichtChanged();
    }
   }
  }
  private void OnSelectedAuftragUnterrichtChanged()
  {
   DbEntry = SelectedAuftragUnterricht;
   // The page is finalized for the selected order course after DbEntry has been replaced.
   Parent.FinalizeUnterrichtInitialization();
  }




  /// <summary>
  /// Holds the object from the last ReadAdditionalProperties call. WriteAdditionalProperties
  /// updates and serializes this same object, so Read has to have run for the record first. The
  /// DbEntry setter ensures this.
  /// </summary>
  UnterrichteEnhancedProperties Properties;
  internal void ReadAdditionalProperties(qdb.EntityClasses.Unterrichte OriginalItem)
  {
   // With no record, a null string is passed on to Deserialize.
   String serializedProperties = OriginalItem?.Eigenschaften;
   Properties = PropertyManager.Instance.Deserialize<UnterrichteEnhancedProperties>(serializedProperties);

   // The backing fields are written directly, so the MinPersonCount/MaxPersonCount setters and
   // their cross-checks are bypassed while loading. Each property is then notified.
   _NotAllowNullableLehrkraft = Properties.NotAllowNullableLehrkraft;
   _NotAllowNullableLeistung = Properties.NotAllowNullableLeistung;
   _Leistungsart = Properties.Leistungsart;
   _MinPersonCount = Properties.MinPersonCount;
   _MaxPersonCount = Properties.MaxPersonCount;
   _PersonCountCheckMode = Properties.PersonCountCheckMode;
   _AutomaticSyncEnabled = Properties.AutomaticSyncEnabled;

   Changed(nameof(NotAllowNullableLehrkraft));
   Changed(nameof(NotAllowNullableLeistung));
   Changed(nameof(Leistungsart));
   Changed(nameof(MinPersonCount));
   Changed(nameof(MaxPersonCount));
   Changed(nameof(PersonCountCheckMode));
   Changed(nameof(AutomaticSyncEnabled));
  }

  /// <summary>
  /// Copies the current property values into Properties and stores the serialized text in the
  /// record's Eigenschaften field. Only the in-memory record changes; nothing is saved here.
  /// </summary>
  internal void WriteAdditionalProperties(qdb.EntityClasses.Unterrichte OriginalItem)
  {
   Properties.NotAllowNullableLehrkraft = NotAllowNullableLehrkraft;
   Properties.NotAllowNullableLeistung = NotAllowNullableLeistung;
   Properties.Leistungsart = Leistungsart;
   Properties.MinPersonCount = MinPersonCount;
   Properties.MaxPersonCount = MaxPersonCount;
   Properties.PersonCountCheckMode = PersonCountCheckMode;
   Properties.AutomaticSyncEnabled = AutomaticSyncEnabled;

   String serializedProperties = PropertyManager.Instance.Serialize(Properties);
   OriginalItem.Eigenschaften = serializedProperties;
  }

  private Boolean _NotAllowNullableLehrkraft;
  public Boolean NotAllowNullableLehrkraft
  {
   get { return _NotAllowNullableLehrkraft; }
   set
   {
    _NotAllowNullableLehrkraft = value;
    Changed(nameof(NotAllowNullableLehrkraft));
   }
  }
  private Boolean _NotAllowNullableLeistung;
  public Boolean NotAllowNullableLeistung
  {
   get { return _NotAllowNullableLeistung; }
   set
   {
    _NotAllowNullableLeistung = value;
    Changed(nameof(NotAllowNullableLeistung));
   }
  }
  private Raldero.Types.Enums.Leistungsart _Leistungsart;
  public Raldero.Types.Enums.Leistungsart Leistungsart
  {
   get { return _Leistungsart; }
   set
   {
    _Leistungsart = value;
    Changed(nameof(Leistungsart));
   }
  }


  private int? _MinPersonCount;
  public int? MinPersonCount
  {
   get { return _MinPersonCount; }
   set
   {
    // A rejected value leaves the old value and sends no notification, so the binding keeps
    // showing the previous number.
    if (OnMinPersonCountChanging(value))
    {
     _MinPersonCount = value;
     Changed(nameof(MinPersonCount));
    }
   }
  }
  private Boolean OnMinPersonCountChanging(int? NewValue)
  {
   // The check runs only when both the new minimum and a maximum exist. A null on either side
   // disables it. Example: Max 8, new Min 10 gives the message and false; new Min 8 is accepted.
   Boolean MaxAvailable = NewValue.HasValue && MaxPersonCount.HasValue;

   if (MaxAvailable)
   {
    if (NewValue.Value > MaxPersonCount.Value)
    {
     Msg.Show("Validierung", "Angabe unzulässig", "Die Mindestanzahl übersteigt die maximale Anzahl der Tn.<br/><br/>Die Mindestanzahl darf nicht größer sein als die maximale Anzahl.<br/><br/>Der Vorgang wird nun abgebrochen.");
     return false;
    }
   }

   return true;
  }

  private int? _MaxPersonCount;
  public int? MaxPersonCount
  {
   get { return _MaxPersonCount; }
   set
   {
    if (OnMaxPersonCountChanging(value))
    {
     _MaxPersonCount = value;
     Changed(nameof(MaxPersonCount));
    }
   }
  }
  private Boolean OnMaxPersonCountChanging(int? NewValue)
  {
   // Mirror of the minimum check. Example: Min 5, new Max 3 is rejected; new Max 5 or null is
   // accepted.
   Boolean MinAvailable = NewValue.HasValue && MinPersonCount.HasValue;


   if (MinAvailable)
   {
    if (NewValue.Value < MinPersonCount.Value)
    {
     Msg.Show("Validierung", "Angabe unzulässig", "Die maximale Anzahl unterschreitet die Mindestanzahl der Tn.<br/><br/>Die maximale Tn-Anzahl darf nicht kleiner sein als die Mindestanzahl.<br/><br/>Der Vorgang wird nun abgebrochen.");
     return false;
    }
   }

   return true;
  }

  private UnterrichtePersonCountCheckModes? _PersonCountCheckMode;
  public UnterrichtePersonCountCheckModes? PersonCountCheckMode
  {
   get { return _PersonCountCheckMode; }
   set
   {
    if (OnPersonCountCheckModeChanging(value))
    {
     _PersonCountCheckMode = value;
     Changed(nameof(PersonCountCheckMode));
    }
   }
  }
  private Boolean OnPersonCountCheckModeChanging(UnterrichtePersonCountCheckModes? NewValue)
  {
   // Accepts every mode, so the setter always stores the value.
   return true;
  }


  private Boolean _AutomaticSyncEnabled;
  public Boolean AutomaticSyncEnabled
  {
   get { return _AutomaticSyncEnabled; }
   set
   {
    _AutomaticSyncEnabled = value;
    Changed(nameof(AutomaticSyncEnabled));
   }
  }

  /// <summary>
  /// The lock currently held for editing. It is handed back into DataManager.Lock on the next
  /// request and set to null by UnlockEntry.
  /// </summary>
  Managers.Data.TransactionLock Lock = null;
  /// <summary>
  /// The entry whose edit took the lock. UnlockEditedEntry releases the lock only for this entry,
  /// so the add flow, which takes no lock, never releases one.
  /// </summary>
  private KurseKursbuchEntryViewModel _LockedEditItem;


  /// <summary>
  /// Gibt an, ob der angegebene Wert der Kontrolle standhält.
  /// Bezieht die Anzahl an Tn der aktuellen Registrierung mit ein.
  /// </summary>
  internal Boolean CanPerformKursburcheintrag(Int32 TnCountToCheck)
  {
   // The minimum is checked before the maximum, and the first refusal stops the call. Example: Min
   // 4, Max 10, count 3 in block mode gives only the minimum message and false.
   if (!IsMinPersonCountValid(TnCountToCheck, $"Die minimale Tn-Anzahl des Unterrichts/Kurses von {MinPersonCount ?? 0} ist nicht erreicht.")) return false;
   if (!IsMaxPersonCountValid(TnCountToCheck, $"Die maximale Tn-Anzahl des Unterrichts/Kurses von {MaxPersonCount ?? 0} ist überschritten.")) return false;

   return true;
  }

  internal Boolean IsMaxPersonCountValid(Int32 TnCountToCheck, String MessageText)
  {
   Boolean Result = true;
   // Without a maximum or without a check mode, any count passes and no message is shown.
   if (MaxPersonCount.HasValue && PersonCountCheckMode.HasValue)
   {
    Result = IsMaxPersonCountValid(TnCountToCheck, MaxPersonCount.Value, PersonCountCheckMode.Value, MessageText);
   }
   return Result;
  }
  internal Boolean IsMinPersonCountValid(Int32 TnCountToCheck, String MessageText)
  {
   Boolean Result = true;
   // Without a minimum or without a check mode, any count passes.
   if (MinPersonCount.HasValue && PersonCountCheckMode.HasValue)
   {
    Result = IsMinPersonCountValid(TnCountToCheck, MinPersonCount.Value, PersonCountCheckMode.Value, MessageText);
   }
   return Result;
  }

  private Boolean IsMaxPersonCountValid(Int32 TnCountToCheck, Int32 MaxPersonCount, UnterrichtePersonCountCheckModes CheckMode, String MessageText)
  {
   Boolean Result;
   // Example: max 10, count 12. Block mode shows a warning and returns false. Warn mode returns
   // true only if the user picks Yes; No is the default. Any other mode throws. A count of exactly
   // 10 passes.
   if (TnCountToCheck > MaxPersonCount)
   {
    if (CheckMode == UnterrichtePersonCountCheckModes.BlockOnBytesEdit)
    {
     Msg.Show("Validierung", "Maximale Anzahl überschritten", $"{MessageText}<br/><br/>Der Vorgang wird nun abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
     Result = false;
    }
    else if (CheckMode == UnterrichtePersonCountCheckModes.WarnOnBytesEdit)
    {
     Result = Msg.Show("Validierung", "Maximale Anzahl überschritten", $"{MessageText}<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.YesNoDefaultNo, MsgIcons.Warning) == MsgResult.Yes;
    }
    else
    {
     throw new InvalidOperationException("KursViewModel::IsMaxPersonCountValid - Unkown CheckMode!");
    }
   }
   else
   {
    Result = true;
   }
   return Result;
  }
  private Boolean IsMinPersonCountValid(Int32 TnCountToCheck, Int32 MinPersonCount, UnterrichtePersonCountCheckModes CheckMode, String MessageText)
  {
   Boolean Result;
   // Example: min 4, count 3 takes the same block/warn/throw branches as the maximum check. A
   // count of 4 passes.
   if (TnCountToCheck < MinPersonCount)
   {
    if (CheckMode == UnterrichtePersonCountCheckModes.BlockOnBytesEdit)
    {
     Msg.Show("Validierung", "Mindestanzahl nicht erreicht", $"{MessageText}<br/><br/>Der Vorgang wird nun abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
     Result = false;
    }
    else if (CheckMode == UnterrichtePersonCountCheckModes.WarnOnBytesEdit)
    {
     Result = Msg.Show("Validierung", "Mindestanzahl nicht erreicht", $"{MessageText}<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.YesNoDefaultNo, MsgIcons.Warning) == MsgResult.Yes;
    }
    else
    {
     throw new InvalidOperationException("KursViewModel::IsMinPersonCountValid - Unkown CheckMode!");
    }
   }
   else
   {
    Result = true;
   }
   return Result;
  }

  /// <summary>
  /// Startet Dialog zum hinufügen eines Kursbucheintrages.
  /// </summary>
  /// <param name="SingleDayEntry">Tag, an dem der neue Eintrag erstellt wird.</param>
  public void StartAddKursbucheintrag(KursbuchSingleDayViewModel SingleDayEntry, KurseKursbuchEntryViewModel NewEntry = null)
  {
   // A caller can pass an entry it has prepared itself. Otherwise a new entry is built for the
   // given day.
   if (NewEntry == null)
   {
    var NewKlassenbuch = new UnterrichteKlassenbuch() { UnterrichtID = DbEntry.ID, Thema = DefaultThemeText };
    // Without a teacher on the course, the current user becomes the teacher.
    NewKlassenbuch.LehrkraftID = DbEntry.LehrkraftID ?? MainModule.ActUser.UserId;


    DateTime DatumVon = SingleDayEntry.Datum;
    // Start time is the day plus the current hour, minus one UE length. Example: UEMinutes 45 at
    // 14:20 gives 13:15. At 00:xx the result moves to 23:15 of the previous day, and that earlier
    // date is the one selected below.
    DatumVon = DatumVon.AddHours(System.DateTime.Now.Hour);
    DatumVon = DatumVon.AddMinutes(App.ClientDbSettings.UEMinutes * -1);

    NewEntry = new KurseKursbuchEntryViewModel(NewKlassenbuch, this);
    NewEntry.DatumVon = DatumVon;
    NewEntry.SelectedDatumVon = DatumVon;

    // Selects the day of the computed start time if that day is loaded. Otherwise the selection is
    // unchanged.
    EnsureSelectedDay(DatumVon.Date);
   }

   // No lock is taken here, since the new entry has no database row yet.
   EditKursbucheintragByDialog("Kursbucheintrag hinzufügen", NewEntry);

  }
  /// <summary>
  /// Startet Dialog zum bearbeiten eines Kursbucheintrages.
  /// </summary>
  public void StartEditKursbucheintrag(KurseKursbuchEntryViewModel Item)
  {
   // The lock is released when the dialog flow ends, not when this async call returns.
   LockEntry(Item);
   // Stored after locking, so the finally block in EditKursbucheintragByDialog can tell that this
   // item owns the lock.
   _LockedEditItem = Item;
   EditKursbucheintragByDialog("Kursbucheintrag bearbeiten", Item);
  }

  private void UnlockEditedEntry(KurseKursbuchEntryViewModel Item)
  {
   // A call for any other item does nothing, so another item's lock is kept.
   if (_LockedEditItem == Item)
   {
    _LockedEditItem = null;
    UnlockEntry();
   }
  }




  /// <summary>
  /// As an async void method it returns to the caller at the first await, and the dialog loop runs
  /// after that. Every way out, including Cancel and exceptions, passes through the finally block,
  /// which releases a lock taken by StartEditKursbucheintrag.
  /// </summary>
  public async void EditKursbucheintragByDialog(String Title, KurseKursbuchEntryViewModel Item)
  {
   try
   {
    SelectedKursbuchEntry = Item;
    var Dialog = GetDialogService("KursbucheintragEditDialog");
    Boolean? isLbrActive = null;
    if (AuftragID.HasValue)
    {
     // The order's flag is read only for order courses; otherwise null is passed to the edit view
     // model.
     isLbrActive = AufträgeManager.GetIsLbrActive(AuftragID.Value);
    }
    KursbucheintragEditViewModel EditItem = new KursbucheintragEditViewModel(Item, Inhalte, isLbrActive);
    // The linked Leistung is loaded before the dialog opens, so CanConfirmKursbucheintragDialog
    // can check HasLinkedLeistung.
    await EditItem.LoadLinkedLeistung();
    var OkHit = false;
    // The same EditItem is shown again after a failed check, so the user's input is kept for
    // correcting.
    while (!OkHit)
    {
     // Clears the busy indicator set after the previous OK before the dialog reappears.
     ClearBusy();
     switch (Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, Title, EditItem).Id)
     {
      case MessageResult.OK:
       SetBusy("Eintrag wird gespeichert...");
       // OK ends the loop only if every check passes. A false result shows the dialog again.
       OkHit = CanConfirmKursbucheintragDialog(Title, EditItem);
       break;
      default:
       // Cancel or closing the dialog leaves without saving. The finally block still runs.
       return;
     }

    }


    // Reached only after the checks passed.
    ConfirmKursbucheintragDialog(EditItem);
    ClearBusy();
    return;
   }
   finally
   {
    // Runs when the dialog flow ends, also on an error.
    UnlockEditedEntry(Item);
   }
  }

  private void ConfirmKursbucheintragDialog(KursbucheintragEditViewModel EditItem)
  {
   UnterrichteKlassenbuch NewDbEntry = EditItem.Entry.DbEntry;


   // ID 0 marks an entry that has no database row yet.
   Boolean IsNewEntry = NewDbEntry.ID == 0;
   KursbuchDayEntryViewModel EntryInView;
   // A new entry gets a fresh day view model. An existing one must be found exactly once among the
   // entries of the selected day; Single throws otherwise.
   if (IsNewEntry)
   {
    EntryInView = new KursbuchDayEntryViewModel(0);
    EntryInView.DbEntry = NewDbEntry;
    EntryInView.TechDaten = NewDbEntry.TechDaten;

   }
   else
   {
    //Holen des Klassenbucheintrages aus View dort kann der bearbeitet umherverschoben oder neu hinzugefügt werden.
    EntryInView = this.SelectedDay.Entries.Single(x => x.ID == NewDbEntry.ID);
   }

   ZeitraumType EntryTimeSpan = NewDbEntry.Zeitraum;

   //Wurde der Tag geändert, dann muss das Eintrag auf anderen Tag umgehängt werden.
   Boolean SelectdDayHasChanged = SelectedDay.Datum != EntryTimeSpan.Von.Value.Date;
   // Relocation is needed when the entry is new or its start date no longer matches the selected
   // day.
   if (IsNewEntry || SelectdDayHasChanged)
   {
    // A double day (weekend group) exists only in the week layout, so this flag tells the week
    // layout apart from the All layout.
    var VisibleDoubleDay = KwDateEntries.OfType<KursbuchDoubleDayViewModel>().Any();
    KursbuchSingleDayViewModel NewDay = AllDays
     .SingleOrDefault(x => x.Datum == EntryTimeSpan.Von.Value.Date);


    // A missing day is created only outside the week layout. In the week view a target date
    // outside the loaded days leaves NewDay null, and the entry then just disappears from the
    // view.
    if (NewDay == null && !VisibleDoubleDay)
    {
     NewDay = new KursbuchSingleDayViewModel(this, EntryTimeSpan.Von.Value.Date);
    }

    // Removed before being added elsewhere, so the entry never appears in two days.
    SelectedDay.Entries.Remove(EntryInView);
    if (NewDay != null)
    {
     // Outside the week layout, an old day left empty is dropped from the list. Week-layout days
     // stay in place even when they are empty.
     if (!VisibleDoubleDay && SelectedDay != NewDay && !SelectedDay.Entries.Any())
     {
      if (KwDateEntries.Contains(SelectedDay))
       KwDateEntries.Remove(SelectedDay);
     }

     // Added before the day itself is inserted into the list.
     NewDay.Entries.Add(EntryInView);

     // Only a newly created day has to be placed into KwDateEntries.
     if (!AllDays.Contains(NewDay))
     {
      //Suche anhand der Datumderzeit bereits vorhandenen früheren Tag.
      var ReferenceDay = KwDateEntries.OfType<KursbuchSingleDayViewModel>().FirstOrDefault(x => x.Datum < NewDay.Datum);
      // The All layout lists days in descending order, so the new day goes before the first
      // earlier day. Example: days 12, 10, 8 and new day 9; the first earlier day is 8, so the
      // result is 12, 10, 9, 8. With no earlier day it is appended.
      if (ReferenceDay == null) //Wenn kein frühere Tag vorhanden ist, dann wird was hinzugefügt.
      {
       KwDateEntries.Add(NewDay);
      }
      else //Wenn frühreres Datum als Relation vorhanden ist, dann wird neuer Tag davor eingefügt.
      {
       KwDateEntries.Insert(KwDateEntries.IndexOf(ReferenceDay), NewDay);
      }
     }

     // In single-day view the display follows the entry to its new day.
     if (KursbuchViewMode == KursbuchViewModes.Day)
     {
      SelectedDay = NewDay;
     }
    }
   }


   // The page is marked as saving until the callback's finally block resets the flag.
   Parent.SavePending = true;
   // The callback first applies the edited values to the view entry. It then ensures the
   // automatically created Leistung and saves the Leistung. SavePending is reset whether this
   // succeeds or fails.
   EntryInView.SaveData(async o =>
   {
    try
    {
     EntryInView.UpdateValues(NewDbEntry);
     //T-97428
     await EditItem.EnsureAutoCreateLeistungAsync();
     EditItem.SaveLeistung();
    }
    catch (Exception)
    {
     throw;
    }
    finally
    {
     Parent.SavePending = false;
    }
   });
  }

  /// <summary>
  /// Each failed check shows a message and returns false, which reopens the dialog. The
  /// out-of-period check returns false only if the user does not confirm with Yes.
  /// </summary>
  private Boolean CanConfirmKursbucheintragDialog(String Title, KursbucheintragEditViewModel EditItem)
  {
   UnterrichteKlassenbuch NewDbEntry = EditItem.Entry.DbEntry;

   //Überprüfung Zeitraum
   if (!NewDbEntry.Zeitraum.Von.HasValue || !NewDbEntry.Zeitraum.Bis.HasValue)
   {
    // Both start and end are required before any later check reads .Value.
    Msg.Show(Title, "Fehlende Angaben", "Der Zeitraum wurde nicht vollständig angegeben.<br/><br/>Geben Sie ein Datum, die Anfangs- und Endzeit des Unterrichts/Kurses an. Ohne diese Angaben kann der Eintrag nicht gespeichert werden.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
    return false;
   }
   else
   {
    //Wenn der Zeitraum über einem Tag geht, mach das Datum vom von identisch mit dem bis
    EditItem.EnsureSameDate();
   }

   //Überprüfung Zeitraum wird beendet vor Beginn.
   if (NewDbEntry.Zeitraum.Bis.Value < NewDbEntry.Zeitraum.Von.Value)
   {
    // Runs after EnsureSameDate has aligned the dates, so in effect only the two times are
    // compared.
    Msg.Show(Title, "Ungültiger Zeitraum", "Das Ende des Unterrichts/Kurses liegt vor dem Beginn.<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning);
    return false;
   }


   //Überprüfung Zeitraum außerhalb des Unterrichtzeitraumes.
   ZeitraumType UnterrichtZeitraum = this.DbEntry.Zeitraum;
   // Only dates are compared against the course period, and a null course end is open. Example:
   // course Bis is a day at 00:00 and the entry runs on that day 08:00–09:30; Bis.Date equals Bis,
   // so the check passes.
   Boolean Validation_ZeitraumFolging =
    (UnterrichtZeitraum.Von == null || UnterrichtZeitraum.Von.Value <= NewDbEntry.Zeitraum.Von.Value.Date) &&
    (UnterrichtZeitraum.Bis == null || UnterrichtZeitraum.Bis.Value >= NewDbEntry.Zeitraum.Bis.Value.Date);
   if (!Validation_ZeitraumFolging)
   {
    if (Msg.Show(Title, "Ungültiger Zeitraum", "Der Zeitraum des Eintrags liegt außerhalb des Unterrichtszeitraums.<br/><br/>Ignorieren Sie diese Meldung wird der Vorgang fortgesetzt oder brechen Sie den Vorgang ab um die Daten zu korrigieren.", MsgButtons.YesNoDefaultNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes)
    {
     return false;
    }
   }

   //Überprüfung Lehrkraft
   if (NotAllowNullableLehrkraft)
   {
    // Enforced only when the course setting makes the teacher mandatory.
    if (!NewDbEntry.LehrkraftID.HasValue)
    {
     Msg.Show(Title, "Fehlende Angabe", "Die Lehrkraft für diesen Kursbucheintrag wurde nicht angegeben.<br/><br/>In den Einstellungen des Unterrichts/Kurses wurde angegeben, dass die Lehrkraft eine Pflichtangabe ist.<br/><br/>Wählen Sie eine Lehrkraft aus oder brechen Sie den Vorgang ab.");
     return false;
    }
   }

   //T-97428
   //Überprüfung Leistung
   if (NotAllowNullableLeistung && !EditItem.HasLinkedLeistung && !EditItem.AutoCreateLeistung)
   {
    // A mandatory Leistung is also satisfied when the dialog will create one automatically on
    // save.
    Msg.Show(Title, "Fehlende Angabe", "Die Leistung für diesen Kursbucheintrag wurde nicht erfasst.<br/><br/>In den Einstellungen des Unterrichts/Kurses wurde angegeben, dass die Leistung eine Pflichtangabe ist.<br/><br/>Erfassen Sie eine Leistung oder brechen Sie den Vorgang ab.");
    return false;
   }

   return true;
  }

  /// <summary>
  /// If DataManager returns a lock with IsFakeLock, its reason is passed on to the entry via Lock.
  /// When no reason comes back, the entry is left unmarked.
  /// </summary>
  private void LockEntry(KurseKursbuchEntryViewModel Entry)
  {
   String lockReason = null;
   LockEntry(Entry.DbEntry, ref lockReason);
   if (!String.IsNullOrEmpty(lockReason))
    Entry.Lock(lockReason);
  }
  internal void LockEntry(UnterrichteKlassenbuch Entry, ref String LockReason)
  {
   // The current Lock is passed in and the returned one replaces it. The lock is requested on the
   // course record DbEntry.
   Lock = DataManager.Lock(DbEntry, $"Kursburch-Id {DbEntry.ID} bearbeiten", Lock);
   if (Lock.IsFakeLock)
   {
    LockReason = Lock.Reason;
   }
  }
  internal void UnlockEntry()
  {
   // Does nothing when no lock is held. Clearing Lock stops a second unlock of the same lock.
   if (Lock != null)
   {
    DataManager.Unlock(Lock);
    Lock = null;
   }
  }

  public Int32? ProduktId
  {
   // Null without a record. The setter needs a record.
   get { return DbEntry?.ProduktID; }
   set
   {
    DbEntry.ProduktID = value;
    Changed(nameof(ProduktId));
   }
  }

  public ent.TechDatenType TechDaten
  {
   get { return DbEntry?.TechDaten; }
  }

  private KurskategorieViewModel _kategorie;
  public KurskategorieViewModel Kategorie
  {
   get { return _kategorie; }
   set
   {
    _kategorie = value;
   }
  }
  public Boolean IsInEditMode
  {
   get
   {
    // True only for a record that already has a database ID.
    return DbEntry != null && DbEntry.ID != 0;
   }
  }
  //Eigenschaften der Klasse zu Unterrichte sind Ende


  //Eigenschaften der Klasse zu Unterrichte_Inhalte  Beginn
  public ObservableCollection<KurseInhalteViewModel> Inhalte { get; set; } = new ObservableCollection<KurseInhalteViewModel>();
  //Ende

  private ObservableCollection<KurseInhalteViewModel> _SelectedFilteredInhalte = new ObservableCollection<KurseInhalteViewModel>();
  //Eigenschaften der Klasse zu Unterrichte_TN_Reg  Beginn
  private ObservableCollection<KurseTnRegViewModel> _tnRegistrations = new ObservableCollection<KurseTnRegViewModel>();
  public ObservableCollection<KurseTnRegViewModel> TnRegistrations
  {
   get { return _tnRegistrations; }
   set
   {
    _tnRegistrations = value;
   }
  }

  private ObservableCollection<KurseTnRegViewModel> _SelectedTnRegs = new ObservableCollection<KurseTnRegViewModel>();
  public KurseTnRegViewModel SelectedTnReg
  {
   get { return _SelectedTnReg; }
   set
   {
    _SelectedTnReg = value;
    Changed(nameof(SelectedTnReg));
   }
  }
  private KurseTnRegViewModel _SelectedTnReg;
  public ObservableCollection<KurseTnRegViewModel> SelectedTnRegs
  {
   get { return _SelectedTnRegs; }
   set
   {
    _SelectedTnRegs = value;
    Changed(nameof(SelectedTnRegs));
   }
  }

  /// <summary>
  /// Single days first in list order, then both days of each double day. The result is a new list
  /// on each read, and it is not sorted by date. Reading it goes through the KwDateEntries getter,
  /// which may build the week layout.
  /// </summary>
  public IEnumerable<KursbuchSingleDayViewModel> AllDays
  {
   get
   {
    var Result = KwDateEntries.OfType<KursbuchSingleDayViewModel>().ToList();
    Result.AddRange(KwDateEntries.OfType<KursbuchDoubleDayViewModel>().Select(x => new[] { x.Day1, x.Day2 }).SelectMany(y => y));
    return Result;
   }
  }

  private ZeitraumType _LoadedTimespan;
  /// <summary>
  /// Inclusive range of the last load. LoadKursbuchEntries sets it one day before the exclusive end
  /// it receives.
  /// </summary>
  public ZeitraumType LoadedTimespan
  {
   get { return _LoadedTimespan; }
  }
  private KalenderwocheViewModel _SelectedKalenderwoche;
  public KalenderwocheViewModel SelectedKalenderwoche
  {
   get { return _SelectedKalenderwoche; }
   set
   {
    _SelectedKalenderwoche = value;
    Changed(nameof(SelectedKalenderwoche));

    // Uses the remembered base mode, so a week opened in single-day view still reloads.
    if (_OriginalKursbuchViewMode == KursbuchViewModes.CalendarWeek)
    {
     _KwDateEntries.Clear();
     Changed(nameof(VisibleDays));
     DateTime Day1 = _SelectedKalenderwoche.From;
     // The end is made exclusive. Example: From Monday and To the following Sunday give Day2 as
     // the next Monday, so all seven days load.
     DateTime Day2 = _SelectedKalenderwoche.To.AddDays(1); //grenze ausschließender Bereich
     LoadKursbuchEntries(Day1, Day2, null);
    }
    else if (KursbuchViewMode == KursbuchViewModes.Day)
    {
     // In single-day view that started from All or Userdefined, nothing is reloaded. A day is
     // created only when none is selected.
     if (_OriginalKursbuchViewMode == KursbuchViewModes.All || _OriginalKursbuchViewMode == KursbuchViewModes.Userdefined)
     {
      if (SelectedDay == null)
      {
       SelectedDay = new KursbuchSingleDayViewModel(this, SelectedKursbuchDatum);
      }
     }
    }
   }
  }

  /// <summary>
  /// Loads this course's live course-book entries that start in the range (the "All" view takes
  /// every entry), with teacher and content section, as day entries; runs on the worker thread,
  /// so an exception is returned as the result. Param holds MinDateInclusive and MaxDateExclusive.
  /// </summary>
  private object LoadKursbuchEntriesDo(object param)
  {
   try
   {
    // The range arrives as an object array from LoadKursbuchEntries: index 0 is the start
    // (inclusive), index 1 is the end (exclusive).
    var Range = (object[])param;
    var Von = (DateTime)Range[0];
    var Bis = (DateTime)Range[1];
    bool Alle = KursbuchViewMode == KursbuchViewModes.All;
    using var db = ConnectionManager.NewDataContext("KursViewModel::LoadKursbuchEntries");
    // Reads without tracking, in a short-lived context. Entries must belong to this course, must
    // not be deleted and must have a start. The date range applies to the start only, and it is
    // ignored in the All view.
    return db.UnterrichteKlassenbuch.AsNoTracking()
     .Include(x => x.Lehrkraft).ThenInclude(x => x.User)
     .Include(x => x.InhalteBezug)
     .Where(x => x.UnterrichtID == DbEntry.ID && x.TechDaten.Geloescht == false && x.Zeitraum.Von != null && (Alle || (x.Zeitraum.Von >= Von && x.Zeitraum.Von < Bis)))
     .ToArray()
     .Select(x => new KursbuchDayEntryViewModel(x.ID)
     {
      DbEntry = x,
      Zeitraum = x.Zeitraum,
      Titel = x.Thema,
      Inhalt = x.Eintrag,
      Abschnitt = x.InhalteBezug?.Abschnitt,
      Abschnittsname = x.InhalteBezug?.Abschnittsname,
      LehrkraftKürzel = x.Lehrkraft?.User?.Kürzel,
      LehrkraftName = x.Lehrkraft?.Name,
      Status = x.Status,
      Bemerkungen = x.Bemerkungen,
      UE = x.UE,
      TechDaten = x.TechDaten,
     })
     .ToArray();
   }
   catch (Exception ex)
   {
    // Errors go back as the result because this runs on the worker thread. The dispatcher callback
    // rethrows them.
    return ex;
   }
  }

  /// <summary>
  /// Ladet die Kursbucheinträge aus der Datenbank und legt die Zeiten Einträge neu an.
  /// </summary>
  /// <param name="MinDateInclusive">Kalenderwoche- bzw. Ansichtsbereich beginn, inklusiv.</param>
  /// <param name="MaxDateExclusive">Kalenderwoche- bzw. Ansichtsbereich ende, exklusiv.</param>
  public void LoadKursbuchEntries(DateTime MinDateInclusive, DateTime MaxDateExclusive, Action Action)
  {
   Mouse.OverrideCursor = Cursors.Wait;

   // Example: an exclusive end of the next Monday is stored as Sunday.
   _LoadedTimespan = new ZeitraumType(MinDateInclusive, MaxDateExclusive.AddDays(-1)); //ausschließende Grenze
   Changed(nameof(LoadedTimespan));


   //** Erweiterung und Ändern des Ladeverhaltens wegen der enorm wachsenden Anzahl bzw. die bisherige Wartezeit ist zu umständlich.
   System.DateTime LoadDatum = SelectedKursbuchDatum.Date;
   // The selected date is recorded before the worker starts, so a result that arrives after the
   // date was changed can be recognised.
   ThreadHelper.BeginAsyncThenDispatcher((param) =>
   {
    return LoadKursbuchEntriesDo(param);
   }, (param) =>
   {
    // Exceptions from the worker are rethrown here on the UI thread.
    if (param is Exception)
     throw (Exception)param;

    var Result = (IEnumerable<KursbuchDayEntryViewModel>)param;
    // If the selected date changed meanwhile, the result is dropped. The cursor reset and Action
    // below then do not run.
    if (LoadDatum == SelectedKursbuchDatum.Date) //Überprüfung ob der Datum der Anfrage jetziger Datum ist, wenn nicht, dann hat der user eine neue Anfrage gestartet und Load ignorieren
    {
     // After this clear, the first AllDays read outside All/Userdefined rebuilds the week layout
     // through the KwDateEntries getter while the list is empty. The loop below then only adds
     // days that the layout lacks.
     _KwDateEntries.Clear();
     if (KursbuchViewMode == KursbuchViewModes.All)
     {
      // Newest first, so days are created and appended in descending date order.
      foreach (KursbuchDayEntryViewModel Item in Result.OrderByDescending(x => x.Zeitraum.Von.Value)) //nach Datum absteigend.
      {
       var CheckDate = Item.Zeitraum.Von.Value.Date;
       // Groups the entries by calendar date and creates a day the first time its date appears.
       KursbuchSingleDayViewModel Day = AllDays.SingleOrDefault(x => x.Datum.Date == CheckDate);
       if (Day == null)
       {
        Day = new KursbuchSingleDayViewModel(this, CheckDate);
        _KwDateEntries.Add(Day);
       }
       Day.Entries.Add(Item); //fügt relativ zum Datum hinzu.
      }
     }
     else
     {
      //Hinzufügen aller Tage aus der Datenbank in den Datenbereich oder ersetzen bzw. anpassungen vornehmen.
      Int32 MaxDays = ((MaxDateExclusive - MinDateInclusive).Days - 1); //entspricht die maximal mögliche Setzung an Tagen.
      // Example: a seven-day range gives MaxDays 6, so i runs 0..6 and covers every day.
      for (int i = 0; i <= MaxDays; i++)
      {
       DateTime CheckDate = MinDateInclusive.AddDays(i).Date;
       KursbuchSingleDayViewModel Item = AllDays.SingleOrDefault(x => x.Datum.Date == CheckDate);
       if (Item == null)
       {
        //Hinzufügen von fehlenden Tagen, einmal als Einzeltag, einmal als gruppierter Doppeltag, 
        //Logik: Samstag und Sonntag werden als gruppierter Doppeltag dargestellt.
        switch (CheckDate.DayOfWeek)
        {
         // A missing Saturday brings the Sunday with it as one double day.
         case DayOfWeek.Saturday:
          _KwDateEntries.Add(new KursbuchDoubleDayViewModel(this, CheckDate, CheckDate.AddDays(1)));
          break;
         // A Sunday is added only when the range starts on it, paired with the Saturday before.
         // Otherwise its Saturday has already created it.
         case DayOfWeek.Sunday:
          //Nur zu Beginn des Ladedatenbereiches den Doppeltag hinzufügen, ansonsten ist der Sonntag bereits mit dem Samstag angelegt.
          if (CheckDate == MinDateInclusive)
          {
           _KwDateEntries.Add(new KursbuchDoubleDayViewModel(this, CheckDate.AddDays(-1), CheckDate));
          }
          break;
         default:
          _KwDateEntries.Add(new KursbuchSingleDayViewModel(this, CheckDate));
          break;
        }
       }
       // Every date in the range now exists in AllDays. Single throws if a date appears twice.
       Item = AllDays.Single(x => x.Datum.Date == CheckDate);
       // Each entry goes to the day of its start date.
       foreach (KursbuchDayEntryViewModel ItemToMove in Result.Where(x => x.Zeitraum.Von.Value.Date == Item.Datum.Date).ToArray())
       {
        Item.Entries.Add(ItemToMove); //fügt relativ zum Datum hinzu.
       }
      }
     }
     // Reselects the day of the selected date, now that the days are rebuilt.
     EnsureSelectedDay(SelectedKursbuchDatum.Date);
     Mouse.OverrideCursor = null;
     if (Action != null)
     {
      Action();
     }
    }
   }, new object[] { MinDateInclusive, MaxDateExclusive });
  }
  public DateTime SelectedKursbuchDatum
  {
   get { return _SelectedKursbuchDatum; }
   set
   {
    // The time part is dropped, so comparisons with day dates hold.
    _SelectedKursbuchDatum = value.Date;
    Changed(nameof(SelectedKursbuchDatum));
   }
  }
  private DateTime _SelectedKursbuchDatum = DateTime.Now;


  public Boolean IsDatumFocused
  {
   get
   {
    return _IsDatumFocused;
   }
   set
   {
    //Wenn value false ist, soll immer in den else-Zweig kommen bzw. der Bool-Property:_IsDatumFocused auf false setzen.
    //Wenn value true ist, soll wie aus der Grunddefinition der ansonsten im if-Zweig.
    _IsDatumFocused = false;
    // Setting true always sends a false notification first and then true, so a view that reacts to
    // the change sees one even when the value was already true.
    Changed(nameof(IsDatumFocused));
    if (value)
    {
     _IsDatumFocused = value;
     Changed(nameof(IsDatumFocused));
    }
   }
  }
  Boolean _IsDatumFocused;

  /// <summary>
  /// Sucht zum eingegebenen und gültigen Datum die entsprechende Kalenderwoche raus und lädt die Tagen nur bei der Änderung des Referenzbereiches der Kalenderwoche und vom Kursbuchdatum neu ein.
  /// Ansonsten wird auch das ausgewählte Tag geändert, wenn der neu eingegebene Datum innerhalb der gewählten Kalenderwoche-Einträgen befindet.
  /// </summary>
  public void ApplyKursbuchDatum(Boolean AlwaysStartLoading = false)
  {
   // Null when the selected date is not among the loaded days.
   SelectedDay = AllDays.SingleOrDefault(x => x.Datum == SelectedKursbuchDatum);
   // Setting the week starts a reload in week mode. This is done when forced, when no week is set,
   // or when the date lies outside the loaded days.
   if (AlwaysStartLoading || SelectedKalenderwoche == null || SelectedDay == null)
   {
    SelectedKalenderwoche = GetKalenderWeekByDate(SelectedKursbuchDatum);
   }
  }

  private readonly ObservableCollection<ViewModelBase> _KwDateEntries = new ObservableCollection<ViewModelBase>();
  /// <summary>
  /// Property für den Datenteil im Kursbuch, enthält die Tage und Gruppierung innerhalb der Kalenderwoche bzw. die einzelnen Tage mit den Klassenbucheinträgen.
  /// </summary>
  public ObservableCollection<ViewModelBase> KwDateEntries
  {
   get
   {
    // The week layout is built only when the list is empty, a week is selected and the mode is not
    // All or Userdefined.
    if (!_KwDateEntries.Any() && SelectedKalenderwoche != null && (KursbuchViewMode != KursbuchViewModes.All && KursbuchViewMode != KursbuchViewModes.Userdefined))
    {
     //Generieren der zusammenhängenden Tage für die jeweilige Kalenderwoche erst bei erstmaligem Zugriff, um unnötige Generierung zu ersparen.
     DateTime Day1 = SelectedKalenderwoche.From;
     // Depends on the To value of the week.
     Int32 MaxDays = (SelectedKalenderwoche.To - Day1).Days - 1; //entspricht die maximal mögliche Setzung an Tagen.
     for (int i = 0; i <= MaxDays; i++)
     {
      switch (i)
      {
       // Weekdays are placed so that, read two at a time, Monday pairs with Thursday, Tuesday with
       // Friday and Wednesday with the weekend. After Thursday is inserted at 1 and Friday at 3,
       // the order is Mo, Do, Di, Fr, Mi, then Sa/So.
       case 0: //Montag
       case 1:
       case 2:
        //Immer von Montag bis einschließlich Mittwoch einzeln aneinandergereiht.
        _KwDateEntries.Add(new KursbuchSingleDayViewModel(this, Day1.AddDays(i)));
        break;
       case 3: //Donnerstag
                //Donnerstag neben den Montag einfügen.
        _KwDateEntries.Insert(1, new KursbuchSingleDayViewModel(this, Day1.AddDays(i)));
        break;
       case 4: //Freitag
                //Freitag neben den Dienstag einfügen.
        _KwDateEntries.Insert(3, new KursbuchSingleDayViewModel(this, Day1.AddDays(i)));
        break;
      }

      //Samstag und Sonntag als gruppierte Tage ans Ende anschließen.
      if (i == 5 || i == 6)
      {
       // Each of i = 5 and i = 6 adds a double day of that day and the next. How many are added
       // depends on the length of the week.
       _KwDateEntries.Add(new KursbuchDoubleDayViewModel(this, Day1.AddDays(i), Day1.AddDays(i + 1)));
      };
     }
    }
    return _KwDateEntries;
   }
  }

  /// <summary>
  /// Gibt anhand des gültigen Datums die Kalenderwoche zurück.
  /// </summary>
  public KalenderwocheViewModel GetKalenderWeekByDate(DateTime Datum)
  {
   // Only From and WeekNo are set on the returned week.
   var CheckDate_CalendarWeek = DateTimeHelper.GetCalendarWeek(Datum.Date);
   var CheckDate_KwMondayDate = DateTimeHelper.GetMondayDate(Datum.Date);
   var NewKw = new KalenderwocheViewModel() { From = CheckDate_KwMondayDate, WeekNo = CheckDate_CalendarWeek };
   return NewKw;
  }




  public List<KurseKursbuchViewModel> KursbuchUnfilteredList { get; set; } = new List<KurseKursbuchViewModel>();


  public List<KurseKursbuchViewModel> KursbuchEinträge
  {
   get
   {
    return KursbuchUnfilteredList;
   }
  }
  public Visibility HasNotKursbucheinträgeVisibility
  {
   get
   {
    // Visible while there is no date group.
    if (!KursbuchUnfilteredList.Any())
     return Visibility.Visible;

    return Visibility.Collapsed;
   }
  }

  public void AddKursbuchEntry(KurseKursbuchEntryViewModel Entry)
  {
   // Entries are grouped by the date of their start. The first entry on a date creates the group,
   // and only then are the list properties notified.
   var DatumKursbucheintrag = KursbuchUnfilteredList.Where(x => x.Datum == Entry.DbEntry.Zeitraum.Von.Value.Date).FirstOrDefault();
   if (DatumKursbucheintrag == null)
   {
    DatumKursbucheintrag = new KurseKursbuchViewModel(Entry.DbEntry.Zeitraum.Von.Value.Date, this);
    KursbuchUnfilteredList.Add(DatumKursbucheintrag);
    Changed(nameof(KursbuchEinträge));
    Changed(nameof(HasNotKursbucheinträgeVisibility));
   }
   DatumKursbucheintrag.KursbuchEntrys.Add(Entry);
  }
  public void RemoveSelectedKursbucheintrag()
  {
   // The entry is looked up by its start date. If no group matches, nothing is removed and the
   // selection is kept.
   var DatumKursbucheintrag = KursbuchUnfilteredList.Where(x => x.Datum == SelectedKursbuchEntry.DbEntry.Zeitraum.Von.Value.Date).FirstOrDefault();
   if (DatumKursbucheintrag != null)
   {
    DatumKursbucheintrag.KursbuchEntrys.Remove(SelectedKursbuchEntry);
    if (!DatumKursbucheintrag.KursbuchEntrys.Any())
    {
     // A group left empty is removed.
     KursbuchUnfilteredList.Remove(DatumKursbucheintrag);
     Changed(nameof(KursbuchEinträge));
     Changed(nameof(HasNotKursbucheinträgeVisibility));
    }
    SelectedKursbuchEntry = null;
   }
  }

  private KurseKursbuchEntryViewModel _SelectedKursbuchEntry;
  public KurseKursbuchEntryViewModel SelectedKursbuchEntry
  {
   get { return _SelectedKursbuchEntry; }
   set
   {
    // Going through null first produces two notifications, so re-selecting the same item still
    // reaches the view.
    _SelectedKursbuchEntry = null;
    Changed(nameof(SelectedKursbuchEntry));
    _SelectedKursbuchEntry = value;
    Changed(nameof(SelectedKursbuchEntry));
   }
  }



  //**********Übernahme der Inhalte, Beginn
  public ObservableCollection<KurseInhalteViewModel> SelectedFilteredInhalte
  {
   get { return _SelectedFilteredInhalte; }
   set
   {
    _SelectedFilteredInhalte = value;
    Changed(nameof(SelectedFilteredInhalte));
   }
  }
  private KurseInhalteViewModel _SelectedInhalt;
  public KurseInhalteViewModel SelectedInhalt
  {
   get { return _SelectedInhalt; }
   set
   {
    _SelectedInhalt = value;
    Changed(nameof(SelectedInhalt));
   }
  }
  //**********Übernahme der Inhalte Ende 

  /// <summary>
  /// An order course takes the order's participants: each live registration of the order that is
  /// not yet in the course gets a course registration (with the documentation taken over), added
  /// to db, which the caller saves, and to TnRegistrations.
  /// </summary>
  internal void SyncAuftragTn(qdb.QlDataContext db)
  {
   // IDs of participant histories that are already registered. Add returning false below skips
   // both existing ones and duplicates.
   var Registered = TnRegistrations.Select(x => x.DbEntry.TeilnahmeverlaufID).ToHashSet();
   foreach (var TnvId in db.Teilnahmeverlauf.Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false).Select(x => x.ID).ToArray())
   {
    // Example: registered {5} and the order yields 5 and 7; only 7 gets a registration.
    if (!Registered.Add(TnvId))
     continue;
    // New registrations carry the documentation over. They are only added to the context and are
    // saved by the caller.
    var Reg = new UnterrichteTnReg() { Unterricht = DbEntry, TeilnahmeverlaufID = TnvId, ÜbernahmeDoku = true, TechDaten = new TechDatenType() };
    db.UnterrichteTnReg.Add(Reg);
    TnRegistrations.Add(new KurseTnRegViewModel(Reg));
   }
  }

  public void Clear()
  {
   Inhalte.Clear();
   TnRegistrations.Clear();
   KursbuchUnfilteredList.Clear();
   SelectedDay = null;
   // Goes through the getter, which may first rebuild the week layout before the list is emptied.
   KwDateEntries.Clear();
   AuftragUnterrichte.Clear();
   Changed(nameof(KursbuchEinträge));

  }

  #region Multioperation von Einträgen
  private Boolean _StatusIsExpanded;
  public Boolean StatusIsExpanded
  {
   get { return _StatusIsExpanded; }
   set
   {
    _StatusIsExpanded = value;
    Changed(nameof(StatusIsExpanded));
   }
  }

  private Int32 _MultioperationStatus;
  public Int32 MultioperationStatus
  {
   get { return _MultioperationStatus; }
   set
   {
    _MultioperationStatus = value;
    Changed(nameof(MultioperationStatus));
   }
  }

  private Boolean _ÜbernahmeIsExpanded;
  public Boolean ÜbernahmeIsExpanded
  {
   get { return _ÜbernahmeIsExpanded; }
   set
   {
    _ÜbernahmeIsExpanded = value;
    Changed(nameof(ÜbernahmeIsExpanded));
   }
  }


  private Boolean _übernahme;
  public Boolean Übernahme
  {
   get { return _übernahme; }
   set
   {
    _übernahme = value;
    Changed(nameof(Übernahme));
   }
  }
  private Boolean _ZeitraumIsExpanded;
  public Boolean ZeitraumIsExpanded
  {
   get { return _ZeitraumIsExpanded; }
   set
   {
    _ZeitraumIsExpanded = value;
    Changed(nameof(ZeitraumIsExpanded));
   }
  }


  private ZeitraumType _MultioperationZeitraum = new ZeitraumType();
  public ZeitraumType MultioperationZeitraum
  {
   get { return _MultioperationZeitraum; }
   set
   {
    _MultioperationZeitraum = value;
    Changed(nameof(MultioperationZeitraum));
   }
  }

  private Boolean _BemerkungenIsExpanded;
  public Boolean BemerkungenIsExpanded
  {
   get { return _BemerkungenIsExpanded; }
   set
   {
    _BemerkungenIsExpanded = value;
    Changed(nameof(BemerkungenIsExpanded));
   }
  }

  private String _MultioperationBemerkung;
  public String MultioperationBemerkung
  {
   get { return _MultioperationBemerkung; }
   set
   {
    _MultioperationBemerkung = value;
    Changed(nameof(MultioperationBemerkung));
   }
  }

  private Boolean _overrideOldValues = true;
  public Boolean OverrideOldValues
  {
   get { return _overrideOldValues; }
   set
   {
    _overrideOldValues = value;
    Changed(nameof(OverrideOldValues));
   }
  }


  public void ClearMultiOpersationValues()
  {
   StatusIsExpanded = false;
   MultioperationStatus = 0;
   ÜbernahmeIsExpanded = false;
   Übernahme = false;
   ZeitraumIsExpanded = false;
   // Assigning null before the new instance makes two changes, so bindings drop the old period
   // object.
   MultioperationZeitraum = null;//T-76168
   MultioperationZeitraum = new ZeitraumType();
   BemerkungenIsExpanded = false;
   MultioperationBemerkung = String.Empty;
   OverrideOldValues = true;
  }

  public void AcceptMultiOperationToSelectedTn()
  {
   // Each selected registration gets the expanded sections. Status and Übernahme are written only
   // when existing values may be overwritten.
   foreach (KurseTnRegViewModel Item in SelectedTnRegs.OfType<KurseTnRegViewModel>())
   {
    UnterrichteTnReg TnReg = Item.DbEntry;
    if (StatusIsExpanded && OverrideOldValues)
    {
     TnReg.Status = MultioperationStatus;
    }

    if (ÜbernahmeIsExpanded && OverrideOldValues)
    {
     TnReg.ÜbernahmeDoku = Übernahme;
    }

    if (ZeitraumIsExpanded)
    {
     // Without overwrite, the period is set only where the start or the end is missing. A new
     // instance is assigned, so registrations do not share MultioperationZeitraum.
     if (OverrideOldValues || (!TnReg.AbweichenderZeitraum.Von.HasValue | !TnReg.AbweichenderZeitraum.Bis.HasValue))
     {
      TnReg.AbweichenderZeitraum = new ZeitraumType() { Von = MultioperationZeitraum.Von, Bis = MultioperationZeitraum.Bis };

     }
    }
    if (BemerkungenIsExpanded)
    {
     // Without overwrite, only empty remarks are filled.
     if (OverrideOldValues || String.IsNullOrEmpty(TnReg.Bemerkungen))
     {
      TnReg.Bemerkungen = MultioperationBemerkung;
     }
    }
   }
  }
  #endregion
  private KursbuchSingleDayViewModel _SelectedDay;
  private KursbuchViewModes _OriginalKursbuchViewMode;

  /// <summary>
  /// The view toggles between the week and All layouts. All loads the full date range and passes
  /// ClearBusy as the completion action.
  /// </summary>
  public void SwitchKursbuchView()
  {
   _KwDateEntries.Clear();
   if (KursbuchViewMode == KursbuchViewModes.CalendarWeek)
   {
    SetBusy("Kursbucheinträge werden geladen...");
    KursbuchViewMode = KursbuchViewModes.All;
    // With the All mode set, the date filter is ignored in the query anyway.
    DateTime Day1 = DateTime.MinValue;
    DateTime Day2 = DateTime.MaxValue;
    LoadKursbuchEntries(Day1, Day2, ClearBusy);
   }
   else
   {
    KursbuchViewMode = KursbuchViewModes.CalendarWeek;
    // Forcing a reload rebuilds the week around the selected date.
    ApplyKursbuchDatum(true);
   }
  }
  public void SwitchKursbuchView(KursbuchSingleDayViewModel Day)
  {
   // Toggles single-day view. Leaving it restores the base mode remembered by the KursbuchViewMode
   // setter.
   SelectedDay = Day;
   if (KursbuchViewMode == KursbuchViewModes.Day)
   {
    KursbuchViewMode = _OriginalKursbuchViewMode;
   }
   else
   {
    KursbuchViewMode = KursbuchViewModes.Day;
   }
  }

  public KursbuchSingleDayViewModel SelectedDay
  {
   get { return _SelectedDay; }
   set
   {
    _SelectedDay = value;
    Changed(nameof(SelectedDay));
    Changed(nameof(VisibleDays));
    // Selecting a day moves SelectedKursbuchDatum to its date. Null keeps the date.
    if (value != null)
    {
     SelectedKursbuchDatum = value.Datum;
    }
   }
  }
  public KursbuchViewModes KursbuchViewMode
  {
   get
   {
    return _KursbuchViewMode;
   }

   set
   {
    // Day and Userdefined are not remembered as the base mode, so leaving single-day view returns
    // to CalendarWeek or All.
    switch (value)
    {
     case KursbuchViewModes.Day:
     case KursbuchViewModes.Userdefined:
      //Diese Modes für originalview nicht uebernehmen
      break;
     default:
      _OriginalKursbuchViewMode = value;
      break;
    }


    _KursbuchViewMode = value;
    Changed(nameof(KursbuchViewColumns));
    Changed(nameof(KursbuchViewMode));
    Changed(nameof(VisibleDays));
    // Entering single-day view makes every day re-evaluate NewEntryLinkVisibility.
    if (value == KursbuchViewModes.Day)
    {
     foreach (KursbuchSingleDayViewModel sigvm in AllDays)
     {
      sigvm.Changed(nameof(KursbuchSingleDayViewModel.NewEntryLinkVisibility));
     }
    }
   }
  }

  public int KursbuchViewColumns
  {
   get
   {
    // Two columns only for the week layout. Any unlisted mode gives 0.
    return KursbuchViewMode switch
    {
     KursbuchViewModes.CalendarWeek => 2,
     KursbuchViewModes.All => 1,
     KursbuchViewModes.Userdefined => 1,
     KursbuchViewModes.Day => 1,
     _ => 0
    };
   }
  }


  private KursbuchViewModes _KursbuchViewMode;
  public ObservableCollection<ViewModelBase> VisibleDays
  {
   get
   {
    ObservableCollection<ViewModelBase> Result = null;
    // The week mode reads through the getter, which may build the layout. All and Userdefined use
    // the list as loaded. Day wraps the selected day in a new one-item collection. Other modes
    // give null.
    switch (KursbuchViewMode)
    {
     case KursbuchViewModes.CalendarWeek:
      Result = KwDateEntries;
      break;
     case KursbuchViewModes.Day:
      Result = new ObservableCollection<ViewModelBase>(new KursbuchSingleDayViewModel[] { SelectedDay });
      break;
     case KursbuchViewModes.All:
     case KursbuchViewModes.Userdefined:
      Result = _KwDateEntries;
      break;
    }
    return Result;
   }
  }

  /// <summary>
  /// Bezieht denn derzeit angezeigten Tag im Kursbuch.
  /// </summary>
  public KursbuchDayEntryViewModel SelectedKursbuchDayEntry { get; set; } = null;

  public void EnsureSelectedDay(DateTime Date)
  {
   // Does nothing if the date is not loaded. Single throws if it appears twice.
   KursbuchSingleDayViewModel Day = AllDays.SingleOrDefault(x => x.Datum.Date == Date);
   if (Day != null)
   {
    SelectedDay = Day;
   }
  }
  internal void SetKategorie(KurskategorieViewModel Kategorie)
  {
   this.Kategorie = Kategorie;

   // The DbEntry setter also reloads the extra settings of the selected course.
   DbEntry = Kategorie.SelectedKurs.DbEntry;
  }

  private Int32? _AuftragID;
  public Int32? AuftragID
  {
   get { return _AuftragID; }
   set
   {
    _AuftragID = value;
    Changed(nameof(AuftragID));
    Changed(nameof(HasAuftrag));
    Changed(nameof(HasNotAuftrag));
    Changed(nameof(HasAuftragVisibility));
    Changed(nameof(HasNotAuftragVisibility));
    Changed(nameof(LehrplanVisibility));
   }
  }
  public Boolean HasAuftrag
  {
   get
   {
    return AuftragID != null;
   }
  }
  public Boolean HasNotAuftrag
  {
   get
   {
    return AuftragID == null;
   }
  }
  public System.Windows.Visibility HasAuftragVisibility
  {
   get
   {
    if (!HasAuftrag)
     return Visibility.Collapsed;

    return Visibility.Visible;
   }
  }
  public System.Windows.Visibility HasNotAuftragVisibility
  {
   get
   {
    if (HasAuftrag)
     return Visibility.Collapsed;

    return Visibility.Visible;
   }
  }
  public System.Windows.Visibility LehrplanVisibility
  {
   get
   {
    if (DbEntry != null && DbEntry.Lehrplan != null && HasNotAuftrag)
    {
     return Visibility.Visible;
    }
    return Visibility.Collapsed;
   }
  }


  internal void UpdateAuftragInformation(qdb.QlDataContext db)
  {
   if (AuftragID != null)
   {
    // The period of an order course follows the active order. No changes are made without an
    // order.
    DbEntry.Zeitraum = AuftragContainer.AktivAuftrag.Zeitraum;
   }
  }


  /// <summary>
  /// The start of the course, or its end if it has no start. Null without a record or period.
  /// </summary>
  public DateTime? PredefinedReferenceDate
  {
   get
   {
    //T-43700   RefDate = From or To
    return DbEntry?.Zeitraum?.Von ?? DbEntry?.Zeitraum?.Bis;
   }
  }

  protected override bool ChangeTrackingEnabled
  {
   get
   {
    // Always off for this view model.
    return false;
   }
  }
 }

}
