/*
 * Spreads an attached Name value down the element tree and copies it into the Name of each
 * FrameworkContentElement it reaches.
 */
using System;
using System.Windows;

namespace Priletra.clip.Common
{
    public class NameBinding
    {

        /// <summary>
        /// Inherits passes the value on to descendants, so NameChanged runs for them too; element
        /// types other than FrameworkContentElement keep the value unused.
        /// </summary>
        public static DependencyProperty NameProperty = DependencyProperty.RegisterAttached(
            "Name",
            typeof(string),
            typeof(NameBinding),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, NameChanged)
        );

        private static void NameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if(d is FrameworkContentElement frameworkContentElement)
            {
                frameworkContentElement.SetValue(FrameworkContentElement.NameProperty, e.NewValue);
            }
        }

        public static void SetName(DependencyObject o, Object? value) 
            => o?.SetValue(NameProperty, value);
     }
}
