/*
 * Keeps the current user's text-block hotkeys, registers each one as a global key combination
 * through NHotkey, and mirrors the list into a JSON array in the application settings. The
 * observable TextBausteine collection is the hub. Every add, move, replace or remove on it runs
 * CollectionChangedHandler, which registers or unregisters the binding under the name "TextBoxID"
 * plus the text-block ID and rewrites the stored JSON. When a registered combination is pressed,
 * HotKeyExecuteHandler maps the name back to the ID and asks OperationManager to send that text to
 * a window. ReloadHotKeysFromSettings rebuilds both lists from settings, activating only entries
 * that match the current user's database and client IDs.
 */
#region using

using NHotkey;
using NHotkey.Wpf;
using Raldero.Components.Commands;
using Priletra.text.common.Models;
using Priletra.text.ExternalApi;
using Priletra.text.Managers;
using Priletra.text.Models;
using Priletra.text.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;

#endregion

namespace Priletra.text.ViewModels
{
   /// <summary>
   /// Shared through Instance. Most members change NHotkey and settings only indirectly, by
   /// changing TextBausteine and letting CollectionChangedHandler react.
   /// </summary>
   public class HotKeyListeViewModel : DefaultViewModel
   {
      #region Felder

      /// <summary>
      /// Active hotkeys of the current user. The property getter creates it lazily and hooks its
      /// CollectionChanged event.
      /// </summary>
      private ObservableCollection<TextBausteinHotKeyModel> _TextBausteine;
      /// <summary>
      /// Every entry read from settings, for all users, plus items added through AddItem; ToArray
      /// returns a copy. It stays null until ReloadHotKeysFromSettings or AddItem runs.
      /// </summary>
      private ObservableCollection<TextBausteinHotKeyModel> _LoadedTextbausteine;
      /// <summary>
      /// Process-wide NHotkey manager. Names registered here follow "TextBoxID" plus the ID, e.g.
      /// "TextBoxID42" for text block 42.
      /// </summary>
      private HotkeyManager HotkeyManager;

      #endregion

      #region Konstructor

      public HotKeyListeViewModel()
      {
         HotkeyManager = HotkeyManager.Current;
         // This must be assigned before TextBausteine is first read, because the getter subscribes
         // the collection with whatever delegate this property holds at that moment; a null
         // delegate would add nothing.
         CollectionChanged += CollectionChangedHandler;
         // Stored in a public delegate so it can be attached to a text-block collection's
         // CollectionChanged event.
         TextBausteinCollectionObserver += TextBausteinCollectionObserverHandler;
         HotKeyHandler += HotKeyExecuteHandler;
         KeyChanged += Keychangedhandler;
         // The command is enabled only for TextBaustein parameters whose ID is already in
         // TextBausteine.
         DeleteHotKey = new RelayCommand(DeleteHotKeyExecute, DeleteHotKeyCanExecute);
      }

      #endregion

      #region Singleton

      private static HotKeyListeViewModel _Instance
      {
         get;
         set;
      }

      /// <summary>
      /// Creates the shared instance on first access. The constructor stays public, so separately
      /// created instances hold their own lists and handlers.
      /// </summary>
      public static HotKeyListeViewModel Instance
      {
         get
         {
            if (_Instance == null)
            {
               _Instance = new HotKeyListeViewModel();
            }

            return _Instance;
         }
      }

      #endregion

      #region Properties

      /// <summary>
      /// Applikations intern verwendete Hotkeys
      /// </summary>
      public ObservableCollection<TextBausteinHotKeyModel> TextBausteine
      {
         get
         {
            if (_TextBausteine == null)
            {
               _TextBausteine = [];
               // Subscribing here routes changes on the default collection through
               // CollectionChangedHandler too.
               _TextBausteine.CollectionChanged += CollectionChanged;
            }

            return _TextBausteine;
         }

         set
         {
            // Only a non-null incoming collection gets the CollectionChanged subscription. If a
            // null value is stored, the next getter call creates a fresh empty collection.
            if (CheckPropertyChanged("TextBausteine", ref _TextBausteine, value))
            {
               if (value != null)
               {
                  FirePropertyChanged("isNotEmpty");
                  value.CollectionChanged += CollectionChanged;
               }
            }
         }
      }

      public bool isNotEmpty
      {
         get
         {
            // Computed on every read, so each path that changes TextBausteine raises the
            // notification for it by hand.
            return TextBausteine.Any();
         }
      }

      #endregion

      #region Functions

      private void AddOrReplaceHotKey(params TextBausteinHotKeyModel[] items)
      {
         try
         {
            // Only the first argument is used; further ones are ignored, and an empty call returns
            // here.
            TextBausteinHotKeyModel item = items.FirstOrDefault();

            if (item == null)
            {
               return;
            }

            // Any exception from the registration is swallowed by the empty catch below.
            this.HotkeyManager.AddOrReplace("TextBoxID" + item.TextBausteinID.ToString(), item.HotKey.Key, item.HotKey.Modifiers, this.HotKeyHandler);
         }
         catch
         {
         }
      }

      #endregion

      #region Aktionen

      /// <summary>
      /// Wird aufgerufen, wenn eines der Items seine Propertie geändert hat
      /// </summary>
      public PropertyChangedEventHandler KeyChanged
      {
         get;
         set;
      }

      /// <summary>
      /// Fügt in die Liste einen Hotkey hinzu.
      /// Falls dieser bereits in der Liste enthalten ist, wird dieser aktualisiert.
      /// </summary>
      private void Keychangedhandler(Object sender, PropertyChangedEventArgs e)
      {
         // Only a change of the HotKey property on a hotkey model needs re-registration; other
         // property changes are ignored.
         if (e.PropertyName != "HotKey" || !(sender is TextBausteinHotKeyModel))
         {
            return;
         }

         var item = (TextBausteinHotKeyModel)sender;
         // Registration is queued at ApplicationIdle priority on the UI dispatcher, so it runs
         // once pending higher-priority work has been processed.
         Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
         {
             AddOrReplaceHotKey(item);
             return;
         }));
      }

      /// <summary>
      /// Every binding registered in this class points at this delegate, which the constructor sets
      /// to HotKeyExecuteHandler.
      /// </summary>
      public EventHandler<HotkeyEventArgs> HotKeyHandler
      {
         get;
         set;
      }

      /// <summary>
      /// Öffnet den verlinkten Textbaustein
      /// </summary>
      private void HotKeyExecuteHandler(Object sender, HotkeyEventArgs e)
      {
         // The event is marked handled before the name is checked, so combinations with other
         // names are consumed as well.
         e.Handled = true;

         if (!e.Name.StartsWith("TextBoxID"))
         {
            return;
         }

         // Strips the prefix to recover the ID, e.g. "TextBoxID42" becomes 42.
         Int32 id = Int32.Parse(e.Name.Replace("TextBoxID", ""));
         TextBausteinHotKeyModel obj = TextBausteine.Where(obj => obj.TextBausteinID.Value == id).FirstOrDefault();

         if (obj == null)
         {
            // A binding whose entry is no longer in TextBausteine fires nothing.
            return;
         }

         if (obj.TextBausteinID == null)
         {
             return;
         }

         OperationManager.Instance.LoadAndSendTextToWindow(Convert.ToInt32(obj.TextBausteinID));
      }

      /// <summary>
      /// Holds CollectionChangedHandler. The TextBausteine getter and setter attach it to the
      /// collection's CollectionChanged event.
      /// </summary>
      public NotifyCollectionChangedEventHandler CollectionChanged
      {
         get;
         set;
      }

      /// <summary>
      /// Subscribed auf Änderungen im TextBausteine-Collection
      /// </summary>
      private void CollectionChangedHandler(Object sender, NotifyCollectionChangedEventArgs e)
      {
         // Update wurde durchgeführt, behandelte Verschiebung haben einen invalides Item (item.hotkey == null)
         if (e.Action == NotifyCollectionChangedAction.Move)
         {
            // A Move event carries the moved item in NewItems. Its binding is re-registered so it
            // still points at HotKeyHandler.
            if (e.NewItems == null || HotkeyManager == null)
            {
               return;
            }

            foreach (TextBausteinHotKeyModel item in e.NewItems)
            {
                    // An entry without a gesture is dropped from the list. The return ends the
                    // whole handler, so later items in the same event are not processed.
                    if (item?.HotKey == null)
                    {
                        this.TextBausteine.Remove(item);
                        FirePropertyChanged("isNotEmpty");
                        return;
                    }

                    try
                    {
                        HotkeyManager?.AddOrReplace("TextBoxID" + item.TextBausteinID.ToString(), item.HotKey.Key, item.HotKey.Modifiers, HotKeyHandler);
                    }
                    catch (Exception)
                    {
                        // If registration throws, the name is removed, so no stale binding stays
                        // under that ID.
                        HotkeyManager?.Remove("TextBoxID" + item.TextBausteinID.ToString());
                    }
                }
         }

         // Speichern eines Textbausteines in Settings
         else if (e.Action == NotifyCollectionChangedAction.Add)
         {
            if (e.NewItems == null || HotkeyManager == null)
            {
               return;
            }

            foreach (TextBausteinHotKeyModel item in e.NewItems)
            {
                    // Same rule as for Move: an entry without a gesture is removed and the handler
                    // stops here.
                    if (item?.HotKey == null)
                    {
                        this.TextBausteine.Remove(item);
                        FirePropertyChanged("isNotEmpty");
                        return;
                    }

                    try
                    {
                        HotkeyManager?.AddOrReplace("TextBoxID" + item.TextBausteinID.ToString(), item.HotKey.Key, item.HotKey.Modifiers, this.HotKeyHandler);
                        // The settings string holds the JSON array of all stored hotkeys for every
                        // user.
                        String hotkeyStrings = Settings.Default.HotKeys;

                        List<TextBausteinHotKeyModel> items;

                        try
                        {
                            items = new List<TextBausteinHotKeyModel>(Newtonsoft.Json.JsonConvert.DeserializeObject<TextBausteinHotKeyModel[]>(hotkeyStrings));
                        }
                        catch (Exception)
                        {
                            // A failed parse starts from an empty list, so the save below writes
                            // only this item over the stored string.
                            items = [];
                        }

                        // Stored entries are matched on the triple TextBausteinID, DbID and
                        // MandantID. For example, a stored 5/1/2 is replaced by a new 5/1/2, but a
                        // new 5/1/3 is appended beside it.
                        var existing = items.FirstOrDefault(x =>
                       {
                                if (item.TextBausteinID.Equals(x.TextBausteinID))
                                {
                                    if (item.DbID.Equals(x.DbID))
                                    {
                                        return item.MandantID.Equals(x.MandantID);
                                    }
                                }

                                    return false;
                                });

                        if (existing != null)
                        {
                            items.Remove(existing);
                        }

                        items.Add(item);

                        Settings.Default.HotKeys = Newtonsoft.Json.JsonConvert.SerializeObject(items);
                        // The whole array is persisted after each added item, not once per event.
                        Settings.Default.Save();
                    }
                    catch (Exception)
                    {
                        // Any failure while registering, parsing the list or saving removes this
                        // ID's binding, even when the registration itself succeeded.
                        HotkeyManager?.Remove("TextBoxID" + item.TextBausteinID.ToString());
                    }
                }
         }

         // Löschen der Hotkeys eines oder mehrerer Textbausteine
         else if (e.Action == NotifyCollectionChangedAction.Remove)
         {
            // Registrations are keyed by TextBausteinID alone, so removing one entry unregisters
            // the combination for every entry with that ID.
            if (e.OldItems == null || HotkeyManager == null)
            {
               return;
            }

            foreach (TextBausteinHotKeyModel item in e.OldItems)
            {
                // Entfernung der OldItems von der der NHotKey-Lib
                try
                {
                    // Removing a name that was never registered throws. That is swallowed, so the
                    // list and settings cleanup below still runs.
                    HotkeyManager?.Remove("TextBoxID" + item.TextBausteinID.ToString());
                }
                catch (Exception)
                {
                    // Keine KeyCombination vorhanden
                }

                // Entfernung von Globaler Liste
                this.TextBausteine.Remove(item);
                FirePropertyChanged("isNotEmpty");
                var hotkeyStrings = Settings.Default.HotKeys;

                try
                {
                    // If the stored string cannot be parsed, the catch below leaves the settings
                    // untouched.
                    List<TextBausteinHotKeyModel> items = new(Newtonsoft.Json.JsonConvert.DeserializeObject<TextBausteinHotKeyModel[]>(hotkeyStrings));
                    var existing = items.FirstOrDefault(x =>
                    {
                            if (item.TextBausteinID.Equals(x.TextBausteinID))
                            {
                                if (item.DbID.Equals(x.DbID))
                                {
                                    return item.MandantID.Equals(x.MandantID);
                                }
                            }

                            return false;
                        });

                    // The settings are rewritten only when a matching triple was found.
                    if (existing != null)
                    {
                        items.Remove(existing);
                        Settings.Default.HotKeys = Newtonsoft.Json.JsonConvert.SerializeObject(items);
                        Settings.Default.Save();
                    }
                }

                // Entfernung des Eintrags von der Settings-Liste
                catch (Exception)
                {
                }
            }
         }

         // Swap mit gleichem Textbaustein-Objekt
         else if (e.Action == NotifyCollectionChangedAction.Replace)
         {
            // Old items lose their binding, list entry and stored entry first. The new items are
            // then registered, and the settings are written once at the end.
            if (e.OldItems == null || e.NewItems == null || HotkeyManager == null)
            {
               return;
            }

            var hotkeyStrings = Settings.Default.HotKeys;
            // This parse runs before any change and outside a try block, so an exception here
            // leaves the bindings, the list and the stored JSON as they were.
            var items = new List<TextBausteinHotKeyModel>(Newtonsoft.Json.JsonConvert.DeserializeObject<TextBausteinHotKeyModel[]>(hotkeyStrings));

            foreach (TextBausteinHotKeyModel item in e.OldItems)
            {
                // Entfernung der OldItems von der der NHotKey-Lib
                try
                {
                    HotkeyManager?.Remove("TextBoxID" + item.TextBausteinID.ToString());
                }

                //'HotKey was not registered' -Exception, wird ignoriert
                catch (Exception)
                {
                }

                // Entfernung von der TextBausteine-Liste
                this.TextBausteine.Remove(item);
                this.FirePropertyChanged("isNotEmpty");

                // Matching uses the same triple as the Add branch, and the match is removed only
                // from the in-memory list, which is saved after the new items.
                var existing = items.FirstOrDefault(x =>
                {
                        if (item.TextBausteinID.Equals(x.TextBausteinID))
                        {
                            if (item.DbID.Equals(x.DbID))
                            {
                                return item.MandantID.Equals(x.MandantID);
                            }
                        }

                            return false;
                        });

                if (existing != null)
                {
                    items.Remove(existing);
                }
            }

            foreach (TextBausteinHotKeyModel item in e.NewItems)
            {
                    // A new item without a gesture whose ID is not yet listed is put back into
                    // TextBausteine. That ends the handler, skipping the save below.
                    if (item?.HotKey == null && !TextBausteine.Any(obj => obj.TextBausteinID.Equals(item.TextBausteinID)))
                    {
                        this.TextBausteine.Add(item);
                        FirePropertyChanged("isNotEmpty");
                        return;
                    }

                    try
                    {
                        HotkeyManager?.AddOrReplace("TextBoxID" + item.TextBausteinID.ToString(), item.HotKey.Key, item.HotKey.Modifiers, this.HotKeyHandler);

                        TextBausteinHotKeyModel existing2 = items.FirstOrDefault(
                           x =>
                           {
                                if (item.TextBausteinID.Equals(x.TextBausteinID))
                                {
                                    if (item.DbID.Equals(x.DbID))
                                    {
                                        return item.MandantID.Equals(x.MandantID);
                                    }
                                }

                                   return false;
                                });
                        // A triple that is already stored keeps its old gesture. If an old item
                        // with the same triple was removed above, the new one is appended. For
                        // example, replacing 5/1/2 with 5/1/2 stores the new gesture.
                        if (existing2 == null)
                        {
                            items.Add(item);
                        }
                    }
                    catch
                    {
                        HotkeyManager?.Remove("TextBoxID" + item.TextBausteinID.ToString());
                    }
                }

            Settings.Default.HotKeys = Newtonsoft.Json.JsonConvert.SerializeObject(items);
            Settings.Default.Save();
         }

         // Reached after every action that does not return early, including the Reset raised by
         // Clear, so isNotEmpty stays current.
         this.FirePropertyChanged("isNotEmpty");
      }

      /// <summary>
      /// Textbaustein-Collection observieren, um entfernte Textbausteine in der Hotkey-Liste zu löschen
      /// </summary>
      public NotifyCollectionChangedEventHandler TextBausteinCollectionObserver
      {
         get;
         set;
      }

      /// <summary>
      /// Textbaustein-Collection observieren, um entfernte Textbausteine in der Hotkey-Liste zu löschen
      /// </summary>
      private void TextBausteinCollectionObserverHandler(Object sender, NotifyCollectionChangedEventArgs e)
      {
         // Only removals are handled. Taking the items out of TextBausteine runs the Remove branch
         // of CollectionChangedHandler, which unregisters their bindings and deletes their stored
         // entries.
         if (e.Action == NotifyCollectionChangedAction.Remove)
         {
            if (e.OldItems == null)
            {
               return;
            }

            // The work is queued at ApplicationIdle, so it runs after the observed collection's
            // change has been dispatched. Its removed items must be TextBausteinHotKeyModel
            // instances.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
            {
               foreach (TextBausteinHotKeyModel item in e.OldItems)
               {
                  TextBausteine.Remove(item);
               }

               FirePropertyChanged("isNotEmpty");
            }));
         }
      }

      /// <summary>
      /// Entfernt den Hotkey aus der Liste, indem der Textbaustein im Grid gelöscht wird.
      /// </summary>
      public ICommand DeleteHotKey
      {
         get;
         set;
      }

      private void DeleteHotKeyExecute(object obj)
      {
         // Accepts either a TextBaustein, matched on its ID, or any value Convert.ToInt32 can turn
         // into an ID.
         var itemToDelete = TextBausteine?.Where(x => obj is TextBaustein baustein ? x.TextBausteinID == baustein.ID : x.TextBausteinID.Value == Convert.ToInt32(obj))?.FirstOrDefault();

         if (itemToDelete == null)
         {
            return;
         }

         // Löschen des Items aus dem aktuellen Grid
         this.TextBausteine.Remove(itemToDelete);
         // _LoadedTextbausteine is used without a null check, so ReloadHotKeysFromSettings or
         // AddItem must have run before this command.
         this._LoadedTextbausteine.Remove(itemToDelete);
         this.FirePropertyChanged("isNotEmpty");
      }

      private bool DeleteHotKeyCanExecute(object obj)
      {
         // Only TextBaustein parameters qualify, and Execute matches them by their ID.
         return obj is TextBaustein && TextBausteine.Any(ele => ele?.TextBausteinID == (obj as TextBaustein)?.ID);
      }

      /// <summary>
      /// Läd Hotkeys des entsprechenden Users
      /// </summary>
      private void AssignHotkeys(Tuple<ObservableCollection<TextBausteinHotKeyModel>, TextBausteinHotKeyModel[]> tuple)
      {
         (ObservableCollection<TextBausteinHotKeyModel> collection, TextBausteinHotKeyModel[] items) = tuple;

         // Every item goes into the given collection, whoever it belongs to. Only entries whose
         // DbID and MandantID equal the current user's DbId and ClientId become active hotkeys.
         foreach (var item in items)
         {
            // Speichern von allen Datenbank-Hotkeys in der globalen Liste
            collection.Add(item);

            if (item.DbID != null && item.DbID == OperationManager.Instance.User.DbId)
            {
               if (item.MandantID != null && item.MandantID == OperationManager.Instance.User.ClientId)
               {
                  // The gesture is rebuilt as a MyKeyGesture from the deserialized key and
                  // modifiers before it is registered.
                  item.HotKey = new MyKeyGesture(item.HotKey.Key, item.HotKey.Modifiers);

                  // Adding to TextBausteine runs the Add branch of CollectionChangedHandler, which
                  // registers the binding and writes the entry back to settings. An item whose
                  // triple is already active is taken out of the loaded list again.
                  if (item?.HotKey != null && !TextBausteine.Any(obj => obj.TextBausteinID.Equals(item.TextBausteinID) && obj.DbID.Equals(item.DbID) && obj.MandantID.Equals(item.MandantID)))
                  {
                     this.TextBausteine.Add(item);
                  }
                  else
                  {
                     _LoadedTextbausteine.Remove(item);
                  }
               }
            }
         }

         this.FirePropertyChanged("isNotEmpty");
      }

      /// <summary>
      /// Läd alle gespeicherten Hotkeys aus der Settings-Liste
      /// </summary>
      public void ReloadHotKeysFromSettings()
      {
         try
         {
            var hotkeyStrings = Settings.Default.HotKeys;
            // The loaded list is reset before the empty check. With no stored settings it ends
            // empty, while TextBausteine and its bindings stay as they were.
            _LoadedTextbausteine = [];

            // Einstellungen sind noch nicht geladen
            if (hotkeyStrings == null || hotkeyStrings.Length <= 0)
            {
               return;
            }

            // Zuerst alle geladenen Textbausteine löschen
            foreach (var loaded in TextBausteine.ToList())
            {
               try
               {
                  // Every current binding is unregistered first. Clear then raises a Reset event,
                  // which CollectionChangedHandler only answers with the isNotEmpty notification,
                  // so the stored JSON is not rewritten by it.
                  HotkeyManager?.Remove("TextBoxID" + loaded.TextBausteinID.ToString());
               }
               catch (Exception)
               {
               }
            }

            TextBausteine.Clear();

            // JSON in Array umwandeln
            var items = Newtonsoft.Json.JsonConvert.DeserializeObject<TextBausteinHotKeyModel[]>(hotkeyStrings);
            // A parse failure on the line above lands in the empty catch after bindings and list
            // were already cleared, leaving no active hotkeys.
            AssignHotkeys(new Tuple<ObservableCollection<TextBausteinHotKeyModel>, TextBausteinHotKeyModel[]>(_LoadedTextbausteine, items));
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Ignores items without a gesture and any whose TextBausteinID is already listed, regardless
      /// of DbID or MandantID. A new item goes into both lists, and adding it to TextBausteine
      /// registers and saves it.
      /// </summary>
      public void AddItem(TextBausteinHotKeyModel baustein)
      {
         if (baustein?.HotKey == null)
         {
            return;
         }

         var exists = TextBausteine.Any(obj => obj.TextBausteinID.Equals(baustein.TextBausteinID));

         if (!exists)
         {
            this._LoadedTextbausteine ??= [];

            _LoadedTextbausteine.Add(baustein);
            TextBausteine.Add(baustein);

            FirePropertyChanged("isNotEmpty");
         }
      }

      /// <summary>
      /// Gibt das vorhandene TextBausteinHotKeyModel oder ein neues zurück, wenn es nicht in der Liste enthalten ist.
      /// </summary>
      public TextBausteinHotKeyModel GetItem(TextBaustein baustein)
      {
         // A new model returned here is neither listed nor registered. Key.None marks it as having
         // no gesture yet.
         var existing = TextBausteine.Where(obj => obj.TextBausteinID.Equals(baustein.ID)).FirstOrDefault();
         if (existing != null)
         {
            return existing;
         }

         TextBausteinHotKeyModel newModel = new()
         {
            TextBausteinID = baustein.ID,
            HotKey = new MyKeyGesture(Key.None)
         };

         return newModel;
      }

      public TextBausteinHotKeyModel GetItem(Int32 bausteinid)
      {
         // The same lookup by a raw ID. For example, GetItem(7) with no entry 7 returns an
         // unlisted model with ID 7 and Key.None.
         var existing = TextBausteine.Where(obj => obj.TextBausteinID.Equals(bausteinid)).FirstOrDefault();

         if (existing != null)
         {
            return existing;
         }

         TextBausteinHotKeyModel newModel = new()
         {
            TextBausteinID = bausteinid,
            HotKey = new MyKeyGesture(Key.None)
         };

         return newModel;
      }

      /// <summary>
      /// Prüft, ob für den Textbaustein ein Hotkey in der Liste enthalten ist.
      /// </summary>
      public bool Contains(TextbausteinViewModel Item)
      {
         // Compares on .Value, so list entries are expected to carry an ID.
         return TextBausteine.Any(x => x.TextBausteinID.Value == Item.ID);
      }

      public TextBausteinHotKeyModel[] ToArray()
      {
         // Returns a copy of all loaded entries, including other users' entries from settings, or
         // an empty array before anything was loaded.
         return _LoadedTextbausteine == null ? [] : _LoadedTextbausteine.ToArray();
      }

      #endregion
   }
}
