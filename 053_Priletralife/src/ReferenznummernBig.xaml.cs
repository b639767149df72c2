/*
 * Manages the reference-number entries of one linked entity. The entries live in a view model
 * taken from a XAML resource, which also receives the foreign key and key path. When the key
 * changes, the control adds empty entries for the kinds it was told to show first. For Firma
 * content with the matching settings it also adds debtor and creditor entries. Routed commands
 * add, edit, delete, annotate, save and generate numbers, and on load their bindings move to the
 * nearest BasePage ancestor. Edits and deletes first raise BeforeEditStarted so the host can veto
 * them, and saving is left to the host through SaveDataRequested.
 */
using Raldero.Components.Editors;
using Ql.Controllers;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Themes;
using Raldero.Components.Dialogs;
using Raldero.Components;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Resources;
using BaseEdit = DevExpress.Xpf.Editors.BaseEdit;

namespace Priletra.life
{
	/// <summary>
	/// Main editor for reference numbers...
	/// </summary>
	public partial class ReferenznummernBig : UserControl, IDisposable
    {
        #region Event args
        
        /// <summary>
        /// Passed to BeforeEditStarted before a protected entry is unlocked or deleted. A handler
        /// sets Cancel to stop the action; CancelReason then becomes the text of the information
        /// box the control shows.
        /// </summary>
        public class BeforeEditStartedEventArgs : EventArgs
        {
            /// <summary>
            /// Der Eintrag, der geändert wird soll.
            /// </summary>
            public Referenznummern Entry;
            /// <summary>
            /// Art des Zugriffes edit, delete ...
            /// </summary>
            public Editmodes Editmode;

            /// <summary>
            /// False by default, so the action goes ahead when there is no handler or a handler
            /// leaves it untouched.
            /// </summary>
            public bool Cancel = false;
            public string CancelReason = string.Empty;

            /// <summary>
            /// Stores the database entry and the requested mode; Cancel and CancelReason keep their
            /// defaults until a handler changes them.
            /// </summary>
            public BeforeEditStartedEventArgs(Referenznummern e, Editmodes em )
            {
                Entry = e;
                Editmode = em;
            }
        }

        /// <summary>
        /// Hands an entry to the host for saving. PropertyName is "TechDaten.Geloescht" when raised
        /// from a delete and empty when raised from SaveCommand.
        /// </summary>
        public class SaveDataRequestedEventArgs : EventArgs
        {
            /// <summary>
            /// Der zu speichernde Eintrag...
            /// </summary>
            public Referenznummern Entry;
            
            /// <summary>
            /// Eigenschaft, welche gespeichert werden soll...
            /// </summary>
            public string PropertyName;
            
            /// <summary>
            /// Read only by the delete path: when the host sets it, the entry stays in the view
            /// model's list.
            /// </summary>
            public bool Cancel = false;

            public SaveDataRequestedEventArgs(Referenznummern e, string PropertyName)
            {
                Entry = e;
                this.PropertyName = PropertyName;
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// Tells BeforeEditStarted handlers whether an unlock for editing or a delete is requested.
        /// </summary>
        public enum Editmodes
        {
            Edit,
            Delete
        }
        #endregion

        #region Properties
        /// <summary>
        /// Selects the type that ForeignKey is cast to when numbers are generated: FirmenBase for
        /// Firma, PersonenBase for Person, Auftraege for Auftrag. Any other value generates
        /// nothing. Only Firma gets debtor and creditor entries added automatically.
        /// </summary>
        public enum ContentTypes
        {
            Unknown,
            Person,
            Firma,
            Auftrag,
            Angebot,
            Ausschreibung,
            Lehrplan,
            Invoice,
            Address,
        }
        #endregion

        #region Private Members...
        /// <summary>
        /// Resolved from the "ViewModel" resource in the constructor and set to null in Dispose.
        /// </summary>
        private ReferenznummernControlViewModel ViewModel;
        /// <summary>
        /// The BasePage that received this control's command bindings. If other code sets it before
        /// Loaded, the Loaded handler skips redirection, because it checks for null.
        /// </summary>
        internal BasePage Page;
        /// <summary>
        /// The entry whose toolbar button was pressed last. AddCommandExecuted inserts the new
        /// entry right after it and then resets it to null.
        /// </summary>
        private ReferenznummernEntryViewModel ExistedRefNo;
        private bool _RedirectCommandBindings = true;
        #endregion

        #region Static Commands
        /// <summary>
        /// These commands will be deligates to a "normal" command binding within the first page found after the binding execution through visual tree search.
        /// If you want to use a specific or a other implementation, then use this static commands in your own command bindings...
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Refnr_ADD|Referenznummer hinzufügen|Ermöglicht das Hinzufügen von Referenznummern.", typeof(ReferenznummernBig));
        public static RoutedCommand EditCommand = new RoutedCommand("Refnr_EDIT|Referenznummer bearbeiten|Ermöglicht das Bearbeiten von Referenznummern.", typeof(ReferenznummernBig));
        public static RoutedCommand DelCommand = new RoutedCommand("Refnr_DEL|Referenznummer löschen|Ermöglicht das Löschen von Referenznummern.", typeof(ReferenznummernBig));
        public static RoutedCommand AddNotizCommand = new RoutedCommand("RefnrNotiz_SHOW|Referenznummer Notiz anzeigen|Ermöglicht das Anzeigen von Notizen einer Referenznummer.", typeof(ReferenznummernBig));
        public static RoutedCommand SaveCommand = new RoutedCommand("RefnrNotiz_Save|Referenznummer Notiz speichern|Ermöglicht das Speichern von Notizen einer Referenznummer.", typeof(ReferenznummernBig));
        /// <summary>
        /// Unlike the other commands, this one has no text or owner type. It drives
        /// GenerateCommandExecuted, which writes a generated number into the entry.
        /// </summary>
        public static RoutedCommand GenerateCommand = new RoutedCommand();
        #endregion

        #region Dependency properties

        /// <summary>
        /// The resource lookup has to follow InitializeComponent, because the resource only exists
        /// once the XAML is loaded. FindResource throws if the key is missing. Setting Parent gives
        /// the view model a reference back to this control.
        /// </summary>
        public ReferenznummernBig()
        {
            InitializeComponent();

            ViewModel = (ReferenznummernControlViewModel) FindResource("ViewModel");
            ViewModel.Parent = this;
        }

        /// <summary>
        /// Defaults to Unknown. Each change calls RefreshReferenzNrArten on the view model.
        /// </summary>
        public static readonly DependencyProperty ContentTypeProperty = DependencyProperty.Register("ContentType", typeof(ContentTypes), typeof(ReferenznummernBig), new UIPropertyMetadata(ContentTypes.Unknown, OnContentTypeChanged));
        public ContentTypes ContentType
        {
            get => (ContentTypes) GetValue(ContentTypeProperty);
            set => SetValue(ContentTypeProperty, value);
        }

        public static readonly DependencyProperty BANrReadOnlyProperty = DependencyProperty.Register("BANrReadOnly", typeof(bool), typeof(ReferenznummernBig), new UIPropertyMetadata(false));

        public bool BANrReadOnly
        {
            get => (bool)GetValue(BANrReadOnlyProperty);
            set => SetValue(BANrReadOnlyProperty, value);
        }

        /// <summary>
        /// Defaults to true. Both AddCommandCanExecute and DelCommandCanExecute check it; its
        /// change callback does nothing here and is virtual for derived controls.
        /// </summary>
        public static readonly DependencyProperty AllowAddOrDeleteProperty = DependencyProperty.Register("AllowAddOrDelete", typeof(bool), typeof(ReferenznummernBig), new UIPropertyMetadata(true, OnAllowAddOrDeleteChanged));

        public bool AllowAddOrDelete
        {
            get => (bool)GetValue(AllowAddOrDeleteProperty);
            set => SetValue(AllowAddOrDeleteProperty, value);
        }

        /// <summary>
        /// The linked entity itself, not just its ID. It must match ContentType, because
        /// CalcCustomerNoAsync casts it to the type that ContentType selects. Each change is
        /// forwarded to the view model and then runs InitializeNumbers.
        /// </summary>
        public static readonly DependencyProperty ForeignKeyProperty = DependencyProperty.Register("ForeignKey", typeof(object), typeof(ReferenznummernBig), new UIPropertyMetadata(null, OnForeignKeyChanged));

        public object ForeignKey
        {
            get => GetValue(ForeignKeyProperty);
            set => SetValue(ForeignKeyProperty, value);
        }

        /// <summary>
        /// WPF runs the change callback only when the value changes. The default "ID" is therefore
        /// not forwarded to the view model by this control; only an explicitly assigned path is.
        /// </summary>
        public static readonly DependencyProperty ForeignKeyPathProperty = DependencyProperty.Register("ForeignKeyPath", typeof(string), typeof(ReferenznummernBig), new UIPropertyMetadata("ID", OnForeignKeyPathChanged));

        public string ForeignKeyPath
        {
            get => (string)GetValue(ForeignKeyPathProperty);
            set => SetValue(ForeignKeyPathProperty, value);
        }

        /// <summary>
        /// Disables Add, AddNotiz and Del through their CanExecute handlers. The Edit, Save and
        /// Generate CanExecute handlers do not check it.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ReferenznummernBig), new PropertyMetadata(false));

        public bool IsReadOnly
        {
            get => (bool) GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Eventhandler whenever a item should be changed...
        /// </summary>
        public event EventHandler<BeforeEditStartedEventArgs> BeforeEditStarted;
        /// <summary>
        /// Eventhandler whenever a item should be saved...
        /// </summary>
        public event EventHandler<SaveDataRequestedEventArgs> SaveDataRequested;

        /// <summary>
        /// Manual load of Reference Number Kinds which should be initialized...
        /// </summary>
        public List<RefNrArten> InitializeWithNumbers { get; set; } = new List<RefNrArten>();

        /// <summary>
        /// If this list is not empty then only these numbers can be handled
        /// </summary>
        public List<RefNrArten>  ShowOnlyNumbers { get; set; } = new List<RefNrArten>();

        /// <summary>
        /// Moves the command bindings of this control into the hosting page on load...
        /// </summary>
        public bool RedirectCommandBindings {
            get => _RedirectCommandBindings; 
            set => _RedirectCommandBindings = value; 
        }
        #endregion

        #region Event Handler´s
        /// <summary>
        /// Walks up to the first BasePage and moves every command binding of this control into that
        /// page. Each binding replaces the page's binding for the same command, so the command
        /// reaches these handlers from anywhere on the page. Once Page is set, later Loaded events
        /// skip this block. With no BasePage ancestor, the bindings stay on the control.
        /// </summary>
        private void ReferenznummernBig_Loaded(object sender, EventArgs e)
        {
            // Redirect the commandbindings if it was necessary...
            if(RedirectCommandBindings && Page == null && CommandBindings.Count > 0)
            {
                // Maybe call before by user. Normally not the case but user can do it...
                DependencyObject d = Parent;
                // The walk starts at the logical Parent and then follows visual parents. It ends
                // at the first BasePage or at null.
                while(d != null && !(d is BasePage))
                    d = VisualTreeHelper.GetParent(d);

                // The array of page bindings is taken once, before any of them are removed or
                // added.
                if (d is BasePage page)
                {
                    Page = page;

                    // Die define command bindings...
                    CommandBinding[] DefinedCommands = Page.CommandBindings.OfType<CommandBinding>().ToArray();

                    // Evtl. gleiche in control löschen...
                    foreach(CommandBinding cb in CommandBindings.OfType<CommandBinding>().ToList())
                    {
                        // Removing during the loop is allowed because the loop runs over a ToList
                        // copy.
                        CommandBindings.Remove(cb);

                        // Wenn die in der Seite enthalten sind, dann dort entfernen...
                        if (DefinedCommands.Any(x => x.Command == cb.Command))
                        {
                            // Only the first page binding with the same command is removed, which
                            // leaves the moved binding as the page's handler for that command.
                            CommandBinding cbRem = DefinedCommands.First(x => x.Command == cb.Command);
                            Page.CommandBindings.Remove(cbRem);
                        }

                        // Und in aktuelle Seite einfügen...
                        Page.CommandBindings.Add(cb);
                    }
                }
            }
        }
        #endregion

        #region Control methods
        //---------------------------------------------------------------------
        private static void OnContentTypeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Forwards to the virtual instance method, so derived controls can react to the
            // change.
            var source = o as ReferenznummernBig;
            source?.OnContentTypeChanged((ContentTypes)e.OldValue, (ContentTypes)e.NewValue);
        }

        //---------------------------------------------------------------------
        protected virtual ContentTypes OnCoerceContentType(ContentTypes value)
        {
            return value;
        }
        //---------------------------------------------------------------------
        protected virtual void OnContentTypeChanged(ContentTypes oldValue, ContentTypes newValue)
        {
            // The set of available kinds depends on the content type, so the view model rebuilds
            // it.
            ViewModel.RefreshReferenzNrArten();
        }
        //---------------------------------------------------------------------
        private static void OnAllowAddOrDeleteChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Forwards old and new value to the overridable instance handler.
            var source = o as ReferenznummernBig;
            source?.OnAllowAddOrDeleteChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        //---------------------------------------------------------------------
        protected virtual void OnAllowAddOrDeleteChanged(bool oldValue, bool newValue)
        {

        }
        //---------------------------------------------------------------------
        private static void OnForeignKeyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Same forwarding pattern as for ContentType; old and new value are passed through
            // untyped.
            var source = o as ReferenznummernBig;
            source?.OnForeignKeyChanged(e.OldValue, e.NewValue);
        }
        //---------------------------------------------------------------------
        protected virtual void OnForeignKeyChanged(object oldValue, object newValue)
        {
            // The view model receives the new key first; the missing entries are added afterwards.
            ViewModel.ForeignKey = newValue;
            InitializeNumbers();
        }
        //---------------------------------------------------------------------
        private static void OnForeignKeyPathChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var source = o as ReferenznummernBig;
            // Null-conditional ToString turns a null path into a null string rather than throwing.
            source?.OnForeignKeyPathChanged(e.OldValue?.ToString(), e.NewValue?.ToString());
        }
        //---------------------------------------------------------------------
        protected virtual void OnForeignKeyPathChanged(string oldValue, string newValue)
        {
            ViewModel.ForeignKeyPath = newValue;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Eintragen, falls noch nicht vorhanden...
        /// </summary>
        private void InitializeNumbers()
        {
            // Records whether at least one entry was added, so the global event is raised once per
            // call rather than once per entry.
            bool AddedSomething = false;
            var AllReferenzNumbers = Listings.ReferenzNrArten;
            // Example: InitializeWithNumbers holds kinds A and B, the entries already contain A,
            // and ShowOnlyNumbers is empty. One empty entry for B is added, and the event is
            // raised once.
            if(InitializeWithNumbers.Count > 0)
            {
                foreach(var InitKind in InitializeWithNumbers)
                {
                    // Kinds that already have an entry are skipped, so repeated key changes don't
                    // add duplicates.
                    if(!ViewModel.Entries.Any(x => x.Kind.Kind == InitKind))
                    {
                        // An empty ShowOnlyNumbers allows every kind; otherwise only the listed
                        // kinds are added.
                        if(!ShowOnlyNumbers.Any() || ShowOnlyNumbers.Contains(InitKind))
                        {
                            // ArtID is looked up by matching the kind record's EnumID to the
                            // enum's integer value. If no record matches, FirstOrDefault yields
                            // the default ID.
                            ViewModel.Entries.Add(new ReferenznummernEntryViewModel(ViewModel, new Referenznummern()
                            {
                                ArtID = AllReferenzNumbers.Where(art => art.EnumID == (int)InitKind).Select(art => art.ID).FirstOrDefault(),
                                Wert = string.Empty
                            }));
                            AddedSomething = true;
                        }
                    }
                }
                if (AddedSomething)
                {
                    RaiseReloadRefArtEvent();
                }
            }

            // Runs even when InitializeWithNumbers is empty.
            CheckAndGenerateCustomerNumbers();
        }
        //---------------------------------------------------------------------
        private void CheckAndGenerateCustomerNumbers()
        {
            // Acts only when CashAutoGenerateDeb is set and ContentType is Firma. Because the
            // creditor check sits inside this block, a creditor entry is added only when both
            // settings are on. Each kind is added at most once, judged by the entries already
            // present.
            if(App.ClientDbSettings.CashAutoGenerateDeb)
            {
                bool AddedSomething = false;
                if(ContentType == ContentTypes.Firma)
                {
                    if (App.ClientDbSettings.CashAutoGenerateDeb)
                    {
                        if (!ViewModel.Entries.Any(x => x.Kind.Kind == RefNrArten.Debitorennummer))
                        {
                            // Only ArtID is set; Wert keeps whatever the Referenznummern
                            // constructor gives it.
                            ViewModel.Entries.Add(new ReferenznummernEntryViewModel(ViewModel, new Referenznummern
                            {
                                ArtID = Listings.ReferenzNrArten.Where(art => art.EnumID == (int)RefNrArten.Debitorennummer).Select(art => art.ID).FirstOrDefault()
                            }));
                            AddedSomething = true;
                        }
                    }

                    if (App.ClientDbSettings.CashAutoGenerateKred)
                    {
                        if (!ViewModel.Entries.Any(x => x.Kind.Kind == RefNrArten.Kreditorennummer))
                        {
                            ViewModel.Entries.Add(new ReferenznummernEntryViewModel(ViewModel, new Referenznummern
                            {
                                ArtID = Listings.ReferenzNrArten.Where(art => art.EnumID == (int)RefNrArten.Kreditorennummer).Select(art => art.ID).FirstOrDefault(),
                            }));
                            AddedSomething = true;
                        }
                    }

                    // One reload event covers both possible additions.
                    if (AddedSomething)
                    {
                        RaiseReloadRefArtEvent();
                    }
                }
            }
        }
	        
        //---------------------------------------------------------------------
        private async Task<string> CalcNewKreditorNo()
        {
            // Fixes the kind to Kreditorennummer and otherwise behaves exactly like
            // CalcCustomerNoAsync.
            return await CalcCustomerNoAsync(RefNrArten.Kreditorennummer);
        }
        //---------------------------------------------------------------------
        private async Task<string> CalcNewDebitorNo()
        {
            return await CalcCustomerNoAsync(RefNrArten.Debitorennummer);
        }

        //---------------------------------------------------------------------
        private async Task<string> CalcCustomerNoAsync(RefNrArten Type)
        {
            // Builds a name from the linked entity and maps its first character to a two-digit
            // prefix. It then loads the stored values of the requested kind that start with that
            // prefix and returns the highest one plus one. Without a match it returns the prefix
            // times 1000. Unsupported content types and empty names give an empty string.
            switch (ContentType)
            {
                case ContentTypes.Firma:
                    // Dann den ersten Buchstaben des Firmennamens holen...
                    string fname = ((FirmenBase)ForeignKey).Firmenname.ToString(" ");
                    if (string.IsNullOrEmpty(fname))
                        fname = ((FirmenBase)ForeignKey).Name.ToString(NameType.NameFormat.VornameNachname);
                    if (!string.IsNullOrEmpty(fname))
                    {
                        // Example: a name starting with 'm' is upper-cased to 'M', giving 77 - 65
                        // + 11 = 23. The query then keeps values that start with "23".
                        int StartCharNo = CharToNumber(fname.First());
                        await using (var DataContext = ConnectionManager.NewDataContext())
                        {
                            // The search covers only entries of the requested kind that are not
                            // deleted, belong to a non-deleted company and have a value. The
                            // top value is taken in numeric order; values that are not numbers
                            // are skipped.
                            var LastCustomerNo = 
                                (await DataContext.Referenznummern
                                .Where(d => d.Art.EnumID == (int)Type &&
                                            d.FirmaID != null &&
                                            d.Firma.TechDaten.Geloescht == false &&
                                            d.Wert != null &&
                                            d.TechDaten.Geloescht == false &&
                                            d.Wert.StartsWith(StartCharNo.ToString())
                                ).ToListAsync())
                                .Where(d => int.TryParse(d.Wert, out _))
                                .OrderByDescending(d => int.Parse(d.Wert))
                                .FirstOrDefault();
                            // Example: with stored values "23017" and "230", numeric ordering
                            // picks 23017, so the result is "23018". With no match the result is
                            // "23000".
                            return EvaluateCustomerNo(LastCustomerNo, StartCharNo);
                        }
		            }
                    break;
                case ContentTypes.Person:
                    // Dann den ersten Buchstaben des Personennamens holen...
                    string pname = ((PersonenBase)ForeignKey).Name.ToString(NameType.NameFormat.VornameNachname);
                    if (!string.IsNullOrEmpty(pname))
                    {
                        int StartCharNo = CharToNumber(pname.First());
                        // Womöglich die letzte eigene Nummer mit diesem Counter suchen...
                        await using (var DataContext = ConnectionManager.NewDataContext())
                        {
                            // StartsWith runs in the database. The numeric filter and the ordering
                            // run in memory after ToListAsync, because int.TryParse with an out
                            // variable cannot be translated to SQL.
                            var LastCustomerNo =
                                (await DataContext.Referenznummern
                                .Where(d => d.Art.EnumID == (int)Type &&
                                            d.PersonID != null &&
                                            d.Person.TechDaten.Geloescht == false &&
                                            d.Wert != null &&
                                            d.TechDaten.Geloescht == false &&
                                            d.Wert.StartsWith(StartCharNo.ToString())
                                ).ToListAsync())
                                .Where(d => int.TryParse(d.Wert, out _))
                                .OrderByDescending(d => int.Parse(d.Wert))
                                .FirstOrDefault();
                            // The value passed on has been through the TryParse filter, so
                            // int.Parse in EvaluateCustomerNo receives a numeric string.
                            return EvaluateCustomerNo(LastCustomerNo, StartCharNo);
		                }
		            }
                    break;
                case ContentTypes.Auftrag:
                    // Dann den ersten Buchstaben des Auftragsnames holen...
                    string aname = ((Auftraege)ForeignKey).Anzeigename;
                    if (!string.IsNullOrEmpty(aname))
                    {
                        int StartCharNo2 = CharToNumber(aname.First());
                        // Womöglich die letzte eigene Nummer mit diesem Counter suchen...
                        await using (var DataContext = ConnectionManager.NewDataContext())
                        {
                            // Same query shape as the other two cases, restricted to entries
                            // linked to a non-deleted Auftrag.
                            var LastCustomerNo =
                                (await DataContext.Referenznummern
                                .Where(d => d.Art.EnumID == (int)Type &&
                                            d.AuftragID != null &&
                                            d.Auftrag.TechDaten.Geloescht == false &&
                                            d.Wert != null &&
                                            d.TechDaten.Geloescht == false &&
                                            d.Wert.StartsWith(StartCharNo2.ToString())
                                ).ToListAsync())
                                .Where(d => int.TryParse(d.Wert, out _))
                                .OrderByDescending(d => int.Parse(d.Wert))
                                .FirstOrDefault();
                            return EvaluateCustomerNo(LastCustomerNo, StartCharNo2);
		                }
		            }
                    break;
            }
            // Reached for Unknown and the other unsupported types, or when the chosen name is
            // empty. GenerateCommandExecuted ignores this result.
            return string.Empty;
        }
        //---------------------------------------------------------------------
        private string EvaluateCustomerNo(Referenznummern? LastCustomerNo, int StartCharNo)
            => (LastCustomerNo is null 
                   ? StartCharNo * 1000
                   : int.Parse(LastCustomerNo.Wert) + 1
                ).ToString();
        //---------------------------------------------------------------------
        private int CharToNumber (char TargetChar)
        {
            // Der Buchstabe A ist jetzt 11...
            return char.ToUpper(TargetChar) - 'A' + 11;
        }
        //---------------------------------------------------------------------
        private void RaiseReloadRefArtEvent()
        {
            // Fires MainModule's DbContextMustDetectChanges global event with no payload. It is
            // called after entries are added.
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.DbContextMustDetectChanges, null);
        }

        //---------------------------------------------------------------------
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is the kind view model; its database ID becomes the new entry's ArtID.
            // The third constructor argument is false here, while InitializeNumbers uses the
            // two-argument form.
            var EntryArt = (ReferenznummerartenViewModel)e.Parameter;
            var NewEntry = new ReferenznummernEntryViewModel(ViewModel, new Referenznummern
            {
                ArtID = EntryArt.DbEntry.ID,
                Wert = string.Empty
            }, false);
            
            // Without a remembered toolbar entry the new entry goes to the end of the list. If the
            // remembered entry is no longer in the list, IndexOf returns -1 and the insert lands
            // at position 0.
            if(ExistedRefNo == null)
            {
                ViewModel.Entries.Add(NewEntry);
            }
            else
            {
                int index = ViewModel.Entries.IndexOf(ExistedRefNo) + 1;
                ViewModel.Entries.Insert(index, NewEntry);
                ExistedRefNo = null;
            }

            // Focus moves to the new entry's text so the value can be typed at once.
            NewEntry.FocusText();

            RaiseReloadRefArtEvent();
        }

        //---------------------------------------------------------------------
        private void ToolbarButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseLeftButtonDown runs before the button executes its command, so the
            // clicked row's entry is stored in time for AddCommandExecuted. Any other sender
            // clears it.
            ExistedRefNo = sender is ToolbarButton Button ? (ReferenznummernEntryViewModel)Button.DataContext : null;
        }
        //---------------------------------------------------------------------
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = AllowAddOrDelete && ViewModel is not null && ViewModel.ReferenzNrArten.Any(x => x.IsAvailable) && !IsReadOnly;
        //---------------------------------------------------------------------
        private void AddNotizCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Makes the note visible and focuses it. The matching CanExecute allows this only when
            // the entry has no note yet and the control is not read-only.
            var EntryNote = (ReferenznummernEntryViewModel)e.Parameter;
            EntryNote.EnableNote();
            EntryNote.FocusNotes();
        }
        //---------------------------------------------------------------------
        private void AddNotizCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var EntryNote = (ReferenznummernEntryViewModel)e.Parameter;
            e.CanExecute = EntryNote is not null && !(EntryNote.HasNote) && !IsReadOnly;
        }
        //---------------------------------------------------------------------
        private void SaveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Editors push their value to the source on lost focus (see UpdateBinding), but a
            // command can run while focus is still in the editor. Updating the source here makes
            // sure DbEntry holds the typed value before the host saves it.
            var EntryNote = (ReferenznummernEntryViewModel)e.Parameter;
            // Damit wird das Binding aktualisiert...
            if(e.OriginalSource is SpinEdit SE)
            {
                (SE.GetBindingExpression(BaseEdit.EditValueProperty) ?? SE.GetBindingExpression(BaseEdit.EditValueProperty)).UpdateSource();
            }
            else if(e.OriginalSource is TextEdit TE)
            {
                // For a TextEdit this expects an EditValue binding to exist.
                TE.GetBindingExpression(BaseEdit.EditValueProperty).UpdateSource();
            }

		    // Goes through OnSaveDataRequested with an empty property name; a Cancel set by the
		    // host has no effect here.
		    OnSaveDataRequested(this, new SaveDataRequestedEventArgs(EntryNote.DbEntry, ""));
            // Focus goes back to the notes so typing can continue after the save.
            EntryNote.FocusNotes();
        }
        //---------------------------------------------------------------------
        private void SaveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var EntryNote = (ReferenznummernEntryViewModel)e.Parameter;
            // Saving is offered only for an entry with a non-empty Value.
            e.CanExecute = EntryNote is not null && !string.IsNullOrEmpty(EntryNote.Value);
        }
        //---------------------------------------------------------------------
        private async void GenerateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The entry's own kind decides whether a debtor, creditor or other number series is
            // searched. An empty result leaves IntegerValue unchanged.
            var Entry = (ReferenznummernEntryViewModel)e.Parameter;
            var NewNumber = await CalcCustomerNoAsync(Entry.Kind.Kind);
            if (string.IsNullOrEmpty(NewNumber) is false)
            {
                // The generated text is purely numeric, so int.Parse succeeds.
                Entry.IntegerValue = int.Parse(NewNumber);
            }
        }
        //---------------------------------------------------------------------
        private void GenerateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Generate stays enabled regardless of IsReadOnly, AllowAddOrDelete or the entry's
            // state.
            e.CanExecute = true;
        }

        //---------------------------------------------------------------------
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is ReferenznummernEntryViewModel EntryVm && EntryVm.IsLocked && EntryVm.IsProtected;

        //---------------------------------------------------------------------
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // EditCommandCanExecute allows this only for entries that are locked and protected.
            // For a debtor or creditor number other than zero, the method first checks for
            // non-deleted bookings of the current client that use the number as Konto or
            // Gegenkonto. If there are any, the user is asked: Cancel ends here, and OK goes on to
            // the unlock step.
            var Entry = (ReferenznummernEntryViewModel)e.Parameter;
            if (((Entry.Kind.Kind == RefNrArten.Debitorennummer) | (Entry.Kind.Kind == RefNrArten.Kreditorennummer)) &&
                (Entry.IntegerValue != 0))
            {
                // A synchronous query on the calling thread. The using declaration disposes the
                // context when the method returns.
                using var DataContext = ConnectionManager.NewDataContext();
                int IntValue = Entry.IntegerValue;
                if(DataContext.Buchungen.Where(x => 
                    x.Buchungsstapel.Wirtschaftsjahr.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false &&
                    x.Konto == IntValue == true | x.Gegenkonto == IntValue).Any())
                {
                    if (Msg.Show("Übernahme nicht möglich", "Konto bereits bebucht", $"Das Konto {IntValue} dieses {(Entry.Kind.Kind == RefNrArten.Debitorennummer ? "Debitor" : "Kreditor")}s ist bereits bebucht. Daher kann die {(Entry.Kind.Kind == RefNrArten.Debitorennummer ? "Debitor" : "Kreditor")}ennummer nicht geändert werden. Der Wert wird zurückgesetzt.", MsgButtons.OKCANCEL, MsgIcons.QUESTION, MsgResult.CANCEL) == MsgResult.CANCEL)
                    {
                        return;
                    }
                }
            }
            // Handlers may veto the unlock, for example when the number must not change. Only when
            // nobody cancels is the entry unlocked and focused.
            if (((ReferenznummernEntryViewModel) e.Parameter).IsLocked && ((ReferenznummernEntryViewModel) e.Parameter).IsProtected)
            {
                var args = new BeforeEditStartedEventArgs(((ReferenznummernEntryViewModel) e.Parameter).DbEntry,
                    Editmodes.Edit);
                // das deshalb, weil der User auch einfach die EventHandler
                // hinzufügen kann (ohne OnBeforEditStarted() aus der eigenen
                // Ableitung aufzurufen) oder auch, um die Information,
                // daß der EventHandler nicht aufgerufen wurde, mitzugeben.
                BeforeEditStarted?.Invoke(this, args);

                // The host's reason is shown as given, and the entry stays locked.
                if (args.Cancel)
                {
                    Msg.Show("Information", "Bearbeitung nicht möglich",
                        args.CancelReason, MsgButtons.OK);
                    return;
                }

                ((ReferenznummernEntryViewModel) e.Parameter).IsLocked = false;
                ((ReferenznummernEntryViewModel)e.Parameter).FocusText();
            }
        }
        
        //---------------------------------------------------------------------
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The arguments are always created, but handlers are only asked when the entry's kind
            // is protected; entries of unprotected kinds are never vetoed.
            var ArgsBefore = new BeforeEditStartedEventArgs(((ReferenznummernEntryViewModel)e.Parameter).DbEntry, Editmodes.Delete);

            // Only if entry is protected, or not...
            if (((ReferenznummernEntryViewModel)e.Parameter).Kind.IsProtected)
            {
                // das deshalb, weil der User auch einfach die EventHandler
                // hinzufügen kann (ohne OnBeforEditStarted() aus der eigenen
                // Ableitung aufzurufen) oder auch, um die Information,
                // daß der EventHandler nicht aufgerufen wurde, mitzugeben.
                BeforeEditStarted?.Invoke(this, ArgsBefore);
            }

            // Go on...
            if (ArgsBefore.Cancel == false)
            {
                // Confirmation is skipped for entries that were never saved (ID 0) or that have an
                // empty value. Those are removed at once. Answering No skips the block, and
                // because Cancel is false no message follows.
                if (((ReferenznummernEntryViewModel)e.Parameter).DbEntry.ID == 0 ||
                    string.IsNullOrEmpty(((ReferenznummernEntryViewModel)e.Parameter).Value) ||
                    (Msg.Show("Löschen", "Referenznummer löschen", "Möchten Sie diese Referenznummer wirklich löschen?", MsgButtons.YESNO, MsgIcons.QUESTION, MsgResult.NO) == MsgResult.YES))
                {
                    // An empty value is replaced by the fixed text before the entry is marked
                    // deleted, so the saved row carries a non-empty Wert.
                    if (string.IsNullOrEmpty(((ReferenznummernEntryViewModel)e.Parameter).Value))
                    {
                        ((ReferenznummernEntryViewModel)e.Parameter).DbEntry.Wert = "gelöscht durch Benutzer";
                    }
                    // soll am server markiert werden
                    var TechDaten = ((ReferenznummernEntryViewModel)e.Parameter).DbEntry.TechDaten;
                    // The row is only marked deleted, with time and the current user's acronym;
                    // the host writes it through SaveDataRequested.
                    TechDaten.Geloescht = true;
                    TechDaten.GeloeschtDatum = DateTime.Now;
                    TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                    var ArgsSave = new SaveDataRequestedEventArgs(((ReferenznummernEntryViewModel)e.Parameter).DbEntry,
                        $"TechDaten.{nameof(TechDatenType.Geloescht)}");
                    SaveDataRequested?.Invoke(this, ArgsSave);

                    // If the host cancels, the entry stays in the panel, and the deletion flags
                    // set above remain on DbEntry.
                    if (ArgsSave.Cancel)
                    {
                        return;
                    }
                    // aus dem panel entfernen (schaut die gui an)...
                    ViewModel.RemoveEntry((ReferenznummernEntryViewModel)e.Parameter);
                    // alle weiteren operationen machen derjenige, der diesen
                    // control hostet
                    return;
                }
            }

            // Reached after a veto or a declined confirmation; only the veto shows a message.
            if (ArgsBefore.Cancel)
            {
                Msg.Show("Information", "Löschen nicht möglich", ArgsBefore.CancelReason, MsgButtons.OK);
            }
        }

        //---------------------------------------------------------------------
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = AllowAddOrDelete && (ReferenznummernEntryViewModel)e.Parameter is not null && !IsReadOnly;

        //---------------------------------------------------------------------
        public void OnSaveDataRequested(object sender, SaveDataRequestedEventArgs e)
        {
            // Ignores its sender argument and always raises the event with this control as sender.
            SaveDataRequested?.Invoke(this, e);
        }

        //---------------------------------------------------------------------
        private void UpdateBinding(FrameworkElement InputElement)
        {
            // The element that loses focus is often a part inside an editor's template. The method
            // climbs the TemplatedParent chain until it reaches a TextEdit or SpinEdit and then
            // updates that editor's EditValue binding.
            if (InputElement is TextEdit || InputElement is SpinEdit)
            {
                BindingOperations.GetBindingExpression(InputElement, BaseEdit.EditValueProperty)?.UpdateSource();
                return;
            }
            UpdateBinding(InputElement.TemplatedParent as FrameworkElement);
        }

        //---------------------------------------------------------------------
        private void UIElement_OnLostKeyboardFocus(object Sender, KeyboardFocusChangedEventArgs E)
        {
            // Runs on every lost keyboard focus inside the control, so typed values reach the
            // source as soon as the user leaves a field.
            UpdateBinding((FrameworkElement)Sender);
        }
        #endregion

        #region Dispose Pattern
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposedValue;
        /// <summary>
        /// With disposing true, this clears this control's bindings and cuts the link between view
        /// model and control in both directions. It also drops the page reference and empties both
        /// kind lists.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Clear bindings
                    BindingOperations.ClearAllBindings(this);

                    if (ViewModel is not null)
                    {
                        // The view model is detached before the field is cleared, so it no longer
                        // refers back to this control.
                        ViewModel.Parent = null;
                    }
                    ViewModel = null;
                    Page = null;
                    if (InitializeWithNumbers is not null)
                        InitializeWithNumbers.Clear();
                    InitializeWithNumbers = null;
                    if (ShowOnlyNumbers is not null)
                        ShowOnlyNumbers.Clear();
                    ShowOnlyNumbers = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Always takes the disposing path.
            Dispose(disposing: true);
        }
        #endregion
    }
}
