/*
 * Wraps a REST web service in a WebClient subclass. The constructor turns a Connection into
 * authorization, user agent and Accept headers that are kept on the instance, so each request
 * created through GetWebRequest carries them. SendRequest builds the URL and can ask for
 * compression. It decompresses gzip or deflate replies and returns text, and the GET wrappers and
 * list parsers are built on it. Downloads use the event-based DownloadDataAsync, and uploads post
 * a multipart body whose answer is parsed per file. Two flags allow one download and one upload at
 * a time per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using Priletra.renvaren.Models;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Priletra.renvaren
{
    public class Client : WebClient
	{

		#region variables
		/// <summary>
		/// Supplies the base address, provider name and credentials, which the constructor and
		/// every URL build read.
		/// </summary>
		private readonly Connection Connection;
		/// <summary>
		/// Set by GetDownloadAsync and cleared in OnDownloadDataCompleted. The wait loop in
		/// GetDownloadAsync spins on it.
		/// </summary>
		private bool IsDownloading = false;
		/// <summary>
		/// Blocks a second PostUploadAsync on the same instance until the first one has received
		/// its response or failed.
		/// </summary>
		private bool IsUploading = false;

		//Converts a SecureString in memory into a regular string
		//Note that this introduces System.String and you should zero this as soon
		//as possible. The unmanaged copy is zeroed in the finally block, but System.String is immutable
		//and we all know how well zeroing works with immutables.
		public string ConvertToUnsecureString(System.Security.SecureString SecurePassword)
		{
			if (SecurePassword == null)
				throw new ArgumentNullException("SecurePassword");

			IntPtr unmanagedString = IntPtr.Zero;
			try
			{
				// The secret is first copied into an unmanaged Unicode buffer. The finally block
				// zero-frees that buffer even when the string conversion throws.
				unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(SecurePassword);
				return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
			}
		}

		/// <summary>
		/// Each match covers one answer line starting with "You": either a success or a failure for
		/// a file name, with an optional " =&gt; " error. Singleline lets the lazy error text span
		/// line breaks. The error stops just before a line break followed by the next "You", or at
		/// the end of the answer.
		/// </summary>
		private Regex AnswerLineRegEx = new Regex(
			@"You (?:(?<success>successfully upload [^ $]+)|(?<failed>failed to upload [^ $]+)) (?<filename>[^ \n\r]+)(?: => (?<Error>.+?))?(?=[\n\r]+You|$)", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase
			);
		#endregion

		public Client(Connection Connection)
		{
			this.Connection = Connection;

			// authorization
			var credentials = System.Text.Encoding.ASCII.GetBytes(Connection.Username + ":" + this.ConvertToUnsecureString(Connection.Password));
			// The credentials are "user:password" as ASCII bytes, Base64-encoded. For example,
			// user "u" and password "p" give "Basic dTpw".
			var authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));

			// product/version computer information
			var userAgent = new ProductInfoHeaderValue("Priletra.life.RenvaRenClient", Assembly.GetExecutingAssembly().GetName().Version.ToString());
			// accept type header
			var acceptAppJSON = new MediaTypeWithQualityHeaderValue("application/json");
			var acceptAppXML = new MediaTypeWithQualityHeaderValue("text/xml");
			var acceptText = new MediaTypeWithQualityHeaderValue("text/plain");

			Headers.Add(HttpRequestHeader.Authorization, authorization.ToString());
			Headers.Add(HttpRequestHeader.UserAgent, userAgent.ToString());
			// The three Accept adds append to one header, so every request advertises JSON, XML
			// and plain text.
			Headers.Add(HttpRequestHeader.Accept, acceptAppJSON.ToString());
			Headers.Add(HttpRequestHeader.Accept, acceptAppXML.ToString());
			Headers.Add(HttpRequestHeader.Accept, acceptText.ToString());
		}

		/// <summary>
		/// PreciseJobs-Service GET Request wrapper with System.Threading.Task async Task/await pattern.
		/// </summary>
		/// <param name="Method">http method (GET / PUT / POST)</param>
		/// <param name="UrlTemplate">relative url template e.g. OpenAds/schow/{user}</param>
		/// <returns>Answer from the PreciseJobs web service</returns>
		private async Task<string> SendRequest(string Method, string UrlTemplate)
		{
			var orgUri = new Uri(this.Connection.WebServiceAddressBE?.ToString() + UrlTemplate.Replace("{user}", this.Connection.ProviderBE));
			if (Settings.EnableHtmlCompression)
			{
				var encValueGZIP = new StringWithQualityHeaderValue("gzip");
				var encValueDEFALTE = new StringWithQualityHeaderValue("deflate");
				// 1. Accept-Encoding: Client: which encodings it knows
				var encPreset = this.Headers.GetValues("Accept-Encoding")?.Any(x => x == encValueGZIP.ToString());
				if (!(encPreset ?? false))
					this.Headers.Add(HttpRequestHeader.AcceptEncoding, encValueGZIP.ToString());

				encPreset = this.Headers.GetValues("Accept-Encoding")?.Any(x => x == encValueDEFALTE.ToString());
				if (!(encPreset ?? false))
					this.Headers.Add(HttpRequestHeader.AcceptEncoding, encValueDEFALTE.ToString());
			}

			// GetWebRequest applies the instance Headers, including any Accept-Encoding just set,
			// to the new request.
			var webRequest = base.GetWebRequest(orgUri);
			webRequest.Method = Method; // Required WebHeaderApp.WEBHEADER_METHOD_GET, WebHeaderApp.WEBHEADER_METHOD_POST or WebHeaderApp.WEBHEADER_METHOD_PUT

			WebResponse webResponse = await webRequest.GetResponseAsync();
			HttpWebResponse response = webResponse as HttpWebResponse;

			// Error statuses usually surface earlier as a WebException from GetResponseAsync. Any
			// other reply that is not 200 returns null.
			if (response.StatusCode == HttpStatusCode.OK)
			{
				byte[] buffer = null;
				
				var stream = response.GetResponseStream();
				var encoding = response.ContentEncoding;
				System.Console.WriteLine("Content encodings: " + string.Join(";", encoding));

				// 2. Content-Encoding: Server to client
				using (var bufferStream = new MemoryStream())
				{
					// The whole body is buffered and rewound first, so the decompressors read from
					// its start.
					await stream.CopyToAsync(bufferStream);
					bufferStream.Seek(0, SeekOrigin.Begin);
					using (var uncompressedStream = new MemoryStream())
					{
						// This is a substring test on the Content-Encoding header. Gzip wins when
						// both names appear, and with neither the raw bytes are returned.
						if (encoding?.Contains("gzip")==true)
						{
							await using (var compressedStream = new GZipStream(bufferStream, CompressionMode.Decompress))
							{
								await compressedStream.CopyToAsync(uncompressedStream);
								buffer = uncompressedStream.ToArray();
							}
						}
						else if (encoding?.Contains("deflate")==true)
						{
							await using (var compressedStream = new DeflateStream(bufferStream, CompressionMode.Decompress))
							{
								await compressedStream.CopyToAsync(uncompressedStream);
								buffer = uncompressedStream.ToArray();
							}
						}
						else
							buffer = bufferStream.ToArray();
					}
				}
				// The bytes are decoded as UTF-8, whatever charset the response declares.
				return Encoding.UTF8.GetString(buffer, 0, buffer.Length);
			}
			else return null;
		}

		internal async Task<String> GetVersion()
		{
			return await SendRequest("GET", "rest/version/schow/{user}");
		}

		internal async Task<string> GetLog()
		{
			return await SendRequest("GET", "rest/loging/log/{user}");
		}

		internal async Task<string> GetExceptions()
		{
			return await SendRequest("GET", "rest/loging/logExeption/{user}");
		}

		internal async Task<string> StartImportFiles()
		{
			return await SendRequest("GET", "rest/import/importFiles/{user}");
		}

		internal async Task<IEnumerable<TransferFile>> GetDownloadListAsync()
		{
			// If SendRequest returns null, the StringReader constructor throws
			// ArgumentNullException.
			var response = await SendRequest("GET", "rest/files/listDownloadFiles/{user}");

			List<TransferFile> List = new List<TransferFile> { };
			var lines = new StringReader(response);
			// The first line is discarded as a header, and every further line becomes one
			// TransferFile. "header\nA\nB" yields two entries, and an empty answer yields none.
			var line = lines.ReadLine();  // header
			while ((line = lines.ReadLine()) != null)
			{
				List.Add(new TransferFile(line));
			}
			return List;
		}

		internal async Task<IEnumerable<TransferFile>> GetUploadListAsync()
		{
			var response = await SendRequest("GET", "rest/files/listUploadFiles/{user}");

			List<TransferFile> List = new List<TransferFile> { };
			var lines = new StringReader(response);
			var line = lines.ReadLine();  // header
			while ((line = lines.ReadLine()) != null)
			{
				List.Add(new TransferFile(line));
			}
			return List;
		}

		internal async Task GetDownloadAsync(TransferFile File)
		{
			if (IsDownloading)
				throw new InvalidOperationException("Es ist bereits ein Download im Gange.");

			IsDownloading = true;
			// DownloadDataAsync returns at once. The file travels as user state so that
			// OnDownloadDataCompleted can store the bytes in it.
			DownloadDataAsync(new Uri(File.DownloadUrl), File);

			// wait until download eventhandler finished
			await Task.Run(() =>
			{
				// Spins on a pool thread until the completion handler clears IsDownloading, so the
				// await finishes only after the handler has run.
				do { } while (IsDownloading);
			});

			// ResponseHeaders holds the headers of the finished download's response.
			Console.WriteLine("Content media type is: " +
				ResponseHeaders[HttpResponseHeader.ContentType]);
		}

		protected override void OnDownloadDataCompleted(DownloadDataCompletedEventArgs e)
		{
			var file = (TransferFile)e.UserState;
			if (e.Error != null)
			{
				// The flag is cleared before rethrowing so that the wait loop in GetDownloadAsync
				// ends. That method then returns normally with SourceBuffer unchanged.
				IsDownloading = false;
				throw e.Error;
			}

			// Get the downloaded file data
			file.SourceBuffer = e.Result;

			IsDownloading = false;
			// The base call raises the DownloadDataCompleted event for any subscribers.
			base.OnDownloadDataCompleted(e);
		}


		internal async Task< Tuple<string, Dictionary<String, String>>> PostUploadAsync(TransferFile File)
		{
			// A single file goes through the list overload, so it shares the same upload guard and
			// answer parsing.
			Tuple<string, Dictionary<String, String>> result = await PostUploadAsync(new List<TransferFile> { File });
			return result;
		}

		private async Task<byte[]> CreateFormBufferAsync(IEnumerable<TransferFile> Files, string Boundary)
		{
			using (var formData = new System.Net.Http.MultipartFormDataContent(Boundary))
			{
				foreach (var File in Files)
				{
					// Each file becomes one part named "file", with its Name as the file name and
					// typed text/xml. The boundary passed in must match the one in the request's
					// Content-Type.
					var headers = new System.Net.Http.ByteArrayContent(File.SourceBuffer);
					headers.Headers.Add("Content-Type", "text/xml");
					headers.Headers.Add("Content-Length", File.SourceBuffer.Length.ToString());
					formData.Add(headers, "file", File.Name);
				}
				// Serializes all parts with their boundaries into one byte array, whose length
				// becomes the request's ContentLength.
				return await formData.ReadAsByteArrayAsync();
			}
		}

		public async Task<bool> GetImportAsync()
		{
			string apiRequestTemplate = "rest/import/importFiles/{user}";
			
			// Same URL build as SendRequest, but sent as a POST with no body. Returns true on 200,
			// and on any other status that gets this far it throws with the status code and
			// description.
			var orgUri = new Uri(this.Connection.WebServiceAddressBE?.ToString() + apiRequestTemplate.Replace("{user}", this.Connection.ProviderBE));
			var webRequest = base.GetWebRequest(orgUri) as HttpWebRequest;
			webRequest.Method = "POST";  // Required WebHeaderApp.WEBHEADER_METHOD_GET, WebHeaderApp.WEBHEADER_METHOD_POST or WebHeaderApp.WEBHEADER_METHOD_PUT

			WebResponse webResponse = await webRequest.GetResponseAsync();
			var Response = webResponse as HttpWebResponse;
			if (Response.StatusCode == HttpStatusCode.OK)
			{
				return true;
			}
			else
			{
				throw new Exception($"Die Rückmeldung nach dem Datei-Upload ist nicht korrekt. HTTP-Statuscode: {Response.StatusCode} ({Response.StatusDescription})");
			}
		}

		public async Task<Tuple<string, Dictionary<String, String>>> PostUploadAsync(IEnumerable<TransferFile> Files)
		{
			if (IsUploading)
			{
				throw new InvalidOperationException("Es ist bereits ein Upload im Gange.");
			}

			IsUploading = true;

			string apiRequestTemplate = "rest/files/upload/{user}";
			var orgUri = new Uri(this.Connection.WebServiceAddressBE?.ToString() + apiRequestTemplate.Replace("{user}", this.Connection.ProviderBE));
			var UploadRequest = base.GetWebRequest( orgUri ) as HttpWebRequest;
			UploadRequest.Method = "POST";  // Required WebHeaderApp.WEBHEADER_METHOD_GET, WebHeaderApp.WEBHEADER_METHOD_POST or WebHeaderApp.WEBHEADER_METHOD_PUT

			// Generate boundary
			string Boundary = Guid.NewGuid().ToString();

			// Create form required for POST
			var buffer = await CreateFormBufferAsync(Files, Boundary);

			// Set required request headers
			UploadRequest.ContentType = "multipart/form-data; boundary=" + Boundary;
			UploadRequest.ContentLength = buffer.Length;

			// Create stream & post data
			WebResponse webResponse;
			try
			{
				// The body is written synchronously and the stream closed before the response is
				// awaited.
				System.IO.Stream Stream = UploadRequest.GetRequestStream();
				Stream.Write(buffer, 0, buffer.Length);
				Stream.Close();
				// Get response
				webResponse = await UploadRequest.GetResponseAsync();
			}
			finally
			{
				// Clears the flag however the upload ends, so the instance can upload again.
				IsUploading = false;
			}
			var Response = webResponse as HttpWebResponse;

			// If problem uploading info to file
			if (Response.StatusCode == HttpStatusCode.OK)
			{
				string Answer = await new StreamReader(Response.GetResponseStream()).ReadToEndAsync();

				// Item1 keeps the raw answer text. Item2 maps each reported file name to its error
				// text, which stays empty for files that only succeeded.
				var FinalResult = new Tuple<string, Dictionary<string,string>>( Answer, new Dictionary<string, string>());
				foreach (Match AnswerLine in this.AnswerLineRegEx.Matches(Answer))
				{
					if (AnswerLine.Success)
					{
						bool Success = AnswerLine.Groups["success"].Success;
						string Filename = AnswerLine.Groups["filename"].Value?.Trim()?.ToString();

						// Repeated file names share one entry.
						if (!FinalResult.Item2.ContainsKey(Filename))
							FinalResult.Item2.Add(Filename, string.Empty);

						// Failures accumulate: two failure lines for "a.xml" with errors "E1" and
						// "E2" give "E1", a newline, then "E2". A success line adds nothing to an
						// existing entry.
						if(!Success)
						{
							if( string.IsNullOrWhiteSpace(FinalResult.Item2[Filename]) )
								FinalResult.Item2[Filename] = AnswerLine.Groups["Error"].Value;
							else if(FinalResult.Item2[Filename].EndsWith(Environment.NewLine))
								FinalResult.Item2[Filename] += AnswerLine.Groups["Error"].Value;
							else
								FinalResult.Item2[Filename] += Environment.NewLine + AnswerLine.Groups["Error"].Value;
						}

					}
				}
				return FinalResult;
			}
			else
			{
				// The body is read before throwing so that the server's answer ends up in the
				// exception message.
				string Answer = await new StreamReader(Response.GetResponseStream()).ReadToEndAsync();
				throw new Exception($"Die Rückmeldung nach dem Datei-Upload ist nicht korrekt. HTTP-Statuscode: {Response.StatusCode} ({Response.StatusDescription}): {Answer}");
			}
		}


		protected override void OnUploadDataCompleted(UploadDataCompletedEventArgs e)
		{
			// Runs only for WebClient's own upload methods. PostUploadAsync uses HttpWebRequest
			// directly and clears IsUploading itself.
			if (e.Error != null)
			{
				IsUploading = false;
				throw e.Error;
			}

			IsUploading = false;
			base.OnUploadDataCompleted(e);
		}
	}
}
