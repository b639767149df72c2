/*
 * Records one Transaktion together with the optional business objects it touched (Auftrag,
 * Auftragsstufe, person, Teilnahmeverlauf, request and reply document) and its ordered
 * TransaktionenMeldungen. All of those links are optional, so a row can stand alone; the Meldungen
 * point back to this object, and IsReference serializes that cycle as references.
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
  /// Transaktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Transaktionen : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Transaktionen()
    {
      // Starts empty so Meldungen can be appended to a new Transaktion at once; deserialization
      // does not run this constructor.
      this.Meldungen = new List<TransaktionenMeldungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(100)] public string Aktenzeichen { get; set; }
    /// <summary>
    /// Every foreign key below except Datentyp is nullable, so a Transaktion may relate to any
    /// subset of these objects, including none.
    /// </summary>
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public int? AuftragsstufeID { get; set; }
    [DataMember, StringLength(100)] public string Benutzer { get; set; }
    /// <summary>
    /// Required int that reads 0 when unset, unlike the optional keys around it.
    /// </summary>
    [DataMember] public int Datentyp { get; set; }
    /// <summary>
    /// DokumentAntwortID and DokumentID both point at Dokumente, so one row can name two different
    /// documents; keep each ID paired with its own reference.
    /// </summary>
    [DataMember] public int? DokumentAntwortID { get; set; }
    [DataMember] public int? DokumentID { get; set; }
    [DataMember, StringLength(100)] public string FortsetzungKennung { get; set; }
    /// <summary>
    /// Defaults to false for new instances and for payloads that omit it.
    /// </summary>
    [DataMember] public bool IstAsync { get; set; }
    [DataMember, StringLength(100)] public string Kennung { get; set; }
    /// <summary>
    /// Mandant here is a string of up to 50 characters, not a reference to Mandanten as in the
    /// other classes.
    /// </summary>
    [DataMember, StringLength(50)] public string Mandant { get; set; }
    [DataMember] public int? PersonID { get; set; }
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual AuftraegeStufen Auftragsstufe { get; set; }
    /// <summary>
    /// The same entity type appears twice, as DokumentAntwort and Dokument, so code that follows
    /// them must pick by property name, not by type.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Dokumente DokumentAntwort { get; set; }
    [DataMember, Browsable(false)] public virtual Dokumente Dokument { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<TransaktionenMeldungen> Meldungen { get; set; }
    #endregion
  }
}
