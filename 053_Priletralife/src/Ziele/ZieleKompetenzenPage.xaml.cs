/*
 * Code-behind for a WPF page that manages Zielvereinbarungen and their LuV texts.
 * InitializeComponent builds the element tree, resources and command bindings in code, and the
 * other methods fill in LuV data for one Zielvereinbarung. GenerateLuV either asks an AI service
 * for a text, built from the Zielvereinbarung's traits and a list of registration details, or
 * falls back to the template's text, and shows its progress in AnalyseBusyIndicator. The
 * ConfigureAnlässe methods fill a CreateLuvViewModel's list of occasions, taken from the measure's
 * own list or from fixed tables chosen by LuV type and order type, and ConfigureLuvName sets the
 * matching short name. All of them read the active registration through TnData, and GenerateLuV
 * needs InitializeComponent to have already created the busy indicator and set the page's Content.
 */
using Microsoft.Win32;
using seltania.controlsWPF;
using Priletra.ai.Desktop;
using Priletra.ai.Desktop.ViewModels;
using Priletra.life.Models;
using Priletra.life.Pages;
using Ql.src.Priletra.life.Models.Maßnahmen.Akteurregister;
using Ql;
using Raldero.Components.Editors;
using Raldero.Components.Layout;
using Priletra.life.data.EnhancedProperties;
using Raldero.Images;
using Ql.life.Infrastructure;
using Ql.life.Reporting;
using Raldero.Tokens;
using Raldero.Types.DataModel;
using Raldero.Types.Enums;
using Raldero.Types;
using Priletra.Navigator;
using Priletra.life.Reporting;
using Priletra.life.Components;
using Priletra.life.Layout;
using Priletra.life.Models.Dokumentenbibliothek;
using Priletra.life.Persistence;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System;
using Grammatik.Desktop.GrammarResults;

namespace Priletra.life.Ziele
{
    public partial class ZieleKompetenzenPage : BasePage
    {
        #region Properties

        internal ZieleKompetenzenPageViewModel PageViewModel;

        /// <summary>
        /// Übermittelt ob der LuvConfigPopup durch die Auswahl als Add geöffnet wurden.
        /// </summary>
        bool AddingZv;

        /// <summary>
        /// Konfigurationsobjekt für die Anzeige der LuvConfigPopup.
        /// </summary>
        internal readonly CreateLuvViewModel LuvConfigObject;

        bool OverrideTechDaten;

        bool PermissionToSave;

        Raldero.Tokens.Tokenizer _tokenizer;
        /// <summary>
        /// Opening of an RTF document. It declares ANSI text with code page 1252, font 0 as the
        /// default, language 1031, and a font table whose only font is Arial (f0). It leaves the
        /// document's outer brace open, so whoever uses it must append the body text and the
        /// closing brace.
        /// </summary>
        public const string RtfHeader = @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fswiss\fprq2\fcharset0 Arial;}}{\*\generator Priletra.life}\viewkind4\uc1 ";

        private OnlineDokumentenBibliothek Libary;

        private bool IsCreateLuvViewOpen = false;
        /// <summary>
        /// These element fields are assigned only inside InitializeComponent and stay null until it
        /// has run. GenerateLuV uses AnalyseBusyIndicator without a null check.
        /// </summary>
        internal Grid LayoutRoot;
        internal EditDialogWindow ConflictWindow;
        internal EditDialogWindow KompetenzWindow;
        internal EditDialogWindow StärkenSchwächenÜbernahmeWindow;
        internal BusyIndicator AnalyseBusyIndicator;
        internal System.Windows.Controls.Border ManualModePanel;
        internal ComboBoxEdit TypCombo;
        internal ToolPopupButton FilterPopup;
        internal ZielvereinbarungListBox ContentListBox;
        /// <summary>
        /// Set on the first call to InitializeComponent, so that later calls return before they add
        /// the resources, command bindings and elements a second time.
        /// </summary>
        private bool _contentLoaded;

        #endregion

        /// <summary>
        /// The page has no XAML: it builds its named elements and the two resources its constructor
        /// reads (the order types' view source and the view model) in code, once, and binds them to
        /// what the code fills and reads, and binds the commands its action menu offers; the dialogs
        /// show their DataContext with the templates of ZieleKompetenzenPageResources.xaml.
        /// </summary>
        private void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Priletra.life;component/src/Ziele/ZieleKompetenzenPageResources.xaml", UriKind.Relative) });
            var typen = new System.Windows.Data.CollectionViewSource();
            var viewModel = new ZieleKompetenzenPageViewModel();
            Resources.Add("AuftragTypenViewSource", typen);
            Resources.Add("ViewModel", viewModel);
            CommandBindings.Add(new CommandBinding(AddZVCommand, AddZVCommand_Executed, AddZVCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(AddAZVCommand, AddAZVCommand_Executed, AddAZVCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(GetFeinzielCommand, GetFeinzielCommand_Executed, GetFeinzielCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(GetGesamteinschätzungCommand, GetGesamteinschätzungCommand_Executed, GetGesamteinschätzungCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(ChangeZVCommand, ChangeZVCommand_Executed, ChangeZVCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(DeleteZVCommand, DeleteZVCommand_Executed, DeleteZVCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(ShowAufgabenOhneKompetenzCommand, ShowAufgabenOhneKompetenzCommand_Executed, ShowAufgabenOhneKompetenzCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(GenerateLuVCommand, GenerateLuVCommand_Executed, GenerateLuVCommand_CanExecute));
            CommandBindings.Add(new CommandBinding(LinkToBerichteCommand, LinkToBerichteCommand_Executed, LinkToBerichteCommand_CanExecute));
            // the rows' text editors load their row when focused and save it when left; a task's
            // status (StatusMenuStyle) focuses its task line when clicked
            var editors = new Style(typeof(TextBox));
            editors.Setters.Add(new EventSetter(GotFocusEvent, new RoutedEventHandler(TextEditor_OnGotFocus)));
            editors.Setters.Add(new EventSetter(LostFocusEvent, new RoutedEventHandler(TextEditor_OnLostFocus)));
            Resources.Add(typeof(TextBox), editors);
            var status = new Style(typeof(TextBlock));
            status.Setters.Add(new EventSetter(MouseLeftButtonUpEvent, new MouseButtonEventHandler(StatusMenuClick)));
            Resources.Add("StatusMenuStyle", status);
            ContentControl ShowDataContext(Type Type)
            {
                var shown = new ContentControl { ContentTemplate = (DataTemplate)FindResource(new DataTemplateKey(Type)) };
                shown.SetBinding(ContentProperty, new System.Windows.Data.Binding());
                return shown;
            }

            ConflictWindow = new EditDialogWindow { Content = ShowDataContext(typeof(ConflictItem)) };
            KompetenzWindow = new EditDialogWindow { Content = ShowDataContext(typeof(ZvDoubleRow)) };
            StärkenSchwächenÜbernahmeWindow = new EditDialogWindow { Content = ShowDataContext(typeof(ZieleKompetenzenPageStärkenSchwächenÜbernahmeViewModel)) };
            TypCombo = new ComboBoxEdit();
            TypCombo.SetBinding(DevExpress.Xpf.Editors.ComboBoxEdit.ItemsSourceProperty, new System.Windows.Data.Binding { Source = typen });
            FilterPopup = new ToolPopupButton();
            FilterPopup.SetBinding(ContentProperty, nameof(ZieleKompetenzenPageViewModel.InvisibleZvText));
            FilterPopup.SetBinding(ToolTipProperty, nameof(ZieleKompetenzenPageViewModel.ZvSelectionButtonTooltipText));
            // the popup is open while the button is checked; its confirm button unchecks it
            var selection = new System.Windows.Controls.Primitives.Popup
            {
                PlacementTarget = FilterPopup, StaysOpen = false,
                Child = new ContentControl { Content = viewModel, Tag = FilterPopup, ContentTemplate = (DataTemplate)FindResource("ZvSelectionTemplate") }
            };
            selection.SetBinding(System.Windows.Controls.Primitives.Popup.IsOpenProperty, new System.Windows.Data.Binding(nameof(ToolPopupButton.IsChecked)) { Source = FilterPopup, Mode = System.Windows.Data.BindingMode.TwoWay });
            ManualModePanel = new System.Windows.Controls.Border { Child = TypCombo };
            ContentListBox = new ZielvereinbarungListBox();
            ContentListBox.SetBinding(ItemsControl.ItemsSourceProperty, nameof(ZieleKompetenzenPageViewModel.VisibleZv));
            ContentListBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new System.Windows.Data.Binding(nameof(ZieleKompetenzenPageViewModel.SelectedZv)) { Mode = System.Windows.Data.BindingMode.TwoWay });
            AnalyseBusyIndicator = new BusyIndicator { Visibility = Visibility.Collapsed };

            var toolBar = new StackPanel { Orientation = Orientation.Horizontal };
            toolBar.Children.Add(ManualModePanel);
            toolBar.Children.Add(FilterPopup);
            toolBar.Children.Add(selection);
            DockPanel.SetDock(toolBar, System.Windows.Controls.Dock.Top);
            var content = new DockPanel { DataContext = viewModel };
            content.Children.Add(toolBar);
            content.Children.Add(ContentListBox);

            LayoutRoot = new Grid();
            LayoutRoot.Children.Add(content);
            LayoutRoot.Children.Add(ConflictWindow);
            LayoutRoot.Children.Add(KompetenzWindow);
            LayoutRoot.Children.Add(StärkenSchwächenÜbernahmeWindow);
            LayoutRoot.Children.Add(AnalyseBusyIndicator);
            Content = LayoutRoot;
        }

        // Luv als KI oder auch wenn gar nicht konfiguriert ist, direkt aufrufen.
        private async Task GenerateLuV(Zielvereinbarung ZielV)
        {
            // These two calls run before the busy indicator is shown and outside the try block. An
            // exception here leaves the indicator's visibility unchanged.
            ZielV.UpdateStreams();
            ZielV.UpdateZielv();

            // The busy indicator is collapsed again in the finally block, also when anything
            // throws in between, such as the AI call, a null checkbox or a missing area.
            AnalyseBusyIndicator.Visibility = Visibility.Visible;
            try
            {
            // Only this reachability check decides between the AI path and the template path. If
            // the host answers on port 443 but the editor setting is not UseLuvAsk, neither branch
            // below runs: LuVtext and LuVMark keep their current values.
            if (InternetConnections.PingHost("chatbot.example", 443))
            {
                // The AI text is requested only when the active order's editor setting is
                // UseLuvAsk. In that case the Zielvereinbarung's LuVtext is replaced and LuVMark
                // is cleared.
                if (TnData.ActiveRegistration.Auftrag.EnhancedProps.EditorSetting == EditorModes.UseLuvAsk)
                {
                    // The first progress message shows the current content of the measure's
                    // Folgejournal. It is replaced by a more detailed message before the AI call.
                    AnalyseBusyIndicator.BusyContent = $"Analyse des Teilnehmers läuft...\n({ZielV.Mn.Folgejournal.Inhalt})";
                    // A positional list with exactly four entries, always in this order: the
                    // order's display name, the template's optional LuV text, the first
                    // responsibility's name, and the duration sentence.
                    var Transferobject = new List<string>();
                    Transferobject.Add(TnData.ActiveRegistration.Auftrag.Anzeigename);
                    // Without a template an empty string is added instead, so the responsibility
                    // and the duration keep their positions in the list.
                    if (ZielV.Template != null)
                        Transferobject.Add(ZielV.Template.Mn.LuvOptional(false));
                    else
                        Transferobject.Add("");
                    // Reads the first responsibility of the order, so the order must have at least
                    // one entry in Zustaendigkeiten when this path runs.
                    Transferobject.Add(TnData.ActiveRegistration.Auftrag.Zustaendigkeiten[0].Bezeichnung);

                    // The duration stays empty unless both the start and the end of the
                    // registration's period are set. With either one missing, the fourth list
                    // entry is an empty string.
                    string Duration = "";
                    if (TnData.ActiveRegistration.Zeitraum?.Von != null && TnData.ActiveRegistration.Zeitraum?.Bis != null)
                    {
                        CheckBox BeginLeave;
                        CheckBox EndLeave;
                        // The BeginLeave box is looked up in the page's content, or in the page
                        // itself while it has none; a missing box counts as unchecked.
                        FrameworkElement A = this.Content as FrameworkElement;
                        // After InitializeComponent, Content is the LayoutRoot grid, so the search
                        // normally runs in that grid.
                        if (A != null)
                        {
                            // The checkbox is matched by its Name. FirstOrDefault yields null when
                            // no visual child has that name.
                            BeginLeave = VisualHelper.FindVisualChildren<CheckBox>(A).FirstOrDefault(cb => cb.Name == "BeginLeave");
                        }
                        else
                        {
                            FrameworkElement U = this;
                            BeginLeave = VisualHelper.FindVisualChildren<CheckBox>(U).FirstOrDefault(cb => cb.Name == "BeginLeave");
                        }
                        // EndLeave is searched in the whole page.
                        EndLeave = VisualHelper.FindVisualChildren<CheckBox>(this).FirstOrDefault(cb => cb.Name == "EndLeave");

                        // A new Rückmeldung is created for the active registration. Its
                        // RückmeldeZeitraumVon and RückmeldeZeitraumBis provide both dates used in
                        // the sentence below.
                        var R = new Rückmeldung(TnData.ActiveRegistration);
                        string BeginString;
                        // Comparing with true treats an unchecked box, an indeterminate box
                        // (IsChecked null) and a box that was not found the same way. All three
                        // take the "vor" wording.
                        if (BeginLeave?.IsChecked == true)
                        {
                            // BeginRückmelden is called only when the box is checked, and before
                            // RückmeldeZeitraumVon is read. The "am" wording therefore uses the
                            // start date as it stands after that call.
                            R.BeginRückmelden(TnData.ActiveRegistration);
                            BeginString = "am " + R.RückmeldeZeitraumVon.DateStringOptional;
                        }
                        else BeginString = "vor " + R.RückmeldeZeitraumVon.DateStringOptional;
                        string EndString;
                        // The end date follows the same rule as the start: a checked EndLeave box
                        // calls EndRückmelden and gives "am <date>", and anything else gives "zum
                        // <date>".
                        if (EndLeave?.IsChecked == true)
                        {
                            R.EndRückmelden(TnData.ActiveRegistration);
                            EndString = "am " + R.RückmeldeZeitraumBis.DateStringOptional;
                        }
                        else EndString = "zum " + R.RückmeldeZeitraumBis.DateStringOptional;
                        // Example: with BeginLeave unchecked and EndLeave checked, the sentence
                        // reads "TN verbleibt vor <Von> bis am <Bis> im Projekt", where each date
                        // is the DateStringOptional of the matching period bound.
                        Duration = $"TN verbleibt {BeginString} bis {EndString} im Projekt";
                        // Hilfslogik für falsche Dates Default 1.1.1752
                        if (BeginString.Contains("1.1.1752") || EndString.Contains("1.1.1752")) Duration = "";
                    }
                    // The fourth and last list entry. It is empty if the dates are missing or if
                    // either date string contains the checked default date.
                    Transferobject.Add(Duration);

                    // This message only shows the data sent to the AI service. Newlines in the
                    // character traits are replaced with "; " so that they fit on one line.
                    AnalyseBusyIndicator.BusyContent = $"Erstelle Zielformulierung durch Priletra.ai...\n( Charaktereigenschaften: {ZielV.CharaktereigenschaftenBez.Replace("\n", "; ")};\nPotentiale: {ZielV.BerufsfelderProBez}; Stärken: {ZielV.StärkenBez}; Vorarbeiten: {ZielV.TLAListen})";
                    // The result is the Folgejournal prefix, a newline and the awaited service
                    // text. The same prefix is also passed to the service as an argument, along
                    // with the Zielvereinbarung's Content, its Prefix and the four-entry list.
                    string ZielvereinbarungFolgejournal = ZielV.Mn.Folgejournal.Prefix + "\n" +
                    await OpenAiServices.CreateLuvHomogenFromDataAndActive(
                        ZielV.CharaktereigenschaftenBez,
                    ZielV.BerufsfelderProBez,
                    ZielV.StärkenBez,
                    ZielV.TLAListen,
                    ZielV.Mn.Folgejournal.Prefix,
                    ZielV.Content,
                    ZielV.Prefix,
                    Transferobject);

                    // The progress text shows the raw service result while it is being formatted.
                    AnalyseBusyIndicator.BusyContent = $"Formatiere...\n({ZielvereinbarungFolgejournal})";
                    // ChangeTextFormat returns a list of tuples, and only Item1 of the first tuple
                    // is used. The call must therefore return at least one entry.
                    string Ergebnis = Grammatik.Desktop.GrammarResults.WorddocumentResult.ChangeTextFormat(ZielvereinbarungFolgejournal,
                         new WorddocumentFormat())[0].Item1;
                    // LuV Text zum Verfahrenshistorie hinzufügen
                    if (MessageBox.Show($"Soll LuV {ZielV.Mn.Folgejournal.Anlass} in die Verfahrenshistorie eingetragen werden?", "Zielvereinbarung und Verfahrenshistorie abgleichen",
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        // The formatted text replaces the Folgejournal content only when the user
                        // confirms. Yes is the default button of the dialog.
                        ZielV.Mn.Folgejournal.Inhalt = Ergebnis;
                    }

                    // Whatever the answer in the dialog, the formatted text becomes the
                    // Zielvereinbarung's LuV text and the mark is cleared.
                    ZielV.LuVtext = Ergebnis;
                    ZielV.LuVMark = false;
                }
            }
            else if (ZielV.Template != null)
            {
                // The fallback text is the template's AnstatzAnlass, then ". ", then the
                // template's optional LuV text, and every "<LuV-Anlass>" in it is replaced by the
                // measure's Anlass. Example: "Beginn" + ". " + "Stand zu <LuV-Anlass>" with Anlass
                // "Probezeit" gives "Beginn. Stand zu Probezeit". Without a template, LuVMark is
                // set instead and LuVtext is left as it is.
                ZielV.LuVtext = (ZielV.Template.AnstatzAnlass + ". " + ZielV.Template.Mn.LuvOptional(false)).Replace("<LuV-Anlass>", ZielV.Mn.Anlass);
                ZielV.LuVMark = false;
            }
            else { ZielV.LuVMark = true; }
            }
            finally
            {
                // Runs on every exit from the try block, including an exception thrown by the
                // awaited service call. This way the indicator never stays visible after a failed
                // run.
                AnalyseBusyIndicator.Visibility = Visibility.Collapsed;
            }


        }

        #region CONFIGURE LUV OVERLAY ELEMENTS

        /// <summary>
        /// Appends the start-LuV occasions for one order type to LuV.Anlässe and does not clear the
        /// list first. ConfigureAnlässe clears it before calling this method.
        /// </summary>
        private void ConfigureAnlässeStart(Auftragstyp Auftragstyp, CreateLuvViewModel LuV)
        {
            // An order type without a case here adds nothing, so its list stays as the caller left
            // it.
            switch (Auftragstyp)
            {
                case Auftragstyp.AktivierungundEingliederung:
                    LuV.Anlässe.Add("Ende der Eignungsanalyse");
                    LuV.Anlässe.Add("6 Wochen nach Maßnahmebeginn (bei direktem Einstieg in die Übergangsqualifizierung)");
                    break;
                // The three IjB variants share a single start occasion. In the Verlauf table, the
                // Qual2026 variant has its own case.
                case Auftragstyp.UebergangsqualifizierungIjBStarten:
                case Auftragstyp.UebergangsqualifizierungIjBStartenAMZ:
                case Auftragstyp.UebergangsqualifizierungIjBStartenQual2026:
                    LuV.Anlässe.Add("spätestens zwei Wochen nach Ende der Kompetenzanalyse");
                    break;
                // Both BvB variants share two start occasions here. In the Verlauf table they have
                // separate cases.
                case Auftragstyp.UebergangsqualifizierungBvB:
                case Auftragstyp.UebergangsqualifizierungBvBAMZ:
                    LuV.Anlässe.Add("Spätestens 1 Woche nach Ende der Eignungsanalyse");
                    LuV.Anlässe.Add("Spätestens 6 Wochen nach Beginn der Maßnahme bei Einstieg in die Übergangsqualifizierung");
                    break;
                case Auftragstyp.EinstiegsqualifizierungStarten:
                    LuV.Anlässe.Add("6 Wochen nach Maßnahmebeginn");
                    break;
                case Auftragstyp.Berufsausbildung:
                case Auftragstyp.BerufsausbildungAsA:
                case Auftragstyp.BerufsausbildungAsAETZ:
                    LuV.Anlässe.Add("Ende der Probezeit");
                    break;
                case Auftragstyp.ErmittlungundVorbereitung:
                    LuV.Anlässe.Add("Ende der Vorbereitungsphase");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                // UmschulungStarten and UmschulungStartenASSB add the same text in separate cases.
                // The Integration variant adds a "Spätestens" form.
                case Auftragstyp.UmschulungStarten:
                    LuV.Anlässe.Add("1 Woche nach Ende der Probezeit");
                    break;
                case Auftragstyp.UmschulungStartenASSB:
                    LuV.Anlässe.Add("1 Woche nach Ende der Probezeit");
                    break;
                case Auftragstyp.UmschulungStartenIntegration:
                    LuV.Anlässe.Add("Spätestens 1 Woche nach Ende der Probezeit");
                    break;
                case Auftragstyp.AbH:
                    LuV.Anlässe.Add("Ende der Einstiegsphase");
                    break;
                case Auftragstyp.AbHIntegration:
                    LuV.Anlässe.Add("Spätestens 1 Woche nach Ende der Einstiegsphase");
                    break;
                case Auftragstyp.VAUEA:
                    LuV.Anlässe.Add("Spätestens acht Wochen nach Eintritt in das Modul 2");
                    break;
                case Auftragstyp.VAU:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 1");
                    break;
                case Auftragstyp.VAUEinstieg:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 1");
                    break;
                case Auftragstyp.UVAPlusStartenModul2:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 2 (entfällt bei Übergang aus Modul 1)");
                    break;
                case Auftragstyp.UVAPlusStartenModul3:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 3 (entfällt bei Übergang aus Modul 1 oder 2)");
                    break;
                // The Einstieg variant lists all three module-entry occasions. The texts for
                // module 2 and module 3 are the same as those of the two single-module types
                // above.
                case Auftragstyp.UVAPlusStartenEinstieg:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 1");
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 2 (entfällt bei Übergang aus Modul 1)");
                    LuV.Anlässe.Add("Spätestens vier Wochen nach Eintritt in das Modul 3 (entfällt bei Übergang aus Modul 1 oder 2)");
                    break;
                case Auftragstyp.AbschlossbezogeneSozialpädagogischeBegleitung:
                    LuV.Anlässe.Add("Zum Ende der Probezeit bzw. 3 Monate nach Beginn der Umschulung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.VAE:
                    LuV.Anlässe.Add("zu Beginn der Maßnahme");
                    break;
                case Auftragstyp.BerufsvorbereitungKurz:
                    LuV.Anlässe.Add("spätestens acht Wochen nach Maßnahmebeginn");
                    break;
                case Auftragstyp.EinstiegsqualifizierungVerlaengern:
                    LuV.Anlässe.Add("Ende der Einstiegsphase");
                    LuV.Anlässe.Add("Sonstiger Anlass (z.B. Verlängerung der Einstiegsphase)");
                    break;
                case Auftragstyp.PluS:
                    LuV.Anlässe.Add("spätestens vier Wochen nach Eintritt in Phase I");
                    LuV.Anlässe.Add("spätestens sechs Wochen nach Eintritt in Phase II ohne vorherige Phase I");
                    break;
                case Auftragstyp.VBE:
                    LuV.Anlässe.Add("spätestens vier Wochen nach Eintritt in die Vorphase");
                    break;
                case Auftragstyp.VBEE:
                    LuV.Anlässe.Add("spätestens vier Wochen nach Eintritt in die begleitende Phase (bei Teilnahme an Vorphase)");
                    LuV.Anlässe.Add("spätestens sechs Wochen nach Eintritt in die begleitende Phase");
                    break;
                // Unlike the Verlauf and Abschluss tables, ErlassVBEE has its own start case,
                // separate from VBEE, with a single eight-week occasion.
                case Auftragstyp.ErlassVBEE:
                    LuV.Anlässe.Add("spätestens acht Wochen nach Eintritt in die begleitende Phase (ohne Teilnahme an Vorphase)");
                    break;
            }
        }
        /// <summary>
        /// Appends the occasions for an interim (Verlauf) LuV for one order type. Like the start
        /// table, it relies on the caller to clear the list first and adds nothing for order types
        /// without a case.
        /// </summary>
        private void ConfigureAnlässeVerlauf(Auftragstyp Auftragstyp, CreateLuvViewModel LuV)
        {
            switch (Auftragstyp)
            {
                case Auftragstyp.AktivierungundEingliederung:
                    LuV.Anlässe.Add("Ende der Grundstufe");
                    LuV.Anlässe.Add("Ende der Förderstufe");
                    LuV.Anlässe.Add("Maßnahmeverlängerung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UebergangsqualifizierungIjBStarten:
                case Auftragstyp.UebergangsqualifizierungIjBStartenAMZ:
                    LuV.Anlässe.Add("spätestens 6 Monate nach Maßnahmebeginn");
                    LuV.Anlässe.Add("sechs Wochen vor Maßnahmeende");
                    LuV.Anlässe.Add("Maßnahmeverlängerung (anlassbezogen, spätestens 3 Wochen vor einer Maßnahmeverlängerung)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                // Qual2026 differs from the other two IjB variants only in its deadlines. It uses
                // 7 months after the start instead of 6, and 4 weeks before an extension instead
                // of 3.
                case Auftragstyp.UebergangsqualifizierungIjBStartenQual2026:
                    LuV.Anlässe.Add("spätestens 7 Monate nach Maßnahmebeginn");
                    LuV.Anlässe.Add("sechs Wochen vor Maßnahmeende");
                    LuV.Anlässe.Add("Maßnahmeverlängerung (anlassbezogen, spätestens 4 Wochen vor einer Maßnahmeverlängerung)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                // The two BvB variants diverge here. The AMZ variant lists calendar-day deadlines
                // per qualification level, while the plain variant names the end of each stage.
                case Auftragstyp.UebergangsqualifizierungBvBAMZ:
                    LuV.Anlässe.Add("spätestens 7 Kalendertage vor Übergang in die nächste Qualifizierungsebene (Grundstufe)");
                    LuV.Anlässe.Add("spätestens 7 Kalendertage vor Übergang in die nächste Qualifizierungsebene (Förderstufe)");
                    LuV.Anlässe.Add("spätestens 14 Kalendertage vor einer Maßnahmeverlängerung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UebergangsqualifizierungBvB:
                    LuV.Anlässe.Add("Ende der Grundstufe");
                    LuV.Anlässe.Add("Ende der Vertiefungsstufe (spätestens 6 Wochen vor Maßnahmeende)");
                    LuV.Anlässe.Add("Maßnahmeverlängerung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.EinstiegsqualifizierungStarten:
                    LuV.Anlässe.Add("6 Monate nach Maßnahmebeginn");
                    LuV.Anlässe.Add("Maßnahmeverlängerung (spätestens 14 Kalendertage vor Ende des geplanten Förderzeitraumes)");
                    LuV.Anlässe.Add("Sonstiger Anlass (z.B. drohender Maßnahmeabbruch)");
                    break;
                case Auftragstyp.Berufsausbildung:
                case Auftragstyp.BerufsausbildungAsA:
                case Auftragstyp.BerufsausbildungAsAETZ:
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des ersten Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des zweiten Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des dritten Ausbildungsjahres");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.ErmittlungundVorbereitung:
                    LuV.Anlässe.Add("Maßnahmeverlängerung");
                    LuV.Anlässe.Add("Entscheidungsvorschlag");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UmschulungStarten:
                    LuV.Anlässe.Add("Spätestens 4 Wochen vor Abschluss eines Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Ende der Ausbildung");
                    LuV.Anlässe.Add("Sonstiger Anlass (insbesondere drohender Abbruch, geplanter unterjähriger Übergang in betriebliche Berufsausbildung oder in die kooperative Form, Verlängerung der Ausbildung wegen Nichtbestehens der Abschlussprüfung, Entscheidungsvorschlag)");
                    break;
                case Auftragstyp.UmschulungStartenASSB:
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des ersten Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des zweiten Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Abschluss des dritten Ausbildungsjahres");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UmschulungStartenIntegration:
                    LuV.Anlässe.Add("Spätestens 4 Wochen vor Abschluss eines Ausbildungsjahres");
                    LuV.Anlässe.Add("Spätestens 4 Monate vor Ende der Ausbildung");
                    LuV.Anlässe.Add("Spätestens 4 Wochen nach Bekanntgabe der Ergebnisse der Zwischenprüfung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.AbH:
                    LuV.Anlässe.Add("4 Wochen vor dem geplanten Teilnahmeende");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.AbHIntegration:
                    LuV.Anlässe.Add("Regulärer Verlauf (spätestens 14 Kalendertage vor dem regulären Ende der individuellen Teilnahmedauer)");
                    LuV.Anlässe.Add("Maßnahmeverlängerung (spätestens 14 Kalendertage vor Ende des geplanten Förderzeitraumes)");
                    LuV.Anlässe.Add("Sonstiger Anlass (z.B. drohender Maßnahmeabbruch)");
                    break;
                case Auftragstyp.VAE:
                    LuV.Anlässe.Add("Verlängerung des abH-Förderzeitraums (4 Wochen vor Ende des festgelegten Förderzeitraums)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.EinstiegsqualifizierungVerlaengern:
                    LuV.Anlässe.Add("während der Qualifizierungsphase nach einer Teilnahmedauer von 12 Monaten");
                    LuV.Anlässe.Add("zum Ende der Qualifizierungsphase");
                    LuV.Anlässe.Add("Entscheidungsvorschlag");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.BerufsvorbereitungKurz:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach jeder Zeugnisausgabe der allgemein bildenden Schule");
                    LuV.Anlässe.Add("Spätestens sechs Monate nach Beendigung der allgemein bildenden Schule, sofern noch keine Berufsausbildung aufgenommen wurde");
                    LuV.Anlässe.Add("Spätestens ein Jahr nach Beendigung der allgemein bildenden Schule, sofern noch keine Berufsausbildung aufgenommen wurde");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.VAU:
                    LuV.Anlässe.Add("Spätestens vier Wochen vor Abschluss der Vorbereitung - Modul 1");
                    LuV.Anlässe.Add("Sonstiger Anlass (insbesondere Maßnahmeverlängerung, drohender Abbruch, Beendigung des Moduls 1 ohne Übergang in Modul 2, Änderung der Berufswahl) - Modul 1 und 2");
                    break;
                case Auftragstyp.VAUEA:
                    LuV.Anlässe.Add("Spätestens vier Wochen nach jeder Zeugnisausgabe bzw. Zwischenprüfung - Modul 2");
                    LuV.Anlässe.Add("Spätestens vier Monate vor Ablauf des vertraglichen vereinbarten Ausbildungsendes - Modul 2");
                    LuV.Anlässe.Add("Sonstiger Anlass (insbesondere Maßnahmeverlängerung, drohender Abbruch, Beendigung des Moduls 1 ohne Übergang in Modul 2, Änderung der Berufswahl) - Modul 1 und 2");
                    break;
                case Auftragstyp.VAUEinstieg:
                    LuV.Anlässe.Add("Spätestens nach drei Monaten, unmittelbar bei einem sonstigen Anlass (insbesondere bei drohendem Abbruch, Beendigung mit Übergang in Modul 2 oder 3, Änderung der Berufswahl)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UVAPlusStartenModul2:
                    LuV.Anlässe.Add("Spätestens nach drei Monaten, unmittelbar bei einem sonstigen Anlass (insbesondere bei drohendem Abbruch, Übergang in betriebliche Ausbildung/Umschulung oder Beschäftigung und damit Übergang in Modul 3)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.UVAPlusStartenModul3:
                    LuV.Anlässe.Add("Spätestens nach drei Monaten oder zum Ende der Probezeit, unmittelbar bei einem sonstigen Anlass oder bei drohendem Abbruch der Ausbildung/Umschulung oder Beschäftigung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                // The Einstieg variant combines the first occasions of VAUEinstieg,
                // UVAPlusStartenModul2 and UVAPlusStartenModul3, followed by one "Sonstiger
                // Anlass".
                case Auftragstyp.UVAPlusStartenEinstieg:
                    LuV.Anlässe.Add("Spätestens nach drei Monaten, unmittelbar bei einem sonstigen Anlass (insbesondere bei drohendem Abbruch, Beendigung mit Übergang in Modul 2 oder 3, Änderung der Berufswahl)");
                    LuV.Anlässe.Add("Spätestens nach drei Monaten, unmittelbar bei einem sonstigen Anlass (insbesondere bei drohendem Abbruch, Übergang in betriebliche Ausbildung/Umschulung oder Beschäftigung und damit Übergang in Modul 3)");
                    LuV.Anlässe.Add("Spätestens nach drei Monaten oder zum Ende der Probezeit, unmittelbar bei einem sonstigen Anlass oder bei drohendem Abbruch der Ausbildung/Umschulung oder Beschäftigung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.AbschlossbezogeneSozialpädagogischeBegleitung:
                    LuV.Anlässe.Add("zum Ende des 1. Umschulungsjahres");
                    LuV.Anlässe.Add("sonstiger Anlass");
                    LuV.Anlässe.Add("Maßnahmeverlängerung");
                    LuV.Anlässe.Add("Entscheidungsvorschlag");
                    break;
                case Auftragstyp.PluS:
                    LuV.Anlässe.Add("vier Wochen vor individuellem Ende der Phase I");
                    LuV.Anlässe.Add("vier Wochen vor Ende der Probezeit der Ausbildung (Phase II)");
                    LuV.Anlässe.Add("vier Wochen vor Ende eines jeden Ausbildungsjahres (Phase II)");
                    LuV.Anlässe.Add("vier Wochen vor Ende der Ausbildung (Phase II)");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                case Auftragstyp.VBE:
                    LuV.Anlässe.Add("spätestens zwei Wochen vor individuellem Ende der Vorphase");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
                // VBEE and ErlassVBEE share the full list of seven interim occasions, even though
                // their start occasions differ.
                case Auftragstyp.VBEE:
                case Auftragstyp.ErlassVBEE:
                    LuV.Anlässe.Add("zum Ende des 1. Ausbildungsjahres");
                    LuV.Anlässe.Add("zum Ende des 2. Ausbildungsjahres");
                    LuV.Anlässe.Add("4 Wochen vor Ende des 3. Ausbildungsjahres bei 3,5-jähriger Berufsausbildung");
                    LuV.Anlässe.Add("4 Wochen vor Ende der Ausbildung, wenn sich eine nachgehende Betreuung abzeichnet");
                    LuV.Anlässe.Add("3 Monate nach Beginn der nachgehenden Betreuung");
                    LuV.Anlässe.Add("4 Wochen vor Ende der Einstiegsqualifizierung");
                    LuV.Anlässe.Add("Sonstiger Anlass");
                    break;
            }
        }
        /// <summary>
        /// Appends the occasions for a closing (Abschluss) LuV. AbH and VAE have no case in this
        /// table, so for these two order types the list stays empty unless the measure supplies its
        /// own occasions.
        /// </summary>
        private void ConfigureAnlässeAbschluss(Auftragstyp Auftragstyp, CreateLuvViewModel LuV)
        {
            switch (Auftragstyp)
            {
                // AktivierungundEingliederung and EinstiegsqualifizierungStarten share the same
                // two closing occasions.
                case Auftragstyp.AktivierungundEingliederung:
                case Auftragstyp.EinstiegsqualifizierungStarten:
                    LuV.Anlässe.Add("Reguläres Ende der Maßnahme");
                    LuV.Anlässe.Add("Vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.UebergangsqualifizierungIjBStarten:
                case Auftragstyp.UebergangsqualifizierungIjBStartenAMZ:
                case Auftragstyp.UebergangsqualifizierungIjBStartenQual2026:
                    LuV.Anlässe.Add("Reguläres Ende der Maßnahme (spätestens am letzten Tag der Teilnahme)");
                    LuV.Anlässe.Add("Vorzeitige Beendigung der Maßnahme (Übergang in Ausbildung/ Arbeit, Abbruch)");
                    break;
                case Auftragstyp.UebergangsqualifizierungBvBAMZ:
                    LuV.Anlässe.Add("Reguläres Maßnahmeende (am letzten Tag der Teilnahme)");
                    LuV.Anlässe.Add("Vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.UebergangsqualifizierungBvB:
                    LuV.Anlässe.Add("Reguläres Ende der Maßnahme (am letzten Tag der Teilnahme)");
                    LuV.Anlässe.Add("Vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.Berufsausbildung:
                case Auftragstyp.BerufsausbildungAsA:
                case Auftragstyp.BerufsausbildungAsAETZ:
                    LuV.Anlässe.Add("Übergang in betriebliche Ausbildung");
                    LuV.Anlässe.Add("Reguläres Ende der Ausbildung");
                    LuV.Anlässe.Add("Abbruch der Ausbildung");
                    break;
                case Auftragstyp.ErmittlungundVorbereitung:
                    LuV.Anlässe.Add("Zum Ende der Eingliederungsphase bzw. letzter Tag der Teilnahme");
                    LuV.Anlässe.Add("vorzeitiges Ende der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.UmschulungStarten:
                    LuV.Anlässe.Add("Übergang in betriebliche Ausbildung ohne weitere Förderung im Rahmen der Reha-Ausbildung");
                    LuV.Anlässe.Add("Reguläres Ende der Ausbildung (am letzten Tag der Teilnahme)");
                    LuV.Anlässe.Add("Abbruch der Ausbildung");
                    break;
                case Auftragstyp.UmschulungStartenIntegration:
                    LuV.Anlässe.Add("Übergang in betriebliche Ausbildung");
                    LuV.Anlässe.Add("Reguläres Ende der Ausbildung (am letzten Tag der Teilnahme)");
                    LuV.Anlässe.Add("Abbruch der Ausbildung");
                    break;
                case Auftragstyp.UmschulungStartenASSB:
                    LuV.Anlässe.Add("zum Ende des RVL bzw. letzter Tag der Teilnahme");
                    LuV.Anlässe.Add("vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.AbHIntegration:
                    LuV.Anlässe.Add("reguläres Ende der Maßnahme");
                    LuV.Anlässe.Add("vorzeitige Beendigung der Maßnahme");
                    break;
                case Auftragstyp.EinstiegsqualifizierungVerlaengern:
                    LuV.Anlässe.Add("Ende der Stabilisierungsphase bzw. spätestens letzten Tag der Teilnahme");
                    LuV.Anlässe.Add("vorzeitiges Ende der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.BerufsvorbereitungKurz:
                    LuV.Anlässe.Add("reguläres Ende der Maßnahme");
                    LuV.Anlässe.Add("vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.VAU:
                case Auftragstyp.VAUEA:
                    LuV.Anlässe.Add("spätestens zum Ende der Ausbildung bzw. am letzten Tag der Teilnahme");
                    LuV.Anlässe.Add("vorzeitige Beendigung der Teilnahme an der Maßnahme (Abbruch)");
                    break;
                // These three module types share one closing occasion. The Einstieg variant below
                // lists one occasion for each module instead.
                case Auftragstyp.VAUEinstieg:
                case Auftragstyp.UVAPlusStartenModul2:
                case Auftragstyp.UVAPlusStartenModul3:
                    LuV.Anlässe.Add("Spätestens am letzten Tag der Teilnahme");
                    break;
                case Auftragstyp.UVAPlusStartenEinstieg:
                    LuV.Anlässe.Add("Modul 1 spätestens am letzten Tag der Teilnahme");
                    LuV.Anlässe.Add("Modul 2 spätestens am letzten Tag der Teilnahme");
                    LuV.Anlässe.Add("Modul 3 spätestens am letzten Tag der Teilnahme");
                    break;
                case Auftragstyp.AbschlossbezogeneSozialpädagogischeBegleitung:
                    LuV.Anlässe.Add("zum Ende der Umschulung bzw. letzter Tag der Teilnahme (reguläres Ende der Maßnahme)");
                    LuV.Anlässe.Add("vorzeitiges Ende der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.PluS:
                    LuV.Anlässe.Add("reguläres Ende der Maßnahme");
                    LuV.Anlässe.Add("vorzeitige Beendigung der Maßnahme (Abbruch)");
                    break;
                case Auftragstyp.VBE:
                    LuV.Anlässe.Add("Reguläres Ende der Maßnahme - Vorphase");
                    LuV.Anlässe.Add("Vorzeitige Beendigung der Maßnahme");
                    LuV.Anlässe.Add("Abbruch");
                    break;
                case Auftragstyp.VBEE:
                case Auftragstyp.ErlassVBEE:
                    LuV.Anlässe.Add("spätestens am letzten Tag der Teilnahme");
                    break;
            }
        }

        /// <summary>
        /// Sets ArtString from the short names stored on the active registration's order type,
        /// picking the one that matches the LuV type. For any other LuvTyp value, the switch
        /// returns the current ArtString, so the name is left unchanged.
        /// </summary>
        private void ConfigureLuvName(LuvTypen LuvTyp, Auftragstyp Auftragstyp, CreateLuvViewModel LuV)
        {
            LuV.ArtString = LuvTyp switch
            {
                LuvTypen.Start => TnData.ActiveRegistration.Auftrag.Typ.KurznameStartLuV,
                LuvTypen.Verlauf => TnData.ActiveRegistration.Auftrag.Typ.KurznameVerlaufLuV,
                LuvTypen.Abschluss => TnData.ActiveRegistration.Auftrag.Typ.KurznameAbschlussLuV,
                _ => LuV.ArtString
            };
        }

        /// <summary>
        /// Rebuilds LuV.Anlässe for the Zielvereinbarung. The list is always cleared first, then
        /// filled either from the measure or from the fixed tables, so entries from an earlier call
        /// never remain.
        /// </summary>
        private void ConfigureAnlässe(Zielvereinbarung Zv, Auftragstyp Auftragstyp, CreateLuvViewModel LuV)
        {
            LuV.Anlässe.Clear();

            // The property pattern matches any non-null result, including an empty list. A measure
            // that returns an empty list therefore gives an empty Anlässe, and the fixed tables
            // are not used.
            if (Zv.Mn.GetAnlässe() is { } anlässe)
            {
                foreach (var anlass in anlässe)
                {
                    LuV.Anlässe.Add(anlass);
                }
            }
            else
            {
                // The table is chosen by the Zielvereinbarung's own LuvTyp, while the Auftragstyp
                // parameter selects the row within it. A LuvTyp other than these three leaves the
                // list empty.
                switch (Zv.LuvTyp)
                {
                    case LuvTypen.Start:
                        ConfigureAnlässeStart(Auftragstyp, LuV);
                        break;
                    case LuvTypen.Verlauf:
                        ConfigureAnlässeVerlauf(Auftragstyp, LuV);
                        break;
                    case LuvTypen.Abschluss:
                        ConfigureAnlässeAbschluss(Auftragstyp, LuV);
                        break;
                }
            }
        }

        #endregion
    }
}
