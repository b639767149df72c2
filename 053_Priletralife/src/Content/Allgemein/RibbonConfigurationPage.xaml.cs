/*
 * Lets the user edit the ribbon configuration in four levels: profiles, tabs, groups and program
 * areas. All state lives in a single view model, which is both the page's DataContext and the
 * target of every action-menu entry. Loading runs synchronously at the start of the load cycle.
 * Saving hands off to the view model, and when the page closes it also rebuilds the main window's
 * ribbon. If saving fails, a Retry/Cancel/Ignore dialog decides whether to try again or how to
 * end.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Customization;
using Raldero.Components.Dialogs;
using Priletra.life.Infrastructure.NLogger;
using Priletra.life.Ribbon;
using Priletra.life.Ribbon.Customization;
using Priletra.Navigator;
using Priletra.life.Resources;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life.Content.Allgemein
{
  /// <summary>
  /// Logik für die Seite mit den Eigenschaften eines Menubandkonfigurationsobjekts.
  /// </summary>
  public partial class RibbonConfigurationPage : BasePage
  {
    /// <summary>
    /// Each routed command's name string holds three parts separated by '|', and the page type is
    /// registered as the command's owner.
    /// </summary>
    public static RoutedCommand AddProfileCommand = new RoutedCommand("Profile_ADD|Profil hinzufügen|Ermöglicht das Hinzufügen eines neuen Profils.", typeof(RibbonConfigurationPage));
    public static RoutedCommand EditProfileCommand = new RoutedCommand("Profile_EDIT|Profil bearbeiten|Ermöglicht das Bearbeiten eines vorhandenen Profils.", typeof(RibbonConfigurationPage));
    public static RoutedCommand DuplicateProfileCommand = new RoutedCommand("Profile_DUP|Profil duplizieren|Ermöglicht das Duplizieren eines vorhandenen Profils.", typeof(RibbonConfigurationPage));
    public static RoutedCommand DelProfileCommand = new RoutedCommand("Profile_DEL|Profil löschen|Ermöglicht das Löschen eines vorhandenen Profils.", typeof(RibbonConfigurationPage));

    public static RoutedCommand AddCategoryCommand = new RoutedCommand("Category_ADD|Registerkarte hinzufügen|Ermöglicht das Hinzufügen einer neuen Registerkarte.", typeof(RibbonConfigurationPage));
    public static RoutedCommand EditCategoryCommand = new RoutedCommand("Category_EDIT|Registerkarte bearbeiten|Ermöglicht das Bearbeiten einer vorhandenen Registerkarte.", typeof(RibbonConfigurationPage));
    public static RoutedCommand DelCategoryCommand = new RoutedCommand("Category_DEL|Registerkarte löschen|Ermöglicht das Löschen einer vorhandenen Registerkarte.", typeof(RibbonConfigurationPage));

    public static RoutedCommand AddGroupCommand = new RoutedCommand("Group_ADD|Gruppe hinzufügen|Ermöglicht das Hinzufügen einer neuen Gruppe.", typeof(RibbonConfigurationPage));
    public static RoutedCommand EditGroupCommand = new RoutedCommand("Group_EDIT|Gruppe bearbeiten|Ermöglicht das Bearbeiten einer vorhandenen Gruppe.", typeof(RibbonConfigurationPage));
    public static RoutedCommand DelGroupCommand = new RoutedCommand("Group_DEL|Gruppe löschen|Ermöglicht das Löschen einer vorhandenen Gruppe.", typeof(RibbonConfigurationPage));

    public static RoutedCommand AddCommandItemCommand = new RoutedCommand("CommandItem_ADD|Programmbereich hinzufügen|Ermöglicht das Hinzufügen eines neuen Programmbereichs.", typeof(RibbonConfigurationPage));
    public static RoutedCommand EditCommandItemCommand = new RoutedCommand("CommandItem_EDIT|Programmbereich bearbeiten|Ermöglicht das Bearbeiten eines vorhandenen Programmbereichs.", typeof(RibbonConfigurationPage));
    public static RoutedCommand DelCommandItemCommand = new RoutedCommand("CommandItem_DEL|Programmbereich löschen|Ermöglicht das Löschen eines vorhandenen Programmbereichs.", typeof(RibbonConfigurationPage));

    /// <summary>
    /// Assigned once in the constructor and never replaced, so the bindings, the menu entries and
    /// the load/save calls all refer to the same instance.
    /// </summary>
    private RibbonConfigurationViewModel ViewModel { get; set; }

    /// <summary>
    /// Initialisiert die Instanz der <see cref="RibbonConfigurationPage"/>.
    /// </summary>
    public RibbonConfigurationPage()
    {
      // Set the DataContext to the ViewModel
      DataContext = ViewModel = new RibbonConfigurationViewModel();

      // The DataContext is set before the XAML is built, so the view model is already available to
      // bindings as soon as they are created.
      InitializeComponent();
      // These bindings sit on the page, so the routed commands are handled here when raised from
      // inside its visual tree. Only the program-area add binding has handlers: it runs the view
      // model's AddItemCommand with a null parameter and always reports that it can execute.
      this.CommandBindings.AddRange(
        new CommandBinding[] {
          new CommandBinding(AddProfileCommand),
          new CommandBinding(EditProfileCommand),
          new CommandBinding(DuplicateProfileCommand),
          new CommandBinding(DelProfileCommand),
          new CommandBinding(AddCategoryCommand),
          new CommandBinding(EditCategoryCommand),
          new CommandBinding(DelCategoryCommand),
          new CommandBinding(AddGroupCommand),
          new CommandBinding(EditGroupCommand),
          new CommandBinding(DelGroupCommand),
          new CommandBinding(AddCommandItemCommand,(s,e)=>ViewModel.AddItemCommand.Execute(null),(s,e)=>e.CanExecute=true),
          new CommandBinding(EditCommandItemCommand),
          new CommandBinding(DelCommandItemCommand)
        });
    }

    /// <summary>
    /// The first entry is close-and-save; the other entries hand each action straight to a view
    /// model command, grouped by profile, tab, group and program area.
    /// </summary>
    protected override void ActivateActionMenu()
    {
      this.AddMenuItem(CloseAndSaveActionMenu, "Schließen");
      AddMenuItem(ViewModel.AddProfileCommand, "Profil hinzufügen");
      AddMenuItem(ViewModel.EditProfileCommand, "Profil bearbeiten");
      AddMenuItem(ViewModel.DuplicateProfileCommand, "Profil duplizieren");
      AddMenuItem(ViewModel.DeleteProfileCommand, "Profil löschen");

      AddMenuItem(ViewModel.AddCategoryCommand, "Registerkarte hinzufügen");
      AddMenuItem(ViewModel.EditCategoryCommand, "Registerkarte bearbeiten");
      AddMenuItem(ViewModel.DeleteCategoryCommand, "Registerkarte löschen");

      AddMenuItem(ViewModel.AddGroupCommand, "Gruppe hinzufügen");
      AddMenuItem(ViewModel.EditGroupCommand, "Gruppe bearbeiten");
      AddMenuItem(ViewModel.DeleteGroupCommand, "Gruppe löschen");

      // AddItemCommand is added twice: here through the overload with a numeric argument and the
      // "DIRECT" key, and on the next line with an icon name.
      AddMenuItem(ViewModel.AddItemCommand, 0, "DIRECT", "Programmbereiche direkt hinzufügen");
      AddMenuItem(ViewModel.AddItemCommand, "Programmbereich hinzufügen", "tool-pencil-filled-add-2-small");
      AddMenuItem(ViewModel.EditItemCommand, "Programmbereich bearbeiten");
      AddMenuItem(ViewModel.DeleteItemCommand, "Programmbereich löschen");
    }
    /// <summary>
    /// All data is loaded here through the view model before any background work starts.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
      ViewModel.LoadData(null);
      return true;
    }
    /// <summary>
    /// Returns no data, so no loading happens in the background worker.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
      return null;
    }
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
    }
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception? Exception, bool Canceled)
    {
      return true;
    }
    /// <summary>
    /// The do/while loop repeats the save attempt until a return statement ends it.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
      do
      {
        try
        {
          // With Cancel set, nothing is written and the method reports true straight away.
          if (!Cancel)
          {
            ViewModel.SaveData(null);
            // The ribbon is rebuilt only when the page is closing, so the main window shows the
            // saved configuration only after the page closes.
            if (Closing)
              MainWindow.ReinitializeRibbon(false);
          }

          return true;
        }
        catch (System.Exception ex)
        {
          // Shows the exception in an error dialog with Retry, Cancel and Ignore buttons, and
          // Ignore as the default result.
          var wahl = Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Ignore, ex); 
          // Cancel returns true and Ignore returns false. Retry, or any other result, leaves the
          // switch and the loop tries the save again. For example, failing twice and choosing
          // Retry both times, then succeeding, calls ViewModel.SaveData three times.
          switch (wahl)
          {
            case Raldero.Components.Dialogs.MsgResult.Cancel: return true;
            case Raldero.Components.Dialogs.MsgResult.Ignore: return false;
          }
        }
      } while (true);
    }

    /// <summary>
    /// Ignores both arguments and always returns Ohne.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
      return Raldero.Types.Enums.PageRightZuständigkeitart.Ohne;
    }
#pragma warning disable BL0003
    /// <summary>
    /// The instance override gives the same fixed Ohne result no matter what ChangeRights is.
    /// </summary>
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
      return Raldero.Types.Enums.PageRightZuständigkeitart.Ohne;
    }
#pragma warning restore BL0003
  }
}
