/*
 * Code-behind for a WPF control that shows a service order permission level. It creates its
 * ServiceOrderPermissionControlViewModel with a reference to itself. Two dependency properties,
 * IsDescriptionVisible and PermissionLevel, are copied into that view model by static change
 * callbacks. This lets values set in XAML or through bindings reach the view model.
 */
#nullable disable
using System.Windows;
using System.Windows.Controls;
using Raldero.connect.core;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Controls;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views.Controls;

public partial class ServiceOrderPermissionControl : UserControl
{
    /// <summary>
    /// Defaults to false. WPF runs the callback only when the value changes, so the view model is
    /// never told about the default itself.
    /// </summary>
    public static readonly DependencyProperty IsDescriptionVisibleProperty = DependencyProperty.Register(
        nameof(IsDescriptionVisible),
        typeof(bool),
        typeof(ServiceOrderPermissionControl),
        new PropertyMetadata(false, OnIsDescriptionVisibleChanged));

    /// <summary>
    /// Defaults to None. As above, the view model only hears about values that differ from this
    /// default.
    /// </summary>
    public static readonly DependencyProperty PermissionLevelProperty = DependencyProperty.Register(
        nameof(PermissionLevel),
        typeof(ServiceOrderPermissionLevels),
        typeof(ServiceOrderPermissionControl),
        new PropertyMetadata(ServiceOrderPermissionLevels.None, OnPermissionLevelChanged));

    public ServiceOrderPermissionControl()
    {
        // The view model is created before InitializeComponent so that anything wired to ViewModel
        // during initialization finds an instance and not null. ViewModel is get-only and raises
        // no change notification.
        this.ViewModel = new ServiceOrderPermissionControlViewModel(this);
        this.InitializeComponent();
    }

    public ServiceOrderPermissionControlViewModel ViewModel { get; }

    public bool IsDescriptionVisible
    {
        get => (bool)this.GetValue(IsDescriptionVisibleProperty);
        set => this.SetValue(IsDescriptionVisibleProperty, value);
    }

    private static void OnIsDescriptionVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The cast holds because both properties are registered with this control as the owner
        // type.
        ServiceOrderPermissionControl control = (ServiceOrderPermissionControl)d;
        control.ViewModel.IsDescriptionVisible = (bool)e.NewValue;
    }

    public ServiceOrderPermissionLevels PermissionLevel
    {
        get => (ServiceOrderPermissionLevels)this.GetValue(PermissionLevelProperty);
        set => this.SetValue(PermissionLevelProperty, value);
    }

    private static void OnPermissionLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ServiceOrderPermissionControl control = (ServiceOrderPermissionControl)d;
        // NewValue is unboxed to ServiceOrderPermissionLevels, the type the property is registered
        // with.
        control.ViewModel.PermissionLevel = (ServiceOrderPermissionLevels)e.NewValue;
    }
}
