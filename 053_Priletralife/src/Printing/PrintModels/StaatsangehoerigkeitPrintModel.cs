/*
 * Builds print data for a nationality from either a database entity or a view model, and resolves
 * the country ID against the shared country listing. Only the entity constructor fills the period,
 * so the view-model path leaves Zeitraum_Von and Zeitraum_Bis null.
 */
namespace Priletra.life.Printing.PrintModels
{
    public class StaatsangehoerigkeitPrintModel : PrintModelBase
    {
        public StaatsangehoerigkeitPrintModel(data.EntityClasses.Staatsangehörigkeiten dbItem)
        {
            // SingleOrDefault throws if two countries share the ID, and when no country matches,
            // Land stays null.
            var country = Enumerations.Listings.Länder.SingleOrDefault(x => x.ID == dbItem.LandID);

            if (country != null)
            {
                Land = new LandPrintModel(country);
            }

            Zeitraum_Von = dbItem.Zeitraum.Von;
            Zeitraum_Bis = dbItem.Zeitraum.Bis;
        }

        public StaatsangehoerigkeitPrintModel(Content.Stammdaten.ViewModels.Items.StaatsangehörigkeitViewModel item)
        {
            var country = Enumerations.Listings.Länder.SingleOrDefault(x => x.ID == item.LandID);

            if (country != null)
            {
                Land = new LandPrintModel(country);
            }
        }
        
        public LandPrintModel Land { get; private set; }
        public DateTime? Zeitraum_Von { get; private set; }
        public DateTime? Zeitraum_Bis { get; private set; }
    }
}
