/*
 * Lets a user open a rights-editing wizard for a page, a sub-view, a page named by a string or a
 * view permission. When the wizard is confirmed, it removes cached entries whose keys start with
 * any key tied to the edited object. It also exposes substitution-user state for data binding: the
 * list is loaded asynchronously, then property-change notifications and a static event are raised
 * on the UI dispatcher. A separate method moves the recorded responsibility load time back by the
 * cache lifetime.
 */
using seltania.controlsWPF.ViewModel;
using Raldero.bamf.inge;
using Ql.Extended.Applications.Components.Logging;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Identity;
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.PermissionsModel;
using Priletra.life.data;
using System.Runtime.Caching;
using System.Data;
using System.Reflection;
using System.Xml.Linq;

namespace Priletra.life.Managers.Permissions
{
    public partial class RightsGuard : IPageRightsManager, INotifyPropertyChanged
    {

        /// <summary>
        /// Chooses a wizard constructor and a set of cache-key prefixes from the runtime type of
        /// e.Parameter. The branches are tested in order, so the first match wins. If none matches,
        /// rightsWizard stays null and nothing more happens.
        /// </summary>
        public void ChangeRights(object sender, ExecutedRoutedEventArgs e)
        {
            if(MainModule.ActMandant != null && !App.ClientDbSettings.EnableSecurity)
            {
                Msg.Show("Berechtigungen", "Berechtigungen deaktiviert", "Das Berechtigungskonzept für diesen Mandanten wurde deaktiviert, daher können keine Berechtigungen eingestellt werden. Wir empfehlen Ihnen das Berechtigungskonzept über die Mandanten Einstellungen wieder zu aktivieren.");
            }

            ChangePageRightsWizard rightsWizard = null;
            // CacheKeys stays null in the NonePageModus branch, so a confirmed wizard there
            // removes nothing from the cache.
            string[] CacheKeys = null;
            if (e.Parameter is IPageRightsManager.NonePageModus)
            {
                var modus = (IPageRightsManager.NonePageModus)e.Parameter;
                rightsWizard = new ChangePageRightsWizard(modus);
            }
            else if (e.Parameter is BasePage p)
            {
                CheckObjects(p, GetName(p), false);
                rightsWizard = new ChangePageRightsWizard(p);
                CacheKeys = [GetName(p)];

            }
            else if (e.Parameter is ITuple tuple && tuple.Length == 2 && tuple[0] is BasePageCore coreP && tuple[1] is ISupportViewPermission supportViewPermission)
            {
                // Uses the two values already bound by the pattern match above, so no cast is
                // needed here.
                var z = (p: coreP, viewp: supportViewPermission);
                // Each of the two checks shows a message and returns before any wizard is built or
                // locked.
                if (z.viewp.CurrentViewPermission == null)
                {
                    Msg.Show("Berechtigungen", "Keine Berechtigungen erforderlich", "Für diese Unterseite sind keine Berechtigungen vorgesehen.<br/><br/>Wenden Sie sich an den Support, sollten Sie einen Anwendungsfall für Berechtigungen auf dieser Seite haben.", MsgButtons.close, MsgIcons.Hinweis);
                    return;
                }
                if (!z.viewp.HasCurrentViewAdminPermission)
                {
                    Msg.Show("Berechtigungen", "Zugriff verweigert", $"Für den Aufruf des Berechtigungsassistenten der Seite \"{z.viewp.CurrentViewPermission.DisplayName}\" haben Sie keine ausreichenden Berechtigungen.<br/><br/>Wenden Sie sich ggfs. an die hierfür zuständige Person.", MsgButtons.close, MsgIcons.Stopp);
                    return;
                }
                var fullQualifiedObjectId = z.viewp.CurrentViewPermission.FullQualifiedObjectId;
                CacheKeys = [fullQualifiedObjectId];
                if(z.viewp.CurrentViewPermission.Commands != null)
                {
                    // For example, object id "X" with classic commands whose page names are "A"
                    // and "B" gives the keys ["X","A","B"]. Commands that are not classic add
                    // nothing.
                    CacheKeys = [..CacheKeys,..z.viewp.CurrentViewPermission.Commands.Where(y=> y.IsClassic).Select(y=> y.ClassicPageName).ToArray()];
                }
                CheckObjects(z.p, fullQualifiedObjectId, false);
                rightsWizard = new ChangePageRightsWizard(fullQualifiedObjectId, z.p.Zuständigkeitart, z.viewp.CurrentViewPermission);

            }
            else if (e.Parameter is string strCollection)
            {
                    // The part before the first '[' selects the type: "Foo[1]" gives "Foo", and a
                    // string without a bracket is used whole. The full string is still what goes
                    // to the wizard and into the cache keys.
                    var name = strCollection.Contains("[") ? strCollection.Substring(0, strCollection.IndexOf('[')) : strCollection;
                    Type t;
                    PageRightZuständigkeitart pageRightZuständigkeitart;
                    // Only the exact string "MainWindow" skips the type lookup and uses the
                    // default responsibility value.
                    if (strCollection == "MainWindow")
                    {
                        pageRightZuständigkeitart = default;
                    }
                    else
                    {
                        t = Type.GetType($"Priletra.life.{name}");
                        // Looks up the type by name in the Priletra.life namespace and invokes its
                        // public static method get_Zuständigkeitart. FlattenHierarchy also finds a
                        // static declared on a base class. The full string and true are passed as
                        // arguments.
                        pageRightZuständigkeitart = (PageRightZuständigkeitart)t.GetMethod("get_Zuständigkeitart", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).Invoke(null, [strCollection, true]);
                    }

                    rightsWizard = new ChangePageRightsWizard(strCollection, pageRightZuständigkeitart);
                    CacheKeys = [strCollection];
            }
            else if (e.Parameter is ViewPermission viewPermission)
            {
                // sender must be a BasePage here, or the cast throws InvalidCastException.
                CheckObjects((BasePage)sender, viewPermission.FullQualifiedObjectId, false);
                rightsWizard = new ChangePageRightsWizard(viewPermission.FullQualifiedObjectId, viewPermission.Zuständigkeitsart, viewPermission);
                CacheKeys = [viewPermission.FullQualifiedObjectId];
            }
            if (rightsWizard != null)
            {
                // If Lock fails, the method returns without showing the dialog or calling Unlock.
                if (!rightsWizard.Lock())
                {
                    return;
                }
                // Only a result of true clears the cache; false or null leave it untouched.
                if (rightsWizard.ShowDialog(false) == true)
                {
                    if (CacheKeys != null)
                    {
                        // Keys match by prefix, so a key of "X" removes both "X" and "X.Sub".
                        // ToArray takes a snapshot of the matching keys so the cache is not
                        // changed while it is being enumerated.
                        foreach (var c in Cache.Where(c => CacheKeys.Any(x => c.Key.StartsWith(x))).Select(c => c.Key).ToArray())
                        {
                            Cache.Remove(c);
                        }
                    }
                }
                // Unlock runs after both a confirmed and a cancelled dialog, but only when Lock
                // succeeded.
                rightsWizard.Unlock();

            }

        }

        /// <summary>
        /// True only when the list is non-null and holds at least one user.
        /// </summary>
        public bool HasSubstitutionUser => SubstitutionUserList?.Any() == true;

        public bool IsSubstitutionButtonVisibile => HasSubstitutionUser || IsInSubstitutionMode;

        public bool VertretungPostfach => Vertretung && User != null;

        public bool Vertretung
        {
            get { return _Vertretung; }
            // Also notifies VertretungPostfach, because that value is derived from Vertretung.
            set { _Vertretung = value; Changed(nameof(Vertretung)); Changed(nameof(VertretungPostfach)); }
        }

        /// <summary>
        /// Compares the user whose data is shown with the signed-in identity; differing ids mean
        /// the user is acting as a substitute.
        /// </summary>
        public bool IsInSubstitutionMode => User.UserId != IdentityManager.User.UserId;

        public ObservableCollection<QlUser> SubstitutionUserList => _SubstitutionUser;

        /// <summary>
        /// As async void, this cannot be awaited by callers. The list is replaced after the fetch,
        /// and notifications are then marshalled to the UI thread. Force is passed on to the
        /// security manager.
        /// </summary>
        internal async void LoadSubstitutionUsersAsync(bool Force = false)
        {

            // Admins get the unrestricted list; everyone
            // else gets a list filtered by their admin group.
            if (IdentityManager.HasCurrentAdminPermission) _SubstitutionUser = await SecurityManager.GetVertretungFüreinZuständigkeitPersonenListeAsync(Force, IdentityManager.User.UserId);
            else _SubstitutionUser = await SecurityManager.GetVertretungFüreinZuständigkeitPersonenListeAsync(Force, IdentityManager.User.UserId, IdentityManager.User.AdminGroup);

            // Every dependent property is notified, since all of them derive from the list, the
            // user or Vertretung.
            await App.Dispatcher.InvokeAsync(new Action(() =>
            {
                Changed(nameof(SubstitutionUserList));
                Changed(nameof(HasSubstitutionUser));
                Changed(nameof(IsSubstitutionButtonVisibile));
                Changed(nameof(IsInSubstitutionMode));
                Changed(nameof(VertretungPostfach));
                Changed(nameof(Vertretung));
                SubstitutionUserListChanged?.Invoke(this, EventArgs.Empty);
            }));
        }
        public delegate void SubstitutionUserListChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Static, so subscribers hear from every instance of this class.
        /// </summary>
        public static event SubstitutionUserListChangedEventHandler SubstitutionUserListChanged;

        public void NotifyUpdateUserList()
        {
            // Starts the reload without waiting for it, then raises the same notifications on the
            // dispatcher straight away. The reload raises them again when it finishes.
            LoadSubstitutionUsersAsync();
            App.Dispatcher.Invoke(new Action(() =>
            {
                Changed(nameof(SubstitutionUserList));
                Changed(nameof(HasSubstitutionUser));
                Changed(nameof(IsSubstitutionButtonVisibile));
                Changed(nameof(IsInSubstitutionMode));
                Changed(nameof(VertretungPostfach));
                Changed(nameof(Vertretung));
                SubstitutionUserListChanged?.Invoke(this, EventArgs.Empty);
            }));
        }

        public void MustReloadZuständigkeiten()
        {
            // Sets the load time to CacheTimeSec seconds before now; for example, with a
            // CacheTimeSec of 300 it reads as five minutes old.
            lastZuständigkeitenload = DateTime.Now.AddSeconds(-CacheTimeSec);
        }
    }
}
