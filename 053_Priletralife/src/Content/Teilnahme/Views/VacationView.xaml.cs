/*
 * Creates a VacationViewModel as the data context before InitializeComponent, so the bindings
 * declared in the XAML resolve against it when the view is built.
 */
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Resources;
using Raldero.Infrastructure.Messages;
using System.Windows;
using DevExpress.Xpf.Data;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Priletra.emaw.Core;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Priletra.Navigator;

namespace Priletra.life.Content.Teilnahme.Views;

/// <summary>
/// Interaktionslogik für VacationView.xaml
/// </summary>
public partial class VacationView
{
    public VacationView()
    {
        DataContext = new VacationViewModel();
        InitializeComponent();
    }
}
