/*
 * Keeps one shared instance that reads page configuration rows through a short-lived data context
 * per call, either listing active pages of a data category or loading one page into a
 * CustomPageModel.
 */
using System;
using System.Linq;
using Priletra.life.Identity;

namespace Priletra.life.Configurator;

public class PageManager
{
    private static PageManager _Instance;

    public PageManager()
    {
        // A second construction throws once Instance has been created, so callers should go
        // through Instance.
        if (_Instance != null)
            throw new NotSupportedException("it a singleton class");
    }

    public static PageManager Instance => _Instance ?? (_Instance = new PageManager());

    public Tuple<string, string>[] GetPublicPages(bool IncludeGlobal, DataCategories DataCategory)
    {
        using (var db = ConnectionManager.NewDataContext(nameof(GetPublicPages)))
            return
                (from x in db.PageConfiguration
                    where x.DataCategory == (int)DataCategory &&
                          (IncludeGlobal && x.MandantID == null || x.MandantID.Value == IdentityManager.ClientId) &&
                          x.State == Raldero.Types.Enums.CustomPageStates.Active
                    orderby x.RibbonTitle
                    select new { x.RibbonTitle, PageId = x.ID })
                .ToArray()
                .Select(x => new Tuple<string, string>(x.RibbonTitle, x.PageId))
                .ToArray();
    }

    public CustomPageModel GetCustomPage(string PageId)
    {
        using (var db = ConnectionManager.NewDataContext(nameof(GetCustomPage)))
            return CustomPageModel.Load(db.PageConfiguration.Single(x => x.ID == PageId), null, false);
    }
}
