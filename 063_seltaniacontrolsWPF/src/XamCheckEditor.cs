/*
 * Extends the check editor with a label that toggles on click, guards against clicks and keys
 * reaching its content, and validation. Validation rejects a null value and, if asked, a false
 * one. Mouse-up or touch-down on an element named TextBlock flips EditValue. While the content
 * counts as shown, clicks inside it are undone and key-ups without keyboard focus are stopped. The
 * validation handler is attached on Loaded and removed on Unloaded. Validation runs on load, when
 * AllowNullInput changes and each time IsControlValid is read.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.XtraEditors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using DisplayGlyphOptions = Raldero.Components.Editors.DisplayGlyphOptions;
using DXErrorProvider = DevExpress.XtraEditors.DXErrorProvider;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Makes child elements in XAML the editor's Content, which the mouse and key overrides test
    /// against.
    /// </summary>
    [ContentProperty("Content")]
    public class XamCheckEditor : CheckEdit, IValidateControl
    {
        public static readonly DependencyProperty DescriptionTextProperty = DependencyProperty.Register(nameof(DescriptionText), typeof(string), typeof(XamCheckEditor), new PropertyMetadata(""));
        /// <summary>
        /// Together with IsContentvisibilityReversed, this decides when the content counts as
        /// shown. When it is true, content counts as shown if the box is checked and not reversed,
        /// or unchecked and reversed.
        /// </summary>
        public static readonly DependencyProperty IsContentvisibilityDependOnIsCheckedProperty = DependencyProperty.Register(nameof(IsContentvisibilityDependOnIsChecked), typeof(bool), typeof(XamCheckEditor), new PropertyMetadata(true));
        public static readonly DependencyProperty IsContentvisibilityReversedProperty = DependencyProperty.Register(nameof(IsContentvisibilityReversed), typeof(bool), typeof(XamCheckEditor), new PropertyMetadata(false));
        public static readonly DependencyProperty IsContentIndentedProperty = DependencyProperty.Register(nameof(IsContentIndented), typeof(bool), typeof(XamCheckEditor), new PropertyMetadata(true));
        /// <summary>
        /// When true, validation also fails for a false EditValue.
        /// </summary>
        public static readonly DependencyProperty IsOnlyValidIfTrueProperty = DependencyProperty.Register(nameof(IsOnlyValidIfTrue), typeof(bool), typeof(XamCheckEditor), new PropertyMetadata(false));
        public static readonly DependencyProperty DisplayFalseGlyphProperty = DependencyProperty.Register(nameof(DisplayFalseGlyph), typeof(DisplayGlyphOptions), typeof(XamCheckEditor), new PropertyMetadata(DisplayGlyphOptions.Auto));

        public XamCheckEditor() : base()
        {
            this.MouseUp += OnMouseUpOrTouchDown;
            this.TouchDown += OnMouseUpOrTouchDown;
            Loaded += EditorLoaded;
            Unloaded += EditorUnloaded;
        }

        public string DescriptionText
        {
            get
            {
                return (string)GetValue(DescriptionTextProperty);
            }
            set
            {
                SetValue(DescriptionTextProperty, value);
            }
        }

        public bool IsContentvisibilityDependOnIsChecked
        {
            get
            {
                return (bool)GetValue(IsContentvisibilityDependOnIsCheckedProperty);
            }
            set
            {
                SetValue(IsContentvisibilityDependOnIsCheckedProperty, value);
            }
        }

        public bool IsContentvisibilityReversed
        {
            get
            {
                return (bool)GetValue(IsContentvisibilityReversedProperty);
            }
            set
            {
                SetValue(IsContentvisibilityReversedProperty, value);
            }
        }

        public bool IsContentIndented
        {
            get
            {
                return (bool)GetValue(IsContentIndentedProperty);
            }
            set
            {
                SetValue(IsContentIndentedProperty, value);
            }
        }

        public bool IsOnlyValidIfTrue
        {
            get
            {
                return (bool)GetValue(IsOnlyValidIfTrueProperty);
            }
            set
            {
                SetValue(IsOnlyValidIfTrueProperty, value);
            }
        }

        public DisplayGlyphOptions DisplayFalseGlyph
        {
            get
            {
                return (DisplayGlyphOptions)GetValue(DisplayFalseGlyphProperty);
            }
            set
            {
                SetValue(DisplayFalseGlyphProperty, value);
            }
        }

        /// <summary>
        /// Each read runs validation before checking HasValidationError, so the result reflects the
        /// current value.
        /// </summary>
        public bool IsControlValid
        {
            get
            {
                DoValidate();
                return !HasValidationError;
            }
        }

        /// <summary>
        /// MouseUp and TouchDown need separate handlers because their argument types differ. Both
        /// pass the event on to ClickSim.
        /// </summary>
        private void OnMouseUpOrTouchDown(object sender, MouseEventArgs e)
        {
            ClickSim(e);
        }

        private void OnMouseUpOrTouchDown(object sender, TouchEventArgs e)
        {
            ClickSim(e);
        }

        private void ClickSim(InputEventArgs e)
        {
            // Only a click on an element named "TextBlock" toggles the value, flipping EditValue
            // and marking the event handled. A null EditValue becomes true; a non-bool one throws at the cast.
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).Name == "TextBlock")
            {
                EditValue = EditValue == null ? true : !(bool)EditValue;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Example: IsContentvisibilityDependOnIsChecked is on, not reversed, and IsChecked is
        /// true. A mouse-up inside the content's rendered bounds saves true and queues putting it
        /// back. Whatever the base class does with the click is then undone when the dispatcher
        /// runs the queued action. Points outside the content, or content that is not a UIElement,
        /// leave the click alone.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            bool? saved;
            if ((IsContentvisibilityDependOnIsChecked && IsChecked == true && !IsContentvisibilityReversed) ||
                (IsContentvisibilityDependOnIsChecked && IsChecked == false && IsContentvisibilityReversed))
            {
                if (Content is UIElement)
                {
                    Point p = e.GetPosition((UIElement)Content);
                    Size s = ((UIElement)Content).RenderSize;
                    // Bounds are checked in the content's own coordinates, from 0 to its rendered
                    // width and height, with the edges included.
                    if (p.X >= 0 && p.X <= s.Width && p.Y >= 0 && p.Y <= s.Height)
                    {
                        saved = IsChecked;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { IsChecked = saved; }));
                    }
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Uses the same shown-content condition as OnMouseUp. A key-up that reaches the editor
            // while it is not keyboard-focused itself comes from a focused element inside it. Such
            // a key-up is marked handled before the base class sees it.
            if ((IsContentvisibilityDependOnIsChecked && IsChecked == true && !IsContentvisibilityReversed) ||
                (IsContentvisibilityDependOnIsChecked && IsChecked == false && IsContentvisibilityReversed))
            {
                if (!IsKeyboardFocused) e.Handled = true;
            }
            base.OnKeyUp(e);
        }

        private void ValidateInternal(object sender, ValidationEventArgs e)
        {
            //Standard-Wert gültig
            e.IsValid = true;
            // Each call starts out valid. Unless the editor is loaded and visible, the value is
            // accepted without checks, so hidden or collapsed editors report no error.
            if (IsLoaded && Visibility == Visibility.Visible)
            {
                //prüfen auf NULL
                if (!AllowNullInput && e.Value == null)
                {
                    e.IsValid = false;
                    e.ErrorType = DXErrorProvider.ErrorType.Critical;
                    e.ErrorContent = "In diesem Feld darf nicht \"?\" stehen. Wählen Sie Ja oder Nein.";
                }
                //prüfen auf true
                if (IsOnlyValidIfTrue && e.Value == EditValue && !Convert.ToBoolean(e.Value))
                {
                    // This runs only when the checked value is the same object as EditValue,
                    // because == on object compares references, and that value converts to false;
                    // null also converts to false. If the null check failed as well, this message
                    // replaces the first.
                    e.IsValid = false;
                    e.ErrorType = DXErrorProvider.ErrorType.Critical;
                    e.ErrorContent = "In diesem Feld darf nur \"Ja\" stehen. Wählen Sie das Häkchen-Symbol.";
                }
                //Error löschen
                if (e.IsValid)
                {
                    // A passing value ends with empty error content and error type None.
                    e.ErrorContent = string.Empty;
                    e.ErrorType = DXErrorProvider.ErrorType.None;
                }
            }
        }

        /// <summary>
        /// Each Loaded subscription is paired with a removal on Unloaded. The immediate DoValidate
        /// flags a null or false value as soon as the editor appears.
        /// </summary>
        private void EditorLoaded(object sender, RoutedEventArgs e)
        {
            Validate += ValidateInternal;
            DoValidate();
        }

        private void EditorUnloaded(object sender, RoutedEventArgs e)
        {
            Validate -= ValidateInternal;
        }

        /// <summary>
        /// Validation runs again before the base class reacts. On a loaded, visible editor, turning
        /// AllowNullInput off makes a current null value fail at once.
        /// </summary>
        protected override void OnAllowNullInputChanged()
        {
            DoValidate();
            base.OnAllowNullInputChanged();
        }
    }
}
