/*
 * Registers the RatingEdit and RatingEditSettings of this namespace with the DevExpress editor
 * settings provider, so editors created from settings use these types. Registration runs from both
 * this static constructor and the one in RatingEdit.
 */
using System.Windows;
using DevExpress.Xpf.Editors.Helpers;

namespace Raldero.Components.Editors;

public class RatingEditSettings : DevExpress.Xpf.Editors.Settings.RatingEditSettings
{
    static RatingEditSettings()
    {
        Register();
    }

    public static void Register()
    {
        EditorSettingsProvider.Default.RegisterUserEditor2(
            typeof(RatingEdit),
            typeof(RatingEditSettings),
            optimized => new RatingEdit(),
            () => new RatingEditSettings());
    }

    public RatingEditSettings()
    {
    }
}
