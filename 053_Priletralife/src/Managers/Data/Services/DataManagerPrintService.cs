/*
 * Prints a print context through PrintManager, but first shows a message and refuses when
 * reporting is disabled. For exports outside design mode, a handler stores the produced PDF in the
 * internal document library under a folder for the current month. The handler is detached after
 * execution.
 */
using Priletra.life.Managers.Data.Models;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data.Services;

public class DataManagerPrintService : IDataManagerPrintService
{
    /// <summary>
    /// Shared instance, created on the first access of Value.
    /// </summary>
    public static Lazy<IDataManagerPrintService> Instance = new(() => new DataManagerPrintService());

    public async Task<bool> PrintAsync(PrintContext context)
    {
        if (!PrintManager.IsReportingEnabled)
        {
            Raldero.Components.Dialogs.Msg.Show(
                   Resources.Strings.TopDruckenNichtMöglich,
                               "Auswertungssystem deaktiviert",
                               "Das Auswertungssystem ist zurzeit deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.<br/><br/>Der Vorgang wird nun abgebrochen.");
            // Returns false before logging or creating a PrintManager.
            return false;
        }

        Log.Info($"PRINT: {context.Title} ({(context.Preview ? "Preview" : "")},{(context.Design ? "Design" : "")}) - {context.Document} (SubId: {context.PrintSubId})");

        PrintManager printManager = new(new EntityDataProvider(context.Data, context.NavigationProperties), context.Document, context.PrintSubId, context.PrintVariables, context.Preview, context.Design, context.Export, true, false, false)
        {
            Owner = MainModule.AppMainWindow
        };

        var afterPrintHandler = new PrintManager.AfterPrintExecuteEventHandler((_, args) =>
        {
            InterneDokumentenBibliothek library = new(InterneBibliotheksarten.Auswertung);
            // The folder is named yyyy-MM and is created on demand, so exports are grouped by
            // month; the file name adds a timestamp to the title.
            TreeNode rootNode = library.DirectoryRootTreeNode.GetOrCreateChildDirectory(DateTime.Now.ToString("yyyy-MM"));
            library.CreateFile(args.ExportStream!,
                               rootNode,
                               $"{context.Title} {DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss")}.pdf",
                               Priletra.life.Identity.IdentityManager.ClientId,
                               library.GetDokumententyp(null, "pdf").Id);
        });

        // Only exports outside design mode are archived.
        if (context.Export && !context.Design)
        {
            printManager.AfterPrintExecute += afterPrintHandler;
        }

        try
        {
            await printManager.ExecuteAsync();
            return true;
        }
        catch (Exception)
        {
            // Exceptions reach the caller unchanged, and finally still detaches the handler.
            throw;
        }
        finally
        {
            // Removing a handler that was never attached does nothing, so this runs on every path.
            printManager.AfterPrintExecute -= afterPrintHandler;
        }
    }
}
