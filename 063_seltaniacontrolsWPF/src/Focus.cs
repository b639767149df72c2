/*
 * Provides an attached IsFocused property that gives an element logical and keyboard focus when
 * the property is set to true. The change callback hands the element to a shared DelayedProcess,
 * which runs SetFocus with it. Setting false or null does nothing, so this code never takes focus
 * away.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Infrastructure;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace seltania.controlsWPF
{
    public sealed class Focus
    {
        // This class cannot be instantiated
        private Focus() {
        }

        public static bool? GetIsFocused(DependencyObject element) {
            if(element == null) {
                throw new ArgumentNullException("element");
            }
            return (bool?)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool? value) {
            if(element == null) {
                throw new ArgumentNullException("element");
            }
            element.SetValue(IsFocusedProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(Nullable<bool>), typeof(Focus), new FrameworkPropertyMetadata(IsFocusedChanged));
        /// <summary>
        /// One instance is shared by every element that uses the property.
        /// </summary>
        private static readonly DelayedProcess<FrameworkElement> SetFocusDispatcher = new DelayedProcess<FrameworkElement>(ProcessExecutionMode.Normal, SetFocus, 200, int.MaxValue);

        private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Only a change to true acts. WPF raises this callback only when the value changes, so
            // setting true again needs a change to false or null first.
            if(((bool?)e.NewValue).GetValueOrDefault()) {
                SetFocusDispatcher.StartWith((FrameworkElement)d);
            }
        }

        private static void SetFocus(object d) {
            var element = (FrameworkElement)d;
            element.Focus(); // Don't care about false values
            Keyboard.Focus(element);
        }
    }
}
