/*
 * Sends two kinds of messages to a remote support service and reports the outcome to the user
 * through dialogs: a measure registration (Maßnahmeanmeldung) and an error report. Each public
 * send method builds a message object with a fresh GUID, contact fields from the current user
 * passed through Crypto.Encrypt, the activation number and an HTML properties block. It then posts
 * the message with the client from GetClient and interprets the reply. Success is an HTTP 200
 * reply whose body starts with "OK:"; any other reply becomes an exception whose text is shown in
 * an error dialog, and the method returns false. The single shared instance remembers error
 * numbers already reported successfully, so the same error is not reported twice during its
 * lifetime.
 */
using Priletra.life.data.EntityClasses;
using Priletra.Security;
using Priletra.life.Managers.Session;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Clients;
using Priletra.life.Identity;
using Raldero.connect.core.DataModels;
using System.Net.Http;
using System.Collections.Generic;
using Priletra.life.Infrastructure;

namespace Priletra.life.Managers.CustomerMessages
{
    using FirmenBase = Priletra.life.data.EntityClasses.FirmenBase;
    /// <summary>
    /// Meant to exist once: Instance creates it lazily, and the constructor refuses to run once
    /// that instance exists, so every caller going through Instance shares the remembered error
    /// numbers.
    /// </summary>
    public class CustomerMessageManager
    {
        /// <summary>
        /// Line break placed between the entries of the properties text, which is assembled as HTML
        /// rather than plain text.
        /// </summary>
        const string HtmlEnter = "<br />";
        static CustomerMessageManager _Instance;
        /// <summary>
        /// Error numbers whose reports the server has acknowledged with OK, checked by
        /// SendErrorReport to suppress repeats; kept only in memory, so each new instance starts
        /// with an empty set.
        /// </summary>
        HashSet<string> SendedErrorReports = new HashSet<string>();

        /// <summary>
        /// Direct construction succeeds only while _Instance is still null; after Instance has
        /// created the object, any further new call throws InvalidOperationException. An object
        /// created directly before that is not stored in _Instance.
        /// </summary>
        public CustomerMessageManager()
        {
            if (_Instance != null)
                throw new InvalidOperationException("This class is singleton.");
        }

        /// <summary>
        /// Created on first read and returned unchanged on every later read.
        /// </summary>
        internal static CustomerMessageManager Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new CustomerMessageManager();
                return _Instance;
            }
        }

        /// <summary>
        /// Without a logged-in identity a client is built with a null argument, so sending does not
        /// depend on a login; otherwise the identity manager supplies its client.
        /// </summary>
        QlSpecialDataClient GetClient()
        {
            if (IdentityManager.IsLoggedIn == false)
                return new QlSpecialDataClient(null);
            return IdentityManager.GetSpecialDataClient();
        }

        /// <summary>
        /// Returns true only when the server answers 200 with a body starting with "OK:". The send
        /// call is awaited before the try block, so an exception thrown by SendMrfReportAsync
        /// itself reaches the caller rather than the error dialog.
        /// </summary>
        public async Task<bool> SendMrfMessage(string Title, string Description, string Mode, string Mrf, string Vz, string InfosHauptbieter, string InfosNebenbieter)
        {
            var message = CreateMrfMessage(Title, Description, Mode, Mrf, Vz, InfosHauptbieter, InfosNebenbieter);
            var httpResponse = await GetClient().SendMrfReportAsync(message);

            try
            {
                switch (httpResponse.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // A 200 status alone is not success: the body carries the
                        // application-level result, either "ERROR: " followed by a text, or "OK:"
                        // followed by an id.
                        string serverResponse = await httpResponse.Content.ReadAsStringAsync();

                        // The server's own error text, without the prefix, becomes the dialog
                        // message.
                        if (serverResponse.StartsWith("ERROR: "))
                            throw new Exception(serverResponse.Substring("ERROR: ".Length));

                        if (serverResponse.StartsWith("OK:"))
                        {
                            // Example: a body of "OK:4711" yields id "4711", which is only logged
                            // here.
                            var id = serverResponse.Substring("OK:".Length);
                            Log.Info($"Maßnahmeanmeldung {id} gesendet");
                            return true;
                        }
                        else
                            throw new Exception($"Die Antwort vom Server konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Meldung des Servers: {serverResponse}");

                    // A 404 and every other non-200 status are turned into exceptions, so the
                    // catch below reports them in the same dialog; the default case includes the
                    // numeric status code, such as 503.
                    case HttpStatusCode.NotFound:
                        throw new Exception("Der Server konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");

                    default:
                        throw new Exception("Server konnte nicht erreicht werden. Es wurde der Fehlercode " + ((int)httpResponse.StatusCode).ToString() + $" gemeldet. Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try ends here: the message is shown with the exception
                // attached, and false tells the caller the registration was not sent.
                Msg.Show("Maßnahmeanmeldung", "Fehler bei der Übermittlung", e.Message, MsgButtons.OK, MsgIcons.Error, exception: e);
                return false;
            }
        }

        /// <summary>
        /// Requires MainModule.ActUser to be set; otherwise the null-forgiving accesses throw
        /// NullReferenceException. The name parts are joined with "|" as first name, last name,
        /// title, salutation before encryption, and the phone falls back to the mobile number when
        /// PhoneNumber is null.
        /// </summary>
        MrfMessage CreateMrfMessage(string Title, string Description, string Mode, string Mrf, string Vz, string InfosHauptbieter, string InfosNebenbieter)
        {
            var message = new MrfMessage();
            message.MessageGuid = Guid.NewGuid().ToString();
            message.EMail = Crypto.Encrypt(MainModule.ActUser!.Email);
            message.Username = Crypto.Encrypt($"{MainModule.ActUser!.Firstname}|{MainModule.ActUser!.Lastname}|{MainModule.ActUser!.Title}|{MainModule.ActUser!.Salutation}");
            message.Phone = Crypto.Encrypt(MainModule.ActUser!.PhoneNumber ?? MainModule.ActUser!.Mobilephone);
            message.LoginName = Crypto.Encrypt(MainModule.ActUser!.UserName);
            // DbName and ActivationNo are sent unencrypted, unlike the personal fields above.
            message.DbName = MainModule.ActUser!.DbName;
            message.ActivationNo = App.Settings.ActivationNo;
            // Registrations carry no user comment, so an empty string is sent.
            message.Comment = string.Empty;
            message.Title = Title;
            message.Message = Description;
            message.Properties = CreateMrfMessageProperties(Mode, Mrf, Vz, InfosHauptbieter, InfosNebenbieter);

            return message;
        }

        string CreateMrfMessageProperties(string Mode, string Mrf, string Vz, string InfosHauptbieter, string InfosNebenbieter)
        {
            // Starts with the local PC date and time, then the session ID, or "No-Session" when no
            // session exists; the double <br /> leaves a blank line before the registration block.
            string properties = $"PC-Zeit: {DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()} Uhr{HtmlEnter}";
            properties += $"Session-ID: {SessionManager.CurrentSession?.ID.ToString() ?? "No-Session"}" + "<br /><br />";
            properties += "### MASSNAHMEANMELDUNG ##################<br />";
            properties += $"Modus: {Mode}{HtmlEnter}";
            properties += $"Maßnahmenummer: {Mrf}{HtmlEnter}";
            properties += $"Verfahrenszweig {Vz}{HtmlEnter}";

            // The bidder sections are appended only when their text is non-empty, each framed by
            // line breaks; null and empty are treated alike.
            if (!string.IsNullOrEmpty(InfosHauptbieter))
                properties += $"{HtmlEnter}Infos zum Hauptbieter:{HtmlEnter}{InfosHauptbieter}{HtmlEnter}";
            if (!string.IsNullOrEmpty(InfosNebenbieter))
                properties += $"{HtmlEnter}Infos zu Nebenbietern:{HtmlEnter}{InfosNebenbieter}{HtmlEnter}";
            return properties;
        }

        /// <summary>
        /// When the same error number was already acknowledged, the user is told so and true is
        /// returned without contacting the server. Otherwise the flow matches SendMrfMessage, but
        /// success also records the number and shows the ticket number to the user.
        /// </summary>
        public async Task<bool> SendErrorReport(string EMail, string Comment, string Title, string Description, string ExceptionText, string ErrorNo)
        {
            // A null or empty ErrorNo is never found here, because only non-empty numbers are
            // added below.
            if (SendedErrorReports.Contains(ErrorNo))
            {
                Msg.Show("Problembehandlung", "Übermittlung bereits erfolgt", "Sie haben dieses Problem bereits an den Support übermittelt.<br/>Ein weiterer Fehlerbericht ist deshalb nicht erforderlich. Sie können den Fehlerdialog schließen.<br>Bitte gedulden Sie sich so lange, bis ein Supportmitarbeiter Sie telefonisch oder schriftlich kontaktiert.<br/><br/>In dringenden Fällen wenden Sie sich direkt an den Support.");
                return true;
            }

            var message = CreateErrorMessage(EMail, Comment, Title, Description, ExceptionText, ErrorNo);
            // As in SendMrfMessage, the send call sits outside the try, so its exceptions are not
            // turned into a dialog.
            var httpResponse = await GetClient().SendErrorReportAsync(message);

            try
            {
                switch (httpResponse.StatusCode)
                {
                    case HttpStatusCode.OK:
                        string serverResponse = await httpResponse.Content.ReadAsStringAsync();

                        if (serverResponse.StartsWith("ERROR: "))
                            throw new Exception(serverResponse.Substring("ERROR: ".Length));

                        if (serverResponse.StartsWith("OK:"))
                        {
                            var id = serverResponse.Substring("OK:".Length);
                            // Recorded only after the server confirmed with OK, so a failed
                            // attempt can be retried with the same error number.
                            if (!string.IsNullOrEmpty(ErrorNo) && !SendedErrorReports.Contains(ErrorNo))
                                SendedErrorReports.Add(ErrorNo);
                            Log.Info($"Fehlerreport {id} gesendet");
                            // The id after "OK:" is shown in bold as the ticket number the user
                            // should quote to support.
                            Msg.Show("Problembehandlung", "Problembericht übermittelt", $"Ihre Nachricht und der Inhalt der Fehlermeldung wurden an den Support übermittelt. Dieser wird sich mit Ihnen in Verbindung setzen." + "<br />" + "Für Nachfragen beim Support geben Sie bitte folgende Ticket-Nr. an: <b>" + id + "</b><br /><br />Bei E-Mail-Anfragen sollte diese Nummer im Betreff stehen.", MsgButtons.OK, MsgIcons.Information);
                            return true;
                        }
                        else
                            throw new Exception($"Die Antwort vom Problembehandlungsserver konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Meldung des Servers: {serverResponse}");

                    case HttpStatusCode.NotFound:
                        throw new Exception("Der Problembehandlungsserver konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");

                    default:
                        throw new Exception("Der Problembehandlungsserver konnte nicht erreicht werden. Es wurde der Fehlercode " + ((int)httpResponse.StatusCode).ToString() + $" gemeldet. Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggf. Ihren Administrator");
                }
            }
            catch (Exception e)
            {
                Msg.Show("Problembehandlung", "Fehler bei der Übermittlung", e.Message, MsgButtons.OK, MsgIcons.Error, exception: e);
                // Returning false leaves ErrorNo unrecorded, so the user can try again.
                return false;
            }
        }

        /// <summary>
        /// Unlike CreateMrfMessage, this works without a logged-in user: the e-mail comes from the
        /// caller, and the user-derived fields are filled only when ActUser is set; otherwise they
        /// keep the ErrorMessage defaults.
        /// </summary>
        ErrorMessage CreateErrorMessage(string Email, string Comment, string Title, string Description, string ExceptionText, string ErrorNo)
        {
            var message = new ErrorMessage();
            message.MessageGuid = Guid.NewGuid().ToString();
            message.EMail = Crypto.Encrypt(Email);

            if (MainModule.ActUser != null)
            {
                message.Username = Crypto.Encrypt($"{MainModule.ActUser.Firstname}|{MainModule.ActUser.Lastname}|{MainModule.ActUser.Title}|{MainModule.ActUser.Salutation}");
                message.Phone = Crypto.Encrypt(MainModule.ActUser.PhoneNumber ?? MainModule.ActUser.Mobilephone);
                message.LoginName = Crypto.Encrypt(MainModule.ActUser.UserName);
                message.DbName = MainModule.ActUser.DbName;
            }

            message.ActivationNo = App.Settings.ActivationNo;
            message.Comment = Comment;
            message.Title = Title;
            message.Message = Description;
            message.Properties = CreateErrorMessageProperties(ErrorNo);
            // The exception text is passed through as given, not encrypted.
            message.SerializedException = ExceptionText;

            return message;
        }

        /// <summary>
        /// Builds a diagnostic block of proxy settings, database connection, loaded record IDs, the
        /// error number and version data, with one HTML line per entry.
        /// </summary>
        string CreateErrorMessageProperties(string ErrorNo)
        {
            string properties = $"PC-Zeit: {DateTime.Now.Date.ToShortDateString()} {DateTime.Now.ToShortTimeString()} Uhr{HtmlEnter}";
            properties += $"Proxy: {App.Settings.ProxyServerWeb}{HtmlEnter}";
            properties += $"Proxyserver: {App.Settings.ProxyServerWebName}{HtmlEnter}";
            properties += $"Proxy-Port: {App.Settings.ProxyServerWebPort}{HtmlEnter}";
            properties += $"Proxy-Auth: {App.Settings.ProxyServerWebAuthentication}{HtmlEnter}";
            properties += $"DB-Override: {App.Settings.OverrideDBConnection}{HtmlEnter}";
            // With OverrideDBConnection set, the configured server name and port are reported;
            // otherwise DbNummer and the fixed port text "1433" are shown.
            properties += $"DB-Server: {(App.Settings.OverrideDBConnection ? App.Settings.OverrideDBConnectionName : MainModule.DbNummer)}" + HtmlEnter;
            properties += $"DB-Port: {(App.Settings.OverrideDBConnection ? App.Settings.OverrideDBConnectionPort : "1433")}{HtmlEnter}";
            properties += $"Disable Conn.Pool.: {App.Settings.DisableConnectionPooling}{HtmlEnter}";
            // Each ID line falls back to a German placeholder text when nothing is loaded; the
            // mandant is cast to FirmenBase to read its ID.
            properties += $"Mandant-ID: {(MainModule.ActMandant == null ? "Keine Mandant geladen" : $"{((FirmenBase)MainModule.ActMandant)?.ID}")}{HtmlEnter}";
            properties += $"Auftrag-ID: {(AuftragContainer.HasAuftrag ? AuftragContainer.AktivAuftragID.ToString() : "Keine Auftrag-ID geladen")}{HtmlEnter}";
            // The == true comparisons treat a null TeilnehmerOperations the same as having no
            // active person or registration.
            properties += $"Person -ID: {(MainModule.TeilnehmerOperations?.HasActive == true ? MainModule.TeilnehmerOperations.GetActive().ID.ToString() : "Keine Person-ID geladen/vorhanden")}{HtmlEnter}";
            properties += $"Verlauf-ID {(MainModule.TeilnehmerOperations?.HasActiveRegistration == true ? MainModule.TeilnehmerOperations.GetActiveRegistration().ID.ToString() : "Keine Verlauf-ID geladen")}{HtmlEnter}";
            // A null error number becomes "Kein Fehlercode"; an empty one is printed as it is.
            properties += $"Fehlernummer: {ErrorNo ?? "Kein Fehlercode"}{HtmlEnter}";

            // With a session, the .NET, OS and software versions plus the session ID are listed;
            // without one, only the application version or "N/A". The last entry gets no trailing
            // line break.
            if (SessionManager.CurrentSession != null)
            {
                properties += $"Version .Net Fx: {SessionManager.CurrentSession.NetFxVersion}{HtmlEnter}";
                properties += $"Version OS: {SessionManager.CurrentSession.OSVersion}{HtmlEnter}";
                properties += $"Version QL: {SessionManager.CurrentSession.SoftwareVersion}{HtmlEnter}";
                properties += $"Session-ID: {SessionManager.CurrentSession.ID}";
            }
            else
                properties += $"Version QL: {(App.Info.Version == null ? "N/A" : App.Info.Version.ToString())}";

            return properties;
        }
    }
}
