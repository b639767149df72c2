using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse Teilnahmeverlauf
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class Teilnahmeverlauf : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<TnEnhancedProperties>, ISupportsEnhancedProperties, IImportable
  {
    /// <summary>
    /// Hash of the Eigenschaften string from which enhPropsCache was last built. A null string
    /// counts as -1. Neither field is a DataMember, so a deserialized copy keeps its default values
    /// until the first access.
    /// </summary>
    [NotMapped] private int lastPropsStringHash;
    /// <summary>
    /// Parsed form of Eigenschaften, returned by EnhancedProps until the string's hash changes.
    /// </summary>
    [NotMapped] private TnEnhancedProperties enhPropsCache;

    #region Konstruktoren

    /// <summary>
    /// Every collection navigation starts as an empty list, so new records can take children
    /// without null checks. AnwesenheitLÄ is not created here and stays null until it is assigned.
    /// DataContractSerializer does not run constructors, so after deserialization a list missing
    /// from the payload is null.
    /// </summary>
    public Teilnahmeverlauf()
    {
      Transaktionen = new List<Transaktionen>();
      AghAbrechnungen = new List<AghAbrechnungenTn>();
      AsaAbrechnungenTn = new List<AsaAbrechnungenTn>();
      EmawDaten = new List<TeilnehmerEmawDaten>();
      FilterfelderTnEintraege = new List<FilterfelderTn>();
      Teilnehmergruppen = new List<TeilnehmerfilterReg>();
      Jobnetzwerk = new List<Jobnetzwerk>();
      Aktivierung = new List<Aktivierung>();
      Arbeitszeiten = new List<Arbeitszeiten>();
      Kontingente = new List<Kontingente>();
      // Reverse side of Aktuell. It holds the Teilnahmeverlauf records whose AktuellID points at
      // this one.
      AktuellRev = new List<Teilnahmeverlauf>();
      Qualifizierungsstufen = new List<TeilnahmeverlaufsStufen>();
      Zustaendigkeiten = new List<TeilnehmerZustaendigkeiten>();
      Urlaub = new List<Urlaub>();
      Zeiterfassungskonten = new List<Zeiterfassungskonten>();
      FahrkostenlistenTn = new List<FahrkostenlistenTn>();
      GeldtransferlistenBuchungen = new List<GeldtransferlistenBuchungen>();
      AuBescheinigungen = new List<AnwesenheitAUB>();
      Anwesenheit = new List<AnwesenheitTn>();
      Bausteine = new List<BausteineTn>();
      Berichte = new List<Berichte>();
      BerufsdatenAusbildungen = new List<BerufsdatenAusbildungen>();
      Eintraege = new List<EintraegeBase>();
      Feinziele = new List<Feinziele>();
      Formulare = new List<Formulare>();
      Leistungen = new List<Leistungen>();
      Massnahmeergebnisse = new List<Massnahmeergebnisse>();
      MaßnahmeergebnisseWeitereEntwicklung = new List<MaßnahmeergebnisseWeitereEntwicklung>();
      Massnahmeplanung = new List<MassnahmeplanungTn>();
      Praktika = new List<Praktika>();
      Profiling = new List<ProfilingTn>();
      Pruefungsergebnisse = new List<Pruefungsergebnisse>();
      Sozialanalyse = new List<SozialanalyseTnProfile>();
      Testergebnisse = new List<Testergebnisse>();
      UnterrichteTnReg = new List<UnterrichteTnReg>();
      Unterrichtsdurchfuehrung = new List<Unterrichtsdurchführung>();
      Unterrichtsplanung = new List<Unterrichtsplanung>();
      VitaCheck = new List<VitaCheckTn>();
      Zeugnisse = new List<Zeugnisse>();
      Zielvereinbarungen = new List<Zielvereinbarungen>();
      Berichtshefte = new List<Berichtshefte>();
    }
    #endregion

    #region Datenelement-Eigenschaften
    /// <summary>
    /// Name and category used by the import. TeilnahmeverlaufsStufen shares the category
    /// "Teilnahmen".
    /// </summary>
    [NotMapped] public string ImportName => "Teilnahmen";
    [NotMapped] public string ImportCategory => "Teilnahmen";

    /// <summary>
    /// Cached view of Eigenschaften. Give Eigenschaften a new string to refresh it. The cached
    /// object is rebuilt only when the string's hash changes, not when the object itself is
    /// changed.
    /// </summary>
    [NotMapped]
    public TnEnhancedProperties EnhancedProps
    {
      get
      {
        // The stored hash is compared with the current string's hash. With a null string the value
        // is -1, so clearing Eigenschaften also forces a rebuild.
        if(lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<TnEnhancedProperties>(this, false);
          // The hash is stored only after the rebuild succeeds. If GetEnhancedProperties throws,
          // the old hash stays and the next access tries again.
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        return this.enhPropsCache;
      }
    }

    /// <summary>
    /// Source string for EnhancedProps. Replace the whole string rather than expecting changes
    /// elsewhere to show up in the cache.
    /// </summary>
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] [Key] public int ID { get; set; }
    [DataMember] public int? TeilnehmerID { get; set; }
    [DataMember] public int Status { get; set; }

    /// <summary>
    /// Not nullable: an unset value is DateTime.MinValue, not null.
    /// </summary>
    [DataMember] public DateTime StatusSeit { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    [DataMember] public ZeitraumType FoerderZeitraum { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public int? BetreuerID { get; set; }

    /// <summary>
    /// Only an ID is kept here; no navigation property is declared for it.
    /// </summary>
    [DataMember] public int? FolgeVonID { get; set; }

    /// <summary>
    /// Key behind Aktuell. The records that point here appear in AktuellRev.
    /// </summary>
    [DataMember] public int? AktuellID { get; set; }

    [DataMember] public bool EmawAktiv { get; set; }
    [DataMember] public bool JnwAktiv { get; set; }
    [DataMember] public bool BamfAktiv { get; set; }



    /// <summary>
    /// Key behind Debitor; DebitorAnsprechpartnerID below is the key behind DebitorAnsprechpartner.
    /// </summary>
    [DataMember] public int? DebitorID { get; set; }
    [DataMember] public int? DebitorAnsprechpartnerID { get; set; }
    [DataMember] public int? FirmaID { get; set; }
    /// <summary>
    /// Keys behind BetreuungKontakt and BetreuungKontaktAnsprechpartner.
    /// </summary>
    [DataMember] public int? BetreuungKontaktID { get; set; }
    [DataMember] public int? BetreuungKontaktAnsprechpartnerID { get; set; }
    [DataMember] public int? DokuID { get; set; }

    // The agency's data of the participation that the eM@w deregistration reads
    // (TnMassnahmeWizardWindow.createEmawMessages): Art and Laufnr come from the order, the reha
    // obligation from the participant's infos (RehaFall, set by the eM@w registration import); the
    // assignment, the kind of care and the process have no column in any data part, and FTNV is
    // built by ControllingMapper.MapToFTNV.
    [NotMapped] public int Art => Auftrag?.TypID ?? 0;
    [NotMapped] public string Laufnr => Auftrag?.AuftragsNrDebitor;
    [NotMapped] public int? Zuweisung { get; set; }
    [NotMapped] public int? Rehapflicht => (Teilnehmer as Teilnehmer)?.Zusatzinfos?.RehaFall == true ? 1 : 0;
    [NotMapped] public int? Betreuung { get; set; }
    [NotMapped] public string FTNV { get; set; }
    [NotMapped] public Vorgang WVA { get; set; }
    public class Vorgang { public Guid? VorgangsID { get; set; } }
    #endregion

    #region Navigations-Eigenschaften

	/// <summary>
	/// The class is a DataContract with IsReference, so back references such as
	/// TeilnahmeverlaufsStufen.Registrierung are written as references and do not recurse. Single
	/// references carry Browsable(false) and are hidden from property grids; lists are not.
	/// </summary>
	[DataMember] public virtual List<Transaktionen> Transaktionen { get; set; }
    /// <summary>
	/// Beziehung "ghab" zu AghAbrechnungenTn
	/// </summary>
	[DataMember] public virtual List<AghAbrechnungenTn> AghAbrechnungen { get; set; }
    /// <summary>
	/// Beziehung "tnvlAsaAbrechnungen" zu AsaAbrechnungenTn
	/// </summary>
	[DataMember] public virtual List<AsaAbrechnungenTn> AsaAbrechnungenTn { get; set; }
	/// <summary>
	/// Each TeilnehmerEmawDaten points back through RegistrierungID and Registrierung.
	/// </summary>
	[DataMember] public virtual List<TeilnehmerEmawDaten> EmawDaten { get; set; }
    /// <summary>
	/// Beziehung "tnprTeilnahmeverlauf" zu Teilnehmerprofil
	/// </summary>
	[DataMember, Browsable(false)] public virtual Teilnehmerprofil Teilnehmerprofil { get; set; }
    /// <summary>
	/// Beziehung "Teilnahmeverlauf" zu FilterfelderTn
	/// </summary>
	[DataMember] public virtual List<FilterfelderTn> FilterfelderTnEintraege { get; set; }
    /// <summary>
	/// Beziehung "Registrierungen" zu TeilnehmerfilterReg
	/// </summary>
	[DataMember] public virtual List<TeilnehmerfilterReg> Teilnehmergruppen { get; set; }
    /// <summary>
	/// Beziehung "tnregJobnetzwerk" zu Jobnetzwerk
	/// </summary>
	[DataMember] public virtual List<Jobnetzwerk> Jobnetzwerk { get; set; }
    /// <summary>
	/// Beziehung "tnregAktivierung" zu Aktivierung
	/// </summary>
	[DataMember] public virtual List<Aktivierung> Aktivierung { get; set; }
    /// <summary>
	/// Beziehung "tnregArbeitszeiten" zu Arbeitszeiten
	/// </summary>
	[DataMember] public virtual List<Arbeitszeiten> Arbeitszeiten { get; set; }
    /// <summary>
	/// Beziehung "Registrierung" zu Auftragsdaten
	/// </summary>
	[DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    /// <summary>
	/// Beziehung "tnAnbieter" zu FirmenBase
	/// </summary>
	[DataMember, Browsable(false)] public virtual FirmenBase Firma { get; set; }
    /// <summary>
    /// Paired with BetreuungKontaktID.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Kontakte BetreuungKontakt { get; set; }
    /// <summary>
    /// Paired with BetreuungKontaktAnsprechpartnerID.
    /// </summary>
    [DataMember, Browsable(false)] public virtual KontakteAnsprechpartner BetreuungKontaktAnsprechpartner { get; set; }
    /// <summary>
    /// Paired with DebitorAnsprechpartnerID; it has the same type as
    /// BetreuungKontaktAnsprechpartner.
    /// </summary>
    [DataMember, Browsable(false)] public virtual KontakteAnsprechpartner DebitorAnsprechpartner { get; set; }
    /// <summary>
	/// Beziehung "tnregKontingente" zu Kontingente
	/// </summary>
	[DataMember] public virtual List<Kontingente> Kontingente { get; set; }
    /// <summary>
	/// Beziehung "tnregBetreuer" zu Mitarbeiter
	/// </summary>
	[DataMember, Browsable(false)] public virtual Mitarbeiter Betreuer { get; set; }
    /// <summary>
	/// Beziehung "FoerTn" zu Personen_Stamm
	/// </summary>
	[DataMember, Browsable(false)] public virtual PersonenBase Teilnehmer { get; set; }
    /// <summary>
	/// Beziehung "AktuellID" zu Teilnahmeverlauf
	/// </summary>
	[DataMember, Browsable(false)] public virtual Teilnahmeverlauf Aktuell { get; set; }
    /// <summary>
	/// Beziehung "AktuellRev" zu Teilnahmeverlauf
	/// </summary>
	[DataMember] public virtual List<Teilnahmeverlauf> AktuellRev { get; set; }
    /// <summary>
	/// Beziehung "RegistrierungOfferten" zu OffertstufenRegistrierung
	/// </summary>
	[DataMember] public virtual List<TeilnahmeverlaufsStufen> Qualifizierungsstufen { get; set; }
    /// <summary>
	/// Beziehung "Registrierung" zu RegistrierungZustaendigkeiten
	/// </summary>
	[DataMember] public virtual List<TeilnehmerZustaendigkeiten> Zustaendigkeiten { get; set; }
    /// <summary>
	/// Beziehung "tnregUrlaub" zu Urlaub
	/// </summary>
	[DataMember] public virtual List<Urlaub> Urlaub { get; set; }
    /// <summary>
	/// Beziehung "tnrZeiterfassungskonto" zu Zeiterfassungskonten
	/// </summary>
	[DataMember] public virtual List<Zeiterfassungskonten> Zeiterfassungskonten { get; set; }
    /// <summary>
	/// Beziehung "tnregDebitoren" zu AuftraegeDebitoren
	/// </summary>
	[DataMember, Browsable(false)] public virtual AuftraegeDebitoren Debitor { get; set; }
    /// <summary>
    /// Lists without a relationship summary. The constructor still creates them empty.
    /// </summary>
    [DataMember] public virtual List<FahrkostenlistenTn> FahrkostenlistenTn { get; set; }
    [DataMember] public virtual List<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen { get; set; }
    /// <summary>
	/// Beziehung "AuTn" zu AnwesenheitAUB
	/// </summary>
	[DataMember] public virtual List<AnwesenheitAUB> AuBescheinigungen { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmer4" zu AnwesenheitTn
	/// </summary>
	[DataMember] public virtual List<AnwesenheitTn> Anwesenheit { get; set; }

    // Hinweis: AnwesenheitLÄ wird ohne [DataMember] deklariert, weil die 
    //          mehrfache Serialisierung von "Anwesenheit" und "AnwesenheitLÄ"
    //          zu unvernünftigen Datenabgleichsmaßnahmen führt.
    public virtual List<AnwesenheitTnLetzteÄnderung> AnwesenheitLÄ { get; set; }

    /// <summary>
	/// Beziehung "TeilnehmerBaust" zu BausteineTn
	/// </summary>
	[DataMember] public virtual List<BausteineTn> Bausteine { get; set; }
    /// <summary>
	/// Beziehung "tnregBerichts" zu Berichte
	/// </summary>
	[DataMember] public virtual List<Berichte> Berichte { get; set; }
    /// <summary>
	/// Beziehung "Teilnahmeverlauf" zu BerufsdatenAusbildungen
	/// </summary>
	[DataMember] public virtual List<BerufsdatenAusbildungen> BerufsdatenAusbildungen { get; set; }
    /// <summary>
	/// Beziehung "tnregEintraege" zu EintraegeBase
	/// </summary>
	[DataMember] public virtual List<EintraegeBase> Eintraege { get; set; }
    /// <summary>
	/// Beziehung "tnregTeilnehmers" zu Feinziele
	/// </summary>
	[DataMember] public virtual List<Feinziele> Feinziele { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmer" zu Formulare
	/// </summary>
	[DataMember] public virtual List<Formulare> Formulare { get; set; }
    /// <summary>
	/// Beziehung "tnregLeistungen" zu Leistungen
	/// </summary>
	[DataMember] public virtual List<Leistungen> Leistungen { get; set; }
    /// <summary>
	/// Beziehung "tnregMassnahmeergebnisse" zu Massnahmeergebnisse
	/// </summary>
	[DataMember] public virtual List<Massnahmeergebnisse> Massnahmeergebnisse { get; set; }
    /// <summary>
	/// Beziehung "tnregWeitereEntw" zu MaßnahmeergebnisseWeitereEntwicklung
	/// </summary>
	[DataMember] public virtual List<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung { get; set; }
    /// <summary>
	/// Beziehung "tnregMassnahmeplans" zu MassnahmeplanungTn
	/// </summary>
	[DataMember] public virtual List<MassnahmeplanungTn> Massnahmeplanung { get; set; }
    /// <summary>
	/// Beziehung "Registrierung" zu Massnahmeziele
	/// </summary>
	[DataMember] [Browsable(false)] public virtual Massnahmeziele Massnahmeziele { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmer" zu Praktika
	/// </summary>
	[DataMember] public virtual List<Praktika> Praktika { get; set; }
    /// <summary>
	/// Beziehung "tnregProfilings" zu ProfilingTn
	/// </summary>
	[DataMember] public virtual List<ProfilingTn> Profiling { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmer2" zu Pruefungsergebnisse
	/// </summary>
	[DataMember] public virtual List<Pruefungsergebnisse> Pruefungsergebnisse { get; set; }
    /// <summary>
	/// Beziehung "tnregSozialanalysen" zu SozialanalyseTnProfile
	/// </summary>
	[DataMember] public virtual List<SozialanalyseTnProfile> Sozialanalyse { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmer3" zu TeilnehmerMaßnahmedaten
	/// </summary>
	[DataMember, Browsable(false)] public virtual TeilnehmerMaßnahmedaten Maßnahmedaten { get; set; }
    /// <summary>
	/// Beziehung "Teilnehmerdaten9" zu Testergebnisse
	/// </summary>
	[DataMember] public virtual List<Testergebnisse> Testergebnisse { get; set; }
    /// <summary>
	/// Beziehung "tnregUnterrichteReg" zu UnterrichteTnReg
	/// </summary>
	[DataMember] public virtual List<UnterrichteTnReg> UnterrichteTnReg { get; set; }
    /// <summary>
	/// Beziehung "tnregUnterrichtsdurchfuehr" zu Unterrichtsdurchführung
	/// </summary>
	[DataMember] public virtual List<Unterrichtsdurchführung> Unterrichtsdurchfuehrung { get; set; }
    /// <summary>
	/// Beziehung "tnregUnterrichts" zu Unterrichtsplanung
	/// </summary>
	[DataMember] public virtual List<Unterrichtsplanung> Unterrichtsplanung { get; set; }
    /// <summary>
	/// Beziehung "Registrierung" zu VitaCheckTn
	/// </summary>
	[DataMember] public virtual List<VitaCheckTn> VitaCheck { get; set; }
    /// <summary>
	/// Beziehung "Zeugnisse" zu Teilnahmeverlauf
	/// </summary>
	[DataMember] public virtual List<Zeugnisse> Zeugnisse { get; set; }
    /// <summary>
	/// Beziehung "Teilnahmeverlauf" zu Zielvereinbarungen
	/// </summary>
	[DataMember] public virtual List<Zielvereinbarungen> Zielvereinbarungen { get; set; }

    /// <summary>
    /// Created empty in the constructor like the other lists.
    /// </summary>
    [DataMember] public virtual List<Berichtshefte> Berichtshefte { get; set; }
    #endregion
  }
}
