/*
 * Hosts an order-type editor whose view model comes from the control's resources. When the data
 * context changes, it stores the AuftragViewModel it is given, or wraps a plain Auftraege in a new
 * one. On Loaded it resets that wrapper to the order's values, and on Unloaded it copies Zeitraum
 * back to the order for one order type. It also forwards save requests from a child
 * ReferenznummernBig.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using System.Diagnostics.CodeAnalysis;
using Raldero.Components;
using Raldero.Components.Dragdrop;
using Raldero.Components.Editors;
using Priletra.life.Base;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Orga;
using Priletra.life.ViewModels;
using Priletra.life.data.EntityClasses;
using Dragula = Raldero.Components.Dragdrop.Dragula;
using Intra = Priletra.life.Intra;
using MeldungsvorlagenView = Priletra.life.Orga.Meldungsvorlagen.MeldungsvorlagenView;
using TagModus = Priletra.life.Orga.Meldungsvorlagen.TagModus;
namespace Priletra.life;

/// <summary>
/// Interaktionslogik für AuftraegeTypBig.xaml
/// </summary>
public partial class AuftraegeTypBig : UserControl
{

    private AuftraegeTypBigViewModel ViewModel;

    public AuftraegeTypBig()
    {
        InitializeComponent();
        // FindResource throws if no resource with the key "ViewModel" exists, so the XAML must
        // define one.
        ViewModel = (AuftraegeTypBigViewModel)FindResource("ViewModel");
        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Model selected
        if (e.NewValue is AuftragViewModel originalItem)
        {
            ViewModel.OriginalItem = originalItem;
        }

        // View selected
        else if (e.NewValue is Auftraege order)
        {
            // A plain order gets a new wrapper on every data-context change, so edits held in the
            // previous wrapper are not carried over.
            ViewModel.OriginalItem = new AuftragViewModel(order, null);
        }
    }

    private void AuftraegeTypBig_Loaded(object sender, RoutedEventArgs e)
    {
        // View selected
        if (DataContext is Auftraege order)
        {
            // Relies on OnDataContextChanged having already set ViewModel.OriginalItem; it then
            // restores the wrapper from the current order.
            ViewModel.OriginalItem.OriginalItem = order;
            ViewModel.OriginalItem.RestoreOriginalValues();
        }
    }

    private void AuftraegeTypBig_Unloaded(object sender, RoutedEventArgs e)
    {
        // View selected
        if (DataContext is Auftraege order)
        {
            // Zeitraum is written back to the order only when TypID is 56; for other types the
            // edited value stays in the view model.
            if (order.TypID is 56)
            {
                order.Zeitraum = ViewModel.OriginalItem.Zeitraum;
            }
        }
    }

    #region Properties

    private static void OnIsInWizardChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        var wizard = (AuftraegeTypBig)o;
        // The cast throws for a non-AuftraegeTypBig sender, so the null-conditional only covers a
        // null sender.
        wizard?.OnIsInWizardChanged((bool)e.OldValue, (bool)e.NewValue);
    }

    protected virtual void OnIsInWizardChanged(bool oldValue, bool newValue)
    {

    }

    public bool IsInWizard
    {
        get => (bool)GetValue(IsInWizardProperty);
        set => SetValue(IsInWizardProperty, value);
    }

    #endregion

    private void ReferenznummernBig_OnSaveDataRequested(object sender, ReferenznummernBig.SaveDataRequestedEventArgs e)
    {
        // Passes the child's sender on as it is, so subscribers see the ReferenznummernBig rather
        // than this control.
        SaveDataRequested?.Invoke(sender, e);
    }

    public event EventHandler<ReferenznummernBig.SaveDataRequestedEventArgs> SaveDataRequested;

}
