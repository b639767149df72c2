/*
 * Handles XML e-invoice files. An XML file given as a stream is first copied into the temp
 * directory. The XML is then posted to a remote service, and the HTML preview it returns is
 * written to preview.html in the temp directory. A validation is started alongside without being
 * awaited, and the XML is parsed with the ZUGFeRD library into a descriptor view model. Failures
 * appear in LoadError and LastError instead of as exceptions. Dispose schedules deletion of the
 * whole temp directory on the dispatcher at idle priority.
 */
using Raldero.connect.core.Clients;

using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.ViewModels;

using s2industries.ZUGFeRD;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;

using static Priletra.clip.Common.VirtualFileDataObject;

namespace Priletra.clip.Controller.Documents;

public class eInvoiceXmlProcessor : ProcessorBase, IFileLoader
{
    /// <summary>
    /// Liste der zulässigen Dateiendungen für Invoice-Prozessoren
    /// </summary>
    public static string[] Extensions => ["xml"];
    /// <summary>
    /// Standard-Priorität der Invoice-Prozessoren
    /// </summary>
    public static int Priority =>  200;

    public FileData OrgFileData { get; private set; }

    public override string TempFileName => "tempfile";
    public string HtmlText { get; private set; }

    public const string HtmlFilename = "preview.html";
    public string HtmlPath => Path.Combine(TempDirectoryPath, HtmlFilename);
    public InvoiceDescriptorViewModel DescriptorVM { get; private set; }

    public void SetPath (string filepath)
    {
        Filename = Path.GetFileNameWithoutExtension(filepath);
        OrgFilePath = filepath;
        UpdateLatestFilesList(filepath);
    }

    public void SetFileData (FileData fileData)
    {
        Filename = Path.GetFileNameWithoutExtension(fileData.Name);
        OrgFileData = fileData;
    }
    public string SetTempFile(string filename)
    {
        // Unlike the other loaders, this keeps the file extension in Filename.
        Filename = Path.GetFileName(filename);
        TempDirectoryPath ??= CreateTempPath();
        return TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
    }

    #region Methoden
    private string OrgFilePath;

    /// <summary>
    /// Reuses a running validation. A finished one is returned as well, unless retry is true, which
    /// runs it again on the temp copy, or on the original file when there is no copy, read as
    /// UTF-8.
    /// </summary>
    public async Task<bool> InvoiceValidationAsync (bool retry = false)
    {
        if (IsValidating != null)
        {
            if (IsValidating.Task.IsCompleted==false || retry==false)
                return await IsValidating.Task;
        }

        string fileContent = await File.ReadAllTextAsync(TempFilepath ?? OrgFilePath, Encoding.UTF8);
        return await InvoiceValidationAsync(fileContent, true);
    }

    protected override async Task InternalInitAsync ()
    {
        try
        {
            if (OrgFileData != null)
            {
                // TempFilepath is only assigned here, for streamed input. A file opened by path is
                // read from OrgFilePath through the ?? fallbacks.
                TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);

                FileStream newFile = new(TempFilepath, FileMode.Create);
                await using (newFile)
                {
                    await OrgFileData.Data.CopyToAsync(newFile);
                    newFile.Close();
                    OrgFileData.Data.Close();

                    OrgFileData = null;
                }
            }

            using Raldero.connect.core.Clients.QlSpecialDataClient server = new(string.Empty);
            // The bytes are read once. The same array supplies the request text and the stream for
            // the descriptor parse.
            var content = await File.ReadAllBytesAsync(TempFilepath ?? OrgFilePath);
            string xmlStr = Encoding.UTF8.GetString(content);

            string urlString = $"{server.ServiceAddress}/e-invoice/public/preview/HTML";
            FormUrlEncodedContent contentInfo = new(new Dictionary<string, string> { { "FileContent", xmlStr }, { "MimeType", "text/xml" } });

            // Started without awaiting, so validation runs alongside the preview request.
            _ = InvoiceValidationAsync(xmlStr, false);
            HttpResponseMessage result = await server.PostAsync(urlString, contentInfo);
            // Only an HTML response counts as success. A missing response or header gives
            // WrongFormat, with the status code and reason stored in LastError.
            if (result?.Content?.Headers?.ContentType?.MediaType == "text/html")
            {
                await using (Stream outputStream = File.OpenWrite(HtmlPath))
                    await result.Content.CopyToAsync(outputStream);

                using MemoryStream xml = new(content);

                try
                {
                    // Parse failures are swallowed. The preview still counts as loaded while
                    // DescriptorVM is not assigned.
                    DescriptorVM = new(InvoiceDescriptor.Load(xml))
                    {
                        ZUGFeRDVersion = InvoiceDescriptor.GetVersion(xml)
                    };
                }
                catch (Exception)
                {
                }
                LoadError = LoadErrorEnum.None;
            }
            else
            {
                LastError = new( "eInvoicePreviewErrorFormat", $"{result?.StatusCode}", result?.ReasonPhrase);
                LoadError = LoadErrorEnum.WrongFormat;
            }
        }
        catch (Exception)
        {
            // Any other exception, including a failed request, gives Unknown.
            LoadError = LoadErrorEnum.Unknown;
        }
    }
    protected override void Dispose (bool disposing)
    {
        base.Dispose(disposing);
        if (disposing)
        {
            IsInitialized = false;
            // Deletion of the temp directory, preview HTML included, is passed to
            // MainController.Instance.Delete on the UI dispatcher. It runs only when the
            // dispatcher is idle, not during Dispose.
            App.Current.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, (System.Action<string>)MainController.Instance.Delete, TempDirectoryPath);
        }
    }
    #endregion Methoden
}
