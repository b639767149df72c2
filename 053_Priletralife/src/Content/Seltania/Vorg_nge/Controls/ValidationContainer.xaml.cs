/*
 * WPF user control that publishes a validation state through dependency properties and keeps a
 * BaseValidationError in step with it. Changes to ErrorMessageText, ErrorType or IsValid each pass
 * through a static callback into UpdateError. UpdateError rebuilds ErrorMessage from the current
 * text and type only while IsValid is false. Setting IsValid back to true leaves the last
 * ErrorMessage in place rather than clearing it.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Editors.Validation;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Priletra.life.Content.Seltania.Vorgänge.Controls
{
    public partial class ValidationContainer : UserControl
    {
        public ValidationContainer()
        {
            IsValid = true;
            // Replaces the registered default of null with an empty error of type None, so
            // bindings read an object from the start.
            ErrorMessage = new BaseValidationError("", null, ErrorType.None);
            InitializeComponent();
        }

        public BaseValidationError ErrorMessage
        {
            get => (BaseValidationError)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }
        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }
        public ErrorType ErrorType
        {
            get => (ErrorType)GetValue(ErrorTypeProperty);
            set => SetValue(ErrorTypeProperty, value);
        }
        public bool ShowBorder
        {
            get => (bool)GetValue(ShowBorderProperty);
            set => SetValue(ShowBorderProperty, value);
        }
        public string ErrorMessageText
        {
            get => (string)GetValue(ErrorMessageTextProperty);
            set => SetValue(ErrorMessageTextProperty, value);
        }


        /// <summary>
        /// Binds two-way by default, so a binding that names no mode also writes changes back to
        /// its source.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageTextProperty =
            DependencyProperty.Register(nameof(ErrorMessageText),
                                        typeof(string),
                                        typeof(ValidationContainer),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnErrorMessageTextChanged));

        public static readonly DependencyProperty ShowBorderProperty =
            DependencyProperty.Register(nameof(ShowBorder),
                                        typeof(bool),
                                        typeof(ValidationContainer),
                                        new PropertyMetadata(false));

        /// <summary>
        /// AffectsRender makes WPF redraw the control when the type changes, and the callback
        /// rebuilds ErrorMessage.
        /// </summary>
        public static readonly DependencyProperty ErrorTypeProperty =
            DependencyProperty.Register(nameof(ErrorType),
                                        typeof(ErrorType),
                                        typeof(ValidationContainer),
                                        new FrameworkPropertyMetadata(ErrorType.None, FrameworkPropertyMetadataOptions.AffectsRender, OnErrorTypeChanged));

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register(nameof(IsValid),
                                        typeof(bool),
                                        typeof(ValidationContainer),
                                        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnValidChanged));

        /// <summary>
        /// Has no change callback and is set from UpdateError, so it reflects the text and type
        /// only as of the last rebuild.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register(nameof(ErrorMessage),
                                        typeof(BaseValidationError),
                                        typeof(ValidationContainer),
                                        new PropertyMetadata(null));

        private static void OnErrorTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ValidationContainer)d).UpdateError();
        }
        private static void OnErrorMessageTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ValidationContainer)d).UpdateError();
        }
        private void UpdateError()
        {
            // Text and type changes made while valid are ignored until IsValid turns false. For
            // example, setting the text to "x" while valid leaves ErrorMessage alone, and a later
            // switch to invalid builds the error with "x".
            if (IsValid)
                return;

            // A new instance on each update gives bindings on ErrorMessage a new reference to
            // react to.
            ErrorMessage = new BaseValidationError(ErrorMessageText, null, ErrorType);
        }
        private static void OnValidChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ValidationContainer)d).UpdateError();
        }
    }
}
