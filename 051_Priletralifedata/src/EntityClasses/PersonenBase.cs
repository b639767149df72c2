/*
 * Serves as the common person record that Mitarbeiter and Mitglieder extend. It holds identity
 * data such as birth details, a gender code and Ausweisnummer, plus dozens of navigation lists to
 * records that refer to a person. The constructor creates every list empty, so derived
 * constructors and callers can add items straight away, and the Referenznummern list is also
 * exposed through ISupportReferenceNumbers. Many related types point back to a person, so the
 * graph is heavily cyclic and depends on DataContract IsReference when it is serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// PersonenBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class PersonenBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportReferenceNumbers
  {
    #region Konstruktoren

    /// <summary>
    /// Single-valued navigations such as Berufsdaten, MedizinischeDaten, Infos, Schuldaten, Foto
    /// and User are left null here. DataContractSerializer bypasses this constructor, so after
    /// deserialization the lists contain only what was serialized.
    /// </summary>
    public PersonenBase()
    {
      this.AccessRights = new List<AccessRights>();
      this.TelefonIndexPerson = new List<AdressenTelefonIndex>();
      this.Aktivierung = new List<Aktivierung>();
      this.Bankverbindungen = new List<Bankverbindungen>();
      this.Mitgliedsbeiträge = new List<Mitgliedsbeiträge>();
      // PersonenBeziehungen1 and PersonenBeziehungen2 are separate instances of the same list
      // type; an item added to one does not appear in the other.
      this.PersonenBeziehungen1 = new List<Beziehungen>();
      this.PersonenBeziehungen2 = new List<Beziehungen>();
      this.Buchungen = new List<Buchungen>();
      this.FahrkostenlistenTn = new List<FahrkostenlistenTn>();
      this.FilterfelderTn = new List<FilterfelderTn>();
      this.Formulare = new List<Formulare>();
      this.FristenAusführung = new List<Frist>();
      this.FristenZuweisung = new List<Frist>();
      this.Gesprächsnotizen = new List<KontakteGesprächsnotizen>();
      this.Kontingente = new List<Kontingente>();
      this.Leistungen = new List<Leistungen>();
      this.MedDatZuständigkeiten = new List<MedDatZuständigkeiten>();
      this.MietobjekteAufgaben = new List<MietobjekteAufgaben>();
      this.MitgliedschaftenKostenträgerPerson = new List<Mitgliedschaften>();
      this.Mitgliedschaften = new List<Mitgliedschaften>();
      this.Adressen = new List<PersonenAdressen>();
      this.PersonenFirmenadressenReg = new List<PersonenFirmenadressenReg>();
      this.Rechnungen = new List<Rechnungen>();
      this.Referenznummern = new List<Referenznummern>();
      this.Reisende = new List<Reisende>();
      // Four distinct Ressourcen lists are created here; each is a separate instance and is filled
      // independently of the other three.
      this.DebitorAnsprechpartnerRessourcen = new List<Ressourcen>();
      this.DebitorPersonRessourcen = new List<Ressourcen>();
      this.KreditorAnsprechpartnerRessourcen = new List<Ressourcen>();
      this.Ressourcen = new List<Ressourcen>();
      this.Sprachkenntnisse = new List<Sprachkenntnisse>();
      this.Staatsangehörigkeiten = new List<Staatsangehörigkeiten>();
      this.Teamzuordnung = new List<TeamZuordnung>();
      this.Registrierungen = new List<Teilnahmeverlauf>();
      this.TeilnehmerfilterReg = new List<TeilnehmerfilterReg>();
      this.Telefonjournal = new List<Telefonjournal>();
      this.Transaktionen = new List<Transaktionen>();
      this.Unterrichte = new List<Unterrichte>();
      this.UnterrichteKlassenbuch = new List<UnterrichteKlassenbuch>();
      this.Unterrichtsdurchführung = new List<Unterrichtsdurchführung>();
      this.Unterrichtsplanung = new List<Unterrichtsplanung>();
      this.VerträgePersonen = new List<VerträgePersonen>();
      this.VerträgeZuständigkeiten = new List<VerträgeZuständigkeiten>();
      this.VorgängeArbeitsschritteFeedbackAP = new List<VorgängeArbeitsschritte>();
      this.Vorgänge = new List<Vorgänge>();
      this.Zeiterfassungskonten = new List<Zeiterfassungskonten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// ID is the Key for the person; the derived types shown inherit it and do not declare their
    /// own.
    /// </summary>
    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Abteilung { get; set; }
    [DataMember, StringLength(50)] public string Ausweisnummer { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public DateTime? Geburtsdatum { get; set; }
    [DataMember, StringLength(100)] public string Geburtsname { get; set; }
    [DataMember, StringLength(100)] public string Geburtsort { get; set; }
    /// <summary>
    /// Geschlecht is an int? code with no enum attached here; null is distinct from every stored
    /// code.
    /// </summary>
    [DataMember] public int? Geschlecht { get; set; }
    /// <summary>
    /// IstStaatenlos is a plain bool kept beside the Staatsangehörigkeiten list, and nothing in
    /// this class keeps the two consistent.
    /// </summary>
    [DataMember] public bool IstStaatenlos { get; set; }
    [DataMember] public int? PositionID { get; set; }
    [DataMember] public int? VorgesetzteAbteilungID { get; set; }
    /// <summary>
    /// These three are optional keys; PositionID and VorgesetzteAbteilungID have the Position and
    /// VorgesetzteAbteilung navigations, while VorgesetztePersonID has no navigation in this class.
    /// </summary>
    [DataMember] public int? VorgesetztePersonID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Collection navigations are virtual and have public setters, so a proxy or caller can replace
    /// a whole list; code that cached a list reference should read the property again afterwards.
    /// </summary>
    [DataMember] public virtual List<AccessRights> AccessRights { get; set; }
    [DataMember] public virtual List<AdressenTelefonIndex> TelefonIndexPerson { get; set; }
    [DataMember] public virtual List<Aktivierung> Aktivierung { get; set; }
    [DataMember] public virtual List<Bankverbindungen> Bankverbindungen { get; set; }
    [DataMember] public virtual List<Mitgliedsbeiträge> Mitgliedsbeiträge { get; set; }
    /// <summary>
    /// Browsable(false) on single-valued navigations such as Berufsdaten hides them from
    /// PropertyGrid-style designers and does not affect serialization or mapping.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Berufsdaten Berufsdaten { get; set; }
    [DataMember] public virtual List<Beziehungen> PersonenBeziehungen1 { get; set; }
    [DataMember] public virtual List<Beziehungen> PersonenBeziehungen2 { get; set; }
    [DataMember] public virtual List<Buchungen> Buchungen { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTn> FahrkostenlistenTn { get; set; }
    [DataMember] public virtual List<FilterfelderTn> FilterfelderTn { get; set; }
    [DataMember] public virtual List<Formulare> Formulare { get; set; }
    [DataMember] public virtual List<Frist> FristenAusführung { get; set; }
    [DataMember] public virtual List<Frist> FristenZuweisung { get; set; }
    [DataMember] public virtual List<KontakteGesprächsnotizen> Gesprächsnotizen { get; set; }
    [DataMember] public virtual List<Kontingente> Kontingente { get; set; }
    [DataMember] public virtual List<Leistungen> Leistungen { get; set; }
    /// <summary>
    /// MedizinischeDaten is a single MedDat object, and MedDat carries a PersonId and a Person
    /// navigation back to this class.
    /// </summary>
    [DataMember, Browsable(false)] public virtual MedDat MedizinischeDaten { get; set; }
    [DataMember] public virtual List<MedDatZuständigkeiten> MedDatZuständigkeiten { get; set; }
    [DataMember] public virtual List<MietobjekteAufgaben> MietobjekteAufgaben { get; set; }
    [DataMember] public virtual List<Mitgliedschaften> MitgliedschaftenKostenträgerPerson { get; set; }
    [DataMember] public virtual List<Mitgliedschaften> Mitgliedschaften { get; set; }
    /// <summary>
    /// Name is a virtual NameType like the navigations; PersonenAdressen carries its own separate
    /// NameType Name.
    /// </summary>
    [DataMember, Browsable(false)] public virtual NameType Name { get; set; }
    [DataMember] public virtual List<PersonenAdressen> Adressen { get; set; }
    [DataMember, Browsable(false)] public virtual Positionen Position { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenAbteilungen VorgesetzteAbteilung { get; set; }
    [DataMember] public virtual List<PersonenFirmenadressenReg> PersonenFirmenadressenReg { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenInfos Infos { get; set; }
    [DataMember] public virtual List<Rechnungen> Rechnungen { get; set; }
    [DataMember] public virtual List<Referenznummern> Referenznummern { get; set; }
    /// <summary>
    /// This explicit interface implementation is visible only through an ISupportReferenceNumbers
    /// reference. It reads Referenznummern on every access, so it returns the same list instance
    /// and follows any later replacement of that property. NotMapped keeps it out of the data
    /// model, and because it has no DataMember it is not serialized.
    /// </summary>
    [NotMapped] List<Referenznummern> ISupportReferenceNumbers.Numbers => this.Referenznummern;
    [DataMember] public virtual List<Reisende> Reisende { get; set; }
    [DataMember] public virtual List<Ressourcen> DebitorAnsprechpartnerRessourcen { get; set; }
    [DataMember] public virtual List<Ressourcen> DebitorPersonRessourcen { get; set; }
    [DataMember] public virtual List<Ressourcen> KreditorAnsprechpartnerRessourcen { get; set; }
    [DataMember] public virtual List<Ressourcen> Ressourcen { get; set; }
    [DataMember, Browsable(false)] public virtual Schuldaten Schuldaten { get; set; }
    [DataMember] public virtual List<Sprachkenntnisse> Sprachkenntnisse { get; set; }
    [DataMember] public virtual List<Staatsangehörigkeiten> Staatsangehörigkeiten { get; set; }
    [DataMember] public virtual List<TeamZuordnung> Teamzuordnung { get; set; }
    /// <summary>
    /// TechDaten implements ISupportTechDaten; here it is declared virtual and hidden with
    /// Browsable(false).
    /// </summary>
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    /// <summary>
    /// Registrierungen holds Teilnahmeverlauf rows, the same type Mitarbeiter lists as
    /// TeilnahmeverläufeBetreuer, so a Mitarbeiter instance exposes both lists.
    /// </summary>
    [DataMember] public virtual List<Teilnahmeverlauf> Registrierungen { get; set; }
    [DataMember, Browsable(false)] public virtual TeilnehmerFotos Foto { get; set; }
    [DataMember] public virtual List<TeilnehmerfilterReg> TeilnehmerfilterReg { get; set; }
    [DataMember] public virtual List<Telefonjournal> Telefonjournal { get; set; }
    [DataMember] public virtual List<Transaktionen> Transaktionen { get; set; }
    [DataMember] public virtual List<Unterrichte> Unterrichte { get; set; }
    [DataMember] public virtual List<UnterrichteKlassenbuch> UnterrichteKlassenbuch { get; set; }
    [DataMember] public virtual List<Unterrichtsdurchführung> Unterrichtsdurchführung { get; set; }
    [DataMember] public virtual List<Unterrichtsplanung> Unterrichtsplanung { get; set; }
    [DataMember, Browsable(false)] public virtual User User { get; set; }
    [DataMember] public virtual List<VerträgePersonen> VerträgePersonen { get; set; }
    [DataMember] public virtual List<VerträgeZuständigkeiten> VerträgeZuständigkeiten { get; set; }
    [DataMember] public virtual List<VorgängeArbeitsschritte> VorgängeArbeitsschritteFeedbackAP { get; set; }
    [DataMember] public virtual List<Vorgänge> Vorgänge { get; set; }
    [DataMember] public virtual List<Zeiterfassungskonten> Zeiterfassungskonten { get; set; }
    #endregion
  }
}
