/*
 * Shows one EmawEreignis. The event arrives through the constructor or the first navigation
 * parameter, sits in DataContext for the XAML bindings, and is handed back unchanged by
 * GetReturnValue. The asynchronous load hooks do no work and report success, the action menu
 * offers only closing, and SaveData wraps its step in a retry loop driven by the error dialog.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Resources;
using Priletra.Navigator;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life
{
    public partial class ExternalEmawMessagePage : BasePage
    {
        public ExternalEmawMessagePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to the parameterless constructor runs InitializeComponent before DataContext is
        /// set.
        /// </summary>
        public ExternalEmawMessagePage(EmawEreignis Ereignis)
            : this()
        {
            this.DataContext = Ereignis;
        }

        /// <summary>
        /// Both overloads return SystemKRITIS whatever arguments they receive.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            Raldero.Types.Enums.PageRightZuständigkeitart value = Raldero.Types.Enums.PageRightZuständigkeitart.SystemKRITIS;

            return value;
        }
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            Raldero.Types.Enums.PageRightZuständigkeitart value = Raldero.Types.Enums.PageRightZuständigkeitart.SystemKRITIS;

            return value;
        }

        /// <summary>
        /// Params must hold at least one element; an empty array throws IndexOutOfRangeException.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            this.DataContext = Params[0];
        }

        public override object GetReturnValue()
        {
            return this.DataContext;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.MenuClose, BasePageCore.Icons.delete);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return true;
        }
        /// <summary>
        /// Returning null means nothing is loaded; the page works only from what is already in
        /// DataContext.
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
        /// Each pass through the loop tries the save. On an exception, Ignore in the dialog ends
        /// with true, Cancel ends with false, and any other choice, such as Retry, repeats the
        /// attempt.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool value = true;

            while (true)
            {
                try
                {
                    value = true;

                    break;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelIgnoreRetry, MsgIcons.Exclamation, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            value = true;

                            goto end;

                        case MsgResult.Cancel:
                            value = false;

                            goto end;
                    }
                }
            }

            end:
            return value;
        }

        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
