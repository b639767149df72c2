/*
 * Shows the sections of one teaching plan through LehrpläneInhaltePageViewModel, with add, edit
 * and delete commands offered in the page's action menu. The constructor gives the view model the
 * plan and a callback that saves the page, and sets it as DataContext. NavigatedTo swaps in a
 * different plan when one is passed. Loading runs entirely in LoadDataAsyncBegin, so the
 * background steps carry no data. Print copies the plan's fields into a flat object, wraps each
 * section, and hands both to the report as one pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System.Linq;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for LehrpläneInhaltePage.xaml
    /// </summary>
    public partial class LehrpläneInhaltePage : BasePage
    {
        /// <summary>The report's data: the sections under "Inhalte", the plan's own fields under "Ablaufplan".</summary>
        private class nm<T1, T2>
        {
            /// <summary>
            /// Properties are get-only, so the pair is fixed once built; the report reaches the two
            /// halves by these property names.
            /// </summary>
            public nm(T1 Inhalte, T2 Ablaufplan) { this.Inhalte = Inhalte; this.Ablaufplan = Ablaufplan; }
            public T1 Inhalte { get; }
            public T2 Ablaufplan { get; }
        }

        private readonly LehrpläneInhaltePageViewModel ViewModel;
 

        public LehrpläneInhaltePage(Priletra.life.data.EntityClasses.Lehrpläne Lehrplan)
        {
            var viewModel = new LehrpläneInhaltePageViewModel();
            viewModel.Lehrplan = Lehrplan;
            // The named argument Cancel selects the inherited SavePage overload, not the private
            // parameterless one below.
            viewModel.CanSavePage = (() => { return SavePage(Cancel: false); });

            // Assigned before InitializeComponent so that bindings created while the markup loads
            // already find the view model.
            DataContext = this.ViewModel = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the first constructor, so ViewModel exists and already holds the plan before
        /// TemplateMode is set.
        /// </summary>
        public LehrpläneInhaltePage(Priletra.life.data.EntityClasses.Lehrpläne lehrplan, bool templateMode) : this(lehrplan)
        {
            ViewModel.TemplateMode = templateMode;
        }

        /// <summary>
        /// Both arguments are ignored; the result is the same as the instance override below.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Ererbt_Nutzung;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Ererbt_Nutzung;
        }

        public override void NavigatedTo(object[] Params)
        {
            // Only a call with exactly one argument that is a Lehrpläne has any effect; null,
            // empty or other arguments leave the page unchanged.
            if (Params != null && Params.Length == 1)
            {
                if (Params[0] is data.EntityClasses.Lehrpläne)
                {
                    // Navigating to the plan already shown (same ID) keeps the current state; only
                    // a different plan replaces it and sets Init.
                    if (((data.EntityClasses.Lehrpläne)Params[0]).ID != ViewModel.Lehrplan.ID)
                    {
                        ViewModel.Lehrplan = (data.EntityClasses.Lehrpläne)Params[0];
                        Init = true;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so every page instance and the menu entries added in ActivateActionMenu share
        /// the same command objects.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Inhalt_ADD", typeof(LehrpläneInhaltePage));
        public static RoutedCommand EditCommand = new RoutedCommand("Inhalt_EDIT", typeof(LehrpläneInhaltePage));
        public static RoutedCommand DelCommand = new RoutedCommand("Inhalt_DEL", typeof(LehrpläneInhaltePage));

        /// <summary>
        /// Initialisiert die Aktionsmenüeinträge zu dieser Seite
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), Priletra.life.Resources.Strings.CloseButton, BasePageCore.Icons.Close, false, IconColors.Default, IconColors.LighterGray);
            AddMenuItem(AddCommand, "Neuen Abschnitt hinzufügen", BasePageCore.Icons.New, true, BasePageCore.IconColors.Default, BasePageCore.IconColors.LighterGray);
            AddMenuItem(EditCommand, "Abschnitt bearbeiten", BasePageCore.Icons.Edit, false, BasePageCore.IconColors.Green, BasePageCore.IconColors.LighterGray);
            AddMenuItem(DelCommand, "Abschnitt(e) löschen", BasePageCore.Icons.Delete, false, BasePageCore.IconColors.Red, BasePageCore.IconColors.LighterGray);

        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.AddByDialog();
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In modal use, Edit does not open a dialog; it sets ModalReturnValue from
            // GetReturnValue for the caller instead.
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            }
            else
                ViewModel.EditByDialog();
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // False while the view model is null or no item is selected.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.DeleteByDialog();
        }
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs at least one entry in SelectedItems, so several sections can be deleted in one
            // call.
            e.CanExecute = ViewModel != null && ViewModel.SelectedItems.Any();
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Returns true after loading synchronously; LoadDataAsync returns null, so
            // LoadDataAsyncComplete gets no data and only reacts to an exception.
            ViewModel.LoadData(null);
            return true;
        }
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Cancel, and any result other than Retry, returns true; only Retry returns false.
            if (Exception != null)
            {
                Raldero.Components.Dialogs.MsgResult MR = Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.Retry_Close, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.Cancel, Exception);
                {
                    if (MR == Raldero.Components.Dialogs.MsgResult.Cancel)
                        return true;
                    else if (MR == Raldero.Components.Dialogs.MsgResult.Retry)
                        return false;
                }
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    return true;
                }
                catch (Exception ex)
                {
                    // Retry only leaves the switch, so the while loop runs the save attempt again;
                    // Cancel returns false and Ignore returns true.
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.Retry_Cancel, Raldero.Components.Dialogs.MsgIcons.Critical, Raldero.Components.Dialogs.MsgResult.Cancel, ex))
                    {
                        case Raldero.Components.Dialogs.MsgResult.Ignore:
                            {
                                return true;
                            }

                        case Raldero.Components.Dialogs.MsgResult.Cancel:
                            {
                                return false;
                            }

                        case Raldero.Components.Dialogs.MsgResult.Retry:
                            {
                            }

                            break;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
            // The path Ablaufplan, then Inhalte, then Ablaufplaninhalt mirrors the report object:
            // nm.Inhalte holds extendedLehrpläneInhalte items whose Ablaufplaninhalt is the
            // section entity.
            var NProps = new EntityDataProvider.NavigationProperties("Ablaufplan");
            NProps.Add("Inhalte").Add("Ablaufplaninhalt");
            NProps.Add("Ablaufplan");

            var MainData = new List<extendedLehrpläneInhalte>();
            // Each section keeps its entity and adds Zeitraum already turned into text, so the
            // report prints it as a string.
            foreach (var LehrplanInhalt in ViewModel.Items)
            {
                MainData.Add(new extendedLehrpläneInhalte()
                {
                    Ablaufplaninhalt = LehrplanInhalt.OriginalItem,
                    Zeitraum = LehrplanInhalt.OriginalItem.Zeitraum.ToString()
                });
            }

            // Lehrplantyp encodes the plan kind: 0 for a plain plan, 1 for Ausbildungsbausteine, 2
            // for Qualifizierungsbausteine; fields that a kind does not set stay null.
            var Data = new sharedLehrpläne()
            {
                Kategorie = ViewModel.Lehrplan.Kategorie,
                Bemerkungen = ViewModel.Lehrplan.Bemerkungen,
                Bezeichnung = ViewModel.Lehrplan.Bezeichnung,
                Lernziel = ViewModel.Lehrplan.Lernziel,
                Zeitraum = ViewModel.Lehrplan.Zeitraum.ToString(),
                Lehrplantyp = 0
            };

            if (ViewModel.Lehrplan is data.EntityClasses.LehrpläneAusbildungsbausteine)
            {
                var AB = (data.EntityClasses.LehrpläneAusbildungsbausteine)ViewModel.Lehrplan;
                // For example, an Ausbildungsbausteine plan gets type 1 plus its
                // Anwendungsbereich, Berufsbezeichnung, StellungGesamtausbildung and
                // Ausbildungsjahr.
                Data.Lehrplantyp = 1;
                Data.Anwendungsbereich = AB.Anwendungsbereich;
                Data.Berufsbezeichnung = AB.Berufsbezeichnung;
                Data.StellungGesamtausbildung = AB.StellungGesamtausbildung;
                Data.Ausbildungsjahr = AB.Ausbildungsjahr;
            } 
            else if (ViewModel.Lehrplan is data.EntityClasses.LehrpläneQualifizierungsbausteine)
            {
                var QB = (data.EntityClasses.LehrpläneQualifizierungsbausteine)ViewModel.Lehrplan;
                // A Qualifizierungsbausteine plan adds only Berufsbezeichnung; Anwendungsbereich,
                // StellungGesamtausbildung and Ausbildungsjahr stay null.
                Data.Lehrplantyp = 2;
                Data.Berufsbezeichnung = QB.Berufsbezeichnung;
            }

            // No markups are supplied; the dictionary is passed empty.
            var markups = new Dictionary<string, object>();

            // The sections list and the flattened plan travel as one nm pair that matches the
            // navigation properties built above.
            Print(PrintDocument.LehrplanAbschnitte, new nm<List<extendedLehrpläneInhalte>, sharedLehrpläne>(MainData, Data), NProps, markups, Preview: Preview, Design: Design);
        }

        private bool SavePage()
        {
            return base.SavePage(Cancel: false);
        }

        /// <summary>
        /// Flat, report-only copy of the plan's fields, with Zeitraum stored as text and a type
        /// code that tells the kinds apart.
        /// </summary>
        private class sharedLehrpläne
        {
            public int Lehrplantyp { get; set; }
            public string Anwendungsbereich { get; set; }
            public string Kategorie { get; set; }
            public string Bemerkungen { get; set; }
            public string Berufsbezeichnung { get; set; }
            public string Bezeichnung { get; set; }
            public string Lernziel { get; set; }
            public string StellungGesamtausbildung { get; set; }
            public string Zeitraum { get; set; }
            public Nullable<int> Ausbildungsjahr { get; set; }
        }

        /// <summary>
        /// Pairs a section entity with its Zeitraum as text for the report.
        /// </summary>
        private class extendedLehrpläneInhalte
        {
            public Priletra.life.data.EntityClasses.LehrpläneInhalte Ablaufplaninhalt { get; set; }
            public string Zeitraum { get; set; }
        }
    }
}
