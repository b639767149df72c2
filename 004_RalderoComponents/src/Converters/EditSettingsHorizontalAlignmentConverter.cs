/*
 * Translates between WPF HorizontalAlignment and the DevExpress EditSettingsHorizontalAlignment so
 * alignment settings can be bound across the two. Convert maps each of the four WPF members to the
 * DevExpress member of the same name and anything else to Default. ConvertBack maps Left, Right
 * and Center back and sends every other value to Stretch. A round trip of Default therefore
 * returns Stretch, not Default.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Editors.Settings;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(HorizontalAlignment), typeof(EditSettingsHorizontalAlignment))]
    public class EditSettingsHorizontalAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// Created on first access of Instance. The class keeps a public default constructor, so
        /// XAML can also declare separate instances.
        /// </summary>
        private static EditSettingsHorizontalAlignmentConverter _Instance;

        public static EditSettingsHorizontalAlignmentConverter Instance =>
            _Instance ?? (_Instance = new EditSettingsHorizontalAlignmentConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            EditSettingsHorizontalAlignment returnValue;
            if (value is HorizontalAlignment)
            {
                switch ((HorizontalAlignment) value)
                {
                    case HorizontalAlignment.Left:
                        returnValue = EditSettingsHorizontalAlignment.Left;
                        break;
                    case HorizontalAlignment.Right:
                        returnValue = EditSettingsHorizontalAlignment.Right;
                        break;
                    case HorizontalAlignment.Center:
                        returnValue = EditSettingsHorizontalAlignment.Center;
                        break;
                    case HorizontalAlignment.Stretch:
                        returnValue = EditSettingsHorizontalAlignment.Stretch;
                        break;
                    // Only reached for an integer cast to HorizontalAlignment that is outside its
                    // four named members.
                    default:
                        returnValue = EditSettingsHorizontalAlignment.Default;
                        break;
                }
            }
            else
            {
                // Null or a value of another type also becomes Default instead of failing.
                returnValue = EditSettingsHorizontalAlignment.Default;
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            HorizontalAlignment returnValue;

            if (value is EditSettingsHorizontalAlignment)
            {
                switch ((EditSettingsHorizontalAlignment) value)
                {
                    case EditSettingsHorizontalAlignment.Left:
                        returnValue = HorizontalAlignment.Left;
                        break;
                    case EditSettingsHorizontalAlignment.Right:
                        returnValue = HorizontalAlignment.Right;
                        break;
                    case EditSettingsHorizontalAlignment.Center:
                        returnValue = HorizontalAlignment.Center;
                        break;
                    // Stretch, Default and any unnamed value all land here, because
                    // EditSettingsHorizontalAlignment.Stretch has no case of its own.
                    default:
                        returnValue = HorizontalAlignment.Stretch;
                        break;
                }
            }
            else
            {
                // Null or a value of another type falls back to Stretch, the WPF default alignment
                // for most elements.
                returnValue = HorizontalAlignment.Stretch;
            }

            return returnValue;
        }
    }
}
