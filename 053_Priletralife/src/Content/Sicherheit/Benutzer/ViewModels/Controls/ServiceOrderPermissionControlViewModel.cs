/*
 * Mirrors a permission level and a description-visibility flag for its owning control, and derives
 * display values from them. When either property changes, the new value is pushed to the control
 * and the dependent Visibility or description text is refreshed. The constructor computes both
 * derived values once, because no property setter has run yet at that point.
 */
using Raldero.Components.UI;
using DevExpress.Utils.Extensions;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Raldero.connect.core;
using Raldero.Components.Extensions;
using Priletra.emaw.Core;
using Priletra.life.Content.Sicherheit.Benutzer.Views.Controls;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Controls;

public class ServiceOrderPermissionControlViewModel
    : ViewModelBase
{
    /// <summary>
    /// The owning control; it receives every change made to the two mirrored properties.
    /// </summary>
    private ServiceOrderPermissionControl Parent;

    public ServiceOrderPermissionControlViewModel(ServiceOrderPermissionControl parent)
    {
        Parent = parent;
        UpdateDescription();
        // Without this the Visibility would keep its default until IsDescriptionVisible is set for
        // the first time.
        DescriptionVisibility = IsDescriptionVisible
            .ToVisibility();
    }
    public bool IsDescriptionVisible { get => GetValue<bool>(); set => SetValue(value, OnIsDescriptionVisibleChanged); }
    public Visibility DescriptionVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

    public ServiceOrderPermissionLevels PermissionLevel { get => GetValue<ServiceOrderPermissionLevels>(); set => SetValue(value, OnPermissionLevelChanged); }
    public string PermissionLevelDescription { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>
    /// Reads the description text of the current enum value, so the text follows PermissionLevel.
    /// </summary>
    private void UpdateDescription() =>
        PermissionLevelDescription = EnumFunctions.GetEnumDescription(PermissionLevel, true);

    private void OnIsDescriptionVisibleChanged()
    {
        // Writes to the control only when it holds a different value, so a change that came from
        // the control is not written straight back to it.
        if (Parent.IsDescriptionVisible != IsDescriptionVisible)
        {
            Parent.IsDescriptionVisible = IsDescriptionVisible;
        }

        DescriptionVisibility = IsDescriptionVisible
            .ToVisibility();

    }
    private void OnPermissionLevelChanged()
    {
        // Same guard as for the visibility flag: the control is only updated when its level
        // differs.
        if (Parent.PermissionLevel != PermissionLevel)
        {
            Parent.PermissionLevel = PermissionLevel;
        }

        UpdateDescription();
    }
    /// <summary>
    /// Opts this view model out of the base class's change tracking.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
