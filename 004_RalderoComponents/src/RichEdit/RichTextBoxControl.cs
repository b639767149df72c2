/*
 * WPF RichTextBox with an HtmlText dependency property. Each change of HtmlText replaces Document
 * with a new, empty FlowDocument; the new string itself is not read, so the shown content is
 * cleared rather than loaded from it.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Raldero.Components.RichEdit
{
    public class RichTextBoxControl : RichTextBox
    {
        private readonly Stopwatch watch = new Stopwatch();

        public RichTextBoxControl()
        {
            Loaded += ControlLoaded;
            watch.Start();
        }

        #region Properties

        /// <summary>
        /// The default is null; HtmlTextChanged runs whenever the effective value changes, whether
        /// it is set through the wrapper property or by a binding.
        /// </summary>
        public static readonly DependencyProperty HtmlTextProperty = DependencyProperty.Register("HtmlText", typeof(string),
            typeof(RichTextBoxControl), new PropertyMetadata(null, HtmlTextChanged));
        #endregion
        #region Event Handlers

        private void ControlLoaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region Methods

        #endregion
        #region IO
        #endregion
        #region INotifyPropertyChanged
        #endregion
        #region Property Infrastructure

        public string HtmlText
        {
            get { return (string)GetValue(HtmlTextProperty); }
            set { SetValue(HtmlTextProperty, value); }
        }

        private static void HtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RichTextBoxControl)d;
            control.Document = new FlowDocument();
        }
        #endregion
    }
}
