/*
 * Page for a person's Zeugnis records that creates one ZeugnisPageViewModel and uses it as
 * DataContext for its whole lifetime. Loading is handed to the view model in LoadDataAsyncBegin
 * with a navigate-reason message that carries the active registration IDs, while the
 * background-worker hooks return nothing and do no work. The action menu calls the view model's
 * commands, and saving calls its Save method. Three routed commands are registered on the page
 * without handlers.
 */
using DevExpress.Xpf.Editors;
using Priletra.Navigator;
using Priletra.Resources;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Terminplaner;
using Priletra.life.Types.Enums;
using Priletra.life.Utilities;
using System.ComponentModel;
using System.Windows.Input;
using Application = System.Windows.Application;
using MessageBox = Priletra.life.Components.MessageBox;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für ZeugnisPage.xaml
/// </summary>
public partial class ZeugnisPage : BasePage
{
	private readonly ZeugnisPageViewModel ViewModel;
	/// <summary>
	/// The name holds three pipe-separated parts: a code, a short title and a longer description.
	/// </summary>
	public static RoutedCommand EditZeugnisCommand = new RoutedCommand("Zeugnis_EDIT|Zeugnis bearbeiten|Ermöglicht die Bearbeitung von einem Zeugnis", typeof(ZeugnisPage));
	public static RoutedCommand DelZeugnisCommand = new RoutedCommand("Zeugnis_DEL|Zeugnis löschen|Ermöglicht das Löschen von einem Zeugnis", typeof(ZeugnisPage));
	public static RoutedCommand UebernahmeCommand { get; set; } = new RoutedCommand("Zeugnis_CPY|Zeugnis dokumentieren|ermöglicht es ein Zeugnis in die Verlaufs- und Erfolgskontrolle zu übernehmen.", typeof(ZeugnisPage));


	public ZeugnisPage()
	{
		// The view model is created before InitializeComponent, so it already exists when
		// DataContext is set right after the layout loads.
		ViewModel = new ZeugnisPageViewModel();
		InitializeComponent();
		base.DataContext = ViewModel;

		// Each binding holds only its command, with no Executed or CanExecute handler attached
		// here.
		CommandBindings.AddRange(
				new CommandBinding[]
				{
					new CommandBinding(EditZeugnisCommand),
					new CommandBinding(DelZeugnisCommand),
					new CommandBinding(UebernahmeCommand),
				});
	}

	/// <summary>
	/// Both overloads ignore their arguments and always return Person.
	/// </summary>
	public new static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
	{
		return Raldero.Types.Enums.PageRightZuständigkeitart.Person;
	}

	public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
	{
		return Raldero.Types.Enums.PageRightZuständigkeitart.Person;
	}

	protected override void ActivateActionMenu()
	{
		AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.LogOutIcon, false);
		AddMenuItem(ViewModel.AddZeugnisCommand, "Zeugnis hinzufügen", Icons.CreateIcon);
		AddMenuItem(ViewModel.DeleteZeugnisCommand, "Zeugnis löschen", Icons.DeleteIcon);
		AddMenuItem(ViewModel.DocumentZeugnisCommand, "Zeugnis dokumentieren", Icons.TransactionIcon);
		AddMenuItem(ViewModel.AddVorlageCommand, "Zeugnis als Vorlage speichern", Icons.CreateIcon);
		AddMenuItem(ViewModel.NavigateToSettingsCommand, "Zeugnisse konfigurieren", Icons.TagIcon, true, IconColors.Orange);
	}

	protected override bool LoadDataAsyncBegin(object? Argument)
	{
		// All loading goes through the view model here, with Navigate as the reason and the page's
		// active registration IDs.
		ViewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Navigate, ActiveRegistrationIDs));
		return true;
	}

	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
	{
		return null;
	}

	protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
	{
	}

	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception? Exception, bool Canceled)
	{
		return true;
	}

	/// <summary>
	/// The title is fixed; the parameters are ignored.
	/// </summary>
	public static string getTitle(params object[] Params)
	{
		return "Zeugnisse";
	}

	protected override bool SaveData(bool Cancel, bool Closing = false)
	{
		// Save runs whatever the Cancel and Closing flags are, and the method always returns true.
		ViewModel.Save();
		return true;
	}
}
