/*
 * Page for viewing and editing one contact, gated by the KontaktBearbeitenPage permission
 * attribute. The constructors and NavigatedTo record which contact to show, and whether it is a
 * Betrieb, in InitialParams. The load-begin step hands these parameters to the page view model,
 * which does the real work. SaveData calls the view model's Save and, when that throws, asks the
 * user whether to retry, ignore or cancel.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Priletra.life.Content.SdKontakt.ViewModels;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.NavigationExtensions;
using System;
using System.ComponentModel;
using System.Windows;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für SdKontaktPage.xaml
    /// </summary>
#pragma warning disable CA1515
    [Permission("KontaktBearbeitenPage")]
    public partial class SdKontaktPage : BasePage
#pragma warning restore CA1515
    {
        /// <summary>
        /// Describes which contact the page opens: the contact id and whether it is treated as a
        /// Betrieb. The parameterless constructor gives id 0 and IstBetrieb false.
        /// </summary>
        public struct InitialPageParams
        {
            public int Id;
            public bool IstBetrieb;

            public InitialPageParams(int id, bool istBetrieb)
            {
                Id = id;
                IstBetrieb = istBetrieb;
            }

            public InitialPageParams()
            {
                Id = 0;
                IstBetrieb = false;
            }
        }

        /// <summary>
        /// Overwritten in place by the public constructors and by NavigatedTo; it is read only when
        /// loading begins.
        /// </summary>
        private InitialPageParams InitialParams = new();

        /// <summary>
        /// Shared setup for the public constructors. The view model receives the page itself and
        /// becomes the DataContext before the markup is built.
        /// </summary>
        private SdKontaktPage()
        {
            ViewModel = new SdKontaktPageViewModel(this);
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Without an explicit id, contactId is -1, not the struct default of 0.
        /// </summary>
        public SdKontaktPage(bool isBetrieb, int contactId = -1) : this()
        {
            InitialParams.IstBetrieb = isBetrieb;
            InitialParams.Id = contactId;
        }

        /// <summary>
        /// A page opened by id alone is never a Betrieb; for example, SdKontaktPage(42) gives Id 42
        /// and IstBetrieb false.
        /// </summary>
        public SdKontaktPage(int contactId) : this(false, contactId) { }

        private SdKontaktPageViewModel ViewModel { get; }

        /// <summary>
        /// All initialisation happens here, using whatever InitialParams hold at this point. The
        /// background step below loads nothing and returns null, and the completion step always
        /// returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.Initialize(InitialParams);
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) { }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        /// <summary>
        /// Loops until the save succeeds or the user decides. When cancel is true, Save is skipped
        /// but true is still returned. When Save throws, Ignore returns true, Cancel returns false
        /// and any other answer runs the loop again.
        /// </summary>
        protected override bool SaveData(bool cancel, bool closing = false)
        {
            while (true)
            {
                // The busy state is cleared before each attempt, after success and after failure,
                // so the error dialog and a retry never start with the view model still marked
                // busy.
                ViewModel.ClearBusy();

                try
                {
                    if (!cancel)
                    {
                        ViewModel.Save();
                    }

                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception e)
                {
                    ViewModel.ClearBusy();

                    var result = Msg.Show(
                        Strings.SaveErrorMessageDialogTilte,
                        Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.Cancel | MsgButtons.Ignore | MsgButtons.Retry,
                        MsgIcons.Error,
                        MsgResult.Cancel,
                        e
                    );
                    // Retry, or any result other than Ignore or Cancel, reaches the default case
                    // and attempts the save again.
                    switch (result)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Two argument layouts are accepted. A single element is a contact id. Two elements are
        /// IstBetrieb and an optional id.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            base.NavigatedTo(Params);

            // With one parameter the page always becomes non-Betrieb. For example, a current Id of
            // 5 and Params {7} set Init and give InitialParams (7, false). Params {5} leave Init
            // alone but still reset IstBetrieb.
            if (Params.Length == 1)
            {
                if (InitialParams.Id != (int)Params[0])
                    Init = true;
                InitialParams = new((int)Params[0], false);
                return;
            }

            // A null id keeps the current contact, so Params {true, null} only switch IstBetrieb
            // to true without setting Init.
            if (Params[1] != null && InitialParams.Id != (int)Params[1])
            {
                InitialParams.Id = (int)Params[1];
                Init = true;
            }

            InitialParams.IstBetrieb = (bool)Params[0];
        }
    }
}
