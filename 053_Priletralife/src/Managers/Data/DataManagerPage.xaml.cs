/*
 * Hosts the data manager page: the view model becomes the DataContext, a page load reloads the
 * active context, and printing runs only in design mode, where the context's print data is handed
 * to the base Print.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.life.Infrastructure.Components.BackgroundTasks;
using Raldero.Types.Enums;
using Priletra.life.Managers.Data.Exceptions;
using Priletra.life.Printing;
using Priletra.life.Resources;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Managers.Data
{
  public partial class DataManagerPage : BasePage
  {
    private readonly DataManagerViewModel ViewModel;

    public DataManagerPage()
    {
      var providerFactory = new DataManagerProviderFactory();
      // DataContext is assigned before InitializeComponent so the XAML bindings find the view
      // model as they are created.
      DataContext = ViewModel = new DataManagerViewModel(providerFactory);

      InitializeComponent();
    }

    /// <summary>
    /// Both rights lookups return the enum's default value whatever the arguments.
    /// </summary>
    public new static PageRightZuständigkeitart get_Zuständigkeitart( string Pagename, bool RightsGuard ) => default;

    public override PageRightZuständigkeitart get_Zuständigkeitart( bool ChangeRights ) => default;

    public new static string GetTitle( params object[] Params ) => "Bestandsmanager";

    protected override bool LoadDataAsyncBegin( object Argument )
    {
      // The load is started but not awaited, and the method reports true even when no context
      // exists.
      ViewModel?.ActiveContext?.LoadDataAsync();

      return true;
    }

    public override void Print( bool Preview, bool Design )
    {
      if ( !Design )
      {
        Msg.Show( "Druckmanager", "Drucken nicht vorgesehen", "Hier stehen keine Daten für den Druck zur Verfügung.<br/>Die Auswertung würde keine Daten beinhalten. Deshalb wird der Druckvorgang abgebrochen.", MsgButtons.OK, MsgIcons.Information );
        return;
      }

      // Not awaited, so Print returns while the design print is still being prepared.
      PrintAsync();
    }

    private async Task PrintAsync()
    {
      // A sections or documentation context with no property selected for change cannot produce
      // output, so the user is told and nothing prints; other context types pass.
      if ( ViewModel.ActiveContext is (AbschnitteDataManagerContext { SelectedEditableProperty: null })
          or (DokumentationDataManagerContext { SelectedEditableProperty: null }) )
      {
        Msg.Show( "Bestandsmanager", "Ausgabe nicht bereit", "Damit die Ausgabe korrekt gestartet werden kann ist es erforderlich, eine zu ändernde Eigenschaft auszuwählen und einen neuen Wert anzugeben." );
        return;
      }


      var context = await ViewModel.ActiveContext.CreateDesignPrintContextAsync();
      if ( context == null )
        return;

      context = context.AsDesign();

      base.Print( context.Document,
                  context.PrintSubId,
        new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider( context.Data, context.NavigationProperties ),
        context.PrintVariables,
        context.Preview,
        context.Design,
        context.OneTimeDefinitionRequest );
    }
  }
}
