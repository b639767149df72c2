/*
 * Shows settlement items for one TnAbrechnungModus, choosing a matching view model per mode. The
 * base page calls LoadDataAsyncBegin to load and SaveData to save, and both forward to that view
 * model. Save errors are handled in a loop driven by an Abort/Retry/Ignore dialog. The rights
 * members return fixed values, and getTitle maps a mode to the page title.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Resources;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.Navigator;
using System;
using System.Windows;

namespace Priletra.life.Content.Teilnahme.Views;

/// <summary>
/// Interaktionslogik für SettlementItemsPage.xaml
/// </summary>
public partial class SettlementItemsPage
    : BasePage
{
    private readonly NavigationAwareDataViewModelBase ViewModel;

    public SettlementItemsPage(TnAbrechnungModus modus)
    {
        // Only two modes are supported; any other value throws before DataContext is set, so the
        // page cannot be built for it.
        ViewModel = modus
            switch
        {
            TnAbrechnungModus.Bildungsgutschein => new SettlementBgsItemsPageViewModel(),
            TnAbrechnungModus.AnerkennungsVG7Abs2 => new SettlementAvgsItemsPageViewModel(),
            _ => throw new ArgumentOutOfRangeException(nameof(modus), modus, null)
        };
        // Assigned before InitializeComponent so the XAML bindings find the view model at once.
        DataContext = ViewModel;
        InitializeComponent();
    }
    protected override void ActivateActionMenu()
    {
        base.AddMenuItem(
            CloseAndSaveActionMenu,
            "Schließen",
            Icons.Close);
    }
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Loading is started unconditionally and the method always reports success.
        ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Loading));
        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // Loops until a return: each failed save shows the dialog, and its answer decides whether
        // to save again, give up, or carry on.
        while (true)
        {
            try
            {
                // When Cancel is true nothing is saved, and the method still returns true.
                if (!Cancel)
                {
                    ViewModel.SaveData(new SaveEventMessage(this, SaveReasons.SavePageData));
                }
                return true;
            }
            catch (Exception e)
            {
                switch (Msg.Show(
                    Strings.SaveErrorMessageDialogTilte,
                    Strings.SaveErrorMessageTitle,
                    Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.AbortRetryIgnore,
                    MsgIcons.Stop,
                    MsgResult.Abort,
                    e))
                {
                    // Retry repeats the save with the same message.
                    case MsgResult.Retry:
                        continue;
                    // Ignore reports success although the data was not saved.
                    case MsgResult.Ignore:
                        return true;
                    // Abort is also the dialog's default result and returns false to the caller.
                    case MsgResult.Abort:
                        return false;
                    // Any other dialog result is treated like Retry.
                    default:
                        continue;
                }
            }
        }
    }

    /// <summary>
    /// Both overloads ignore their arguments and return the same value; the static one hides the
    /// base member with new.
    /// </summary>
    public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.MitarbeiterUndVerwaltungundGruppen;
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.MitarbeiterUndVerwaltungundGruppen;
    /// <summary>
    /// The setters are empty, so assigned values are discarded and the fixed text is always
    /// returned.
    /// </summary>
    public override string RightsTitle { get => "Teilnahme"; set { } }
    public override string RightsDescription { get => "Enthält den Teilnahmeverlauf, die Zuständigkeiten und Merkmale, Arbeitszeiten, den Urlaub sowie weitere teilnahmeabhängige Angaben."; set { } }

    /// <summary>
    /// Reads only parameters[0]; an empty array throws IndexOutOfRangeException, and null or any
    /// other value gives the generic title.
    /// </summary>
    public static string getTitle(params object[] parameters)
    {
        switch (parameters[0])
        {
            case TnAbrechnungModus.AnerkennungsVG7Abs2:
                return "AV-Gutscheine";
            case TnAbrechnungModus.Bildungsgutschein:
                return "Bildungsgutscheine";
            default:
                return "Abrechnungselemente";
        }
    }
}
