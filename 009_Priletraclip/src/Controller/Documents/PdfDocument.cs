/*
 * Loads a PDF from a file path or an in-memory stream into a working copy in the temp directory,
 * then opens that copy. SetPath records the original path and sets SavePoint to 0. SetFileData
 * keeps the stream until InternalInitAsync writes it to TempFilepath, sets SavePoint to -1 and
 * marks the document as changed. Opening goes through OpenDoc, and password, format and other
 * failures are mapped to LoadError.
 */
using Aspose.Pdf;

using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.ViewModels;

using System;
using System.IO;
using System.Threading.Tasks;

using static Priletra.clip.Common.VirtualFileDataObject;

namespace Priletra.clip.Controller.Documents;

public class PdfDocument : DocumentProcessorBase, IFileLoader
{
        #region Properties

    /// <summary>
    /// Liste der zulässigen Dateiendungen für PDF-Dokumente
    /// </summary>
    public static string[] Extensions => ["pdf"];
    /// <summary>
    /// Standard-Priorität der PDF-Dokumente
    /// </summary>
    public static int Priority => 100;

    #endregion Properties

    #region Methoden

    private string OrgFilePath;

    public FileData OrgFileData { get; private set; }
    public void SetPath(string filepath)
    {
        Filename = Path.GetFileNameWithoutExtension(filepath);
        OrgFilePath = filepath;
        // OrgPdfFilePath is set to the same path that is copied to the temp file.
        OrgPdfFilePath = filepath;
        UpdateLatestFilesList(filepath);

        SavePoint = 0;
    }

    public void SetFileData(FileData fileData)
    {
        Filename = Path.GetFileNameWithoutExtension(fileData.Name);
        OrgFileData = fileData;
    }
    public string SetTempFile(string filename)
    {
        Filename = Path.GetFileNameWithoutExtension(filename);
        TempDirectoryPath ??= CreateTempPath();
        // Unlike ExcelDocument, this returns TempFilepath itself. A file written there already
        // exists at init, so the copy from OrgFilePath is skipped.
        return TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
    }

    protected override async Task InternalInitAsync()
    {
        try
        {
            TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);

            if (OrgFileData != null)
            {
                FileStream newFile = new(TempFilepath, FileMode.Create);
                await using (newFile)
                {
                    await OrgFileData.Data.CopyToAsync(newFile);
                    newFile.Close();
                    OrgFileData.Data.Close();

                    OrgFileData = null;
                    // SavePoint -1 together with HasChanges marks streamed content differently
                    // from a file opened by path, which gets SavePoint 0.
                    SavePoint = -1;
                    HasChanges = true;
                }
            }
            else if (!File.Exists(TempFilepath))
                File.Copy(OrgFilePath, TempFilepath);

            // Reset only when the copy step finished. Otherwise the value set by the matching
            // catch stays.
            LoadError = LoadErrorEnum.None;
        }
        catch (InvalidPasswordException)
        {
            LoadError = LoadErrorEnum.IncorrectPassword;
        }
        catch (InvalidFileFormatException)
        {
            LoadError = LoadErrorEnum.WrongFormat;
        }
        catch (Exception)
        {
            LoadError = LoadErrorEnum.Unknown;
        }

        // The document is opened even after a load error. A failure here is recorded in
        // LoadError, and InternalDocument then stays unset.
        try
        {
            InternalDocument = OpenDoc();
            UpdateHasEmbeddedInvoice();
        }
        catch (InvalidPasswordException)
        {
            LoadError = LoadErrorEnum.IncorrectPassword;
        }
        catch (InvalidFileFormatException)
        {
            LoadError = LoadErrorEnum.WrongFormat;
        }
        catch (Exception)
        {
            LoadError = LoadErrorEnum.Unknown;
        }
    }

    #endregion Methoden
}
