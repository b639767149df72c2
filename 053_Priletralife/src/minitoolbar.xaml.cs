/*
 * Provides a WPF formatting toolbar that drives whichever RichTextBox is assigned to
 * HandledRichTextBox. When the box is assigned, the toolbar subscribes to its SelectionChanged
 * event, so every selection move runs UpdateToolbar, which mirrors the selection's bold, italic,
 * underline, alignment, font, size and list state into the toolbar controls. In the other
 * direction, the combo boxes, the colour editor and the image and link buttons apply changes to
 * the current selection or its paragraph. SetFont calls SetFontSize, and both end with
 * UpdateToolbar, so the controls always reread what was actually applied. Most handlers expect
 * HandledRichTextBox to be assigned before they run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Editors.Text;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für MiniToolbar.xaml
    /// </summary>
    public partial class MiniToolbar : UserControl
    {
        /// <summary>
        /// Registers the bound editor as a dependency property so it can be set from XAML or a
        /// binding; each change runs RichtextBoxChanged, which moves the selection subscription to
        /// the new box.
        /// </summary>
        public static readonly DependencyProperty HandledRichTextBoxProperty =
            DependencyProperty.Register("HandledRichTextBox", typeof(RichTextBox), typeof(MiniToolbar),
                new PropertyMetadata(RichtextBoxChanged));


        /// <summary>
        /// Keeps the box this toolbar is currently subscribed to, so the change callback can
        /// unsubscribe it before the new value replaces it.
        /// </summary>
        private RichTextBox _HandledRichTextBox;

        public MiniToolbar()
        {
            // Handlers are attached after InitializeComponent because the named toolbar elements
            // exist only once it has run.
            InitializeComponent();

            Loaded += MiniToolbar_Loaded;

            // Closing the size drop-down only returns focus to the editor; the size itself is
            // applied through SelectionChanged or the Return key.
            FontsizeComboBox.DropDownClosed += FontsizeComboBox_DropDownClosed;
            FontsizeComboBox.KeyDown += FontsizeComboBox_KeyDown;
            FontsComboBox.KeyDown += FontsComboBox_KeyDown;

            // Picking an item in either combo box applies it at once, while the KeyDown handlers
            // cover values typed into the box.
            FontsComboBox.SelectionChanged += FontsComboBox_SelectionChanged;
            FontsizeComboBox.SelectionChanged += FontsizeComboBox_SelectionChanged;

            ForeColorButton.EditValueChanged += ForeColorButton_SelectedColorChanged;
            ImportPictureButton.Click += ImportPictureButton_Click;
            LinkToDocumentButton.Click += LinkToDocumentButton_Click;
        }

        public RichTextBox HandledRichTextBox
        {
            get => (RichTextBox) GetValue(HandledRichTextBoxProperty);
            set => SetValue(HandledRichTextBoxProperty, value);
        }

        /// <summary>
        /// Detaches the previous box first so it no longer refreshes this toolbar. A null new value
        /// only detaches. A StreamRichTextBox also receives a back-reference to this toolbar.
        /// </summary>
        private static void RichtextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tb = (MiniToolbar) d;
            if (tb._HandledRichTextBox != null)
                tb._HandledRichTextBox.SelectionChanged -= tb.SelectionChanged;
            tb._HandledRichTextBox = (RichTextBox) e.NewValue;
            if (tb._HandledRichTextBox != null)
            {
                if (tb._HandledRichTextBox is StreamRichTextBox)
                    ((StreamRichTextBox) tb._HandledRichTextBox).Toolbar = tb;
                tb._HandledRichTextBox.SelectionChanged += tb.SelectionChanged;
            }
        }

        private void SelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdateToolbar();
        }

        private void LoadFonts()
        {
        }

        private void MiniToolbar_Loaded(object sender, RoutedEventArgs e)
        {
            LoadFonts();
        }

        /// <summary>
        /// Each property is read with TextRange.GetPropertyValue, which returns
        /// DependencyProperty.UnsetValue when the selection mixes values. That value fails every
        /// type check below, so mixed formatting leaves the matching button unchecked or the combo
        /// text empty.
        /// </summary>
        public void UpdateToolbar()
        {
            TextRange selection = HandledRichTextBox.Selection;

            //Check each property of the selection for Bold, Italic and Underline
            object fontWeight = selection.GetPropertyValue(TextElement.FontWeightProperty);
            // Any weight other than Normal counts as bold; for example, SemiBold also checks the
            // button.
            BoldButton.IsChecked = fontWeight != null &&
                                   fontWeight.GetType() == typeof(FontWeight) && (FontWeight) fontWeight != FontWeights.Normal;

            object fontStyle = selection.GetPropertyValue(TextElement.FontStyleProperty);
            ItalicButton.IsChecked =
                fontStyle != null && fontStyle.GetType() == typeof(FontStyle) && (FontStyle) fontStyle != FontStyles.Normal;

            object textDecorations = selection.GetPropertyValue(Inline.TextDecorationsProperty);
            // The button is reset first, so a decoration collection containing only strikethrough
            // or overline leaves it unchecked.
            UnderlineButton.IsChecked = false;
            if (textDecorations != null && textDecorations.GetType() == typeof(TextDecorationCollection))
                foreach (TextDecoration decoration in (TextDecorationCollection) textDecorations)
                    if (decoration.Location == TextDecorationLocation.Underline)
                    {
                        UnderlineButton.IsChecked = true;
                        break;
                    }

            // With one uniform alignment exactly one of the four buttons is checked; with mixed
            // alignments all four are cleared.
            object textAlignment = selection.GetPropertyValue(FlowDocument.TextAlignmentProperty);
            //TextAlignment could only be true by one so other wise the highlighting or no text toolbar
            JustifyButton.IsChecked = textAlignment != null && textAlignment.GetType() == typeof(TextAlignment)
                                          ? (TextAlignment) textAlignment == TextAlignment.Justify
                                          : false;
            JustifyCenterButton.IsChecked = textAlignment != null && textAlignment.GetType() == typeof(TextAlignment)
                                                ? (TextAlignment) textAlignment == TextAlignment.Center
                                                : false;
            JustifyLeftButton.IsChecked = textAlignment != null && textAlignment.GetType() == typeof(TextAlignment)
                                              ? (TextAlignment) textAlignment == TextAlignment.Left
                                              : false;
            JustifyRightButton.IsChecked = textAlignment != null && textAlignment.GetType() == typeof(TextAlignment)
                                               ? (TextAlignment) textAlignment == TextAlignment.Right
                                               : false;

            // Get the current font
            //This could get "null" this case must be considered an will affect the change of the font
            object currentFonts = selection.GetPropertyValue(TextElement.FontFamilyProperty);
            FontsComboBox.Text = currentFonts != null && currentFonts.GetType() == typeof(FontFamily)
                                     ? ((FontFamily) selection.GetPropertyValue(TextElement.FontFamilyProperty)).Source
                                     : string.Empty;

            object currentFontsizes = selection.GetPropertyValue(TextElement.FontSizeProperty);
            // The size is shown with double.ToString in the current culture; for example 12.0
            // shows as "12", and 10.5 shows as "10.5" or "10,5".
            FontsizeComboBox.Text = currentFontsizes != null && currentFontsizes.GetType() == typeof(double)
                                        ? selection.GetPropertyValue(TextElement.FontSizeProperty).ToString()
                                        : string.Empty;

            // List state is taken only from the parent of the selection start. Disc marks the
            // unnumbered button and Decimal the numbered one; any other marker style leaves both
            // buttons as they were.
            List l = FindListAncestor(HandledRichTextBox.Selection.Start.Parent);
            if (l != null)
            {
                if (l.MarkerStyle == TextMarkerStyle.Disc)
                {
                    UnnumberedListButton.IsChecked = true;
                    NumberedListButton.IsChecked = false;
                }
                else if (l.MarkerStyle == TextMarkerStyle.Decimal)
                {
                    NumberedListButton.IsChecked = true;
                    UnnumberedListButton.IsChecked = false;
                }
            }
            else
            {
                UnnumberedListButton.IsChecked = false;
                NumberedListButton.IsChecked = false;
            }
        }

        //Helper Method to Find out the selected Text is it a List
        public static List FindListAncestor(DependencyObject element)
        {
            // Walks up the logical tree and returns the first element whose type is exactly List,
            // so subclasses of List are not matched; returns null when the root is reached without
            // a match.
            while (element != null)
            {
                if (element.GetType() == typeof(List))
                    return (List) element;
                element = LogicalTreeHelper.GetParent(element);
            }
            return null;
        }

        private void FontsizeComboBox_DropDownClosed(object sender, EventArgs e)
        {
            HandledRichTextBox.Focus();
        }

        private void FontsizeComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return applies the typed size and returns focus to the editor so typing can
            // continue.
            if (e.Key == Key.Return)
            {
                SetFontSize();
                HandledRichTextBox.Focus();
            }
        }

        private void FontsComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down are included so that stepping through the font list with the keyboard
            // applies each font as it is reached.
            if (e.Key == Key.Return || e.Key == Key.Up || e.Key == Key.Down)
                SetFont();
        }

        /// <summary>
        /// Applies a font only when SelectedItem is a FontFamily, so free text typed into the font
        /// box is never applied. After a font is applied, the size from the size box is applied
        /// again, and the toolbar is refreshed before focus returns to the editor.
        /// </summary>
        private void SetFont()
        {
            if (HandledRichTextBox == null)
                return;

            if (FontsComboBox.SelectedItem != null && FontsComboBox.SelectedItem.GetType() == typeof(FontFamily))
            {
                HandledRichTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, FontsComboBox.SelectedItem);
                SetFontSize();
            }
                
            UpdateToolbar();
            HandledRichTextBox.Focus();
        }

        /// <summary>
        /// Takes the size from the selected item, which must be a ComboBoxItem, or falls back to
        /// the typed text. A parsed value of zero or text that does not parse applies nothing, but
        /// the toolbar is still refreshed; for example "14" applies 14.0, while "abc" or "0"
        /// changes nothing.
        /// </summary>
        private void SetFontSize()
        {
            if (HandledRichTextBox == null)
                return;

            // double.TryParse uses the current culture, so the decimal separator it accepts
            // depends on the system settings.
            if (double.TryParse(FontsizeComboBox.SelectedItem == null
                                    ? FontsizeComboBox.Text ?? ""
                                    : ((ComboBoxItem) FontsizeComboBox.SelectedItem).Content.ToString(), out var fontsize2))
            {
                if (fontsize2 != 0)
                    HandledRichTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, fontsize2);
            }
            UpdateToolbar();
        }

        private void FontsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetFont();
        }

        private void FontsizeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetFontSize();
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ForeColorButton_SelectedColorChanged(object sender, EventArgs e)
        {
            // A cleared colour editor falls back to a black brush; otherwise EditValue must hold a
            // Color, which is wrapped in a new SolidColorBrush.
            if (ForeColorButton.EditValue == null)
                HandledRichTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Black);
            else
                HandledRichTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty,
                                                            new SolidColorBrush((Color) ForeColorButton.EditValue));
        }

        //Event Handler for the Image Import
        private void ImportPictureButton_Click(object sender, RoutedEventArgs e)
        {
            InsertPicture();
        }

        /// <summary>
        /// Lets the user pick a single existing file, loads it as a BitmapImage from its file URI
        /// and wraps the resulting Image in an InlineUIContainer. Inlines.Add appends that
        /// container to the end of the paragraph holding the selection start, not at the caret.
        /// When no paragraph can be found, the method returns without inserting anything.
        /// </summary>
        private void InsertPicture()
        {

            using (var dialog = new CommonOpenFileDialog
                                {
                                    EnsureFileExists = true,
                                    EnsurePathExists = true,
                                    Multiselect = false
                                })

            {
                // The first filter lists common image extensions and the second allows any file.
                dialog.Filters.Add(new CommonFileDialogFilter("Bilddateien", "*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.png"));
                dialog.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    var uri = new Uri(dialog.FileName);
                    var bitmap = new BitmapImage(uri);
                
                    // The tooltip shows the value that MainModule.CRC32.Instance.GetLongCrc32
                    // returns for the chosen file name.
                    var img = new Image()
                    {
                        Source = bitmap,
                        ToolTip = MainModule.CRC32.Instance.GetLongCrc32(dialog.FileName)
                    };

                    var cont = new InlineUIContainer(img);

                    if (HandledRichTextBox?.Selection != null)
                    {
                        var paragraph = HandledRichTextBox.Selection.Start.Paragraph;
                        if (paragraph == null)
                            return;
                        paragraph.Inlines.Add(cont);
                    }
                    else
                    {
                        // The fallback appends to the paragraph at the very start of the document.
                        var paragraph = HandledRichTextBox?.Document.ContentStart.Paragraph;
                        if (paragraph == null)
                            return;
                        paragraph.Inlines.Add(cont);
                    }
                }
            
            }
        }

        /// <summary>
        /// Works out two values: content, which becomes the link target, and name, which becomes
        /// the visible text. Clicking the finished link runs StreamRichTextBox.LinkCommand with the
        /// target as its parameter. Cancelling any input prompt leaves the document unchanged.
        /// </summary>
        private void LinkToDocumentButton_Click(object sender, RoutedEventArgs e)
        {
            TextSelection selection = HandledRichTextBox.Selection;
            string toolTip = null;
            string name = null;
            string content = selection.Text;
            // A "QL_Link" object on the clipboard is used when the selection is not a priletra
            // link, or when it is the same link as the one on the clipboard. Otherwise the user is
            // asked for a URL.
            if (System.Windows.Clipboard.ContainsData("QL_Link"))
            {
                var link = (Raldero.Components.RichEdit.AdvancedRichEditControl.QLLink) System.Windows.Clipboard.GetData("QL_Link");
                if (!content.Trim().ToLower().StartsWith("priletra://") ||
                    link.Link.Trim().ToLower() == content.Trim().ToLower())
                {
                    content = link.Link + (link.Link.Trim().ToLower().StartsWith("priletra://app") ? "" : "?" + link.Titel);
                    toolTip = "Navigation zu: " + link.Link;
                    name = link.Titel;
                }
                else
                {
                    // The selected link text becomes the name, and the URL prompt is pre-filled
                    // with that text through the ref argument.
                    name = content;
                    if (!seltania.controlsWPF.Input.Show("Link einfügen", "Bitte die URL eingeben:", ref content))
                        return;
                }
            }
            else if (content.Trim().ToLower().StartsWith("priletra://") ||
                     content.Trim().ToLower().StartsWith("http://") ||
                     content.Trim().ToLower().StartsWith("https://"))
            {
                // The selection is already a supported URL, so it stays the target and the prompt
                // asks only for a title, pre-filled with the URL.
                name = content;
                if (!seltania.controlsWPF.Input.Show("Link einfügen", "Bitte den Titel eingeben:", ref name))
                    return;
            }
            else
            {
                // Plain selected text becomes the visible name, and the user types the target into
                // a prompt pre-filled with that text.
                name = content;
                if (!seltania.controlsWPF.Input.Show("Link einfügen", "Bitte die URL eingeben:", ref content))
                    return;
            }

            // Only priletra, http and https targets are accepted; any other scheme shows a message
            // and no link is inserted.
            if (content.Trim().ToLower().StartsWith("priletra://"))
            {
                // A tooltip already set from a clipboard link is kept; only links entered by hand
                // get the generic text.
                if (toolTip == null)
                    toolTip = "Priletra.life-Link " + content;
            }
            else if (content.Trim().ToLower().StartsWith("http://") ||
                     content.Trim().ToLower().StartsWith("https://"))
            {
                if (toolTip == null)
                    toolTip = "HTTP-Link " + content;
            }
            else
            {
                Msg.Show("Link einfügen", "URL unbekannt", "Diese Art von URL wird von Priletra.life zur Zeit nicht unterstützt");
                return;
            }


            // The code below reads selection.Start.Paragraph, so an empty insert is made at the
            // start position first whenever that position reports no paragraph.
            if (selection.Start.Paragraph == null)
                selection.Start.InsertTextInRun(""); 
            // A name equal to the selected text, or a blank name, keeps the existing text. A
            // non-blank selection is wrapped in place by the Hyperlink(start, end) constructor,
            // which keeps its formatting.
            if (name == selection.Text || string.IsNullOrWhiteSpace(name))
            {
                if (!string.IsNullOrWhiteSpace(selection.Text))
                {
                  
                    var inlines = selection.Start.Paragraph.Inlines;
                    var link = new Hyperlink(selection.Start, selection.End)
                                   {
                                       Command = StreamRichTextBox.LinkCommand,
                                       CommandParameter = content,
                                       ToolTip = toolTip
                                   };
                    inlines.Add(link);
                }
                else
                {
                    selection.Text = "";
                    var inlines = selection.Start.Paragraph.Inlines;
                    var link = new Hyperlink(new Run(name))
                                   {
                                       Command = StreamRichTextBox.LinkCommand,
                                       CommandParameter = content,
                                       ToolTip = toolTip
                                   };
                    inlines.Add(link);

                }
            }
            else
            {
                // A name that differs from the selection replaces it: the selected text is
                // cleared, and a new link showing the name is appended to the end of the start
                // paragraph.
                selection.Text = "";
                var inlines = selection.Start.Paragraph.Inlines;
                var link = new Hyperlink(new Run(name))
                               {
                                   Command = StreamRichTextBox.LinkCommand,
                                   CommandParameter = content,
                                   ToolTip = toolTip
                               };

                inlines.Add(link);
            }
        }
    }
}
