/*
 * Extends the DevExpress dialog window with a scroll bar mode, two uniform zoom levels and closing
 * that a command can veto. Each constructor applies the static ScrollBarMode. OnApplyTemplate
 * binds a scale transform on the template's root content presenter to ZoomValue, and
 * OnContentChanged binds a further transform on each new content element to PageZoomValue.
 * ShowDialog can dim the owner around the modal call, and CloseCore lets a command's
 * CloseDialogCondition keep the window open.
 */
using System;
using System.Windows.Media;
using DevExpress.Xpf.Core;

namespace seltania.controlsWPF
{
    #region

    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core;

    #endregion

    public class DialogWindow : DXDialogWindow
    {
        /// <summary>
        /// Read only in the constructors, so changing it affects windows created afterwards, not
        /// ones already open.
        /// </summary>
        public static ScrollBarMode ScrollBarMode = ScrollBarMode.Standard;

        public DialogWindow(string title)
            : base(title) { ScrollBarExtensions.SetScrollBarMode(this, ScrollBarMode); }

        public DialogWindow(string title, IEnumerable<UICommand> commands)
            : base(title, commands) { ScrollBarExtensions.SetScrollBarMode(this, ScrollBarMode); }

        public DialogWindow(
            string                      title,
            MessageBoxButton            dialogButtons,
            MessageBoxResult?           defaultButton = null,
            MessageBoxResult?           cancelButton  = null)
            : base(title, dialogButtons, defaultButton, cancelButton) { ScrollBarExtensions.SetScrollBarMode(this, ScrollBarMode); }

        #region Initialize

        /// <summary>
        /// Holds whichever transform OnApplyTemplate or CreateZommScaleTransform created last; the
        /// bindings sit on each transform itself, so replacing the field leaves earlier transforms
        /// bound.
        /// </summary>
        private ScaleTransform Transform;

        #endregion Initialize

        #region Properties

        /// <summary>
        /// Defaults to 1.0, meaning no scaling, and drives both ScaleX and ScaleY of the presenter
        /// transform.
        /// </summary>
        public static readonly DependencyProperty ZoomValueProperty = DependencyProperty.Register(
            "ZoomValue",
            typeof(double),
            typeof(DialogWindow),
            new PropertyMetadata(1.0, ZoomValueChanged));

        /// <summary>
        /// Also 1.0 by default; scales the content element itself rather than the template
        /// presenter.
        /// </summary>
        public static readonly DependencyProperty PageZoomValueProperty = DependencyProperty.Register(
            "PageZoomValue",
            typeof(double),
            typeof(DialogWindow),
            new PropertyMetadata(1.0, PageZoomValueChanged));

        public double ZoomValue
        {
            get
            {
                return (double) this.GetValue(ZoomValueProperty);
            }
            set
            {
                this.SetValue(ZoomValueProperty, value);
            }
        }

        private static void ZoomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        #endregion Properties

        public double PageZoomValue
        {
            get
            {
                return (double) this.GetValue(PageZoomValueProperty);
            }
            set
            {
                this.SetValue(PageZoomValueProperty, value);
            }
        }

        private static void PageZoomValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        private void CreateZommScaleTransform(FrameworkElement TransformObject)
        {
            // Windows whose runtime type has exactly this full name get no page zoom; every other
            // type, including other derived windows, does.
            if( this.GetType().FullName != "Priletra.life.MainWindow")
            {
                this.Transform = new ScaleTransform();

                TransformObject.LayoutTransform = this.Transform;

                // OneWay from the window: setting PageZoomValue to 1.5 scales the content to 150%
                // in both directions, while changes on the transform do not flow back.
                var B = new Binding("PageZoomValue") { Source = this, Mode = BindingMode.OneWay };

                BindingOperations.SetBinding(this.Transform, ScaleTransform.ScaleXProperty, B);
                BindingOperations.SetBinding(this.Transform, ScaleTransform.ScaleYProperty, B);
            }
        }

        #region Override Methodes

        protected override void OnContentChanged(object OldContent, object NewContent)
        {
            base.OnContentChanged(OldContent, NewContent);

            // Only a FrameworkElement can carry a LayoutTransform, so strings or other plain
            // content stay unscaled; each new element gets its own transform.
            if( NewContent != null && NewContent is FrameworkElement )
            {
                this.CreateZommScaleTransform((FrameworkElement) NewContent);
            }
        }

        /// <summary>
        /// The debugger steps over this method. It is reached only when an argument is passed: a
        /// bare ShowDialog() binds to the inherited parameterless Window.ShowDialog, which does no
        /// owner dimming.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool? ShowDialog(bool DisableOwnerDarkEffect = false)
        {
            try
            {
                // Passing true skips both the dimming here and the undo in finally; otherwise
                // finally restores the owner even if the base call throws.
                if( !DisableOwnerDarkEffect )
                {
                    DarkEffectHelper.SetOwnerDarkEffect(this.Owner, true);
                }

                return base.ShowDialog();
            }
            catch( Exception Ex )
            {
                throw Ex;
            }
            finally
            {
                if( !DisableOwnerDarkEffect )
                {
                    DarkEffectHelper.SetOwnerDarkEffect(this.Owner, false);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName returns null when the template has no part with this name, and then no
            // window zoom is applied.
            var Presenter = this.Template.FindName("PART_RootContentPresenter", this);

            if( Presenter is FrameworkElement )
            {
                this.Transform = new ScaleTransform();

                var Element = (FrameworkElement) Presenter;
                Element.LayoutTransform = this.Transform;

                var B = new Binding("ZoomValue") { Source = this, Mode = BindingMode.OneWay };

                BindingOperations.SetBinding(this.Transform, ScaleTransform.ScaleXProperty, B);
                BindingOperations.SetBinding(this.Transform, ScaleTransform.ScaleYProperty, B);
            }
        }

        /// <summary>
        ///     Wird beim Schließen des Dialogfensters ausgeführt.
        /// </summary>
        protected override void CloseCore(DevExpress.Mvvm.UICommand Command)
        {
            // Only this library's UICommand type can carry a condition; for it, closing happens
            // only when the condition returns true, so returning false keeps the dialog open.
            // Plain DevExpress commands and ones without a condition close as usual.
            if( Command is UICommand && ((UICommand) Command).CloseDialogCondition != null )
            {
                if( ((UICommand) Command).CloseDialogCondition.Invoke((UICommand) Command) )
                {
                    base.CloseCore(Command);
                }
            }
            else
            {
                base.CloseCore(Command);
            }
        }

        #endregion Override Methodes
    }
}
