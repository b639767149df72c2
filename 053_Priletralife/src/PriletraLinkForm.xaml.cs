using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit.Forms;
using System;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Navigation;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for PriletraLinkForm.xaml
    /// </summary>
    public partial class PriletraLinkForm : UserControl
    {
        public RelayCommand OkCommand { get; }
        public RelayCommand CancelCommand { get; }
        public PriletraLinkForm()
        {
            // The commands are created before InitializeComponent so they already exist when the
            // XAML bindings to OkCommand and CancelCommand are resolved.
            OkCommand = new RelayCommand(o => Close(true));
            CancelCommand = new RelayCommand(o => Close(false));
            InitializeComponent();

            this.Loaded += HyperlinkForm_Loaded;
        }

        /// <summary>
        /// Applies the pending changes before setting DialogResult, so the edits are committed
        /// while the dialog is still open; Cancel only sets DialogResult to false.
        /// </summary>
        void Close(bool KeepChanges)
        {
            if (KeepChanges)
                ((HyperlinkFormControl)this.DataContext).Controller.ApplyChanges();
            ((ThemedWindow)((Control)this.TemplatedParent).Parent).DialogResult = KeepChanges;
        }

        private void HyperlinkForm_Loaded(object sender, RoutedEventArgs e)
        {
            // This cast chain expects the control's TemplatedParent to be a Control whose Parent
            // is a ThemedWindow; any other hosting throws here.
            ChangeDialogStyle((ThemedWindow)((Control)this.TemplatedParent).Parent);

            CheckLinkAndClipboard();


        }

        private void ChangeDialogStyle(ThemedWindow Dialog)
        {
            Dialog.Style = (Style)this.FindResource("ThemedWindowDialogStyle");

        }
        private void CheckLinkAndClipboard()
        {
            HyperlinkFormControl cont = (HyperlinkFormControl)this.DataContext;

            //DEFAULT BLANKO
            if (cont.Address == "http://")
            {
                //URLANZEIGE (wenn gefüllt)
                string texttodisplay =  cont.TextToDisplay?.Trim()?.ToLower();

                //INTERNE LINKS
                if (System.Windows.Clipboard.ContainsData("QL_Link"))
                {
                    // Internal links are read from the custom "QL_Link" clipboard format, which
                    // takes priority over plain clipboard text.
                    Raldero.Components.RichEdit.AdvancedRichEditControl.QLLink link = (Raldero.Components.RichEdit.AdvancedRichEditControl.QLLink)System.Windows.Clipboard.GetData("QL_Link");

                    //[URLANZEIGE OHNE INHALT] ODER [GLEICH WIE CLIPBOARDINHALT] ODER [URLANZEIGE EXTERN]
                    if (string.IsNullOrWhiteSpace(texttodisplay)  || texttodisplay == link.Link || !(texttodisplay.StartsWith("priletra://") || texttodisplay.StartsWith("http://") || texttodisplay.StartsWith("https://") || texttodisplay.StartsWith("www.")))
                    {
                        // The clipboard link is used when the display text is empty, equals the
                        // link, or does not start with one of the four URL prefixes; the link
                        // title becomes the screen tip and, if needed, the display text.
                        cont.Address = link.Link;
                        cont.ScreenTip = "Navigation zu: " + link.Titel;
                        if (string.IsNullOrWhiteSpace(texttodisplay))
                        {
                            cont.TextToDisplay = link.Titel;
                        }
                    }
                    else
                    {
                        //[URLANZEIGE EXTERN]
                        if(!string.IsNullOrWhiteSpace(texttodisplay)){
                            if (texttodisplay.StartsWith("priletra://") || texttodisplay.StartsWith("http://") || texttodisplay.StartsWith("https://") || texttodisplay.StartsWith("www."))
                            {
                                cont.Address = (texttodisplay.StartsWith("www.") ? "https://" : "") + cont.TextToDisplay;
                                // Replaces the display text with a title the NavigationProvider
                                // resolves for the link, and keeps the text unchanged when the
                                // lookup returns null.
                                cont.TextToDisplay = NavigationProvider.GetTitleFromLink(cont.TextToDisplay) ?? cont.TextToDisplay;
                                return;
                            }
                        }

                        cont.Address = null;
                    }
                }
                else 
                {
                    //[URLANZEIGE EXTERN]
                    if (!string.IsNullOrWhiteSpace(texttodisplay))
                    {
                        // Same prefix check as the QL_Link branch: a URL-like display text becomes
                        // the address and wins over any clipboard text.
                        if (texttodisplay.StartsWith("priletra://") || texttodisplay.StartsWith("http://") || texttodisplay.StartsWith("https://") || texttodisplay.StartsWith("www."))
                        {
                          cont.Address =  (texttodisplay.StartsWith("www.")  ? "https://" : "") + cont.TextToDisplay;
                           cont.TextToDisplay = NavigationProvider.GetTitleFromLink(cont.TextToDisplay) ?? cont.TextToDisplay;
                            return;
                        }
                    }

                    //NORMAL TEXT
                    if (System.Windows.Clipboard.ContainsText())
                    {
                        string cont1 = System.Windows.Clipboard.GetText();
                        // The trimmed lower-case copy is used only for the prefix test; the
                        // untrimmed clipboard text is what goes into the address.
                        string cliptext = cont1.Trim().ToLower();
                        if (cliptext.StartsWith("priletra://") || cliptext.StartsWith("http://") || cliptext.StartsWith("https://") || cliptext.StartsWith("www.") ) {
                            cont.Address = (cliptext.StartsWith("www.") ? "https://" : "") + cont1;
                            // When the display text is empty, the resolved title becomes the
                            // display text; otherwise the user's text stays and the title goes
                            // into the screen tip.
                            if(string.IsNullOrWhiteSpace(texttodisplay))
                                cont.TextToDisplay = NavigationProvider.GetTitleFromLink(cont1) ?? cont1;
                            else
                                cont.ScreenTip = NavigationProvider.GetTitleFromLink(cont1) ?? cont1;
                            return;
                        }

                        cont.Address = null;

                    }
                    else
                    {
                        cont.Address = null;
                        // kein text- oder qualliobjektinhalt im clipboard
                    }
                }
            }

        }


        

        
    }
}
