/*
 * Builds the template page entirely in code, with no XAML. It binds six static routed commands to
 * handlers defined elsewhere in the class and registers a dialog service as a page behavior. It
 * then sets the page content to a four-column list whose rows and selection follow the view model
 * through data binding. The handlers must be present on this class for the command bindings to
 * compile.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Priletra.Datenbanken;
using Priletra.life.Controlls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.ExternalReport;
using Priletra.life.Masken;
using Priletra.life.om;
using Priletra.life.Properties;
using Priletra.life.Setting;
using Priletra.life.Ui;
using Priletra.life.VorlagenContainer;
using Priletra.life.Windows;
using Priletra.life.Work;
using System.Windows;
using System.Windows.Input;
using Variable = Priletra.life.Formulare.Variable;

namespace Priletra.life.Formulare
{
    public partial class FormularVorlagenPage : BasePage
    {
        /// <summary>
        /// Stays null until InitializeComponent creates it and adds it to the page's behaviors.
        /// </summary>
        internal DialogService EntryEditDialog;

        /// <summary>
        /// The command objects are static and shared by every page instance, while each instance
        /// binds its own handlers in InitializeComponent.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand();
        internal static VorlagenModus[] TnVorlagenModi = { VorlagenModus.Tn, VorlagenModus.Ma, VorlagenModus.Tv, VorlagenModus.VorlagenmanagerTn };
        internal static VorlagenModus[] AuftragVorlagenModi = { VorlagenModus.Auftrag, VorlagenModus.VorlagenmanagerA };
        /// <summary>
        /// Holds the same six modes as the two arrays above together, with the Auftrag modes listed
        /// first.
        /// </summary>
        internal static VorlagenModus[] AlleVorlagenModi = { VorlagenModus.Auftrag, VorlagenModus.VorlagenmanagerA, VorlagenModus.Tn, VorlagenModus.Ma, VorlagenModus.Tv, VorlagenModus.VorlagenmanagerTn };
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();
        public static RoutedCommand PrintAddCommand = new RoutedCommand();
        public static RoutedCommand PrintEditCommand = new RoutedCommand();
        public static RoutedCommand VorlageVerteilenCommand = new RoutedCommand();

        /// <summary>
        /// Registers every command binding, so the page's routed commands only execute after this
        /// runs; calling it twice adds duplicate bindings and a second dialog behavior. The page shows
        /// the loaded templates (the view model's Items) and their selection, the view model's SelectedItem;
        /// EntryEditDialog, under the name the view model asks for, edits one with FormularVorlageEditView.
        /// </summary>
        public void InitializeComponent()
        {
            CommandBindings.Add(new CommandBinding(AddCommand, AddCommandExecuted, AddCommandCanExecute));
            CommandBindings.Add(new CommandBinding(EditCommand, EditCommandExecuted, EditCommandCanExecute));
            CommandBindings.Add(new CommandBinding(DelCommand, DelCommandExecuted, DelCommandCanExecute));
            CommandBindings.Add(new CommandBinding(PrintAddCommand, PrintAddCommandExecuted, PrintAddCommandCanExecute));
            CommandBindings.Add(new CommandBinding(PrintEditCommand, PrintEditCommandExecuted, PrintEditCommandCanExecute));
            CommandBindings.Add(new CommandBinding(VorlageVerteilenCommand, VorlageVerteilenCommandExecuted, VorlageVerteilenCommandCanExecute));

            EntryEditDialog = new DialogService { Name = nameof(EntryEditDialog), ViewTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(FormularVorlageEditView)) } };
            Interaction.GetBehaviors(this).Add(EntryEditDialog);

            System.Windows.Controls.GridViewColumn Column(string Header, string Path) => new() { Header = Header, DisplayMemberBinding = new System.Windows.Data.Binding(Path) };
            var list = new System.Windows.Controls.ListView
            {
                View = new System.Windows.Controls.GridView
                {
                    Columns = { Column("Bezeichnung", nameof(FormularVorlageViewModel.Bezeichnung)), Column("Modus", nameof(FormularVorlageViewModel.Modus)),
                        Column("Version", nameof(FormularVorlageViewModel.Versionsnummer)), Column("Beschreibung", nameof(FormularVorlageViewModel.Beschreibung)) }
                }
            };
            list.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, nameof(FormularVorlagenPageViewModel.Items));
            list.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new System.Windows.Data.Binding(nameof(FormularVorlagenPageViewModel.SelectedItem)) { Mode = System.Windows.Data.BindingMode.TwoWay });
            Content = list;
        }

        /// <summary>
        /// The page builds itself in InitializeComponent, so no XAML elements are connected.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) { }

        /// <summary>
        /// Returns true when the address's ID equals the StandortID of the active registration's
        /// Auftrag.
        /// </summary>
        bool tpa(FirmenAdressen ad) => TnData.ActiveRegistration.Auftrag.StandortID == ad.ID;
    }
}
