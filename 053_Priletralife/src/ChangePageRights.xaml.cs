/*
 * Drives a multi-page wizard window in which access rights for a page are shown and edited by
 * client, group, order type, responsibility and person. A private constructor builds the window
 * and attaches handlers to the events of each wizard page. The public constructors then add the
 * context: a page, a page name with a responsibility kind and an optional view permission, or a
 * mode. Routed commands act on the shared RightsDataProvider Data. They delete single rights, pick
 * a person, route through the Mandant page by setting MandantNextPage first, and reset rights by
 * closing or removing them along their chains of time periods. Going back to the start page by
 * button clears the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Data;
using Priletra.life.Identity;


using Raldero.Components;
using Raldero.Components.Wizard;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Components.Cells;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using D = DevExpress.Xpf.Core;
using Priletra.Navigator;

namespace Priletra.life
{
    public partial class ChangePageRightsWizard : ThemedWindow
    {

        QlDataContext db;

        /// <summary>
        /// Set only by the mode constructor; the Neu mode also fixes Zuständigkeitart to Person.
        /// </summary>
        public IPageRightsManager.NonePageModus Modus;

        /// <summary>
        /// Its object instance is the chosen employee's name as a plain string, formatted last name
        /// first, and is set by the person command.
        /// </summary>
        private System.Windows.Data.ObjectDataProvider Person;
        
        /// <summary>
        /// Shared wizard state: the current selection (client, group, responsibility, order type,
        /// person) plus the list of access rights that the commands edit; each selection change is
        /// followed by Changed("Settings").
        /// </summary>
        private RightsDataProvider Data;

        /// <summary>
        /// Page that comes after the Mandant page; the person and Mandant commands set it and then
        /// jump back to the Mandant page.
        /// </summary>
        WizardPage MandantNextPage;
        int MandantenCount = 1;
        int AuftragstypenCount;
        int GruppenCount;
        int ZuständigkeitenCount;

        /// <summary>
        /// Null until filled; MandantCommandCanExecute checks for null, while the person command
        /// calls Any() on it directly and so needs it already set.
        /// </summary>
        IEnumerable<AuswahlClass> Zuständigkeiten;
        IEnumerable<AuswahlClass> Gruppen;
        object[] Auftragstypen;
        /// <summary>
        /// The readonly context fields are assigned only in the constructors, and which ones get a
        /// value depends on the constructor used; Zuständigkeitart stays null when the wizard is
        /// opened with just a page.
        /// </summary>
        readonly BasePage Page;        
        readonly string PageName;
        readonly ViewPermission ViewPermission;
        readonly PageRightZuständigkeitart? Zuständigkeitart;

        TransactionLock CurrentLock;

        /// <summary>
        /// Common setup for every public constructor: it shows the wait cursor, loads the XAML and
        /// subscribes to the page and window events. The chained constructors assign their context
        /// fields only after this body has run.
        /// </summary>
        private ChangePageRightsWizard()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            InitializeComponent();

            Owner = (Window)MainModule.GetMainWindow(); //Ist wichtig, da das Fenster in dem der Wizard aufgerufen wurde, überlagert wird.
            Log.Info("Berechtigungs-Assistent wird aufgerufen");
            Start.Selecting += StartSelecting;

            Mandant.Unselecting += MandantUnSelecting;
            Mandant.Selecting += MandantSelecting;

            // Configuration gets both a Selected handler here and a Selecting handler further
            // down.
            Configuration.Selected += Configuration_Selecting;

            Gruppe.Unselecting += GruppeUnSelecting;
            Gruppe.Selecting += GruppeSelecting;
            
            Maßnahmetyp.Unselecting += MaßnahmetypUnSelecting;
            Maßnahmetyp.Selecting += MaßnahmetypSelecting;
            
            Zuständigkeit.Unselecting += ZuständigkeitUnSelecting;
            Zuständigkeit.Selecting += ZuständigkeitSelecting;
            
            ZuständigkeitPerson.Unselecting += ZuständigkeitPersonUnSelecting;
            ZuständigkeitPerson.Selecting += ZuständigkeitPersonSelecting;

            Configuration.Selecting += ConfigurationSelecting;

            Overview.Selecting += OverviewSelecting;

            MandantLB.IsVisibleChanged += SelectMandant;

            Loaded += WizardWindow_Loaded;
            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;

            wizard.Finish += wizard_Finish;
        }

        public ChangePageRightsWizard(BasePage Page)
            : this()
        {
            this.Page = Page;
        }

        public ChangePageRightsWizard(string PageName, PageRightZuständigkeitart Zuständigkeitart)
            : this()
        {
            this.PageName = PageName;
            this.Zuständigkeitart = Zuständigkeitart;
        }

        /// <summary>
        /// Chains through the two-argument constructor, so PageName and Zuständigkeitart are set
        /// before ViewPermission.
        /// </summary>
        public ChangePageRightsWizard(string PageName, PageRightZuständigkeitart Zuständigkeitart, ViewPermission ViewPermission)
            : this(PageName, Zuständigkeitart)
        {
            this.ViewPermission = ViewPermission;
        }

        public ChangePageRightsWizard(IPageRightsManager.NonePageModus Modus)
            : this()
        {
            this.Modus = Modus;
            // In Neu mode the responsibility kind is fixed to Person; any other mode leaves it
            // null.
            if (Modus == IPageRightsManager.NonePageModus.Neu)
            {
                Zuständigkeitart = PageRightZuständigkeitart.Person;
            }
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The right to delete is the DataContext of the clicked element, and the owning
            // RightObject arrives as the command parameter, which performs the removal.
            var acRight = (AccessRights)((FrameworkElement)e.OriginalSource).DataContext;
            ((RightsDataProvider.RightObject)e.Parameter).delRight(acRight);
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled unless the source is an element bound to an AccessRights, which also guards
            // the casts in DelCommandExecuted.
            if (e.OriginalSource == null || e.OriginalSource is not FrameworkElement || ((FrameworkElement)e.OriginalSource).DataContext == null || ((FrameworkElement)e.OriginalSource).DataContext is not AccessRights)
            {
                e.CanExecute = false;
            }
            else
            {
                var acRight = (AccessRights)((FrameworkElement)e.OriginalSource).DataContext;
                // Only rights that have not started yet can be deleted, and a closed one only if
                // it was not written by AUTO. Example: a right from tomorrow with Bis null
                // qualifies, one from tomorrow with a Bis set by AUTO does not, and one that
                // started yesterday never does.
                e.CanExecute = acRight.Zeitraum.Von > DateTime.Now && (acRight.Zeitraum.Bis == null || acRight.TechDaten.GeaendertUser != "AUTO");
            }

        }

        private void PersonCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The employee page receives the single argument false. The result may be one employee
            // or a collection, and only the first item of a collection is used.
            var result = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", new object[] { false });
            if (result != null)
            {
                MitarbeiterPage.SimpleMitarbeiter mitarbeiter = null;
                if (result is MitarbeiterPage.SimpleMitarbeiter)
                {
                    mitarbeiter = (MitarbeiterPage.SimpleMitarbeiter)result;
                }
                else if (result is IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)
                {
                    mitarbeiter = ((IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)result).FirstOrDefault();
                }
                if (mitarbeiter != null)
                {
                    Data.PersonID = mitarbeiter.ID;
                    // The Settings change is signalled right after the person id is stored, so the
                    // new person is visible to whatever observes Data.
                    Data.Changed("Settings");
                    Person.ObjectInstance = mitarbeiter.Name.ToString(NameType.NameFormat.NachnameVorname);
                    // After a person is picked, the Mandant page leads to the person
                    // responsibility page when responsibilities exist, and otherwise straight to
                    // configuration.
                    if (Zuständigkeiten.Any())
                    {
                        MandantNextPage = ZuständigkeitPerson;
                    }
                    else
                    {
                        MandantNextPage = Configuration;
                    }
                    // Jumps back to the Mandant page, with MandantNextPage already set for the
                    // step after it.
                    this.wizard.NavigationController.GoToPage(this.Mandant, WizardPageSelectionFlags.Backward);
                }
            }
        }

        private void PersonCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void MandantCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is WizardPage)
            {
                MandantNextPage = (WizardPage)e.Parameter;
                this.wizard.NavigationController.GoToPage(this.Mandant, WizardPageSelectionFlags.Backward);
            }
            else
            {
                // A parameter that is not a WizardPage throws at once and does not navigate.
                throw new Exception("Das Commandparameter für MandantCommand muss eine WizardPage sein!");
            }
        }

        private void MandantCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // When responsibilities are loaded and not empty, every target page is allowed;
            // otherwise only the Zuständigkeit page is blocked.
            e.CanExecute = (Zuständigkeiten != null && Zuständigkeiten.Any()) ? true : ((WizardPage)e.Parameter != this.Zuständigkeit);
        }

        #region Command
        #endregion

        /// <summary>
        /// Ends one open right at Ende. A stored right (ID above zero) is only closed: Bis and the
        /// change stamp are set. An unsaved right is marked deleted and removed, and then
        /// PreviousRight walks back through its predecessors. An AUTO predecessor is reopened and
        /// the walk stops. An unsaved one (ID zero) is removed and the walk goes on. A stored one
        /// is closed at Ende and the walk stops. The walk also ends when no predecessor is found.
        /// </summary>
        private void ResetRight(AccessRights acRight, DateTime Ende, Func<AccessRights, AccessRights> PreviousRight)
        {
            if (acRight.ID > 0)
            {
                acRight.Zeitraum.Bis = Ende;
                acRight.TechDaten.GeaendertDatum = Ende;
                acRight.TechDaten.GeaendertUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
            }
            else
            {
                acRight.TechDaten.Geloescht = true;
                Data.list.Remove(acRight);
                // Example: stored manual R1 ends exactly where unsaved R2 begins. Resetting R2
                // removes R2 and moves R1's Bis to Ende, so R1 now ends at the reset time rather
                // than at R2's start.
                while (acRight != null)
                {
                    acRight = PreviousRight(acRight);
                    if (acRight != null)
                    {
                        if (acRight.TechDaten.GeaendertUser == "AUTO")
                        {
                            // Setting Bis back to null leaves the AUTO predecessor running on as
                            // if the removed entries had never been added.
                            acRight.Zeitraum.Bis = null;
                            break;
                        }
                        else
                        {
                            if (acRight.ID == 0)
                            {
                                acRight.TechDaten.Geloescht = true;
                                Data.list.Remove(acRight);
                            }
                            else
                            {
                                acRight.Zeitraum.Bis = Ende;
                                acRight.TechDaten.GeaendertDatum = Ende;
                                acRight.TechDaten.GeaendertUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void ResetRightsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Berechtigungsassistent", "Berechtigungen zurücksetzen", "Die Berechtigungen werden auf den Standard zurückgesetzt. Das heißt alle eingestellten Berechtigungen sind danach nicht mehr vorhanden!<br /><br />Diese Änderungen werden jedoch erst gespeichert, wenn der Assistent fertiggestellt wird.", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.No)
            {
                // Declining the warning leaves every right unchanged.
                return;
            }
            // A single timestamp for the whole reset means every right closed here ends at the
            // same instant.
            var now = DateTime.Now;
            // The parameter All resets rights of every client; any other value resets only those
            // of the current client.
            if (e.Parameter?.ToString() == "All")
            {
                // ToArray takes a snapshot of the open non-AUTO rights first, because ResetRight
                // removes entries from Data.list while the loop runs.
                foreach (var right in Data.list.Where(x => x.TechDaten.GeaendertUser != "AUTO" && x.Zeitraum.Bis == null).ToArray())
                {
                    // The predecessor is the first entry for the same object whose Bis equals this
                    // right's Von and whose order type, client, person, participant filter and
                    // responsibility ids all match, where two nulls count as equal.
                    ResetRight(right, now, nextRight => Data.list.Where(
                                                                                                       d => d.ObjectID == nextRight.ObjectID
                                                                                                     && d.Zeitraum.Bis != null
                                                                                                     && d.Zeitraum.Bis.Value == nextRight.Zeitraum.Von.Value
                                                                                                     && ((!d.AuftragstypID.HasValue && !nextRight.AuftragstypID.HasValue) || (d.AuftragstypID.HasValue && nextRight.AuftragstypID.HasValue && d.AuftragstypID.Value == nextRight.AuftragstypID.Value))
                                                                                                     && ((!d.MandantID.HasValue && !nextRight.MandantID.HasValue) || (d.MandantID.HasValue && nextRight.MandantID.HasValue && d.MandantID.Value == nextRight.MandantID.Value))
                                                                                                     && ((!d.PersonID.HasValue && !nextRight.PersonID.HasValue) || (d.PersonID.HasValue && nextRight.PersonID.HasValue && d.PersonID.Value == nextRight.PersonID.Value))
                                                                                                     && ((!d.TeilnehmerfilterID.HasValue && !nextRight.TeilnehmerfilterID.HasValue) || (d.TeilnehmerfilterID.HasValue && nextRight.TeilnehmerfilterID.HasValue && d.TeilnehmerfilterID.Value == nextRight.TeilnehmerfilterID.Value))
                                                                                                     && ((!d.ZuständigkeitID.HasValue && !nextRight.ZuständigkeitID.HasValue) || (d.ZuständigkeitID.HasValue && nextRight.ZuständigkeitID.HasValue && d.ZuständigkeitID.Value == nextRight.ZuständigkeitID.Value))
                                                                                                   ).FirstOrDefault());
                }
            }
            else
            {
                // The client reset limits both the rights and their predecessors to
                // IdentityManager.ClientId, so the lookup does not need to compare client ids
                // pairwise.
                foreach (var right in Data.list.Where(x => x.TechDaten.GeaendertUser != "AUTO" && x.MandantID.HasValue && x.MandantID.Value == IdentityManager.ClientId && x.Zeitraum.Bis == null).ToArray())
                {
                    ResetRight(right, now, nextRight => Data.list.Where(
                                                                                                       d => d.ObjectID == nextRight.ObjectID
                                                                                                     && d.MandantID.HasValue
                                                                                                     && d.MandantID.Value == IdentityManager.ClientId
                                                                                                     && d.Zeitraum.Bis != null
                                                                                                     && d.Zeitraum.Bis.Value == nextRight.Zeitraum.Von.Value
                                                                                                     && ((!d.AuftragstypID.HasValue && !nextRight.AuftragstypID.HasValue) || (d.AuftragstypID.HasValue && nextRight.AuftragstypID.HasValue && d.AuftragstypID.Value == nextRight.AuftragstypID.Value))
                                                                                                     && ((!d.PersonID.HasValue && !nextRight.PersonID.HasValue) || (d.PersonID.HasValue && nextRight.PersonID.HasValue && d.PersonID.Value == nextRight.PersonID.Value))
                                                                                                     && ((!d.TeilnehmerfilterID.HasValue && !nextRight.TeilnehmerfilterID.HasValue) || (d.TeilnehmerfilterID.HasValue && nextRight.TeilnehmerfilterID.HasValue && d.TeilnehmerfilterID.Value == nextRight.TeilnehmerfilterID.Value))
                                                                                                     && ((!d.ZuständigkeitID.HasValue && !nextRight.ZuständigkeitID.HasValue) || (d.ZuständigkeitID.HasValue && nextRight.ZuständigkeitID.HasValue && d.ZuständigkeitID.Value == nextRight.ZuständigkeitID.Value))
                                                                                                   ).FirstOrDefault());
                }
            }
            Msg.Show("Berechtigungsassistent", "Berechtigungen zurückgesetzt", $"Die Berechtigungen wurden auf den Standard zurückgesetzt.<br /><br />Diese Änderungen werden jedoch erst gespeichert, wenn der Assistent fertiggestellt wird.<br />Klicken Sie hierzu auf die Schaltfläche {'„'}Fertigstellen{'“'}.");
        }

        private void ResetRightsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mandant is enabled when the current client has at least one open non-AUTO right. All
            // also requires a global admin and looks at every client. The null check keeps both
            // disabled until Data and its list exist.
            e.CanExecute = Data?.list != null && e.Parameter != null && ((e.Parameter.ToString() == "Mandant" && Data.list.Any(r => r.TechDaten.GeaendertUser != "AUTO" && r.Zeitraum.Bis == null && r.MandantID.HasValue && r.MandantID.Value == IdentityManager.ClientId)) || (e.Parameter.ToString() == "All" && ((RightsGuard)MainWindow.PageManager.RightManager).User.IsGlobalAdmin == true && Data.list.Any(r => r.TechDaten.GeaendertUser != "AUTO" && r.Zeitraum.Bis == null)));
        }

        private void StartSelecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Only navigation by button clears the selection; reaching the start page any other
            // way keeps it.
            if ((e.SelectionFlags & WizardPageSelectionFlags.Button) == WizardPageSelectionFlags.Button)
            {
                // Mandanten-Id für Global-Admins entfernen
                if (((RightsGuard)MainWindow.PageManager.RightManager).User.IsGlobalAdmin == true)
                {
                    // Users who are not global admins keep their client id, so they stay bound to
                    // their own client.
                    Data.MandantenID = null;
                }
                // Group, responsibility, order type and person are cleared for every user, and a
                // single Settings change is then signalled.
                Data.GroupID = null;
                Data.ZuständigkeitID = null;
                Data.AuftragTypID = null;
                Data.PersonID = null;
                Data.Changed("Settings");
            }
        }
    }
}
