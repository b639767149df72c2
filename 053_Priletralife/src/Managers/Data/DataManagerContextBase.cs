using DevExpress.Mvvm;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors.Filtering;
using NLog;
using seltania.controlsWPF;
using Priletra.life.Identity;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Data;

/// <summary>
///     Basis-Kontext für Datenverwaltungsfunktionen. Stellt gemeinsame Eigenschaften und Methoden für die Verwaltung von Datensätzen bereit.
/// </summary>
public abstract class DataManagerContextBase
    : ViewModelBase, IDataManagerContext
{
    /// <summary>
    /// Text shown while a derived context is busy; each derived class supplies it.
    /// </summary>
    public abstract string BusyText { get; }

    /// <summary>
    ///     Die aktuell ausgewählten Datensätze in der Datenansicht.
    /// </summary>
    public List<DataManagerRowEntry> SelectedItems { get; } = [];

    /// <summary>
    ///     Initialisiert eine neue Instanz der <see cref="DataManagerContextBase" />.
    /// </summary>
    protected DataManagerContextBase(Func<IDialogService> service)
    {
        GetPrintModelSelectorDialog = service;
        // Assigning Items goes through the setter, which calls UpdateVisibleItems, so VisibleItems
        // is set before any load.
        Items = [];
    }

    /// <summary>
    ///     Fabrik-Methode für Dialog
    /// </summary>
    public Func<IDialogService> GetPrintModelSelectorDialog { get; init; }

    /// <summary>
    ///     Titel des Hauptdialogfensters.
    /// </summary>
    protected string DialogTitle { get; } = "Bestandsmanager";

    /// <summary>
    ///     Zentrale Schnittstelle für die Erstellung verschiedener Druck- und Exportvarianten im Bereich der Datenverwaltung.
    /// </summary>
    protected IPrintContextService PrintContextService
        => global::Priletra.life.Managers.Data.PrintContextService.Instance.Value;

    /// <summary>
    ///     Zentrale Schnittstelle für die Ausführung verschiedener Datenverwaltungsbefehle.
    /// </summary>
    protected IDataManagerCommandService CommandService
        => DataManagerCommandService.Instance.Value;

    /// <summary>
    ///     Eine Zuordnung von Namen zu PrintSubId für Druckoperationen.
    /// </summary>
    protected virtual Dictionary<string, PrintSubIds> SubIdByNames
        => [];

    /// <summary>
    /// Change tracking is disabled for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled { get; }
        = false;

    /// <summary>
    ///     Gibt an, ob sich der Kontext im Designmodus befindet.
    /// </summary>
    public bool Design
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Die aktuelle PrintSubId, die für Druckoperationen verwendet wird.
    /// </summary>
    public virtual int? PrintSubId { get; protected set; }

    /// <summary>
    ///     Gibt an, ob der Kontext bearbeitbare Eigenschaften hat.
    /// </summary>
    public bool HasEditableProperties
        => EditableProperties.Any();

    /// <summary>
    ///     Die Liste der bearbeitbaren Eigenschaften.
    /// </summary>
    public virtual List<EditableProperty> EditableProperties
        => [];

    /// <summary>
    ///     Gibt an, ob der TN-Filter aktiv ist.
    /// </summary>
    public bool UseTnFilter
    {
        get => GetValue<bool>();
        // Toggling the filter reloads from the source, but the returned task is not awaited, so
        // the setter returns before loading ends.
        set => SetValue(value, newValue => LoadDataAsync());
    }

    /// <summary>
    ///     Gibt an, ob gelöschte Datensätze angezeigt werden.
    /// </summary>
    public bool ShowDeletedEntries
    {
        get => GetValue<bool>();
        // Only the in-memory filter is reapplied here; unlike UseTnFilter, this does not reload.
        set => SetValue(value, _ => UpdateVisibleItems());
    }

    /// <summary>
    ///     Gibt an, ob die Löschen-Schaltfläche sichtbar ist.
    /// </summary>
    public bool IsDeleteVisible
        => !ShowDeletedEntries;

    /// <summary>
    ///     Gibt an, ob die Wiederherstellen-Schaltfläche sichtbar ist.
    /// </summary>
    public bool IsRestoreVisible
        => ShowDeletedEntries;

    /// <summary>
    ///     Die Liste der geladenen Datensätze.
    /// </summary>
    public List<DataManagerRowEntry> Items
    {
        get => GetValue<List<DataManagerRowEntry>>();
        // Assigning a new list refreshes VisibleItems at once; changing the existing list in place
        // does not, because the setter never runs.
        set => SetValue(
            value,
            _ => UpdateVisibleItems()
        );
    }

    /// <summary>
    ///     Aktualisiert die sichtbaren Datensätze basierend auf dem aktuellen Filter-Status.
    /// </summary>
    protected void UpdateVisibleItems()
    {
        Log.Info("DataManager :: Updating visible items");

        // Only entries whose deleted flag matches ShowDeletedEntries are shown, so the active and
        // deleted views never mix; the list is rebuilt as a new collection on every call, not
        // edited in place.
        VisibleItems = [..Items.Where(x => x.TechDaten.Geloescht == ShowDeletedEntries)];

        // The button visibilities depend on ShowDeletedEntries, so they are raised here, because
        // every flag change reaches this method.
        Changed(nameof(IsDeleteVisible), nameof(IsRestoreVisible));
    }

    /// <summary>
    ///     Die Liste der sichtbaren Datensätze.
    /// </summary>
    public ObservableCollection<DataManagerRowEntry> VisibleItems
    {
        get => GetValue<ObservableCollection<DataManagerRowEntry>>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Der aktuell ausgewählte Datensatz.
    /// </summary>
    public DataManagerRowEntry SelectedItem { get; set; }

    /// <summary>
    ///     Die aktuell ausgewählte bearbeitbare Eigenschaft.
    /// </summary>
    public EditableProperty SelectedEditableProperty
    {
        get => GetValue<EditableProperty>();
        set => SetValue(value);
    }

    /// <summary>
    ///     Lädt die Daten asynchron.
    /// </summary>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public virtual Task LoadDataAsync()
        => Task.CompletedTask;

    /// <summary>
    ///     Löscht die ausgewählten Datensätze asynchron.
    /// </summary>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public virtual Task DeleteEntriesAsync()
        => Task.CompletedTask;

    /// <summary>
    ///     Stellt die ausgewählten Datensätze wieder her asynchron.
    /// </summary>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public virtual Task RestoreEntriesAsync()
        => Task.CompletedTask;

    /// <summary>
    ///     Führt Batch-Bearbeitung für die ausgewählten Datensätze asynchron durch.
    /// </summary>
    /// <param name="context">Der Kontext für die Batch-Bearbeitung.</param>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public virtual Task BatchEditEntriesAsync(BatchEditContext context)
        => Task.CompletedTask;

    /// <summary>
    ///     Entfernt die freien EMAW-Markierungen der ausgewählten Datensätze asynchron.
    /// </summary>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public virtual Task FreeEmawEntriesAsync()
        => Task.CompletedTask;

    /// <summary>
    ///     Wechselt die aktuell angezeigte Ansicht zwischen aktiven und gelöschten Datensätzen.
    /// </summary>
    /// <returns>Eine Task, die die asynchrone Operation darstellt.</returns>
    public Task SwitchActiveView()
    {
        ShowDeletedEntries = !ShowDeletedEntries;
        return Task.CompletedTask;
    }

    /// <summary>
    ///     Erstellt einen Druckkontext basierend auf der <see cref="PrintSubId" />.
    /// </summary>
    /// <param name="reason">Der Grund für den Druck (optional).</param>
    /// <param name="isDesign">Gibt an, ob der Druckkontext im Designmodus erstellt wird.</param>
    /// <returns>Ein <see cref="PrintContext" /> oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public virtual PrintContext CreatePrintContext(string reason, bool isDesign = false)
        => PrintSubId switch
           {
               (int)PrintSubIds.PersonEMAWFree                => CreateFreeEmawPrintContext(isDesign, reason),
               (int)PrintSubIds.ParticipationPartDelete       => CreateDeletePrintContext(isDesign, reason),
               (int)PrintSubIds.ParticipationPartRestore      => CreateRestorePrintContext(isDesign, reason),
               (int)PrintSubIds.ParticipationPartBatchEdit    => CreateBatchEditPrintContext(isDesign, reason),
               (int)PrintSubIds.DocumentationDelete           => CreateDeletePrintContext(isDesign, reason),
               (int)PrintSubIds.DocumentationRestore          => CreateRestorePrintContext(isDesign, reason),
               (int)PrintSubIds.DocumentationBatchEdit        => CreateBatchEditPrintContext(isDesign, reason),
               _                                              => null
           };

    /// <summary>
    ///     Erstellt einen Druckkontext für das Löschen basierend auf der <see cref="PrintSubId" />.
    /// </summary>
    /// <param name="isDesign">Gibt an, ob der Druckkontext im Designmodus erstellt wird.</param>
    /// <param name="reason">Der Grund für das Löschen (optional).</param>
    /// <returns>Ein <see cref="PrintContext" /> oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public virtual PrintContext CreateDeletePrintContext(bool isDesign, string reason)
        => null;

    /// <summary>
    ///     Erstellt einen Druckkontext für das Wiederherstellen basierend auf der <see cref="PrintSubId" />.
    /// </summary>
    /// <param name="isDesign">Gibt an, ob der Druckkontext im Designmodus erstellt wird.</param>
    /// <param name="reason">Der Grund für die Wiederherstellung (optional).</param>
    /// <returns>Ein <see cref="PrintContext" /> oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public virtual PrintContext CreateRestorePrintContext(bool isDesign, string reason)
        => null;

    /// <summary>
    ///     Erstellt einen Druckkontext für die Batch-Bearbeitung basierend auf der <see cref="PrintSubId" />.
    /// </summary>
    /// <param name="isDesign">Gibt an, ob der Druckkontext im Designmodus erstellt wird.</param>
    /// <param name="reason">Der Grund für die Batch-Bearbeitung (optional).</param>
    /// <returns>Ein <see cref="PrintContext" /> oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public virtual PrintContext CreateBatchEditPrintContext(bool isDesign, string reason)
        => null;

    /// <summary>
    ///     Erstellt einen Druckkontext für das Entfernen der freien EMAW-Markierungen basierend auf der <see cref="PrintSubId" />.
    /// </summary>
    /// <param name="isDesign">Gibt an, ob der Druckkontext im Designmodus erstellt wird.</param>
    /// <param name="reason">Der Grund für das Entfernen der Markierungen (optional).</param>
    /// <returns>Ein <see cref="PrintContext" /> oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public virtual PrintContext CreateFreeEmawPrintContext(bool isDesign, string reason)
        => null;

    /// <summary>
    ///     Erstellt einen Designdruckkontext asynchron basierend auf der aus dem Dialog gewählten Druckvariante <see cref="PrintSubIds" />.
    /// </summary>
    /// <returns>Ein Task, der den <see cref="PrintContext" /> liefert, oder null, wenn keine Druckvariante verfügbar ist.</returns>
    public Task<PrintContext?> CreateDesignPrintContextAsync()
    {
        var selector = new PrintContextSelectorViewModel
        {
            SelectableSubIds = SubIdByNames
        };

        // Ermögliche dem Nutzer die Auswahl der gewünschten Designvariante
        var dialogResult
            = this.GetPrintModelSelectorDialog
                  .Invoke()
                  .ShowDialog
                  (
                      MessageButton.OKCancel,
                      "Designkontext auswählen",
                      selector
                  );

        // Der Nutzer hat die Auswahl nicht bestätigt
        if (dialogResult != MessageResult.OK)
        {
            // Cancel, or any result other than OK, yields null rather than an exception, so
            // callers must expect a null context.
            return Task.FromResult<PrintContext?>(null);
        }

        try
        {
            // Setze die aus dem Dialog gewählte SubId für weitere interne Aktionen
            PrintSubId = (int)selector.SelectedSubId;

            // Bereite den passenden Payload vor
            var payload = CreatePayload(selector.SelectedSubId, isDesign: true);

            // Der Typ der Druckvariante bietet keine Payloaderstellung
            if (payload is null)
            {
                // A variant with no payload support also yields null instead of an error from the
                // service.
                return Task.FromResult<PrintContext?>(null);
            }

            // Erstelle den Druckkontext basierend auf der aktuellen PrintSubId
            return this.PrintContextService
                       .CreatePrintContextAsync(selector.SelectedSubId, payload);
        }
        finally
        {
            // This runs as soon as the task is returned, not when it completes, so a PrintSubId
            // read after an await inside the service is already null.
            PrintSubId = null;
        }
    }

    /// <summary>
    ///     Erstellt den passenden <see cref="IPrintContextCreatorPayload" /> für den CreatePrintContext.
    /// </summary>
    /// <param name="vmSelectedSubId">Der Typ der Druckvariante</param>
    /// <param name="isDesign">Gibt an, ob der zu erstellende PrintContext im Designmodus erstellt wird.</param>
    /// <returns>Der dem Typ entsprechende Payload. Null wenn der Typ keine Payloaderstellung anbietet.</returns>
    protected virtual IPrintContextCreatorPayload CreatePayload(PrintSubIds vmSelectedSubId, bool isDesign)
        => null;

    /// <summary>
    ///     Führt den Print-Vorgang aus und gibt Auskunft, ob diese erfolgreich war.
    /// </summary>
    /// <param name="context">Kontext</param>
    /// <returns>Exportflag</returns>
    public async Task<bool> PrintAsync(PrintContext context)
    {
        // Drucken ist von Administration aus gestoppt worden
        if (!PrintManager.IsReportingEnabled)
        {
            Msg.Show
            (
                Strings.TopDruckenNichtMöglich,
                "Auswertungssystem deaktiviert",
                "Das Auswertungssystem ist zurzeit deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich." + "<br/>" + 
                "<br/>" + 
                "Der Vorgang wird nun abgebrochen."
            );
            // Returning false here means nothing was printed or exported, the same as the failure
            // path.
            return false;
        }
        
        // Erstelle ein Druckmanager für die gewünschtc PrintSubId. 
        Log.Info($"PRINT: {context.Title} ({(context.Preview ? "Preview" : "")},{(context.Design ? "Design" : "")}) - {context.Document} (SubId: {context.PrintSubId})");
        var pm = new PrintManager(new EntityDataProvider(context.Data, context.NavigationProperties),
                                  context.Document,
                                  context.PrintSubId,
                                  context.PrintVariables,
                                  context.Preview,
                                  context.Design,
                                  context.Export, true, false, false)
                 {
                     Owner = MainModule.AppMainWindow
                 };

        // Erzeuge einen nach dem Druck auszuführenden Handler, der das erzeugte PDF-Dokument als interne Datei verfügbar macht. 
        var afterPrintExecuteEventHandler = new PrintManager.AfterPrintExecuteEventHandler((object _, AfterPrintEventArgs e) =>
        {
            // Erzeuge eine interne Datei im Dokumentenordner des Moduls Reporting für den Druck. 
            var documentsLibrary = new InterneDokumentenBibliothek(InterneBibliotheksarten.Dokumente);

            // Files are grouped in a monthly folder, for example "2024-03" for any export in March
            // of that year.
            var folderNode = documentsLibrary.DirectoryRootTreeNode
                                             .GetOrCreateChildDirectory(
                                                 DateTime.Now.ToString("yyyy-MM")
                                              );

            var title = context.Title;

            // The timestamp down to the second keeps names unique for repeated exports of the same
            // title, e.g. "Title 05-03-2024-14-07-09.pdf"; two exports in the same second would
            // get the same name.
            documentsLibrary
                .CreateFile(
                    e.ExportStream,
                    folderNode,
                    $"{title} {DateTime.Now:dd-MM-yyyy-HH-mm-ss}.pdf",
                    (long)IdentityManager.ClientId,
                    documentsLibrary.GetDokumententyp(null, "pdf").Id
                );
        });

        // Handler soll nur beim Export außerhalb des Designmodus genutzt werden, um auch ein druckbares PDF-Dokument zu erhalten. 
        if (context.Export && !context.Design)
        {
            // The PDF is filed only for a real export; a design session or a plain print or
            // preview creates no library file.
            pm.AfterPrintExecute += afterPrintExecuteEventHandler!;
        }

        // Starte nun den Druckvorgang bzw. zeige eine Vorschau desselben an.
        try
        {
            await pm.ExecuteAsync();
            return true;
        }
        catch (Exception ex)
        {
            // The innermost exception message is shown because wrapped print errors usually carry
            // the useful text there; it may be null, which leaves the message empty.
            var xMessage = ex.GetLastInnerException()?
                             .Message;
            Msg.Show("Druckmanager",
                     Strings.TopDruckenNichtMöglich,
                     $"{xMessage}<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.",
                     MsgButtons.OK,
                     MsgIcons.Error,
                     exception: ex);
            return false;
        }
        finally
        {
            // The handler is removed even on failure, so a PrintManager that is reused never files
            // the same export twice.
            pm.AfterPrintExecute -= afterPrintExecuteEventHandler;
        }
    }

    /// <summary>
    /// Returns an empty string both on cancel and on empty input, so callers cannot tell the two
    /// apart.
    /// </summary>
    protected string GetReason(string detailText)
    {
        var reason = string.Empty;
        if (!Input.Show(DialogTitle, detailText, ref reason, Input.InputTypes.Text))
        {
            return string.Empty;
        }

        return reason;
    }
}

/// <summary>
/// Pairs a batch-edited item with its value before the edit, as text, for logging or reports.
/// </summary>
public class BatchEditWrapper<T>(T item, string old)
{
    public T Item { get; } = item;

    public string OldValue { get; } = old;
}
