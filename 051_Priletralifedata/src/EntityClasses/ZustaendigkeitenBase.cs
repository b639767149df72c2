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
  /// ZustaendigkeitenBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZustaendigkeitenBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public ZustaendigkeitenBase()
    {
      this.FristZustReferenzen = new List<FristZustReferenz>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AuftragKursNetVeranstaltungID { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? GruppeID { get; set; }
    [DataMember] public int? InstitutionID { get; set; }
    [DataMember] public int? KontaktID { get; set; }
    [DataMember] public int? KursNetRolle { get; set; }
    [DataMember] public int? MitarbeiterID { get; set; }
    [DataMember] public int Status { get; set; }
    /// <summary>
    /// The only required link; every holder key above is nullable, so the class itself accepts a
    /// row with none or several of them set.
    /// </summary>
    [DataMember] public int ZustaendigkeitID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FristZustReferenz> FristZustReferenzen { get; set; }
    /// <summary>
    /// Zeitraum and TechDaten sit among the navigation members and are virtual and hidden from
    /// browsing, yet they are serialized DataMembers like the columns above.
    /// </summary>
    [DataMember, Browsable(false)] public virtual ZeitraumType Zeitraum { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    [DataMember, Browsable(false)] public virtual AuftraegeKursNetVeranstaltungen AuftragKursNetVeranstaltung { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnehmerfilter Gruppe { get; set; }
    [DataMember, Browsable(false)] public virtual Institutionen Institution { get; set; }
    [DataMember, Browsable(false)] public virtual Kontakte Kontakt { get; set; }
    [DataMember, Browsable(false)] public virtual Mitarbeiter Mitarbeiter { get; set; }
    [DataMember, Browsable(false)] public virtual Zustaendigkeiten Zustaendigkeit { get; set; }
    #endregion
  }
}
