using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels;
using Priletra.life.Content.SecondaryNavigation;
using PriletraIndexSearch.IO;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views
{
    public partial class RechnungStandardTextePage : BasePage
    {
		RechnungStandardTextePageViewModel viewModel;
        public const string ClassicPageName = "RechnungStandardTextePage";
        public RechnungStandardTextePage()
        {
            this.viewModel = new RechnungStandardTextePageViewModel();
            this.DataContext = this.viewModel;
            InitializeComponent();
        }

        // The rights PageManager.OpenPage reads before the page is made (the catalogue's entry of this name is the older page's), as that page gives them.
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Keine;

        /// <summary>
        /// The list loads through the view model at the start of the async load. The nested view
        /// binds to its Data.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.viewModel.LoadData();
            return true;
        }
	}
}
