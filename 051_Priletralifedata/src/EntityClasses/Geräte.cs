/*
 * A device registered for one client, with a serial number, description, optional room and
 * controlling data. It owns no lists, so the constructor has nothing to initialize. The client
 * link is MandantenID, spelled differently from the MandantID used by most classes here, paired
 * with Mandant; Mandanten.Geraete is the reverse list.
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
  /// Geräte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Geräte : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Geräte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public int MandantenID { get; set; }
    /// <summary>
    /// RaumID is nullable and has no navigation property in this class, so only the raw key is
    /// available here.
    /// </summary>
    [DataMember] public int? RaumID { get; set; }
    [DataMember] public string Seriennummer { get; set; }
    [DataMember] public ControllingType Controlling { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
