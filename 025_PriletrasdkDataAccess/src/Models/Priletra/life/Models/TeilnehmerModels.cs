/*
 * Participant data in two shapes: TeilnehmerModel extends PersonModel with related-record IDs and
 * nested models, while PersonenstammdatenModel bundles master data, addresses, insurance, bank
 * accounts, participation history and group assignments into one aggregate without inheritance.
 * The smaller classes describe nationalities, language skills and group memberships used inside
 * these aggregates.
 */
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    /// <summary>
    /// Adds client and related-record IDs to the inherited person fields, plus nested additional
    /// info, responsibilities, accommodation and medical data.
    /// </summary>
    public class TeilnehmerModel : PersonModel
    {
        public int? MandantID { get; set; }
        public int? AmtsgerichtID { get; set; }
        public int? BezugspersonID { get; set; }
        public int? KostenträgerWerkstattID { get; set; }
        public int? KostenträgerWohnheimID { get; set; }
        public int? SorgerechtID { get; set; }
        public int? UnterbringungEinrichtungID { get; set; }
        public int? ZivilrechtlicherBetreuerID { get; set; }
        public Zusatzinformation Zusatzinformation { get; set; }
        public ZuständigkeitenModel Zuständigkeiten { get; set; }
        public UnterbringungModel Unterbringung { get; set; }
        public MedDatModel MedizinischeDaten { get; set; }
    }

    /// <summary>
    /// Personal fields live in Stammdaten rather than being inherited, and the collections can
    /// carry several addresses, accounts, history entries and groups.
    /// </summary>
    public class PersonenstammdatenModel
    {
        public TeilnehmerStammdatenModel Stammdaten { get; set; }
        public IEnumerable<AdresseModel> Adressen { get; set; }
        public Zusatzinformation Zusatzinformation { get; set; }
        public ZuständigkeitenModel Zuständigkeiten { get; set; }
        public SozialversicherungenModel Sozialversicherungen { get; set; }
        public IEnumerable<BankverbindungModel> Bankverbindungen { get; set; }
        public IEnumerable<TeilnahmeverlaufModel> Teilnahmeverlauf { get; set; }
        public UnterbringungModel Unterbringung { get; set; }
        public IEnumerable<TeilnehmerGruppe> GruppenZuordnungen { get; set; }
    }

    /// <summary>
    /// Repeats a subset of PersonModel fields and adds lists of nationalities and language skills.
    /// </summary>
    public class TeilnehmerStammdatenModel
    {
        public IEnumerable<ReferenznummernModel> Referenznummern { get; set; }
        public NameModel Name { get; set; }
        public string Bemerkungen { get; set; }
        public string Geburtsname { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public string Geburtsort { get; set; }
        public Types.GeschlechtType? Geschlecht { get; set; }
        public string Ausweisnummer { get; set; }
        public IEnumerable<StaatsangehörigkeitModel> Staatsangehörigkeiten { get; set; }
        public IEnumerable<SprachkenntnisseModel> Sprachkenntnisse { get; set; }
    }

    /// <summary>
    /// Nationality as a country plus the Zeitraum it applied.
    /// </summary>
    public class StaatsangehörigkeitModel
    {
        public LandModel Land { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
    }

    /// <summary>
    /// Ausprägung is a nullable int level next to free-text language and remarks.
    /// </summary>
    public class SprachkenntnisseModel
    {
        public int? Ausprägung { get; set; }
        public string Bemerkungen { get; set; }
        public string Sprache { get; set; }
    }

    /// <summary>
    /// Group membership with ID, name, group kind and assignment type.
    /// </summary>
    public class TeilnehmerGruppe
    {
        public int? ID { get; set; }
        public string Gruppenname { get; set; }
        /// <summary>
        /// The full global:: path picks the Types namespace under Models and not the Priletra.life
        /// Types.
        /// </summary>
        public global::Priletra.sdk.DataAccess.Models.Types.GruppenartType GruppenArt { get; set; }
        public Types.GruppenZuordnungType GruppenZuordnung { get; set; }
    }
}
