/*
 * Builds the navigation menu for a page of predefined selection lists and tracks which child view
 * is shown in it. The constructor fills the menu from InitializeMenuItems and wraps an empty
 * bottom bar. Most list entries pass the cached AccessableClients list to their target view, while
 * the overview entry passes this view model itself. Two entries are appended only when their
 * license module is active. The action menu shown for the page is taken from the current child
 * view model, and page permissions come from PermissionManager.
 */
using Priletra.life.Managers.Permissions;
using Priletra.life.data.EntityClasses;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using System.Collections.ObjectModel;

namespace Priletra.life.Options
{
    /// <summary>
    /// Implements ISupportsActionMenu by forwarding to whichever child view model is current, so
    /// the action menu changes with the selected page.
    /// </summary>
    public class PredefinedDataPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu
    {
        public PredefinedDataPageViewModel()
        {
            // InitializeMenuItems reads AccessableClients, so the current user in MainModule is
            // read during construction; the method is sealed, so no derived override runs before
            // this constructor finishes.
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            // The bottom bar is fixed at construction and is empty because
            // InitializeBottomBarItems returns no items.
            HamburgerMenuBottomBarItems = new System.Collections.ObjectModel.ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
        }

        /// <summary>
        /// Lazily loaded list of clients, reused until the logged-in user changes.
        /// </summary>
        public List<Mandanten> AccessableClients
        {
            get
            {
                // Reloads when nothing is cached or the user differs; on the first read
                // _AccessableClients is null and _LoadedUserId is 0, so the list is loaded.
                if (_AccessableClients == null || _LoadedUserId != MainModule.ActUser.UserId)
                {
                    // The flag is set in the initializer so it is in place before Mandanten is
                    // read below.
                    var mandantDataModel = new MainWindowMandantDataViewModel
                    {
                        GetOnlyAdminClients = true
                    };
                    // Keeps the reference returned by the data view model; menu entries built
                    // afterwards receive this same list object as their parameter.
                    _AccessableClients = mandantDataModel.Mandanten;
                    // The stored id comes from the rights manager's user while the check above
                    // reads MainModule.ActUser, so the cache is reused only while both report the
                    // same id.
                    _LoadedUserId = MainModule.GetRightsManager().User.UserId;
                }
                return _AccessableClients;
            }
        }

        /// <summary>
        /// Selects the menu entry whose NavigationTarget equals the given view type and activates
        /// it through the base class.
        /// </summary>
        public void SelectViewByType(Type navigationTarget)
        {
            try
            {
                // Separators and other non-NavigationItem entries fail the cast and are skipped;
                // the first exact type match wins, and derived types do not match.
                var navItem = HamburgerMenuItems.FirstOrDefault(item =>
                {
                    var navItem = item as NavigationItem;
                    return navItem != null && navItem.NavigationTarget == navigationTarget;
                }) as NavigationItem;
                // With no matching entry this throws, which lands in the catch below like any
                // other failure.
                ArgumentNullException.ThrowIfNull(navItem, nameof(navItem));
                EvaluateSelectedMenuItem(navItem);
            }
            catch (Exception exception)
            {
                // Every failure, including one from EvaluateSelectedMenuItem, is logged, shown to
                // the user and then rethrown, so callers still receive the original exception.
                Log.Info($"{GetType()}::SelectViewByType - Exception: {exception.Message}");
                Msg.Show("Navigator", "Vorgang nicht möglich", "Die von Ihnen aufgerufene Seite existiert nicht, sollte dieses Problem erneut aufkommen, kontaktieren Sie bitte Ihren Administrator oder wenden sich direkt an den Support.");
                throw;
            }
        }

        public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            // These two instances are shared by all auto-glyph entries instead of creating one per
            // entry.
            Thickness glyphBorderThickness = new Thickness(1);
            CornerRadius glyphCornerRadius = new CornerRadius(4);

            // List order is menu order: the overview, a separator, then the fixed lists.
            // Theme-dependent entries swap the dark and light brush between background and
            // foreground according to App.IsInDarkTheme, which is evaluated only while this list
            // is built.
            List<IHamburgerMenuItem> menuItems = new()
            {
                new NavigationItem("Übersicht")
                {
                    // Unlike the other entries, the overview receives this view model rather than
                    // the client list or null.
                    NavigationTarget = typeof(OverviewView),
                    Glyph = "star",
                    ToolTipText = "Zur Übersicht",
                    NavigationTargetParameter = this
                },
                new SeparatorItem(),
                new NavigationItem("Berufsfelder")
                {
                    NavigationTarget = typeof(BerufsfelderView),
                    Glyph = "BF",
                    ToolTipText = "Berufsfelder",
                    Description = "Um eine berufliche Orientierung zu vereinfachen, werden berufliche Richtungen als Berufsfelder beschrieben. Diese Auswahlliste wird primär in den Programmbereichen \"Praktische Tätigkeiten\" und \"Adressbuch\", sowie im Merkmal und Seitenelement \"Berufsfeld\" verwendet.",
                    IsAutoGlyph = true,
                    AutoGlyphType = AutoIconGeometryType.FourPointStar,
                    GlyphBackground = App.IsInDarkTheme() ? App.GetBrush("QlBlueDark") : App.GetBrush("QlBlueLight"),
                    GlyphForeground = !App.IsInDarkTheme() ? App.GetBrush("QlBlueDark") : App.GetBrush("QlBlueLight"),
                    GlyphBorderThickness = glyphBorderThickness,
                    GlyphCornerRadius = glyphCornerRadius,
                    NavigationTargetParameter = AccessableClients
                },
                new NavigationItem("Kompetenzen")
                {
                    NavigationTarget = typeof(KompetenzenView),
                    Glyph = "KS",
                    ToolTipText = "Kompetenzen / Qualifizierungssequenzen",
                    Description = "Die Beurteilung und Förderung der verschiedenen Fertigkeiten und Fähigkeiten ist oft ein Grundpfeiler der Qualifizierung. Diese Auswahlliste wird in vielen Programmbereichen der Kategorie \"Qualifizierung\" verwendet. Die Kompetenzen und Sequenzen dienen der Gruppierung verschiedenster Dokumentationseinträge.",
                    IsAutoGlyph = true,
                    AutoGlyphType = AutoIconGeometryType.FourPointStar,
                    GlyphBackground = App.IsInDarkTheme() ? App.GetBrush("QlBlueDark") : App.GetBrush("QlBlueLight"),
                    GlyphForeground = !App.IsInDarkTheme() ? App.GetBrush("QlBlueDark") : App.GetBrush("QlBlueLight"),
                    GlyphBorderThickness = glyphBorderThickness,
                    GlyphCornerRadius = glyphCornerRadius,
                    NavigationTargetParameter = AccessableClients
                },
                new NavigationItem("Beendigungsgründe")
                {
                    NavigationTarget = typeof(BeendigungsgründeView),
                    Glyph = "BG",
                    ToolTipText = "Beendigungsgründe",
                    Description = "Die Beendigungsgründe beschreiben, warum eine Teilnahme beendet wurde. Diese Auswahlliste wird primär im Programmbereich \"Ergebnisse\" verwendet.",
                    IsAutoGlyph = true,
                    AutoGlyphType = AutoIconGeometryType.FourPointStar,
                    GlyphBackground = App.IsInDarkTheme() ? App.GetBrush("QlYellowDark") : App.GetBrush("QlYellowLight"),
                    GlyphForeground = !App.IsInDarkTheme() ? App.GetBrush("QlYellowDark") : App.GetBrush("QlYellowLight"),
                    GlyphBorderThickness = glyphBorderThickness,
                    GlyphCornerRadius = glyphCornerRadius,
                    NavigationTargetParameter = AccessableClients
                },
                new NavigationItem("Verbleibsgründe")
                {
                    NavigationTarget = typeof(VerbleibsgründeView),
                    Glyph = "VG",
                    ToolTipText = "Verbleibsgründe",
                    Description = "Die Verbleibsgründe beschreiben, wo ein Tn nach der Teilnahme verbleibt. Diese Auswahlliste wird primär im Programmbereich \"Ergebnisse\" verwendet.",
                    IsAutoGlyph = true,
                    AutoGlyphType = AutoIconGeometryType.FourPointStar,
                    GlyphBackground = App.IsInDarkTheme() ? App.GetBrush("QlYellowDark") : App.GetBrush("QlYellowLight"),
                    GlyphForeground = !App.IsInDarkTheme() ? App.GetBrush("QlYellowDark") : App.GetBrush("QlYellowLight"),
                    GlyphBorderThickness = glyphBorderThickness, 
                    GlyphCornerRadius = glyphCornerRadius,
                    NavigationTargetParameter = AccessableClients
                },
                new NavigationItem("Bildungsabschlüsse")
                {
                    NavigationTarget = typeof(AbschlüsseView),
                    Glyph = "education-filled",
                    ToolTipText = "Schul- und Berufsschulabschlüsse",
                    Description = "Hier können Sie die Bildungsabschlüsse, wie z.B. Hauptschulabschluss oder Abitur, anpassen und um weitere Abschlussarten ergänzen. Die Bildungsabschlüsse werden z.B. in \"Schule und Beruf\" und im \"Adresbuch\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = AccessableClients
                },
                new NavigationItem("Zeugnisvorlagen")
                {
                    NavigationTarget= typeof(ZeugnisConfigVorlagenView),
                    Glyph = "diploma",
                    ToolTipText = "Zeugnis-Konfiguration",
                    Description = "Hier können Sie Vorlagen für Zeugnisse anpassen und um weitere Zeugnisvorlagen ergänzen. Diese Auswahlliste wird im Bereich \"Zeugnisse\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                },
                new NavigationItem("Unterrichtsfächer")
                {
                    NavigationTarget= typeof(ZeugnisConfigFaecherView),
                    Glyph="education-tools",
                    ToolTipText = "Zeugnisfächer-Konfiguration",
                    Description = "Hier können Sie Fächer für Zeugnisse und Unterrichte anpassen und um weitere Fächer ergänzen. Diese Auswahlliste wird im Bereich \"Zeugnisse\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                },
                new NavigationItem("Markierungen")
                {
                    NavigationTarget = typeof(MarkierungenView),
                    Glyph="categories",
                    ToolTipText = "Markierungen-Konfiguration",
                    Description = "Mit dieser Seite bearbeiten Sie die Markierungen, die insbesondere in den Programmbereichen der QUALIFIZIERUNG und im Kalender angewandt werden.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                },
                new NavigationItem("Dateitypen")
                {
                    NavigationTarget= typeof(DateiTypenView),
                    Glyph="document-secure",
                    ToolTipText = "Dateitypen-Konfiguration",
                    Description = "Aus Sicherheitsgründen müssen in Priletra.life Dateitypen erfasst werden, die im Bereich DOKUMENTE geöffnet werden dürfen. Hier müssen Sie alle Dateitypen erfassen, die in Ihrer Einrichtung regelmäßig verwendet werden. Dateitypen, die nicht in dieser Auswahlliste aufgenommen wurden, können in Priletra.life nicht geöffnet werden.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                },
                new NavigationItem("Adressbücher")
                {
                    NavigationTarget= typeof(AddressBookConfigView),
                    Glyph="address-book-business-user-group",
                    ToolTipText = "Adressbücher-Konfiguration",
                    Description = "Hier können Sie Adressbücher anpassen und um weitere Adressbücher ergänzen. Diese Liste wird im Bereich \"Adressverwaltung\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                },
                new NavigationItem("Fristenarten")
                {
                    NavigationTarget= typeof(FristenartenView),
                    Glyph="alert-tools-filled",
                    ToolTipText = "Fristenarten-Konfiguration",
                    Description = "Hier können Sie Fristenarten bearbeiten. Diese Liste wird im Bereich \"Fristen\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                }
            };

            // Licensed entries are appended after all fixed entries, so when both modules are
            // licensed this one comes before the payment-terms entry.
            if (Licensing.IsLicensed(Licensing.Modules.seltania))
                menuItems.Add(new NavigationItem("Vorgangskategorien")
                {
                    NavigationTarget= typeof(VorgangsfilterConfigsView),
                    Glyph="support-filled",
                    ToolTipText = "Vorgangskategorien-Konfiguration",
                    Description = "Hier können Sie die Vorgangskategorien anpassen und um weitere Vorgangskategorien ergänzen. Diese Liste wird im Bereich \"Vorgänge\" verwendet.",
                    IsAutoGlyph = false,
                    NavigationTargetParameter = null
                });

            // This entry uses fixed green brushes in both themes instead of the theme switch used
            // by the other auto-glyph entries.
            if (Licensing.IsLicensed(Licensing.Modules.cash))
                menuItems.Add(new NavigationItem("Zahlungsbedingungen")
                {
                    NavigationTarget = typeof(ZahlungsbedingungenView),
                    Glyph = "ZB",
                    ToolTipText = "Zahlungsbedingungen",
                    Description = "Hier können Sie die Zahlungsbedingungen anpassen und um weitere Zahlungsbedingungen ergänzen. Diese Auswahlliste wird im Bereich \"Rechnungsschreibung\" verwendet.",
                    IsAutoGlyph = true,
                    AutoGlyphType = AutoIconGeometryType.FourPointStar,
                    GlyphBackground = App.GetBrush("QlGreenLight"),
                    GlyphForeground = App.GetBrush("QlGreenDark"),
                    GlyphBorderThickness = glyphBorderThickness,
                    GlyphCornerRadius = glyphCornerRadius,
                    NavigationTargetParameter = null
                });
            
            // Returns a new list on each call; the constructor copies it into an
            // ObservableCollection.
            return menuItems;
        }

        /// <summary>
        /// Always empty, which leaves the bottom bar without items.
        /// </summary>
        public sealed override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return new List<IHamburgerMenuBottomBarItem>();
        }

        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.None;
        /// <summary>
        /// The permission object prefix is the same string as ClassicPageName.
        /// </summary>
        public override string ObjectPrefix => ClassicPageName;

        public override ViewPermission[] GetViewPermissions()
        {
            // Which views of this page a user may open is decided entirely by PermissionManager.
            return PermissionManager.GetPredefinedDataViewPermissions();
        }

        /// <summary>
        /// Recomputed on every read, so it follows the currently shown child view without caching.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => GetActionMenuItems();

        private ActionItemBase[] GetActionMenuItems()
        {
            // Falls back to an empty array when the current child does not implement
            // ISupportsActionMenu or returns null.
            return GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems ?? [];
        }

        /// <summary>
        /// This page adds no context menu entries of its own.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => [];

        /// <summary>
        /// Settable callback slot from ISupportsActionMenu; nothing in this class invokes it.
        /// </summary>
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        public const string ViewPermissionId = "567FD83A-698B-459B-BD3D-1359D37697FF";
        public const string ClassicPageName = "PredefinedDataPage";

        /// <summary>
        /// Cache behind AccessableClients; null until the first read.
        /// </summary>
        private List<Mandanten> _AccessableClients;
        /// <summary>
        /// User id the cache was loaded for; 0 until the first load.
        /// </summary>
        private int _LoadedUserId;
    }
}
