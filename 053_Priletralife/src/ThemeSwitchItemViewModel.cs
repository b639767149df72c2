/*
 * Header button that toggles between the dark and light themes, applying the one theme whose
 * IsDark is set and differs from the current mode; it is disabled while a theme switch is in
 * progress.
 */
using Raldero.Components.Miscellaneous;
using Raldero.Components.Windows;

namespace Priletra.life;

public sealed class ThemeSwitchItemViewModel : CommandHeaderItemModel
{
    private readonly MainWindowViewModel Model;

    public ThemeSwitchItemViewModel(MainWindowViewModel model)
    {
        IsVisible = true;
        ResourceKey = "ThemeSwitchItemTemplate";
        Model = model;
    }

    public override bool CanExecute(object parameter) =>
        !Icon.IsThemeSwitching;

    public override void Execute(object parameter) =>
        Model.ApplyTheme(Model.AvailableThemes.Single(x => x.IsDark is not null &&
            x.IsDark != App.IsInDarkTheme()).DxThemeName);
}
