using Raldero.InterCom;
using Raldero.InterCom.Client;
using System;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using Priletra.life.Content.Orga;
using PipeSecurity = System.IO.Pipes.PipeSecurity;
using App = Priletra.life.App;
using XMLValidation = Priletra.life.XMLValidation;
namespace Beltalix.InterCom.Client;

public partial class QLife : ServerBase
{

    public static QLife Singelton;

    public override string ServiceName
    {
        get
        {
            return "Priletra.life";
        }
    }
    public override string ServiceVersion
    {
        get
        {
            return "1.1";
        }
    }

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

    private QLife() : base(Raldero.InterCom.Client.QLife.ID) {  }

    #region Dispatch

    [PipeAction("IsActive")]
    private void IsActive(ComProxy Pipe, string Version)
    {
        // check if main window is active
        Application.Current.Dispatcher.Invoke(() =>
        {
            // Main window state is read on the UI thread, and "false" is sent when there is no
            // main window.
            Pipe.WriteMessage((Application.Current.MainWindow != null && Application.Current.MainWindow.IsActive) == true ? "true" : "false");
        });
    }

    [PipeAction("Activate")]
    private void Activate(ComProxy Pipe, string Version)
    {
        // bring main window to foreground
        Application.Current.Dispatcher.Invoke(() => { App.MainContentContainer?.BringIntoView(); });
    }

    [PipeAction("OpenLink")]
    private void OpenLink(ComProxy Pipe, string Version)
    {
        // Bring up a page
        Application.Current.Dispatcher.Invoke(() =>
        {
            // first bring main window to foreground
            App.MainContentContainer?.BringIntoView();
            // process link
            Uri uri;
            // The link is read inside the UI-thread delegate, so the UI thread waits on the pipe
            // until the line arrives.
            string link = Pipe.ReadLine();
            // Absolute links are handled only for the qlink scheme; http and https are accepted
            // but ignored, and other schemes do nothing. A string that is not a valid URI throws
            // here.
            if (new Uri(link, UriKind.RelativeOrAbsolute).IsAbsoluteUri == true)
            {
                uri = new Uri(link);
                if (uri.Scheme == @"http" | uri.Scheme == @"https")
                {
                    // Open it in a browser (not supported by now!)
                }
                else if (uri.Scheme == @"qlink")
                {
                    // Bring it to the page
                    PriletraNavigations.GoToAddress(uri, false); // skip relative check as we know it's absolute
                }
            }
            else
            {
                uri = new Uri(@"qLink://localhost/" + link.TrimStart('/'));
                // Bring it to the page
                PriletraNavigations.GoTo(uri, false); // skip relative check as we know it's absolute
            }
            // bring updates to qLinks to frontend
            XMLValidation.RefreshviewAtAsync(XMLValidation.KonfliktItemViewModel.CheckFiles(Enumerable.Empty<string>()));
        });
    }

    [PipeAction("SendText")]
    private async void SendText(ComProxy Pipe, string Version)
    {
        string Message = Pipe.ReadMessage();
        // Bring up a page
        var TextUnformatted = await TexbausteinTokenizer.UnFormatedTextTokenizer(Message);
        var HtmlTextFormated = await TexbausteinTokenizer.HtmlTextTokenizer(Message);
        // Both plain and HTML versions are made off the UI thread and applied together on it.
        Application.Current.Dispatcher.Invoke(() =>
        {
            ApplySendedText(TextUnformatted, HtmlTextFormated);
        });

    }
    #endregion
}
