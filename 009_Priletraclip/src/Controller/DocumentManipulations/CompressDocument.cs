/*
 * Compresses a document in place and keeps a snapshot of the uncompressed state so the change can
 * be undone. Init picks two temp paths that share one random name. CommitAsync saves the snapshot,
 * then either reloads an earlier compressed result or optimizes and saves a new one. RevertAsync
 * copies the snapshot over the processor's temp file and reloads it. A compressed file larger than
 * the snapshot is treated as unsupported and undone at once, and Dispose removes both temp files.
 */
using Priletra.clip.Interfaces;
using Raldero.Components.Dialogs;

namespace Priletra.clip.Controller.DocumentManipulations;

public record CompressDocument(Aspose.Pdf.Optimization.OptimizationOptions op) : IDocumentManipulation, IDisposable
{
    public int[] ManipulatedIndexes => null; /* no modification in page count */
    
    string TempOrgFilepath;
    string TempFilepath;
    public bool IsInitialized { get; private set; }

    public bool Commited { get; private set; }


    public void Init()
    {
        if (IsInitialized)
            return;
        
        IsInitialized = true;
        
        var tempdir = MainController.Instance.GetManipulationsTempFolder();
        var filename = Path.GetRandomFileName();
        TempFilepath = Path.Combine(
            tempdir,
            filename + ".pdf");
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
        
        // save current in-memory doc to org temp doc
        proc.InternalDocument.Save(TempOrgFilepath);
        
        // if result file already exists => load it
        if (File.Exists(TempFilepath))
        {
            proc.InternalDocument = new Aspose.Pdf.Document(TempFilepath, proc.Password);
            Commited = true;
            return Task.CompletedTask;
        }
        
        var doc = proc.InternalDocument;
        
        // compress
        try
        {
            doc.OptimizeResources(op);
            doc.Optimize();
            // The compressed file stays on disk after a revert, so a later commit takes the
            // File.Exists branch and reloads it instead of compressing again.
            doc.Save(TempFilepath);

            // check if result is smaller
            var newfile = new FileInfo(TempFilepath);
            var oldfile = new FileInfo(TempOrgFilepath);

            // Compares the sizes on disk; a result of equal size is still accepted.
            if (oldfile.Length < newfile.Length)
            {
                throw new NotSupportedException("CompressedFileLarger"); 
            }
        }
        // compression not supported => return document as it is
        catch (NotSupportedException ex)
        {
            Commited = true; //set here to delete temp files
            // Restores the snapshot; the fault is returned inside the task instead of being thrown
            // from this method.
            RevertAsync(proc);
            return Task.FromException(ex);
        }
        // every other exception => throw

        catch (Exception ex)
        {
            Commited = true; //set here to delete temp files
            RevertAsync(proc);
            return Task.FromException(new Exception("CompressionUnexpectedError", ex));
        }
        
        Commited = true;
        return Task.CompletedTask;
    }
    
    public Task RevertAsync(IDocumentProcessor proc)
    {
        // Revert needs the snapshot written by a commit and deletes it, then clears Commited, so a
        // second revert without a new commit throws.
        if (!IsInitialized || !Commited)
        {
            throw new NotImplementedException();
        }
        
        // copy current org doc to temp doc
        File.Copy(TempOrgFilepath, proc.TempFilepath,
            overwrite: true);
        // Reloaded with the processor's password so encrypted documents open again.
        proc.InternalDocument = new Aspose.Pdf.Document(proc.TempFilepath, proc.Password);
        
        if (File.Exists(TempOrgFilepath))
        {
            File.Delete(TempOrgFilepath);
        }
        
        Commited = false;
        return Task.CompletedTask;
    }
    
    public void Dispose()
    {
        if (!IsInitialized)
            return;
        
        if (File.Exists(TempFilepath))
            File.Delete(TempFilepath);
        if (File.Exists(TempOrgFilepath))
            File.Delete(TempOrgFilepath);
    }
}
