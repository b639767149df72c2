/*
 * Holds one Ausbildung record inside Berufsdaten, with occupation, DKZ, registration data, form,
 * status and period. It has optional links to a Kontakte company, a contact person there, a
 * Schulabschluesse entry and a Teilnahmeverlauf. The two Ereignis values,
 * KooperationBetriebEreignis and WechselAusbildungsformEreignis, are held as properties rather
 * than navigations. It owns the Berichtshefte list, whose items point back through Ausbildung.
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
  /// BerufsdatenAusbildungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BerufsdatenAusbildungen : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public BerufsdatenAusbildungen()
    {
      // Creates Berichtshefte empty for new records.
      this.Berichtshefte = new List<Berichtshefte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Abschluss { get; set; }
    [DataMember] public int? AkademischerAbschlussID { get; set; }
    /// <summary>
    /// AnsprechpartnerBetriebID and AusbildungsbetriebID are separate optional ids, and each can be
    /// set or null on its own.
    /// </summary>
    [DataMember] public int? AnsprechpartnerBetriebID { get; set; }
    [DataMember, StringLength(256)] public string Ausbildungsberuf { get; set; }
    [DataMember] public int? AusbildungsbetriebID { get; set; }
    [DataMember] public int? Ausbildungsform { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// Required, so every record belongs to one Berufsdaten.
    /// </summary>
    [DataMember] public int BerufsdatenTeilnehmerID { get; set; }
    [DataMember, StringLength(20)] public string DKZ { get; set; }
    [DataMember, StringLength(100)] public string EintragungInstitut { get; set; }
    [DataMember, StringLength(50)] public string EintragungNr { get; set; }
    /// <summary>
    /// IstAktuell and Status are non-nullable, so new rows start as false and 0.
    /// </summary>
    [DataMember] public bool IstAktuell { get; set; }
    [DataMember] public int Status { get; set; }
    /// <summary>
    /// Optional, unlike the required BerufsdatenTeilnehmerID.
    /// </summary>
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    [DataMember] public Ereignis KooperationBetriebEreignis { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public Ereignis WechselAusbildungsformEreignis { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Berichtshefte> Berichtshefte { get; set; }
    [DataMember, Browsable(false)] public virtual Schulabschluesse AkademischerAbschluss { get; set; }
    [DataMember, Browsable(false)] public virtual KontakteAnsprechpartner AnsprechpartnerBetrieb { get; set; }
    [DataMember, Browsable(false)] public virtual Kontakte Ausbildungsbetrieb { get; set; }
    [DataMember, Browsable(false)] public virtual Berufsdaten Berufsdaten { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
