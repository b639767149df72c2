/*
 * Code-behind that only loads VorlageView's XAML markup in its constructor and defines no further
 * behaviour.
 */
using System.Windows.Controls;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaktionslogik für VorlageView.xaml.
/// </summary>
public partial class VorlageView : UserControl
{
    public VorlageView()
    {
        InitializeComponent();
    }
}
