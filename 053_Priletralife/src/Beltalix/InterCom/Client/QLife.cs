/*
 * Runs the InterCom server side of Priletra.life, answering requests from other programs over
 * pipes through methods marked with PipeAction. The single instance is created on first use of
 * Instance and reused afterwards. Every action that touches windows or controls goes through the
 * application dispatcher, because WPF objects belong to the UI thread. SendText reads text from
 * the pipe and turns it into plain and HTML forms with TexbausteinTokenizer. ApplySendedText then
 * inserts into the focused control whichever form that control can take.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.RichEdit.Controls.Internal;
using DevExpress.XtraRichEdit;
using Raldero.InterCom;
using Raldero.InterCom.Server;
using Priletra.life.Content.Orga;
using Priletra.life.Managers;
using static Raldero.InterCom.Client.QLife;

namespace Beltalix.InterCom.Client
{
    public class QLife : ServerBase
    {
        public static QLife Singelton;

        public override string ServiceName => "Priletra.life";
        public override string ServiceVersion => "1.1";

        public static QLife Instance
        {
            get
            {
                if (Singelton == null)
                {
                    Singelton = new QLife();
                }
                return Singelton;
            }
        }

        /// <summary>
        /// The server is registered under the ID brought in from Raldero.InterCom.Client.QLife by
        /// the static using.
        /// </summary>
        private QLife() : base(ID)
        {

        }
      

        [PipeAction("IsActive")]
        void IsActive(ComProxy Pipe, string Version)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The reply is the literal string "true" or "false"; without a main window it is
                // "false".
                Pipe.WriteMessage(Application.Current.MainWindow != null && Application.Current.MainWindow.IsActive ? "true" : "false");
            });
        }


        [PipeAction("Activate")]
        void Activate(ComProxy Pipe, string Version)
        {
            Application.Current.Dispatcher.Invoke(() => Application.Current.MainWindow?.Activate());
        }


        [PipeAction("OpenLink")]
        void OpenLink(ComProxy Pipe, string Version)
        {
            Application.Current.Dispatcher.Invoke
            (
                () =>
                {
                    // Trim removes all leading and trailing double quotes from the received link
                    // before navigation; the second argument selects a new tab.
                    Priletra.life.Navigation.NavigationProvider.NavigateLink(Pipe.ReadMessage().Trim('"'), !Dispatcher.CurrentDispatcher.CheckAccess() || KeyboardManager.HoldsShortcutForNewTab());
                    Application.Current.MainWindow?.Activate();
                }
            );

        }       

        [PipeAction("SendText")]
        async void SendText(ComProxy Pipe, string Version)
        {
            var Message = Pipe.ReadMessage();
            // Both tokenizer calls get the same raw message, giving a plain and an HTML form of
            // one text.
            string TextUnformatted = await TexbausteinTokenizer.UnFormatedTextTokenizer(Message);

            string HtmlTextFormated = await TexbausteinTokenizer.HtmlTextTokenizer(Message);
        
            Application.Current.Dispatcher.Invoke(() =>
            {

                ApplySendedText(TextUnformatted, HtmlTextFormated);
            
            });
          
        }
        
        private static void ApplySendedText(string TextUnformatted, string HtmlTextFormated)
        {
            Application.Current.MainWindow?.Activate();
            // The text goes to whatever element holds keyboard focus once the main window is
            // active; an element of none of the handled types receives nothing.
            var i = Keyboard.FocusedElement;

            if (i is KeyCodeConverter)
            {
                // The DevExpress RichEditControl behind a focused KeyCodeConverter is read by
                // reflection from its non-public RichEditControl property; if that yields no
                // control, the element is handled like a TextBox.
                var rt = i.GetType().GetProperty("RichEditControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(i) as RichEditControl;

                if (rt == null)
                {
                    // A TextBox takes only plain text, so when only HTML is present, the plain
                    // text is obtained by loading the HTML into a RichEditDocumentServer and
                    // reading Text.
                    if (string.IsNullOrWhiteSpace(TextUnformatted) && !string.IsNullOrWhiteSpace(HtmlTextFormated))
                    {
                        RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
                        richEditDocumentServer.HtmlText = HtmlTextFormated;
                        TextUnformatted = richEditDocumentServer.Text;
                    }
                    var textBox = i as System.Windows.Controls.TextBox;
                    textBox.SelectedText = TextUnformatted;

                    return;
                }


                // Plain text is inserted only when HTML is blank and plain text is not; in every
                // other case, including both blank, the HTML is inserted. The selection is emptied
                // first so the insert replaces it.
                if (string.IsNullOrWhiteSpace(HtmlTextFormated) && !string.IsNullOrWhiteSpace(TextUnformatted))
                {
                    rt.Document.Replace(rt.Document.Selection, "");
                    rt.Document.InsertText(rt.Document.Selection.Start, TextUnformatted);
                }
                else
                {
                    rt.Document.Replace(rt.Document.Selection, "");
                    rt.Document.InsertHtmlText(rt.Document.Selection.Start, HtmlTextFormated);
                }
            }
            else if (i is System.Windows.Controls.TextBox)
            {
                if (string.IsNullOrWhiteSpace(TextUnformatted) && !string.IsNullOrWhiteSpace(HtmlTextFormated))
                {
                    RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
                    richEditDocumentServer.HtmlText = HtmlTextFormated;
                    TextUnformatted = richEditDocumentServer.Text;
                }
                var textBox = i as System.Windows.Controls.TextBox;
                textBox.SelectedText = TextUnformatted;
            }
            else if (i is System.Windows.Controls.RichTextBox)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(HtmlTextFormated) && !string.IsNullOrWhiteSpace(TextUnformatted))
                    {
                        ((System.Windows.Controls.RichTextBox)i).Selection.Text = TextUnformatted;
                    }
                    else
                    {
                        RichEditDocumentServer richEditDocumentServer = new RichEditDocumentServer();
                        richEditDocumentServer.HtmlText = HtmlTextFormated;
                        var sel = ((System.Windows.Controls.RichTextBox)i).Selection;
                        var txtRng = new System.Windows.Documents.TextRange(sel.Start, sel.End);

                        // WPF's TextRange cannot load HTML. The HTML is therefore converted to RTF
                        // by RichEditDocumentServer and loaded into the selected range from a
                        // UTF-8 stream, which replaces the selection.
                        using (var ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(richEditDocumentServer.RtfText)))
                        {
                            txtRng.Load(ms, DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is rethrown with the HTML as the message of the inner exception,
                    // which in turn wraps the original error.
                    throw new System.IO.InvalidDataException("Fehler bei der Übertragung von Priletra.text.", new System.IO.InvalidDataException(HtmlTextFormated, e));
                }
               
            }

            Application.Current.MainWindow?.Activate();
        }
}
}
