/*
 * Provides a window for editing the access rights of one page and its commands. RightsDataProvider
 * loads the matching page and command objects, plus their non-deleted rights, from a
 * QlDataContext. GetCurrentRightConverter picks, from a collection of rights, the first one whose
 * validity period covers the present moment. On finish, rights with no validity start, or with an
 * expired or unset end, are removed from the window's db context; the remaining changed rights are
 * stamped with the current user's acronym and saved. Lock and Unlock share CurrentLock: Unlock
 * only releases a lock that Lock stored.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DateNavigator.Native;
using DevExpress.Xpf.Editors.ExpressionEditor;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduling.Themes;
using DevExpress.Xpf.Grid.Native;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;
using Priletra.life.Reporting;
using Priletra.life.Windows;
using Priletra.life.Properties;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Security;
using Raldero.Components.Wizard;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Priletra.life.RIPC;
using Raldero.Components;
using Raldero.Infrastructure;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ChangePageRightsWizard.xaml
    /// </summary>
    public partial class ChangePageRightsWizard : ThemedWindow
    {
        /// <summary>
        /// Static, so each instance of the window shares these command objects.
        /// </summary>
        public static RoutedCommand DelCommand = new RoutedCommand();
        public static RoutedCommand PersonCommand = new RoutedCommand();
        public static RoutedCommand MandantCommand = new RoutedCommand();
        public static RoutedCommand ResetRightsCommand = new RoutedCommand();

        /// <summary>
        /// One-way converter that maps a collection of AccessRights to the first right currently in
        /// force, or null if none is.
        /// </summary>
        public class GetCurrentRightConverter : IValueConverter
        {
            #region private static fields

            /// <summary>
            /// Created on the first access to Instance and reused by every later access.
            /// </summary>
            private static GetCurrentRightConverter _Instance;

            #endregion

            #region cTor

            /// <summary>
            /// Converterklasse privat machen, damit nur indirekt zugriffe auf diese aus der xaml erfolgen können
            /// </summary>
            private GetCurrentRightConverter() { }

            #endregion

            #region public static properties

            /// <summary>
            /// Gives the single converter instance, because the constructor is private.
            /// </summary>
            public static GetCurrentRightConverter Instance
            {
                get
                {
                    if (_Instance == null)
                    {
                        _Instance = new GetCurrentRightConverter();
                    }
                    return _Instance;
                }
            }

            #endregion

            #region IValueConverter Members

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                IEnumerable<AccessRights> als = (IEnumerable<AccessRights>)value;
                // A null bound counts as open, so each bound only has to be null or lie on the
                // correct side of DateTime.Now. Example: Von yesterday and Bis null is in force;
                // Von tomorrow is skipped. A value that is not an IEnumerable<AccessRights> fails
                // the cast.
                return als.Where(r => (r.Zeitraum.Von != null && r.Zeitraum.Von <= DateTime.Now || r.Zeitraum.Von == null)
                                && (r.Zeitraum.Bis != null && r.Zeitraum.Bis >= DateTime.Now || r.Zeitraum.Bis == null))
                          .FirstOrDefault();
            }

            /// <summary>
            /// Conversion back is not supported, so this always gives null.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return null;
            }
            #endregion
        }

        public partial class RightsDataProvider : INotifyPropertyChanged
        {
            /// <summary>
            /// Context supplied by setValues and kept for later queries.
            /// </summary>
            QlDataContext db;
            private IPageRightsManager.NonePageModus _NonePageModus;
            public int? MandantenID;
            public int? PersonID;
            public int? GroupID;
            public int? ZuständigkeitID;
            public int? AuftragTypID;
            private IEnumerable<Triple<string, string, int?>> NonePageObjects;

            private int lastPID, lastMID, lastGID, lastZID, lastTID;
            private string lastP, lastM, lastG, lastZ, lastT;

            /// <summary>
            /// The rights loaded by the latest setValues call, covering the page object and its
            /// command objects.
            /// </summary>
            public List<AccessRights> list; 
            /// <summary>
            /// Objects matched by setValues; the page's own object is taken out once the rights are
            /// loaded.
            /// </summary>
            private List<Objects> obj;
            /// <summary>
            /// The page's own object, held separately from obj.
            /// </summary>
            private Objects pageobj;
            public IPageRightsManager.NonePageModus NonePageModus
            {
                get { return _NonePageModus; }
                // Raises the change notification on every set, even when the value is the same.
                set
                {
                    _NonePageModus = value;
                    Changed("NonePageModus");
                }
            }
            /// <summary>
            /// Der Name der Seite für welche dieser Assistent aufgerufen wird
            /// </summary>
            public string PageName { get; set; }
            public BasePage Page { get; set; }

            /// <summary>Loads the rights of a page instance; without a page, Modus names what the rights are for.</summary>
            public void setValues(QlDataContext db, BasePage Page, IPageRightsManager.NonePageModus Modus)
            {
                this.Page = Page;
                NonePageModus = Modus;
                // The page's runtime type name is used as the object name; with no page it is
                // null, and no ViewPermission is passed.
                setValues(db, Page?.GetType().Name, null);
            }

            /// <summary>
            /// Reloads objects and rights for the given page name, so a second call replaces list
            /// and obj.
            /// </summary>
            public void setValues(QlDataContext db, string PageName, ViewPermission ViewPermission)
            {
                this.db = db;
                this.PageName = PageName;

                // Starts empty so the Any test in the query below still works without a
                // ViewPermission or its commands.
                var redirectedFullCommandNames = Array.Empty<string>();

                if (ViewPermission?.Commands != null)
                {
                    redirectedFullCommandNames = ViewPermission.Commands.Where(y => y.IsClassic)
                                                                    .Select(y => y.ClassicFullCommandName)
                                                                    .ToArray();
                }

                // Matches Page or Command objects named exactly PageName, named PageName followed
                // by "#" and a suffix, or named after a redirected classic command. Example:
                // "OrderPage" matches "OrderPage" and "OrderPage#Save" but not "OrderPageX".
                obj = db.Objects.Where(o => (o.Objectname == PageName || o.Objectname.StartsWith(PageName + "#") || redirectedFullCommandNames.Any(x => o.Objectname == x)) && (o.Objecttype == (int)Priletra.life.Managers.Permissions.ObjectTypen.Page || o.Objecttype == (int)Priletra.life.Managers.Permissions.ObjectTypen.Command)).ToList();
                // Picks the first Page-type match from the loaded list in memory, without another
                // query.
                pageobj = obj.Where(o => (o.Objectname == PageName || o.Objectname.StartsWith(PageName + "#")) && o.Objecttype == (int)Priletra.life.Managers.Permissions.ObjectTypen.Page).FirstOrDefault();
                // The ids still include the page object, so its own rights are loaded as well.
                var objids = obj.Select(o => o.ID).ToList();

                // Keeps rights that are not deleted and whose optional Mandant, Person or
                // Teilnehmerfilter, if set, is not deleted either.
                list = db.AccessRights.Where(ar => ar.TechDaten.Geloescht == false && objids.Contains(ar.ObjectID) && (ar.MandantID == null || ar.Mandant.TechDaten.Geloescht == false) && (ar.PersonID == null || ar.Person.TechDaten.Geloescht == false) && (ar.TeilnehmerfilterID == null || ar.Teilnehmerfilter.TechDaten.Geloescht == false)).ToList();
                // Removed only after the rights query, so list keeps the page's rights while obj
                // keeps the other matched objects.
                if (pageobj != null)
                    obj.Remove(pageobj);

                // Notifications are raised only after list and obj are filled, so handlers read
                // the new data.
                Changed("PageName");
                Changed("PageRights");
                Changed("PageCommandRights");
            }

        }

        private void WizardWindow_Closing(object sender, CancelEventArgs e)
        {
            // Blocks closing while no DialogResult is set and the wizard's cancel button is
            // disabled; once a DialogResult is set, the window closes.
            e.Cancel = DialogResult == null && !wizard.CancelButtonEnabled;
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            Log.Info("Berechtigungs-Assistent geschlossen!");
        }

        private void wizard_Finish(object sender, CancelEventArgs e)
        {
            try
            {
                Log.Info("Berechtigungs-Assistent wird Fertiggestellt");
                // With a page instance the name comes from RightsGuard.GetName; otherwise the
                // stored PageName is used.
                var PageName = Page == null ? this.PageName : RightsGuard.GetName(Page);

                // Makes entity states reflect in-memory edits before the modified entries are
                // read.
                db.DetectChanges();

                //remove the modified entries 
                foreach (var entry in db.GetModifiedEntityEntries())
                {
                    var ar = entry.Entity as AccessRights;

                    if (ar != null)
                    {
                        // A right that was added and then marked deleted is dropped from the
                        // context, so it is never inserted.
                        if (ar.TechDaten.Geloescht && entry.State == EntityState.Added)
                        {
                            db.AccessRights.Remove(ar);
                        }
                        else
                        {
                            // Removed when there is no start and the end is unset or past, or when
                            // the right was set by "AUTO" and has a start or a past end. Example:
                            // Von null and Bis yesterday is removed; Von set, Bis null and a
                            // normal user is kept. A null Bis makes the "<" comparison false.
                            if (ar.Zeitraum.Von == null && (ar.Zeitraum.Bis == null || ar.Zeitraum.Bis < DateTime.Now) || ar.TechDaten.GeaendertUser == "AUTO" && (ar.Zeitraum.Von != null || ar.Zeitraum.Bis < DateTime.Now))
                            {
                                db.AccessRights.Remove(ar);
                            }
                            else
                                ar.TechDaten.GeaendertUser = ((RightsGuard)MainWindow.PageManager.RightManager).User.Acronym;
                        }
                    }
                }

                //remove not modified entries
                foreach (var entry in db.GetEntityEntries(x => x.State == EntityState.Unchanged))
                {
                    // Unchanged rights are pruned as well, under their own rule below.
                    var ar = entry.Entity as AccessRights;

                    if (ar != null)
                    {
                        // Removed when there is no start and either the end is past, or the end is
                        // unset, the page is not admin-restricted and the right belongs to this
                        // page's object (or has no loaded object). Command rights without a period
                        // stay.
                        if (ar.Zeitraum.Von == null &&
                            ((ar.Zeitraum.Bis == null && !RightsGuard.AdminRestrictedPages.Contains(PageName) && (ar.Object == null || ar.Object.Objectname == PageName)) || ar.Zeitraum.Bis < DateTime.Now))
                        {
                            db.AccessRights.Remove(ar);
                        }
                    }
                }
                
                // Inserts, updates and removals collected above are written in one call.
                db.SaveChanges();

                Log.Info("Berechtigungs-Assistent Fertiggestellt: Erfolgreich");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Fehler beim Speichern der Berechtigungen");
                // Cancelling Finish keeps the wizard open after the error is logged.
                e.Cancel = true;
                return;
            }
        }

        private void GruppenArt_Changed(object sender, RoutedEventArgs e)
        {
            // Keeps a valid selection when the list's items change, falling back to the first
            // item, or to null if the list is empty.
            if (GruppeLB.SelectedItem == null || !GruppeLB.Items.Contains(GruppeLB.SelectedItem))
                GruppeLB.SelectedItem = GruppeLB.Items.OfType<Object>().FirstOrDefault();
        }

        private void SelectMandant(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Forwards to the parameterless overload; the event arguments are not used.
            SelectMandant();
        }

        /// <summary>
        /// Returns true when no page object exists or the lock is taken. It returns false after a
        /// message if another user holds the lock or the database update fails; any other exception
        /// is rethrown.
        /// </summary>
        public bool Lock()
        {
            // A separate context, disposed on return; AsNoTracking leaves the object untracked.
            using (var context = ConnectionManager.NewDataContext("Lock"))
            {
                var PageName = Page == null ? this.PageName : RightsGuard.GetName(Page);
                // Takes the first Page object whose name begins with PageName; no "#" separator is
                // required here.
                var obj = context.Objects.AsNoTracking().FirstOrDefault(x => x.Objectname.StartsWith(PageName) && x.Objecttype == (int)Priletra.life.Managers.Permissions.ObjectTypen.Page);
                if (obj == null)
                    return true;



                try
                {
                    // Stored so that Unlock can release this lock later.
                    CurrentLock = DataManager.Lock(obj, "Berechtigungen bearbeiten");
                }
                catch (AggregateException aggregateEx)
                {
                    // If the aggregated exception contains a specialized exception, handle it, otherwise rethrow
                    var lockException = aggregateEx.InnerExceptions.OfType<TransactionLockedException>().FirstOrDefault();
                    // An aggregated lock exception takes precedence over a database update
                    // exception, because it is tested first.
                    var dbEx = aggregateEx.InnerExceptions.OfType<DbUpdateException>().FirstOrDefault();
                    if (lockException != null)
                    {
                        ShowLockMessage($"Sperrgrund: Benutzer {lockException.LockEntry.UserAcronym} führt die Funktion \"{lockException.LockEntry.Reason}\" aus.");
                        return false;
                    }
                    else if(dbEx != null)
                    {
                        ShowLockMessage();
                        return false;
                    }
                    else
                        throw;
                }
                catch (TransactionLockedException lockEx)
                {
                    // Handles the same lock case when the exception is not wrapped in an
                    // AggregateException.
                    ShowLockMessage($"Sperrgrund: Benutzer {lockEx.LockEntry.UserAcronym} führt die Funktion \"{lockEx.LockEntry.Reason}\" aus.");
                    return false;
                }
                catch (DbUpdateException )
                {
                    // No lock details are available here, so the default reason is shown.
                    ShowLockMessage();
                    return false;
                }
                catch
                {
                    throw;
                }

                return true;
            }
        }

        private void ShowLockMessage(string lockReason = null)
        {
            // Default reason used when no specific holder is known.
            if (lockReason == null)
                lockReason = "Sperrgrund: Ein anderer Benutzer bearbeitet gerade diese Berechtigungen.";

            Msg.Show("Berechtigungen", "Vorgehensweise nicht möglich", "Die Berechtigungen können derzeit nicht bearbeitet werden." +
            "<br/><br/>" + lockReason + "<br/><br/>" +
                                                 "Der Vorgang wird abgebrochen.", icon: MsgIcons.Warning);
        }

        public void Unlock()
        {
            // Does nothing if Lock returned true without taking a lock, or was never called.
            if(CurrentLock != null)
                DataManager.Unlock(CurrentLock);
        }

    }
}
