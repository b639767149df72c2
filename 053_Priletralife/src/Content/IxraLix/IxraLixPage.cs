/*
 * Page that hosts IxraLixPageViewModel as its data context, initializes it on load and saves it on
 * request, letting the user abort, retry or ignore when saving fails.
 */
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;

using Priletra.life.Content.IxraLix.ViewModels;
using Priletra.life.Resources;

namespace Priletra.life.Content.IxraLix;

[Permission(ClassicPageName)]
public partial class IxraLixPage : BasePage
{
    /// <summary>
    /// The Permission attribute on the class refers to this name.
    /// </summary>
    public const string ClassicPageName = "StammdatenPage";

    private IxraLixPageViewModel ViewModel;

    public IxraLixPage()
    {
        // The view model is assigned before InitializeComponent so bindings resolve against it
        // from the start.
        ViewModel = new IxraLixPageViewModel();
        DataContext = ViewModel;

        InitializeComponent();
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.Initialize();
        return true;
    }

    protected override bool SaveData(bool cancel, bool closing = false)
    {
        // The loop only repeats when the error dialog returns something other than Ignore or
        // Abort, in effect a retry.
        while (true)
        {
            ViewModel.ClearBusy();

            try
            {
                // A cancelled save skips saving but still reports success.
                if (!cancel)
                {
                    ViewModel.Save();
                }

                ViewModel.ClearBusy();

                return true;
            }
            catch (Exception ex)
            {
                ViewModel.ClearBusy();

                // Ignore reports success despite the error, Abort reports failure, and any other
                // answer runs the save again.
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Abort, ex))
                {
                    case MsgResult.Ignore:
                        return true;

                    case MsgResult.Abort:
                        return false;
                }
            }
        }
    }
}
