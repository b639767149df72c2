/*
 * Installs a process-wide server certificate validation callback and limits connections made
 * through ServicePointManager to TLS 1.2. Certificates with no policy errors pass at once. For any
 * other certificate, the check runs synchronously on the application dispatcher, where a dialog
 * lists the reported errors and the certificate details. The user can open the certificate viewer
 * any number of times, then either accept, which lets the connection proceed, or cancel, which
 * fails it. InitiateTlsSecurity must run before requests are made for the callback to take effect.
 */
using System.Net;
using System.Net.Security;
using System.Windows.Threading;
using Raldero.Components.Dialogs;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Interop;

namespace Priletra.life.Managers.HttpManager;

public class TlsSecurityHelper
{
    /// <summary>
    /// Has the same signature as the validation callback, so Dispatcher.Invoke can pass the same
    /// four arguments to the UI-thread check and return its bool.
    /// </summary>
    private delegate bool CheckTlsCertificateSyncDelegate(object Sender, X509Certificate Certificate, X509Chain Chain, SslPolicyErrors SslPolicyErrors);

    public static void InitiateTlsSecurity()
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckTlsCertificate;
        // Plain assignment replaces any earlier flags, so TLS 1.2 is the only protocol offered.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        Log.Debug($"ServerCertificateValidationCallback initialized. Accepted protocol versions: {ServicePointManager.SecurityProtocol}");
    }

    private static bool CheckTlsCertificate(object Sender, X509Certificate Certificate, X509Chain Chain, SslPolicyErrors SslPolicyErrors)
    {
        Log.Debug($"Certificate validation result: {(SslPolicyErrors == SslPolicyErrors.None ? "ACCEPTED" : "DECLINED")}");

        if (SslPolicyErrors == SslPolicyErrors.None)
            return true;

        // The dialog is modal, so the check is marshalled to the UI thread; Invoke blocks the
        // network thread until the user decides, and its object result is unboxed to the decision.
        return (bool)App.Dispatcher.Invoke(new CheckTlsCertificateSyncDelegate(CheckTlsCertificateUiThread), DispatcherPriority.Normal, Sender, Certificate, Chain, SslPolicyErrors);
    }

    private static bool CheckTlsCertificateUiThread(object Sender, X509Certificate Certificate, X509Chain Chain, SslPolicyErrors SslPolicyErrors)
    {
        Log.Info($"Zertifikatsfehler. SslPolicyErrors: {SslPolicyErrors}");
        // The cast expects the sender to be the HttpWebRequest being validated; its host appears
        // in both the mismatch entry and the message text.
        var Request = (HttpWebRequest)Sender;
        var ErrorList = new List<string>();
        
        if (SslPolicyErrors.HasFlag(SslPolicyErrors.RemoteCertificateNotAvailable))
            ErrorList.Add("Das Zertifikat ist nicht verfügbar.");
        if (SslPolicyErrors.HasFlag(SslPolicyErrors.RemoteCertificateNameMismatch))
            ErrorList.Add($"Das Zertifikat ({Certificate.Subject}) wurde nicht für die angeforderte Adresse ({Request.Address.Host}) ausgestellt.");
        if (SslPolicyErrors.HasFlag(SslPolicyErrors.RemoteCertificateChainErrors))
            ErrorList.Add("Die Zertifikats(ketten)prüfung verursachte einen Fehler (ChainStatus leer).");

        // Chain status texts follow the flag-based entries, so a chain error can appear once as
        // the generic line and again with its detail.
        if (Chain is not null && Chain.ChainStatus.Any())
            foreach (var ChainStatus in Chain.ChainStatus)
                ErrorList.Add(ChainStatus.StatusInformation);


        // Lines are separated by <br/> markup, and each ErrorList entry becomes its own line; for
        // example, a name mismatch plus one chain status yields two error lines.
        var MessageContent =
            $"Bei der Prüfung des SSL-Zertifikats für die Echtheitsprüfung und Verbindungsverschlüsselung sind Fehler aufgetreten. Dies kann daher rühren, das der Server '{Request.Address.Host}' ein fehlerhaftes Zertifikat bereitstellt, was jedoch unwahrscheinlich ist. Weiterhin besteht die Möglichkeit, dass eine Schutzsoftware oder ein Proxyserver die SSL-Verbindung stört. Es kann aber auch sein, dass eine Schadsoftware die Verbindung zu einem falschen Server umleitet.<br/>" +
            $"<br/>Folgende(r) Fehler wurde(n) gemeldet:<br />{string.Join("<br/>", ErrorList)}<br/>" +
            $"<br/><u>Zertifikat</u>" +
            $"<br/>Seriennummer: {Certificate.GetSerialNumber()}" +
            $"<br/>Gültigkeit: {Certificate.GetEffectiveDateString()} bis {Certificate.GetExpirationDateString()}" +
            $"<br/>Ausgestellt für: {Certificate.Subject}" +
            $"<br/>Hash: {Certificate.GetHashCode()}" +
            $"<br/><br/>Lassen Sie diese Angaben von einer Fachkraft prüfen und klicken Sie nur auf \"Risiko akzeptieren\", wenn Sie dieser Verbindung vertrauen. Brechen Sie im Zweifelsfall den Vorgang ab." +
            $"<br/>Diese Meldung kann mehrfach erscheinen.<br/> ";

        Log.Info($"Zertifikatsfehler. Angezeigte Nachricht: {MessageContent}");

        // After the certificate viewer closes, the loop shows the dialog again, so the method
        // returns only through accept or cancel.
        while (true)
        {
            var Result = Msg.Show("Verbindungsmanager",
                                  "Unsichere Verbindung",
                                  MessageContent,
                                  new MsgCustomButtons(MsgButtons.Custom1YesNo, "Zertifikat anzeigen", "Risiko akzeptieren", "Vorgang abbrechen"),
                                  MsgIcons.Error,
                                  MsgResult.No);

            // No maps to the third button, "Vorgang abbrechen"; returning false makes the
            // connection fail.
            if (Result == MsgResult.No)
            {
                Log.Debug("Certificate user validation result: DECLINED");
                Log.Info("Zertifikatsfehler. Verbindung abgelehnt.");
                return false;
            }

            // Yes maps to "Risiko akzeptieren" and accepts this certificate for this validation
            // call only.
            if (Result == MsgResult.Yes)
            {
                Log.Debug("Certificate user validation result: ACCEPTED");
                Log.Info("Zertifikatsfehler. Verbindung akzeptiert.");
                return true;
            }


            if (Result == MsgResult.Custom1)
            {
                Log.Info("Zertifikatsfehler. Zertifikat wird angezeigt.");
                // The viewer is owned by the main window's handle, so it opens as that window's
                // child.
                var CertWindow = new Wpf32Window(MainModule.AppMainWindow);
                IntPtr CertHandle = CertWindow.Handle;
                X509Certificate2UI.DisplayCertificate(new X509Certificate2(Certificate), CertHandle);
            }
        }
    }
}
