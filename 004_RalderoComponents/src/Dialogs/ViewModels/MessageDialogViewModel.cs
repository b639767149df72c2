/*
 * Dialog view model for plain messages, filled from a Message the same way as the edit dialog. Its
 * text can be copied to the clipboard. GetMessageText turns the HTML-like Description into plain
 * text before copying, and clipboard failures are ignored.
 */
using System;

using DevExpress.Mvvm;
using Raldero.Components.Dialogs.Controls;
using Raldero.Components.Dialogs.Views;
using System.Net;

using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using System.Windows;
using System.Text.RegularExpressions;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class MessageDialogViewModel : DialogViewModelBase, IDialogSupportsClipboard
    {
        public MessageDialogViewModel() : base()
        {
            
        }

        public MessageDialogViewModel(Message Data)
            : base()
        {
            Description = Data.Details;
            WindowTitle = Data.WindowTitle;
            Title = Data.DialogTitle;
            Icon = Data.Icon;
            DefaultResult = Data.DefaultResult;
        }

        #region Commands


        #region Copy to Clipboard

        public RelayCommand<object> CopyToClipboardCommand { get; set; }

        public void CopyToClipboard()
        {
            try
            {
                Clipboard.SetText(GetMessageText());
            }
            catch(Exception ex)
            {
            }
        }

        private string GetMessageText()
        {
            string htmlText = Description ?? string.Empty;
            // Line breaks are converted first because the next step would otherwise drop them like
            // any other tag.
            htmlText = Regex.Replace(htmlText, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            htmlText = Regex.Replace(htmlText, @"<.*?>", string.Empty);
            // Entities are decoded last, so an escaped "&lt;b&gt;" becomes a literal "<b>" instead
            // of being stripped. For example, "A<br/>B &amp; C" becomes "A", a newline, then "B &
            // C".
            htmlText = WebUtility.HtmlDecode(htmlText);

            // "Meldung:" is followed directly by the title with no space, then a blank line and
            // the text.
            return $"Meldung:{Title}{Environment.NewLine}{Environment.NewLine}{htmlText}";
        }

        #endregion Copy to Clipboard

        #endregion Commands
    }
}
