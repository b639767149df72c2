/*
 * Code-behind for a page that lists resources and resource types, and routes every user action to
 * a ResourcesPageViewModel created in the constructor. Static routed commands each have an
 * Executed/CanExecute handler pair. Most handlers only read view-model state (SelectedItem,
 * SelectedResource, IsInExclusiveTypeMode) and call one view-model method. The action menu is
 * rebuilt from that same state, and the view model can trigger a rebuild itself. Loading is
 * delegated to the view model, saving removes blank attribute entries before writing, and Print
 * gathers the selected resource and its related parties into one object for a report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.DataSources.EntityFramework;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Scheduling;
using Microsoft.Win32;
using Priletra.connect.core.ConnectServerDataService;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Models;
using Priletra.life.Reporting.Base;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.Types.Reporting;
using Priletra.life.VML.ResourceAttributeFilterVML;
using Priletra.Navigator;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.Core;
using Raldero.Components.DevEx;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Enums;
using Raldero.Infrastructure.EventBrokers;
using Raldero.Infrastructure.Exceptions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data;
using Priletra.life.Printing;

namespace Priletra.life.Content.Orga.Ressourcen.Views;

/// <summary>
/// Interaktionslogik für ResourcesPage.xaml
/// </summary>
[Permission("RessourcenPage")]
public partial class ResourcesPage : BasePage
{
    /// <summary>
    /// Static, so one RoutedCommand instance per action is shared by every ResourcesPage; each has
    /// a matching pair of handlers named after it further down.
    /// </summary>
    public static RoutedCommand AddCommand = new RoutedCommand("Entry_ADD|Ressource hinzufügen|Ermöglicht das Hinzufügen von Ressourcen.", typeof(ResourcesPage));
    public static RoutedCommand EditCommand = new RoutedCommand("Entry_EDIT|Ressource bearbeiten|Ermöglicht das Bearbeiten von Ressourcen.", typeof(ResourcesPage));
    public static RoutedCommand DupeCommand = new RoutedCommand("Entry_DUPE|Ressource duplizieren|Ermöglicht das Duplizieren von Ressourcen.", typeof(ResourcesPage));
    public static RoutedCommand DelCommand = new RoutedCommand("Entry_DEL|Ressourcen löschen|Ermöglicht das Löschen von Ressourcen.", typeof(ResourcesPage));
    public static RoutedCommand AddRessourceartCommand = new RoutedCommand("Entry_ADDART|Ressourcenart hinzufügen|Ermöglicht das Hinzufügen von Ressourcenarten.", typeof(ResourcesPage));
    public static RoutedCommand EditRessourceartCommand = new RoutedCommand("Entry_EDITART|Ressourceart bearbeiten|Ermöglicht das Bearbeiten von Ressourcenarten.", typeof(ResourcesPage));
    public static RoutedCommand EditRessourceartBillingCommand = new RoutedCommand("Entry_BILLART|Ressourceartabrechnung bearbeiten|Ermöglicht das Bearbeiten des Abrechnungsprofils von Ressourcenarten.", typeof(ResourcesPage));
    public static RoutedCommand DelRessourceartCommand = new RoutedCommand("Entry_DELART|Ressourcenart löschen|Ermöglicht das Löschen von Ressourcenarten.", typeof(ResourcesPage));
    public static RoutedCommand OpenFilterfelderCommand = new RoutedCommand("Entry_LinkToFilterfelder|Merkmale öffnen|Ermöglicht das Öffnen der Einstellungen für die Merkmale.", typeof(ResourcesPage));
    /// <summary>
    /// Unlike the other commands it is created without a name or owner type; its handlers pass the
    /// command parameter, cast to string, to ViewModel.ActionCommand.
    /// </summary>
    public static RoutedCommand ShowViewCommand = new RoutedCommand();
    public static RoutedCommand AddVerfügbarkeitCommand = new RoutedCommand("Entry_ADDVerfügbarkeit|Verfügbarkeit hinzufügen|Ermöglicht das Hinzufügen von Verfügbarkeiten.", typeof(ResourcesPage));
    public static RoutedCommand DelVerfügbarkeitCommand = new RoutedCommand("Entry_DELVerfügbarkeit|Verfügbarkeit löschen|Ermöglicht das Löschen von Verfügbarkeiten.", typeof(ResourcesPage));

    /// <summary>
    /// Created in the constructor and never replaced, so every handler and the action menu read the
    /// same instance.
    /// </summary>
    private readonly ResourcesPageViewModel ViewModel;
    /// <summary>
    /// Set only by the three-argument constructor; it stays null for the other two.
    /// </summary>
    internal readonly Guid? CustomPageId;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResourcesPage"/> class initializing the view model of this view.
    /// </summary>
    public ResourcesPage()
    {
        // The view model is created and assigned as DataContext before InitializeComponent, so
        // bindings set up while the markup loads already see it.
        ViewModel = new ResourcesPageViewModel();
        DataContext = ViewModel;
        InitializeComponent();

        // Lets the view model ask for a menu rebuild. ActivateActionMenu reads
        // IsInExclusiveTypeMode and SelectedItem, so the menu would otherwise keep stale entries
        // and captions after these change.
        ViewModel.UpdateActionMenu = () => InitializeActionMenu();
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so ViewModel exists before
    /// ApplyExclusiveResourceType restricts the page to one resource type.
    /// </summary>
    public ResourcesPage(int exclusiveResourceTypeId, string pageTitle)
        : this()
    {
        Title = pageTitle;
        ViewModel.ApplyExclusiveResourceType(exclusiveResourceTypeId);
    }

    /// <summary>
    /// Chains to the exclusive-type constructor, then only records the id.
    /// </summary>
    public ResourcesPage(int exclusiveResourceTypeId, string pageTitle, Guid CustomPageId)
        : this(exclusiveResourceTypeId, pageTitle)
    {
        this.CustomPageId = CustomPageId;
    }

    #region Standardimplementierungen

    /// <summary>
    /// Gibt die Zuständigkeitsart für diese Seite zurück
    /// </summary>
    /// <returns></returns>
    public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        // Returns the same value whatever Pagename and RightsGuard are.
        return PageRightZuständigkeitart.GeladenOhneMenü;
    }

    /// <summary>
    /// Gibt die Zuständigkeitsart für diese Seite zurück
    /// </summary>
    /// <returns></returns>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        // Same constant as the static overload; ChangeRights is not consulted.
        return PageRightZuständigkeitart.GeladenOhneMenü;
    }

    /// <summary>
    /// Seitentitel
    /// </summary>
    /// <param name="Params"></param>
    /// <returns></returns>
    public static new string getTitle(params object[] Params)
    {
        // Constant regardless of Params; the constructors that take pageTitle overwrite Title on
        // the instance instead.
        return "Ressourcen";
    }

    /// <summary>
    /// ActionMenu für die Seite erstellen
    /// <para>Methode wird im Seitenlebenszyklus aufgerufen, und sollte pro Seite implementiert werden</para>
    /// </summary>
    protected override void ActivateActionMenu()
    {
        // The close entry is added before any condition, so it is present in every mode.
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Close, false, BasePageCore.IconColors.yellow, BasePageCore.IconColors.AssetDevelopment);

        // In exclusive type mode the resource-type entries are left out, and their CanExecute
        // handlers also return false, so the rule holds both in the menu and for the commands.
        if (!ViewModel.IsInExclusiveTypeMode)
        {
            // Ressourcenart
            AddMenuItem(AddRessourceartCommand, "Ressourcenart hinzufügen",
            BasePageCore.Icons.add, true, BasePageCore.IconColors.BaseMenu, BasePageCore.IconColors.AssetDevelopment);
            AddMenuItem(EditRessourceartCommand, "Ressourcenart bearbeiten",
                BasePageCore.Icons.edit, false, BasePageCore.IconColors.edit, BasePageCore.IconColors.AssetDevelopment);
            AddMenuItem(DelRessourceartCommand, "Ressourcenart löschen",
                BasePageCore.Icons.delete, false, BasePageCore.IconColors.delete, BasePageCore.IconColors.AssetDevelopment);
        }

        Licensing.IsLicensed(Licensing.Modules.cash);

        // SelectedItem is a resource type, not a resource. The four resource entries exist only
        // while a type is selected, and their captions come from that type's DisplayText
        // properties.
        var SelectedResourceType = ViewModel.SelectedItem;
        if (SelectedResourceType is { })
        {
            var RessourcenartWert = SelectedResourceType;

            AddMenuItem(AddCommand, RessourcenartWert.DisplayTextAdd,
                BasePageCore.Icons.add, true, BasePageCore.IconColors.BaseMenu, BasePageCore.IconColors.AssetDevelopment);
            AddMenuItem(EditCommand, RessourcenartWert.DisplayTextEdit,
                BasePageCore.Icons.edit, false, BasePageCore.IconColors.edit, BasePageCore.IconColors.AssetDevelopment, true);
            AddMenuItem(DupeCommand, RessourcenartWert.DisplayTextDuplicate,
                BasePageCore.Icons.copy, false, BasePageCore.IconColors.edit, BasePageCore.IconColors.AssetDevelopment);
            AddMenuItem(DelCommand, RessourcenartWert.DisplayTextDelete,
                BasePageCore.Icons.delete, false, BasePageCore.IconColors.delete, BasePageCore.IconColors.AssetDevelopment);
        }

        AddMenuItem(ShowViewCommand, "SHOWVacancy",
            "Vakanzkalender öffnen",
        BasePageCore.Icons.schedule, true, BasePageCore.IconColors.caseSocial, BasePageCore.IconColors.AssetDevelopment);
        // Always added, independent of selection and mode; its CanExecute is always true.
        AddMenuItem(OpenFilterfelderCommand, "Einstellungen für Merkmale",
            BasePageCore.Icons.schedule, true, BasePageCore.IconColors.caseSocial, BasePageCore.IconColors.AssetDevelopment);
    }

    #endregion

    #region Commands

    #region Ressourcen-Commands

    /// <summary>
    /// A resource cannot be added while there are no resource types. Instead of starting the add,
    /// the user is offered to create a type first. Button1 runs AddRessourceartCommand with this
    /// page as target, and in both cases the method returns without calling StartAddResource.
    /// </summary>
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (!ViewModel.Items.Any())
        {
            if (Msg.Show("Ressource hinzufügen", "Keine Ressourcenarten vorhanden",
                    "Um eine neue Ressource hinzufügen zu können muss vorher mindestens eine Ressourcenart angelegt sein." +
                    "<br/><br/>Wählen Sie 'Jetzt anlegen' um im Folgenden eine Ressourcenart anzulegen oder brechen Sie den Vorgang ab.",
                    new MsgCustomButtons { Button1Content = "Jetzt anlegen", Button2Content = "Abbrechen", MsgButtons = MsgButtons.ButtonHelp })
                == MsgResult.Button1)
            {
                AddRessourceartCommand.Execute(null, this);
            }

            return;
        }

        // Passing null starts a new resource with no template; DupeCommandExecuted uses the same
        // entry point with the selected resource.
        ViewModel.StartAddResource(null);
    }

    private void AddCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        // Always enabled; the case with no resource types is handled inside the Executed handler
        // rather than by disabling the command.
        e.CanExecute = true;
    }

    /// <summary>
    /// In a modal page, Edit acts as a pick. It stores the selected resource id (or null when none
    /// is selected) as ModalReturnValue and opens no editor.
    /// </summary>
    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (IsModal)
        {
            ModalReturnValue = GetReturnValue();
            return;
        }

        ViewModel.StartEditResource();
    }

    private void EditCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        // The check is on the selected resource type (SelectedItem), not on SelectedResource.
        e.CanExecute = ViewModel.SelectedItem is { };
    }

    private void DupeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The selected resource is handed to StartAddResource as the template for the copy.
        var ResourceVm = ViewModel.SelectedResource;
        ViewModel.StartAddResource(ResourceVm);
    }

    private void DupeCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel.SelectedItem is { };
    }

    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The dialog and deletion are handled by the view model; CanExecute below requires at
        // least one entry in SelectedResources, so several resources can be selected for deletion.
        ViewModel.DeleteResourceByDialog();
    }


    private void DelCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel.SelectedResources.Any();
    }

    #endregion

    #region Ressourcenart-Commands

    private void AddRessourceartCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
        // The type dialog is left to the view model; the command is unavailable in exclusive type
        // mode.
        ViewModel.AddResourceTypeByDialog();
    }

    private void AddRessourceartCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        // With the page restricted to one resource type, no further types may be created from
        // here.
        e.CanExecute = !ViewModel.IsInExclusiveTypeMode;
    }

    private void EditRessourceartCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
        // The view model edits the current type selection; CanExecute requires a selected type and
        // non-exclusive mode.
        ViewModel.EditResourceTypeByDialog();
    }

    private void EditRessourceartCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        // Both conditions must hold: not restricted to one type, and a type is selected.
        e.CanExecute = !ViewModel.IsInExclusiveTypeMode && ViewModel.SelectedItem is { };
    }

    private async void EditRessourceartBillingCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {

    }

    private void EditRessourceartBillingCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel.SelectedItem is { };
    }

    private void DelRessourceartCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
        // Deletion and its confirmation are done by the view model; the enabling rule matches the
        // edit command.
        ViewModel.DeleteResourceTypeByDialog();
    }

    private void DelRessourceartCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = !ViewModel.IsInExclusiveTypeMode && ViewModel.SelectedItem is { };
    }

    #endregion

    private void OpenFilterfelderCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
        // Opens the attribute settings in a new tab and passes the type ResourcesPage, not this
        // instance, as the page argument.
        MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), new object[] { typeof(ResourcesPage) }, "Einstellungen für die Merkmale", PageManager.NewTabOption.NewTab);
    }

    private void OpenFilterfelderCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void ShowViewCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
        // An explicit cast, so a non-string parameter throws InvalidCastException; a null
        // parameter reaches ActionCommand as null.
        ViewModel.ActionCommand.Execute((string)e.Parameter);
    }

    private void ShowViewCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        if (e.Parameter == null)
            e.CanExecute = false;

        e.CanExecute = ViewModel.ActionCommand.CanExecute((string)e.Parameter);
    }

    private void AddVerfügbarkeitCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
    }

    private void AddVerfügbarkeitCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = false;
    }

    private void DelVerfügbarkeitCommandExecuted(object sender,
        ExecutedRoutedEventArgs e)
    {
    }

    private void DelVerfügbarkeitCommandCanExecute(object sender,
        CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = false;
    }

    #endregion

    #region DataLoading

    /// <summary>
    /// The data is loaded here, in the begin phase, by ViewModel.LoadData. The background phase
    /// below does nothing, so LoadedData in the completion handler is null.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.LoadData(null);

        return (true);
    }

    /// <summary>
    /// Returns null without doing any work; everything is loaded in LoadDataAsyncBegin.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker,
        object Argument, ref bool Close)
    {
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker,
        object PartialLoadedData, int PercentageLoaded)
    {
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker,
        object Argument, object LoadedData,
        Exception Exception, bool Canceled)
    {
        // Errors raised during loading arrive here. Only Retry returns false; Abort and any other
        // answer, such as Ignore, fall through to return true.
        if (Exception is not null)
        {
            var Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                MsgButtons.AbortRetryIgnore, MsgIcons.ShieldError, MsgResult.Abort, Exception);
            switch (Result)
            {
                case MsgResult.Abort:
                    break;

                case MsgResult.Retry:
                    return (false);
            }
        }

        return (true);
    }

    #endregion

    #region SaveData

    /// <summary>
    /// Loops until the save succeeds or the user chooses Ignore or Cancel in the error dialog. With
    /// Cancel set to true nothing is written and the method returns true immediately.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    // Change detection runs before the modified entries are scanned, so the scan
                    // includes the latest edits.
                    db.DetectChanges();
                    foreach (var Entry in db.GetModifiedEntityEntries())
                    {
                        // Only attribute entry rows are checked. An entry whose Eintrag is null,
                        // empty or whitespace must not be stored.
                        if (Entry.Entity is not FilterfelderRessourcenEinträge Item)
                            continue;
                        if (string.IsNullOrWhiteSpace(Item.Eintrag))
                        {
                            // A blank entry that was only Added is detached so it is never
                            // inserted. A blank entry that already exists is removed, so clearing
                            // its text deletes it. Example: a new entry with Eintrag "  " is
                            // detached, while an existing entry set to "" is deleted.
                            if (Entry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                                db.Detach(Item);
                            else
                                db.FilterfelderRessourcenEinträge.Remove(Item);
                        }
                    }
                    // Runs after the blank entries are removed, so they are not part of this save.
                    db.SaveChanges();
                }
                return (true);
            }
            catch (Exception ex)
            {

                // Ignore returns true and Cancel returns false. Retry, or any other result,
                // repeats the loop, which again detects changes, removes blank entries and saves.
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                    Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.RetryCancelIgnore, MsgIcons.ShieldError, MsgResult.Cancel,
                    ex))
                {
                    case MsgResult.Ignore:
                        return (true);

                    case MsgResult.Cancel:
                        return (false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the Id of the selected resource, or null when nothing is selected;
    /// EditCommandExecuted uses this as the modal result.
    /// </summary>
    public override object GetReturnValue()
    {
        if (ViewModel?.SelectedResource is not null)
            return ViewModel.SelectedResource.Id;
        return null;
    }

    public override void Print(bool Preview, bool Design)
    {
        // Both a resource type and a resource must be selected; otherwise the user gets a notice
        // and nothing is printed.
        if (ViewModel?.SelectedItem is null || ViewModel?.SelectedResource is null)
        {
            Msg.Show("Drucken", Strings.TopDruckenNichtMöglich, "Wählen Sie vorher eine Ressource aus.");
            return;
        }

        // Builds the navigation tree for the report. Each Add returns the child node so nested
        // nodes can be attached. The dotted third arguments follow the member paths of
        // resourceData built below, e.g. "BedarfsträgerFirma.AdresseHA." matches
        // resourceData.BedarfsträgerFirma.AdresseHA.
        var Navigator = new EntityDataProvider.NavigationProperties("Ressourcen");
        var BaseNavigator = Navigator.Add("Ressource", "Ressource", "Ressource.");
        BaseNavigator.Add("Ressourcenart", "Art", "Ressource.Art.");
        BaseNavigator.Add("Verfügbarkeiten", "Verfügbarkeiten");

        // The Debitor variables fill the Bedarfsträger members and the Kreditor variables fill the
        // Leistungsträger members; resourceData below shows this mapping.
        var DebitorFirmaNavigator = Navigator.Add("BedarfsträgerFirma", "BedarfsträgerFirma", "BedarfsträgerFirma.");
        DebitorFirmaNavigator.Add("Firma", "", "BedarfsträgerFirma.");
        DebitorFirmaNavigator.Add("AdresseHA", "AdresseHA", "BedarfsträgerFirma.AdresseHA.");
        DebitorFirmaNavigator.Add("AdresseKA", "AdresseKA", "BedarfsträgerFirma.AdresseKA.");

        var DebitorPersonNavigator = Navigator.Add("BedarfsträgerPerson", "BedarfsträgerPerson", "BedarfsträgerPerson.");
        DebitorPersonNavigator.Add("Person", "", "BedarfsträgerPerson.");
        DebitorPersonNavigator.Add("AdresseHA", "AdresseHA", "BedarfsträgerPerson.AdresseHA.");
        DebitorPersonNavigator.Add("AdresseKA", "AdresseKA", "BedarfsträgerPerson.AdresseKA.");

        var DebitorAnsprechpartner = Navigator.Add("BedarfsträgerAnsprechpartner", "BedarfsträgerAnsprechpartner", "BedarfsträgerAnsprechpartner.");
        DebitorAnsprechpartner.Add("Person", "", "BedarfsträgerAnsprechpartner.");
        DebitorAnsprechpartner.Add("AdresseHA", "AdresseHA", "BedarfsträgerAnsprechpartner.AdresseHA.");
        DebitorAnsprechpartner.Add("AdresseKA", "AdresseKA", "BedarfsträgerAnsprechpartner.AdresseKA.");

        var KreditorFirmaNavigator = Navigator.Add("LeistungsträgerFirma", "LeistungsträgerFirma", "LeistungsträgerFirma.");
        KreditorFirmaNavigator.Add("Firma", "", "LeistungsträgerFirma.");
        KreditorFirmaNavigator.Add("AdresseHA", "AdresseHA", "LeistungsträgerFirma.AdresseHA.");
        KreditorFirmaNavigator.Add("AdresseKA", "AdresseKA", "LeistungsträgerFirma.AdresseKA.");

        var KreditorPersonNavigator = Navigator.Add("LeistungsträgerPerson", "LeistungsträgerPerson", "LeistungsträgerPerson.");
        KreditorPersonNavigator.Add("Person", "", "LeistungsträgerPerson.");
        KreditorPersonNavigator.Add("AdresseHA", "AdresseHA", "LeistungsträgerPerson.AdresseHA.");
        KreditorPersonNavigator.Add("AdresseKA", "AdresseKA", "LeistungsträgerPerson.AdresseKA.");

        var KreditorAnsprechpartner = Navigator.Add("LeistungsträgerAnsprechpartner", "LeistungsträgerAnsprechpartner", "LeistungsträgerAnsprechpartner.");
        KreditorAnsprechpartner.Add("Person", "", "LeistungsträgerAnsprechpartner.");
        KreditorAnsprechpartner.Add("AdresseHA", "AdresseHA", "LeistungsträgerAnsprechpartner.AdresseHA.");
        KreditorAnsprechpartner.Add("AdresseKA", "AdresseKA", "LeistungsträgerAnsprechpartner.AdresseKA.");

        // resourceData.Merkmale is a list of Merkmal/Wert pairs built from the resource's
        // attribute fields.
        var Merkmale = Navigator.Add("Merkmale");
        Merkmale.Add("Merkmal");

        var resourceVm = ViewModel.SelectedResource;
        var resourceId = resourceVm.Id;
        // Single throws if there is not exactly one resource row with this id.
        var resource = db.Ressourcen.Single(x => x.ID == resourceId);
        var availabilities = db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID == resourceId &&
            !x.TechDaten.Geloescht).ToArray();


        // The HasValue test inside the predicate means a null id matches no row, so FirstOrDefault
        // yields null instead of throwing. For a set id the result holds the company plus one
        // non-deleted main address and one non-deleted correspondence address, each null when
        // there is none.
        var kreditorFirma = db.FirmenBase.Where(x => resourceVm.KreditorFirmaId.HasValue && x.ID == resourceVm.KreditorFirmaId.Value)
                            .Select(x => new 
                                    {
                                        Firma = x,
                                        AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                        AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                                    }).FirstOrDefault();
        // Same pattern as the company lookup, but for a person, using KreditorPersonId.
        var kreditorPerson = db.PersonenBase.Where(x => resourceVm.KreditorPersonId.HasValue && x.ID == resourceVm.KreditorPersonId.Value)
                            .Select(x => new
                            {
                                Person = x,
                                AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                            }).FirstOrDefault();
        // Contact person on the Leistungsträger side; null when KreditorAnsprechpartnerId has no
        // value or matches no person.
        var kreditorAnsprechpartner = db.PersonenBase.Where(x => resourceVm.KreditorAnsprechpartnerId.HasValue && x.ID == resourceVm.KreditorAnsprechpartnerId.Value)
                            .Select(x => new
                            {
                                Person = x,
                                AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                            }).FirstOrDefault();
        // Same shape as kreditorFirma, driven by DebitorFirmaId.
        var debitorFirma = db.FirmenBase.Where(x => resourceVm.DebitorFirmaId.HasValue && x.ID == resourceVm.DebitorFirmaId.Value)
                            .Select(x => new
                                    {
                                        Firma = x,
                                        AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                        AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                                    }).FirstOrDefault();
        // Person on the Bedarfsträger side, null when DebitorPersonId is unset or unmatched.
        var debitorPerson = db.PersonenBase.Where(x => resourceVm.DebitorPersonId.HasValue && x.ID == resourceVm.DebitorPersonId.Value)
                            .Select(x => new
                            {
                                Person = x,
                                AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                            }).FirstOrDefault();
        // Contact person on the Bedarfsträger side, with the same null handling.
        var debitorAnsprechpartner = db.PersonenBase.Where(x => resourceVm.DebitorAnsprechpartnerId.HasValue && x.ID == resourceVm.DebitorAnsprechpartnerId.Value)
                            .Select(x => new
                            {
                                Person = x,
                                AdresseHA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstHauptanschrift).FirstOrDefault(),
                                AdresseKA = x.Adressen.Where(k => k.TechDaten.Geloescht == false && k.IstKorrespondenzanschrift).FirstOrDefault()
                            }).FirstOrDefault();

        // Distinct, so an attribute used by several fields of the resource appears once in the
        // report. Example: two fields with AttributeId 7 give one Merkmal row, and its Wert is the
        // DisplayText of the first of them.
        var UsedFilterIDs = resourceVm.AttributeFields.Select(x => x.AttributeId).Distinct().ToArray();
        // Attribute definitions are limited to the ids in use and sorted by Gruppierung, then
        // Bezeichnung, so the report lists them grouped and alphabetically.
        var filterfields = Enumerations.Listings.Filterfelder.Where(x => UsedFilterIDs.Contains(x.ID)).OrderBy(x => x.Gruppierung).ThenBy(x => x.Bezeichnung)
            .Select(x => new
            {
                Merkmal = x,
                Wert = resourceVm.AttributeFields.Where(y => y.AttributeId == x.ID).Select(y => y.DisplayText).FirstOrDefault()
            }).ToList();

        // Member names must match the navigation nodes above, since each node's prefix names a
        // member path in this object.
        var resourceData = new
        {
            Ressource = resource,
            Merkmale = filterfields,
            BedarfsträgerFirma = debitorFirma,
            BedarfsträgerPerson = debitorPerson,
            BedarfsträgerAnsprechpartner = debitorAnsprechpartner,
            LeistungsträgerFirma = kreditorFirma,
            LeistungsträgerPerson = kreditorPerson,
            LeistungsträgerAnsprechpartner = kreditorAnsprechpartner
        };

        // Tell the report whether a company was found for each side. Example: DebitorFirmaId null
        // gives debitorFirma null, so IsBedarfsträgerFirma is false.
        var Parameters = new Dictionary<string, object>();
        Parameters.Add("IsBedarfsträgerFirma", debitorFirma is not null);
        Parameters.Add("IsLeistungsträgerFirma", kreditorFirma is not null);
        
        // The base Print receives the document, the data object, the navigation tree, the
        // parameters and the preview and design flags.
        base.Print(PrintDocument.MHD1Ressource, resourceData, Navigator, Parameters, Preview, Design);
    }
#endregion
}
