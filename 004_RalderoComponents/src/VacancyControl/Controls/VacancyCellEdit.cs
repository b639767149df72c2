/*
 * Defines a grid cell editor and its settings class so the grid can host vacancy cells. The editor
 * reuses the image editor's edit strategy and property provider. The settings class registers the
 * editor/settings pair with the library's provider in its static constructor, so settings
 * instances can create matching editors.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;
namespace Raldero.Components.VacancyControl.Controls;

public class VacancyCellEdit : BaseEdit
{
    public VacancyCellEdit() : base()
    {
    }

    #region Registration

    static VacancyCellEdit()
    {
        // Makes WPF look up the theme style keyed by this type instead of the BaseEdit style.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VacancyCellEdit),
            new FrameworkPropertyMetadata(typeof(VacancyCellEdit)));
    }

    protected override EditStrategyBase CreateEditStrategy() => new ImageEditStrategy(null);
    protected override ActualPropertyProvider CreateActualPropertyProvider() =>
        new ImageEditPropertyProvider(null);

    #endregion
}

public class VacancyCellEditSettings : BaseEditSettings
{
    static VacancyCellEditSettings()
    {
        // Runs once, the first time the settings type is used, so registration happens before any
        // settings instance exists.
        RegisterEditor();
    }

    internal static void RegisterEditor()
    {
        EditorSettingsProvider.Default.RegisterUserEditor(typeof(VacancyCellEdit),
            typeof(VacancyCellEditSettings),
            () => new VacancyCellEdit(),
            () => new VacancyCellEditSettings());
    }
}
