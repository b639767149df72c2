/*
 * Represents a participant person built on PersonenBase, adding a tenant ID, the shredding fields
 * and the TeilnehmerInfos as Zusatzinfos. The unmapped report properties regroup values from
 * Zusatzinfos, and from the base class's Infos, into the shapes that the report sheets read. They
 * are computed again on each get, so unloaded infos give null results instead of errors.
 * Teilnahmeverlauf.Rehapflicht casts its PersonenBase to this type to reach Zusatzinfos.RehaFall.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse Personen_Stamm
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class Teilnehmer : PersonenBase, IImportable, ISupportsEnhancedProperties
  {

    #region Konstruktoren

    public Teilnehmer()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften
    [NotMapped] public string ImportName => "Teilnehmer";
    [NotMapped] public string ImportCategory => "Personen";
    /// <summary>
    /// This ID is not nullable, so each participant carries a tenant; Mandant is the matching
    /// reference.
    /// </summary>
    [DataMember] public int MandantenID { get; set; }

    /// <summary>
    /// The flag, date and user are separate values, and nothing in this class makes them be set
    /// together.
    /// </summary>
    [DataMember] public bool Geschreddert { get; set; }
    [DataMember] public DateTime? GeschreddertDatum { get; set; }
    [DataMember] public string GeschreddertUser { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Mandanten2" zu Mandanten
    /// </summary>
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    /// <summary>
    /// Beziehung "IstPerson" zu PersonenBase
    /// </summary>
    [DataMember, Browsable(false)] public virtual TeilnehmerInfos Zusatzinfos { get; set; }
    #endregion

    #region Berichtsnamen

    // The infos under the names that the info page's sheets (emergency information, personnel
    // sheet) read; each is empty where the infos, or the person's details, are not loaded.
    [NotMapped] public Kontakte Betreuer => Zusatzinfos?.ZivilrechtlicherBetreuer;
    [NotMapped] public Kontakte BezugsPerson => Zusatzinfos?.Bezugsperson;
    [NotMapped] public Kontakte Amtsgericht => Zusatzinfos?.Amtsgericht;
    [NotMapped] public Kontakte Sorgerecht => Zusatzinfos?.Sorgerecht;
    /// <summary>
    /// Returns null when Zusatzinfos is not loaded; otherwise it builds a new object on every get,
    /// so two reads never give the same instance.
    /// </summary>
    [NotMapped] public WohnbereichAngaben Wohnbereich => Zusatzinfos == null ? null : new()
    {
      Einrichtung = Zusatzinfos.Unterbringungseinrichtung, Gruppenleiter = Zusatzinfos.UnterbringungGruppenleiter,
      Haus = Zusatzinfos.UnterbringungHaus, Einheit = Zusatzinfos.UnterbringungEinheit, Zimmer = Zusatzinfos.UnterbringungZimmer
    };
    /// <summary>
    /// Never null, even when nothing is loaded: all four fields may be null, so check the fields,
    /// not the object. Krankenkasse and Rentenanstalt come from Infos, and Werkstatt and Wohnheim
    /// come from Zusatzinfos.
    /// </summary>
    [NotMapped] public KostenträgerAngaben Kostenträger => new()
    {
      Krankenkasse = Infos?.Krankenkasse, Rentenanstalt = Infos?.Rentenanstalt,
      Werkstatt = Zusatzinfos?.KostenträgerWerkstatt, Wohnheim = Zusatzinfos?.KostenträgerWohnheim
    };

    /// <summary>
    /// All members are init-only, so their values are fixed once Wohnbereich has built the object.
    /// </summary>
    public class WohnbereichAngaben
    {
      public Kontakte Einrichtung { get; init; }
      public string Gruppenleiter { get; init; }
      public string Haus { get; init; }
      public string Einheit { get; init; }
      public string Zimmer { get; init; }
    }

    /// <summary>
    /// Also init-only; the fields are filled only through the initializer in Kostenträger.
    /// </summary>
    public class KostenträgerAngaben
    {
      public Kontakte Krankenkasse { get; init; }
      public Kontakte Rentenanstalt { get; init; }
      public Kontakte Werkstatt { get; init; }
      public Kontakte Wohnheim { get; init; }
    }
    #endregion
  }
}
