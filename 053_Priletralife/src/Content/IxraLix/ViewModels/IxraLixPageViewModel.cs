/*
 * Serves as the page view model for the current client's master data. It builds five hamburger
 * menu entries, one per sub-view, and most of them receive this view model, a permission id and
 * the client id read from IdentityManager. Saving and the action menu are both forwarded to
 * whichever sub-view model is currently shown. For printing, GetPrintDataAsync loads the client
 * together with its addresses, reference numbers and bank details. GetPrintNavigationParameter
 * names those same relations for the report.
 */
using Priletra.life.Content.Views;
using Priletra.life.Content.IxraLix.Views;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Printing.Reporting;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Reporting;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using NavigationProperties = Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties;
namespace Priletra.life.Content.IxraLix.ViewModels
{
    // MVVM: Das ist das PageViewModel für die Präsentationsklasse StammdatenPage.
    public class IxraLixPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportPrinting,
    ISupportsActionMenu
    {
        /// <summary>
        /// These ids are handed to the sub-views through their parameter objects: the three Adr ids
        /// go together into AdressenViewParams, and BankVerb and Arbeitszeiten go into their own
        /// params.
        /// </summary>
        public const string PageViewPermissionId = "D06D6042-15F0-4CC3-862A-358B1B57BB54";
        public const string BankVerbViewPermissionId = "1A184BF5-FB43-4057-B174-A30B889C73A8";
        public const string ArbeitszeitenViewPermissionId = "416A577B-68B7-4172-9DF6-05CED69EDAE5";
        public const string AdrViewPermissionId = "AA911FCF-71B3-4F26-B03F-86BFD47C5EBB";
        public const string AdrSetHaPermissionId = "51DAEF8C-D054-4E76-8C77-A55B803820A6";
        public const string AdrSetKaPermissionId = "52FC6C6E-D094-4933-B9F3-572A2A0F4839";
        #region Hamburger menu
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            // The client id is read once and copied into every parameter object, so the built
            // items keep the client that was active when the menu was created.
            int lMandantId = IdentityManager.ClientId;
            return new List<IHamburgerMenuItem>
            {
                new NavigationItem("Stammdaten")
                {
                    // Stammdaten is the only entry without a NavigationTargetParameter, and
                    // Anwesenheitsschlüssel passes this view model itself instead of a params
                    // object.
                    NavigationTarget = typeof(StammdatenView),
                    Glyph="company-building",
                    ToolTipText = "Stammdaten",
                    Description = "Grundlegende Angaben zum Mandant, wie z.B. der Name."
                },
                new NavigationItem("Standorte") 
                { 
                    NavigationTarget = typeof(AdressenView), 
                    NavigationTargetParameter = new AdressenViewParams(this, AdrViewPermissionId, AdrSetHaPermissionId, AdrSetKaPermissionId, AdressenOwnerType.Firma, lMandantId),
                    Glyph="location-circle",
                    ToolTipText = "Standorte",
                    Description = "Standorte und Kontaktinformationen."
                },
                new NavigationItem("Bankverbindungen")
                {
                    NavigationTarget = typeof(BankverbindungenView),
                    NavigationTargetParameter = new BankverbindungenViewParams(this, BankVerbViewPermissionId, lMandantId, BankverbindungOwnerType.Firma),
                    Glyph="bank-info-filled",
                    ToolTipText = "Bankverbindungen"
                },
                new NavigationItem("Anwesenheitsschlüssel")
                {
                    NavigationTarget = typeof(AwSchlüsselClientListView),
                    NavigationTargetParameter = this,
                    Glyph="gridlines-aw",
                    IsAutoGlyph=false,
                    ToolTipText = "Anwesenheitsschlüssel"
                },
                new NavigationItem("Arbeitszeiten")
                {
                    NavigationTarget = typeof(ArbeitszeitenView), 
                    NavigationTargetParameter = new ArbeitszeitenViewParams(this, ArbeitszeitenViewPermissionId, lMandantId, ArbeitszeitenOwnerType.Mandant),
                    Glyph="time-late-task",
                    ToolTipText = "Arbeitszeiten"
                },
            };
        }

        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            // The page has no bottom bar entries, so an empty list is returned.
            return new List<IHamburgerMenuBottomBarItem>();
        }

        // MVVM: Diese Methode speichert mit der aktuellen Absicht
        // (SaveReasons = SaveSelectedSubView) den ViewModel-Inhalt des
        // aktuellen Views. Gibt false zurück, falls an der
        // Datenintegriät Zweifel bestehen.
        public bool Save()
        {
            // Hole 'aktuellen' View bzw. dessen ViewModel
            NavigationAwareDataViewModelBase? lCurrentViewModel = GetCurrentViewModel<NavigationAwareDataViewModelBase>();
            // Without a current data view model there is nothing to save, so this counts as
            // success.
            if (lCurrentViewModel == null)
            {
                return true;
            }
            // Erstelle eine 'SaveMessage' und sende diese an das ViewModel
            SaveEventMessage lMessage = new(this, SaveReasons.SaveSelectedSubView);
            // The sub-view model decides the outcome, and its result is passed through unchanged.
            return lCurrentViewModel.RequestSaveData(lMessage);
        }

        public void Initialize()
        {
            // The menu is built only on the first call; later calls keep the existing collection
            // and only re-evaluate the selection.
            if (HamburgerMenuItems == null)
            {
                this.HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            }
            EvaluateSelectedMenuItem();
        }

        // MVVM: Enums.PageRightZuständigkeitart bestimmt, ob der Zugriffsschutz des Anwenders
        // MVVM: im Feld oder im Pool etabliert wird.
        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Feld;

        public override string ObjectPrefix => "StammdatenPage";

        // Stellt die zugriffsberechtigungsrelevanten Views als Liste bereit.
        public override ViewPermission[] GetViewPermissions()
        {
            return PermissionManager.GetIxraLixViewPermissions();
        }
        #endregion

        #region ActionMenu

        public ActionItemBase?[]? ActionMenuItems
        {
            // The page has no action items of its own and shows those of the current sub-view
            // model, or null when there is none or it doesn't implement ISupportsActionMenu.
            get => GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems;
        }

        /// <summary>
        /// There is no setter, so this stays null.
        /// </summary>
        public ActionItemBase[]? ContextMenuItems { get; }
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
        #endregion

        #region ISupportPrinting
        /// <summary>
        /// Defaults select the master data print document for the client data type, not an export.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.VStammdaten;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;
        public bool IsExport { get; set; } = false;
        public int? PrintSubId { get; set; }
        public bool OneTimeDefinitionRequest { get; set; }

        /// <summary>
        /// The root node is Mandant with Adressen as a child, and the chained call attaches Art to
        /// the node returned for Referenznummern. This matches the Include("Art") in
        /// GetPrintDataAsync.
        /// </summary>
        public NavigationProperties GetPrintNavigationParameter()
        {
            // Define the navigation properties to be included with this report.
            NavigationProperties lNavParams = new("Mandant", "", null)
                {
                    "Adressen"
                };
            lNavParams.Add("Referenznummern").Add("Art");
            lNavParams.Add("Bankverbindungen");

            return lNavParams;
        }

        public Dictionary<string, object> GetPrintVariables()
        {
            // No extra print variables are supplied.
            return new Dictionary<string, object>();
        }

        public async Task<object?> GetPrintDataAsync()
        {
            // Erstelle einen DataContext
            var lCtx = ConnectionManager.NewDataContext();
            object? lPrintData;
            try
            {
                // Identifiziere den Mandanten
                int mandantId = IdentityManager.ClientId;

                // SingleAsync throws when no row or more than one row matches, for example for a
                // deleted client, and that exception is handled by the catch below.
                Mandanten lMandant = await lCtx.Mandanten.Where(
                    x => x.ID == mandantId && !x.TechDaten.Geloescht).SingleAsync();

                // The results of this and the next two queries are discarded. Because they are
                // tracked by the same context, EF Core's relationship fix-up attaches them to the
                // navigation properties of lMandant, which is the only object returned.
                await lCtx.FirmenAdressen.Include(a => a.Land).Include(a => a.FilterfelderAdressen).Where(
                    x => x.FirmaId == mandantId && !x.TechDaten.Geloescht).ToArrayAsync();

                await lCtx.Referenznummern.Where(
                    x => x.FirmaID == mandantId && !x.TechDaten.Geloescht).Include("Art").ToArrayAsync();

                await lCtx.Bankverbindungen.Where(
                    x => x.FirmaID == mandantId && !x.TechDaten.Geloescht).ToArrayAsync();
                lPrintData = lMandant;
            }
            catch (Exception e)
            {
                // The exception is stored rather than thrown so that the context is disposed
                // first.
                lPrintData = e;
            }
            // Beende den Context
            if (lCtx != null)
            {
                await lCtx.DisposeAsync();
            }
            // Ggf. Exception werfen
            if (lPrintData != null)
            {
                if (lPrintData is Exception)
                {
                    var capturedException = lPrintData as Exception;
                    // ExceptionDispatchInfo rethrows the stored exception with its original stack
                    // trace intact.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capturedException).Throw();
                }
            }
            // Rückgabe der Druckdaten
            return lPrintData;
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
        }

        /// <summary>
        /// No preparation is needed before printing, so an already completed task is returned.
        /// </summary>
        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
        }

        public void PrintFinished(object sender, EventArgs e)
        {
        }
        #endregion ISupportPrinting
    }
}
