/*
 * Print model of a federal state with its number, name, key and country; all properties are
 * get-only and set once here.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System.Linq;

namespace Priletra.life.Printing.PrintModels
{
    public class BundeslandPrintModel : PrintModelBase
    {
        public BundeslandPrintModel(Bundeslaender bl)
        {
            LsbNr = bl.LsbNr;
            Name = bl.Name;
            Schlüssel = bl.Schlüssel;
            // Land stays null when LandID has no match in Listings.Länder.
            var land = Listings.Länder.SingleOrDefault(x => x.ID == bl.LandID);
            if (land != null) Land = new LandPrintModel(land);
        }

        public int? LsbNr { get; }
        public string Name { get; }
        public string Schlüssel { get; }
        public LandPrintModel Land { get; }
    }
}
