/*
 * Copies an attachment's bytes into a temporary file and then embeds that file in a PDF document's
 * embedded-file collection, applying any metadata the record was given. InitAsync stages the
 * bytes, taking a stream before a file path, under a random Key inside the manipulations temp
 * folder. CommitAsync runs InitAsync if it has not run yet, builds a FileSpecification from the
 * staged file, optimizes the document and adds the file. It then refreshes the processor's
 * embedded-invoice flag. RevertAsync deletes the entry by the same Key, and Dispose removes the
 * temporary file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Aspose.Pdf;
using Priletra.clip.Common.Helpers;
using Priletra.clip.Interfaces;
using Page = Aspose.Pdf.Page;
using Rectangle = Aspose.Pdf.Rectangle;

namespace Priletra.clip.Controller.DocumentManipulations
{
  public record AddAttachment(
    string Name,
    string? UnicodeName = "",
    string? MIMEType = "",
    DateTime? CreationDate = null,
    DateTime? ModDate = null,
    AFRelationship? AFRelationship = null,
    bool? IncludeContents = null,
    FileEncoding? Encoding = null,
    string? Description = "",
    string? FileSystem = ""
  ) : IDocumentManipulation, IDisposable
  {
    /// <summary>
    /// Callers can only set this. InitAsync reads it when no stream argument is passed and clears
    /// it after copying.
    /// </summary>
    public Stream Contents {
      private get;
      set;
    }
    
    public string ContentsFilePath { private get; set; }


    
    public int[] ManipulatedIndexes => null;

    public string TempFilepath { get; private set; }
    public bool IsInitialized { get; private set; }
    public bool IsCommited { get; private set; }

    /// <summary>
    /// A random file name that serves as both the temp file name and the embedded-file key.
    /// AddFileAsync may replace it on a retry, so RevertAsync deletes whatever key was finally
    /// used.
    /// </summary>
    public string Key;

    
    /// <summary>
    /// An explicit stream wins over the Contents property and then over a file path. If neither is
    /// present, the method is still marked initialized and no file is written.
    /// </summary>
    public async Task InitAsync(Stream _Contents = null, string ContentsFilePath = null)
    {
      _Contents ??= Contents;
      ContentsFilePath ??= this.ContentsFilePath;

      IsInitialized = true;
      var dir = MainController.Instance.GetManipulationsTempFolder();
      Key = Path.GetRandomFileName();
      TempFilepath = Path.Combine(dir, Key);
      if (_Contents != null)
      {
        await using var fileStream = new FileStream(TempFilepath, FileMode.Create, FileAccess.Write);
        await _Contents.CopyToAsync(fileStream);
        fileStream.Close();
        // Both the property and the argument stream are closed and dropped after copying, so the
        // source stream cannot be read again.
        Contents = null;
        _Contents.Close();
        _Contents = null;
      }
      else if (ContentsFilePath != null)
      {
        File.Copy(ContentsFilePath, TempFilepath);
      }
    }

    public FileSpecification CreateSpec()
    {
      var spec = new FileSpecification(TempFilepath);
      // The record's defaults are empty strings rather than null, so they overwrite the library's
      // values. Only an explicit null keeps what the library set.
      spec.MIMEType = MIMEType ?? spec.MIMEType;
      spec.FileSystem = FileSystem ?? spec.FileSystem;
      return spec;
    }

    private void AlterSpec(FileSpecification FileSpec)
    {
      // The name falls back from Name to UnicodeName, and then to the file-name part of the spec's
      // existing name.
      FileSpec.Name = (Name ?? UnicodeName) ?? Path.GetFileName(FileSpec.Name);
      FileSpec.UnicodeName = (UnicodeName ?? Name) ?? FileSpec.UnicodeName;
      FileSpec.AFRelationship = AFRelationship ?? FileSpec.AFRelationship;
      FileSpec.IncludeContents = IncludeContents ?? FileSpec.IncludeContents;
      FileSpec.Encoding = Encoding ?? FileSpec.Encoding;
      FileSpec.Description = Description ?? FileSpec.Description;
      // Params is created when absent so the two dates below have somewhere to go.
      FileSpec.Params ??= new FileParams(FileSpec);
      FileSpec.Params.CreationDate = CreationDate ?? FileSpec.Params.CreationDate;
      FileSpec.Params.ModDate = ModDate ?? FileSpec.Params.ModDate;
    }

    /// <summary>
    /// Adds the spec, reads back the instance stored in the collection and applies the metadata to
    /// that one. An ArgumentException leads to a retry under a new random key. A
    /// NullReferenceException leads to saving the document to the processor's temp path, reloading
    /// it and retrying.
    /// </summary>
    public async Task<FileSpecification> AddFileAsync(IDocumentProcessor proc,
      FileSpecification FileSpec)
    {
      var efs = proc.InternalDocument.EmbeddedFiles;

      try
      {
        efs.Add(Key, FileSpec);

        FileSpecification efFileSpec = efs[Key];

        AlterSpec(efFileSpec);
        return efFileSpec;
      }
      catch (ArgumentException)
      {
        Key = Path.GetRandomFileName();
        var f = await AddFileAsync(proc, FileSpec);
        
        return f;
      }
      catch (NullReferenceException)
      {
        proc.InternalDocument.Save(proc.TempFilepath);
        proc.ReloadDoc();
        await Task.Yield();
        var f = await AddFileAsync(proc, FileSpec);

        return f;
      }
    }

    public async Task CommitAsync(IDocumentProcessor proc)
    {
      if (!IsInitialized) await InitAsync();
      // A second commit does nothing.
      if (IsCommited || TempFilepath == null) return;
      var FileSpec = CreateSpec();
      
      proc.InternalDocument.Optimize();
      await AddFileAsync(proc, FileSpec);
      proc.UpdateHasEmbeddedInvoice();

      IsCommited = true;
    }

    public Task RevertAsync(IDocumentProcessor proc)
    {
      // Throws unless a commit has already happened.
      if (!IsInitialized || !IsCommited) throw new NotImplementedException();
      proc.InternalDocument.EmbeddedFiles.DeleteByKey(Key);
      proc.UpdateHasEmbeddedInvoice();

      IsCommited = false;
      return Task.CompletedTask;
    }

    public void Dispose()
    {
      MainController.Instance.Delete(TempFilepath);
    }
  }
}
