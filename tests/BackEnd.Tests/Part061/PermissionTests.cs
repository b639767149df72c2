/*
 * Builds a small permission catalogue keyed by the page type and checks how it is searched. The
 * catalogue holds a page permission that owns one command, plus a view permission. Lookups are
 * tried by page type alone, by page and view type, by object id string, and by classic page name,
 * which works only when asked for. It also checks what construction links and derives: the
 * command's parent, its classic full name made of page name, '#' and command name, and the view's
 * Zuständigkeitsart when none is given.
 */
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace BackEnd.Tests.Part061;

public class PermissionTests
{
    private class Page { }
    private class View { }

    [Fact]
    public void CatalogueFindsPageAndViewEntriesByTypeIdOrClassicName()
    {
        var command = new CommandPermission(new Guid("AB603551-76C8-4F78-9387-1FC48D924354"), "Bearbeiten", "", "User_DO", "UsersPage");
        var page = new ViewPermission(new Guid("62E8753E-4996-4341-A7C2-AD25DD97AB98"), typeof(Page), "Seite", "", new[] { command }, "UsersPage", PageRightZuständigkeitart.Alle);
        var view = new ViewPermission(new Guid("02E5FE2E-152E-4A92-A0C3-2F3A56B1A4B7"), typeof(View), "Ansicht", "");
        // Both permissions sit under the Page type key and there is no entry for View, so a lookup
        // with View as the page type gives null.
        var catalogue = new ViewPermissionDictionary { { typeof(Page), new[] { page, view } } };

        Assert.Same(page, catalogue.GetViewPermission(typeof(Page), null));
        Assert.Same(view, catalogue.GetViewPermission(typeof(Page), typeof(View)));
        Assert.Null(catalogue.GetViewPermission(typeof(View), null));
        // the id in any Guid format; the page's stored object name is the "N" form
        Assert.Same(view, catalogue.GetViewPermission("02e5fe2e152e4a92a0c32f3a56b1a4b7", false));
        Assert.Equal("62e8753e49964341a7c2ad25dd97ab98", page.FullQualifiedObjectId);
        // a page name is found only as a classic name, and only when asked for
        Assert.Null(catalogue.GetViewPermission("UsersPage", false));
        Assert.Same(page, catalogue.GetViewPermission("UsersPage", true));

        Assert.Same(page, command.Parent);
        Assert.True(command.IsClassic);
        Assert.Equal("UsersPage#User_DO", command.ClassicFullCommandName);
        Assert.Equal(PageRightZuständigkeitart.None, view.Zuständigkeitsart);
    }
}
