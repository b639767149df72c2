/*
 * Models one company address, tied to its owning FirmenBase through FirmaId and the Firma
 * navigation; FirmenBase.Adressen is the other side of that link. The address is the anchor for
 * offers, orders, execution sites, invoices, contract sites, processes and participation records,
 * each kept in its own list. DataContract with IsReference writes each object once and refers back
 * to it afterwards, so the Firma to Adressen cycle serializes without recursing endlessly.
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
  /// FirmenAdressen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FirmenAdressen : AdressenBase
  {
    #region Konstruktoren

    public FirmenAdressen()
    {
      // The lists start empty so callers can Add right after construction without a null check.
      // DataContractSerializer does not run constructors, so after deserialization any list absent
      // from the data stays null.
      this.Angebote = new List<Angebote>();
      this.AuftraegeDurchführungsorte = new List<AuftraegeDurchführungsorte>();
      this.Auftraege = new List<Auftraege>();
      this.PersonenFirmenadressenReg = new List<PersonenFirmenadressenReg>();
      this.Rechnungen = new List<Rechnungen>();
      this.TeilnahmeverlaufsStufen = new List<TeilnahmeverlaufsStufen>();
      this.TeilnehmerFilterzuordnung = new List<TeilnehmerFilterzuordnung>();
      this.VerträgeStandorte = new List<VerträgeStandorte>();
      this.Vorgänge = new List<Vorgänge>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Key of the owning company for Firma. As a non-nullable int, an address always names a
    /// company, and a new instance holds 0 until it is assigned.
    /// </summary>
    [DataMember] public int FirmaId { get; set; }
    [DataMember] public FirmennameType Firmenname { get; set; }
    [DataMember] public NameType Name { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Angebote> Angebote { get; set; }
    [DataMember] public virtual List<AuftraegeDurchführungsorte> AuftraegeDurchführungsorte { get; set; }
    [DataMember] public virtual List<Auftraege> Auftraege { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Firma { get; set; }
    [DataMember] public virtual List<PersonenFirmenadressenReg> PersonenFirmenadressenReg { get; set; }
    [DataMember] public virtual List<Rechnungen> Rechnungen { get; set; }
    [DataMember] public virtual List<TeilnahmeverlaufsStufen> TeilnahmeverlaufsStufen { get; set; }
    [DataMember] public virtual List<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung { get; set; }
    [DataMember] public virtual List<VerträgeStandorte> VerträgeStandorte { get; set; }
    [DataMember] public virtual List<Vorgänge> Vorgänge { get; set; }
    #endregion
  }
}
