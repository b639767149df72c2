/*
 * Manages the contingent entries of one order (AuftragId) in a grid, and handles adding, editing,
 * deleting, and answering EMAW events for them. LoadData calls the subclass's LoadDataAsync and
 * then rebuilds Columns. ActionCommand sends each string parameter to the add, edit, delete,
 * accept or decline paths. Add and edit both go through the EditByDialog loop, which validates the
 * input and stores each entry through UpdateItemAsync. Every path reads and changes the shared
 * Items, SelectedItem and SelectedGroupRowValue. IsKontingentView picks between contingent and
 * capacity (Platzkapazität) behaviour, so subclasses only supply their columns, grid settings name
 * and loading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Raldero.Components.Commands;
using Priletra.life.emawUi;
using Raldero.Components.GridControl;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.Messages;
using Strings=Priletra.life.Resources.Strings;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
   public abstract class KontingentEntriesViewModelBase : ListDataItemsViewModel<KontingentViewModelBase>
   {

      /// <summary>
      /// The grid columns are cleared and rebuilt by InitializeColumns after every load, so a
      /// repeated load never duplicates columns.
      /// </summary>
      public ObservableCollection<GridColumnModel> Columns { get; } = new ObservableCollection<GridColumnModel>();

      /// <summary>
      /// This factor is passed into every KontingentViewModel and KontingentEditViewModel created
      /// here, so changing it affects all entries built afterwards.
      /// </summary>
      internal int UeFaktor = 45;
      /// <summary>
      /// Set once in the constructor. New database rows get this order id, and the EMAW wizard
      /// receives it.
      /// </summary>
      internal readonly int AuftragId;

      /// <summary>
      /// The same two commands are reused for every edit dialog. Their Id is cast back to
      /// MessageResult to decide whether to save or to discard.
      /// </summary>
      private readonly UICommand OkDialogCommand;
      private readonly UICommand CancelDialogCommand;

      protected KontingentEntriesViewModelBase(int auftragId)
      {
         AuftragId = auftragId;

         // The order settings are read once per instance. LoadData does not read them again.
         AuftragSettings = AufträgeManager.GetEnhancedProperties(AuftragId);

         // One command serves all grid actions. ActionCommandCanExecute and ActionCommandExecuted
         // must handle the same set of parameter strings.
         ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

         // IsDefault makes this the confirming button, and its caption says the entry is saved and
         // the dialog closed.
         OkDialogCommand = new UICommand
         {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
         };

         // IsCancel maps dismissing the dialog to the Cancel result, which reverts the edited
         // values.
         CancelDialogCommand = new UICommand
         {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
         };
      }

      public AuftraegeEnhancedProperties AuftragSettings { get; set; }

      public abstract string GridSettingsName { get; }

      /// <summary>
      /// This type check switches every branch between the contingent and the capacity variant. It
      /// decides which view model is created, which AnzahlEinheit is used, which dialog titles and
      /// EMAW send types apply, and whether validation runs at all.
      /// </summary>
      private bool IsKontingentView => this is KontingentEntriesViewModel;

      private void InitializeColumns()
      {
         Columns.Clear();

         var ZufallsbasierendeSpaltenZuordnung = GetGridColumns();

         foreach (GridColumnModel c in ZufallsbasierendeSpaltenZuordnung)
         {
            Columns.Add(c);
         }

         // GroupSummaryColumns is computed from Columns on each read, so raising its change
         // notification after the rebuild makes bindings read it again.
         RaisePropertyChanged("GroupSummaryColumns");
      }

      private GridColumnModel[] GetGridColumns()
      {
         // FindResource throws if a key is missing from the application resources, so all five
         // styles must be defined before columns are built.
         var dateColumnStyle = (Style)Application.Current.FindResource("DateColumnStyle");
         var numericColumnStyle = (Style)Application.Current.FindResource("NumericColumnStyle");
         var techDatenColumnStyle = (Style)Application.Current.FindResource("TechDatenColumnStyle");
         var EnumColumnStyle = (Style)Application.Current.FindResource("EnumColumnStyle");
         var EnumComboBoxEditStyle = (Style)Application.Current.FindResource("EnumComboBoxEditStyle");

         // The column groups are flattened in a fixed order: status, then the common date and
         // description columns, then the subclass columns, and finally the TechDaten column. This
         // order is the default column order of the grid.
         var ZufallsbasierendeSpaltenZuordnung = new[]
         {
            new[]
            {
               #region Identifikatoren

               new GridColumnModel
                  {
                     // The status column is an editable combo box. Its items come from calling the
                     // EnumItemsSource markup extension directly for ContingentState.
                     FieldName = "State", Header = "S", ColumnChooserHeaderCaption = "Status", Style = EnumColumnStyle,
                     EditSettings = new ComboBoxEditSettings
                     {
                        ItemsSource = new EnumItemsSource{EnumType = typeof(ContingentState)}.ProvideValue(null),
                        Style = EnumComboBoxEditStyle
                     },
                     Width = 25
                  }

               #endregion
            },
            new[]
            {
               #region weil vorhanden

               new GridColumnModel
               {
                  // This is the only column with a sort order, so entries are sorted by creation
                  // date unless the user re-sorts.
                  FieldName = "TechDaten.ErstelltDatum",
                  Header = "Anlage",
                  HeaderToolTip = "Tag der Anlage des Eintrags",
                  ColumnChooserHeaderCaption = "Anlagedatum",
                  IsVisible = true,
                  Style = dateColumnStyle,
                  SortOrder = ColumnSortOrder.Ascending
               },

               new GridColumnModel
                  {
                     FieldName = "Zeitraum.Von",
                     Header = "Beginn",
                     ColumnChooserHeaderCaption = "Zeitraum, Beginn",
                     IsVisible = false,
                     Style = dateColumnStyle
                  },
      
               new GridColumnModel
                  {
                     FieldName = "Zeitraum.Bis",
                     Header = "Ende",
                     ColumnChooserHeaderCaption = "Zeitraum, Ende",
                     IsVisible = false,
                     Style = dateColumnStyle
                  },

               new GridColumnModel
               {
                  FieldName = "Zeitraum",
                  Header = "Zeitraum",
                  ColumnChooserHeaderCaption = "Zeitraum",
                  IsVisible = false,
                  Width = 140
               },

               new GridColumnModel
                  {FieldName = "Grund", Header = "Bezeichnung", HeaderToolTip = "Bezeichnung oder Grund der Änderung", ColumnChooserHeaderCaption = "Bezeichnung",
                      Width = 400}

               #endregion
            },
            GetSpecificGridColumns(numericColumnStyle),
            new[]
            {
               new GridColumnModel
               {
                  // The technical information column is always placed after the subclass columns.
                  FieldName = "TechDaten",
                  Header = "i",
                  ColumnChooserHeaderCaption = "Technische Informationen",
                  Style = techDatenColumnStyle
               }
            }
         }.SelectMany(X => X);

         return ZufallsbasierendeSpaltenZuordnung.ToArray();
      }

      /// <summary>
      /// A subclass returns its own columns, which are inserted between the common columns and the
      /// TechDaten column. It receives the numeric style so it can apply it.
      /// </summary>
      protected abstract GridColumnModel[] GetSpecificGridColumns(Style NumericColumnStyle);

      public RelayCommand<string> ActionCommand { get; private set; }

      /// <summary>
      /// ADD is always allowed. ADDDIFF needs a selected group row, and EDIT and DEL need a
      /// selected item. Unknown parameters return false, whereas ActionCommandExecuted throws for
      /// them.
      /// </summary>
      private bool ActionCommandCanExecute(string Parameter)
      {
         switch (Parameter)
         {
            case "ADD": return true;
            case "ADDDIFF": return SelectedGroupRowValue != null;
            case "DUPLICATE": return false;
            case "DEL":
            case "EDIT": return SelectedItem != null;
            case "EMAWACCEPT":
            case "EMAWDECLINE":
            case "EMAWDECLINEPROP":
            {
               // The EMAW answers are enabled only for an entry that came from an event
               // (EreignisId set) and has no confirmation yet. For example, an Original entry with
               // an EreignisId and no EreignisIdBestätigung is enabled. Once SendAcceptContingent
               // records a confirmation id, the same entry is disabled.
               if (SelectedItem != null && SelectedItem.EreignisId.HasValue && !SelectedItem.EreignisIdBestätigung.HasValue)
               {
                  var state = SelectedItem.State;
                  if (state != ContingentState.ÄnderungInBearbeitung && state != ContingentState.StornoEmaw && state != ContingentState.StornoEmawCheckErgebnis)
                     return true;
               }
               return false;
            }
            default: return false;
         }
      }

      private void ActionCommandExecuted(string Parameter)
      {
         switch (Parameter)
         {
            case "ADD":
               StartAdd(false);
               break;

            case "ADDDIFF":
               StartAdd(true);
               break;

            case "DUPLICATE":
               StartAdd(!IsKontingentView, SelectedItem);
               break;

            case "EDIT":
               StartEdit(SelectedItem);
               break;

            case "DEL":
               // Delete works on the whole multi-selection. The selection is copied to an array
               // because deleting changes Items.
               StartDelete(SelectedItems.ToArray());
               break;

            case "EMAWACCEPT":
               SendAcceptContingent(SelectedItem);
               break;

            case "EMAWDECLINE":
            case "EMAWDECLINEPROP":
               // Both decline variants share one method. The flag says whether a counter proposal
               // is created first.
               StartDeclineContingentByDialog(SelectedItem, Parameter == "EMAWDECLINEPROP");
               break;

            default:
               throw new ArgumentException("KontingentEntriesViewModelBase::ActionCommandExecuted - Parameter is not supported!");
         }
      }

      /// <summary>
      /// Adapts a single template and a per-item callback to the array overload. The callback is
      /// awaited once for each created edit view model, one after the other.
      /// </summary>
      private void StartAdd(bool IsDelta, KontingentViewModelBase TemplateItem = null, Func<KontingentEditViewModel, Task> successCallback = null)
      {
         StartAdd(IsDelta, TemplateItem == null ? null : new[] { TemplateItem }, async newItems =>
         {
            foreach (var newItem in newItems)
            {
               if (successCallback != null)
                  await successCallback(newItem);
            }
         });
      }

      /// <summary>
      /// Without templates, a fresh entity bound to this order is created. With templates, new view
      /// models are built on the templates' entities, with Id 0 and empty EMAW references, so
      /// UpdateItemAsync inserts them as new rows. DoNotUpdate is passed on so the dialog skips
      /// saving.
      /// </summary>
      private void StartAdd(bool IsDelta, KontingentViewModelBase[] TemplateItems, Func<KontingentEditViewModel[], Task> successCallback, bool DoNotUpdate = false)
      {
         KontingentViewModelBase NewItem;
         KontingentViewModelBase[] NewItems;
         if (TemplateItems == null || !TemplateItems.Any())
         {
            var dbItem = new Priletra.life.data.EntityClasses.Kontingente
            {
               AuftragID = AuftragId
            };

            if (IsKontingentView)
            {
               dbItem.AnzahlEinheit = 1;
               var newItem = new KontingentViewModel(dbItem, UeFaktor, null);

               newItem.Properties.IsDelta = IsDelta;
               newItem.Properties.State = IsDelta ? ContingentState.ÄnderungInBearbeitung : ContingentState.Original;

               // A change entry takes Zeitraum and ProduktId from its base contingent so that it
               // falls into the same ProduktZeitraumGroup. The base is the first item of the
               // selected group row, or else the selected item; with neither, the add is refused.
               if (IsDelta)
               {
                  KontingentViewModel gruppenKontingent;
                  var sel = SelectedGroupRowValue;
                  var selString = sel as string;
                  if (selString != null)
                  {

                     // First throws if no KontingentViewModel in Items has the selected group
                     // value.
                     gruppenKontingent = Items.OfType<KontingentViewModel>().First(x => x.ProduktZeitraumGroup == selString);
                  }
                  else if (SelectedItem is KontingentViewModel kon)
                     gruppenKontingent = kon;
                  else
                  {
                     throw new InvalidOperationException("Eine Kontingentänderung kann nicht angelegt werden, wenn es kein Ursprungskontingent gibt. Wenden Sie sich an den Support.");
                  }

                  newItem.Zeitraum = gruppenKontingent.Zeitraum;
                  newItem.ProduktId = gruppenKontingent.ProduktId;
               }

               NewItem = newItem;
            }
            else
            {
               // Capacity entries start with AnzahlEinheit 2, while contingent entries start with
               // 1.
               dbItem.AnzahlEinheit = 2;
               NewItem = new PlatzkapazitätViewModel(dbItem);
            }

            // The title is chosen like this: a change entry always gets "Kontingentänderung";
            // otherwise the view decides between a new contingent and adding capacity.
            EditByDialog(IsDelta ? "Kontingentänderung" : (IsKontingentView ? "Neues Kontingent": "Platzkapazität hinzufügen"), NewItem, successCallback, DoNotUpdate);
         }
         else
         {
            if (IsKontingentView)
            {
               // Id 0 marks the copies as new for UpdateItemAsync. Fresh TechDaten and cleared
               // event ids keep them from carrying the template's history or EMAW link.
               var templateKontingent = TemplateItems?.Select(x => new KontingentViewModel(x.OriginalItem, UeFaktor, null)
               {
                  Id = 0,
                  TechDaten = new TechDatenType(),
                  EreignisId = null,
                  EreignisIdBestätigung = null
               }).ToArray();

               foreach (var item in templateKontingent)
               {
                  item.Properties.IsDelta = item.Properties.IsDelta;
                  item.Properties.State = item.Properties.IsDelta ? ContingentState.ÄnderungInBearbeitung : ContingentState.Original;
               }

               NewItems = templateKontingent;
            }
            else
            {
               // The capacity path uses only the first template and always starts the copy as a
               // change in progress.
               var templatePlatzkapazität = new PlatzkapazitätViewModel(TemplateItems.First().OriginalItem)
               {
                  Id = 0,
                  TechDaten = new TechDatenType(),
                  EreignisId = null,
                  EreignisIdBestätigung = null,
                  State = ContingentState.ÄnderungInBearbeitung
               };
               
               NewItems = new KontingentViewModelBase[] { templatePlatzkapazität };
            }

            EditByDialog(IsDelta ? "Kontingentänderung" : (IsKontingentView ? "Neues Kontingent" : "Platzkapazität hinzufügen"), NewItems, successCallback, DoNotUpdate);
         }
      }

      private void StartEdit(KontingentViewModelBase Item)
      {
         // Editing passes no callback, so the dialog saves directly.
         EditByDialog("Eintrag bearbeiten", Item);
      }

      /// <summary>
      /// An entry with an EreignisId is expanded to all non-deleted entries of the same event, so
      /// everything from one EMAW message is edited together. An entry without an event is edited
      /// alone.
      /// </summary>
      private async void EditByDialog(string Title, KontingentViewModelBase Item, Func<KontingentEditViewModel[], Task> successCallback = null, bool DoNotUpdate = false)
      {
         var EditItems = (
            (Item.EreignisId.HasValue
               ? Items.Where(x => x.EreignisId == Item.EreignisId && !x.TechDaten.Geloescht).ToArray()
               : new[] { Item })
               .ToArray());
         
         EditByDialog(Title, EditItems, async items =>
         {
            if (successCallback != null)
               await successCallback(items);
         }, DoNotUpdate);
      }

      private async void EditByDialog(string Title, KontingentViewModelBase[] EditItems, Func<KontingentEditViewModel[], Task> successCallback = null, bool DoNotUpdate = false)
      {
         var dialogService = GetDialogService("EditDialog");

         // Each edit wrapper records the entry's current group and all Items in that group.
         // Validation uses this set, and so does moving change entries after the base contingent's
         // period or product changes.
         var editItems = EditItems.Select(x => new KontingentEditViewModel(this, x, IsKontingentView, UeFaktor) { OriginalProduktZeitraumGroup = x.ProduktZeitraumGroup, AssignedItems = Items.Where(y => y.ProduktZeitraumGroup == x.ProduktZeitraumGroup).ToArray() }).ToArray();

         // More than one entry marks an EMAW group. Such a group, or any assigned entry linked to
         // an event, shows the hint panel with the matching explanation text.
         bool isGroup = editItems.Length > 1;
         bool containsEmawOnes = isGroup || editItems.SelectMany(x => x.AssignedItems).Any(x => x.EreignisId.HasValue);

         var newKontingent = new KontingenteEditViewModel(editItems, (isGroup || containsEmawOnes).ToVisibility(), isGroup ? "Sie bearbeiten eine Kontingentgruppe. Wegen Vorgaben der elektronischen Maßnahmeabwicklung müssen SbB und SuF auf Maßnahmeebene immer zusammen betrachtet werden. Beim Versenden einer Bestätigung oder einer Ablehnung sind immer alle hier aufgelisteten Kontingente betroffen. Deshalb werden diese auch zusammen bearbeitet." : (containsEmawOnes ? "Dieses Kontingent wird über die elektronische Maßnahmeabwicklung verwaltet. Insbesondere Änderungen an Produkt und Zeitraum kann zu unerwarteten Problemen führen. Sie können wegen der Flexibilität und zur Problembehebung dennoch zulässig sein." : null));

         // The loop shows the same dialog view model again after a validation error, so the user's
         // input is kept. Only OK with a failed validation repeats the loop.
         bool repeat;
         do
         {
            repeat = false;
            // ShowDialog returns the chosen UICommand. The null-conditional gives null when the
            // dialog closes without one, and null is handled like Cancel.
            MessageResult? dialogResult = (MessageResult?)dialogService.ShowDialog(
                new[] { OkDialogCommand, CancelDialogCommand },
                isGroup ? "Kontingentgruppe bearbeiten (EMAW)" : Title,
                newKontingent)?.Id;

            switch (dialogResult)
            {
               case MessageResult.OK: // OK
                  // All edited entries are validated before any of them is saved, and the first
                  // failing entry's message is shown.
                  var validationResult = Validate(editItems);
                  if (validationResult.IsValid)
                  {
                     foreach (var editItem in editItems)
                     {
                        // Whether the period or product changed is checked before saving, because
                        // the save reads the stored values back into the entry and replaces its
                        // OriginalItem.
                        var timeChanged = editItem.Kontingent.AnyPropertyChanged(new[] { nameof(KontingentViewModel.Zeitraum), nameof(KontingentViewModel.ProduktId) });

                        // With DoNotUpdate, nothing is written, but changes still spread to the
                        // change entries and the display is refreshed. If a save returns false
                        // because the user declined a retry, the follow-up steps for that entry
                        // are skipped.
                        if (DoNotUpdate || await UpdateItemAsync(editItem.Kontingent))
                        {
                           if (timeChanged)
                           {
                              // The change entries of the group the base was in move with it. For
                              // example, if the base changes from product A to B, its change
                              // entries in group A get ProduktId B and its Zeitraum.
                              var AssignedDeltaItems = editItem.AssignedItems.Where(x => x.Properties.IsDelta && x != editItem.Kontingent).ToArray();

                              foreach (var assignedDeltaItem in AssignedDeltaItems)
                              {
                                 assignedDeltaItem.Zeitraum = editItem.Kontingent.Zeitraum;
                                 assignedDeltaItem.ProduktId = editItem.Kontingent.ProduktId;

                                 if (!DoNotUpdate && !await UpdateItemAsync(assignedDeltaItem))
                                    throw new Exception($"Die Kontingentänderung {assignedDeltaItem.Id} konnte nicht aktualisiert werden. Sie wurde durch eine Änderung am Kontingent {editItem.Kontingent.Id} erforderlich. Wenden Sie sich an den Support.");

                                 assignedDeltaItem.UpdateDisplayValues();
                              }
                           }

                           editItem.Kontingent.UpdateDisplayValues();
                        }
                     }

                     // Group summaries are refreshed once, after all entries are processed.
                     GridControlInstancesBehavior.UpdateGroupSummaries();

                     if (successCallback != null)
                        await successCallback(editItems);
                     
                     break;
                  }

                  _ = Msg.Show("Kontingente", "Validierungsfehler", $"Die gewünschte Änderung am Kontingent kann nicht vorgenommen werden. Grund:<br/><br/>{validationResult.ErrorContent}<br/><br/>Sie können Korrekturen vornehmen oder den Vorgang abbrechen.", MsgButtons.OK, MsgIcons.Exclamation);
                  repeat = true;
                  break;
               case MessageResult.Cancel: // Abbrechen
               case null:
                  // Cancel or closing reverts every edited entry to its original values, which
                  // discards the changes made in the dialog.
                  foreach (var restoreItem in editItems.Select(x=>x.Kontingent))
                  {
                     restoreItem.RestoreOriginalValues();
                  }
                  break;
            }
         } while (repeat);
      }


      /// <summary>
      /// Returns the first invalid result. An empty array is valid.
      /// </summary>
      private ValidationResult Validate(KontingentEditViewModel[] EditItems)
      {
         foreach (var editItem in EditItems)
         {
            var result = Validate(editItem.Kontingent, editItem.AssignedItems);
            if (!result.IsValid)
               return result;
         }

         return new ValidationResult(true, null);
      }

      /// <summary>
      /// Only KontingentViewModel entries are checked, so capacity entries always pass. An entry
      /// that is not among AllItems is new, and it is counted in the sum.
      /// </summary>
      private ValidationResult Validate(KontingentViewModelBase EditItem, KontingentViewModelBase[] AllItems)
      {
         var IsNewItem = !AllItems.Contains(EditItem);

         var IsDelta = EditItem.Properties.IsDelta;
         var AllItemsWithPossibleNewItem = IsNewItem ? AllItems.Concat(new[] { EditItem }).ToArray() : AllItems.ToArray();

         if (EditItem is KontingentViewModel AsKontingent)
         {
            // Only one base contingent (non-change entry) may exist per ProduktZeitraumGroup. The
            // message names the product's short name, or its full name if there is no short name.
            if (!IsDelta && AllItems.Any(x => x != AsKontingent && !x.Properties.IsDelta && x.ProduktZeitraumGroup == AsKontingent.ProduktZeitraumGroup))
            {
               return AsKontingent.Produkt != null
                  ? new ValidationResult(false, $"Ein Kontingent für den Zeitraum {AsKontingent.Zeitraum} und das Produkt {AsKontingent.Produkt.Kurzbezeichnung ?? AsKontingent.Produkt.Bezeichnung} existiert bereits.")
                  : new ValidationResult(false, $"Ein Kontingent für den Zeitraum {AsKontingent.Zeitraum} existiert bereits.");
            }

            // Null hours count as 0. For example, a base of 100, an existing change of -30 and a
            // new change of -80 give -10, so the change is rejected. Base contingents are not
            // checked against this sum.
            var sum = AllItemsWithPossibleNewItem.OfType<KontingentViewModel>().Sum(x => x.KontingentStundenKalk ?? 0);
            if (IsDelta && sum < 0)
            {
               return new ValidationResult(false, $"Diese Kontingentänderung führt dazu, dass das Kontingent {sum} Stunden wird und damit kleiner als Null ist. Dies ist unzulässig.");
            }
         }

         return new ValidationResult(true, null);
      }

      /// <summary>
      /// Entries in these states are treated as already cancelled. StartDelete excludes them.
      /// </summary>
      private static readonly ContingentState[] DeletedStates = { ContingentState.StornoEmaw, ContingentState.StornoEmawCheckErgebnis };

      /// <summary>
      /// Each attempt uses a new data context. Id 0 inserts the view model's OriginalItem, and
      /// otherwise the row is loaded by ID. Returns true even when nothing changed, and false only
      /// when the user declines a retry after an error.
      /// </summary>
      private async Task<bool> UpdateItemAsync(KontingentViewModelBase Item)
      {
         var Retry = false;
         do
         {
            try
            {
               QlDataContext db = ConnectionManager.NewDataContext();
               try
               {
                  Priletra.life.data.EntityClasses.Kontingente DbItem;
                  var IsAdding = Item.Id == 0;
                  if (IsAdding)
                  {
                     DbItem = Item.OriginalItem;
                     db.Kontingente.Add(DbItem);
                  }
                  else
                     DbItem = await db.Kontingente.SingleAsync(b => b.ID == Item.Id);

                  // The view model's values are copied onto the tracked entity. Only then can
                  // HasChanges detect whether a save is needed.
                  Item.WriteValues(DbItem);

                  if (db.HasChanges(true))
                  {
                     // The change timestamp is set only when something actually changed.
                     DbItem.TechDaten.ChangedNow();

                     await db.SaveChangesAsync();

                     Log.Info($"Kontingent {(IsAdding ? "hinzugefügt" : "aktualisiert")}: ID {Item.Id}");
                     // Reading back after the save gives a new row its generated ID, and the saved
                     // entity becomes the new OriginalItem.
                     Item.ReadValues(DbItem);
                     Item.OriginalItem = DbItem;

                     if (IsAdding)
                     {
                        // New entries are added to Items only after a successful insert, so a
                        // cancelled add never appears in the grid.
                        Items.Add(Item);
                     }
                  }

                  return true;
               }
               finally
               {
                  // The context is disposed even when saving throws. A retry then starts again
                  // with a new context.
                  if (db != null)
                     await db.DisposeAsync();
               }
            }
            catch (Exception ex)
            {
               Log.Info("KontingentEntriesViewModelBase::UpdateItemAsync - Exception: " + ex.Message);
               // Answering Retry repeats the whole attempt, including loading the row and writing
               // the values again.
               Retry = Msg.Show("Kontingente", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />" +
                                                                        "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                  MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
            }
         } while (Retry);
         return false;
      }

      private async void StartDelete(KontingentViewModelBase[] ItemsToDelete)
      {
         // Entries that are already deleted or cancelled are ignored. If none are left, only a
         // notice is shown.
         var notRemoved = ItemsToDelete.Where(x => !x.TechDaten.Geloescht && !DeletedStates.Contains(x.State)).ToArray();

         if (!notRemoved.Any())
         {
            _ = Msg.Show("Kontingente", "Löschen nicht möglich",
               "Sie haben keinen löschbaren Eintrag ausgewählt.<br/>Stornierte Einträge können nicht permanent gelöscht werden.",
               MsgButtons.OK, MsgIcons.None);
            return;
         }

         // Entries linked to an EMAW message are cancelled instead of deleted, so the user must
         // confirm.
         if (notRemoved.Any(x => x.EreignisId.HasValue || x.EreignisIdBestätigung.HasValue))
         {
            var result = Msg.Show("Kontingente", "Vorgehensweise bestätigen",
               $"Sie haben mindestens einen Eintrag zum Löschen ausgewählt, zu dem eine EMAW-Nachricht empfangen oder gesendet wurde. Diese Einträge werden nicht gelöscht, sondern storniert.<br/>Sie bleiben also sichtbar, haben aber keinen Einfluss mehr auf die Kontingentberechnung.<br/><br/>Möchten Sie so fortfahren?",
               MsgButtons.YesNo, MsgIcons.Question);

            if (result != MsgResult.Yes)
               return;
         }

         // Deleting a base contingent also removes the change entries in its group, so the user
         // must confirm this as well.
         if (notRemoved.Any(x => IsKontingentView && !x.Properties.IsDelta && Items.Any(y=> y.ProduktZeitraumGroup == x.ProduktZeitraumGroup && y.Properties.IsDelta)))
         {
            var result = Msg.Show("Kontingente", "Vorgehensweise bestätigen",
               $"Sie haben mindestens einen zu löschenden Eintrag ausgewählt, der das initiale Kontingent bestimmt und dem Änderungen hinzugefügt wurden.<br/>Wenn Sie dieses löschen, werden auch alle dazugehörigen Kontingentänderungen gelöscht.<br/><br/>Möchten Sie so fortfahren?",
               MsgButtons.YesNo, MsgIcons.Question);

            if (result != MsgResult.Yes)
               return;
         }

         SetBusy($"Kontingente werden gelöscht...");
         await DeleteItemAsync(notRemoved);
         ClearBusy();
      }

      /// <summary>
      /// Each entry is either cancelled (StornoEmaw, still visible) or marked as deleted and
      /// removed from Items after saving. For example, a base contingent with one change entry that
      /// has an EreignisId is cancelled even though it has no event ids of its own, and its change
      /// entries are then processed too.
      /// </summary>
      private async Task DeleteItemAsync(IEnumerable<KontingentViewModelBase> ItemsToDelete)
      {
         // nicht direkt itterieren, da durch das Löschen die Items entsprechend geändert werden.
         foreach (var Item in ItemsToDelete.ToArray())
         {
            var HasDeltaItems = !Item.Properties.IsDelta && Items.Any(x => x.Properties.IsDelta && x.ProduktZeitraumGroup == Item.ProduktZeitraumGroup);
            // A base contingent is cancelled instead of deleted if any change entry in its group
            // carries an EMAW id.
            var isCancel = !Item.Properties.IsDelta && Items.Any(x => x.Properties.IsDelta && x.ProduktZeitraumGroup == Item.ProduktZeitraumGroup && (x.EreignisId.HasValue || x.EreignisIdBestätigung.HasValue));
            if (Item.EreignisId.HasValue || Item.EreignisIdBestätigung.HasValue || isCancel)
            {
               Item.State = ContingentState.StornoEmaw;

               Item.TechDaten.GeaendertDatum = DateTime.Now;
               Item.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

               // Set here so that the log entry reads "storniert" also when the entry's own event
               // ids caused the cancellation.
               isCancel = true;
            }
            else
            {
               Item.TechDaten.Geloescht = true;
               Item.TechDaten.GeloeschtDatum = DateTime.Now;
               Item.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            }

            if (await UpdateItemAsync(Item))
            {
               Log.Info($"Kontingent {(isCancel ? "storniert" : "gelöscht")}: Id {Item.Id}");
               // Only entries marked as deleted leave the grid. Cancelled entries stay and only
               // refresh their display values.
               if (Item.TechDaten.Geloescht)
               {
                  Items.Remove(Item);
               }
               else
               {
                  Item.UpdateDisplayValues();
               }
            }

            if (HasDeltaItems)
            {
               // The change entries of a base are handled by a recursive call, which copies them
               // to an array before changing Items. Change entries have no HasDeltaItems, so the
               // recursion goes only one level deep.
               await DeleteItemAsync(Items.Where(x=>x.Properties.IsDelta && x.ProduktZeitraumGroup == Item.ProduktZeitraumGroup));
            }
         }
         GridControlInstancesBehavior.UpdateGroupSummaries();
      }

      /// <summary>
      /// Computed on each read from the current Columns. InitializeColumns raises its change
      /// notification.
      /// </summary>
      public IList<GridColumnModel> GroupSummaryColumns => Columns.Where(x => x.ShowGroupSummary).ToArray();

      private object selectedGroupRowValue;

      /// <summary>
      /// A plain field without change notification. ADDDIFF's can-execute check and StartAdd read
      /// it, and a string value is matched against ProduktZeitraumGroup.
      /// </summary>
      public object SelectedGroupRowValue
      {
         get => selectedGroupRowValue;
         set => selectedGroupRowValue = value;
      }

      /// <summary>
      /// Columns are built only after the subclass has loaded its data, and the busy indicator
      /// covers both steps.
      /// </summary>
      public override async void LoadData(LoadEventMessage data)
      {
         SetBusy("Kontingente werden geladen...");
         await LoadDataAsync();
         InitializeColumns();
         ClearBusy();
      }

      internal abstract Task LoadDataAsync();

      public override bool LoadDataRequested(LoadEventMessage data)
      {
         return true;
      }

      public override bool SaveDataRequested(SaveEventMessage data)
      {
         return true;
      }

      /// <summary>
      /// Nothing is stored here, because every add, edit and delete has already been saved through
      /// UpdateItemAsync.
      /// </summary>
      public override bool SaveData(SaveEventMessage data)
      {
         return true;
      }


      #region EMAW

      /// <summary>
      /// The wizard type depends on the view. If the message is created, every non-deleted entry of
      /// the same event is set back to Original, gets the new message's id from
      /// EmawWizardWindow.LastEreignis as its confirmation, and is saved.
      /// </summary>
      internal async void SendAcceptContingent(KontingentViewModelBase item)
      {
         if (StartEmawWizard(IsKontingentView ? EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet : EmawSendTypes.AsAZustimmungAenderungStundenanzahl, item.EreignisId))
         {
            foreach (var assigned in Items.Where(x => x.EreignisId == item.EreignisId && !x.TechDaten.Geloescht).ToArray())
            {
               assigned.State = ContingentState.Original;
               assigned.EreignisIdBestätigung = EmawWizardWindow.LastEreignis.EreignisID;
               await UpdateItemAsync(assigned);
            }
         }
      }

      /// <summary>
      /// The given items are passed to the wizard as the proposal. On success, matching entries of
      /// the referenced event are marked Abgelehnt, and each passed item's contingent is saved.
      /// Returns false if the wizard was cancelled.
      /// </summary>
      private async Task<bool> SendDeclineContingent(Guid BezugId, KontingentEditViewModel[] items)
      {
         if (StartEmawWizard(IsKontingentView ? EmawSendTypes.AblehnungAufstockungPlatzkapazitaet : EmawSendTypes.AsAAblehnungAenderungStundenanzahl, BezugId, items))
         {
            foreach (var assigned in Items.Where(x => x.EreignisId == BezugId && x.EreignisIdBestätigung == EmawWizardWindow.LastEreignis.EreignisID && !x.TechDaten.Geloescht).ToArray())
            {
               assigned.State = ContingentState.Abgelehnt;
            }
            
            foreach (var item in items)
            {
               await UpdateItemAsync(item.Kontingent);
            }

            return true;
         }
         return false;
      }

      /// <summary>
      /// With a proposal, the event's non-deleted entries are duplicated through the add dialog
      /// with DoNotUpdate set, so the copies are saved only after the decline message has been
      /// created. The originals then become MassnahmeFaellt and the copies become Original entries.
      /// </summary>
      internal async void StartDeclineContingentByDialog(KontingentViewModelBase item, bool SendProposal)
      {
         if (SendProposal)
         {
            _ = Msg.Show("Kontingente", "Ablehnung senden",
               (IsKontingentView ? "Die Kontingentänderung" : "Die Platzkapazität") + " wird im Folgenden für den Gegenvorschlag dupliziert.<br/><br/>Korrigieren Sie die Daten und bestätigen Sie den Dialog. Im Anschluss wird eine EMAW-Nachricht erzeugt.");

            var assignedItems = Items.Where(x => x.EreignisId == item.EreignisId && !x.TechDaten.Geloescht).ToArray();
            StartAdd(false, assignedItems, async newItems =>
            {
               var declineItems = assignedItems.Select(x => new KontingentEditViewModel(this, x, IsKontingentView, UeFaktor)).Concat(newItems).ToArray();
               if (!await SendDeclineContingent(item.EreignisId.GetValueOrDefault(), declineItems))
                  return;

               foreach (var assigned in assignedItems)
               {
                  assigned.State = ContingentState.MassnahmeFaellt;
                  assigned.TechDaten.GeaendertDatum = DateTime.Now;
                  assigned.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
                  await UpdateItemAsync(assigned);
               }

               foreach (var newItem in newItems)
               {
                  newItem.Kontingent.EreignisId = assignedItems.First().EreignisIdBestätigung;
                  newItem.Kontingent.State = ContingentState.Original;
                  newItem.Kontingent.TechDaten.GeaendertDatum = DateTime.Now;
                  newItem.Kontingent.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
                  await UpdateItemAsync(newItem.Kontingent);
               }

            }, true);
         }
         else
         {
            _ = Msg.Show("Kontingente", "Ablehnung senden",
               (IsKontingentView ? "Die Kontingentänderung" : "Die Aufstockung der Platzkapazität") + " wird ohne einen Gegenvorschlag abgelehnt.<br/><br/>Es wird im folgenden Dialog eine EMAW-Nachricht erzeugt.");
            // Without a proposal, only the selected entry is sent in the decline.
            await SendDeclineContingent(item.EreignisId.GetValueOrDefault(), new [] { new KontingentEditViewModel(this, item, IsKontingentView, UeFaktor) });
         }
      }

      /// <summary>
      /// Shows the wizard modally and returns true only when it closes with a true result, after
      /// showing a success message.
      /// </summary>
      private bool StartEmawWizard(EmawSendTypes sendType, Guid? ereignisId, KontingentEditViewModel[] ProposalItems = null)
      {
         var dlg = new EmawWizardWindow(AuftragId, sendType, ereignisId, ProposalItems);
         if (dlg.ShowDialog(false) != true)
            return false;

         _ = Raldero.Components.Dialogs.Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.ShareScreen);
         return true;
      }
      #endregion
   }
}
