/*
 * Holds one access-right row: an integer Level granted on the object named by ObjectID, optionally
 * narrowed by AuftragstypID, MandantID, PersonID, TeilnehmerfilterID and ZuständigkeitID. Each
 * scalar key except ZuständigkeitID has a virtual navigation property beside it. IsReference on
 * the data contract lets a related object shared by several rows be written once and referenced,
 * so cycles between entities serialize.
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
  /// AccessRights
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AccessRights : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference
  {
    #region Konstruktoren

    public AccessRights()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AuftragstypID { get; set; }
    [DataMember] public int Level { get; set; }
    [DataMember] public int? MandantID { get; set; }
    /// <summary>
    /// Non-nullable, so every row names an object; the Object navigation refers to that same row.
    /// </summary>
    [DataMember] public int ObjectID { get; set; }
    [DataMember] public int? PersonID { get; set; }
    [DataMember] public int? TeilnehmerfilterID { get; set; }
    [DataMember] public int? ZuständigkeitID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Browsable(false) hides the navigations from property grids and designer binding, while
    /// DataMember still serializes them.
    /// </summary>
    [DataMember, Browsable(false)] public virtual AuftraegeTypen Auftragstyp { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember, Browsable(false)] public virtual Objects Object { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnehmerfilter Teilnehmerfilter { get; set; }
    #endregion
  }
}
