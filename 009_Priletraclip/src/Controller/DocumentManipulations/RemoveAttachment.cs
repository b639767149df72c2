/*
 * Removes an embedded file from the PDF as an undoable step. The file is identified by object id
 * at construction. The first commit captures everything about the file into an AddAttachment,
 * including its name, metadata and contents, and then deletes it from the document. After that,
 * revert and any later re-commit are delegated to that AddAttachment, with its commit and revert
 * used in reverse. Every state change also refreshes the processor's embedded-invoice flag.
 */
using Aspose.Pdf;
using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.DocumentManipulations;

public class RemoveAttachment : IDocumentManipulation, IDisposable
{
    string? Key;
    AddAttachment? Model;
    /// <summary>
    /// Null because an attachment change moves no pages.
    /// </summary>
    public int[] ManipulatedIndexes => null;
    public bool IsCommited { get; private set; }

    public int? ObjID { get; private set; }

    public RemoveAttachment(int ObjID)
    {
        this.ObjID = ObjID;
    }

    public async Task CommitAsync(IDocumentProcessor proc)
    {
        if (this.IsCommited)
        {
            return;
        }
        FileSpecification FileSpec = null;
        // Model is null only on the first commit; it then holds the captured attachment, and later
        // commits reuse it.
        if (this.Model == null)
        {
            if (this.ObjID is int objID)
            {
                Dictionary<int, FileSpecification> objIdValues = AttachmentHelper.GetObjIdValues(proc.InternalDocument.EmbeddedFiles);
                objIdValues.TryGetValue(objID, out FileSpec);
                if (FileSpec == null)
                {
                    throw new ArgumentException("FileSpecification not found");
                }
                this.Key = RemoveAttachment.GetKeyByFileSpec(proc.InternalDocument.EmbeddedFiles, FileSpec);
                // Once the key is known the object id is cleared, so later lookups go by key.
                this.ObjID = null;
            }
            else if (!string.IsNullOrWhiteSpace(this.Key))
            {
                // The key's position in Keys is used as the index into EmbeddedFiles, which relies
                // on both collections sharing the same order.
                int num = proc.InternalDocument.EmbeddedFiles.Keys.IndexOf(this.Key);
                FileSpec = proc.InternalDocument.EmbeddedFiles[num];
            }
            if (FileSpec == null)
            {
                throw new ArgumentException("FileSpecification not found");
            }

            this.Model = new AddAttachment(FileSpec.Name,
                                           FileSpec.UnicodeName,
                                           FileSpec.MIMEType,
                                           FileSpec.Params?.CreationDate,
                                           FileSpec.Params?.ModDate,
                                           new AFRelationship?(FileSpec.AFRelationship),
                                           new bool?(FileSpec.IncludeContents),
                                           new FileEncoding?(FileSpec.Encoding),
                                           FileSpec.Description,
                                           FileSpec.FileSystem);

            // The contents are read into the model before FileSpec is disposed and the entry
            // deleted; after that, the data exists only in Model.
            await using (BufferedStream stream = FileSpec.StreamContents as BufferedStream)
            {
                await this.Model.InitAsync(stream, null);
            }

            FileSpec.Dispose();
            proc.InternalDocument.EmbeddedFiles.DeleteByKey(this.Key);
            
        }
        else
        {
            // A repeat commit after a revert removes the attachment that the model re-added.
            await this.Model.RevertAsync(proc);
        }

        proc.UpdateHasEmbeddedInvoice();

        this.IsCommited = true;

    }

    public async Task RevertAsync(IDocumentProcessor proc)
    {
        if (!this.IsCommited)
        {
            return;
        }

        // Re-adding the captured attachment restores the file that was removed.
        await this.Model.CommitAsync(proc);

        proc.UpdateHasEmbeddedInvoice();

        this.IsCommited = false;
    }

    /// <summary>
    /// Finds the key by walking the collection with a counter until the same instance is reached,
    /// then taking Keys at that position. It returns null only when the collection is empty.
    /// </summary>
    static string GetKeyByFileSpec(EmbeddedFileCollection files, FileSpecification fileSpec)
    {
        IEnumerator<FileSpecification> enumerator = files.GetEnumerator();
        int num = -1;
        while (enumerator.MoveNext())
        {
            num++;
            if (enumerator.Current == fileSpec)
            {
                break;
            }
        }
        if (num == -1)
        {
            return null;
        }
        return files.Keys[num];
    }

    /// <summary>
    /// Disposing the model releases the captured attachment contents.
    /// </summary>
    public void Dispose()
    {
        Model?.Dispose();
    }
}
