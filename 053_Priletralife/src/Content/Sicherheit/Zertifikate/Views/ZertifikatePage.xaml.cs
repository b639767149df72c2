using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Sicherheit.Zertifikate.ViewModels;

namespace Priletra.life
{
	/// <summary>
	/// The user's certificates: upload, delete and release password (commands of the view model,
	/// guarded by the permissions of this page).
	/// </summary>
	public partial class ZertifikatePage : BasePage
	{
		private readonly ZertifikatePageViewModel viewModel;

		public ZertifikatePage()
		{
			// The view model and DataContext are set before InitializeComponent so bindings
			// resolve against it right away.
			this.viewModel = new ZertifikatePageViewModel();
			this.DataContext = this.viewModel;
			InitializeComponent();
		}

		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Alle;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Alle;
		}

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// Loading is delegated to the view model.
			this.viewModel.LoadData(new LoadEventMessage(this, LoadReasons.Refresh, null));
			return true;
		}
	}
}
