using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;

namespace Priletra.life.Configurator
{
    /// <summary>
    /// Shows a page built in the configurator (own pages). Navigation parameters: the page id
    /// (PageConfiguration.ID, the page's TableID), its data category and whether it is a preview.
    /// </summary>
    public partial class CustomPage : BasePage
    {
        private string PageId;
        private DataCategories DataCategory;
        private bool IsPreview;

        public CustomPageModel Page { get; private set; }

        public CustomPage()
        {
            InitializeComponent();
        }

        // The rights PageManager.OpenPage reads before the page is made: those every page has (BasePage's Mandant).
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.Mandant;

        /// <summary>Set by a view that shows the page inside itself and loads it (InitializeViewModel).</summary>
        public bool PageLoadedExternal { get; set; }

        /// <summary>
        /// Shows the page the configuration describes (its PageDescription), without navigating to
        /// it; Preview as the navigation parameter of the same name.
        /// </summary>
        public Task InitializeViewModel(Priletra.life.data.EntityClasses.PageConfiguration Configuration, bool Preview)
        {
            IsPreview = Preview;
            Page = CustomPageModel.Load(Configuration, null, false);
            DataContext = Page;
            Viewer.ParentContainer = Page;
            return Task.CompletedTask;
        }


        public override void NavigatedTo(object[] Params)
        {
            // A different page id loads the page again; the same id keeps the loaded page.
            if (Params != null && Params.Length > 0 && Params[0] is string Id && Id != PageId)
            {
                PageId = Id;
                DataCategory = Params.Length > 1 && Params[1] is DataCategories Category ? Category : DataCategories.EigeneSeite;
                IsPreview = Params.Length > 2 && Params[2] is bool Preview && Preview;
                Init = true;
            }
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return PageId != null;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return PageManager.Instance.GetCustomPage(PageId);
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        { }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception) == MsgResult.Retry)
                    return false;
            }
            else if (!Canceled)
            {
                Page = (CustomPageModel)LoadedData;
                DataContext = Page;
                Viewer.ParentContainer = Page;
            }
            return true;
        }
    }
}
