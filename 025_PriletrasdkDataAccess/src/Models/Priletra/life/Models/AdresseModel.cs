/*
 * Holds one address entry: its validity Zeitraum, the street part as an AnschriftModel, a person
 * name, a country, and up to two phone, mobile and e-mail values, plus fax and homepage, as plain
 * strings.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AdresseModel
    {
        public string Name { get; set; }
        public Zeitraum Gültigkeit { get; set; }
        /// <summary>
        /// The two flags are independent bools, so one entry may be both main and correspondence
        /// address, or neither.
        /// </summary>
        public bool IstHauptanschrift { get; set; }
        public bool IstKorrespondenzanschrift { get; set; }


        public AnschriftModel Anschrift { get; set; }

        public NameModel PersonName { get; set; }

        public LandModel Land { get; set; }

        public string Bundesland { get; set; }
        public string Telefon1 { get; set; }
        public string Telefon2 { get; set; }

        public string EMail1 { get; set; }
        public string EMail2 { get; set; }

        public string Mobil1 { get; set; }
        public string Mobil2 { get; set; }

        public string Telefax { get; set; }
        public string Homepage { get; set; }

    }
}
