/*
 * Holds one update entry that is serialized as an XML "Update" element and takes it through
 * download and installation. Download fetches the file from DownloadURL, or from DownloadURL2 as a
 * fallback. It resumes into an existing LocalFile through an HTTP range request, reports Progress
 * through the WPF dispatcher, and renames the file to the URL's extension. Install looks at
 * DownloadURL to choose between msiexec and the downloaded executable, then hands the call to
 * StartUsingService. That method passes the call to an installed Windows service over a fresh
 * named pipe, or else starts it elevated with the runas verb. Install relies on the LocalFile that
 * Download leaves behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Serialization;

namespace Raldero.Update
{
    /// <summary>
    /// XmlSerializer writes the public properties, and it skips Commandline, Hash, CRC, Size and
    /// LocalFile whenever their ShouldSerialize method below returns false.
    /// </summary>
    [Serializable, XmlRoot("Update")]
    public class UpdateInstallationViewModel : ViewModelBase<UpdateInstallationViewModel>
    {
        /// <summary>
        /// Excluded from the XML, so an entry read back from XML always starts with Retry at zero.
        /// </summary>
        [XmlIgnore]
        public int Retry;

        /// <summary>
        /// The Description attributes carry the German status texts shown for each step. State
        /// itself is serialized, so the current step is written with the entry.
        /// </summary>
        public enum InstallationStatus
        {
            [Description("Wartet...")]
            Waiting,
            [Description("Download wird ausgeführt...")]
            Downloading,
            [Description("Überprüfung des Downloads...")]
            Checking,
            [Description("Installation wird durchgeführt...")]
            Installing,
            [Description("Fertig.")]
            Ready
        }

        public string Name { get; set; }
        public string Product { get; set; }
        public string InstalledPath { get; set; }
        public string Version { get; set; }
        public string DownloadURL { get; set; }
        public string DownloadURL2 { get; set; }
        public string Commandline { get; set; }
        public bool ShouldSerializeCommandline()
        {
            return !String.IsNullOrWhiteSpace(Commandline);
        }

        public string Hash { get; set; }
        public bool ShouldSerializeHash() { return !String.IsNullOrWhiteSpace(Hash); }

        public int? CRC { get; set; }
        public bool ShouldSerializeCRC() { return CRC != null; }

        /// <summary>
        /// Expected download size in bytes. GetResponse uses it to decide whether to ask for a
        /// resume range, and Download uses it to compute the percentage; when it is null, progress
        /// stays indeterminate.
        /// </summary>
        public int? Size { get; set; }
        public bool ShouldSerializeSize() { return Size != null; }

        public string LocalFile { get; set; }
        public bool ShouldSerializeLocalFile() { return !String.IsNullOrWhiteSpace(LocalFile); }

        public InstallationStatus State { get; set; }
        [XmlIgnore]
        private double _Progress;
        [XmlIgnore]
        public double Progress
        {
            // The setter may be called from a download thread. The field changes at once, but the
            // notifications for Progress and NoProgressValue are posted asynchronously to the UI
            // dispatcher.
            get { return _Progress; }
            set
            {
                _Progress = value;
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Changed(x => x.Progress, true);
                    Changed(x => x.NoProgressValue, true);
                }));
            }
        }
        /// <summary>
        /// NaN marks an indeterminate progress bar: setting true stores NaN, setting false jumps
        /// straight to 100, and reading tests for NaN.
        /// </summary>
        [XmlIgnore]
        public bool NoProgressValue { get { return double.IsNaN(Progress); } set { if (value) Progress = double.NaN; else Progress = 100; } }

        /// <summary>
        /// The branches are tested in order. A URL containing .msp but not .msi is applied as a
        /// patch; any URL containing .msi is installed as a package. A URL ending in "/" + entry
        /// assembly name + ".exe", compared case-insensitively, is this program's own setup.
        /// Everything else runs LocalFile with Commandline. All four calls wait for the started
        /// process to exit.
        /// </summary>
        public void Install()
        {
            var AppName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            NoProgressValue = true;
            if (DownloadURL.Contains(".msp") && !DownloadURL.Contains(".msi"))
            {
                StartUsingService("msiexec.exe", "/update \"" + LocalFile + "\" " + Commandline, true);
                return;
            }
            if (DownloadURL.Contains(".msi"))
            {
                StartUsingService("msiexec.exe", "/package \"" + LocalFile + "\" " + Commandline, true);
                return;
            }
            // Example: with entry assembly "Tool", the URL ".../TOOL.exe" matches this branch,
            // because both sides are lowercased.
            if (DownloadURL.ToLower().EndsWith(("/" + AppName + ".exe").ToLower())) //Wir aktualisieren vom Updateserver aus
            {
                // With no known install location, the setup is told to install under Program
                // Files\<AppName>; otherwise it updates the existing path.
                if (String.IsNullOrWhiteSpace(InstalledPath))
                {
                    StartUsingService(LocalFile, "/Install:\"" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), AppName) + "\"", true);
                }
                else
                {
                    StartUsingService(LocalFile, "/Update:\"" + InstalledPath + "\"", true);
                }
                return;
            }
            StartUsingService(LocalFile, Commandline, true);
        }

        /// <summary>
        /// Process.SessionId is an int; the AND with uint.MaxValue widens it to long and keeps the
        /// low 32 bits before the cast. The value becomes the third service start argument.
        /// </summary>
        public static uint GetSessionID()
        {
            return (uint) (Process.GetCurrentProcess().SessionId & uint.MaxValue);
        }

        /// <summary>
        /// If starting the service throws, Service is set to null, so the same elevated local
        /// launch used when no such service exists runs instead. WaitForProcessExit makes either
        /// path block until the started program ends.
        /// </summary>
        public static void StartUsingService(string SPath, string Arguments, bool WaitForProcessExit)
        {
            var Service = ServiceController.GetServices().FirstOrDefault(x => x.ServiceName == "Priletra.service");
            if (Service != null) //Service läuft nur im System-Kontext
            {
                // Trim drops the trailing space when Arguments is null or empty.
                var CallString = (SPath + " " + Arguments).Trim();
                // The GUID without dashes makes each call's pipe name unique. The service receives
                // only this suffix, and the server below adds the fixed prefix.
                var PipeName = "Service" + Guid.NewGuid().ToString().Replace("-", "");

                // The pipe exists before the service is started, so the service can connect to it
                // right away. Only one server instance is allowed.
                using (var Pipe = new NamedPipeServerStream(@"Priletra.pipe." + PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.WriteThrough))
                { 
                    uint sessionId = GetSessionID();
                    // Start arguments reach the service only when it starts, so this polls every
                    // second until a previous run has stopped.
                    while (Service.Status != ServiceControllerStatus.Stopped)
                    {
                        System.Threading.Thread.Sleep(1000);
                        Service.Refresh();
                    }
                    try
                    {
                        Service.Start(new string[] { CallString, PipeName, sessionId.ToString() });
                    }
                    catch
                    {
                        Service = null;
                    }
                    if (Service != null) //Aufruf erfolgreich übergeben
                    {
                        // Handshake: the service's first line is echoed back unchanged. Its next
                        // line is parsed as the id of the started process, and -1 means it could
                        // not start the program. A non-numeric line makes Int32.Parse throw.
                        var sr = new StreamReader(Pipe);
                        var sw = new StreamWriter(Pipe);
                        Pipe.WaitForConnection();
                        var Cmd = sr.ReadLine();
                        sw.WriteLine(Cmd);
                        sw.Flush();
                        // Blocks until the service has read the echoed line, before the process id
                        // is read.
                        Pipe.WaitForPipeDrain();
                        var PID = Int32.Parse(sr.ReadLine());
                        Pipe.Close();
                        if (PID == -1)
                            throw new SetAppException("Das Setup konnte nicht im Systemkontext gestartet werden. (Prozess-ID: -1)");
                        if (WaitForProcessExit)
                        {
                            try
                            {
                                // GetProcessById throws once no process has that id, so the empty
                                // catch is what ends this five-second polling loop.
                                while (Process.GetProcessById(PID) != null)
                                {
                                    System.Threading.Thread.Sleep(5000);
                                }
                            }
                            catch { } //Process ist nicht mehr aktiv;
                        }
                    }
                }
            }
            if (Service == null)
            {
                var p = new System.Diagnostics.Process();
                p.StartInfo.UseShellExecute = true;
                // runas works only with UseShellExecute set to true and asks for elevation. A
                // declined prompt or a missing file throws, and that is reported as a lack of
                // administrator rights.
                p.StartInfo.Verb = "runas";
                p.StartInfo.FileName = SPath;
                p.StartInfo.Arguments = Arguments;
                p.StartInfo.CreateNoWindow = false;
                try
                {
                    p.Start();
                    if (WaitForProcessExit)
                        p.WaitForExit();
                }
                catch (Exception)
                {
                    throw new SetAppException("Das Setup benötigt Administratorrechte. Bitte wenden Sie sich an Ihren Administrator.");
                }
            }
        }

        /// <summary>
        /// Matches headers such as "bytes 500-999/1000". Only the From group is read, which gives a
        /// resume offset of 500.
        /// </summary>
        [XmlIgnore]
        private static Regex ContentRangeRegEx = new Regex("^bytes (?<From>[0-9]*)-(?<To>([0-9]*)/(?<Size>)[0-9]*)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Sets the TLS protocols for the whole process and attaches the certificate callback and
        /// proxy to this request. Example: Size 1000 and a 400-byte local file send a range
        /// starting at byte 400. A length of 0, a length of Size or more, or a null Size requests
        /// the whole file.
        /// </summary>
        private System.Net.WebResponse GetResponse(string DownloadURL, long FileLength)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            //https://support.microsoft.com/en-us/kb/3140245 schaltet TLS 1.1 und 1.2 an
            var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(DownloadURL);
            req.ServerCertificateValidationCallback += CheckSslCertificate;
            req.Proxy = MainViewModel.GetProxy();
            if (FileLength > 0 && FileLength < Size)
            {
                req.AddRange(FileLength);
            }
             
            return req.GetResponse();
        }

        /// <summary>
        /// Accepts at once when there are no policy errors. Otherwise Dispatcher.Invoke blocks
        /// until the UI thread has the user's decision, so the callback can return it.
        /// </summary>
        private bool CheckSslCertificate(object Sender, X509Certificate Certificate, X509Chain Chain, System.Net.Security.SslPolicyErrors SslPolicyErrors)
        {
            if (SslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;
            return (bool)System.Windows.Application.Current.Dispatcher.Invoke(new CheckSslCertificateSyncDelegate(CheckSslCertificateUiThread), System.Windows.Threading.DispatcherPriority.Normal, Sender, Certificate, Chain, SslPolicyErrors);
        }

        private delegate bool CheckSslCertificateSyncDelegate(object Sender, X509Certificate Certificate, X509Chain Chain, System.Net.Security.SslPolicyErrors SslPolicyErrors);

        /// <summary>
        /// Collects a reason for each policy flag plus every chain status entry and shows them with
        /// the certificate details. Yes opens the certificate viewer and shows the dialog again, No
        /// accepts the connection, and Cancel refuses it.
        /// </summary>
        private bool CheckSslCertificateUiThread(object Sender, X509Certificate Certificate, X509Chain Chain, System.Net.Security.SslPolicyErrors SslPolicyErrors)
        {
            // For an HttpWebRequest the sender is the request itself; its address supplies the
            // host name shown in the message.
            var req = (System.Net.HttpWebRequest)Sender;
            var ErrorsStrings = new List<string>();
            if (SslPolicyErrors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable))
                ErrorsStrings.Add("Das Zertifikat ist nicht verfügbar.");
            if (SslPolicyErrors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch))
                ErrorsStrings.Add("Das Zertifikat (" + Certificate.Subject + ") wurde nicht für die angeforderte Adresse (" + req.Address.Host + ") ausgestellt.");
            if (SslPolicyErrors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors))
                ErrorsStrings.Add("Die Zertifikats(ketten)prüfung verursachte einen Fehler (ChainStatus leer).");
            if (Chain.ChainStatus != null && Chain.ChainStatus.Any())
            {
                foreach (var Stat in Chain.ChainStatus)
                {
                    ErrorsStrings.Add(Stat.StatusInformation);
                }
            }
            
            var Msg = String.Format("Bei der Prüfung des SSL-Zertifikats für die Echtheitsprüfung und Verbindungsverschlüsselung sind Fehler aufgetreten. Dies kann daher rühren, das der Server '{0}' ein fehlerhaftes Zertifikat bereitstellt, was jedoch unwahrscheinlich ist. Weiterhin besteht die Möglichkeit, dass eine Schutzsoftware oder ein Proxyserver die SSL-Verbindung stört. Es kann aber auch sein, dass eine Schadsoftware die Verbindung zu einem falschen Server umleitet.<br/><br/>Folgende(r) Fehler wurde(n) gemeldet:<br />{1}<br/><br/><u>Zertifikat</u><br/>Seriennummer: {2}<br/>Gültigkeit: {3} bis {4}<br/>Ausgestellt für: {5}<br/>Hash: {6}<br/><br/>Lassen Sie diese Angaben von einer Fachkraft prüfen und klicken Sie nur auf \"Risiko akzeptieren\", wenn Sie dieser Verbindung vertrauen. Brechen Sie im Zweifelsfall den Vorgang ab.<br/>Diese Meldung kann mehrfach erscheinen.<br/> ", req.Address.Host, String.Join("<br/>", ErrorsStrings), Certificate.GetSerialNumber(), Certificate.GetEffectiveDateString(), Certificate.GetExpirationDateString(), Certificate.Subject, Certificate.GetHashCode());
          
            Msg = Msg + "<br><br>Klicken Sie auf \"Ja\", wenn Sie das Zertifikat sehen möchten, \"Nein\", wenn Sie das Risiko akzeptieren möchten und \"Abbrechen\", um den Vorgang abzurechen."; 
            while (true)
            {
                var Answer = MessageBox.Show(Msg, "Unsichere Verbindung", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                if (Answer == MessageBoxResult.Cancel)
                    break;
                if (Answer == MessageBoxResult.No)
                    return true;
                if (Answer == MessageBoxResult.Yes)
                {
                    // The viewer gets the main window's handle as its owner.
                    var hwnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                    X509Certificate2UI.DisplayCertificate(new X509Certificate2(Certificate), hwnd);
                }
            }
            return false;
        }

        /// <summary>
        /// Writes into LocalFile if it is set, else into a new temp file. FileMode.Open needs an
        /// existing file, and GetTempFileName creates one that is empty. The file's current length
        /// sets the resume point.
        /// </summary>
        public void Download()
        {
            Progress = 0;
            var LocalFile = this.LocalFile ?? Path.GetTempFileName();
            using (var OutStream = new FileStream(LocalFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                System.Net.WebResponse Resp = null;
                // When a second URL exists, any error from the first is swallowed, and a null or
                // empty response moves on to the second. Errors from the second URL propagate.
                if (String.IsNullOrWhiteSpace(DownloadURL2))
                {
                    Resp = GetResponse(DownloadURL, OutStream.Length);
                }
                else
                {
                    try
                    {
                        Resp = GetResponse(DownloadURL, OutStream.Length);
                    }
                    catch (Exception)
                    {
                    }
                    if (Resp == null || Resp.ContentLength == 0) //Failover
                    {
                        Resp = GetResponse(DownloadURL2, OutStream.Length);
                    }
                }             
                if (Resp == null || Resp.ContentLength == 0)
                {
                    throw new Exception("Das Update wurde fehlerhaft runtergeladen (Dateigröße = 0 Byte)");
                }
                var InStream = Resp.GetResponseStream();

                // Without a Content-Range header the server sent the whole file, so writing starts
                // again at 0 over the partial data.
                int Offset = 0;
                var ContentRange = Resp.Headers.Get("Content-Range");
                if (!String.IsNullOrWhiteSpace(ContentRange))
                {
                    var CRMatch = ContentRangeRegEx.Match(ContentRange);
                    if (CRMatch.Success && CRMatch.Groups["From"].Success && CRMatch.Groups["From"].Length > 0)
                        Offset = Int32.Parse(CRMatch.Groups["From"].Value);
                }
                OutStream.Position = Offset;
                // Reads at most 1 MiB per call. The final Read returns 0, writes nothing and ends
                // the loop.
                var Buffer = new byte[1048576+1];
                int len;
                do
                {
                    len = InStream.Read(Buffer, 0, 1048576);
                    OutStream.Write(Buffer, 0, len);
                    // Integer division truncates before the conversion to double: Size 1000 at
                    // position 333 gives 100*333/1000 = 33.
                    Progress = Size.HasValue ? ((100*OutStream.Position)/Size).Value : double.NaN;
                } while (len > 0);
            }
            // Uses the local path, not the property. Example: "tmpAB12.tmp" with a URL ending
            // ".msi" becomes "tmpAB12.msi". File.Move throws if that name already exists.
            var NewPathWithExtension = LocalFile.Replace(".tmp", DownloadURL.Substring(DownloadURL.LastIndexOf('.')));
            File.Move(LocalFile, NewPathWithExtension);
            this.LocalFile = NewPathWithExtension;
        }

        /// <summary>
        /// Runs only while RegistryCondition is empty. The helper receives Commandline by ref, and
        /// whatever it leaves there is stored back.
        /// </summary>
        public void ExtractVersionCheckPath()
        {
            if (string.IsNullOrEmpty(RegistryCondition))
            {
                var cmd = Commandline;
                RegistryCondition = UpdateEntryViewModel.ExtractVersionCheckPath(ref cmd, true);
                Commandline = cmd;
            }
        }

        public string RegistryCondition { get; set; }
    }
}
