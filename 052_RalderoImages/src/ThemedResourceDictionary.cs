/*
 * Loads one of two resource sets into this dictionary: setting DarkSource, LightSource or
 * ThemeName re-runs UpdateSource, which picks the dark or light URI and assigns it to Source. The
 * global StaticProperties.IsDarkTheme flag decides the theme when it has a value, otherwise the
 * theme name does.
 */
using System;
using System.Windows;

namespace Raldero.Images
{
    public class ThemedResourceDictionary : ResourceDictionary
    {
        private Uri _DarkSource;
        private Uri _LightSource;
        private string themeName;

        public Uri DarkSource
        {
            get
            {
                return _DarkSource;
            }
            set
            {
                _DarkSource = value;
                UpdateSource();
            }
        }

        public Uri LightSource
        {
            get
            {
                return _LightSource;
            }
            set
            {
                _LightSource = value;
                UpdateSource();
            }
        }

        public string ThemeName
        {
            get
            {
                return themeName;
            }
            set
            {
                themeName = value;
                UpdateSource();
            }
        }

        /// <summary>
        /// With no global flag and no ThemeName, the result is light; the name match ignores case,
        /// so "HighContrastBlack" counts as dark.
        /// </summary>
        private bool IsInDarkTheme()
        {
            if (StaticProperties.IsDarkTheme != null || ThemeName == null)
                return StaticProperties.IsDarkTheme == true;

            return ThemeName.ToLower().Contains("dark") || ThemeName.ToLower().Contains("black");
        }

        public void UpdateSource()
        {
            Uri source = IsInDarkTheme() ? DarkSource : LightSource;
            // A null URI for the chosen theme leaves the current content in place, and an
            // unchanged URI avoids reloading the same resources.
            if (source != null && Source != source)
                base.Source = source;
        }
    }
}
