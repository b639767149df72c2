/*
 * Registers a Teilnahmeverlauf against an Unterrichte record with a status, a flag and an optional
 * deviating period. Its two lists gather the absence and attendance rows tied to this
 * registration, and UnterrichteKlassenbuchAnwesenheiten rows reach it back through TnReg.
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
  /// UnterrichteTnReg
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UnterrichteTnReg : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public UnterrichteTnReg()
    {
      // Both lists start empty. This class names the absence collection UnterrichteFehlzeiten,
      // while UnterrichteKlassenbuch exposes the same element type as Fehlzeiten, so queries must
      // use each class's own property name.
      this.UnterrichteFehlzeiten = new List<UnterrichteFehlzeiten>();
      this.Anwesenheiten = new List<UnterrichteKlassenbuchAnwesenheiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public int UnterrichtID { get; set; }
    /// <summary>
    /// ÜbernahmeDoku is a plain bool, so it is false on a new instance until set.
    /// </summary>
    [DataMember] public bool ÜbernahmeDoku { get; set; }
    [DataMember] public ZeitraumType AbweichenderZeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<UnterrichteFehlzeiten> UnterrichteFehlzeiten { get; set; }
    [DataMember] public virtual List<UnterrichteKlassenbuchAnwesenheiten> Anwesenheiten { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember, Browsable(false)] public virtual Unterrichte Unterricht { get; set; }
    #endregion
  }
}
