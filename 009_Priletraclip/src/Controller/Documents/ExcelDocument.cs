/*
 * Converts a spreadsheet into a PDF temp file so that it can be handled like the PDF-based
 * documents. The source is set first, either by a path or by an in-memory file stream.
 * InternalInitAsync writes any stream to a fixed "tempfile" copy and opens the workbook from that
 * copy, or else from the original path, using the stored password. It then saves the workbook as
 * PDF to TempFilepath. Failures are reported through LoadError instead of being thrown.
 */
using Aspose.Cells;

using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;

using System;
using System.IO;
using System.Threading.Tasks;

using static Priletra.clip.Common.VirtualFileDataObject;

namespace Priletra.clip.Controller.Documents;

public class ExcelDocument : DocumentProcessorBase, IFileLoader
{
        #region Properties

    /// <summary>
    /// Liste der zulässigen Dateiendungen für Excel-Dokumente
    /// </summary>
    public static string[] Extensions => ["xlsx", "xlsm", "xltx", "xltm", "xlam", "xls", "csv", "tsv", "ods", "xlsb", "fods", "sxc"];
    /// <summary>
    /// Standard-Priorität der Excel-Dokumente
    /// </summary>
    public static int Priority => 300;

    #endregion Properties

    #region Methoden

    /// <summary>
    /// OrgFilePath is the source set by SetPath. When OrgTempFilePath is set, that local copy is
    /// used instead for loading.
    /// </summary>
    private string OrgFilePath, OrgTempFilePath;

    public FileData OrgFileData { get; private set; }  
    public void SetPath(string filepath)
    {
        Filename = Path.GetFileNameWithoutExtension(filepath);
        OrgFilePath = filepath;
        UpdateLatestFilesList(filepath);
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
        // Returns the same fixed "tempfile" path that InternalInitAsync writes streamed data to,
        // so a caller can fill it directly. A path that was set earlier is kept.
        return OrgTempFilePath ??= Path.Combine(TempDirectoryPath, "tempfile");
    }

    protected override async Task InternalInitAsync()
    {
        // The password is applied before loading and is cleared only after a successful
        // conversion, so it is still there for another attempt after a failure.
        CellLoadOptions.Password = Password;
        LoadError = LoadErrorEnum.None;

        try
        {
            if (OrgFileData != null)
            {
                string path = Path.Combine(TempDirectoryPath, "tempfile");
                FileStream newFile = new(path, FileMode.Create);
                await using (newFile)
                {
                    await OrgFileData.Data.CopyToAsync(newFile);
                    newFile.Close();
                    OrgFileData.Data.Close();

                    OrgTempFilePath = path;
                    // Clearing the stream reference makes a second init load from the copy written
                    // here instead of reading the closed stream again.
                    OrgFileData = null;
                }
            }

            TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
            // The workbook is disposed at the end of the try block. Only the PDF written to
            // TempFilepath is kept.
            using var workbook = new Workbook ((OrgTempFilePath??OrgFilePath), CellLoadOptions);

            workbook.Save(TempFilepath, PdfSaveOptions);
            CellLoadOptions.Password = null;
            Password = null;
            HasChanges = true;
        }
        catch (Aspose.Cells.CellsException x) when  (x.Code == ExceptionType.IncorrectPassword) 
        {
            LoadError = LoadErrorEnum.IncorrectPassword;
        }
        catch (Aspose.Cells.CellsException x) when (x.Code == ExceptionType.FileFormat)
        {
            LoadError = LoadErrorEnum.IncorrectPassword;
        }
        catch (Exception)
        {
            LoadError = LoadErrorEnum.Unknown;
        }
    }

    readonly LoadOptions CellLoadOptions = new();
    /// <summary>
    /// Static, so every ExcelDocument instance shares one set of PDF save options.
    /// </summary>
    private static readonly PdfSaveOptions PdfSaveOptions = new();

    #endregion Methoden
}
