/*
 * Extends the DevExpress rating editor so that its style settings are applied again when the
 * control loads and whenever its item count changes, which keeps size values such as MinWidth in
 * step with ItemsCount. The static constructor registers the matching settings type before any
 * instance is created.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using Raldero.Components.Editors.Rating;


namespace Raldero.Components.Editors;

public class RatingEdit : DevExpress.Xpf.Editors.RatingEdit
{
    static RatingEdit()
    {
        RatingEditSettings.Register();
    }

    public RatingEdit()
    { 
        Loaded += RatingEdit_Loaded;
    }

    private void RatingEdit_Loaded(object sender, RoutedEventArgs e)
    {
        StyleSettings?.ApplyToEdit(this);
    }

    protected override void StyleSettingsChanged(BaseEditStyleSettings settings)
    {
        base.StyleSettingsChanged(settings);
    }

    protected override void OnItemsCountChanged(int oldValue, int newValue)
    {
        base.OnItemsCountChanged(oldValue, newValue);
        StyleSettings?.ApplyToEdit(this);
    }



}
