/*
 * Fetches JSON data, workstation property lists and update entries from HTTP endpoints, and
 * downloads update packages to disk through one static HttpClient shared by every instance. The
 * query methods send a request, check the status code, and either parse the body or throw an
 * HttpRequestException carrying that status. The two download methods stream the body into a file
 * and record its path on the passed UpdateEntryModel for callers to read later. Exceptions from
 * the network, parsing or file system reach the caller unchanged.
 */
using Priletra.Setup.Helper;
using Priletra.Setup.Helper.Update;
using System.IO;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Raldero.Update.Client.Shell.Models
{
    public class HttpReader
    {
        /// <summary>
        /// Created once in the static constructor, so every instance and call shares its
        /// connections and settings; changing them here affects all requests.
        /// </summary>
        private static readonly HttpClient Client;

        static HttpReader()
        {
            Client = new HttpClient();
            Client.Timeout = TimeSpan.FromMinutes(1);
            Client.DefaultRequestVersion = new Version("2.0");
            // Asks for HTTP/2 but lets the connection fall back to a lower version when the server
            // does not support it.
            Client.DefaultVersionPolicy = HttpVersionPolicy.RequestVersionOrLower;
        }

        /// <summary>
        /// Returns the whole body parsed as a JsonNode and, unlike the other query methods, sends
        /// no Accept header.
        /// </summary>
        public async Task<JsonNode> GetJsonData(string endpointUrl)
        {
            try
            {

                var response = await Client.GetAsync(endpointUrl);
                if (response.IsSuccessStatusCode)
                {
                    await using var stream = await response.Content.ReadAsStreamAsync();
                    return await JsonNode.ParseAsync(stream);
                }

                throw new HttpRequestException("Error requesting endpoint.", null, response.StatusCode);
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        public async Task<AllowedWorkstationProperty[]> AllowedWorkstationProperties(string Url)
        {
            try
            {

                var request = new HttpRequestMessage(HttpMethod.Get, Url);
                AddDefaultHeaders(request);
                var response = await Client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    await using var stream = await response.Content.ReadAsStreamAsync();
                    // Web options read camelCase property names; a body that is the literal null
                    // yields null instead of an array.
                    return await JsonSerializer.DeserializeAsync<AllowedWorkstationProperty[]>(stream, JsonSerializerOptions.Web);
                }

                throw new HttpRequestException("Error requesting endpoint.", null, response.StatusCode);
            }
            catch (Exception)
            {
                throw;
            }

        }


        public async Task<UpdateEntryModel[]> GetUpdateEntries(string Url, WorkstationPropertyInfo[] wsInfos)
        {
            try
            {
                // The workstation infos go out as a camelCase JSON array in the POST body, and the
                // reply is read back the same way as an array of update entries.
                string wsInfoJson = JsonSerializer.Serialize(wsInfos, JsonSerializerOptions.Web);
                var request = new HttpRequestMessage(HttpMethod.Post, Url)
                {
                    Content = new StringContent(wsInfoJson, System.Text.Encoding.UTF8, "application/json")
                };
                AddDefaultHeaders(request);
                var response = await Client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    await using var stream = await response.Content.ReadAsStreamAsync();
                    return await JsonSerializer.DeserializeAsync<UpdateEntryModel[]>(stream, JsonSerializerOptions.Web);
                }

                throw new HttpRequestException("Error requesting endpoint.", null, response.StatusCode);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Added to each request message rather than to the shared client's defaults, so the
        /// client's own headers stay untouched.
        /// </summary>
        private void AddDefaultHeaders(HttpRequestMessage HttpMessage)
        {
            HttpMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Streams the package at product.URL into the download directory, reporting percent
        /// progress after each chunk. A non-success status returns without writing a file or
        /// setting DownloadFilePath; ct stops both reading and writing.
        /// </summary>
        public async Task DownloadFileAsync(
            UpdateEntryModel product,
            Action<UpdateEntryModel, int, string> downloadProgressChanged,
            CancellationToken ct = default)
        {
            try
            {
                // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                // instead of buffered in memory.
                var response = await Client.GetAsync(product.URL, HttpCompletionOption.ResponseHeadersRead, ct).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) return;

                await using var webStream = await response.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);

                // Puffergröße optimiert auf 256 KB
                var buffer = new byte[262144];
                long totalBytesRead = 0;
                // -1 marks a missing Content-Length; in that case, as with a length of 0, no
                // progress is reported.
                long totalBytes = response.Content.Headers.ContentLength ?? -1;

                // Zielordner prüfen
                var targetDir = App.GetDownloadDirectory();
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                }

                // ID zero-padded to five digits plus the URL's extension, e.g. ID 42 with a URL
                // ending in setup.msi gives 00042.msi; FileMode.Create overwrites an existing file
                // of that name.
                var targetPath = Path.Combine(targetDir, $"{product.ID:D5}{Path.GetExtension(product.URL)}");
                product.DownloadFilePath = targetPath;

                await using var fileStream = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.None, 1024 * 1024, true);

                int bytesRead;
                while ((bytesRead = await webStream.ReadAsync(buffer, 0, buffer.Length, ct).ConfigureAwait(false)) > 0)
                {
                    await fileStream.WriteAsync(buffer, 0, bytesRead, ct).ConfigureAwait(false);
                    totalBytesRead += bytesRead;

                    if (totalBytes > 0)
                    {
                        // Multiplying before dividing keeps integer precision: 131072 of 262144
                        // bytes gives 13107200 / 262144 = 50.
                        var progress = (int)((totalBytesRead * 100) / totalBytes);
                        downloadProgressChanged.Invoke(product, progress, "Installationspaket wird abgerufen...");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Downloads product.URL to the given path and then passes the file and product.Hash to
        /// App.ValidateProgramFile. The default completion option reads the whole response before
        /// the copy starts; a non-success status skips both the file and the check.
        /// </summary>
        public async Task DownloadQucFileAsync(UpdateEntryModel product, string TargetFilePath)
        {
            try
            {
                var response = await Client.GetAsync(product.URL);
                if (response.IsSuccessStatusCode)
                {
                    await using var webStream = await response.Content.ReadAsStreamAsync();
                    var buffer = new byte[8192];

                    await using (var fileStream = new FileStream(
                        TargetFilePath,
                        FileMode.Create,
                        FileAccess.Write,
                        FileShare.None
                    ))
                    {
                        product.DownloadFilePath = TargetFilePath;
                        int bytesRead;
                        while ((bytesRead = await webStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            await fileStream.WriteAsync(buffer, 0, bytesRead);
                        }
                    }

                    // Runs after the using block has disposed the file stream, so the file is
                    // complete and closed when it is checked.
                    await App.ValidateProgramFile(product.DownloadFilePath, product.Hash);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
