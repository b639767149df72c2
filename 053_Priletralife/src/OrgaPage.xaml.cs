using static Priletra.common.MainClass;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Layout;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Diagram.Commands;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types;
using Priletra.life.Infrastructure;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Components;
using Priletra.life.Printing;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using seltania.controlsWPF;

namespace Priletra.life;

/// <summary>
/// Anzeigt oder bearbeitet das Organigramm.
/// </summary>
public partial class OrgaPage:BasePage
{
    #region Felder

    /// <summary>
    /// ViewModel der Seite.
    /// </summary>
    private readonly OrgaPageViewModel ViewModel;
    /// <summary>
    /// Diagrammsteuerung zum Anzeigen des Diagramms.
    /// </summary>
    private readonly DiagramControl DiagramControl;
    /// <summary>
    /// Befehl zum Akzeptieren des Dialogs.
    /// </summary>
    public static RoutedCommand OkCommand= new RoutedCommand();
    /// <summary>
    /// Befehl zum Verwerfen des Dialogs.
    /// </summary>
    public static RoutedCommand CancelCommand= new RoutedCommand();
    /// <summary>
    /// Befehl zum Wechsel des Designermodus.
    /// </summary>
    public static RoutedCommand DesignerCommand = new RoutedCommand("Designer|Organigramm bearbeiten|Ermöglicht die Bearbeitung des Organigramms.", typeof(OrgaPage));
    /// <summary>
    /// Befehl zum Neu anordnen des Diagramms.
    /// </summary>
    public static RoutedCommand ResetCommand = new RoutedCommand("Reset|Diagramm zurücksetzen|Setzt das Design des Organigramms auf den Standard zurück.", typeof(OrgaPage));
    /// <summary>
    /// Schablone für die Abteilungen.
    /// </summary>
    private DataTemplate DepartmentDiagramShapeTemplate;
    /// <summary>
    /// Schablone für die Positionen.
    /// </summary>
    private DataTemplate PositionDiagramShapeTemplate;
    /// <summary>
    /// Schablone für die Personen.
    /// </summary>
    private DataTemplate PersonDiagramShapeTemplate;
    /// <summary>
    /// Befehl zum Ändern von Elementeigenschaften.
    /// </summary>
    public static RoutedCommand ChangeCommand = new RoutedCommand();
    /// <summary>
    /// Bibliothek für das Speichern der Dateien.
    /// </summary>
    private OnlineDokumentenBibliothek? Library;
    /// <summary>
    /// Datei im Objektserver.
    /// </summary>
    private OnlineDirectoryEntryFile? DocumentFile;

    #endregion

    /// <summary>
    /// Registriert die Objekttypen des Diagramms.
    /// </summary>
    static OrgaPage()
    {
        RegisterItemType();
    }

    /// <summary>
    /// Ermittelt die Seiten-Berechtigungsart.
    /// </summary>
    public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename = "", bool RightsGuard = false) => PageRightZuständigkeitart.Mandant;

    /// <summary>
    /// Ermittelt die Seiten-Berechtigungsart.
    /// </summary>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Mandant;

    /// <summary>
    /// Registriert alle Objekttypen, die im Diagramm verwendet werden.
    /// </summary>
    private static void RegisterItemType()
    {
        DiagramControl.ItemTypeRegistrator.Register(typeof(PersonDiagramShape));
        DiagramControl.ItemTypeRegistrator.Register(typeof(DepartmentDiagramShape));
        DiagramControl.ItemTypeRegistrator.Register(typeof(PositionDiagramShape));
        DiagramControl.ItemTypeRegistrator.Register(typeof(PersonDiagramContentItem));
        DiagramControl.ItemTypeRegistrator.Register(typeof(DepartmentDiagramContentItem));
        DiagramControl.ItemTypeRegistrator.Register(typeof(PositionDiagramContentItem));
    }
    /// <summary>
    /// Initialisiert die Seite.
    /// </summary>
    /// <param name="ActivateDesigner">Gibt an, ob der Designermodus aktiviert wird</param>
    public OrgaPage(bool ActivateDesigner=false)
    {
        // Designerelemente initialisieren
        InitializeComponent();
        // Ansichtsmodell holen
        ViewModel=(OrgaPageViewModel)FindResource("ViewModel");

        // Designer-Modus
        ViewModel.IsDesigner=ActivateDesigner;

        // Diagramm initialisieren
        if (ActivateDesigner) {
            // The designer control gets ribbon actions that rename its pages, move them into the
            // DIAGRAMM category and remove file, save, print and zoom buttons, so the page's own
            // save and print are used instead.
            DiagramControl=new DiagramDesignerControl();
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new UpdateAction() { ElementName="rpHome", PropertyName="Caption", Value="Startseite" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new UpdateAction() { ElementName="rpDesign", PropertyName="Caption", Value="Design" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new UpdateAction() { ElementName="rpView", PropertyName="Caption", Value="Ansicht" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new MoveRibbonPageAction() { PageName="rpHome", TargetPageCategoryName="DIAGRAMM" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new MoveRibbonPageAction() { PageName="rpDesign", TargetPageCategoryName="DIAGRAMM" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new MoveRibbonPageAction() { PageName="rpView", TargetPageCategoryName="DIAGRAMM" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new MoveRibbonPageAction() { PageName="rpInsert", TargetPageCategoryName="DIAGRAMM" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bSave" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bSaveAsFile" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bSaveFile" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="rsbZoomEditor" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bQuickPrint" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bPrintMenu" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bPrint" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bOpenFile" });
            ((DiagramDesignerControl)DiagramControl).Actions.Add(new RemoveAction() { ElementName="bNewFile" });
        } else {
            DiagramControl=new DiagramControl();
        }
        DiagramControl.ExceptionMessage+=DiagramExceptionHandler;
        DiagramControl.ItemsChanged+=DiagramItemsChanged;
        DiagramControl.AddingNewItem+=DiagramControl_AddingNewItem;
        DiagramControl.Theme=DiagramThemes.Linear;
        DiagramControl.SelectedStencils.Add("BasicShapes");
        DiagramControl.SelectedStencils.Add("ArrowShapes");
        DiagramControl.ShowRulers=ActivateDesigner;
        DiagramControl.ShowGrid=ActivateDesigner;
        DiagramControl.ShowPageBreaks=false;
        DiagramControl.CanvasSizeMode=CanvasSizeMode.Fill;

        // Diagramm einfügen
        RootGrid.Children.Add(DiagramControl);
    }

    /// <summary>
    /// Wird aufgerufen, wenn eine Ausnahme im Diagramm auftritt.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void DiagramExceptionHandler(object sender, DiagramExceptionMessageEventArgs e)
    {
        Msg.Show("Diagramm", "Fehler im Diagramm", "Es trat ein Verarbeitungsfehler im Diagrammsystem auf:<br />"+e.Message, MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, e.Exception);
        // Marking the event handled prevents the diagram control's own handling of the error after
        // the message is shown.
        e.Handled=true;
    }

    /// <summary>
    /// Wird aufgerufen, sobald sich der Inhalt des Diagrams ändert.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void DiagramItemsChanged(object sender, DiagramItemsChangedEventArgs e)
    {
    }

    /// <summary>
    /// Wird aufgerufen, wenn der OK-Befehl ausgeführt wird.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {

    }
    /// <summary>
    /// Wird aufgerufen, wenn geprüft werden soll, ob der OK-Befehl aktiv sein soll.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        
    }
    /// <summary>
    /// Wird aufgerufen, wenn der Cancel-Befehl ausgeführt wird.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {

    }
    /// <summary>
    /// Wird aufgerufen, wenn geprüft werden soll, ob der Cancel-Befehl aktiv sein soll.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {

    }
    /// <summary>
    /// Wird aufgerufen, wenn der Reset-Befehl ausgeführt wird.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void ResetCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (Msg.Show("Zurücksetzen", "Auf Standard zurücksetzen", "Wenn Sie das Design des Organigrams auf den Standard zurücksetzen, werden alle Anpassungen, die bisher vergenommen wurden, entfernt. Die Abteilungen, Positionen und Mitarbeiter bleiben erhalten. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Yes) {
            // Das Dokument zurücksetzen
            ResetDiagramControlDocument();
        }
    }
    /// <summary>
    /// Wird aufgerufen, wenn geprüft werden soll, ob der Reset-Befehl aktiv sein soll.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void ResetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute=true;
    }
    /// <summary>
    /// Wird aufgerufen, wenn der Designer-Befehl ausgeführt wird.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void DesignerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (ViewModel.IsDesigner) {
            // Die Seite im Nicht-Designermodus neu laden
            MainModule.NavigateTo(typeof(OrgaPage), [false], "Organisationsstruktur");
        } else {
            if (!App.ClientDbSettings.HasCustomizedOrgChart) {
                if (Msg.Show("Info", "Organigramm bearbeiten", "Wenn Sie das Organigram bearbeiten, wird die automatische Anordnung deaktiviert. D.h. Sie müssen zukünftig alle Beziehungen selbst einzeichnen. Dies gibt Ihnen jedoch auch eine weitreichende Flexibilität. Möchten Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Information, MsgResult.Yes) != MsgResult.Yes) {
                    // Abbruch
                    return;
                }
                // Order matters: the automatic layout is stored first, and only then is the flag
                // set, so a cancel or an exception earlier on leaves automatic mode active.
                LoadDiagramControlDocument(true);
                SaveDiagramControlDocument();
                App.ClientDbSettings.HasCustomizedOrgChart=true;
                App.ClientDbSettings.Save();
            }
            // Die Seite im designermodus neu laden
            MainModule.NavigateTo(typeof(OrgaPage), [true], "Organigramm bearbeiten");
        }
    }
    /// <summary>
    /// Wird aufgerufen, wenn geprüft werden soll, ob der Designer-Befehl aktiv sein soll.
    /// </summary>
    /// <param name="sender">Auslöser des Ereignisses</param>
    /// <param name="e">Eigenschaften des Ereignisses</param>
    private void DesignerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute=true;
    }

    /// <summary>
    /// Fügt Knöpfe zum Öffnen des Aktionsmenüs ein.
    /// </summary>
    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen");
        if (ViewModel.IsDesigner) {
            AddMenuItem(DesignerCommand, "Organigramm ansehen", Icons.eye);
            AddMenuItem(ResetCommand, "Auf Standarddesign zurücksetzen", Icons.rotate);
        } else {
            AddMenuItem(DesignerCommand, "Organigramm bearbeiten");
            AddMenuItem(ResetCommand, "Auf Standarddesign zurücksetzen", Icons.rotate);
        }
    }

    /// <summary>
    /// Wird ausgelöst, bevor das Laden der Daten beginnt.
    /// </summary>
    /// <param name="Argument">Fortgesetzt werden soll</param>
    protected override bool LoadDataAsyncBegin(object? Argument)
    {
        // Daten werden geladen
        ViewModel.SetBusy("Daten werden vom Server abgerufen...");
        // Daten zurücksetzen
        ViewModel.Reset();
        // Diagramm zurücksetzen
        DiagramControl.NewDocument();

        // BeginInit is matched by EndInit in LoadDataAsyncComplete.
        DiagramControl.BeginInit();

        // Daten werden jetzt geladen
        return true;
    }

    /// <summary>
    /// Lädt die Daten asynchron.
    /// </summary>
    /// <param name="worker">Auslöser des Hintergrundereignisses</param>
    /// <param name="Argument">Übergabeargument für den Startparameter, der im Ereignis LoadDataAsyncBegin gesetzt wurde</param>
    /// <param name="Close">Wird auf True gesetzt, wenn die Seite geschlossen werden soll.</param>
    /// <returns>Ladeergebnis</returns>
    protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
    {
        // Datenbank wurde noch nicht geladen, neu anbinden
        RenewContext(worker);

        // Die Abteilungen, Personen und Positionen
        FirmenAbteilungen[] Departments;
        Mitarbeiter[] Employees;
        using (var scope = dbLock.EnterScope()) {
            Departments=db.FirmenAbteilungen.Where(y => y.FirmaID==IdentityManager.ClientId).OrderBy(y => y.ID).ToArray();
            if (worker.CancellationPending) {
                // Laden abbrechen
                return null;
            }
            // Only employees with a superior department or superior person are loaded, so
            // employees outside the chart never become nodes.
            Employees=db.Mitarbeiter.Include("Adressen").Where(y => y.MandantID==IdentityManager.ClientId && (y.VorgesetzteAbteilungID.HasValue || y.VorgesetztePersonID.HasValue)).ToArray();
            if (worker.CancellationPending) {
                // Laden abbrechen
                return null;
            }
            // The result is discarded; the query only loads the positions into the context,
            // presumably so that navigation properties of the entities loaded above can resolve
            // without a further query.
            var _ = db.Positionen.Where(y => y.MandantID==IdentityManager.ClientId).ToArray();
            if (worker.CancellationPending) {
                // Laden abbrechen
                return null;
            }
        }

        // Die Wurzelelemente ermitteln
        var Data = Departments.Where(y => !y.VorgesetzteAbteilungID.HasValue && !y.VorgesetztePersonID.HasValue).ToList();
        // When the client has no root department yet, one is created and stored under the client's
        // display name, so the chart always has at least one root.
        if (Data.Count==0) {
            // Noch keine Eigenorganisation vorhanden, automatisch anlegen
            var D1 = new FirmenAbteilungen() {
                FirmaID=IdentityManager.ClientId,
                Bezeichnung=MainModule.ActMandant.Anzeigename,
                IstAbteilung=true,
                IstPosition=false,
            };
            // This lock runs to the end of the method, so the rest of loading, including the photo
            // pages, runs while it is held.
            using var scope = dbLock.EnterScope();
            db.FirmenAbteilungen.Add(D1);
            db.SaveChanges();
            Data.Add(D1);
        }
        if (worker.CancellationPending) {
            // Laden abbrechen
            return null;
        }
        // The second argument is not a percentage; it selects the branch in LoadDataAsyncPartial:
        // 0 root departments, 1 departments and positions, 2 employees, 3 one photo.
        PartialdataLoaded(Data, 0);
        var CheckDepartmentIds=Data.Select(y => y.ID).ToList();
        // The root list holds only departments, so the person check set starts empty.
        var CheckPersonIds=new List<int>();

        List<FirmenAbteilungen> AddGenericDepartments;
        List<Mitarbeiter> AddGenericEmployees;

        // Die untergeordneten Positionen
        while (true) {
            // Untergeordnete Abteilungen
            AddGenericDepartments=Departments.Where(y => y.VorgesetztePersonID.HasValue && CheckPersonIds.Contains(y.VorgesetztePersonID.Value) || y.VorgesetzteAbteilungID.HasValue && CheckDepartmentIds.Contains(y.VorgesetzteAbteilungID.Value)).ToList();
            AddGenericEmployees=Employees.Where(y => y.VorgesetztePersonID.HasValue && CheckPersonIds.Contains(y.VorgesetztePersonID.Value) || y.VorgesetzteAbteilungID.HasValue && CheckDepartmentIds.Contains(y.VorgesetzteAbteilungID.Value)).ToList();
            if (!AddGenericDepartments.Any() && !AddGenericEmployees.Any()) {
                break;
            }
            // The loop walks the tree one level per pass: each pass finds departments, positions
            // and employees whose superior is in the previous level's ids. Example: root
            // department 1 yields department 4 and employee 9; the next pass checks departments
            // {4} and persons {9}. It ends on the first pass that finds nothing, so a cycle in the
            // superior references would keep it running.
            if (AddGenericDepartments.Any()) {
                PartialdataLoaded(AddGenericDepartments, 1);
            }
            if (AddGenericEmployees.Any()) {
                PartialdataLoaded(AddGenericEmployees, 2);
            }
            // Both check sets are replaced, not extended, so every pass only looks one level below
            // the previous one.
            CheckDepartmentIds=AddGenericDepartments.Select(y => y.ID).ToList();
            CheckPersonIds=AddGenericEmployees.Select(y => y.ID).ToList();
        }

        // Die Liste der angezeigten Personen mit Fotos
        var PersonIds = Employees.Select(y => y.ID).ToList();

        // Die Fotos laden. Diese sind weiter entfernt, dann wird das Anzeigen auch beschleunigt
        var take=5;
        var ct=0;
        var ready=0;
        int actCount;
        TeilnehmerFotos[] Pictures;
        // This query runs outside the database lock that guards the queries above.
        do {
            // Photos are fetched in pages of five, ordered by participant id so that Skip stays
            // stable between pages. Example: with twelve photos the pages hold 5, 5 and 2, and the
            // loop stops when a page comes back shorter than take. With exactly ten photos, one
            // extra query returns nothing.
            Pictures=db.TeilnehmerFotos.Where(y => PersonIds.Contains(y.TeilnehmerID)).OrderBy(y => y.TeilnehmerID).Skip(ready).Take(take).ToArray();
            foreach (var a in Pictures) {
                if (worker.CancellationPending) {
                    return null;
                }
                PartialdataLoaded(a, 3);
            }
            actCount=Pictures.Length;
            ready+=actCount;
        } while (actCount==take);

        return null;
    }
    /// <summary>
    /// Lädt Daten aus der Datenbank asynchron teilweise nach.
    /// </summary>
    /// <param name="worker">Auslöser des Hintergrundereignisses</param>
    /// <param name="PartialLoadedData">Asynchron nachgeladenen Daten</param>
    /// <param name="PercentageLoaded">Prozentsatz des Ladefortschritts (0 bis 100)</param>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
    {
        // The value is the kind code passed by LoadDataAsync, not a progress value; each case
        // casts the payload to the type that code stands for.
        switch (PercentageLoaded) {
            case 0:
                // Die Abteilungen und Positionen und ganz oben
                foreach (var a in (IEnumerable<FirmenAbteilungen>)PartialLoadedData!) {
                    // Root entries that are not departments get no node.
                    if (a.IstAbteilung) {
                        ViewModel.Children.Add(new OrgaPageDepartmentViewModel { ID=a.ID, DbID=a.ID, FullName=a.Bezeichnung });
                    }
                }
                break;
            case 1:
                // Die Abteilungen und Positionen
                foreach (var a in (IEnumerable<FirmenAbteilungen>)PartialLoadedData!) {
                    ViewModel.AddData(a);
                }
                break;
            case 2:
                // Die Personen
                foreach (var a in (IEnumerable<PersonenBase>)PartialLoadedData!) {
                    ViewModel.AddData(a);
                }
                break;
            case 3:
                var Person=((TeilnehmerFotos)PartialLoadedData!);
                var Employee=ViewModel.FindEmployee(Person.TeilnehmerID);
                // A photo only triggers a refresh of the Photo binding when its employee is in the
                // tree and the photo has data.
                if (Employee!=null && Person.PictureData!=null) {
                    // Das Foto nachgeladen
                    Employee.Changed("Photo");
                }
                break;
        }
    }

    /// <summary>
    /// Lädt die Daten asynchron.
    /// </summary>
    /// <param name="worker">Auslöser des Hintergrundereignisses</param>
    /// <param name="Argument">Übergabeargument für den Startparameter, der im Ereignis LoadDataAsyncBegin gesetzt wurde</param>
    /// <param name="LoadedData">Ergebnis des Hintergrundladens</param>
    /// <param name="Exception">Aufgetretene Ausnahme</param>
    /// <param name="Canceled">Wird auf True gesetzt, wenn der Vorgang abgebrochen wurde</param>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception!=null) {
            DiagramControl.EndInit();
            // Ausnahme abfangen
            switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception)) {
                case MsgResult.Cancel:
                    // Busy zurücksetzen
                    ViewModel.ClearBusy();
                    break;
                case MsgResult.Retry:
                    // Zurückkehren, damit neu geladen wird
                    return false;
            }
        } else if (!Canceled) {
            // Gültiges Ergebnis, Aktionen beim Ende des Ladevorganges
            DepartmentDiagramShapeTemplate=(DataTemplate)FindResource("DepartmentDiagramShapeTemplate");
            PositionDiagramShapeTemplate=(DataTemplate)FindResource("PositionDiagramShapeTemplate");
            PersonDiagramShapeTemplate=(DataTemplate)FindResource("PersonDiagramShapeTemplate");

            // Diagramm aufbauen
            // Aufbau aus den XML-Daten...
            if (App.ClientDbSettings.HasCustomizedOrgChart) {
                // In custom mode the layout comes from the stored file, and the freshly built
                // view-model shapes are then matched against it.
                LoadDiagramControlDocument();
                // Falsche Datentemplates korrigieren
                foreach (var item in ViewModel.FlatShapeList.OfType<DiagramContentItem>()) {
                    IEnumerable<DiagramContentItem>? Old = null;
                    if (item is DepartmentDiagramContentItem) {
                        item.ContentTemplate=DepartmentDiagramShapeTemplate;
                        // Shapes from the file are matched to database entries by id. A match
                        // takes the current content and template, and the view model is pointed at
                        // the shape from the file. A missing match is added as a new shape. Either
                        // way the node can't be deleted from the diagram, because removal goes
                        // through the menu command.
                        Old = DiagramControl.Items.OfType<DepartmentDiagramContentItem>().Where(x => x.DepartmentId==((DepartmentDiagramContentItem)item).DepartmentId).ToArray();
                    } else if (item is PositionDiagramContentItem) {
                        item.ContentTemplate=PositionDiagramShapeTemplate;
                        Old = DiagramControl.Items.OfType<PositionDiagramContentItem>().Where(x => x.PositionId==((PositionDiagramContentItem)item).PositionId).ToArray();
                    } else if (item is PersonDiagramContentItem) {
                        item.ContentTemplate=PersonDiagramShapeTemplate;
                        Old = DiagramControl.Items.OfType<PersonDiagramContentItem>().Where(x => x.PersonId==((PersonDiagramContentItem)item).PersonId).ToArray();
                    }
                    if (Old!=null) {
                        if (!Old.Any()) {
                            item.CanDelete=false;
                            DiagramControl.Items.Add(item);
                        } else {
                            Old.ForEach(e => {
                                e.Content=item.Content;
                                e.ContentTemplate=item.ContentTemplate;
                                e.CanDelete=false;
                                // This repoints to the stored shape every view-model entry that
                                // still refers to the temporary one, so later removals and
                                // connectors target the item really on the canvas.
                                ViewModel.FlatObjectList.Where(x => x.Shape==item).ForEach(x => x.Shape=e);
                            });
                        }
                    }
                }
            } else {
                // Das Diagramm neu aufbauen...
                foreach (var item in ViewModel.Children) {
                    // Roots always use the department template, since only departments are added
                    // as roots.
                    item.Shape.ContentTemplate=DepartmentDiagramShapeTemplate;

                    // Das Element selbst hinzufügen
                    DiagramControl.Items.Add(item.Shape);

                    // Die untergeordneten Elemente hinzufügen
                    AddChildsToDiagram(item);
                }
            }
            DiagramControl.EndInit();

            // Verbindungen zeichnen und das Diagramm neu anordnen...
            UpdateDiagramLayout();

            // Ladeanzeige deaktivieren
            ViewModel.ClearBusy();
        } else {
            DiagramControl.EndInit();
        }

        // true zurückgeben, damit detLoadedData nicht ausgeführt wird, solange Exception!=null oder Canceled==true ist
        return true;
    }

    /// <summary>
    /// Ordnet das Diagramm an.
    /// </summary>
    private void UpdateDiagramLayout()
    {
        // Deferred through the dispatcher so that layout and fit run after the items added so far
        // have been measured.
        DiagramControl.Dispatcher.BeginInvoke(() => {
            // Automatic tree layout would overwrite manual positions, so it runs only while the
            // chart is not customized.
            if (!App.ClientDbSettings.HasCustomizedOrgChart) {
                // Erneute Anordnung nur bei "unveränderten" Systemen
                DiagramControl.ApplyTreeLayout(new TreeLayoutSettings(20, 20, LayoutDirection.TopToBottom, false, Alignment.Center));
            }
            DiagramControl.Commands.FitToDrawing.Execute(null);
            DiagramControl.Items.ForEach(e => {
                // In the designer, only free drawing items (connectors, stencil shapes) may be
                // deleted; data nodes stay locked and are removed only through the Entfernen menu
                // item.
                e.CanDelete=ViewModel.IsDesigner && !ViewModel.FlatShapeList.Contains(e);
                e.CanMove=ViewModel.IsDesigner;
                e.CanResize=ViewModel.IsDesigner;
                e.CanRotate=ViewModel.IsDesigner;
                e.CanSelect=true;

            });
        });
    }

    /// <summary>
    /// Fügt die Elemente einem Diagramm hinzu.
    /// </summary>
    /// <param name="Parent">Knoten, dessen Programmanzeige geändert wird</param>
    private void AddChildsToDiagram(OrgaPageViewModelBase Parent)
    {
        // Gab es Kindelemente?
        if (Parent.Children==null) { return; }

        foreach (var item in Parent.Children) {
            // Datentemplate setzen
            if (item is OrgaPageDepartmentViewModel) {
                item.Shape.ContentTemplate=DepartmentDiagramShapeTemplate;
            } else if (item is OrgaPagePositionViewModel) {
                item.Shape.ContentTemplate=PositionDiagramShapeTemplate;
            } else if (item is OrgaPageEmployeeViewModel) {
                item.Shape.ContentTemplate=PersonDiagramShapeTemplate;
            }
            // Connection point index 2 is the parent's right side and index 0 is the child's top,
            // as the existing comments state.
            var Connector = new DiagramConnector() {
                Type=ConnectorType.RightAngle,
                ThemeStyleId=Parent.Shape.ThemeStyleId,
                BeginItem=Parent.Shape,
                BeginItemPointIndex=2, // Rechte Seite vom Eltern
                EndItem=item.Shape,
                EndItemPointIndex=0 // Obere Seite vom Kind
            };

            // Die Elemente zum Diagramm hinzufügen
            DiagramControl.Items.Add(item.Shape);
            DiagramControl.Items.Add(Connector);

            // Die untergeordneten Elemente hinzufügen
            AddChildsToDiagram(item);
        }
    }

    /// <summary>
    /// Fügt ein Element zum Diagramm hinzu.
    /// </summary>
    /// <param name="Parent">Knoten, dessen Programmanzeige geändert wird</param>
    private void AddLastChildToDiagram(OrgaPageViewModelBase Parent)
    {
        // Gab es Kindelemente?
        if (Parent.Children==null) {
            return;
        }

        // Einfügen
        var item = Parent.Children.LastOrDefault();
        if (item!=null) {
            // Datentemplate setzen
            if (item is OrgaPageDepartmentViewModel) {
                item.Shape.ContentTemplate=DepartmentDiagramShapeTemplate;
            } else if (item is OrgaPagePositionViewModel) {
                item.Shape.ContentTemplate=PositionDiagramShapeTemplate;
            } else if (item is OrgaPageEmployeeViewModel) {
                item.Shape.ContentTemplate=PersonDiagramShapeTemplate;
            }
            var connector = new DiagramConnector() {
                Type=ConnectorType.RightAngle,
                ThemeStyleId=Parent.Shape.ThemeStyleId,
                BeginItem=Parent.Shape,
                BeginItemPointIndex=2, // Rechte Seite vom Eltern
                EndItem=item.Shape,
                EndItemPointIndex=0 // Obere Seite vom Kind
            };

            // Die Elemente zum Diagramm hinzufügen
            DiagramControl.Items.Add(item.Shape);
            DiagramControl.Items.Add(connector);

            // Die untergeordneten Elemente hinzufügen
            AddChildsToDiagram(item);

            // Anordnung aktualisieren
            UpdateDiagramLayout();
        }
    }

    /// <summary>
    /// Speichert die Daten.
    /// </summary>
    /// <param name="Cancel">True, wenn nicht gespeichert werden soll.</param>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // Retry repeats the whole save; Ignore reports success even though nothing was stored.
        while (true) {
            try {

                // Speichern
                if (!Cancel) {
                    // Datenbank speichern
                    db.SaveChanges();
                    // The layout file is written only in custom mode and only when the diagram
                    // reports changes; database changes are saved first, so a failure there skips
                    // the file.
                    if (DiagramControl.HasChanges && App.ClientDbSettings.HasCustomizedOrgChart) {
                        // Trotdem Diagrammsteuerung speichern
                        SaveDiagramControlDocument();
                    }
                }

                return true;
            } catch (Exception ex) {
                switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex)) {
                    case MsgResult.Ignore:
                        // Änderungen ignorieren (umgehen)
                        return true;
                    case MsgResult.Cancel:
                        // Daten nicht überschreiben
                        return false;
                    case MsgResult.Retry:
                        break;
                }
            }
        }
    }

    #region COMV

    /// <summary>
    /// Druckt das Organigramm.
    /// </summary>
    /// <param name="Preview">Dokumentenvorschau anzeigen</param>
    /// <param name="Design">Dokumentenvorschau und/oder Designer?</param>
    public override void Print(bool Preview, bool Design)
    {
        var Data = new Dictionary<string, object>();
        Data.Add("ScreenshotJPG", MainModule.GetJpgImage(DiagramControl, 1d, 100));
        Data.Add("Page", "Organisationsstruktur");
        Data.Add("Titel", "Organisationsstruktur "+MainModule.ActMandant.Anzeigename);
        Print(PrintDocument.OrgChartDocument, new PrintParameter<string>("Organisationsstruktur"), Data, Preview, Design);
    }

    #endregion

    /// <summary>
    /// Prüft, ob das Element geändert werden beziehungsweise das Kontextmenü angezeigt werden kann.
    /// </summary>
    /// <param name="Sender">Auslöser des Ereignisses</param>
    /// <param name="E">Eigenschaften des Ereignisses</param>
    private void ChangeCommandCanExecute(object Sender, CanExecuteRoutedEventArgs E)
    {
        // Node commands need the first selected item to be a content node; its Content is taken as
        // the view-model entry.
        E.CanExecute=DiagramControl.SelectedItems.Any() && DiagramControl.SelectedItems.First() is DiagramContentItem;
    }

    /// <summary>
    /// Wird aufgerufen, wenn das Element geändert werden soll.
    /// </summary>
    /// <param name="Sender">Auslöser des Ereignisses</param>
    /// <param name="E">Eigenschaften des Ereignisses</param>
    private void ChangeCommandExecuted(object Sender, ExecutedRoutedEventArgs E)
    {
        // The Settings button and the context menu both select the node first, so the first
        // selected item is the node the command acts on.
        var Entry = (OrgaPageViewModelBase)((DiagramContentItem)DiagramControl.SelectedItems.First()).Content;
        switch (E.Parameter.ToString()) {
            case "ADDDEPARTMENT": // Neue Abteilung hinzufügen
                var Attr = "Neue Abteilung";
                if (Input.Show("Neue Abteilung", "Geben Sie einen Namen für die neue Abteilung ein.", ref Attr)) {
                    // Die Abteilung ertellen
                    var Department = new FirmenAbteilungen {
                        FirmaID=IdentityManager.ClientId,
                    };
                    // A new node under an employee references it as superior person; under a
                    // department or position it references it as superior department.
                    if (Entry is OrgaPageEmployeeViewModel) {
                        Department.VorgesetztePersonID=Entry.DbID;
                    } else {
                        Department.VorgesetzteAbteilungID=Entry.DbID;
                    }
                    Department.IstAbteilung=true;
                    Department.IstPosition=false;
                    Department.Bezeichnung=Attr;
                    db.FirmenAbteilungen.Add(Department);
                    // SavePage has to run before the node is built so that Department.ID holds the
                    // id the database assigned.
                    if (SavePage()) {
                        // Den Knoten im Diagramm anlegen
                        ViewModel.AddChild(Entry, new OrgaPageDepartmentViewModel(Entry) { FullName=Attr, DbID=Department.ID });
                        AddLastChildToDiagram(Entry);
                    }
                }
                break;
            case "ADDPOSITION": // Neue Position hinzufügen
                var Attr1 = "Neue Position";
                if (Input.Show("Neue Position", "Geben Sie einen Namen für die neue Position ein.", ref Attr1)) {
                    // Die Position ertellen
                    var Department = new FirmenAbteilungen {
                        FirmaID=IdentityManager.ClientId,
                    };
                    if (Entry is OrgaPageEmployeeViewModel) {
                        Department.VorgesetztePersonID=Entry.DbID;
                    } else {
                        Department.VorgesetzteAbteilungID=Entry.DbID;
                    }
                    Department.IstAbteilung=false;
                    Department.IstPosition=true;
                    Department.Bezeichnung=Attr1;
                    db.FirmenAbteilungen.Add(Department);
                    if (SavePage()) {
                        // Den Knoten im Diagramm anlegen
                        ViewModel.AddChild(Entry, new OrgaPagePositionViewModel(Entry) { FullName=Attr1, DbID=Department.ID });
                        AddLastChildToDiagram(Entry);
                    }
                }
                break;
            case "ADDPERSON": // Neuen Mitarbeiter hinzufügen
                Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", (Benutzer) => {
                    int? BenutzerID = null;
                    if (Benutzer is MitarbeiterPage.SimpleMitarbeiter) {
                        BenutzerID=((MitarbeiterPage.SimpleMitarbeiter)Benutzer).ID;
                    } else if (Benutzer is IEnumerable<MitarbeiterPage.SimpleMitarbeiter>) {
                        BenutzerID=((IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)Benutzer).Select(x => x.ID).FirstOrDefault();
                    }
                    if (BenutzerID.HasValue && BenutzerID!=0) {
                        var Mitarbeiter = db.Mitarbeiter.Single(y => y.ID==BenutzerID);
                        // Prüfen, ob der Person bereits eingefügt wurde
                        if (Mitarbeiter.VorgesetzteAbteilungID!=null || Mitarbeiter.VorgesetztePersonID!=null) {
                            Msg.Show("Organigramm", "Person vorhanden", "Diese Person ist in diesem Diagramm bereits enthalten. Jede Person kann nur einmal hinzugefügt werden.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.None);
                        } else {
                            // Eine Person hinzufügen
                            if (Entry is OrgaPageEmployeeViewModel) {
                                Mitarbeiter.VorgesetztePersonID=Entry.DbID;
                            } else {
                                Mitarbeiter.VorgesetzteAbteilungID=Entry.DbID;
                            }
                            if (SavePage()) {
                                // Den Personenknoten im Diagramm anlegen
                                ViewModel.AddChild(Entry, new OrgaPageEmployeeViewModel(Entry) { DbEntry=Mitarbeiter, DbID=Mitarbeiter.ID });
                                AddLastChildToDiagram(Entry);
                            }
                        }
                    }
                });
                break;
            case "DELETE": // Element löschen
                // Prüfen, ob das Element noch Kindelemente hat
                if (Entry.Children.Any()) {
                    // Nicht möglich
                    Msg.Show("Organigramm", "Element nicht entfernbar", "Diese Element besitzt noch "+Entry.Children.Count.SelectCase("", $"das untergeordnete Element \"{Entry.Children.First().FullName}\"", $"{{}} untergeordnete Elemente. Das erste ist \"{Entry.Children.First().FullName}\"")+". Aus diesem Grund kann es nicht gelöscht werden.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.None);
                } else {
                    // Element löschen
                    if (Entry is OrgaPageDepartmentViewModel) {
                        var DbID = Entry.DbID;
                        var Department = db.FirmenAbteilungen.Include("UntergeordnetePersonen").Where(y => y.ID==DbID).Single();
                        db.FirmenAbteilungen.Remove(Department);
                    } else if (Entry is OrgaPagePositionViewModel) {
                        var DbID = Entry.DbID;
                        var Department = db.FirmenAbteilungen.Include("UntergeordnetePersonen").Where(y => y.ID==DbID).SingleOrDefault();
                        if (Department!=null) {
                            // Any people that still reference the position are detached before it
                            // is removed.
                            if (Department.UntergeordnetePersonen.Any()) {
                                foreach (var p in Department.UntergeordnetePersonen.ToArray()) {
                                    Department.UntergeordnetePersonen.Remove(p);
                                }
                            }
                            db.FirmenAbteilungen.Remove(Department);
                        }
                    } else if (Entry is OrgaPageEmployeeViewModel) {
                        ((OrgaPageEmployeeViewModel)Entry).DbEntry.VorgesetztePersonID=null;
                        ((OrgaPageEmployeeViewModel)Entry).DbEntry.VorgesetzteAbteilungID=null;
                    }
                    if (SavePage()) {
                        // Die verknüpfenden Elemente entfernen
                        foreach (var x in DiagramControl.Items.OfType<DiagramConnector>().Where(x => x.EndItem==Entry.Shape || x.BeginItem==Entry.Shape).ToArray()) {
                            DiagramControl.Items.Remove(x);
                        }
                        // Element entfernen
                        DiagramControl.Items.Remove(Entry.Shape);
                        ViewModel.RemoveChild(Entry.Parent, Entry);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Wird aufgerufen, wenn auf ein Einstellungsknopf geklickt wird.
    /// </summary>
    /// <param name="Sender">Auslöser des Ereignisses</param>
    /// <param name="E">Eigenschaften des Ereignisses</param>
    private void SettingsButtonCLick(object Sender, RoutedEventArgs E)
    {
        if (((FrameworkElement)Sender).DataContext is OrgaPageViewModelBase Element) {
            // Single throws unless exactly one diagram item has this entry as content.
            DiagramControl.SelectItem(DiagramControl.Items.OfType<DiagramContentItem>().Where(x => x.Content==Element).Single());
        }
    }

    /// <summary>
    /// Ermittelt ein Elternelement in der Visuellen-Struktur.
    /// </summary>
    /// <param name="CurrentControl">Aktuelles Steuerelement, von dem aus das Elternelement ermittelt werden soll</param>
    /// <param name="ParentType">Bausteinart, nach der gesucht wird</param>
    /// <returns>Steuerelement der gesuchten Bausteinart oder Nothing, wenn die Bausteinart nicht gefunden wurde</returns>
    private DependencyObject? FindParentTreeItem(DependencyObject CurrentControl, Type ParentType)
    {
        var Loop = true;
        while (Loop) {
            var Parent = VisualTreeHelper.GetParent(CurrentControl);
            var Pattern = ParentType.Name;
            // Reaching the root without a match breaks into an attached debugger and then returns
            // null.
            if (Parent==null) {
                Debugger.Break();
                Loop=false;
            } else if (Parent.GetType().Name==Pattern) {
                return Parent;
            }
            CurrentControl=Parent;
        }
        return null;
    }

    /// <summary>
    /// Wird aufgerufen, wenn das Kontextmenü eines Knotens geöffnet wird.
    /// </summary>
    /// <param name="Sender">Auslöser des Ereignisses</param>
    /// <param name="E">Eigenschaften des Ereignisses</param>
    private void ContextMenu_OnOpened(object Sender, RoutedEventArgs E)
    {
        // Erzwinge das einstelen des CommandTarget-Eigenschaft
        foreach (var x in ((System.Windows.Controls.ContextMenu)Sender).Items) {
            // Menu items in a context menu are not in the page's visual tree, so routed commands
            // wouldn't reach the page's CommandBindings; the page is set as target, and a requery
            // refreshes CanExecute.
            if (((System.Windows.Controls.MenuItem)x).CommandTarget==null) {
                ((System.Windows.Controls.MenuItem)x).CommandTarget=this;
            }
        }
        CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>
    /// Lädt das Organigramm-Layout aus dem Objectserver, wenn das noch nicht geschehen ist.
    /// </summary>
    /// <param name="OnlyPrepare">Gibt an, ob nur die Felder für die nachfolgende Speicherung im Objectserver initialisiert werden sollen.</param>
    private void LoadDiagramControlDocument(bool OnlyPrepare=false)
    {
        // The library is created once and reused. The layout file is looked up by the client id as
        // link id.
        Library??=new InterneDokumentenBibliothek(InterneBibliotheksarten.OrgaChart);
        DocumentFile=(OnlineDirectoryEntryFile?)Library.GetFileByLinkID(IdentityManager.ClientId);
        // With OnlyPrepare and no stored file, the current automatic layout is written as the
        // first version of the file. Otherwise the file is loaded; if none exists, DocumentFile is
        // null at this point.
        if (OnlyPrepare && DocumentFile==null) {
            using (var MemoryStream = new MemoryStream()) {
                DiagramControl.SaveDocument(MemoryStream);

                // Datei im Objektserver anlegen
                DocumentFile??=Library.CreateFile(MemoryStream, Library.DirectoryRootTreeNode, "Organisationsdiagramm des Mandanten.xml", IdentityManager.ClientId, Library.GetDokumententyp(null, "xml").Id, null, true, 1);

            }
        } else {
            DiagramControl.LoadDocument(DocumentFile.ToStream(true, true, true));
        }
    }

    /// <summary>
    /// Speichert das Organigramm-Layout im Objectserver.
    /// </summary>
    private void SaveDiagramControlDocument()
    {
        // Anpassungen sind gemacht worden, die Datei zurücksetzen
        using (MemoryStream file=new()) {
            DiagramControl.SaveDocument(file);
            file.Flush();
            file.Position=0;
            // The stream is rewound so that the whole document is written over the stored file.
            DocumentFile!.OverrideWithStream(file);
        }
        if (ViewModel.IsDesigner) {
            // Den prinzipiellen Seitenlade-Mechanismus auslösen, damit die Seite für alle Computer neu geladen wird
            BasePage.MustReload(typeof(OrgaPage));
        }
    }

    /// <summary>
    /// Setzt die gespeicherte Datei im Objectserver zurück zum Standarddesign.
    /// </summary>
    private void ResetDiagramControlDocument()
    {
        // The flag is cleared before the file is deleted and the page closed, so the next load
        // rebuilds the automatic layout.
        App.ClientDbSettings.HasCustomizedOrgChart=false;
        App.ClientDbSettings.Save();
        DocumentFile?.Delete();
        // Seite neu laden, damit die automatisch erzeugte Datei geladen wird
        ClosePage(true);
    }

    /// <summary>
    /// Beim Hinzufügen von Diagram-Elementen die DataTemplate prüfen/ändern.
    /// </summary>
    private void DiagramControl_AddingNewItem(object sender, DiagramAddingNewItemEventArgs e)
    {
    }
}
