/*
 * Shows and closes help tips in the single flyout of the main window. The flyout and the tip
 * templates dictionary are set up lazily on the first call that can find a main window. ShowTip
 * picks the style named after the tip's numeric enum value.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Editors;

namespace Priletra.life;

public class TipsController
{
    private static FlyoutControl TipFlyoutControl;
    private static ResourceDictionary TipTemplatesResourceDictionary;

    public static void ShowTip(Tips Tip, UIElement UiElement)
    {
        // If the main window does not exist yet, the flyout stays null. The call then returns
        // without effect, and the next call tries again.
        InitializeUi();
        if (TipFlyoutControl is null)
            return;
        // For example, a Tips value of 3 uses the key "Tip3Template". A missing key makes the
        // indexer return null, so no style is applied.
        TipFlyoutControl.Style = GetStyle($"Tip{(int)Tip}Template");
        TipFlyoutControl.PlacementTarget = UiElement;
        TipFlyoutControl.IsOpen = true;
        TipFlyoutControl.MaxWidth = 300;
    }

    public static void CloseTip()
    {
        InitializeUi();
        if (TipFlyoutControl is null)
            return;
        TipFlyoutControl.IsOpen = false;
    }

    private static void InitializeUi()
    {
        if (TipFlyoutControl is null)
        {
            TipFlyoutControl = MainModule.GetMainWindow()?.TipFlyoutControl;
            // The dictionary is created again on every attempt while the flyout is still null.
            TipTemplatesResourceDictionary = new()
            {
                Source = new Uri(@"/Priletra.life;component/Tips/TipTemplates.xaml", UriKind.RelativeOrAbsolute)
            };
        }
    }

    private static Style GetStyle(string StyleKey)
    {
        return (Style)TipTemplatesResourceDictionary[StyleKey];
    }
}
