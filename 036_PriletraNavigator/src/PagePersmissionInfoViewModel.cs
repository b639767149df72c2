/*
 * Turns a page's permission flags into the texts and visibilities that a permission info panel
 * binds to. The constructor sets the three general texts and collapses all five visibilities.
 * DeterminePermissionInfo then reads IsReadOnly, HasEntryRights and IsAdmin from the page it was
 * given, and sets the three general visibilities on every call. The entry-level flags are read
 * only once the page reports IsLoaded. A call before that leaves the entry texts, their
 * visibilities and the summary text as they were.
 */
using Raldero.Infrastructure.Extensions;
using System.Windows;
using DevExpress.Mvvm;
using Raldero.Components.Extensions;

namespace Priletra.Navigator
{
    public class PagePersmissionInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// The page whose flags are read again on each call to DeterminePermissionInfo.
        /// </summary>
        private BasePageCore Page;

        public PagePersmissionInfoViewModel(BasePageCore Page)
        {
            this.Page = Page;
            ReadOnlyText = "SCHREIBGESCHÜTZT - Änderungen in diesem Programmbereich werden nicht gespeichert.";
            ReadWriteText = "Sie haben schreibenden Zugriff auf diese Seite.";
            IsAdminText = "Sie haben administrativen Zugriff auf diese Seite.";
            // Everything starts collapsed, so the panel shows nothing until
            // DeterminePermissionInfo has run.
            ReadOnlyTextVisibility = Visibility.Collapsed;
            ReadWriteTextVisibility = Visibility.Collapsed;
            IsAdminTextVisibility = Visibility.Collapsed;
            OwnEntryTextVisibility = Visibility.Collapsed;
            OtherEntryTextVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Summary line for the panel, set only by DeterminePermissionInfo, where null clears it;
        /// like every property here, it uses ViewModelBase's GetValue/SetValue storage, which
        /// raises change notification for bindings.
        /// </summary>
        public string PermissionInfoText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string ReadOnlyText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility ReadOnlyTextVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public string ReadWriteText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility ReadWriteTextVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public string IsAdminText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility IsAdminTextVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets no text in the constructor and is filled only when DeterminePermissionInfo runs on
        /// a loaded page.
        /// </summary>
        public string OwnEntryText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility OwnEntryTextVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public string OtherEntryText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility OtherEntryTextVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public void DeterminePermissionInfo()
        {
            ReadOnlyTextVisibility = Page.IsReadOnly.ToVisibility();
            // The read-write text depends on none of the other three flags holding. For example, a
            // writable page with no entry rights and no admin flag drives it from true.
            ReadWriteTextVisibility = (!Page.IsReadOnly && !Page.HasEntryRights && !Page.IsAdmin).ToVisibility();
            IsAdminTextVisibility = Page.IsAdmin.ToVisibility();

            // Entry rights are evaluated only after the page has loaded; until then the entry
            // texts keep their earlier values.
            if (Page.IsLoaded)
            {
                // Both entry lines follow HasEntryRights, so they appear and hide together.
                OwnEntryTextVisibility = Page.HasEntryRights.ToVisibility();
                OtherEntryTextVisibility = Page.HasEntryRights.ToVisibility();
                // Write-all takes precedence over read-all; when neither flag is set, other users'
                // entries are described as locked.
                if (Page.CanWriteAllEntries)
                {
                    OtherEntryText = "Einträge anderer Benutzer sind änderbar.";
                }
                else if (Page.CanReadAllEntries)
                {
                    OtherEntryText = "Einträge anderer Benutzer sind schreibgeschützt.";
                }
                else
                {
                    OtherEntryText = "Einträge anderer Benutzer sind gesperrt.";
                }

                // The own-entry branch below sets PermissionInfoText only when other users'
                // entries are locked, so it matches the text for other users' entries.
                bool otherEntriesLocked = !Page.CanWriteAllEntries && !Page.CanReadAllEntries;
                // Write-all clears the summary, and read-all alone marks the page read-only. When
                // neither is set, this chain leaves the summary to the own-entry branch.
                if (Page.CanWriteAllEntries)
                {
                    PermissionInfoText = null;
                }
                else if (Page.CanReadAllEntries)
                {
                    PermissionInfoText = "Diese Seite ist aufgrund Ihrer Berechtigungen schreibgeschützt. Etwaige Änderungen werden nicht gespeichert.";
                }

                // For example, CanWriteOwnEntries true with both all-entry flags false gives the
                // summary that own entries are editable and others are locked.
                if (Page.CanWriteOwnEntries)
                {
                    OwnEntryText = "Eigene Einträge sind änderbar.";
                    if (otherEntriesLocked)
                    {
                        PermissionInfoText = "Aufgrund Ihrer Berechtigungen können Sie Ihre eigenen Einträge bearbeiten und die anderer Benutzer sind gesperrt. Etwaige Änderungen werden nicht gespeichert.";
                    }
                }
                else
                {
                    // Without own write rights, locked other entries give the summary that own
                    // entries are read-only. Otherwise the summary set above stays.
                    OwnEntryText = "Eigene Einträge sind schreibgeschützt.";
                    if (otherEntriesLocked)
                    {
                        PermissionInfoText = "Aufgrund Ihrer Berechtigungen sind Ihre eigenen Einträge schreibgeschützt und die anderer Benutzer sind gesperrt. Etwaige Änderungen werden nicht gespeichert.";
                    }
                }
            }
        }
    }
}
