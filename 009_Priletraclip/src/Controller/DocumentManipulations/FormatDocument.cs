/*
 * Converts a document to a target PDF format and keeps a snapshot of the earlier state for undo.
 * CommitAsync writes the current document to the processor's temp file, copies it to a private
 * snapshot and reloads the processor before converting. On success it records the previous format
 * and sets the new one. RevertAsync copies the snapshot back, reloads the document with its
 * password and restores the previous format. The conversion options are built once per instance
 * and reused across commits.
 */
using Priletra.clip.Interfaces;
using Raldero.Components.Dialogs;

namespace Priletra.clip.Controller.DocumentManipulations;

public record FormatDocument(Aspose.Pdf.PdfFormat format) : IDocumentManipulation, IDisposable
{
    public int[] ManipulatedIndexes => null; /* no modification in page count */
    
    string TempOrgFilepath;
    public bool IsInitialized { get; private set; }

    public bool Commited { get; private set; }

    /// <summary>
    /// Stream.Null discards the conversion log by default; CommitAsync swaps in a memory stream
    /// only while it converts.
    /// </summary>
    Aspose.Pdf.PdfFormatConversionOptions? options = new Aspose.Pdf.PdfFormatConversionOptions(
        Stream.Null, format, Aspose.Pdf.ConvertErrorAction.Delete)
    {
        OptimizeFileSize = false,
        ConvertSoftMaskAction = Aspose.Pdf.ConvertSoftMaskAction.ConvertToStencilMask
    };
    Aspose.Pdf.PdfFormat? oldFormat;
    public void Init()
    {
        if (IsInitialized)
            return;
        
        IsInitialized = true;
        
        
        var tempdir = MainController.Instance.GetManipulationsTempFolder();
        var filename = Path.GetRandomFileName();
        TempOrgFilepath = Path.Combine(
            tempdir,
            filename + "_org.pdf");
    }
    
    public Task CommitAsync(IDocumentProcessor proc)
    {
        if (!IsInitialized)
            Init();
        if (Commited)
            return Task.CompletedTask;

        proc.InternalDocument.Save(proc.TempFilepath);
        
        // copy current temp doc to org temp doc
        File.Copy(proc.TempFilepath, TempOrgFilepath,
                  overwrite: true);

        proc.ReloadDoc();
        
        var doc = proc.InternalDocument;
        
        // convert
        using (var logstream = new MemoryStream())
        {
            options.LogStream = logstream;

            // When conversion fails, the collected log is decoded as UTF-8 and carried as the
            // inner exception message, and the format and commit flag stay unchanged.
            if (!doc.Convert(options))
            {
                options.LogStream = Stream.Null;
                return Task.FromException(new NotSupportedException("FormatConvertError",
                                                                    new Exception(System.Text.Encoding.UTF8.GetString(logstream.ToArray()))));
            }
            
            // Detached before the using block disposes the memory stream, so the reused options
            // never point at a closed stream.
            options.LogStream = Stream.Null;
            
            oldFormat = proc.Format;
            proc.Format = format;
        
            Commited = true;
            return Task.CompletedTask;
        }
    }
    
    public Task RevertAsync(IDocumentProcessor proc)
    {
        if (!IsInitialized || !Commited)
        {
            throw new NotImplementedException();
        }
        
        // copy current org doc to temp doc
        File.Copy(TempOrgFilepath, proc.TempFilepath, 
                  overwrite: true);
      
        
        proc.InternalDocument = new Aspose.Pdf.Document(proc.TempFilepath, proc.Password);
        
        if (File.Exists(TempOrgFilepath))
        {
            File.Delete(TempOrgFilepath);
        }

        proc.Format = oldFormat;
        Commited = false;
        
        return Task.CompletedTask;
    }
    
    public void Dispose()
    {
        if (!IsInitialized)
            return;
        
        if (File.Exists(TempOrgFilepath))
            File.Delete(TempOrgFilepath);
    }
    
    
}
