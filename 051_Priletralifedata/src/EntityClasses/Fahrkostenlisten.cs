/*
 * Travel-cost list for one Auftraege row and one Mandanten row. It holds kilometre prices and
 * caps, three daily amounts with factors and flags, inland and foreign overnight costs and flat
 * rates, other costs, sums and a period. The per-person rows live in Personen as
 * FahrkostenlistenTn, each pointing back through FahrkostenlisteID.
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
  /// Fahrkostenlisten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Fahrkostenlisten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Fahrkostenlisten()
    {
      // Starts with no persons, so rows can be added without a null check.
      this.Personen = new List<FahrkostenlistenTn>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public decimal AdrhekostenMitNutzungKFZ { get; set; }
    [DataMember] public int AuftragID { get; set; }
    [DataMember] public bool AusgabenProKilometerBerechnet { get; set; }
    /// <summary>
    /// Bemerkung and Bemerkungen are two separate fields, each stored and serialized on its own.
    /// </summary>
    [DataMember] public string Bemerkung { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public decimal Kilometer { get; set; }
    /// <summary>
    /// The km price and its two caps are nullable, so null means not set, which is not the same as
    /// a price or cap of 0.
    /// </summary>
    [DataMember] public decimal? KmPreis { get; set; }
    [DataMember] public decimal? KmPreisMaxAbrechnung { get; set; }
    [DataMember] public decimal? KmPreisMaxTag { get; set; }
    /// <summary>
    /// Each of the three daily amounts comes with a Berechnet flag and a Faktor; the class only
    /// stores these values and computes nothing itself.
    /// </summary>
    [DataMember] public decimal MTagesbetrag1 { get; set; }
    [DataMember] public bool MTagesbetrag1Berechnet { get; set; }
    [DataMember] public decimal MTagesbetrag1Faktor { get; set; }
    [DataMember] public decimal MTagesbetrag2 { get; set; }
    [DataMember] public bool MTagesbetrag2Berechnet { get; set; }
    [DataMember] public decimal MTagesbetrag2Faktor { get; set; }
    [DataMember] public decimal MTagesbetrag3 { get; set; }
    [DataMember] public bool MTagesbetrag3Berechnet { get; set; }
    [DataMember] public decimal MTagesbetrag3Faktor { get; set; }
    [DataMember] public int MandantID { get; set; }
    /// <summary>
    /// A whole number of nights, unlike the decimal cost fields.
    /// </summary>
    [DataMember] public int NNaechtigungen { get; set; }
    [DataMember] public bool NachtpauschaleAuslandBerechnet { get; set; }
    [DataMember] public bool NachtpauschaleInlandBerechnet { get; set; }
    [DataMember] public decimal NaechtigungskostenAusland { get; set; }
    [DataMember] public decimal NaechtigungskostenInland { get; set; }
    [DataMember] public decimal NaechtigungspauschaleAusland { get; set; }
    [DataMember] public decimal NaechtigungspauschaleInland { get; set; }
    [DataMember] public bool NaechtigungspauschaleMD { get; set; }
    [DataMember] public decimal NutzungprivaterPKW { get; set; }
    [DataMember] public decimal Pauschalen1Kalendertag { get; set; }
    [DataMember] public decimal Pauschalen2Kalendertage { get; set; }
    [DataMember] public decimal Pauschalen3Kalendertage { get; set; }
    [DataMember] public decimal Sonstigekosten { get; set; }
    [DataMember] public decimal SumSonstigeKosten { get; set; }
    [DataMember] public decimal SummeAuslagen { get; set; }
    /// <summary>
    /// An int code; the four nullable prices and their cap below are kept apart from the non-null
    /// amounts above.
    /// </summary>
    [DataMember] public int VerpflAbrechnungsart { get; set; }
    [DataMember] public decimal? VerpflPreis1 { get; set; }
    [DataMember] public decimal? VerpflPreis2 { get; set; }
    [DataMember] public decimal? VerpflPreis3 { get; set; }
    [DataMember] public decimal? VerpflPreis4 { get; set; }
    [DataMember] public decimal? VerpflPreisMaxAbrechnung { get; set; }
    /// <summary>
    /// The lower-case name carries into the contract, since a DataMember without a Name uses the
    /// property name.
    /// </summary>
    [DataMember] public bool isFA { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTn> Personen { get; set; }
    #endregion
  }
}
