/*
 * Drives a remote-support provider's conference API and launches its session programs. Each
 * Simple* operation comes in two forms: one fills a request with the license constants and the
 * caller's values, the other creates the matching transaction and awaits its Send. A created,
 * updated or regenerated conference response carries URLs; StartMasterSession and
 * StartClientSession pass one of them to StartSession, which downloads the file it points to into
 * a temp subfolder and runs it. Conferences are addressed by the Guid a creation response returns,
 * so creation comes before update, regenerate, state query, terminate or delete.
 */
using Raldero.RemoteSupport.Providers.FastViewer;
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Raldero.RemoteSupport.Providers
{
	public class FastViewerClient : IRemoteSupportProvider
	{
		public const string DefaultDownloadClient = "https://remote.support.example/client/Priletra.support.client.exe";
        /// <summary>
        /// Static rather than const, so it can be reassigned at run time.
        /// </summary>
        public static string EndpointAddress = "https://remote.support.example:5100/xmlrpcsecure";
        public const string EndpointAddressInternal = "https://192.168.10.128:5100/xmlrpcsecure";
        /// <summary>
        /// Every convenience overload copies these two constants into LicenseNr and LicensePassword
        /// of its request.
        /// </summary>
        public const string LicenseNo = "YOUR_LICENSE_NUMBER";
        public const string LicenseSec = "YOUR_LICENSE_PASSWORD";
		public string ProviderName => "FastViewer";
		/// <summary>
		/// Builds a new Version instance on every read.
		/// </summary>
		public Version Version => new Version("3.20.0061");

		public async Task<CreateSessionResponse> CreateSession(CreateSessionRequest SessionData)
        {
            await Task.CompletedTask;
            return null;
        }

        /// <summary>
        /// Takes the master URL from a creation response; a null response throws a
        /// NullReferenceException before any download starts.
        /// </summary>
        public async Task<Process> StartMasterSession(SimpleCreateConferenceResponse session)
        {
            return await StartSession(session.masterUrl);
		}

		/// <summary>
		/// Same as StartMasterSession but launches the participant URL.
		/// </summary>
		public async Task<Process> StartClientSession(SimpleCreateConferenceResponse session)
		{
			return await StartSession(session.participantUrl);
		}

		/// <summary>
		/// Downloads first, then starts the saved file; EnableRaisingEvents lets the caller react
		/// to the returned process's Exited event.
		/// </summary>
		public async Task<Process> StartSession(string Address)
		{
            string executableLocation = await DownloadFile(Address);
			Process sessionProcess = new Process() { StartInfo = new ProcessStartInfo(executableLocation), EnableRaisingEvents = true };
			sessionProcess.Start();
			return sessionProcess;
		}

		private async Task<string> DownloadFile(string address)
		{
			// Keeps the text after the last slash as the file name, e.g. an address ending in
			// /client/setup.exe gives setup.exe.
			string FileName = Path.GetFileName(address.Split('/').Last());
            HttpClient client = new HttpClient();

            // All downloads share one subfolder of the user's temp directory, created on first
            // use.
            string downloadFolder = Path.Combine(Path.GetTempPath(), "Priletra.RemoteSupportFiles");
            if (!Directory.Exists(downloadFolder))
                Directory.CreateDirectory(downloadFolder);

            FileName = Path.Combine(downloadFolder, FileName);

			string originalName = FileName;
            int n = 0;
			// An existing file is deleted so the fresh download replaces it; if deletion throws,
			// for instance because an earlier copy is still running, a counter suffix is built
			// from originalName: setup.exe, then setup-1.exe, then setup-2.exe, each tried the
			// same way until a free or deletable name is found.
			while (File.Exists(FileName))
			{

                try { 
					File.Delete(FileName); 
				}
				catch
				{
					n++;
					FileName = originalName.Replace(".exe", $"-{n}.exe");
                }
			}

			// The whole file is read into memory before writing; a failed request throws from
			// GetByteArrayAsync and nothing is written.
			var data = await client.GetByteArrayAsync(address);
			File.WriteAllBytes(FileName, data);

			return FileName;
		}

		/// <summary>
		/// Defaults are a 30 duration, 2 participants, no password and a start of now; Type and
		/// SessionID keep their default 0.
		/// </summary>
		public async Task<SimpleCreateConferenceResponse> SimpleCreateConference(
			string Theme, 
			int Duration = 30, 
			int NumberParticipants = 2,
			string? SessionPassword = null,
			DateTime StartTime = default(DateTime))
		{
            // StartTime is sent in UTC, and an unset value becomes the current local time first;
            // e.g. 14:00 local at UTC+2 is sent as 12:00, and a value of Kind Unspecified is
            // treated as local.
            SimpleCreateConferenceRequest request = new SimpleCreateConferenceRequest()
            {
				LicenseNr = LicenseNo,
				LicensePassword = LicenseSec,
				Duration = Duration,
				NumberParticipants = NumberParticipants,
				SessionPassword = SessionPassword,
				StartTime = (StartTime == default(DateTime) ? DateTime.Now : StartTime).ToUniversalTime(),
				Theme = Theme
            };

            return await SimpleCreateConference(request);
        }

		/// <summary>
		/// Sends the caller's request unchanged; license fields are only filled in by the
		/// convenience overload.
		/// </summary>
		public async Task<SimpleCreateConferenceResponse> SimpleCreateConference(SimpleCreateConferenceRequest SessionData)
		{
			SimpleCreateConference request = new SimpleCreateConference();
			return await request.Send(SessionData);
		}

        /// <summary>
        /// Same defaults and UTC conversion as SimpleCreateConference, plus the Guid of the
        /// conference to change; because the request inherits every creation field, all of them are
        /// sent again.
        /// </summary>
        public async Task<SimpleUpdateConferenceResponse> SimpleUpdateConference(
	        Guid Guid,
            string Theme, 
	        int Duration = 30, 
	        int NumberParticipants = 2,
	        string? SessionPassword = null,
	        DateTime StartTime = default(DateTime))
        {
	        SimpleUpdateConferenceRequest request = new SimpleUpdateConferenceRequest()
	        {
		        LicenseNr = LicenseNo,
		        LicensePassword = LicenseSec,
		        Guid = Guid,
		        Duration = Duration,
		        NumberParticipants = NumberParticipants,
		        SessionPassword = SessionPassword,
		        StartTime = (StartTime == default(DateTime) ? DateTime.Now : StartTime).ToUniversalTime(),
		        Theme = Theme
	        };

	        return await SimpleUpdateConference(request);
        }

        /// <summary>
        /// The response derives from the creation response, so its URLs can feed StartMasterSession
        /// or StartClientSession.
        /// </summary>
        public async Task<SimpleUpdateConferenceResponse> SimpleUpdateConference(SimpleUpdateConferenceRequest SessionData)
        {
	        SimpleUpdateConference request = new SimpleUpdateConference();
	        return await request.Send(SessionData);
        }

        /// <summary>
        /// Fills the license constants and the Guid, then awaits the request-based overload; the
        /// delete, state and terminate wrappers below follow the same pattern.
        /// </summary>
        public async Task<SimpleRegenerateConferenceResponse> SimpleRegenerateConference(Guid Guid)
        {
	        SimpleRegenerateConferenceResponse response = await SimpleRegenerateConference(new SimpleRegenerateConferenceRequest()
	        {
		        LicenseNr = LicenseNo,
		        LicensePassword = LicenseSec,
		        Guid = Guid
	        });
	        return response;
        }

        /// <summary>
        /// Regeneration also returns a creation-style response, so its URLs can be launched like
        /// those from SimpleCreateConference.
        /// </summary>
        public async Task<SimpleRegenerateConferenceResponse> SimpleRegenerateConference(SimpleRegenerateConferenceRequest SessionData)
        {
	        SimpleRegenerateConference request = new SimpleRegenerateConference();
	        return await request.Send(SessionData);
        }

        public async Task<SimpleDeleteConferenceResponse> SimpleDeleteConference(Guid Guid)
        {
	        SimpleDeleteConferenceResponse response = await SimpleDeleteConference(new SimpleDeleteConferenceRequest()
	        {
		        LicenseNr = LicenseNo,
		        LicensePassword = LicenseSec,
		        Guid = Guid
	        });
	        return response;
        }

        public async Task<SimpleDeleteConferenceResponse> SimpleDeleteConference(SimpleDeleteConferenceRequest SessionData)
        {
	        SimpleDeleteConference request = new SimpleDeleteConference();
	        return await request.Send(SessionData);
        }

        public async Task<SimpleGetConferenceStateResponse> SimpleGetConferenceState(Guid Guid)
        {
	        SimpleGetConferenceStateResponse response = await SimpleGetConferenceState(new SimpleGetConferenceStateRequest()
	        {
		        LicenseNr = LicenseNo,
		        LicensePassword = LicenseSec,
		        Guid = Guid
	        });
	        return response;
        }

        /// <summary>
        /// The returned conferenceState is a raw integer that the caller interprets.
        /// </summary>
        public async Task<SimpleGetConferenceStateResponse> SimpleGetConferenceState(SimpleGetConferenceStateRequest SessionData)
        {
	        SimpleGetConferenceState request = new SimpleGetConferenceState();
	        return await request.Send(SessionData);
        }

        public async Task<SimpleTerminateConferenceResponse> SimpleTerminateConference(Guid Guid)
        {
	        SimpleTerminateConferenceResponse response = await SimpleTerminateConference(new SimpleTerminateConferenceRequest()
	        {
		        LicenseNr = LicenseNo,
		        LicensePassword = LicenseSec,
		        Guid = Guid
	        });
	        return response;
        }

        public async Task<SimpleTerminateConferenceResponse> SimpleTerminateConference(SimpleTerminateConferenceRequest SessionData)
        {
            SimpleTerminateConference request = new SimpleTerminateConference();
	        return await request.Send(SessionData);
        }
    }
}
