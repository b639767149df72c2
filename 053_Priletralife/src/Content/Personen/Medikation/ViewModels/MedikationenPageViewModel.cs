/*
 * Page view model for the medication page. It supplies one hamburger menu entry that navigates to
 * MedikationenView with itself as the parameter. It uses "MedikationPage" as the object prefix and
 * declares the page configurator as its kind of responsibility for rights. It returns no view
 * permissions of its own.
 */
using System.Collections.Generic;
using System.Security;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.UI;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.Content;
using Priletra.life.Content.Personen.Medikation.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.dbLayer.Controller.Content.Documents;
using Priletra.life.dbLayer.Types.Content.Documents;
using Priletra.life.Main.Datalists.Content;
using Raldero.Components.Localization;

namespace Priletra.life.Content.Personen.Medikation.ViewModels;

internal class MedikationenPageViewModel : EntryBasePageViewModelBase
{
    public const string ClassicPageName = "MedikationPage";
    /// <summary>
    /// Fixed GUID strings held as constants for the view, edit and delete rights.
    /// </summary>
    public const string ViewPermissionId = "94EF878E-4A2A-4FE0-A6E7-68BE5FCE2B2E";
    public const string EditPermissionId = "1CFB38E2-9EF5-43E4-B16F-09C7F76F655C";
    public const string DeletePermissionId = "E6FA2509-74E4-4801-84CD-E054A7D76554";

    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        return
        [
            new NavigationItem("Medikationen")
            {
                // The target view receives this page view model as its navigation parameter.
                NavigationTarget = typeof(MedikationenView),
                NavigationTargetParameter = this
            }.Apply(x =>
            {
                x.Description = "Medikationen";
                x.ToolTipText = "Die Medikationen der Person sind hier zu erfassen.";
            }),
        ];
    }

    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.PageConfigurator;

    public override string ObjectPrefix => ClassicPageName;

    public override ViewPermission[] GetViewPermissions()
    {
        // An empty array, so this page lists no view permissions.
        return [];
    }
}
