/*
 * Read-only DevExpress WPF rich-edit control in Simple view with most document features turned
 * off, kept in sync with an HtmlText dependency property that carries plain text. Setting HtmlText
 * loads the string as a plain-text document, and every content change writes the control's Text
 * back into HtmlText. The IsInternalTextChanging flag, set only during that write-back, tells the
 * static change callback to skip reloading, which stops the two directions from feeding each
 * other.
 */
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit;
using System;
using System.Text;
using System.Windows;

namespace Raldero.Components.RichEdit
{
    public class SimpleRichEditControl : RichEditControl
    {
        public SimpleRichEditControl()
        {
            ActiveViewType = RichEditViewType.Simple;
            DocumentCapabilitiesOptions.ActiveX = DocumentCapability.Disabled;

            // all disabled except undo
            DocumentCapabilitiesOptions.Bookmarks = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Charts = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Comments = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.EndNotes = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.FootNotes = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.HeadersFooters = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Hyperlinks = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.InlinePictures = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.InlineShapes = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Macros = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.OleObjects = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Tables = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.TrackChanges = DocumentCapability.Disabled;
            DocumentCapabilitiesOptions.Undo = DocumentCapability.Enabled;
            DocumentCapabilitiesOptions.Watermarks = DocumentCapability.Disabled;

            // numbering options
            DocumentCapabilitiesOptions.NumberingOptions = new DXRichEditNumberingOptions()
            {
                Bulleted = DocumentCapability.Disabled,
                MultiLevel = DocumentCapability.Disabled,
                Simple = DocumentCapability.Disabled
            };
            // paste options
            BehaviorOptions.Copy = DocumentCapability.Enabled;
            BehaviorOptions.Cut = DocumentCapability.Enabled;
            BehaviorOptions.Paste = DocumentCapability.Enabled;
            ReadOnly = true;
            InitializeDocument += ThisInitializeDocument;
            DocumentLoaded += ThisDocumentLoaded;
            ContentChanged += ThisContentChanged;
        }

        /// <summary>
        /// Without the flag, writing Text back into HtmlText would reach HtmlTextChanged and reload
        /// the document from its own text on every edit.
        /// </summary>
        private void ThisContentChanged(object sender, EventArgs e)
        {
            this.IsInternalTextChanging = true;
            this.SetValue(HtmlTextProperty, Text);
            IsInternalTextChanging = false;
        }

        private void ThisDocumentLoaded(object sender, EventArgs e)
        {
        }

        private void ThisInitializeDocument(object sender, EventArgs e)
        {
        }

        #region Properties

        /// <summary>
        /// Shared between the instance handler and the static callback; it is true only for the
        /// duration of the write-back SetValue.
        /// </summary>
        bool IsInternalTextChanging;
        public static readonly DependencyProperty HtmlTextProperty = DependencyProperty.Register("HtmlText", typeof(string),
            typeof(SimpleRichEditControl), new PropertyMetadata(null, HtmlTextChanged));
        #endregion
        #region Event Handlers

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

        /// <summary>
        /// Runs for every HtmlText change; outside a write-back the new value is encoded with
        /// Encoding.Default and loaded as plain text, replacing the whole document, and null is
        /// loaded as an empty string.
        /// </summary>
        private static void HtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (SimpleRichEditControl)d;
            if (!control.IsInternalTextChanging)
                control.LoadDocument(Encoding.Default.GetBytes((string)e.NewValue ?? string.Empty), DocumentFormat.PlainText);
        }
        #endregion
    }
}
