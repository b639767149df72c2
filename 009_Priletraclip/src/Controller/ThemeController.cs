/*
 * Maps the current DevExpress application theme to a Light or Dark app theme. It then points the
 * first merged resource dictionary at the matching XAML file, refreshes bindings and raises
 * ActiveThemeChanged. The singleton's constructor subscribes to lightweight-theme changes and
 * applies the current theme once. A nested converter resolves string resource keys, so bindings
 * pick up values from whichever theme dictionary is loaded.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media.Animation;

namespace Priletra.clip.Controller
{
    public class ThemeController : Common.WeakBindingUpdater
    {
        static ThemeController? instance;
        public static ThemeController Instance => instance ??= new ThemeController() { };

        public event EventHandler<ThemeController.AppTheme>? ActiveThemeChanged;

        public ThemeController()
        {
            // Subscribing happens before the initial ChangeTheme. Handlers of ActiveThemeChanged
            // attached after construction miss that first call.
            DevExpress.Xpf.Core.LightweightThemeManager.CurrentThemeChanging += ThemeManager_ApplicationThemeChanging;
            ChangeTheme(DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName);
        }

        public AppTheme ActiveTheme { get; private set; }

        /// <summary>
        /// Reads AppsUseLightTheme from the current user's Personalize key, in the 32-bit registry
        /// view. A value of 1 means light. A missing key, a non-integer value or any exception
        /// gives true (light).
        /// </summary>
        public static bool GetAppsUseLightThemeFromRegistry()
        {
            try
            {
                using RegistryKey? key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Themes\Personalize\");
                if (key != null)
                {
                    if (key.GetValue("AppsUseLightTheme") is int value)
                        return value == 1;
                }
            }
            catch
            {
            }
            return true;
        }

        void ChangeTheme(string themeName)
        {
            // The Office2019System themes follow the Windows app-mode setting. A prefix match also
            // covers variants whose names extend that base name.
            if (themeName.StartsWith(DevExpress.Xpf.Core.LightweightTheme.Office2019System.Name))
                ActiveTheme = GetAppsUseLightThemeFromRegistry() ? AppTheme.Light : AppTheme.Dark;
            else
                switch (themeName)
                {
                    // Theme names treated as dark are listed here. Every name not listed falls to
                    // the default case.
                    case DevExpress.Xpf.Core.Theme.Office2019BlackName:
                    case DevExpress.Xpf.Core.Theme.Office2019Black_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2019DarkGrayName:
                    case DevExpress.Xpf.Core.Theme.Office2019DarkGray_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2019HighContrastName:
                    case DevExpress.Xpf.Core.Theme.Office2019HighContrast_TouchName:

                    case DevExpress.Xpf.Core.Theme.Office2007BlackName:
                    case DevExpress.Xpf.Core.Theme.Office2010BlackName:
                    case DevExpress.Xpf.Core.Theme.Office2016BlackName:
                    case DevExpress.Xpf.Core.Theme.Office2016Black_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2016BlackSEName:
                    case DevExpress.Xpf.Core.Theme.Office2016BlackSE_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2016DarkGraySEName:
                    case DevExpress.Xpf.Core.Theme.Office2016DarkGraySE_TouchName:

                    case DevExpress.Xpf.Core.Theme.TouchlineDarkName:
                    case DevExpress.Xpf.Core.Theme.MetropolisDarkName:

                    case DevExpress.Xpf.Core.Theme.VS2017DarkName:
                    case DevExpress.Xpf.Core.Theme.VS2019DarkName:
                        ActiveTheme = AppTheme.Dark;
                        break;

                    // Sitting mid-switch does not change matching. Any theme not named above is
                    // Light, so the explicit light list below has the same effect as the default.
                    default:
                        ActiveTheme = AppTheme.Light;
                        break;
                    case DevExpress.Xpf.Core.Theme.VS2019BlueName:
                    case DevExpress.Xpf.Core.Theme.Win10LightName:
                    case DevExpress.Xpf.Core.Theme.Office2013Name:
                    case DevExpress.Xpf.Core.Theme.Office2013_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2007SilverName:
                    case DevExpress.Xpf.Core.Theme.Office2010SilverName:
                    case DevExpress.Xpf.Core.Theme.DeepBlueName:
                    case DevExpress.Xpf.Core.Theme.SevenName:
                    case DevExpress.Xpf.Core.Theme.VS2010Name:
                    case DevExpress.Xpf.Core.Theme.DXStyleName:
                    case DevExpress.Xpf.Core.Theme.Office2013LightGray_TouchName:
                    case DevExpress.Xpf.Core.Theme.Office2013LightGrayName:
                    case DevExpress.Xpf.Core.Theme.LightGrayName:
                    case DevExpress.Xpf.Core.Theme.HybridAppName:
                    case DevExpress.Xpf.Core.Theme.BaseName:
                    case DevExpress.Xpf.Core.Theme.VS2017LightName:
                    case DevExpress.Xpf.Core.Theme.VS2019LightName:
                        ActiveTheme = AppTheme.Light;
                        break;
                }

            // Without merged dictionaries, the method sets ActiveTheme but swaps no resources,
            // refreshes no bindings and raises no event.
            if (!App.Current.Resources.MergedDictionaries.Any())
                return;

            // The first merged dictionary is assumed to be the theme one. For example, Dark loads
            // "/Themes/Dark.xaml".
            App.Current.Resources.MergedDictionaries[0].Source = new Uri($@"/Themes/{ActiveTheme}.xaml", UriKind.Relative);
            UpdateBindings();
            ActiveThemeChanged?.Invoke(this, ActiveTheme);
        }

        /// <summary>
        /// Handles the Changing event, so it reads e.NewValue rather than the theme currently
        /// applied.
        /// </summary>
        void ThemeManager_ApplicationThemeChanging(object? sender, DevExpress.Xpf.Core.ValueChangedEventArgs<DevExpress.Xpf.Core.LightweightTheme> e)
        {
            ChangeTheme(e.NewValue.Name);
        }

        public ResourceStringConverter StringConverter { get; } = new();

        public class ResourceStringConverter : System.Windows.Data.IValueConverter
        {
            /// <summary>
            /// Strings are looked up as resource keys, and TryFindResource gives null when the key
            /// is missing. Values that are not strings pass through unchanged.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value is string res)
                    return App.Current.TryFindResource(res);
                return value;
            }

            /// <summary>
            /// The converter is one-way only.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        public enum AppTheme { Light, Dark }
    }
}
