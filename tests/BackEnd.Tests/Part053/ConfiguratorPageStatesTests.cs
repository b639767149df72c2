using Priletra.life;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Configurator: the states a page's lifecycle stores (CustomPageModel's Deploy, EndEdit, Lock, a
/// new page) are the ones its readers compare with: the pages offered to users (PageManager's
/// GetPublicPages, which selects Active) are the deployed ones (Deploy stores Valid).
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ConfiguratorPageStatesTests
{
    [Fact]
    public void A_deployed_page_is_offered_to_users_and_a_new_edited_failed_or_locked_one_is_not()
    {
        using var database = new ConnectionManagerSqlite();
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            // Deploy stores Valid (Ready again when it fails), EndEdit and Undeploy Draft, BeginEdit
            // Editing, Lock Locked; a new page starts as Neu.
            foreach (var (title, state) in new[] { ("Deployed", CustomPageStates.Valid), ("Failed", CustomPageStates.Ready),
                ("Edited", CustomPageStates.Draft), ("Editing", CustomPageStates.Editing), ("Locked", CustomPageStates.Locked), ("New", CustomPageStates.Neu) })
                db.PageConfiguration.Add(new PageConfiguration
                {
                    ID = Guid.NewGuid().ToString("N"), RibbonCategory = "Zusatzdaten", RibbonGroup = "Programmbereiche",
                    RibbonTitle = title, PageTitle = title, PageInternalName = title, Icon = "page", State = state,
                    DataCategory = (int)DataCategories.Teilnehmer, TechDaten = new TechDatenType()
                });
            db.SaveChanges();
        }

        var pages = PageManager.Instance.GetPublicPages(true, DataCategories.Teilnehmer);

        Assert.Equal(["Deployed"], pages.Select(x => x.Item1));
    }

    [Fact]
    public void A_money_column_holds_decimals_and_a_float_column_doubles()
    {
        // SQL money is exact to four places and SQL float has eight bytes: the page's data table
        // gets the types the database returns.
        Assert.Equal(typeof(decimal), new SqlFieldDescription(System.Data.SqlDbType.Money, "", "", "Value").GetSqlDataTypeSystemType());
        Assert.Equal(typeof(double), new SqlFieldDescription(System.Data.SqlDbType.Float, "", "", "Value").GetSqlDataTypeSystemType());
    }

    [Fact]
    public void Adding_a_group_is_offered_only_once_a_category_is_selected()
    {
        // The new group goes into LastSelectedCategory; with none selected there is nowhere to put it.
        // The view model's constructor needs WPF, so the command's rule is asked directly.
        var configurator = (ConfiguratorPageViewModel)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ConfiguratorPageViewModel));
        var canExecute = typeof(ConfiguratorPageViewModel).GetMethod("ActionCommandCanExecute", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;

        Assert.False((bool)canExecute.Invoke(configurator, ["ADDGROUP"])!);
    }
}
