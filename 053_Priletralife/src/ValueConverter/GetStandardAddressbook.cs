/*
 * Picks a default contact filter ID for the current client, preferring filters of the category
 * passed as the parameter. Each conversion runs one no-tracking query in a fresh data context,
 * which is disposed when the result has been read.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using System.Linq.Expressions;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(object), typeof(int))]
    public class GetStandardAddressbook : IValueConverter
    {
        private static GetStandardAddressbook _Instance;

        private GetStandardAddressbook()
        {

        }

        public static GetStandardAddressbook Instance => _Instance ?? (_Instance = new GetStandardAddressbook());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must be a boxed FilterKategorieArten value and a client must be
            // active; otherwise the result is null.
            if (parameter == null || parameter.GetType() != typeof(Raldero.Types.Enums.FilterKategorieArten) || MainModule.ActMandant == null)
                return null;

            var Kategorie = (int)parameter;
            // Only filters whose IDs the rights manager grants are considered.
            var kIDs = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToList();

            using (var ctx = ConnectionManager.NewDataContext())
            {
                // Candidates are filters that are not deleted and are either global (no MandantID)
                // or belong to the current client. They are sorted by category match first, then
                // by IstStandard, then by MandantID, all in descending order, so a matching
                // category outranks a standard flag.
                var Filter = ctx.Kontaktefilter.AsNoTracking().Where(a => kIDs.Contains(a.ID) && !a.TechDaten.Geloescht && (a.MandantID == null || a.MandantID == IdentityManager.ClientId)).Select(a => new { a, Kat = a.KategorieArt == Kategorie }).OrderByDescending(b => b.Kat).ThenByDescending(b => b.a.IstStandard).ThenByDescending(b => b.a.MandantID);
                // When no candidate exists, FirstOrDefault returns 0 rather than null.
                return Filter.Select(b => b.a.ID).FirstOrDefault();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
