/*
 * Flattens an address into a read-only snapshot for report printing, built either from the stored
 * entity or from an address view model. Both constructors copy the same fields: the postal part is
 * nested in an AdressenTypePrintModel, and the communication and validity values become flat,
 * prefixed properties. Country and state are looked up by id in the shared Länder and Bundesländer
 * lists and stay null when no entry matches.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Managers.Cases;
using System;
using System.Linq;

namespace Priletra.life.Printing.PrintModels
{
    public class AdressePrintModel : PrintModelBase
    {
        /// <summary>
        /// Reads Kommunikation and Gueltigkeit without null checks, so the entity must have both
        /// loaded. A null Anschrift is tolerated because AdressenTypePrintModel accepts null.
        /// </summary>
        public AdressePrintModel(AdressenBase dbItem)
        {
            Id = dbItem.ID;
            Anzeigename = dbItem.Anzeigename;
            IstHauptanschrift = dbItem.IstHauptanschrift;
            IstKorrespondenzanschrift = dbItem.IstKorrespondenzanschrift;

            Anschrift = new(dbItem.Anschrift);

            Kommunikation_Telefax = dbItem.Kommunikation.Telefax;
            Kommunikation_Homepage = dbItem.Kommunikation.Homepage;
            Kommunikation_Telefon1 = dbItem.Kommunikation.Telefon1;
            Kommunikation_Telefon2 = dbItem.Kommunikation.Telefon2;
            Kommunikation_Mobil1 = dbItem.Kommunikation.Mobil1;
            Kommunikation_Mobil2 = dbItem.Kommunikation.Mobil2;
            Kommunikation_EMail1 = dbItem.Kommunikation.EMail1;
            Kommunikation_EMail2 = dbItem.Kommunikation.EMail2;
            Kommunikation_Bemerkungen = dbItem.Kommunikation.Bemerkungen;

            Gueltigkeit_Von = dbItem.Gueltigkeit.Von;
            Gueltigkeit_Bis = dbItem.Gueltigkeit.Bis;

            // SingleOrDefault returns null when nothing matches, which leaves Land unset. It
            // throws if the list holds more than one entry with this id.
            if ((Länder.SingleOrDefault(x => x.ID == dbItem.LandID)) is Enumerations.Listings.Land l)
                Land = new(l);

            if (Bundesländer.SingleOrDefault(x => x.ID == dbItem.BundeslandID) is data.EntityClasses.Bundeslaender b)
                Bundesland = new(b);
        }
        /// <summary>
        /// Follows the same mapping as the entity constructor, but the postal part is taken from
        /// Anschrift.OriginalItem rather than from the nested view model itself.
        /// </summary>
        public AdressePrintModel(IAdressenBaseViewModel dbItem)
        {
            Id = dbItem.Id;
            Anzeigename = dbItem.Anzeigename;
            IstHauptanschrift = dbItem.IstHauptanschrift;
            IstKorrespondenzanschrift = dbItem.IstKorrespondenzanschrift;

            Anschrift = new(dbItem.Anschrift.OriginalItem);

            Kommunikation_Telefax = dbItem.Kommunikation.Telefax;
            Kommunikation_Homepage = dbItem.Kommunikation.Homepage;
            Kommunikation_Telefon1 = dbItem.Kommunikation.Telefon1;
            Kommunikation_Telefon2 = dbItem.Kommunikation.Telefon2;
            Kommunikation_Mobil1 = dbItem.Kommunikation.Mobil1;
            Kommunikation_Mobil2 = dbItem.Kommunikation.Mobil2;
            Kommunikation_EMail1 = dbItem.Kommunikation.EMail1;
            Kommunikation_EMail2 = dbItem.Kommunikation.EMail2;
            Kommunikation_Bemerkungen = dbItem.Kommunikation.Bemerkungen;

            Gueltigkeit_Von = dbItem.Gültigkeit.Von;
            Gueltigkeit_Bis = dbItem.Gültigkeit.Bis;

            if ((Länder.SingleOrDefault(x => x.ID == dbItem.LandId)) is Enumerations.Listings.Land l)
                Land = new(l);

            if (Bundesländer.SingleOrDefault(x => x.ID == dbItem.BundeslandId) is data.EntityClasses.Bundeslaender b)
                Bundesland = new(b);
        }

        /// <summary>
        /// Joins display name and postal line with a newline, then trims. When the postal line is
        /// null, as for an empty address, only the name remains. Example: "Zentrale" and "Ringweg
        /// 3, 10115 Nordstadt" give "Zentrale\nRingweg 3, 10115 Nordstadt".
        /// </summary>
        public override string ToString()
        {
            return $"{Anzeigename}\n{Anschrift}".Trim();
        }

        /// <summary>
        /// Id, Land and Bundesland keep public setters; every other property is set only by the
        /// constructors.
        /// </summary>
        public int Id { get; set; }
        public LandPrintModel Land { get; set; }
        public BundeslandPrintModel Bundesland { get; set; }
        public string Anzeigename { get; private set; }
        public bool IstHauptanschrift { get; private set; }
        public bool IstKorrespondenzanschrift { get; private set; }
        public AdressenTypePrintModel Anschrift { get; private set; }

        public string Kommunikation_Telefax { get; private set; }
        public string Kommunikation_Homepage { get; private set; }
        public string Kommunikation_Telefon1 { get; private set; }
        public string Kommunikation_Telefon2 { get; private set; }
        public string Kommunikation_Mobil1 { get; private set; }
        public string Kommunikation_Mobil2 { get; private set; }
        public string Kommunikation_EMail1 { get; private set; }
        public string Kommunikation_EMail2 { get; private set; }
        public string Kommunikation_Bemerkungen { get; private set; }

        public DateTime? Gueltigkeit_Von { get; private set; }
        public DateTime? Gueltigkeit_Bis { get; private set; }
    }
}
