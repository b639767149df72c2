/*
 * View-model for the participant list page. It holds the page, an initial profile id, an optional
 * title override, a custom page id and a show-mode flag. Setting IsInShowMode raises notifications
 * for its inverse and both Visibility values, because those are computed and have no storage of
 * their own.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using System;
using System.Windows;

using Raldero.Components.Collections;
using Raldero.Types;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Raldero.Components.Extensions;

namespace Priletra.life;

public class TeilnehmerListenViewModel : ViewModelBase
{
    /// <summary>
    /// Stays null when the parameterless constructor is used.
    /// </summary>
    private TeilnehmerListen View;

    /// <summary>
    /// Welche Eigenschaften sollen Initial gezeigt werden? 
    /// </summary>
    internal int? InitialProfileFileID;

    internal string? PageTitleOverride;

    /// <summary>
    /// Wird ein Custom-Bereich benutzt, wird hier die Id gespeichert.
    /// </summary>
    public Guid? CustomPageId;

    public TeilnehmerListenViewModel()
    {
    }

    public TeilnehmerListenViewModel(TeilnehmerListen View)
    {
        this.View = View;
    }

    public bool IsInShowMode
    {
        get => GetValue<bool>();
        set => SetValue(value, () =>
        {
            // The derived properties store nothing themselves, so without these notifications
            // bindings to them would keep stale values.
            RaisePropertiesChanged(nameof(ShowModeVisibility), nameof(NotShowModeVisibility), nameof(IsNotInShowMode));
        });
    }

    public bool IsNotInShowMode => !IsInShowMode;

    public Visibility ShowModeVisibility => IsInShowMode.ToVisibility();

    public Visibility NotShowModeVisibility => IsNotInShowMode.ToVisibility();

    protected override bool ChangeTrackingEnabled => false;
}
