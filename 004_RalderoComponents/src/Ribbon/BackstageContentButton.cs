/*
 * A WPF button that carries several display values (captions, text, an icon, dropdown content, a
 * dropdown flag and two visibility settings) as dependency properties, so that styles, bindings
 * and a control template can set and read them. The class has no logic of its own. Each property
 * wrapper only passes its value to and from the dependency property system. The static constructor
 * makes WPF look up the default style keyed by this type instead of the inherited Button style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Raldero.Components.Ribbon {
    public class BackstageContentButton: Button {
        static BackstageContentButton() {
            // Without this override the control would use the plain Button style, and none of
            // these properties would be shown.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BackstageContentButton), new FrameworkPropertyMetadata(typeof(BackstageContentButton)));
        }
        /// <summary>
        /// No default value is given here, so Caption starts out null until a style, binding or
        /// setter assigns it.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(BackstageContentButton), new PropertyMetadata());
        public string Caption {
            // Convert.ToString turns an unset (null) value into an empty string, so the getter
            // returns "" instead of null. ButtonCaption and Text behave the same way.
            get => Convert.ToString(GetValue(CaptionProperty));
            set => SetValue(CaptionProperty, value);
        }
        public static readonly DependencyProperty ButtonCaptionProperty = DependencyProperty.Register("ButtonCaption", typeof(string), typeof(BackstageContentButton), new PropertyMetadata());
        public string ButtonCaption {
            get => Convert.ToString(GetValue(ButtonCaptionProperty));
            set => SetValue(ButtonCaptionProperty, value);
        }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(BackstageContentButton), new PropertyMetadata());
        public string Text {
            get => Convert.ToString(GetValue(TextProperty));
            set => SetValue(TextProperty, value);
        }
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BackstageContentButton), new PropertyMetadata());
        public ImageSource Icon {
            // A direct cast, so the getter returns null while no icon is set.
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        public static readonly DependencyProperty DropdownContentProperty =
            DependencyProperty.Register("DropdownContent", typeof(object), typeof(BackstageContentButton), new PropertyMetadata());
        public object DropdownContent {
            get { return GetValue(DropdownContentProperty); }
            set { SetValue(DropdownContentProperty, value); }
        }
        public static readonly DependencyProperty IsDropdownProperty =
            DependencyProperty.Register("IsDropdown", typeof(bool), typeof(BackstageContentButton), new PropertyMetadata(false));
        public bool IsDropdown {
            get => (bool)GetValue(IsDropdownProperty);
            set => SetValue(IsDropdownProperty, value);
        }
        /// <summary>
        /// Both visibility settings start as Visible, so text and image appear unless they are
        /// collapsed or hidden.
        /// </summary>
        public static readonly DependencyProperty TextVisibilityProperty = DependencyProperty.Register("TextVisibility", typeof(System.Windows.Visibility), typeof(BackstageContentButton), new PropertyMetadata(Visibility.Visible));
        public Visibility TextVisibility {
            get => (Visibility)GetValue(TextVisibilityProperty);
            set => SetValue(TextVisibilityProperty, value);
        }
        public static readonly DependencyProperty ImageVisibilityProperty = DependencyProperty.Register("ImageVisibility", typeof(System.Windows.Visibility), typeof(BackstageContentButton), new PropertyMetadata(Visibility.Visible));
        public Visibility ImageVisibility {
            get => (Visibility)GetValue(ImageVisibilityProperty);
            set => SetValue(ImageVisibilityProperty, value);
        }
    }
}
