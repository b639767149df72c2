/*
 * A dialog command with an icon template, optional background and foreground brushes, and a
 * visibility flag. Constructors that take resource keys look the brushes up and chain into the
 * brush constructors, and those chain into the icon-only constructor.
 */
using Raldero.Infrastructure.Extensions;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.WindowsUI;
using Raldero.Images.Theming;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.Dialogs
{
    public class GlyphUiCommand : UICommand
    {
        public GlyphUiCommand(string IconResourceKey) : base()
        {
            if (IconResourceKey != null)
            {
                // A resource that is not a DataTemplate leaves Icon null.
                Icon = GetResource(IconResourceKey) as DataTemplate;
            }
            IsVisible = true;
        }

        private static object GetResource(string key)
        {
            // The LWKeyExtension key is tried first, and only if it finds nothing is the plain key
            // used; FindResource throws when that key is missing as well.
            return Application.Current.TryFindResource(new LWKeyExtension(key)) ?? Application.Current.FindResource(key);
        }

        public GlyphUiCommand(Brush BackgroundColor, string IconResourceKey) : this(IconResourceKey)
        {
            // The cast throws InvalidCastException for any brush that is not a SolidColorBrush.
            this.BackgroundColor = (SolidColorBrush)BackgroundColor;
        }
        public GlyphUiCommand(string BackgroundResourceKey, string IconResourceKey) : this((SolidColorBrush)GetResource(BackgroundResourceKey), IconResourceKey) { }


        public GlyphUiCommand(Brush BackgroundColor, Brush ForegroundColor, string IconResourceKey) : this(BackgroundColor, IconResourceKey)
        {
            this.ForegroundColor = (SolidColorBrush)ForegroundColor;
        }
        public GlyphUiCommand(string BackgroundResourceKey, string ForegroundResourceKey, string IconResourceKey) : this(BackgroundResourceKey, IconResourceKey)
        {
            ForegroundColor = (SolidColorBrush)GetResource(ForegroundResourceKey);
        }

        public Brush BackgroundColor { get; set; }

        public Brush ForegroundColor { get; set; }

        public DataTemplate Icon { get; set; }

        public bool IsVisible
        {
            get => GetValue<bool>();
            // Raising Visibility as well keeps bindings on the derived Visibility property in step
            // with the flag.
            set => SetValue(value, () => RaisePropertyChanged("Visibility"));
        }

        public Visibility Visibility => IsVisible.ToVisibility();
    }
}
