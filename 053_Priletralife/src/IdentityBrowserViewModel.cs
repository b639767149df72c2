/*
 * Holds the status text and animation visibility that IdentityBrowserView sets. It starts with an
 * initialization message and the animation collapsed.
 */
using System.Windows;

namespace Priletra.life;

public class IdentityBrowserViewModel : DevExpress.Mvvm.ViewModelBase
{
    public IdentityBrowserViewModel()
    {
        InformationText = "Initialisierung...";
        AnimationVisibility = Visibility.Collapsed;
    }

    public string? InformationText
    {
        get => GetValue<string>("InformationText");
        set => SetValue(value, "InformationText");
    }

    public Visibility AnimationVisibility
    {
        get => GetValue<Visibility>("AnimationVisibility");
        set => SetValue(value, "AnimationVisibility");
    }
}
