/*
 * Holds one contract for a customer firm and a product: number and version, order date, texts,
 * billing settings and two periods, one planned and one contractual. Nine lists gather its feature
 * filters, activation numbers, conditions, databases, invoices, persons, sites and
 * responsibilities. Four references tie it to the customer, the product, the contract type and the
 * payment terms.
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
  /// Verträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Verträge : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Verträge()
    {
      // All nine lists start empty. Several are exposed under short names, such as Merkmale,
      // Bedingungen and Personen, that differ from their element types.
      this.Merkmale = new List<FilterfelderVerträge>();
      this.PriletraAktivierungsnummern = new List<PriletraAktivierungsnummern>();
      this.PriletraBedingungen = new List<PriletraVerträgeBedingungen>();
      this.PriletraDatenbanken = new List<PriletraVerträgeDatenbanken>();
      this.Rechnungen = new List<Rechnungen>();
      this.Bedingungen = new List<VerträgeBedingungen>();
      this.Personen = new List<VerträgePersonen>();
      this.Standorte = new List<VerträgeStandorte>();
      this.Zuständigkeiten = new List<VerträgeZuständigkeiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// VertragsNr and Version are both plain ints with no [Key] attribute in this class.
    /// Versionshistory and Änderungsgrund below are free text kept beside them.
    /// </summary>
    [DataMember] public int VertragsNr { get; set; }
    [DataMember] public int Version { get; set; }
    [DataMember] public DateTime Auftragsdatum { get; set; }
    [DataMember] public string BedingungenText { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// IstRahmenvertrag is a plain bool, while RahmenvertragsNr is nullable, so a contract can
    /// carry no frame-contract number.
    /// </summary>
    [DataMember] public bool IstRahmenvertrag { get; set; }
    [DataMember] public int KundeID { get; set; }
    /// <summary>
    /// LaufzeitMonate, Rechnungsform, ZahlPeriode and ZahlungsbedingungID are nullable ints, so
    /// null marks a value as unset and stays distinct from 0.
    /// </summary>
    [DataMember] public int? LaufzeitMonate { get; set; }
    [DataMember] public int ProduktID { get; set; }
    [DataMember] public string Präamble { get; set; }
    [DataMember] public int? RahmenvertragsNr { get; set; }
    [DataMember] public int? Rechnungsform { get; set; }
    [DataMember, StringLength(500)] public string Tarifbezeichnung { get; set; }
    [DataMember] public string Versionshistory { get; set; }
    [DataMember] public int VertragsartID { get; set; }
    [DataMember, StringLength(50)] public string WebBenutzername { get; set; }
    [DataMember, StringLength(50)] public string WebbPasswort { get; set; }
    [DataMember] public int? ZahlPeriode { get; set; }
    [DataMember] public int? ZahlungsbedingungID { get; set; }
    [DataMember] public string Änderungsgrund { get; set; }
    /// <summary>
    /// GeplanterZeitraum and Vertragszeitraum are separate ZeitraumType values, and this class does
    /// not keep them in step.
    /// </summary>
    [DataMember] public ZeitraumType GeplanterZeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Vertragszeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FilterfelderVerträge> Merkmale { get; set; }
    [DataMember] public virtual List<PriletraAktivierungsnummern> PriletraAktivierungsnummern { get; set; }
    [DataMember] public virtual List<PriletraVerträgeBedingungen> PriletraBedingungen { get; set; }
    [DataMember] public virtual List<PriletraVerträgeDatenbanken> PriletraDatenbanken { get; set; }
    [DataMember] public virtual List<Rechnungen> Rechnungen { get; set; }
    [DataMember] public virtual List<VerträgeBedingungen> Bedingungen { get; set; }
    [DataMember] public virtual List<VerträgePersonen> Personen { get; set; }
    [DataMember] public virtual List<VerträgeStandorte> Standorte { get; set; }
    [DataMember] public virtual List<VerträgeZuständigkeiten> Zuständigkeiten { get; set; }
    /// <summary>
    /// KundeID, ProduktID and VertragsartID are required ints, so these three references always
    /// hold an id. Zahlungsbedingung may be absent because ZahlungsbedingungID is nullable.
    /// </summary>
    [DataMember, Browsable(false)] public virtual FirmenBase Kunde { get; set; }
    [DataMember, Browsable(false)] public virtual Produkte Produkt { get; set; }
    [DataMember, Browsable(false)] public virtual Vertragsarten Vertragsart { get; set; }
    [DataMember, Browsable(false)] public virtual RechnungenZahlungsbedingungen Zahlungsbedingung { get; set; }
    #endregion
  }
}
