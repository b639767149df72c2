/*
 * Loads Word-family documents from a path or from in-memory file data and converts each one to a
 * PDF inside the processor's temp directory. Failures become a LoadError value instead of an
 * exception. One of SetPath, SetFileData or SetTempFile picks the source before InternalInitAsync
 * runs. In-memory data is first written to a file named "tempfile", and the loaded document is
 * then saved as PDF to TempFilepath.
 */
using System;
using Aspose.Words;
using Aspose.Words.Loading;
using Aspose.Words.Saving;
using System.IO;
using System.Threading.Tasks;
using Priletra.clip.Common;
using static Priletra.clip.Common.VirtualFileDataObject;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;

namespace Priletra.clip.Controller.Documents
{
  public class WordDocument : DocumentProcessorBase, IFileLoader
  {
    private LoadOptions WordLoadOptions = new LoadOptions();

    public static string[] Extensions => "docx,doc,docm,dotx,dotm,rtf,odt,ott"
      .Split(',');

    public static int Priority { get; } = 400;

    public FileData? OrgFileData { get; private set; }


    private string? OrgFilePath;
    private string? OrgTempFilePath;

    /// <summary>
    /// A single static instance that every WordDocument shares. It turns on extra text positioning
    /// in the PDF output.
    /// </summary>
    private static PdfSaveOptions PdfSaveOptions = new PdfSaveOptions
      { AdditionalTextPositioning = true };

    public WordDocument()
    {
    }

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
      // Returns the path the caller should write the file to. Because of ??=, later calls keep
      // returning the first path.
      return OrgTempFilePath ??= Path.Combine(TempDirectoryPath, "tempfile");
    }

    protected override async Task InternalInitAsync()
    {
      WordLoadOptions.Password = Password;

      // The error is reset before each attempt, so a retry with a new password starts clean.
      LoadError = LoadErrorEnum.None;
      try
      {
        if (OrgFileData != null)
        {
          // This is the same "tempfile" path SetTempFile hands out. The stream is then closed and
          // OrgFileData cleared, so a later init loads from this file.
          string path = Path.Combine(TempDirectoryPath, "tempfile");
          await using var newFile = new FileStream(path, FileMode.Create);
          await OrgFileData.Data.CopyToAsync(newFile);
          newFile.Close();
          OrgFileData.Data.Close();
          OrgTempFilePath = path;
          OrgFileData = null;
        }


        TempFilepath ??= Path.Combine(TempDirectoryPath, $"{TempFileName}");

        // The temporary copy takes precedence over the original path.
        var doc = new Aspose.Words.Document(OrgTempFilePath ?? OrgFilePath, WordLoadOptions);
        doc.Save(TempFilepath, PdfSaveOptions);



        // The password is cleared only after a successful conversion. When loading fails it stays
        // set.
        WordLoadOptions.Password = null;
        Password = null;
        HasChanges = true;
      }
      catch (IncorrectPasswordException)
      {
        LoadError = LoadErrorEnum.IncorrectPassword;
      }
      catch (UnsupportedFileFormatException)
      {
        LoadError = LoadErrorEnum.WrongFormat;
      }
      catch (Exception)
      {
        LoadError = LoadErrorEnum.Unknown;
      }
    }
  }
}
