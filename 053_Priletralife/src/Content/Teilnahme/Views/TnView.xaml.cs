/*
 * Creates a TnViewModel as the data context before InitializeComponent, so the XAML bindings see
 * it from the start.
 */
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Resources;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using System.Windows;
using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Teilnahme.Views;

/// <summary>
/// Interaktionslogik für TnView.xaml
/// </summary>
public partial class TnView
{
    public TnView()
    {
        DataContext = new TnViewModel();
        InitializeComponent();
    }
}
