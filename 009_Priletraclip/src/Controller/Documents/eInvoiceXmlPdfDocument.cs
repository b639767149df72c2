/*
 * Builds a PDF preview of an XML e-invoice by posting the XML to a remote preview service, and
 * embeds the XML into the returned PDF when that PDF carries no attachments. The source is set
 * first through SetPath, SetFileData or SetTempFile, and InternalInitAsync then reads it from a
 * temp file or the original path. Validation of the XML runs at the same time as the preview
 * request. Every failure ends in a LoadError value instead of an exception leaving the method.
 */
using System.Text;
using Aspose.Pdf;
using Priletra.clip.Common;
using Priletra.clip.Models;

namespace Priletra.clip.Controller.Documents;

#pragma warning disable CA1416 // Validate platform compatibility

public class eInvoiceXmlPdfDocument : DocumentProcessorBase
{
  public void SetPath(string filepath)
  {
    Filename        = Path.GetFileNameWithoutExtension(filepath);
    OrgFilePath     = filepath;
    UpdateLatestFilesList(filepath);
    // SetPath resets SavePoint to 0 for every newly opened path.
    SavePoint       = 0;
  }

  public void SetFileData(VirtualFileDataObject.FileData fileData)
  {
    Filename    = Path.GetFileNameWithoutExtension(fileData.Name);
    // The stream is kept open here until InternalInitAsync copies it to disk.
    OrgFileData = fileData;
  }

  public string SetTempFile(string filename)
  {
    Filename = Path.GetFileName(filename);
    // The temp directory is created on the first call only; later calls reuse it.
    TempDirectoryPath ??= CreateTempPath();
    // An existing OrgTempFilePath is kept, so a second call returns the first path even though
    // Filename changes.
    OrgTempFilePath     = OrgTempFilePath ?? Path.Combine(TempDirectoryPath, "tempfile");
    return OrgTempFilePath;
  }

  protected override async Task InternalInitAsync()
  {
    try
    {
      if (OrgFileData != null)
      {
        string tempFile = Path.Combine(TempDirectoryPath, "tempfile");
        var    fsTemp   = new FileStream(tempFile, FileMode.Create);
        await using (fsTemp)
        {
          await OrgFileData.Data.CopyToAsync(fsTemp);
          fsTemp.Close();
          OrgFileData.Data.Close();
          OrgTempFilePath = tempFile;
          // Clearing OrgFileData makes a repeated init read the temp file instead of the already
          // closed stream.
          OrgFileData     = null;
        }
      }
      var ws = new Raldero.connect.core.Clients.QlSpecialDataClient("");
      try
      {
        // The temp copy wins over OrgFilePath because it is set for streamed and SetTempFile
        // input.
        var fileContent     = await File.ReadAllTextAsync(OrgTempFilePath ?? OrgFilePath, Encoding.UTF8);
        var serviceEndpoint = ws.ServiceAddress + "/e-invoice/public/preview/PDF";
        var payload         = new FormUrlEncodedContent(new Dictionary<string, string>
                                                        {
                                                          { "FileContent", fileContent },
                                                          { "MimeType",    "text/xml" },
                                                        });
        // Validation is started before the post so both run concurrently; an exception from either
        // reaches the outer catch.
        var validationTask = InvoiceValidationAsync(fileContent, retry: false);

        var postTask   = ws.PostAsync(serviceEndpoint, payload);
        await Task.WhenAll(validationTask, postTask);
        // Only a PDF content type counts as success; any other response, even status 200, is
        // reported as a wrong format.
        if (postTask.Result.Content.Headers.ContentType?.MediaType == "application/pdf")
        {
          TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
          var fsTemp     = new FileStream(TempFilepath, FileMode.Create);
          await using (fsTemp)
          {
            var pdfInvoiceData = await postTask.Result.Content.ReadAsStreamAsync();
            await using (pdfInvoiceData)
            {
              await pdfInvoiceData.CopyToAsync(fsTemp);
              var          doc   = new Document(fsTemp);
              // The XML is embedded only when the service PDF has no attachments, so an existing
              // one is not duplicated.
              if (doc.EmbeddedFiles.Count == 0)
              {
                var zugferd = new FileSpecification
                              {
                                Contents    = new MemoryStream(Encoding.UTF8.GetBytes(fileContent)),
                                Description = "Factur-X / ZUGFeRD 2.1",
                                Name        = Raldero.Types.EInvoice.Constants.AllowedEmbeddedFileNames.FirstOrDefault(),
                                MIMEType    = Raldero.Types.EInvoice.Constants.AllowedEmbeddedMimeTypes.FirstOrDefault()
                              };
                //embed ZUGFeRD into PDF
                doc.EmbeddedFiles.Add(zugferd);
                await doc.SaveAsync();
              }

              fsTemp.Close();
              HasEmbeddedInvoice = true;
              LoadError          = LoadErrorEnum.None;
              HasChanges         = true;
            }
          }
        }
        else
        {
          // The status is shown both ways, for example 404 becomes "404:NotFound".
          LastError = new LocalizationController.FormattedText("eInvoicePreviewErrorFormat",
                                                               $"{(int)postTask.Result.StatusCode}:{postTask.Result.StatusCode}",
                                                               postTask.Result.ReasonPhrase);
          LoadError = LoadErrorEnum.WrongFormat;
        }
      }
      finally
      {
        // The client is disposed even when reading, posting or saving throws.
        ws.Dispose();
      }
    }
    catch (Exception)
    {
      // Any exception maps to Unknown, and LastError is left unchanged.
      LoadError = LoadErrorEnum.Unknown;
    }
  }
  private string                                OrgFilePath;
  private VirtualFileDataObject.FileData        OrgFileData;
  private string                                OrgTempFilePath;

}
