/*
 * Base for document processors that share a per-instance temp directory, a one-time async
 * initialization and a remote validation of XML data. InitAsync creates the temp directory before
 * calling the subclass's InternalInitAsync. It marks the instance initialized only when LoadError
 * stays None, so a later call runs a failed load again. PrepareTempPath reuses that directory to
 * build TempFilepath from the subclass's TempFileName. InvoiceValidationAsync posts the XML to the
 * validation service, writes the returned report into the temp directory and sets
 * HasValidationWarning, sharing one TaskCompletionSource so that concurrent callers await a single
 * request.
 */
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Priletra.clip.Controller;
using static Priletra.clip.Controller.LocalizationController;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using System;
using System.Buffers;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Mime;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace Priletra.clip.Common;

public abstract class ProcessorBase : IDisposable
{
    protected abstract Task InternalInitAsync();

    public bool HasValidationWarning { get; protected set; }
    /// <summary>
    /// Path.Combine throws if TempDirectoryPath is still null, so read this only after InitAsync or
    /// PrepareTempPath has set the directory.
    /// </summary>
    public string ValidationHtmlFilePath => Path.Combine(TempDirectoryPath!, ValidationHtmlFileName);
    public string TempFilepath { get; protected set; }
    public virtual string      TempFileName { get; }
    public string              TempDirectoryPath { get; protected set; }
    public string              Filename { get; protected set; }
    public LoadErrorEnum       LoadError { get; protected set; }
    public FormattedText LastError { get; protected set; }
    public FormattedText LastValidationError { get; protected set; }

    public const string ValidationHtmlFileName = "validation.html";

    #region ctor

    protected ProcessorBase()
    {
    }

    #endregion ctor

    #region methods




    /// <summary>
    /// Moves path to the front of the saved recent-documents list, creating the list on first use,
    /// and keeps at most 20 entries. Example: a path at index 5 is removed and reinserted at 0; a
    /// new path added to a full list of 20 makes 21 entries, and the one at index 20 drops off.
    /// </summary>
    protected void UpdateLatestFilesList(string path)
    {
        StringCollection list = App.Config.LastDocuments ?? (App.Config.LastDocuments = new StringCollection());
        int              i    = list.IndexOf(path);

        if (i != -1)
        {
            list.RemoveAt(i);
        }

        list.Insert(0, path);

        if (list.Count > 20)
        {
            list.RemoveAt(20);
        }

        // The config is saved on every call, even when path was already first.
        App.Config.Save();
    }

    /// <summary>
    /// Reuses an existing temp directory, so repeated calls only recompute TempFilepath from the
    /// current TempFileName.
    /// </summary>
    public void PrepareTempPath()
    {
        TempDirectoryPath ??= CreateTempPath();
        TempFilepath      =   Path.Combine(TempDirectoryPath, TempFileName);
    }

    /// <summary>
    /// Draws random names under the application temp folder until one does not exist yet, then
    /// creates that directory.
    /// </summary>
    protected string CreateTempPath()
    {
        string path;

        do
        {
            path = Path.Combine(MainController.Instance.GetTempFolder(), Path.GetRandomFileName());
        } while (Directory.Exists(path));

        Directory.CreateDirectory(path);

        return path;
    }


    protected bool IsInitialized;
    /// <summary>
    /// Stays completed after a successful init and is set to null after a failed one.
    /// </summary>
    protected System.Threading.Tasks.TaskCompletionSource<bool> IsInitializing;

    public async virtual Task InitAsync()
    {
        // After a failed init IsInitialized is still false, so the whole sequence runs again.
        if (this.IsInitialized)
        {
            return;
        }

        this.IsInitializing = new System.Threading.Tasks.TaskCompletionSource<bool>(System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously);
        // The directory exists before InternalInitAsync runs, and ??= keeps one made by an earlier
        // PrepareTempPath.
        this.TempDirectoryPath ??= this.CreateTempPath();
        
        await InternalInitAsync();

        // On a load error the waiters are released and the source is dropped, so the next call
        // creates a fresh one.
        if (this.LoadError != LoadErrorEnum.None)
        {
            this.IsInitializing.TrySetResult(false);
            this.IsInitializing = null;

            return;
        }

        this.IsInitialized = true;
        this.IsInitializing.TrySetResult(false);

    }

    protected System.Threading.Tasks.TaskCompletionSource<bool> IsValidating;

    public async Task<bool> InvoiceValidationAsync(string xmlData, bool retry = false)
    {
        // Joins the running or last validation: an unfinished task is awaited, and a finished
        // one's result is reused unless retry is true. Example: IsCompleted true with retry false
        // gives !(false), so the cached result returns; with retry true a new request starts.
        if (IsValidating != null && !(IsValidating.Task.IsCompleted & retry))
        {
            return await IsValidating.Task;
        }

        bool returnvalue = false;

        IsValidating = new System.Threading.Tasks.TaskCompletionSource<bool>(System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously);

        try
        {
            using QlSpecialDataClient Client = new QlSpecialDataClient("");
            
            // The XML travels as a JSON string body, with text/xml URL-encoded into the MimeType
            // query parameter.
            string url    = $"{Client.ServiceAddress}/e-invoice/public/validate?MimeType={HttpUtility.UrlEncode(MediaTypeNames.Text.Xml)}";
            StringContent data = new StringContent(JsonSerializer.Serialize(xmlData), new UTF8Encoding(), MediaTypeNames.Application.Json);
            var resp   = await Client.PostAsync(url, data);

            // Cleared before the status check so a message from an earlier call does not remain
            // after a new response.
            LastValidationError = null;

            if (!resp.IsSuccessStatusCode)
            {
                // The finally block still completes IsValidating with false, so waiting callers
                // are released.
                LastValidationError = new FormattedText("ValidationErrorFormat", new string[] { resp.StatusCode.ToString(), resp.ReasonPhrase });
                return false;
            }


            var media = resp.Content.Headers.ContentType;
            var bytes = await resp.Content.ReadAsByteArrayAsync();

            string data_as_string = null;

            // If it's JSON, decode the bytes with the given charset
            if (media?.MediaType == MediaTypeNames.Application.Json)
            {
                var encoding = Encoding.GetEncoding(media.CharSet ?? Encoding.UTF8.WebName);
                data_as_string = encoding.GetString(bytes);
            }
            else if (media != null)
            {
               // media includes charset, e.g., "text/html; charset=utf-8"
                data_as_string = $"data:{media};base64,{Convert.ToBase64String(bytes)}";
            }
            else
            {
                data_as_string = "data:text/html;base64," + Convert.ToBase64String(bytes);
            }

            var d = JsonDocument.Parse(data_as_string);

            if (d != null) 
            {
                // A response counts only when both result and assessment are present; result is
                // written as the report and an assessment of "reject" sets the warning flag.
                if (d.RootElement.TryGetProperty("result", out var result))
                {
                    if (d.RootElement.TryGetProperty("assessment", out var assessment))
                    {


                        await File.WriteAllTextAsync(this.ValidationHtmlFilePath, result.GetString(), Encoding.UTF8);

                        HasValidationWarning = assessment.GetString() == "reject";

                        returnvalue = true;
                        return returnvalue;
                    }
                }
            }


        }
        finally
        {
            // Runs on every exit, exceptions included, so callers awaiting IsValidating are
            // released; returnvalue is false unless the report was written.
            IsValidating.SetResult(returnvalue);
        }

        return returnvalue;
    }

    #region IDisposable Dispose

    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        // Only processors that also implement IFileLoader hold loaded file data; its Data is
        // disposed, with null parts skipped.
        if (this is IFileLoader orgFileLoader)
        {
            orgFileLoader.OrgFileData?.Data?.Dispose();
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    #endregion IDisposable Dispose

    #endregion methods
}
