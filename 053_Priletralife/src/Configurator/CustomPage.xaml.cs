using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;

namespace Priletra.life.Configurator
{
    /// <summary>
    /// Shows a page built in the configurator (own pages) with the data of its record. Navigation
    /// parameters: the page id (PageConfiguration.ID, the page's TableID), its data category and whether
    /// it is a preview; or the configuration itself (service orders).
    /// </summary>
    public partial class CustomPage : BasePage
    {
        private string PageId;
        private DataCategories DataCategory;
        private bool IsPreview;
        private Priletra.life.data.EntityClasses.PageConfiguration Configuration;

        public CustomPageModel Page { get; private set; }

        public CustomPage()
        {
            InitializeComponent();
        }

        /// <summary>The ribbon's own pages: the page id and its data category.</summary>
        public CustomPage(string PageId, DataCategories DataCategory) : this()
        {
            NavigatedTo([PageId, DataCategory]);
        }

        /// <summary>The configurator's preview.</summary>
        public CustomPage(string PageId, DataCategories DataCategory, bool Preview) : this()
        {
            NavigatedTo([PageId, DataCategory, Preview]);
        }

        /// <summary>A service order's page, as its configuration describes it.</summary>
        public CustomPage(Priletra.life.data.EntityClasses.PageConfiguration Configuration) : this()
        {
            NavigatedTo([Configuration]);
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
            else if (Params?.FirstOrDefault() is Priletra.life.data.EntityClasses.PageConfiguration Config && Config != Configuration)
            {
                Configuration = Config;
                Init = true;
            }
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return PageId != null || Configuration != null;
        }

        /// <summary>
        /// The page, then the data of the record it belongs to (the active person, their active
        /// registration, the active order, by the page's data category), as the token engine loads one.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            var Model = Configuration != null ? CustomPageModel.Load(Configuration, null, false) : PageManager.Instance.GetCustomPage(PageId);
            Model.IsPreview = IsPreview;
            var Person = MainModule.TeilnehmerOperations.Active;
            Model.SetReferences(Person?.ID, Person?.ActiveRegistration?.ID, Person?.Registrierungen?.Select(x => x.ID).ToArray() ?? [], AuftragContainer.AktivAuftragID, Person?.Data?.Geburtsdatum);
            return Model.LoadUserData() switch
            {
                Exception Ex => throw Ex,
                var Data => (Model, Data as Configurator.Data.DataTable)
            };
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
            else if (!Canceled && LoadedData is (CustomPageModel Model, Configurator.Data.DataTable Data))
            {
                Page = Model;
                DataContext = Page;
                Viewer.ParentContainer = Page;
                Page.Data = Data;
            }
            return true;
        }

        /// <summary>
        /// What is entered goes into the record's rows of the page's tables (CustomPageModel.SaveUserData
        /// writes only when a tool changed).
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (!Cancel && Page?.Data != null)
            {
                try
                {
                    Page.SaveUserData();
                    break;
                }
                catch (Exception Ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.ErrorRound, MsgResult.OK, Ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.OK:
                            return false;
                    }
                }
            }
            return true;
        }
    }
}
