/*
 * Hosts a page whose behaviour follows a LeistungenPageMode kept in LeistungenPageViewModel. The
 * mode, set in the constructor or by NavigatedTo, determines NeededTnStatus, the rights scope, the
 * page name, the help link and the title. The view model does the loading, and the page's
 * background-worker and save overrides return fixed values. In Global mode the page listens to the
 * static person filter list, so every path that leaves that mode or clears the page must remove
 * the handler.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Raldero.Types;
using Raldero.Components;
using Raldero.Components.Interfaces;
using Raldero.Types.Infrastructure;
using Raldero.Types.Extensionalities;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for LeistungenPage.xaml
/// </summary>
public partial class LeistungenPage : BasePage
{

	/// <summary>
	/// Each command name packs three pipe-separated parts: a key, a display title and a description
	/// text.
	/// </summary>
	public static RoutedCommand AddEntryCommand = new RoutedCommand($"Entry_ADD|Leistung erfassen|Ermöglicht es eine Leistung hinzuzufügen.", typeof(LeistungenPage));
	public static RoutedCommand EditEntryCommand = new RoutedCommand($"Entry_EDIT|Leistung bearbeiten|Ermöglicht es eine Leistung zu bearbeiten.", typeof(LeistungenPage));
	public static RoutedCommand DeleteEntryCommand = new RoutedCommand($"Entry_DEL|Leistung entfernen|Ermöglicht es eine Leistung zu entfernen.", typeof(LeistungenPage));
	public static RoutedCommand SendLBRCommand = new RoutedCommand($"LBR_SEND|Reha-Leistungen an DRV senden|Ermöglicht es die Reha-Leistungen über die LBR-Datenübermittlung an den Deutsche Rentenversicherung Bund zu senden.", typeof(LeistungenPage));
	public static RoutedCommand CopyEntryCommand = new RoutedCommand($"Entry_COPY|Leistung kopieren|Kopiert einen Leistung auf andere Dokumentationen bzw. dupliziert diese.", typeof(LeistungenPage));
	public static RoutedCommand ProcessInvoicesCommand = new RoutedCommand($"ProcessInvoices|Übergabe an Rechnungsschreibung|Ermöglicht es, Leistungen abzurechnen und damit festzuschreiben.", typeof(LeistungenPage));

	LeistungenPageViewModel ViewModel;
	/// <summary>
	/// The view model is created first because ConfigurePageSettings reads its CurrentViewModel;
	/// the callback lets the view model close the page through ClosePage(false).
	/// </summary>
	public LeistungenPage(LeistungenPageMode pageMode)
	{
		ViewModel = new LeistungenPageViewModel(pageMode, () => { ClosePage(false); });
		DataContext = ViewModel;
		ConfigurePageSettings();
		InitializeComponent();
		// Auftrag and AuftragOverview share ActiveAuftragID, while Global and unknown modes need
		// no status.
		switch (ViewModel.PageMode)
		{
		case LeistungenPageMode.Global:
			{
				NeededTnStatus = NeededTnTeilnahmestatus.None;
				// Only the global page follows the person filter list; this subscription is undone
				// when the page is cleared and when switching modes.
				TeilnehmerFilter.TnFilterListe.ListLoadedComplete += PersonFilterChanged;
				break;
			}
		case LeistungenPageMode.Tnk:
			{
				NeededTnStatus = NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet;
				break;
			}
		case LeistungenPageMode.Auftrag:
		case LeistungenPageMode.AuftragOverview:
			{
				NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
				break;
			}
		default:
			{
				NeededTnStatus = NeededTnTeilnahmestatus.None;
				break;
			}
		}
	}

	/// <summary>
	/// Unsubscribes from the static filter list when the page is closed; without it the list
	/// would keep firing PersonFilterChanged on this page and keep it in memory.
	/// </summary>
	protected override void Clear()
	{
		if (ViewModel.PageMode == LeistungenPageMode.Global)
		{
			TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= PersonFilterChanged;
		}
		base.Clear();
	}

	#region Rights-Management / Page-Management

	/// <summary>
	/// Static lookup by page name that returns PersonBezogen whatever arguments are passed, unlike
	/// the instance overload below, which depends on the mode.
	/// </summary>
	public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
	{
		return PageRightZuständigkeitart.PersonBezogen;
	}

	/// <summary>
	/// Tnk maps to PersonBezogen, both Auftrag modes map to AuftragBezogen, and Global and any
	/// other mode map to Global; ChangeRights is not read.
	/// </summary>
	public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
	{
		switch (ViewModel.PageMode)
		{
		case LeistungenPageMode.Tnk:
			return PageRightZuständigkeitart.PersonBezogen;
		case LeistungenPageMode.Auftrag:
			return PageRightZuständigkeitart.AuftragBezogen;
		case LeistungenPageMode.Global:
			return PageRightZuständigkeitart.Global;
		case LeistungenPageMode.AuftragOverview:
			return PageRightZuständigkeitart.AuftragBezogen;
		default:
			return PageRightZuständigkeitart.Global;
		}
	}

	/// <summary>
	/// The setters discard assigned values, so both rights texts stay fixed.
	/// </summary>
	public override string RightsTitle { get => "Leistungsdokumentation"; set { } }
	public override string RightsDescription { get => "Dieser Programmbereich gestattet das Dokumentieren und Auswerten von erbrachten Leistungen."; set { } }
	/// <summary>
	/// Without a page, Parameter[0] must be a LeistungenPageMode: Auftrag yields
	/// "LeistungenPage[Auftrag]", and null or empty parameters yield "LeistungenPage". With a page,
	/// its current mode is used.
	/// </summary>
	public static new string GetPageName(object[] Parameter = null, BasePageCore Page = null)
	{
		const string PageTypeName = "LeistungenPage";
		LeistungenPage LeistungenPage = Page as LeistungenPage;
		if (LeistungenPage == null)
		{
			return Parameter == null || !Parameter.Any() ? PageTypeName : GetPageName(PageTypeName, (LeistungenPageMode)Parameter[0]);
		}

		return GetPageName(PageTypeName, LeistungenPage.ViewModel.PageMode);
	}
	/// <summary>
	/// Tnk and unknown modes get the bare type name and so share one page name.
	/// </summary>
	private static string GetPageName(string PageTypeName, LeistungenPageMode Mode)
	{
		switch (Mode)
		{
		case LeistungenPageMode.Global:
			return $"{PageTypeName}[Global]";
		case LeistungenPageMode.Auftrag:
			return $"{PageTypeName}[Auftrag]";
		case LeistungenPageMode.AuftragOverview:
			return $"{PageTypeName}[AuftragOverview]";
		default:
			return PageTypeName;
		}
	}

	/// <summary>
	/// Returns the Id of the selected entry when the current child view model supports selection
	/// and the selection is a LeistungBaseViewModel, and null otherwise.
	/// </summary>
	public override object GetReturnValue()
	{
		if (ViewModel.CurrentViewModel is ISupportsItemSelection selector)
		{
			if (selector.SelectedItem is LeistungBaseViewModel baseModel)
			{
				return baseModel.Id;
			}
		}

		return null;
	}
	/// <summary>
	/// Params[0] must hold the mode. The handler is removed before PageMode changes because the
	/// check reads the old mode; an unchanged mode leaves everything, Init included, as it is.
	/// </summary>
	public override void NavigatedTo(object[] Params)
	{
		LeistungenPageMode mode = (LeistungenPageMode)Params[0];
		if (ViewModel.PageMode != mode)
		{
			if (ViewModel.PageMode == LeistungenPageMode.Global)
			{
				TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= PersonFilterChanged;
			}

			ViewModel.PageMode = mode;
			ConfigurePageSettings();
			if (ViewModel.PageMode == LeistungenPageMode.Global)
			{
				TeilnehmerFilter.TnFilterListe.ListLoadedComplete += PersonFilterChanged;
			}

			Init = false;
		}
	}

	/// <summary>
	/// Acts only when the persons changed and SavePage(false) returns true; a visible page
	/// refreshes at once, while a hidden one only resets Init.
	/// </summary>
	public void PersonFilterChanged(object sender, TnFilterListe.ListLoadedEventArgs e)
	{
		if (e.TeilnehmerChanged)
		{
			if (SavePage(false))
			{
				if (IsVisible)
				{
					RefreshData();
				}
				else
				{
					Init = false;
				}
			}
		}
	}

	#endregion Rights-Management / Page-Management
	internal override void TNOpened(object sender, PersonOperations.OpenedEventArgs e)
	{
		base.TNOpened(sender, e);

	}

	/// <summary>
	/// Only Tnk mode reloads when the active registration changes.
	/// </summary>
	protected override void TnActiveRegistrationHasChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
	{
		base.TnActiveRegistrationHasChanged(sender, e);
		if (ViewModel.PageMode == LeistungenPageMode.Tnk)
		{
			RefreshData();
		}
	}

	/// <summary>
	/// Without a current child view model, the previous HelpUrl and Title are kept.
	/// </summary>
	void ConfigurePageSettings()
	{
		if (ViewModel.CurrentViewModel == null)
		{
			return;
		}

		HelpUrl = ViewModel.CurrentViewModel.HelpUrl;
		Title = ViewModel.CurrentViewModel.PageTitle;
	}

	#region Load/Save Data
	/// <summary>
	/// The view model's load task is started without being awaited; returns false when the
	/// prerequisites fail.
	/// </summary>
	protected override bool LoadDataAsyncBegin(object Argument)
	{
		if (ViewModel.CheckLoadPrerequisites())
		{
			_ = ViewModel.StartLoadData(true);
			return true;
		}

		return false;
	}

	/// <summary>
	/// The base class's background-worker steps do no work here, because loading runs through the
	/// view model.
	/// </summary>
	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
	{
		return null;
	}

	protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
	{

	}

	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
	{
		return true;
	}

	/// <summary>
	/// Reports success without saving anything from the page itself.
	/// </summary>
	protected override bool SaveData(bool Cancel, bool Closing = false)
	{
		return true;
	}
	#endregion Load/Save Data

}
