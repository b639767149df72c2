/*
 * Edits the working-time rules of a Teilnahmeverlauf, Auftraege or Mandanten object. When the data
 * context changes, the view model's Arbeitszeiten list is rebuilt, and a default entry is created
 * when the object has none. The routed add, edit, delete and transfer commands open entries either
 * in the legacy EditWindow or through the view model's dialog. The legacy window's OK and Close
 * events are hooked up by the EditWindow property callback. The control never persists anything
 * itself: saving and rolling back are requested from the host through the ActionRequired event.
 * Validate reports overlapping validity periods through GültigkeitenValid and gaps between periods
 * through GültigkeitenComplete.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ArbeitszeitenEditControl.xaml
    /// </summary>
    public partial class ArbeitszeitenEditControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to true, so the legacy EditWindow is used unless the host sets this to false.
        /// </summary>
        public static readonly DependencyProperty UseLegacyEditWindowProperty =
            DependencyProperty.Register("UseLegacyEditWindow", typeof(bool), typeof(ArbeitszeitenEditControl), new PropertyMetadata(true));
        /// <summary>
        /// The change callback moves the OK/Close event subscriptions from the old window to the
        /// new one.
        /// </summary>
        public static readonly DependencyProperty EditWindowProperty =
            DependencyProperty.Register("EditWindow", typeof(ArbeitszeitEditWindowControl), typeof(ArbeitszeitenEditControl), new FrameworkPropertyMetadata(EditWindowChanged));
        /// <summary>
        /// Each command has matching CanExecute and Executed handlers further down, named after it.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Arbeitszeit_ADD", typeof(ArbeitszeitenEditControl));
        public static RoutedCommand EditCommand = new RoutedCommand("Arbeitszeit_EDIT", typeof(ArbeitszeitenEditControl));
        public static RoutedCommand DelCommand = new RoutedCommand("Arbeitszeit_DEL", typeof(ArbeitszeitenEditControl));
        public static RoutedCommand ArbeitszeitÜbernahmeCommand = new RoutedCommand("Arbeitszeit_ÜBERNAHME", typeof(ArbeitszeitenEditControl));

        public ArbeitszeitenEditControlViewModel ViewModel;
        public ArbeitszeitenEditControl()
        {
            InitializeComponent();
            // Must come after InitializeComponent so that the XAML resources exist; FindResource
            // throws if the key is missing.
            ViewModel = (ArbeitszeitenEditControlViewModel)FindResource("ViewModel");
            // Parent lets the view model call back into this control, for example to raise
            // ActionRequired.
            ViewModel.Parent = this; ViewModel.RegisterDialogService(ArbeitszeitEditDialog);
            DataContextChanged += OnDataContextChanged;
        }

        public delegate void ActionRequiredEventHandler(object sender, ArbeitszeitActionEventArgs e);
        /// <summary>
        /// The host subscribes here and carries out saving or rejecting changes; with no
        /// subscriber, both requests are silently dropped.
        /// </summary>
        public event ActionRequiredEventHandler ActionRequired;

        internal void SaveEntry() { ActionRequired?.Invoke(this, new ArbeitszeitActionEventArgs(ArbeitszeitArgActions.Save)); }
        /// <summary>
        /// Unlike SaveEntry, this passes the entry whose edits should be discarded.
        /// </summary>
        internal void RejectEntry(ArbeitszeitenEntryViewModel Entry) { ActionRequired?.Invoke(this, new ArbeitszeitActionEventArgs(ArbeitszeitArgActions.RejectChanges, Entry)); }

        /// <summary>
        /// Both flags start true and are only changed by Validate; their setters raise
        /// PropertyChanged so bindings refresh.
        /// </summary>
        private bool _GültigkeitenValid = true;
        public bool GültigkeitenValid { get { return _GültigkeitenValid; } set { _GültigkeitenValid = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GültigkeitenValid")); } }
        private bool _GültigkeitenComplete = true;
        public bool GültigkeitenComplete { get { return _GültigkeitenComplete; } set { _GültigkeitenComplete = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("GültigkeitenComplete")); } }

        public bool UseLegacyEditWindow { get { return (bool)GetValue(UseLegacyEditWindowProperty); } set { SetValue(UseLegacyEditWindowProperty, value); } }

        /// <summary>
        /// Detaching from the old window stops a replaced window from still adding or editing
        /// entries through this control.
        /// </summary>
        private static void EditWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ArbeitszeitenEditControl Control = (ArbeitszeitenEditControl)d;
            if (e.OldValue != null)
            {
                ArbeitszeitEditWindowControl OldWindow = (ArbeitszeitEditWindowControl)(e.OldValue);
                OldWindow.OkButtonClicked -= Control.EditWindow_OkButtonClicked;
                OldWindow.CloseButtonClicked -= Control.EditWindow_CloseButtonClicked;
            }
            if (e.NewValue != null)
            {
                ArbeitszeitEditWindowControl NewWindow = (ArbeitszeitEditWindowControl)(e.NewValue);
                NewWindow.OkButtonClicked += Control.EditWindow_OkButtonClicked;
                NewWindow.CloseButtonClicked += Control.EditWindow_CloseButtonClicked;
            }
        }
        public ArbeitszeitEditWindowControl EditWindow { get { return (ArbeitszeitEditWindowControl)GetValue(EditWindowProperty); } set { SetValue(EditWindowProperty, value); } }
        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // The window's DataContext is the entry being edited. Add mode inserts it through the
            // view model; any other mode updates the existing entry.
            ArbeitszeitenEntryViewModel ArbeitszeitenEntryVM = (ArbeitszeitenEntryViewModel)e.DataContext;
            if (e.EditMode == EditDialogWindow.EditModes.Add)
                ViewModel.AddArbeitszeit(ArbeitszeitenEntryVM);
            else
                ViewModel.EditArbeitszeit(ArbeitszeitenEntryVM);
            e.Close();
        }
        /// <summary>
        /// Cancelling an edit asks the host to roll back changes the window already wrote into the
        /// entry. Cancelling an add needs nothing, because the new entry was never inserted.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            if (e.EditMode == EditDialogWindow.EditModes.Edit)
                RejectEntry((ArbeitszeitenEntryViewModel)e.DataContext);
        }

        public void Validate()
        {
            var IsOk = true;
            // The pair loop below can only turn flags false, so every flag is reset to true first.
            foreach (var Zeit in ViewModel.Arbeitszeiten) { Zeit._IsVonValid = Zeit._IsBisValid = true; }
            // Builds every ordered pair of distinct entries, so each unordered pair is visited
            // twice; with 3 entries that is 9 combinations minus 3 self-pairs, giving 6. The
            // checks are symmetric, so the repetition changes no result.
            foreach (var Paar in ViewModel.Arbeitszeiten.SelectMany(Zeit1 => ViewModel.Arbeitszeiten, (Zeit1, Zeit2) => new { Zeit1, Zeit2 }).Where(a => a.Zeit1 != a.Zeit2).Select(a => new { a.Zeit1, a.Zeit2 }).ToArray())
            {
                // A bound is invalid when it falls inside the other entry's period. Example: A
                // runs from day 1 to day 20 and B from day 15, open-ended. B's start (day 15) lies
                // in A, and A's end (day 20) lies in B, so B.Von and A.Bis are flagged.
                Paar.Zeit1._IsVonValid = Paar.Zeit1._IsVonValid && !DateIsInZeitraum(Paar.Zeit1.DbEntry.Gültigkeitszeitraum.Von, Paar.Zeit2.DbEntry.Gültigkeitszeitraum);
                Paar.Zeit1._IsBisValid = Paar.Zeit1._IsBisValid && !DateIsInZeitraum(Paar.Zeit1.DbEntry.Gültigkeitszeitraum.Bis, Paar.Zeit2.DbEntry.Gültigkeitszeitraum);
                Paar.Zeit2._IsVonValid = Paar.Zeit2._IsVonValid && !DateIsInZeitraum(Paar.Zeit2.DbEntry.Gültigkeitszeitraum.Von, Paar.Zeit1.DbEntry.Gültigkeitszeitraum);
                Paar.Zeit2._IsBisValid = Paar.Zeit2._IsBisValid && !DateIsInZeitraum(Paar.Zeit2.DbEntry.Gültigkeitszeitraum.Bis, Paar.Zeit1.DbEntry.Gültigkeitszeitraum);
            }
            foreach (var Zeit in ViewModel.Arbeitszeiten)
            {
                // The loop above wrote the underscore fields directly, so the bound properties are
                // announced here.
                Zeit.Changed("IsVonValid"); Zeit.Changed("IsBisValid");
                IsOk = IsOk && Zeit.IsVonValid && Zeit.IsBisValid;
            }

            // PRÜFEN, OB ALLE ZEITRÄUME ZUSAMMENHÄNGEND SIND
            var Fehler = false;
            // Sorted by start, then end; a missing Von sorts first because nullable comparison
            // puts null below any value.
            var gültigkeiten = ViewModel.Arbeitszeiten.OrderBy(y => y.DbEntry.Gültigkeitszeitraum.Von).ThenBy(y => y.DbEntry.Gültigkeitszeitraum.Bis).ToArray();
            ArbeitszeitenEntryViewModel prev = gültigkeiten.FirstOrDefault();
            if (prev != null)
            {
                foreach (var gultigkeit in gültigkeiten.Skip(1))
                {
                    // Only neighbours with valid, present bounds are compared, using dates without
                    // times. Example: if the previous period ends on day 10, a start on day 11 is
                    // contiguous, but a start on day 12 leaves a gap. The first gap ends the loop.
                    if (gultigkeit.IsVonValid && prev.IsBisValid)
                        if (gultigkeit.DbEntry.Gültigkeitszeitraum.Von.HasValue)
                            if (prev.DbEntry.Gültigkeitszeitraum.Bis.HasValue)
                                if (gultigkeit.DbEntry.Gültigkeitszeitraum.Von.Value.Date > prev.DbEntry.Gültigkeitszeitraum.Bis.Value.Date.AddDays(1))
                                {
                                    Fehler = true; break;
                                }
                    // Advances even when the checks were skipped, so each entry is compared only
                    // with its direct predecessor.
                    prev = gultigkeit;
                }
            }

            GültigkeitenValid = IsOk;
            GültigkeitenComplete = !Fehler;
        }

        /// <summary>
        /// Bounds are inclusive, a missing Von or Bis means the period is open on that side, and a
        /// missing date never counts as inside. Because &amp;&amp; binds tighter than ||, the
        /// condition reads "(Von set and Datum &gt;= Von) or Von missing".
        /// </summary>
        public bool DateIsInZeitraum(DateTime? Datum, ZeitraumType Zeitraum)
        {
            if (!Datum.HasValue) return false;
            if (Zeitraum.Von.HasValue && (Datum >= Zeitraum.Von) || !Zeitraum.Von.HasValue)
            {
                if (Zeitraum.Bis.HasValue)
                {
                    if (Datum <= Zeitraum.Bis) return true;
                }
                else
                    return true;
            }
            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is always allowed; the Executed handler decides between reusing an entry and
            // creating one.
            e.CanExecute = true;
        }
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Zeit = e.Parameter as ArbeitszeitenEntryViewModel;
            // An entry still flagged HatRegelarbeitszeit is turned into its own rule and opened
            // for editing instead of creating a new entry.
            if ((Zeit != null) && Zeit.HatRegelarbeitszeit)
            {
                Zeit.HatRegelarbeitszeit = false;
                if (UseLegacyEditWindow)
                {
                    EditWindow.DataContext = Zeit;
                    EditWindow.Show(EditDialogWindow.EditModes.Edit);
                }
                else
                    ViewModel.EditEntryByDialog(Zeit);
            }
            else
            {
                // The new entry is not put into Arbeitszeiten here; that happens only once the
                // window's OK handler or the dialog path adds it.
                Zeit = new ArbeitszeitenEntryViewModel(ViewModel, new Arbeitszeiten() { IstRegelmäßigeArbeitszeit = true, HatRegelarbeitszeit = false });
                if (UseLegacyEditWindow)
                {
                    EditWindow.DataContext = Zeit;
                    EditWindow.Show(EditDialogWindow.EditModes.Add);
                }
                else
                    ViewModel.AddEntryByDialog(Zeit);
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Entries flagged HatRegelarbeitszeit cannot be edited directly; they go through the
            // add or transfer commands.
            e.CanExecute = (e.Parameter != null) && !((ArbeitszeitenEntryViewModel)e.Parameter).HatRegelarbeitszeit;
        }
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ArbeitszeitenEntryViewModel entry = e.Parameter as ArbeitszeitenEntryViewModel;
            if (UseLegacyEditWindow)
            {
                EditWindow.DataContext = entry;
                EditWindow.Show(EditDialogWindow.EditModes.Edit);
            }
            else
                ViewModel.EditEntryByDialog(entry);
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The last remaining entry can be deleted only while it is not flagged
            // HatRegelarbeitszeit.
            e.CanExecute = (e.Parameter != null) && (ViewModel != null) && ((ViewModel.Arbeitszeiten.Count > 1) || !((ArbeitszeitenEntryViewModel)e.Parameter).HatRegelarbeitszeit);
        }
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Arbeitszeitregelung löschen", "Arbeitszeitregelung löschen", "Möchten Sie Arbeitszeitregelung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                var entry = ((ArbeitszeitenEntryViewModel)e.Parameter);
                // The last entry is never removed; it is flagged HatRegelarbeitszeit again, so
                // there is always one rule.
                if (ViewModel.Arbeitszeiten.Count == 1)
                {
                    entry.HatRegelarbeitszeit = true; SaveEntry();
                }
                else
                {
                    // The record is only flagged deleted, with time and user, and the save is
                    // requested before the entry leaves the view list.
                    var g = entry.DbEntry.TechDaten; g.Geloescht = true; g.GeloeschtDatum = DateTime.Now; g.GeloeschtUser = MainModule.ActUser.Acronym;
                    SaveEntry(); ViewModel.Arbeitszeiten.Remove(entry);
                }
            }
        }
        private void ArbeitszeitÜbernahmeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The transfer toggle is disabled in Mandant mode.
            e.CanExecute = (e.Parameter != null) && (ViewModel != null) && (ViewModel.ContentMode != ContentModes.Mandant);
        }
        private void ArbeitszeitÜbernahmeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Zeit = (ArbeitszeitenEntryViewModel)e.Parameter;
            Zeit.HatRegelarbeitszeit = !Zeit.HatRegelarbeitszeit;
        }

        public void OnDataContextChanged()
        {
            if (DataContext != null)
            {
                // Cleared before the type checks, so a data context of any other type leaves the
                // list empty. A null DataContext leaves the list untouched.
                ViewModel.Arbeitszeiten.Clear();
                
                IEnumerable<Arbeitszeiten> ArbeitszeitEnumerable = null;
                if (DataContext is Teilnahmeverlauf)
                {
                    var Teilnahmeverlauf = (Teilnahmeverlauf)DataContext;
                    ViewModel.ContentMode = ContentModes.Teilnahmeverlauf;
                    // IsAGH requires an active EmawAktiv flag and an order type abbreviation
                    // starting with "AGH"; the null checks stop at the first missing link.
                    ViewModel.IsAGH = (Teilnahmeverlauf.EmawAktiv) && (Teilnahmeverlauf.Auftrag != null) && (Teilnahmeverlauf.Auftrag.Typ != null) && (Teilnahmeverlauf.Auftrag.Typ.Kuerzel != null) && Teilnahmeverlauf.Auftrag.Typ.Kuerzel.StartsWith("AGH");
                    if (!Teilnahmeverlauf.Arbeitszeiten.Any()) {
                        // A context with no rules gets one default entry, and a save is requested
                        // immediately so it is stored.
                        Teilnahmeverlauf.Arbeitszeiten.Add(new Arbeitszeiten() { HatRegelarbeitszeit = true, IstRegelmäßigeArbeitszeit = true });
                        SaveEntry();
                    }
                    ArbeitszeitEnumerable = Teilnahmeverlauf.Arbeitszeiten;
                }
                else if (DataContext is Auftraege)
                {
                    var Auftrag = (Auftraege)DataContext;
                    ViewModel.ContentMode = ContentModes.Auftrag;
                    ViewModel.IsAGH = ((Auftrag != null) && (Auftrag.Typ != null) && (Auftrag.Typ.Kuerzel != null) && Auftrag.Typ.Kuerzel.StartsWith("AGH"));
                    if (!Auftrag.Arbeitszeiten.Any()) {
                        Auftrag.Arbeitszeiten.Add(new Arbeitszeiten() { HatRegelarbeitszeit = true, IstRegelmäßigeArbeitszeit = true });
                        SaveEntry();
                    }
                    ArbeitszeitEnumerable = Auftrag.Arbeitszeiten;
                }
                else if (DataContext is Mandanten)
                {
                    var Mandant = (Mandanten)DataContext;
                    ViewModel.ContentMode = ContentModes.Mandant;
                    if (!Mandant.Arbeitszeiten.Any()) {
                        Mandant.Arbeitszeiten.Add(new Arbeitszeiten() { HatRegelarbeitszeit = true, IstRegelmäßigeArbeitszeit = true });
                        SaveEntry();
                    }
                    ArbeitszeitEnumerable = Mandant.Arbeitszeiten;
                }

                // Every stored rule is wrapped in an entry view model that shares this control's
                // view model.
                if (ArbeitszeitEnumerable != null)
                    foreach (var item in ArbeitszeitEnumerable)
                        ViewModel.Arbeitszeiten.Add(new ArbeitszeitenEntryViewModel(ViewModel, item));
            }
        }

        /// <summary>
        /// Forwards the WPF event to the public overload, which callers can also invoke directly to
        /// reload.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnDataContextChanged();
        }
    }

    /// <summary>
    /// Carries the requested action to the ActionRequired subscriber; Entry is set only by the
    /// two-argument constructor, which RejectEntry uses.
    /// </summary>
    public class ArbeitszeitActionEventArgs
    {
        public ArbeitszeitArgActions Action { get; set; }
        public ArbeitszeitenEntryViewModel Entry { get; set; }

        public ArbeitszeitActionEventArgs(ArbeitszeitArgActions Action) { this.Action = Action; }
        public ArbeitszeitActionEventArgs(ArbeitszeitArgActions Action, ArbeitszeitenEntryViewModel Entry) : this(Action) { this.Entry = Entry; }
    }
}
