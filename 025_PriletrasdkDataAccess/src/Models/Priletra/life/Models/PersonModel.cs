/*
 * Shared base of TeilnehmerModel and MitarbeiterModel: nullable keys for position, superior
 * department and person, and social-insurance institutions, plus a structured name, birth and
 * identity data, reference numbers and nested insurance and personal-trait models.
 */
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class PersonModel
    {
        public int? ID { get; set; }
        public int? PositionID { get; set; }
        public int? VorgesetzteAbteilungID { get; set; }
        public int? VorgesetztePersonID { get; set; }
        public int? VersorgungsamtID { get; set; }
        public int? RentenanstaltID { get; set; }
        public int? KrankenkasseID { get; set; }
        public NameModel Name { get; set; }
        public string Abteilung { get; set; }
        public string Ausweisnummer { get; set; }
        public string Bemerkungen { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public string Geburtsname { get; set; }
        public string Geburtsort { get; set; }
        public Types.GeschlechtType? Geschlecht { get; set; }
        public bool? IstStaatenlos { get; set; }
        public IEnumerable<ReferenznummernModel> Referenznummern { get; set; }
        public SozialversicherungenModel SozialversicherungsDaten { get; set; }
        public WeiterePersöhnlicheMerkmaleModel WeiterePersöhnlicheMerkmale { get; set; }
        /// <summary>
        /// Photo is held inline as raw bytes, whereas UserModel keeps Foto as a string.
        /// </summary>
        public byte[] Foto { get; set; }
    }
}
