/*
 * Builds the ribbon categories for user-configured custom pages from the database. It first drops
 * earlier custom page commands from the main manager's command collection. It then loads the page
 * configurations that apply to the current client and groups them into category, group and page
 * levels, each in its configured sort order. For every page it creates a command, adds it to its
 * group and passes it to AddCustomCommand. Icon keys are normalized through
 * GetResolvedPageIconKey, which falls back to "page".
 */
namespace Priletra.life.Managers
{
    using Microsoft.EntityFrameworkCore;
    using RibbonCategory = Raldero.Components.Ribbon.Customization.RibbonCategory;
    using RibbonGroup = Raldero.Components.Ribbon.Customization.RibbonGroup;
    using Raldero.Components.Ribbon.Customization;
    using Raldero.Images;
    using Priletra.life.Configurator;
    using Priletra.life.data;
    using Priletra.life.Enumerations;
    using Priletra.life.Identity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public class RibbonCategoryCustomPageManager : RibbonCategoryManagerBase
    {
        public RibbonCategoryCustomPageManager(RibbonConfigurationManager MainManager) : base(MainManager)
        {
        }

        /// <summary>
        /// This manager yields no single default category; its categories come only from
        /// CreateDefaultCustomRibbonCategoriesAsync.
        /// </summary>
        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            return null;
        }

        public async Task<List<CustomPageRibbonCategory>> CreateDefaultCustomRibbonCategoriesAsync()
        {
            var result = new List<CustomPageRibbonCategory>();

            // The matching entries are copied with ToArray before any are removed, so removing
            // them does not change the collection being enumerated.
            foreach (var customRibbonCommand in MainManager.AvailableRibbonCommands.Where(x => x.Value is CustomPageRibbonCommand).ToArray())
            { MainManager.AvailableRibbonCommands.Remove(customRibbonCommand.Key); }

            await using (var context = ConnectionManager.NewDataContext(nameof(CreateDefaultCustomRibbonCategoriesAsync), (SecureString)null))
            {
                // AsNoTracking keeps the loaded rows out of the change tracker, since they are
                // only read. A row qualifies if it has no MandantID or its MandantID equals the
                // current user's ClientId, it is not marked deleted, and its State is Valid or
                // Neu.
                var pageConfigurations = await context.PageConfiguration
                                                .AsNoTracking()
                                                .Where(x => (x.MandantID == null || x.MandantID.Value == IdentityManager.User.ClientId) &&
                                                             x.TechDaten.Geloescht == false &&
                                                             (x.State == Raldero.Types.Enums.CustomPageStates.Valid || x.State == Raldero.Types.Enums.CustomPageStates.Neu))
                                                .Select(x => new CustomPageRibbonViewModel()
                                                {
                                                    ribbonProperties = x.RibbonProperties,
                                                    availableFormula = x.AvailableFormula,
                                                    dataCategory = (DataCategories)x.DataCategory,
                                                    icon = x.Icon,
                                                    iD = x.ID,
                                                    lastSaveAppVersion = x.LastSaveAppVersion,
                                                    mandantID = x.MandantID,
                                                    pageTitle = x.PageTitle,
                                                    pageLayout = x.PageLayout,
                                                    pageToolTip = x.PageToolTip,
                                                    ribbonCategory = x.RibbonCategory,
                                                    ribbonGroup = x.RibbonGroup,
                                                    ribbonTitle = x.RibbonTitle,
                                                    state = x.State,
                                                    techDaten = x.TechDaten,
                                                    PersonListFileIdText = x.DataCategory == (Int16)DataCategories.PersonenListeProfil ? x.PageDescription : null,
                                                    RessourcenartIdText = x.DataCategory == (Int16)DataCategories.Ressourcenart ? x.PageDescription : null,
                                                    userInfoText = x.UserInfoText
                                                }).ToArrayAsync();

                // This runs in memory after ToArrayAsync, so the text in PageDescription must
                // parse as an Int32 for every row of this category.
                foreach (var pageConfiguration in pageConfigurations.Where(x => x.dataCategory == DataCategories.PersonenListeProfil))
                { pageConfiguration.PersonListFileID = Int32.Parse(pageConfiguration.PersonListFileIdText); }

                foreach (var pageConfiguration in pageConfigurations.Where(x => x.dataCategory == DataCategories.Ressourcenart))
                { pageConfiguration.RessourcenartId = Int32.Parse(pageConfiguration.RessourcenartIdText); }

                // With no qualifying pages the method returns an empty list, not null.
                if (pageConfigurations.Any())
                {
                    // RibbonConfig must be deserialized for every page before the sort orders
                    // below are read from it.
                    foreach (var pageConfiguration in pageConfigurations)
                    { pageConfiguration.DeserializeRibbonConfig(); }

                    // Distinct keeps the first occurrence, so a category's position comes from its
                    // lowest CategorySortOrder. For example, pages in X (order 2), Y (1) and X (0)
                    // sort as X(0), Y(1), X(2), which gives the categories X, Y.
                    var rCats = pageConfigurations.OrderBy(x => x.RibbonConfig.CategorySortOrder).Select(x => x.ribbonCategory).Distinct().ToArray();
                    for (int i = 0; i < rCats.Length; i++)
                    {
                        var Category = rCats[i];
                        var groups = new List<RibbonGroup>();
                        // Groups are ordered by GroupSortOrder, with group name breaking ties,
                        // so within a category a group's position comes from its lowest
                        // GroupSortOrder.
                        var Cat_grps = pageConfigurations.Where(x => x.ribbonCategory == Category)
                                                         .OrderBy(x => x.RibbonConfig.GroupSortOrder)
                                                         .ThenBy(x => x.ribbonGroup)
                                                         .Select(x => x.ribbonGroup)
                                                         .Distinct()
                                                         .ToArray();

                        foreach (var Group in Cat_grps)
                        {
                            // The group is created empty and gets its commands in the page loop
                            // below.
                            var grp = new RibbonGroup(Group, new RibbonItemBase[0]);
                            groups.Add(grp);

                            // Pages are ordered by PageSortOrder, with ribbonTitle breaking ties.
                            var Grp_pgs = pageConfigurations.Where(x => x.ribbonCategory == Category && x.ribbonGroup == Group)
                                             .OrderBy(x => x.RibbonConfig.PageSortOrder)
                                             .ThenBy(x => x.ribbonTitle)
                                             .Distinct()
                                             .ToArray();

                            foreach (var page in Grp_pgs)
                            {
                                // The name is derived from the page ID: page 42 gives "Custom42",
                                // and its command is named "Custom42Command".
                                var commandName = "Custom" + page.iD;
                                var command = new CustomPageRibbonCommand(page.ribbonTitle, GetResolvedPageIconKey(page.icon), page.pageTitle, page.pageToolTip, "Dies ist ein eigen konfigurierter Programmbereich.", new PriletraCommand(commandName + "Command", MainCommands.CustomCommandExecuted, MainCommands.CustomCommandCanExecute), page) { CustomPageID = page.iD };
                                grp.Commands.Add(command);
                                // Each command is both placed in its group and passed to
                                // AddCustomCommand under its page ID.
                                AddCustomCommand(command.CustomPageID, command);
                            }
                        }

                        CustomPageRibbonCategory rcat = new CustomPageRibbonCategory(Category, true, groups);
                        result.Add(rcat);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Resolves the stored icon name to a key in Listings.Icons. A trailing "-small" is
        /// stripped, and the result is replaced through the old-to-new mapping table if it appears
        /// there. A key that no listed icon matches, ignoring case, or a null or whitespace input,
        /// yields "page". For example, "folder-small" becomes "folder", then its mapped key if it
        /// has one, and "page" if that key is not listed.
        /// </summary>
        private string GetResolvedPageIconKey(String PageIcon)
        {
            string IconKey;
            if (!string.IsNullOrWhiteSpace(PageIcon))
            {
                // The "$" anchor makes this remove "-small" only at the end of the name.
                IconKey = Regex.Replace(PageIcon, "-small$", "");

                if (IconUpgradeHelper.OldToNewIconResourceKeys.ContainsKey(IconKey)) { IconKey = IconUpgradeHelper.OldToNewIconResourceKeys[IconKey]; }

                if (!Listings.Icons.Any(i => String.Compare(i.Key, IconKey, StringComparison.OrdinalIgnoreCase) == 0))
                { IconKey = "page"; }
            }
            else { IconKey = "page"; }

            return IconKey;
        }


        public override void BuildRibbonItems()
        {

        }
    }
}
