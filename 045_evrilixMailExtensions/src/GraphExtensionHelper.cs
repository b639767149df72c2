/*
 * Bridges a COM-style mail interface (IMXMail, IMXMailConnection and their enumerators) to
 * Microsoft Graph sending, using an MSALMailSender instance that callers hold and pass by ref.
 * Connect creates that sender and sets up the connection; SendMail turns one mail into Graph data,
 * builds or reuses the Graph client, sends, and then disposes the sender; Disconnect disposes it
 * on its own. Before each stage a state is pushed onto the sender's StateInfoMain stack and popped
 * afterwards, so when a stage throws its state stays on top and ProcessException turns it into a
 * prefixed error text for the connection. The enumeration helpers copy recipients, bodies and
 * attachments out of the COM enumerators into lists, writing body contents to temp files, and
 * AddressString2Recipient turns an address string into a Graph Recipient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Win32;
using evrilix.Reporting;
using Microsoft.Identity.Client;
using Azure.Identity;
using evrilix.MailExtensions;
using Azure.Core.Diagnostics;

namespace evrilix.MailExtensions
{
    /// <summary>
    /// Static, so the cached debug level and the public settings fields below are shared by every
    /// caller in the process.
    /// </summary>
    static class GraphExtensionHelper
    {

#region data
        private static int _nDebugLevel = -1;
        /// <summary>
        /// Reads GraphProviderDebugLevel from the current user's registry key once and caches it;
        /// pass bUpdate true to read it again. If the key is missing, the cache stays -1, which is
        /// returned and causes a fresh read on the next call. A value not stored as an integer
        /// becomes 0 through the as int? cast, and any exception while reading also sets 0.
        /// </summary>
        public static int DebugLevel(bool bUpdate = false)
        {
            if (_nDebugLevel == -1 || bUpdate)
            {
                try
                {
                    var sk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\evrilix\\selratecLL");
                    if (sk != null)
                    {
                        _nDebugLevel = sk.GetValue("GraphProviderDebugLevel", 0) as int? ?? default(int);
                        sk.Close();
                    }
                }
                catch { _nDebugLevel = 0; }
            }
            return _nDebugLevel;
        }

        /// <summary>
        /// When true, ProcessException reports the outer exception's HResult and its full ToString
        /// text, including the stack and inner exceptions, instead of only the inner exception's
        /// HResult and message.
        /// </summary>
        public static bool _bShowFullExceptionMessage = false;
        public static uint  _nDelaySendMS = 0;
        public static uint _nDelayMaxRetry = 0;
        // Graph's address (e.g. http://127.0.0.1:PORT/v1.0); without the setting the client's own, graph.microsoft.com
        public static string GraphBaseUrl => Environment.GetEnvironmentVariable("GRAPH_URL");
#endregion

// helper
        public static void TryEnableModernTlsSupport ()
        {
            // may be necessary for some older .NET installations to enable TLS 1.2 support
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
        /// <summary>
        /// Builds the error text for a failed stage and returns it, and if connection is given also
        /// passes it with an HResult to SetExternalError. By default the HResult and message come
        /// from the inner exception when there is one. Example: a failure inside MS.Connect leaves
        /// Connecting on top of the stack, so the text starts with the Could not establish
        /// connection line, then a code line with that enum's integer value, then the exception
        /// message.
        /// </summary>
        public static string ProcessException(IMXMailConnection connection, Exception ex, ref MSALMailSender MS)
        {
            int nExcHR = ex.InnerException != null ? ex.InnerException.HResult : ex.HResult;
            string sExcMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            if (_bShowFullExceptionMessage == true)
            {
                nExcHR = ex.HResult;
                sExcMessage = ex.ToString();
            }
            string sMainMessage = "";

            // Peek, not Pop, so the stage state stays on the stack. With no sender, an empty stack
            // or a state not listed below, the text is only the exception message.
            if (MS != null && MS.StateInfoMain.Count > 0)
            {
                int errorCode = 0;
                const string errorMessage = "selratecError: ";
                const string errorCodeName = "selratecErrorCode: ";

                // The reported code is the integer value of the top state, which is the stage that
                // was entered but not popped because it threw.
                errorCode = (int)MS.StateInfoMain.Peek();
                switch (MS.StateInfoMain.Peek())
                {
                    case MSALMailSender.EExceptionStateInfoMain.InitConnection:
                        sMainMessage = errorMessage + "Could not initialize connection" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.Connecting:
                        sMainMessage = errorMessage + "Could not establish connection" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.Dispose:
                        sMainMessage = errorMessage + "Cleanup failure" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.InitMail:
                        sMainMessage = errorMessage + "Could not initialize mail data" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.CreateGraphServiceClient:
                        sMainMessage = errorMessage + "Graph initialization failure" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.SendGraphMessage:
                    case MSALMailSender.EExceptionStateInfoMain.UpdateDraftMail:
                    case MSALMailSender.EExceptionStateInfoMain.SendDraftMail:
                        sMainMessage = errorMessage + "Could send graph message" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.UploadAttachments:
                        sMainMessage = errorMessage + "Attachment upload failure" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.CheckConnectionMessagesAccess:
                        sMainMessage = errorMessage + "Failed to access mailbox of " + MS.GetUserKey() + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.CreateDraftMail:
                        // This case alone uses the "Custom:" and "CustomCode:" prefixes instead of
                        // the selratec prefixes, so text that searches for "selratecError" will
                        // not find it.
                        sMainMessage = "Custom: Failed to create draft mail in mailbox of " + MS.GetUserKey() + "\r\n";
                        sMainMessage = sMainMessage + "CustomCode: " + errorCode.ToString() + "\r\n";
                        break;
                    case MSALMailSender.EExceptionStateInfoMain.AcquireTokenInteractive:
                        sMainMessage = errorMessage + "Could not acquire token interactive" + "\r\n";
                        sMainMessage = sMainMessage + errorCodeName + errorCode.ToString() + "\r\n";
                        break;
                    default:
                        break;
                }
            }
            // Any stage text comes first, and the exception text follows on the next line because
            // each stage line ends with CRLF.
            sMainMessage = sMainMessage + sExcMessage;
            if (connection != null)
            {
                connection.SetExternalError(nExcHR, sMainMessage);
            }
            return sMainMessage;
        }
        /// <summary>
        /// Always replaces whatever MS held with a new sender, so the caller's reference points to
        /// it even when a later step fails. On failure the error is reported through
        /// ProcessException and false is returned instead of throwing. InitConnection runs before
        /// Connect on the same sender.
        /// </summary>
        public static bool Connect(IMXMailConnection connection, ref MSALMailSender MS)
        {
            bool bRes = true;
            try
            {
                MS = new MSALMailSender();
                // Push before and pop after each call; if the call throws, the pop is skipped and
                // this state stays on top for ProcessException.
                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.InitConnection, connection);
                MS.InitConnection(connection);
                MS.SafePopStateInfoMain(connection);

                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.Connecting, connection);
                MS.Connect();
                MS.SafePopStateInfoMain(connection);
            }
            catch (Exception ex)
            {
                ProcessException(connection, ex, ref MS);
                bRes = false;
            }
            return bRes;
        }
        /// <summary>
        /// Disposes the sender given by ref but does not set MS to null. A null MS makes the first
        /// call throw; that exception is caught and reported with only the bare exception message,
        /// and false is returned.
        /// </summary>
        public static bool Disconnect(IMXMailConnection connection, ref MSALMailSender MS)
        {
            bool bRes = true;
            try
            {
                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.Dispose, null);
                MS.Dispose();
                MS.SafePopStateInfoMain(null);
            }
            catch (Exception ex)
            {
                ProcessException(connection, ex, ref MS);
                bRes = false;
            }
            return bRes;
        }
        /// <summary>
        /// Expects a sender set up by Connect. The steps run in order: load the mail into the
        /// sender, create the Graph client, send, then dispose the sender, so the sender is
        /// disposed here after a successful send as well. If any step throws, the later steps,
        /// Dispose included, are skipped and false is returned.
        /// </summary>
        public static bool SendMail(IMXMailConnection connection, IMXMail mail, ref MSALMailSender MS)
        {
            bool bRes = true;
            try
            {
            // => Prepare mail data for Graph
                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.InitMail, null);
                MS.InitMail(mail);
                MS.SafePopStateInfoMain(null);

            // Graph
                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.CreateGraphServiceClient, null);
                // The Graph client is created once per sender, using the token credential from
                // MS.Auth, and kept in _GSC; later calls with the same sender reuse it.
                if (MS._GSC == null)
                {
                    MS._GSC = new GraphServiceClient(MS.Auth(), GraphBaseUrl);
                }
                MS.SafePopStateInfoMain(null);

                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.SendGraphMessage, null);
                MS.SendGraphMessage(MS._GSC);
                MS.SafePopStateInfoMain(null);

            // Cleanup
                MS.SafePushStateInfoMain(MSALMailSender.EExceptionStateInfoMain.Dispose, null);
                MS.Dispose();
                MS.SafePopStateInfoMain(null);
            }
            catch (Exception ex)
            {
                ProcessException(connection, ex, ref MS);
                bRes = false;
            }
            return bRes;
        }
#region LL
        /// <summary>
        /// Maps sKey to one of the mail's address enumerators. The comparison is exact and
        /// case-sensitive, so any other key, or a null mail, gives an empty list. Entries come back
        /// in enumerator order, with duplicates kept.
        /// </summary>
        public static List<string> EnumMailStringList(string sKey, IMXMail mail)
        {
            var rsl = new List<string>();
            if (mail != null)
            {
                object enumobj = null;
                if (sKey == "recipients")
                    mail.EnumRecipients(out enumobj);
                else if (sKey == "recipientsCC")
                    mail.EnumCcRecipients(out enumobj);
                else if (sKey == "recipientsBCC")
                    mail.EnumBccRecipients(out enumobj);
                else if (sKey == "replyTo")
                    mail.EnumReplyTo(out enumobj);

                if (enumobj != null)
                {
                    // IEnumString.Next returns 0 (S_OK) only when the requested single item was
                    // fetched, so the loop ends at the first non-zero result. Fetching one item at
                    // a time allows IntPtr.Zero for the fetched-count pointer, and the one-slot
                    // array is reused for every item.
                    var eenum = enumobj as IEnumString;
                    eenum.Reset();
                    string[] arr = new string[1];
                    while (eenum.Next(1, arr, IntPtr.Zero) == 0)
                    {
                        rsl.Add(arr[0]);
                    }
                }
            }
            return rsl;
        }

        /// <summary>
        /// Holds one mail body: the source interface, a fresh Guid to tell bodies apart, type and
        /// charset data, header entries, and the temp file holding the body contents.
        /// </summary>
        public class BodyInfo
        {
            public IMXMailBody _mailBodyMX = null;
            public Guid _sourceGuid = Guid.Empty;
            public string _bodyType = "";
            public string _charsetName = "";
            public int _codepage = 0;
            public int _charset = 0;
            public string _tempfilename;
            public Dictionary<string, string> _headerEntries = null;
            /// <summary>
            /// EnumMailBodies replaces the case-insensitive dictionary made here with the one
            /// QueryHeaderInfo returns, so lookups there follow that dictionary's comparer.
            /// </summary>
            public BodyInfo()
            {
                var comp = System.StringComparer.OrdinalIgnoreCase;
                _headerEntries = new Dictionary<string, string>(comp);
            }
        }
        /// <summary>
        /// MS must not be null, since header lookup and temp file bookkeeping go through it. For
        /// each body, this records the type and charset, gets headers from MS, writes the contents
        /// to a new temp file, and registers that file with MS through AddToTempfiles.
        /// </summary>
        public static List<BodyInfo> EnumMailBodies(IMXMail mail, MSALMailSender MS)
        {
            var rsl = new List<BodyInfo>();
            if (mail != null)
            {
                object enumobj = null;
                mail.EnumBodies(out enumobj);
                if (enumobj != null)
                {
                    var eenum = enumobj as IMXEnumMailBody;
                    int nfetched = 0;
//// iterate
                    object mailbodyobj = null;
                    // Next returns 0 while a body was fetched; nfetched is not read.
                    while (eenum.Next(1, out mailbodyobj, out nfetched) == 0)
                    {
                        var mailbody = (IMXMailBody)mailbodyobj;
                        var bodyinfo = new BodyInfo();

                        // A new Guid per body, so two bodies with identical content still get
                        // distinct identifiers.
                        bodyinfo._sourceGuid = Guid.NewGuid();
                        bodyinfo._mailBodyMX = mailbody;
                        mailbody.GetType(out bodyinfo._bodyType);
                        mailbody.GetCharset(out bodyinfo._charsetName, out bodyinfo._codepage, out bodyinfo._charset);

                        bodyinfo._headerEntries = MS.QueryHeaderInfo(mailbody);

                        // GetTempFileName creates an empty file, and OpenWrite opens that file, so
                        // the body contents are written from its start. The stream is closed
                        // before the path is registered, which flushes the data to disk first.
                        bodyinfo._tempfilename = Path.GetTempFileName();
                        var fs = File.OpenWrite(bodyinfo._tempfilename);
                        var sw = new StreamWrapper(fs);
                        mailbody.GetContents(sw);
                        fs.Close();
                        MS.AddToTempfiles(bodyinfo._tempfilename);


                        rsl.Add(bodyinfo);
                    }
                }
            }
            return rsl;
        }

        /// <summary>
        /// Accepts either a body or a whole mail. A source that is both is treated as a body
        /// because that cast is tried first. Anything else, or null, gives an empty list. The
        /// attachment interfaces are returned as they come, without reading their data.
        /// </summary>
        public static List<IMXMailAttachment> EnumAttachments<T>(T source)
        {
            var rsl = new List<IMXMailAttachment>();
            if (source != null)
            {
                object enumobj = null;
                var SourceBody = source as IMXMailBody;
                var SourceMail = source as IMXMail;

                if (SourceBody != null)
                {
                    SourceBody.EnumAttachments(out enumobj);
                }
                else if (SourceMail != null)
                {
                    SourceMail.EnumAttachments(out enumobj);
                }
                if (enumobj != null)
                {
                    var eenum = enumobj as IMXEnumMailAttachment;
                    int nfetched = 0;
                    //// iterate
                    object mailattobj = null;
                    while (eenum.Next(1, out mailattobj, out nfetched) == 0)
                    {
                        rsl.Add((IMXMailAttachment)mailattobj);

                    }
                }
            }
            return rsl;
        }
        /// <summary>
        /// Per-attachment record with the same case-insensitive header dictionary as BodyInfo, plus
        /// a Guid, name and temp file fields; its remaining members come from AttachmentItem.
        /// </summary>
        public class AttachmentInfo : AttachmentItem
        {
            public Guid _sourceGuid = Guid.Empty;
            public string _name;
            public string _contentIDOrg;
            public Dictionary<string, string> _headerEntries = null;
            public string _tempfilename;
            public long _fileSize = 0;
            public AttachmentInfo()
            {
                var comp = System.StringComparer.OrdinalIgnoreCase;
                _headerEntries = new Dictionary<string, string>(comp);
            }
        }
#endregion LL


#region GraphMessage

        /// <summary>
        /// The regex is built anew on each call, and RightToLeft makes the engine match from the
        /// end of the input. Name and address go into the Graph EmailAddress exactly as matched,
        /// with no further trimming or checking. A null input makes Matches throw
        /// ArgumentNullException, which is not caught here.
        /// </summary>
        public static Recipient AddressString2Recipient(string sFQAdress)
        {
            string name = "";
            string address = "";
            Regex rx = new Regex(@"^\s*(.+)\s*(<\s*(.+)\s*>)*$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            var matches = rx.Matches(sFQAdress);
            // The anchored pattern yields one match: group 1 holds the name, group 3 the address in
            // angle brackets. Without brackets the whole input is the address, with an empty name.
            if (matches.Count == 1 && matches[0].Groups[3].Success)
            {

                address = matches[0].Groups[3].Value;
                name = matches[0].Groups[1].Value;
            }
            else
            {
                address =   sFQAdress;
                name = "";
            }

            Recipient rsl = null;
            var emailAddress = new EmailAddress();
            emailAddress.Address = address;
            emailAddress.Name = name;
            rsl = new Recipient() { EmailAddress = emailAddress };

            return rsl;
        }

   
#endregion


    }
}
