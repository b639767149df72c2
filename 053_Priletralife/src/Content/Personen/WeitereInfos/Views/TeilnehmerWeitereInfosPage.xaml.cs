/*
 * Page code-behind that passes loading and saving to its DataContext as
 * SdWeitereInfosPageViewModel. Loading is done entirely in LoadDataAsyncBegin, and the
 * background-load hooks do no work. Title and rights category are fixed values.
 */
using System.ComponentModel;
using System.Windows;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Personen.WeitereInfos.ViewModels;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Personen.WeitereInfos.Views
{
	/// <summary>
	/// Interaction logic for TeilnehmerWeitereInfosPage.xaml
	/// </summary>
	public partial class TeilnehmerWeitereInfosPage : BasePage
	{
		public TeilnehmerWeitereInfosPage()
		{
			InitializeComponent();
		}

		internal static string GetTitel(params object[] p)
		{
			return "Weitere Informationen";
		}

		protected override void ActivateActionMenu()
		{
			// The only menu entry is "Schließen", bound to the close-and-save action.
			this.AddMenuItem(CloseAndSaveActionMenu,
				"Schließen",
				Icons.Discard, false,
				BasePageCore.IconColors.Orange);
		}

		/// <summary>
		/// Loads at once on the calling thread, passing TnData as the load payload.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			((SdWeitereInfosPageViewModel) DataContext).LoadData(new LoadEventMessage(this, LoadReasons.Load, TnData));
			return true;
		}

		/// <summary>
		/// Returns no data, because the loading already happened in LoadDataAsyncBegin.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData,
			int PercentageLoaded)
		{
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData,
			System.Exception Exception, bool Canceled)
		{
			return true;
		}

		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			return base.RefreshData(Argument, ForceRefresh);
		}

		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// Cancel and Closing are ignored; the result is whatever the view model's SaveData
			// returns.
			return ((SdWeitereInfosPageViewModel) DataContext).SaveData(new SaveEventMessage(this, SaveReasons.Save));
		}

		/// <summary>
		/// Returns Teilnehmer whatever the arguments are.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Teilnehmer;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Teilnehmer;
		}

		public override void Print(bool Preview, bool Design)
		{
		}
	}
}
